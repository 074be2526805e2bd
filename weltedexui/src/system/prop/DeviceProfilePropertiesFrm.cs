/*
 * Edits one device profile entry in the directory through a three-tab dialog: general VoIP
 * options, SIP timers and SSCP timers. The two-argument constructor builds the controls and fills
 * the dropdowns with defaults for a new profile. The three-argument constructor also reads the
 * entry at a path, splits its three "&"-joined configuration attributes into key=value pairs, sets
 * the controls from them, and keeps each value it read in an m_sOld or m_bOld field. On OK,
 * IsValidateInputField checks the input and btnOK_Click rebuilds the three strings, then creates
 * or modifies the entry and updates the owning frame's list row. IsDeviceProfileChanged then
 * compares the controls with the kept values to decide whether the call manager is notified.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using weltedex.ui;
using weltedex.ui.system;
using weltedex.ui.system.prop;

using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;
using weltedex.debug;

namespace	weltedex.ui.system.prop
{
	/// Summary description for DeviceProfilePropertiesFrm.
	public class	DeviceProfilePropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owning list window. It may be null; btnOK_Click then still writes the entry but touches
		/// no list row.
		/// </summary>
		private DeviceProfileFrm m_oFrame;
		/// <summary>
		/// Every directory call casts this node's DS to DServer and uses its Ldap. The node is also
		/// passed to the call-manager notify and to the timeout restart after an error.
		/// </summary>
		private weltedex.share.MenuNode		m_oServerNode;
		/// <summary>
		/// Starts as add. Only the three-argument constructor switches it to modify. btnOK_Click
		/// uses it to choose between create and setPropertyMultiValue, and passes it to every
		/// isUpdateAttribute check.
		/// </summary>
		private weltedex.comm.ContentType	m_oContentType	=	weltedex.comm.ContentType.ctAdd;
		/// <summary>
		/// Directory path of the edited entry. It is set from the constructor argument on modify
		/// and replaced by the new entry's DN after a create.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// The apatTag value, read on load or taken from getUid on create. It is appended to the
		/// notify path, so it stays empty if a loaded entry has no apatTag.
		/// </summary>
		private string m_sTag = "";
		/// <summary>
		/// Name as loaded. The duplicate-name check runs only when the entered name differs from
		/// it, so saving an unchanged name never collides with its own entry. For a new profile it
		/// stays empty, so any name is checked.
		/// </summary>
		private string m_sOldName = "";

		/// <summary>
		/// These strings and the four flags below are set only by the modify constructor and read
		/// only by IsDeviceProfileChanged. A save does not update them.
		/// </summary>
		private string m_sOldFaxProtocol = "";
		private string m_sOldFaxRate = "";
		private string m_sOldDtmfRelay = "";
		private string m_sOldPacketInterval711 = "";
		private string m_sOldPacketInterval726 = "";
		private string m_sOldPacketInterval7231 = "";
		private string m_sOldPacketInterval729 = "";
		/// <summary>
		/// The flags start true, like the designer's checked boxes. A box whose key is missing
		/// therefore compares as unchanged.
		/// </summary>
		private bool m_bOldSid = true;
		private bool m_bOldVad = true;
		private bool m_bOldComfort = true;
		private bool m_bOldEcho = true;
		/// <summary>
		/// SIP and SSCP values are kept in separate fields because their strings use the same key
		/// names.
		/// </summary>
		private string m_sOldSipRetryCount = "";
		private string m_sOldSipRetryTimeout = "";
		private string m_sOldSipInviteTimeout = "";
		private string m_sOldSipRegisterTimeout = "";
		private string m_sOldSipRegisterRetryTimeout = "";
		private string m_sOldSscpRetryCount = "";
		private string m_sOldSscpRetryTimeout = "";
		private string m_sOldSscpRegisterRetryTimeout = "";

		/// <summary>
		/// The numbered labels show only captions and the allowed ranges. IsValidateInputField
		/// enforces the ranges separately, so changing a range in one place needs the same change
		/// in the other.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbDeviceProfileName;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TabPage tpVoipGeneral;
		private System.Windows.Forms.TabPage tpVoipSip;
		private System.Windows.Forms.TabPage tpSscp;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private weltedex.share.control.CTextBox tbSipRegisterRetryTimeout;
		private weltedex.share.control.CTextBox tbSipRegisterTimeout;
		private weltedex.share.control.CTextBox tbSipInviteTimeout;
		private weltedex.share.control.CTextBox tbSipRetryTimeout;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CTextBox tbSipRetryCount;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Holds the four codec dropdowns. The ids in those dropdowns are frame counts and are
		/// written straight into the packet.*.interval keys.
		/// </summary>
		private System.Windows.Forms.GroupBox gbPacketInterval;
		private weltedex.share.control.CCheckBox ckSid;
		private weltedex.share.control.CCheckBox ckVad;
		private weltedex.share.control.CCheckBox ckComfortNoise;
		private weltedex.share.control.CCheckBox ckEchoCancellation;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private weltedex.share.control.CComboBox cbFaxProtocol;
		private weltedex.share.control.CComboBox cbFaxRate;
		private weltedex.share.control.CComboBox cbDtmfRelay;
		private weltedex.share.control.CComboBox cbG711;
		private weltedex.share.control.CComboBox cbG726;
		private weltedex.share.control.CComboBox cbG7231;
		private weltedex.share.control.CComboBox cbG729;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private weltedex.share.control.CTextBox tbSscpRegisterRetryTimeout;
		private weltedex.share.control.CTextBox tbSscpRetryTimeout;
		private weltedex.share.control.CTextBox tbSscpRetryCount;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		/// <summary>
		/// Its pages are added as general, SIP, SSCP, giving tab indexes 0, 1 and 2.
		/// IsValidateInputField selects tabs by these numbers.
		/// </summary>
		private System.Windows.Forms.TabControl tcProfile;
		/// Required designer variable.
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Used directly for a new profile. The three-argument constructor chains to it first, so
		/// the defaults are in place before stored values overwrite them.
		/// </summary>
		public DeviceProfilePropertiesFrm(DeviceProfileFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			try
			{
				m_oFrame = oFrame;
				m_oServerNode	=	oServerNode;

				// Required for Windows Form Designer support
				InitializeComponent();
				// Must follow InitializeComponent, because the dropdowns exist only after that
				// call.
				InitCombo();
			}
			catch (Exception e)
			{
				// Any failure here propagates to the caller, so no dialog is created.
				throw e;
			}
		}


		/// <summary>
		/// Opens an existing entry: it runs the first constructor, switches to modify, and loads
		/// the attributes at sPath into the controls.
		/// </summary>
		public DeviceProfilePropertiesFrm(DeviceProfileFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath) :
			this(oFrame, oServerNode)
		{
			m_sCurrentPath	=	sPath;
			// Set before the try. Even if loading fails, OK then modifies the entry at sPath and
			// does not create a new one.
			m_oContentType	=	weltedex.comm.ContentType.ctModify;

			try
			{
				// Every attribute is optional. For each missing name, the matching controls keep
				// their designer or InitCombo defaults.
				Hashtable ht =	((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				if (ht.ContainsKey("apatTag"))
				{
					m_sTag = ((weltedex.ldap.CAttribute)ht["apatTag"]).Value;

					// A tag of "1" locks the name field, so that profile can be edited but never
					// renamed.
					if (m_sTag.CompareTo("1") == 0)
					{
						tbDeviceProfileName.Enabled = false;
					}
				}

				if (ht.ContainsKey("cn"))
				{
					tbDeviceProfileName.Text	=	((weltedex.ldap.CAttribute)ht["cn"]).Value;
					// Set only when cn is present. Without it the old name stays empty, so the
					// duplicate check runs for whatever name is entered.
					m_sOldName = tbDeviceProfileName.Text;
				}
		
				if(ht.ContainsKey("description"))
				{
					tbDescription.Text	=	((weltedex.ldap.CAttribute)ht["description"]).Value;
				}

				if(ht.ContainsKey("apatVoipGenConf"))
				{
					string sValue	=	((weltedex.ldap.CAttribute)ht["apatVoipGenConf"]).Value;
					// The string is split into pairs on "&", and each key below is looked up with
					// "=" as the separator between key and value.
					CAttributeTokenizer oTokens	=	new CAttributeTokenizer(sValue, "&");

					// Each old value is kept exactly as read, empty when the key is absent.
					// IsDeviceProfileChanged compares against these strings, so an absent key
					// always counts as changed once the dialog saves.
					string sFaxProtocol	=	oTokens.GetKeyByValue("fax.protocol", "=");
					m_sOldFaxProtocol = sFaxProtocol;

					// The stored value is matched by item id, not list position, so the ids set in
					// InitCombo must stay the same as the stored codes. int.Parse throws on a
					// non-numeric value. The outer catch then logs it and leaves every later field
					// at its designer or InitCombo default.
					if (sFaxProtocol.CompareTo("") != 0)
					{
						// Example: a stored "1" matches the item with id 1 at index 1
						// ("inband-t38"), so SelectedIndex becomes 1.
						for(int n	=	0 ; n < cbFaxProtocol.Items.Count ; n++)
						{
							ListObject oListObject	=	(ListObject)cbFaxProtocol.Items[n];

							// If no item has the stored id, the loop ends without a match and the
							// InitCombo default stays selected.
							if (oListObject.GetId() == int.Parse(sFaxProtocol))
							{
								cbFaxProtocol.SelectedIndex	=	n;
								break;
							}	 
						}	 
					}

					// The fax rate ids are the bps numbers themselves. A stored "14400" selects
					// index 6 and "0" selects "Disable".
					string sFaxRate	=	oTokens.GetKeyByValue("fax.rate", "=");
					m_sOldFaxRate = sFaxRate;

					if (sFaxRate.CompareTo("") != 0)
					{
						for(int n	=	0 ; n < cbFaxRate.Items.Count ; n++)
						{
							ListObject oListObject	=	(ListObject)cbFaxRate.Items[n];

							if (oListObject.GetId() == int.Parse(sFaxRate))
							{
								cbFaxRate.SelectedIndex	=	n;
								break;
							}	 
						}	 
					}	

					// Example: a stored "4" selects "rtp-2833" at index 4, and a stored "5"
					// selects "dual-mode" at index 1.
					string sDtmfRelay	=	oTokens.GetKeyByValue("dtmf.relay", "=");
					m_sOldDtmfRelay = sDtmfRelay;

					if (sDtmfRelay.CompareTo("") != 0)
					{
						for(int n	=	0 ; n < cbDtmfRelay.Items.Count ; n++)
						{
							ListObject oListObject	=	(ListObject)cbDtmfRelay.Items[n];

							// The DTMF relay ids are not in list order (7, 5, 6, 0, 4, 2), so this
							// search by id is the only correct way to select the item.
							if (oListObject.GetId() == int.Parse(sDtmfRelay))
							{
								cbDtmfRelay.SelectedIndex	=	n;
								break;
							}	 
						}
					}

					string sSid	=	oTokens.GetKeyByValue("sid.enable", "=");
					// Only the exact text "FALSE" clears a box. A missing key, "TRUE", or any
					// other text leaves it checked, and the old flag stays true to match.
					if(sSid.CompareTo("FALSE") == 0)
					{
						ckSid.Checked = false;
						m_bOldSid = false;
					}
					string sVad	=	oTokens.GetKeyByValue("vad.enable", "=");
					if(sVad.CompareTo("FALSE") == 0)
					{
						ckVad.Checked = false;
						m_bOldVad = false;
					}
					string sComfort	=	oTokens.GetKeyByValue("comfort.enable", "=");
					if(sComfort.CompareTo("FALSE") == 0)
					{
						ckComfortNoise.Checked = false;
						m_bOldComfort = false;
					}
					string sEcho	=	oTokens.GetKeyByValue("echo.cancel", "=");
					if(sEcho.CompareTo("FALSE") == 0)
					{
						ckEchoCancellation.Checked = false;
						m_bOldEcho = false;
					}
					// The interval ids equal frame counts, so a stored "3" selects index 2. G.711
					// lists only 1 to 5, so a stored 6 to 8 finds no item. The default of 2 frames
					// then stays selected and is written on the next save.
					string sPacketInterval711 = oTokens.GetKeyByValue("packet.g711.interval", "=");
					m_sOldPacketInterval711 = sPacketInterval711;

					if (sPacketInterval711.CompareTo("") != 0)
					{
						for(int n	=	0 ; n < cbG711.Items.Count ; n++)
						{
							ListObject oListObject	=	(ListObject)cbG711.Items[n];

							if (oListObject.GetId() == int.Parse(sPacketInterval711))
							{
								cbG711.SelectedIndex	=	n;
								break;
							}	 
						}	 
					}
					string sPacketInterval726 = oTokens.GetKeyByValue("packet.g726.interval", "=");
					m_sOldPacketInterval726 = sPacketInterval726;

					if (sPacketInterval726.CompareTo("") != 0)
					{
						for(int n	=	0 ; n < cbG726.Items.Count ; n++)
						{
							ListObject oListObject	=	(ListObject)cbG726.Items[n];

							if (oListObject.GetId() == int.Parse(sPacketInterval726))
							{
								cbG726.SelectedIndex	=	n;
								break;
							}	 
						}	 
					}		
					// Unlike the other codecs, G.723.1 falls back to index 0, one frame, when its
					// value is missing or unmatched.
					string sPacketInterval7231 = oTokens.GetKeyByValue("packet.g7231.interval", "=");
					m_sOldPacketInterval7231 = sPacketInterval7231;

					if (sPacketInterval7231.CompareTo("") != 0)
					{
						for(int n	=	0 ; n < cbG7231.Items.Count ; n++)
						{
							ListObject oListObject	=	(ListObject)cbG7231.Items[n];

							if (oListObject.GetId() == int.Parse(sPacketInterval7231))
							{
								cbG7231.SelectedIndex	=	n;
								break;
							}	 
						}	 
					}
					string sPacketInterval729 = oTokens.GetKeyByValue("packet.g729.interval", "=");
					m_sOldPacketInterval729 = sPacketInterval729;

					if (sPacketInterval729.CompareTo("") != 0)
					{
						for(int n	=	0 ; n < cbG729.Items.Count ; n++)
						{
							ListObject oListObject	=	(ListObject)cbG729.Items[n];

							if (oListObject.GetId() == int.Parse(sPacketInterval729))
							{
								cbG729.SelectedIndex	=	n;
								break;
							}	 
						}	 
					}
				}	
		
				// The SIP string is read by key, so the order of its pairs does not matter here.
				// Empty values keep the designer defaults: 10, 500, 60, 60, 20.
				if(ht.ContainsKey("apatVoipUaConf"))
				{
					string sValue	=	((weltedex.ldap.CAttribute)ht["apatVoipUaConf"]).Value;
					CAttributeTokenizer oTokens	=	new CAttributeTokenizer(sValue, "&");

					// Stored text goes into the box without any check. An out-of-range or
					// non-numeric value is shown as is and caught only when OK is pressed.
					string sRetryCount	=	oTokens.GetKeyByValue("retry.count", "=");
					m_sOldSipRetryCount = sRetryCount;
					if (sRetryCount.CompareTo("") != 0)
					{
						tbSipRetryCount.Text	=	sRetryCount;
					}
					string sRetryTimeout	=	oTokens.GetKeyByValue("retry.timeout", "=");
					m_sOldSipRetryTimeout = sRetryTimeout;
					if (sRetryTimeout.CompareTo("") != 0)
					{
						tbSipRetryTimeout.Text	=	sRetryTimeout;
					}	
					string sInviteTimeout	=	oTokens.GetKeyByValue("invite.timeout", "=");
					m_sOldSipInviteTimeout = sInviteTimeout;
					if (sInviteTimeout.CompareTo("") != 0)
					{
						tbSipInviteTimeout.Text	=	sInviteTimeout;
					}
					string sRegTimeout	=	oTokens.GetKeyByValue("reg.timeout", "=");
					m_sOldSipRegisterTimeout = sRegTimeout;
					if (sRegTimeout.CompareTo("") != 0)
					{
						tbSipRegisterTimeout.Text	=	sRegTimeout;
					}	
					string sRegRetryTimeout	=	oTokens.GetKeyByValue("reg.retry.timeout", "=");
					m_sOldSipRegisterRetryTimeout = sRegRetryTimeout;
					if (sRegRetryTimeout.CompareTo("") != 0)
					{
						tbSipRegisterRetryTimeout.Text	=	sRegRetryTimeout;
					}	
				}	

				// The SSCP string reuses the key names retry.count, retry.timeout and
				// reg.retry.timeout from the SIP string. Each string has its own tokenizer, so the
				// two never mix. Designer defaults are 3, 5000 and 60.
				if(ht.ContainsKey("apatSscpClientConf"))
				{
					string sValue	=	((weltedex.ldap.CAttribute)ht["apatSscpClientConf"]).Value;
					CAttributeTokenizer oTokens	=	new CAttributeTokenizer(sValue, "&");
			
					// Pairs are looked up by key, so reading reg.retry.timeout first follows the
					// write order in btnOK_Click but does not depend on it.
					string sRegRetryTimeout	=	oTokens.GetKeyByValue("reg.retry.timeout", "=");
					m_sOldSscpRegisterRetryTimeout = sRegRetryTimeout;
					if (sRegRetryTimeout.CompareTo("") != 0)
					{
						tbSscpRegisterRetryTimeout.Text	=	sRegRetryTimeout;
					}	
					string sRetryCount	=	oTokens.GetKeyByValue("retry.count", "=");
					m_sOldSscpRetryCount = sRetryCount;
					if (sRetryCount.CompareTo("") != 0)
					{
						tbSscpRetryCount.Text	=	sRetryCount;
					}	
					string sRetryTimeout	=	oTokens.GetKeyByValue("retry.timeout", "=");
					m_sOldSscpRetryTimeout = sRetryTimeout;
					if (sRetryTimeout.CompareTo("") != 0)
					{
						tbSscpRetryTimeout.Text	=	sRetryTimeout;
					}	
				}	
			}
			catch (Exception e)
			{
				// A load failure is only logged. The dialog still opens, showing whatever was
				// filled in before the exception.
				DebugView.Debug.println(e.ToString());
			}
		}

		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// Child components are released only when disposing is true. The base call runs in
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbDeviceProfileName = new weltedex.share.control.CTextBox();
			this.tcProfile = new System.Windows.Forms.TabControl();
			this.tpVoipGeneral = new System.Windows.Forms.TabPage();
			this.cbDtmfRelay = new weltedex.share.control.CComboBox();
			this.cbFaxRate = new weltedex.share.control.CComboBox();
			this.cbFaxProtocol = new weltedex.share.control.CComboBox();
			this.ckEchoCancellation = new weltedex.share.control.CCheckBox();
			this.ckComfortNoise = new weltedex.share.control.CCheckBox();
			this.ckVad = new weltedex.share.control.CCheckBox();
			this.ckSid = new weltedex.share.control.CCheckBox();
			this.gbPacketInterval = new System.Windows.Forms.GroupBox();
			this.cbG729 = new weltedex.share.control.CComboBox();
			this.cbG7231 = new weltedex.share.control.CComboBox();
			this.cbG726 = new weltedex.share.control.CComboBox();
			this.cbG711 = new weltedex.share.control.CComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.tpVoipSip = new System.Windows.Forms.TabPage();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.tbSipRegisterRetryTimeout = new weltedex.share.control.CTextBox();
			this.tbSipRegisterTimeout = new weltedex.share.control.CTextBox();
			this.tbSipInviteTimeout = new weltedex.share.control.CTextBox();
			this.tbSipRetryTimeout = new weltedex.share.control.CTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbSipRetryCount = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tpSscp = new System.Windows.Forms.TabPage();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.tbSscpRegisterRetryTimeout = new weltedex.share.control.CTextBox();
			this.tbSscpRetryTimeout = new weltedex.share.control.CTextBox();
			this.tbSscpRetryCount = new weltedex.share.control.CTextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tcProfile.SuspendLayout();
			this.tpVoipGeneral.SuspendLayout();
			this.gbPacketInterval.SuspendLayout();
			this.tpVoipSip.SuspendLayout();
			this.tpSscp.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(32, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(122, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Device Profile Name";
			// 
			// tbDeviceProfileName
			// 
			this.tbDeviceProfileName.Location = new System.Drawing.Point(176, 16);
			this.tbDeviceProfileName.Name = "tbDeviceProfileName";
			this.tbDeviceProfileName.Size = new System.Drawing.Size(192, 21);
			this.tbDeviceProfileName.TabIndex = 1;
			this.tbDeviceProfileName.Text = "";
			// 
			// tcProfile
			// 
			this.tcProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcProfile.Controls.Add(this.tpVoipGeneral);
			this.tcProfile.Controls.Add(this.tpVoipSip);
			this.tcProfile.Controls.Add(this.tpSscp);
			this.tcProfile.Location = new System.Drawing.Point(16, 80);
			this.tcProfile.Name = "tcProfile";
			this.tcProfile.SelectedIndex = 0;
			this.tcProfile.Size = new System.Drawing.Size(384, 272);
			this.tcProfile.TabIndex = 2;
			// 
			// tpVoipGeneral
			// 
			this.tpVoipGeneral.Controls.Add(this.cbDtmfRelay);
			this.tpVoipGeneral.Controls.Add(this.cbFaxRate);
			this.tpVoipGeneral.Controls.Add(this.cbFaxProtocol);
			this.tpVoipGeneral.Controls.Add(this.ckEchoCancellation);
			this.tpVoipGeneral.Controls.Add(this.ckComfortNoise);
			this.tpVoipGeneral.Controls.Add(this.ckVad);
			this.tpVoipGeneral.Controls.Add(this.ckSid);
			this.tpVoipGeneral.Controls.Add(this.gbPacketInterval);
			this.tpVoipGeneral.Controls.Add(this.label10);
			this.tpVoipGeneral.Controls.Add(this.label9);
			this.tpVoipGeneral.Controls.Add(this.label8);
			this.tpVoipGeneral.Location = new System.Drawing.Point(4, 21);
			this.tpVoipGeneral.Name = "tpVoipGeneral";
			this.tpVoipGeneral.Size = new System.Drawing.Size(376, 247);
			this.tpVoipGeneral.TabIndex = 0;
			this.tpVoipGeneral.Text = "VoIP (General)";
			// 
			// cbDtmfRelay
			// 
			this.cbDtmfRelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDtmfRelay.Location = new System.Drawing.Point(160, 72);
			this.cbDtmfRelay.Name = "cbDtmfRelay";
			this.cbDtmfRelay.Size = new System.Drawing.Size(192, 20);
			this.cbDtmfRelay.TabIndex = 26;
			// 
			// cbFaxRate
			// 
			this.cbFaxRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFaxRate.Location = new System.Drawing.Point(160, 48);
			this.cbFaxRate.Name = "cbFaxRate";
			this.cbFaxRate.Size = new System.Drawing.Size(192, 20);
			this.cbFaxRate.TabIndex = 25;
			// 
			// cbFaxProtocol
			// 
			this.cbFaxProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFaxProtocol.Location = new System.Drawing.Point(160, 24);
			this.cbFaxProtocol.Name = "cbFaxProtocol";
			this.cbFaxProtocol.Size = new System.Drawing.Size(192, 20);
			this.cbFaxProtocol.TabIndex = 24;
			// 
			// ckEchoCancellation
			// 
			this.ckEchoCancellation.Checked = true;
			this.ckEchoCancellation.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckEchoCancellation.Location = new System.Drawing.Point(24, 184);
			this.ckEchoCancellation.Name = "ckEchoCancellation";
			this.ckEchoCancellation.Size = new System.Drawing.Size(136, 24);
			this.ckEchoCancellation.TabIndex = 23;
			this.ckEchoCancellation.Text = "Echo Cancellation";
			// 
			// ckComfortNoise
			// 
			this.ckComfortNoise.Checked = true;
			this.ckComfortNoise.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckComfortNoise.Location = new System.Drawing.Point(24, 160);
			this.ckComfortNoise.Name = "ckComfortNoise";
			this.ckComfortNoise.Size = new System.Drawing.Size(120, 24);
			this.ckComfortNoise.TabIndex = 22;
			this.ckComfortNoise.Text = "Comfort Noise";
			// 
			// ckVad
			// 
			this.ckVad.Checked = true;
			this.ckVad.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckVad.Location = new System.Drawing.Point(24, 136);
			this.ckVad.Name = "ckVad";
			this.ckVad.TabIndex = 21;
			this.ckVad.Text = "VAD Enable";
			// 
			// ckSid
			// 
			this.ckSid.Checked = true;
			this.ckSid.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckSid.Location = new System.Drawing.Point(24, 112);
			this.ckSid.Name = "ckSid";
			this.ckSid.TabIndex = 20;
			this.ckSid.Text = "SID Enable";
			// 
			// gbPacketInterval
			// 
			this.gbPacketInterval.Controls.Add(this.cbG729);
			this.gbPacketInterval.Controls.Add(this.cbG7231);
			this.gbPacketInterval.Controls.Add(this.cbG726);
			this.gbPacketInterval.Controls.Add(this.cbG711);
			this.gbPacketInterval.Controls.Add(this.label14);
			this.gbPacketInterval.Controls.Add(this.label13);
			this.gbPacketInterval.Controls.Add(this.label12);
			this.gbPacketInterval.Controls.Add(this.label11);
			this.gbPacketInterval.Location = new System.Drawing.Point(160, 104);
			this.gbPacketInterval.Name = "gbPacketInterval";
			this.gbPacketInterval.Size = new System.Drawing.Size(200, 128);
			this.gbPacketInterval.TabIndex = 19;
			this.gbPacketInterval.TabStop = false;
			this.gbPacketInterval.Text = "Number of Frames per Packet";
			// 
			// cbG729
			// 
			this.cbG729.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbG729.Location = new System.Drawing.Point(80, 96);
			this.cbG729.Name = "cbG729";
			this.cbG729.Size = new System.Drawing.Size(96, 20);
			this.cbG729.TabIndex = 28;
			// 
			// cbG7231
			// 
			this.cbG7231.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbG7231.Location = new System.Drawing.Point(80, 72);
			this.cbG7231.Name = "cbG7231";
			this.cbG7231.Size = new System.Drawing.Size(96, 20);
			this.cbG7231.TabIndex = 27;
			// 
			// cbG726
			// 
			this.cbG726.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbG726.Location = new System.Drawing.Point(80, 48);
			this.cbG726.Name = "cbG726";
			this.cbG726.Size = new System.Drawing.Size(96, 20);
			this.cbG726.TabIndex = 26;
			// 
			// cbG711
			// 
			this.cbG711.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbG711.Location = new System.Drawing.Point(80, 24);
			this.cbG711.Name = "cbG711";
			this.cbG711.Size = new System.Drawing.Size(96, 20);
			this.cbG711.TabIndex = 25;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(16, 101);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(39, 17);
			this.label14.TabIndex = 20;
			this.label14.Text = "G.729";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(16, 77);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(51, 17);
			this.label13.TabIndex = 19;
			this.label13.Text = "G.723.1";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(16, 53);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(39, 17);
			this.label12.TabIndex = 18;
			this.label12.Text = "G.726";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(16, 29);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(39, 17);
			this.label11.TabIndex = 17;
			this.label11.Text = "G.711";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(24, 80);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(105, 17);
			this.label10.TabIndex = 18;
			this.label10.Text = "DTMF Relay Type";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(24, 56);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(55, 17);
			this.label9.TabIndex = 17;
			this.label9.Text = "Fax Rate";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 32);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(77, 17);
			this.label8.TabIndex = 16;
			this.label8.Text = "Fax Protocol";
			// 
			// tpVoipSip
			// 
			this.tpVoipSip.Controls.Add(this.label19);
			this.tpVoipSip.Controls.Add(this.label18);
			this.tpVoipSip.Controls.Add(this.label17);
			this.tpVoipSip.Controls.Add(this.label16);
			this.tpVoipSip.Controls.Add(this.label15);
			this.tpVoipSip.Controls.Add(this.tbSipRegisterRetryTimeout);
			this.tpVoipSip.Controls.Add(this.tbSipRegisterTimeout);
			this.tpVoipSip.Controls.Add(this.tbSipInviteTimeout);
			this.tpVoipSip.Controls.Add(this.tbSipRetryTimeout);
			this.tpVoipSip.Controls.Add(this.label7);
			this.tpVoipSip.Controls.Add(this.label6);
			this.tpVoipSip.Controls.Add(this.label5);
			this.tpVoipSip.Controls.Add(this.label4);
			this.tpVoipSip.Controls.Add(this.tbSipRetryCount);
			this.tpVoipSip.Controls.Add(this.label3);
			this.tpVoipSip.Location = new System.Drawing.Point(4, 21);
			this.tpVoipSip.Name = "tpVoipSip";
			this.tpVoipSip.Size = new System.Drawing.Size(376, 247);
			this.tpVoipSip.TabIndex = 1;
			this.tpVoipSip.Text = "VoIP (SIP)";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(264, 128);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(96, 17);
			this.label19.TabIndex = 29;
			this.label19.Text = "(10-86400 sec)";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(264, 104);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(96, 17);
			this.label18.TabIndex = 28;
			this.label18.Text = "(10-86400 sec)";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(264, 80);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(75, 17);
			this.label17.TabIndex = 27;
			this.label17.Text = "(5-600 sec)";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(264, 56);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(92, 17);
			this.label16.TabIndex = 26;
			this.label16.Text = "(100-4000 ms)";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(264, 32);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(43, 17);
			this.label15.TabIndex = 25;
			this.label15.Text = "(3-10)";
			// 
			// tbSipRegisterRetryTimeout
			// 
			this.tbSipRegisterRetryTimeout.Location = new System.Drawing.Point(184, 120);
			this.tbSipRegisterRetryTimeout.Name = "tbSipRegisterRetryTimeout";
			this.tbSipRegisterRetryTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSipRegisterRetryTimeout.TabIndex = 24;
			this.tbSipRegisterRetryTimeout.Text = "20";
			// 
			// tbSipRegisterTimeout
			// 
			this.tbSipRegisterTimeout.Location = new System.Drawing.Point(184, 96);
			this.tbSipRegisterTimeout.Name = "tbSipRegisterTimeout";
			this.tbSipRegisterTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSipRegisterTimeout.TabIndex = 23;
			this.tbSipRegisterTimeout.Text = "60";
			// 
			// tbSipInviteTimeout
			// 
			this.tbSipInviteTimeout.Location = new System.Drawing.Point(184, 72);
			this.tbSipInviteTimeout.Name = "tbSipInviteTimeout";
			this.tbSipInviteTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSipInviteTimeout.TabIndex = 22;
			this.tbSipInviteTimeout.Text = "60";
			// 
			// tbSipRetryTimeout
			// 
			this.tbSipRetryTimeout.Location = new System.Drawing.Point(184, 48);
			this.tbSipRetryTimeout.Name = "tbSipRetryTimeout";
			this.tbSipRetryTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSipRetryTimeout.TabIndex = 21;
			this.tbSipRetryTimeout.Text = "500";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(24, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 17);
			this.label7.TabIndex = 20;
			this.label7.Text = "Register Retry Timeout";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 104);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(102, 17);
			this.label6.TabIndex = 19;
			this.label6.Text = "Register Timeout";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(85, 17);
			this.label5.TabIndex = 18;
			this.label5.Text = "Invite Timeout";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 17);
			this.label4.TabIndex = 17;
			this.label4.Text = "Retry Timeout";
			// 
			// tbSipRetryCount
			// 
			this.tbSipRetryCount.Location = new System.Drawing.Point(184, 24);
			this.tbSipRetryCount.Name = "tbSipRetryCount";
			this.tbSipRetryCount.Size = new System.Drawing.Size(72, 21);
			this.tbSipRetryCount.TabIndex = 16;
			this.tbSipRetryCount.Text = "10";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 17);
			this.label3.TabIndex = 15;
			this.label3.Text = "Retry Count";
			// 
			// tpSscp
			// 
			this.tpSscp.Controls.Add(this.label20);
			this.tpSscp.Controls.Add(this.label21);
			this.tpSscp.Controls.Add(this.label22);
			this.tpSscp.Controls.Add(this.tbSscpRegisterRetryTimeout);
			this.tpSscp.Controls.Add(this.tbSscpRetryTimeout);
			this.tpSscp.Controls.Add(this.tbSscpRetryCount);
			this.tpSscp.Controls.Add(this.label23);
			this.tpSscp.Controls.Add(this.label24);
			this.tpSscp.Controls.Add(this.label25);
			this.tpSscp.Location = new System.Drawing.Point(4, 21);
			this.tpSscp.Name = "tpSscp";
			this.tpSscp.Size = new System.Drawing.Size(376, 247);
			this.tpSscp.TabIndex = 2;
			this.tpSscp.Text = "SSCP";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(264, 56);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(121, 17);
			this.label20.TabIndex = 38;
			this.label20.Text = "(1000-1000000 ms)";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(264, 80);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(89, 17);
			this.label21.TabIndex = 37;
			this.label21.Text = "(5-86400 sec)";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(264, 32);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(43, 17);
			this.label22.TabIndex = 36;
			this.label22.Text = "(1-10)";
			// 
			// tbSscpRegisterRetryTimeout
			// 
			this.tbSscpRegisterRetryTimeout.Location = new System.Drawing.Point(184, 72);
			this.tbSscpRegisterRetryTimeout.Name = "tbSscpRegisterRetryTimeout";
			this.tbSscpRegisterRetryTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSscpRegisterRetryTimeout.TabIndex = 35;
			this.tbSscpRegisterRetryTimeout.Text = "60";
			// 
			// tbSscpRetryTimeout
			// 
			this.tbSscpRetryTimeout.Location = new System.Drawing.Point(184, 48);
			this.tbSscpRetryTimeout.Name = "tbSscpRetryTimeout";
			this.tbSscpRetryTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSscpRetryTimeout.TabIndex = 34;
			this.tbSscpRetryTimeout.Text = "5000";
			// 
			// tbSscpRetryCount
			// 
			this.tbSscpRetryCount.Location = new System.Drawing.Point(184, 24);
			this.tbSscpRetryCount.Name = "tbSscpRetryCount";
			this.tbSscpRetryCount.Size = new System.Drawing.Size(72, 21);
			this.tbSscpRetryCount.TabIndex = 33;
			this.tbSscpRetryCount.Text = "3";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(24, 80);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(136, 17);
			this.label23.TabIndex = 32;
			this.label23.Text = "Register Retry Timeout";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(24, 56);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(84, 17);
			this.label24.TabIndex = 31;
			this.label24.Text = "Retry Timeout";
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(24, 32);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(72, 17);
			this.label25.TabIndex = 30;
			this.label25.Text = "Retry Count";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(176, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(192, 21);
			this.tbDescription.TabIndex = 4;
			this.tbDescription.Text = "";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(32, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 17);
			this.label2.TabIndex = 3;
			this.label2.Text = "Description";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOK.Location = new System.Drawing.Point(136, 368);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "Ok";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 368);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// DeviceProfilePropertiesFrm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(416, 405);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tcProfile);
			this.Controls.Add(this.tbDeviceProfileName);
			this.Controls.Add(this.label1);
			this.Name = "DeviceProfilePropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Device Profile Properties";
			this.tcProfile.ResumeLayout(false);
			this.tpVoipGeneral.ResumeLayout(false);
			this.gbPacketInterval.ResumeLayout(false);
			this.tpVoipSip.ResumeLayout(false);
			this.tpSscp.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region [ Method ]
		/// <summary>
		/// Fills every dropdown with id/text pairs and picks the defaults for a new profile. The
		/// ids are the values written to the directory. Defaults by index: fax protocol 2 is t38,
		/// fax rate 4 is 9600 bps, DTMF 1 is id 5 (dual-mode), G.711/G.726/G.729 index 1 is 2
		/// frames, and G.723.1 index 0 is 1 frame.
		/// </summary>
		private void InitCombo()
		{
			// Clearing first means a second call rebuilds each list instead of appending duplicate
			// items.
			cbFaxProtocol.Items.Clear();
			cbFaxRate.Items.Clear();
			cbDtmfRelay.Items.Clear();
			cbG711.Items.Clear();
			cbG726.Items.Clear();
			cbG7231.Items.Clear();
			cbG729.Items.Clear();

			cbFaxProtocol.Items.Add(new ListObject(0, "bypass"));
			cbFaxProtocol.Items.Add(new ListObject(1, "inband-t38"));
			cbFaxProtocol.Items.Add(new ListObject(2, "t38"));
			// SelectedIndex is set only after the items are added, because an index into an empty
			// list would throw.
			cbFaxProtocol.SelectedIndex	=	2;

			cbFaxRate.Items.Add(new ListObject(0, "Disable"));
			cbFaxRate.Items.Add(new ListObject(2400, "2400 bps"));
			cbFaxRate.Items.Add(new ListObject(4800, "4800 bps"));
			cbFaxRate.Items.Add(new ListObject(7200, "7200 bps"));
			cbFaxRate.Items.Add(new ListObject(9600, "9600 bps"));
			cbFaxRate.Items.Add(new ListObject(12000, "12000 bps"));
			cbFaxRate.Items.Add(new ListObject(14400, "14400 bps"));
			cbFaxRate.SelectedIndex	=	4;
			
			cbDtmfRelay.Items.Add(new ListObject(7, "cisco-info"));
			cbDtmfRelay.Items.Add(new ListObject(5, "dual-mode"));
			cbDtmfRelay.Items.Add(new ListObject(6, "info"));
			cbDtmfRelay.Items.Add(new ListObject(0, "rtp"));
			cbDtmfRelay.Items.Add(new ListObject(4, "rtp-2833"));
			cbDtmfRelay.Items.Add(new ListObject(2, "inband"));
			// SelectedIndex is a list position, not an id. Reordering these Add calls would change
			// which id is the default.
			cbDtmfRelay.SelectedIndex	=	1;
			 
			// G.711 offers 1 to 5 frames per packet. The other codecs below offer 1 to 8.
			for(int i=1; i<6; i++)
			{
				cbG711.Items.Add(new ListObject(i, i.ToString()));	
			}
			cbG711.SelectedIndex = 1;

			// i runs from 1 through 8. The same index = id - 1 rule holds for G.726, G.723.1 and
			// G.729.
			for(int i=1; i<9; i++)
			{
				cbG726.Items.Add(new ListObject(i, i.ToString()));	
			}
			cbG726.SelectedIndex = 1;

			for(int i=1; i<9; i++)
			{
				cbG7231.Items.Add(new ListObject(i, i.ToString()));	
			}
			cbG7231.SelectedIndex = 0;

			for(int i=1; i<9; i++)
			{
				cbG729.Items.Add(new ListObject(i, i.ToString()));	
			}
			cbG729.SelectedIndex = 1;
		}

		/// <summary>
		/// Checks the fields in a fixed order: empty, then numeric, then range, then name. It stops
		/// at the first failure, switches to that field's tab (1 is SIP, 2 is SSCP) and focuses the
		/// field. The range branches call int.Parse, which is safe here only because the numeric
		/// checks have already passed.
		/// </summary>
		private bool IsValidateInputField()
		{
			// The name box sits outside the tab control, so this branch and the two name checks at
			// the end switch no tab.
			if (tbDeviceProfileName.Text.Length == 0)
			{
				MessageBox.Show(this,	"Please enter to profile name.", "Warning",	MessageBoxButtons.OK,	MessageBoxIcon.Warning);	
				tbDeviceProfileName.Focus();
				return false;
			}	
			else if(tbSipInviteTimeout.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sip invite time.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipInviteTimeout.Focus();
				return false;
			}
			else if(tbSipRegisterRetryTimeout.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sip register retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRegisterRetryTimeout.Focus();
				return false;
			}
			else if(tbSipRegisterTimeout.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sip register timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRegisterTimeout.Focus();
				return false;
			}
			else if(tbSipRetryCount.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sip retry count.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRetryCount.Focus();
				return false;
			}
			else if(tbSipRetryTimeout.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sip retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRetryTimeout.Focus();
				return false;
			}
			else if(tbSscpRegisterRetryTimeout.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sscp register retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 2;
				tbSscpRegisterRetryTimeout.Focus();
				return false;
			}
			else if(tbSscpRetryCount.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sscp retry count.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 2;
				tbSscpRetryCount.Focus();
				return false;
			}
			else if(tbSscpRetryTimeout.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to sscp retry timeout.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 2;
				tbSscpRetryTimeout.Focus();
				return false;
			}	
			// is numeric?
			else if(!Common.IsNumeric(tbSipInviteTimeout.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sip invite timeout!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipInviteTimeout.Focus();
				return false;
			}
			else if(!Common.IsNumeric(tbSipRegisterRetryTimeout.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sip register retry timeout!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRegisterRetryTimeout.Focus();
				return false;
			}
			else if(!Common.IsNumeric(tbSipRegisterTimeout.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sip register timeout!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRegisterTimeout.Focus();
				return false;
			}
			else if(!Common.IsNumeric(tbSipRetryCount.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sip retry count!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRetryCount.Focus();
				return false;
			}
			else if(!Common.IsNumeric(tbSipRetryTimeout.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sip retry timeout!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 1;
				tbSipRetryTimeout.Focus();
				return false;
			}
			else if(!Common.IsNumeric(tbSscpRegisterRetryTimeout.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sscp register retry timeout!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 2;
				tbSscpRegisterRetryTimeout.Focus();
				return false;
			}
			else if(!Common.IsNumeric(tbSscpRetryCount.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sscp retry count!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 2;
				tbSscpRetryCount.Focus();
				return false;
			}
			else if(!Common.IsNumeric(tbSscpRetryTimeout.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a sscp retry timeout!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tcProfile.SelectedIndex = 2;
				tbSscpRetryTimeout.Focus();
				return false;
			}
			// sip range
			else if(int.Parse(tbSipInviteTimeout.Text) < 5 || int.Parse(tbSipInviteTimeout.Text) > 600 )
			{
				tcProfile.SelectedIndex = 1;
				tbSipInviteTimeout.Focus();
				MessageBox.Show(this, "Invalid sip invite timeout limit!(5-600 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(int.Parse(tbSipRegisterRetryTimeout.Text) < 10 || int.Parse(tbSipRegisterRetryTimeout.Text) > 86400 )
			{
				tcProfile.SelectedIndex = 1;
				tbSipRegisterRetryTimeout.Focus();
				MessageBox.Show(this, "Invalid sip register retry timeout limit!(10-86400 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(int.Parse(tbSipRegisterTimeout.Text) < 10 || int.Parse(tbSipRegisterTimeout.Text) > 86400 )
			{
				tcProfile.SelectedIndex = 1;
				tbSipRegisterTimeout.Focus();
				MessageBox.Show(this, "Invalid sip register timeout limit!(10-86400 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(int.Parse(tbSipRetryCount.Text) < 3 || int.Parse(tbSipRetryCount.Text) > 10 )
			{
				tcProfile.SelectedIndex = 1;
				tbSipRetryCount.Focus();
				MessageBox.Show(this, "Invalid sip retry count limit!(3-10 allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(int.Parse(tbSipRetryTimeout.Text) < 100 || int.Parse(tbSipRetryTimeout.Text) > 4000 )
			{
				tcProfile.SelectedIndex = 1;
				tbSipRetryTimeout.Focus();
				MessageBox.Show(this, "Invalid sip retry timeout limit!(100-4000 msec allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// sscp range
			else if(int.Parse(tbSscpRegisterRetryTimeout.Text) < 5 || int.Parse(tbSscpRegisterRetryTimeout.Text) > 86400 )
			{
				
				tcProfile.SelectedIndex = 2;
				tbSscpRegisterRetryTimeout.Focus();
				MessageBox.Show(this, "Invalid sscp register retry timeout limit!(5-86400 second allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(int.Parse(tbSscpRetryCount.Text) < 1 || int.Parse(tbSscpRetryCount.Text) > 10 )
			{
				tcProfile.SelectedIndex = 2;
				tbSscpRetryCount.Focus();
				MessageBox.Show(this, "Invalid sscp retry count limit!(1-10 allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(int.Parse(tbSscpRetryTimeout.Text) < 1000 || int.Parse(tbSscpRetryTimeout.Text) > 1000000 )
			{
				tcProfile.SelectedIndex = 2;
				tbSscpRetryTimeout.Focus();
				MessageBox.Show(this, "Invalid sscp retry timeout limit!(1000-1000000 msec allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (m_sOldName.CompareTo(tbDeviceProfileName.Text) != 0 && Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVPROFILE, "cn", tbDeviceProfileName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + tbDeviceProfileName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbDeviceProfileName.Focus();
				return false;
			}
			else if (Common.IsSpecificChar(tbDeviceProfileName.Text))
			{
				MessageBox.Show(this,	"Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a device profile name!", "Warning",	MessageBoxButtons.OK,	MessageBoxIcon.Warning);	
				tbDeviceProfileName.Focus();
				return false;
			}

			return true;
		}
		#endregion
		#region [ Event ]
		/// <summary>
		/// Validates, then writes only the attributes whose controls count as updated for this
		/// content type. It creates or modifies the entry, refreshes the list row, stamps the
		/// last-modified attribute, and notifies the call manager if a device setting changed. On
		/// any exception the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A false result leaves the dialog open. IsValidateInputField has already shown
				// the warning and focused the field.
				if (IsValidateInputField())
				{
					// If nothing was touched, the dialog closes without any directory write or
					// notify.
					if (!Common.isChangedControl(this))
					{
						Close();
						return;
					}
   
					// Holds only the attributes to write, keyed by attribute name. Each key is
					// added at most once per click, so Hashtable.Add never meets a duplicate key
					// here.
					Hashtable oHasht	=	new Hashtable();
      
					if (Common.isUpdateAttribute(m_oContentType, tbDeviceProfileName))
					{
						oHasht.Add("cn", new weltedex.ldap.CAttribute("cn", tbDeviceProfileName.Text, true));
					}

					if (Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						// An emptied description is deleted on modify. On add it is left out,
						// since there is nothing to delete.
						if (tbDescription.Text.Length > 0)
						{
							oHasht.Add("description", new CAttribute("description", tbDescription.Text, false));
						}
						else
						{
							if(m_oContentType == weltedex.comm.ContentType.ctModify)
							{
								oHasht.Add("description", new CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
							}
						}
					}
	   
					// Each configuration attribute is rebuilt in full from every control and
					// written as one value. Example:
					// "fax.protocol=2&fax.rate=9600&dtmf.relay=5&sid.enable=TRUE&...". The key
					// names must match those parsed in the constructor.
					StringBuilder sbGeneral = new StringBuilder();
					// InitCombo leaves every dropdown with a selection, and the load loops only
					// move it to another item, so each SelectedItem cast has an item to read.
					sbGeneral.Append("fax.protocol=").Append(((ListObject)cbFaxProtocol.SelectedItem).GetId().ToString());
					sbGeneral.Append("&fax.rate=").Append(((ListObject)cbFaxRate.SelectedItem).GetId().ToString());
					sbGeneral.Append("&dtmf.relay=").Append(((ListObject)cbDtmfRelay.SelectedItem).GetId().ToString());			
	  
					// Only TRUE or FALSE is written. The loader treats FALSE alone as unchecked,
					// so both values read back as the same box state.
					if(ckSid.Checked)
					{
						sbGeneral.Append("&sid.enable=").Append("TRUE");
					}
					else
					{
						sbGeneral.Append("&sid.enable=").Append("FALSE");
					}

					if(ckVad.Checked)
					{
						sbGeneral.Append("&vad.enable=").Append("TRUE");
					}
					else
					{
						sbGeneral.Append("&vad.enable=").Append("FALSE");
					}

					if(ckComfortNoise.Checked)
					{
						sbGeneral.Append("&comfort.enable=").Append("TRUE");
					}
					else
					{
						sbGeneral.Append("&comfort.enable=").Append("FALSE");
					}

					if(ckEchoCancellation.Checked)
					{
						sbGeneral.Append("&echo.cancel=").Append("TRUE");
					}
					else
					{
						sbGeneral.Append("&echo.cancel=").Append("FALSE");
					}

					sbGeneral.Append("&packet.g711.interval=").Append(((ListObject)cbG711.SelectedItem).GetId().ToString());	
					sbGeneral.Append("&packet.g726.interval=").Append(((ListObject)cbG726.SelectedItem).GetId().ToString());	
					sbGeneral.Append("&packet.g7231.interval=").Append(((ListObject)cbG7231.SelectedItem).GetId().ToString());	
					sbGeneral.Append("&packet.g729.interval=").Append(((ListObject)cbG729.SelectedItem).GetId().ToString());	

					// The string is built every time, but it is added only when isUpdateAttribute
					// returns true for this content type and these controls.
					if (Common.isUpdateAttribute(m_oContentType, cbFaxProtocol, cbFaxRate, cbDtmfRelay, ckSid, ckVad, ckComfortNoise, ckEchoCancellation, cbG711, cbG726, cbG7231, cbG729))
					{
						oHasht.Add("apatVoipGenConf", new CAttribute("apatVoipGenConf", sbGeneral.ToString(), false));
					}

					// VoIP conf
					StringBuilder sbVoipConf	=	new StringBuilder();
					// Text is written as entered. The designer defaults give
					// "retry.count=10&retry.timeout=500&invite.timeout=60&reg.timeout=60&reg.retry.timeout=20".
					sbVoipConf.Append("retry.count=").Append(tbSipRetryCount.Text);
					sbVoipConf.Append("&retry.timeout=").Append(tbSipRetryTimeout.Text);
					sbVoipConf.Append("&invite.timeout=").Append(tbSipInviteTimeout.Text);
					sbVoipConf.Append("&reg.timeout=").Append(tbSipRegisterTimeout.Text);
					sbVoipConf.Append("&reg.retry.timeout=").Append(tbSipRegisterRetryTimeout.Text);

					if (Common.isUpdateAttribute(m_oContentType, tbSipRetryCount, tbSipRetryTimeout, tbSipInviteTimeout, tbSipRegisterTimeout, tbSipRegisterRetryTimeout))
					{
						oHasht.Add("apatVoipUaConf", new CAttribute("apatVoipUaConf", sbVoipConf.ToString(), false));
					}

					// SSCP conf
					StringBuilder sbSscpConf	=	new StringBuilder();
					// The designer defaults give
					// "reg.retry.timeout=60&retry.count=3&retry.timeout=5000".
					sbSscpConf.Append("reg.retry.timeout=").Append(tbSscpRegisterRetryTimeout.Text);
					sbSscpConf.Append("&retry.count=").Append(tbSscpRetryCount.Text);
					sbSscpConf.Append("&retry.timeout=").Append(tbSscpRetryTimeout.Text);

					if (Common.isUpdateAttribute(m_oContentType, tbSscpRegisterRetryTimeout, tbSscpRetryCount, tbSscpRetryTimeout))
					{
						oHasht.Add("apatSscpClientConf", new CAttribute("apatSscpClientConf", sbSscpConf.ToString(), false));
					}

					// A new entry takes its apatTag from getUid over the existing tags. That tag
					// is then also used in the notify path.
					if (m_oContentType == weltedex.comm.ContentType.ctAdd)
					{
						string sUid	= ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid (Common.PATH_DEVPROFILE, "(apatTag=*)", "apatTag");

						// create
						oHasht.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sUid, true));
    
						// The returned entry supplies the new DN and is stored in the new list
						// row, so the frame can reach the created entry.
						CLdapEntry entry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_DEVPROFILE, "apatTag", sUid, "apocDevProfile", oHasht);
						m_sCurrentPath	=	entry.getDn();
						m_sTag = sUid;

						if (m_oFrame != null)
						{
							// The three columns are running number, name and description. The
							// modify branch below updates columns 1 and 2 to match.
							string[] sData	=	new string[3];

							// The first column is a running number: one more than the current row
							// count.
							sData[0]	=	(m_oFrame.GetLvControl().Items.Count + 1).ToString();
							sData[1]	=	tbDeviceProfileName.Text;
							sData[2]	=	tbDescription.Text;
						
							m_oFrame.GetLvControl().Items.Add(new MnmItem(sData, entry));
						}
					}
					else
					{
						// save

						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oHasht);

						if (m_oFrame != null)
						{
							// On modify, the edited profile is assumed to be the first selected
							// row in the owning list.
							MnmItem	item	=	(MnmItem)m_oFrame.GetLvControl().SelectedItems[0];

							// Only the name and description columns are refreshed. The running
							// number in column 0 stays as it was.
							item.SubItems[1].Text	=	tbDeviceProfileName.Text;
							item.SubItems[2].Text	=	tbDescription.Text;
						}
					}

					// Runs after both create and modify, and before the notify.
					Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVPROFILE);

					// Only device settings are compared, so changing just the name or description
					// sends no notify.
					if (IsDeviceProfileChanged())
					{
						try
						{
							// Example: with m_sTag "7" the path ends in
							// "/device-template/update/7".
							Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/notify/device-template/update/"+m_sTag);
						}
						catch (Exception we)
						{
							// A failed notify is shown as a warning only. The profile is already
							// saved and the dialog still closes.
							MessageBox.Show(this, we.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}

					// Reached only after the write, the last-modified stamp and any notify attempt
					// have finished.
					Close();
				}
			}
			catch (Exception ee)
			{
				// The full exception goes to the debug log, and only its message is shown to the
				// user.
				DebugView.Debug.println(ee.ToString());
				MessageBox.Show(this, ee.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Error);
				// On failure the dialog stays open with the user's input, and the server node's
				// timeout handling is restarted with the error text.
				Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing is written. The button is also the form's CancelButton with
			// DialogResult.Cancel, so Esc has the same effect.
			Close();
		}
		#endregion

		#region [ Support ]
		/// <summary>
		/// Compares the current controls with the values captured on load, as strings. For a new
		/// profile every old string is empty, so the first dropdown always differs and this returns
		/// true. Text boxes are compared as entered, so "060" differs from a stored "60".
		/// </summary>
		private bool IsDeviceProfileChanged()
		{
			// Fields are compared in this order: dropdowns, check boxes, SIP boxes, SSCP boxes.
			// The first difference returns true. A dropdown id is turned into text before it is
			// compared, so id 9600 matches a stored "9600".
			if (((ListObject)cbFaxProtocol.SelectedItem).GetId().ToString().CompareTo(m_sOldFaxProtocol) != 0)
			{	
				return true;
			}
			else if (((ListObject)cbFaxRate.SelectedItem).GetId().ToString().CompareTo(m_sOldFaxRate) != 0)
			{	
				return true;
			}
			else if (((ListObject)cbDtmfRelay.SelectedItem).GetId().ToString().CompareTo(m_sOldDtmfRelay) != 0)
			{	
				return true;
			}
			else if (((ListObject)cbG711.SelectedItem).GetId().ToString().CompareTo(m_sOldPacketInterval711) != 0)
			{	
				return true;
			}
			else if (((ListObject)cbG726.SelectedItem).GetId().ToString().CompareTo(m_sOldPacketInterval726) != 0)
			{	
				return true;
			}
			else if (((ListObject)cbG7231.SelectedItem).GetId().ToString().CompareTo(m_sOldPacketInterval7231) != 0)
			{	
				return true;
			}
			else if (((ListObject)cbG729.SelectedItem).GetId().ToString().CompareTo(m_sOldPacketInterval729) != 0)
			{	
				return true;
			}
			else if (ckSid.Checked != m_bOldSid)
			{	
				return true;
			}
			else if (ckVad.Checked != m_bOldVad)
			{	
				return true;
			}
			else if (ckComfortNoise.Checked != m_bOldComfort)
			{	
				return true;
			}
			else if (ckEchoCancellation.Checked != m_bOldEcho)
			{	
				return true;
			}
			else if (tbSipInviteTimeout.Text.CompareTo(m_sOldSipInviteTimeout) != 0)
			{	
				return true;
			}
			else if (tbSipRegisterRetryTimeout.Text.CompareTo(m_sOldSipRegisterRetryTimeout) != 0)
			{	
				return true;
			}
			else if (tbSipRegisterTimeout.Text.CompareTo(m_sOldSipRegisterTimeout) != 0)
			{	
				return true;
			}
			else if (tbSipRetryCount.Text.CompareTo(m_sOldSipRetryCount) != 0)
			{	
				return true;
			}
			else if (tbSipRetryTimeout.Text.CompareTo(m_sOldSipRetryTimeout) != 0)
			{	
				return true;
			}
			else if (tbSscpRegisterRetryTimeout.Text.CompareTo(m_sOldSscpRegisterRetryTimeout) != 0)
			{	
				return true;
			}
			else if (tbSscpRetryCount.Text.CompareTo(m_sOldSscpRetryCount) != 0)
			{	
				return true;
			}
			else if (tbSscpRetryTimeout.Text.CompareTo(m_sOldSscpRetryTimeout) != 0)
			{	
				return true;
			}
			else
			{
				// Returns false only when every device setting equals its loaded value.
				// btnOK_Click then sends no notify.
				return false;
			}
		}
		#endregion
	}
}
