/*
 * Edits one call-manager profile held in the LDAP directory through a tabbed dialog. The loading
 * constructor reads the profile's attributes and splits its '&'-joined key=value strings into the
 * tab controls, keeping the loaded values in the m_sOld fields. It then lists the profile's
 * network domain addresses with their default and keep-alive marks, and asks the device for
 * read-only system information. On Ok, IsValidateInputField checks the fields, the chosen default
 * address is written to the servers XML file, and the controls are joined back into the same
 * key=value strings. These are then either created as a new profile entry or written over the
 * existing one. In modify mode the terminals' flags are written too, and comparing the controls
 * with the m_sOld fields decides which notify requests are sent.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Net.NetworkInformation;
using http;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.services.cm.devices.prop
{
	public class CmDevicesPropertiesFrm : Form
	{
		private System.Windows.Forms.Panel panel2;
		private Label label6;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label label10;
		private Label label11;
		private TabControl tcProperties;
		private TabPage tpSip;
		private CTextBox tbRetryTimeout;
		private CTextBox tbInviteExpireTimeout;
		private CTextBox tbRetryCount;
		private Button btnOk;
		private Button btnCancel;
		private CTextBox tbDescription;
		private CTextBox tbCallManagerName;
		private Label lbDescription;
		private Label label21;
		private TabPage tpGeneral;
		private CTextBox tbSipPort;
		private Label label1;
		private Label label16;

		/// <summary>
		/// Address of the row marked "Default" when loading ends. LoadSystemInformation connects to
		/// it, so it must be settled before that call. It stays empty when the list has no rows.
		/// </summary>
		private string m_sCmDefaultIp = "";
		/// <summary>
		/// The profile's cmatTag value. It is the id of this profile's call-manager element in the
		/// servers file and the profile argument of every SendOneCallManagerNotify call. In add
		/// mode it is replaced by the newly issued tag before any notify is sent.
		/// </summary>
		private string m_sCmProfileId = "";

		private Label label24;
		private Label label25;
		private Label label26;
		private Label label27;
		private CTextBox tbFtpPort;
		private CTextBox tbFtpUserId;
		private CTextBox tbFtpUserPassword;
		private Label label28;
		private GroupBox gbNetworkDomainInfo;
		private CListView lvCmList;
		private GroupBox gbTimer;
		private Label label22;
		private CTextBox tbActiveInterval;
		private Label label18;
		private Label label5;
		private Label label4;
		private CTextBox tbInitialDigitTimeout;
		private CTextBox tbInterDigitTimout;
		private Label label3;
		private Label label2;

		/// <summary>
		/// These are the two values of m_iContentType that btnOk_Click branches on. Any other value
		/// runs neither the add branch nor the modify branch, but the servers file, the
		/// last-modified attribute and the CM settings are still written.
		/// </summary>
		public const int CT_ADD = 0;
		public const int CT_MODIFY = 1;
		/// <summary>
		/// Parent form whose list control gets a new row in add mode and has its selected row
		/// renamed in modify mode. It may be null, and then both list updates are skipped.
		/// </summary>
		private CallManagerDevicesFrm m_frame;
		/// <summary>
		/// The node's DS, cast to DServer, supplies the Ldap connection and the CM settings object.
		/// Its Id selects the ldap-server element in the servers file and the default host lookup.
		/// </summary>
		private MenuNode m_oServerNode;
		/// <summary>
		/// Holds CT_ADD or CT_MODIFY as passed to the base constructor.
		/// </summary>
		private int m_iContentType;
		private Label lbPresentation;
		private CComboBox cbPresentation;
		private TabPage tpOptions;
		private System.ComponentModel.IContainer components;
		private Label label30;
		private CTextBox tbMaxRecentCallCount;

		private string m_sOldCmCtrlPort = "";
		/// <summary>
		/// The cluster-join state seen when the terminals were read. btnOk_Click sends gatekeeper
		/// notifies only when ckEnable differs from it.
		/// </summary>
		private bool m_bOldEnable = false;
		/// <summary>
		/// The loaded cn. The duplicate-name query runs only when the name box differs from it, so
		/// saving an unchanged name never collides with the profile itself.
		/// </summary>
		private string m_sOldName = "";
		/// <summary>
		/// The loaded cmatDefaultLang key. When the loading constructor did not run, or the profile
		/// has no such attribute, it stays empty, so any selected language counts as a change and
		/// the reboot question is asked.
		/// </summary>
		private string m_sOldDefaultLang = "";

		/// <summary>
		/// Loaded SIP values compared by IsCmSipConfChanged. Each is recorded even when its key is
		/// absent, as the constructor explains.
		/// </summary>
		private string m_sOldSipRetryCount = "";
		private string m_sOldSipInviteExpireTimeout = "";
		private string m_sOldSipRetryTimeout = "";
		private string m_sOldMinimumSessionExpire = "";
		private string m_sOldRegisterExpireTimeout = "";
		private string m_sOldResponse = "";
		private string m_sOldSdpType = "";
		/// <summary>
		/// It starts as true, but it is overwritten whenever apatSipSrvConf exists. It keeps true
		/// only for profiles without that attribute.
		/// </summary>
		private bool m_bOldNatSupport = true;

		/// <summary>
		/// Loaded SSCP values compared by IsCmSscpConfChanged, recorded the same way as the SIP
		/// ones.
		/// </summary>
		private string m_sOldSscpKeepAliveTimeout = "";
		private string m_sOldSscpRetryCount = "";
		private string m_sOldSscpRetryTimeout = "";
		private string m_sOldSscpPacketSize = "";

		/// <summary>
		/// Loaded timer values compared by IsCmTimeoutConfChanged. Unlike the SIP and SSCP fields,
		/// these are set only when the key has a value, so an absent key leaves them empty.
		/// </summary>
		private string m_sOldInterDigitTimeout = "";
		private string m_sOldInitialDigitTimeout = "";
		private string m_sOldSecondInterDigitTimeout = "";
		private string m_sOldNumberOfDigit = "";

		/// <summary>
		/// Full directory path of the edited profile. It is the search base for the network domains
		/// and the target of every modify-mode write, and it stays empty unless the loading
		/// constructor ran.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// Terminal ids gathered while loading, in domain order with each domain's IPv4 id before
		/// its IPv6 id. btnOk_Click sends one gatekeeper notify per entry when the enable flag
		/// changes.
		/// </summary>
		private ArrayList m_oCurrentTerminalId = new ArrayList();

		private System.Windows.Forms.ColumnHeader chIpAddress;
		private System.Windows.Forms.ColumnHeader chNetDomain;
		private TabPage tpInterface;
		private GroupBox groupBox2;
		private TabControl tabControl1;
		private TabPage tpInterfaceIPv4;
		private TabPage tpInterfaceIPv6;
		private CListView lvIPv6;
		private ColumnHeader chIPv6Interface;
		private ColumnHeader chIPv6Domain;
		private ColumnHeader chIPv6Preference;
		private GroupBox groupBox3;
		private Label label13;
		private Label label12;
		private CTextBox tbDeviceType;
		private CTextBox tbModelName;
		private CTextBox tbFileName;
		private CTextBox tbVersion;
		private Label label42;
		private GroupBox groupBox4;
		private CTextBox tbFileSize;
		private Label label44;
		private CTextBox tbChecksum;
		private Label label45;
		private Label label48;
		private CTextBox tbMaxCall;
		private Label label47;
		private CTextBox tbMaxDevice;
		private CTextBox tbLicense;
		private CListView lvIPv4;
		private ColumnHeader chIPv4Interface;
		private ColumnHeader chIPv4Domain;
		private ColumnHeader chIPv4Preference;
		private ImageList imageList1;
		private CCheckBox ckOffNetTransfer;
		/// <summary>
		/// Ring selector whose BellString carries the bell settings as one key=value string. It is
		/// loaded from cmatBellSet and saved back unchanged in form.
		/// </summary>
		private weltedex.ui.component.SetDistinctiveRing m_oDistinctiveRing;
		private CCheckBox ckEnable;
		private GroupBox gbFtpInfo;
		private GroupBox gbHttpInfo;
		private GroupBox gbHttpAuthentication;
		private CCheckBox ckAuthentication;
		private Label label29;
		private CTextBox tbControlPort;
		private Label label23;
		private Label label14;
		private Label label15;
		private CTextBox tbHttpPassword;
		private CTextBox tbHttpId;
		private CComboBox cbCacMode;
		private Label label17;
		private TabPage tpControl;
		private TabPage tpSscp;
		private Label label19;
		private CTextBox tbMinimumSessionExpire;
		private Label label20;
		private Label label31;
		private CTextBox tbRegisterExpireTimeout;
		private Label label32;
		private Label label33;
		private CCheckBox ckForceNatSupport;
		private Label label34;
		private CTextBox tbSscpKeepAliveTimeout;
		private Label label35;
		private Label label36;
		private CTextBox tbSscpRetryCount;
		private Label label37;
		private Label label38;
		private CTextBox tbSscpRetryTimeout;
		private Label label39;
		private Label label40;
		private CTextBox tbSscpPacketSize;
		private Label label41;
		private CComboBox cbSdpType;
		private CComboBox cbResponseType;
		private GroupBox groupBox1;
		private Label label46;
		private ColumnHeader chCmDefault;
		private ContextMenu cmIPv4;
		private MenuItem miDefaultIpv4;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader1;
		private MenuItem miProperties;
		private CCheckBox ckSaveRecentCall;
		private CCheckBox ckPassive;
		private TabPage tpInformation;
		private GroupBox groupBox5;
		private Label label43;
		private CComboBox cbLanguage;
		private Label label49;
		private Label label50;
		private Label label51;
		private Label label52;
		private CTextBox tbNumberOfDigit;
		private CTextBox tbSecondInterDigitTimeout;

		/// <summary>
		/// Builds the controls and fills every combo and the interface lists without reading a
		/// profile. The loading constructor chains to it, and m_iContentType chooses the add or
		/// modify path on save.
		/// </summary>
		public CmDevicesPropertiesFrm(CallManagerDevicesFrm frame, MenuNode oServerNode, int ContentType)
		{
			try
			{
				m_frame = frame;
				m_oServerNode = oServerNode;
				m_iContentType = ContentType;

				// The Init methods below fill controls created here, so this call has to come
				// first.
				InitializeComponent();

				// The bell list has to be loaded before the loading constructor assigns
				// cmatBellSet to the ring control.
				m_oDistinctiveRing.LoadBellList(((DServer)m_oServerNode.DS).Ldap);
				// Each Init method clears its combo, refills it and selects a fallback item. The
				// loading constructor moves the selection only when a stored key matches an item.
				InitCIDShowType();
				InitCACCombo();
				InitInterfaceControl();
				InitResponseCombo();
				InitLanguageCombo();

				// The interface tab is filled above and then taken out of the tab control. Its
				// controls exist but are never shown.
				tcProperties.TabPages.Remove(tpInterface);
				// With the interface page removed the pages run General, Options, SSCP, SIP,
				// Control, Information, so index 0 opens the dialog on General.
				tcProperties.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				throw ex;
			}

			// This runs on every construction, and the loading constructor calls it again once its
			// own rows have been added.
			this.lvCmList.addedItems();
		}

		/// <summary>
		/// The base constructor runs first, so every combo is filled before the stored keys are
		/// matched against its items.
		/// </summary>
		public CmDevicesPropertiesFrm(CallManagerDevicesFrm frame, MenuNode oServerNode, CLdapEntry oEntry, int iContentType) : this(frame, oServerNode, iContentType)
		{
			// The path is kept because the domain search, the modify writes and the removal of an
			// emptied description all address this entry.
			m_sCurrentPath = oEntry.getFullPath();

			try
			{
				// The table maps attribute names to CAttribute objects. Each attribute is read
				// only when present, so anything missing keeps the designer value set in
				// InitializeComponent.
				Hashtable htProperties = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(m_sCurrentPath);
				if (htProperties.ContainsKey("cn"))
				{
					// The loaded name is kept so the duplicate-name check can tell an unchanged
					// name from a new one.
					tbCallManagerName.Text = ((CAttribute)htProperties["cn"]).Value;
					m_sOldName = tbCallManagerName.Text;
				}
				if (htProperties.ContainsKey("cmatTag"))
				{
					// Without cmatTag the profile id stays empty, and the servers-file element and
					// the notify requests use that empty id.
					m_sCmProfileId = ((CAttribute)htProperties["cmatTag"]).Value;
				}
				if (htProperties.ContainsKey("cmatSipPort"))
				{
					tbSipPort.Text = ((CAttribute)htProperties["cmatSipPort"]).Value;
				}
				if (htProperties.ContainsKey("cmatTimeoutInfo"))
				{
					// With the example value in the next comment, the tokenizer yields 15000 for
					// init.digit and 3000 for inter.digit, while inter.digit2 and inter.digit.len
					// keep the designer values 5000 and 4.
					string strString = ((CAttribute)htProperties["cmatTimeoutInfo"]).Value;
					// Stored attributes have the form "key=value&key=value", for example
					// "init.digit=15000&inter.digit=3000". A missing or empty key keeps the
					// designer default, and its old value stays "".
					CAttributeTokenizer cat = new CAttributeTokenizer(strString, "&");
					string sValue;

					sValue = cat.GetKeyByValue("init.digit", "=");
					if (sValue.CompareTo("") != 0)
					{
						tbInitialDigitTimeout.Text = sValue;
						m_sOldInitialDigitTimeout = sValue;
					}
					sValue = cat.GetKeyByValue("inter.digit", "=");
					if (sValue.CompareTo("") != 0)
					{
						tbInterDigitTimout.Text = sValue;
						m_sOldInterDigitTimeout = sValue;
					}
					sValue = cat.GetKeyByValue("inter.digit2", "=");
					if (sValue.CompareTo("") != 0)
					{
						tbSecondInterDigitTimeout.Text = sValue;
						m_sOldSecondInterDigitTimeout = sValue;
					}
					sValue = cat.GetKeyByValue("inter.digit.len", "=");
					if (sValue.CompareTo("") != 0)
					{
						tbNumberOfDigit.Text = sValue;
						m_sOldNumberOfDigit = sValue;
					}
				}
				if (htProperties.ContainsKey("apatSipSrvConf"))
				{
					string strSipSrvConf = ((CAttribute)htProperties["apatSipSrvConf"]).Value;
					CAttributeTokenizer cat = new CAttributeTokenizer(strSipSrvConf, "&");

					// ckForceNatSupport gets an explicit state in both branches, so its designer
					// state never survives once apatSipSrvConf exists.
					string sValue = cat.GetKeyByValue("nat.support", "=");
					// Any value other than exactly "TRUE" unchecks NAT traversal.
					if (sValue.CompareTo("TRUE") == 0)
					{
						ckForceNatSupport.Checked = true;
					}
					else
					{
						ckForceNatSupport.Checked = false;
					}
					m_bOldNatSupport = ckForceNatSupport.Checked;

					sValue = cat.GetKeyByValue("invite.exp.timeout", "=");
					// For SIP, the old value is recorded even when it is empty. This lets an
					// absent key compare as changed once the box shows its default.
					m_sOldSipInviteExpireTimeout = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbInviteExpireTimeout.Text = sValue;
					}
					sValue = cat.GetKeyByValue("min.se", "=");
					m_sOldMinimumSessionExpire = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbMinimumSessionExpire.Text = sValue;
					}
					sValue = cat.GetKeyByValue("reg.exp.timeout", "=");
					m_sOldRegisterExpireTimeout = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbRegisterExpireTimeout.Text = sValue;
					}
					sValue = cat.GetKeyByValue("retry.count", "=");
					m_sOldSipRetryCount = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbRetryCount.Text = sValue;
					}
					sValue = cat.GetKeyByValue("retry.timeout", "=");
					m_sOldSipRetryTimeout = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbRetryTimeout.Text = sValue;
					}

					// The response key is matched against each item's key. If nothing matches, the
					// combo keeps index 0, which InitResponseCombo set to "default".
					sValue = cat.GetKeyByValue("response", "=");
					m_sOldResponse = sValue;
					if (sValue.CompareTo("") != 0)
					{
						for (int i = 0; i < this.cbResponseType.Items.Count; i++)
						{
							ListObject lo = (ListObject)this.cbResponseType.Items[i];
							if (lo.GetKey().CompareTo(sValue) == 0)
							{
								this.cbResponseType.SelectedIndex = i;
								break;
							}
						}
					}

					// The SDP type is matched by numeric id, not by key text. A stored "2" selects
					// "without-sdp", and an unmatched number keeps "default" with id 3.
					sValue = cat.GetKeyByValue("res.sdp.type", "=");
					m_sOldSdpType = sValue;
					if (sValue.CompareTo("") != 0)
					{
						for (int i = 0; i < this.cbSdpType.Items.Count; i++)
						{
							ListObject lo = (ListObject)this.cbSdpType.Items[i];
							// A non-numeric res.sdp.type makes int.Parse throw. The outer catch
							// then traces the error and rethrows it out of the constructor.
							if (lo.GetId() == int.Parse(sValue))
							{
								this.cbSdpType.SelectedIndex = i;
								break;
							}
						}
					}
				}
				if (htProperties.ContainsKey("apatSscpSrvConf"))
				{
					string strSscpSrvConf = ((CAttribute)htProperties["apatSscpSrvConf"]).Value;
					CAttributeTokenizer cat = new CAttributeTokenizer(strSscpSrvConf, "&");

					// The SSCP string reuses the key names retry.count and retry.timeout, but it
					// is a separate attribute, so these never mix with the SIP values of the same
					// names.
					string sValue = cat.GetKeyByValue("keepalive.timeout", "=");
					m_sOldSscpKeepAliveTimeout = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbSscpKeepAliveTimeout.Text = sValue;
					}
					sValue = cat.GetKeyByValue("retry.count", "=");
					m_sOldSscpRetryCount = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbSscpRetryCount.Text = sValue;
					}
					sValue = cat.GetKeyByValue("retry.timeout", "=");
					m_sOldSscpRetryTimeout = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbSscpRetryTimeout.Text = sValue;
					}
					sValue = cat.GetKeyByValue("packet.size", "=");
					m_sOldSscpPacketSize = sValue;
					if (sValue.CompareTo("") != 0)
					{
						tbSscpPacketSize.Text = sValue;
					}
				}

				if (htProperties.ContainsKey("cmatAgentInfo"))
				{
					// The agent info value is read but not used.
					string csv_list = ((CAttribute)htProperties["cmatAgentInfo"]).Value;
				}
				if (htProperties.ContainsKey("cmatProps"))
				{
					// Unlike the SIP and SSCP strings, this one is tested with Length, and only
					// http.port records an old value.
					string strString = ((CAttribute)htProperties["cmatProps"]).Value;
					CAttributeTokenizer cat = new CAttributeTokenizer(strString, "&");
					string sValue;

					sValue = cat.GetKeyByValue("http.port", "=");
					if (sValue.Length>0)
					{
						tbControlPort.Text = sValue;
						m_sOldCmCtrlPort = sValue;
					}
					sValue = cat.GetKeyByValue("http.id", "=");
					if (sValue.Length>0)
					{
						tbHttpId.Text = sValue;
					}
					// A stored password replaces the designer text only when it is non-empty.
					sValue = cat.GetKeyByValue("http.pwd", "=");
					if (sValue.Length>0)
					{
						tbHttpPassword.Text = sValue;
					}
					sValue = cat.GetKeyByValue("http.auth", "=");
					if (sValue.Length>0)
					{
						if (sValue.CompareTo("TRUE") == 0)
						{
							ckAuthentication.Checked = true;
						}
						else
						{
							ckAuthentication.Checked = false;
						}
					}
					// The HTTP credentials box follows the authentication flag even when http.auth
					// is absent. In that case it keeps the checkbox's designer state (checked).
					gbHttpAuthentication.Enabled = ckAuthentication.Checked;

					// The FTP settings follow the same rule. Absent or empty keys leave port 21,
					// the designer user name and password, and passive mode checked.
					sValue = cat.GetKeyByValue("ftp.port", "=");
					if (sValue.Length>0)
					{
						tbFtpPort.Text = sValue;
					}
					sValue = cat.GetKeyByValue("ftp.id", "=");
					if (sValue.Length>0)
					{
						tbFtpUserId.Text = sValue;
					}
					sValue = cat.GetKeyByValue("ftp.pwd", "=");
					if (sValue.Length>0)
					{
						tbFtpUserPassword.Text = sValue;
					}
					sValue = cat.GetKeyByValue("ftp.passive", "=");
					if (sValue.Length>0)
					{
						// Anything other than exactly "FALSE" selects passive mode.
						if (sValue.CompareTo("FALSE") == 0)
						{
							this.ckPassive.Checked = false;
						}
						else 
						{
							this.ckPassive.Checked = true;
						}
					}
					// The designer count of 200 is kept when max.recent.call is absent.
					sValue = cat.GetKeyByValue("max.recent.call", "=");
					if (sValue.Length>0)
					{
						tbMaxRecentCallCount.Text = sValue;
					}
					sValue = cat.GetKeyByValue("enable.offnet.transfer", "=");
					if (sValue.Length>0)
					{
						if (sValue.CompareTo("TRUE") == 0)
						{
							ckOffNetTransfer.Checked = true;
						}
						else 
						{
							ckOffNetTransfer.Checked = false;
						}
					}
					// If cac.mode matches neither "min" nor "max", the combo keeps index 0, "min".
					sValue = cat.GetKeyByValue("cac.mode", "=");
					if (sValue.Length>0)
					{
						for(int i=0;i<cbCacMode.Items.Count;i++)
						{
							ListObject lo = (ListObject)cbCacMode.Items[i];
							if (lo.GetKey().CompareTo(sValue)==0)
							{
								cbCacMode.SelectedIndex = i;
								break;
							}
						}
					}
					sValue = cat.GetKeyByValue("recent.call.save", "=");
					// If recent.call.save is neither "TRUE" nor "FALSE", the checkbox keeps its
					// designer state.
					if (sValue.CompareTo("FALSE") == 0)
					{
						this.ckSaveRecentCall.Checked = false;
					}
					else if (sValue.CompareTo("TRUE") == 0)
					{
						this.ckSaveRecentCall.Checked = true;
					}
				}

				if (htProperties.ContainsKey("cmatUpdateTimeout"))
				{
					// This value lands in a text box the designer hides. It is still
					// numeric-checked and saved back as cmatUpdateTimeout.
					tbActiveInterval.Text = ((CAttribute)htProperties["cmatUpdateTimeout"]).Value;
				}

				if (htProperties.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)htProperties["description"]).Value;
				}
				if (htProperties.ContainsKey("cmatDefaultLang"))
				{
					// The key is recorded before matching, so a stored key outside "ko" and "en"
					// leaves English selected but still equals m_sOldDefaultLang. Saving without
					// touching the combo then counts as a language change.
					string sStr = ((CAttribute)htProperties["cmatDefaultLang"]).Value;
					m_sOldDefaultLang = sStr;
					for(int i=0;i<cbLanguage.Items.Count;i++)
					{
						ListObject lo = (ListObject)cbLanguage.Items[i];
						if (lo.GetKey().CompareTo(sStr)==0)
						{
							cbLanguage.SelectedIndex = i;
							break;
						}
					}
				}
				if (htProperties.ContainsKey("cmatBellSet"))
				{
					string sStr = ((CAttribute)htProperties["cmatBellSet"]).Value;
					// Assigning BellString after LoadBellList ran in the base constructor lets the
					// ring control map the stored ids onto a list that is already filled.
					m_oDistinctiveRing.BellString = sStr;
				}
				if (htProperties.ContainsKey("cmatCIDShowT"))
				{
					// An unmatched cmatCIDShowT keeps index 0, "Allowed", from InitCIDShowType.
					string sStr = ((CAttribute)htProperties["cmatCIDShowT"]).Value;
					for(int i=0;i<cbPresentation.Items.Count;i++)
					{
						ListObject lo = (ListObject)cbPresentation.Items[i];
						if (lo.GetKey().CompareTo(sStr)==0)
						{
							cbPresentation.SelectedIndex = i;
							break;
						}
					}
				}
				
				// This is the stored default host for this profile, or "" when none is set. The
				// empty case triggers the first-entry rule below.
				string sAPatIP = weltedex.comm.Common.GetCmDefaultHost(m_oServerNode.Id, this.m_sCmProfileId);
				// bNoneCM turns true once any terminal reports keep-alive on. bNoneCMCp turns true
				// once any row is marked as default. Both drive the fallbacks after the loop.
				bool bNoneCM = false;
				bool bNoneCMCp = false;
				// The list is cleared so that only this profile's domains are shown, with row
				// indexes starting at 0. The embedded-control lookups by column and row depend on
				// those indexes.
				this.lvCmList.Items.Clear();
				// Network domains are the cmocNetworkDomain children of this profile's entry. Each
				// one may carry an IPv4 and an IPv6 address, and each address becomes its own row.
				ArrayList crt = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocNetworkDomain)", this.m_sCurrentPath);
				for (int i = 0; i < crt.Count; i++)
				{
					// These are reset for every entry, so a domain without an attribute never
					// inherits the previous domain's value.
					string cmatIp = "";
					string cmatIpv6 = "";
					string cmatName = "";
					string cmatDescription = "";
					CLdapEntry entry = (CLdapEntry)crt[i];

					if (entry.Attributes.ContainsKey("cmatIp"))
						cmatIp = ((CAttribute)entry.Attributes["cmatIp"]).Value;
					if (entry.Attributes.ContainsKey("cmatIp6"))
						cmatIpv6 = ((CAttribute)entry.Attributes["cmatIp6"]).Value;
					if (entry.Attributes.ContainsKey("cn"))
						cmatName = ((CAttribute)entry.Attributes["cn"]).Value;
					if (entry.Attributes.ContainsKey("description"))
						cmatDescription = ((CAttribute)entry.Attributes["description"]).Value;

					// bEnableCm belongs to this domain's IPv4 row and bEnableCp to its IPv6 row.
					// Each becomes the checked state of that row's keep-alive radio.
					bool bEnableCm = false;
					bool bEnableCp = false;
                    if (entry.Attributes.ContainsKey("cmatTerminalId"))
					{
						// The id is stored even if reading its terminal fails below, so the enable
						// notify still covers it.
						string sTmid = ((CAttribute)(entry.Attributes["cmatTerminalId"])).Value;
                        // Every terminal id is kept, IPv4 and IPv6 alike, so a change of the
                        // enable flag can be sent to each of them when saving.
                        m_oCurrentTerminalId.Add(sTmid);
						try
						{
							// A terminal that cannot be read is only traced. Its row is still
							// added, with keep-alive off.
							Hashtable htInterface = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("cmatTag="+sTmid+","+weltedex.comm.Common.PATH_TERMINAL));
							if (htInterface.ContainsKey("cmatIsEnable"))
							{
								string sStr = ((CAttribute)htInterface["cmatIsEnable"]).Value;
								if (sStr.CompareTo("TRUE") == 0)
								{
									ckEnable.Checked = true;
								}
								else
								{
									ckEnable.Checked = false;
								}
							}
							// Each terminal read overwrites the enable state, so ckEnable and
							// m_bOldEnable end up with the value of the last terminal that was
							// read.
							m_bOldEnable = ckEnable.Checked;
							// A keep-alive value other than "TRUE", or none at all, leaves this
							// row's radio unchecked, and bNoneCM is not set.
							if (htInterface.ContainsKey("cmatUseKeepAlive"))
							{
								string sStr = ((CAttribute)htInterface["cmatUseKeepAlive"]).Value;
								if (sStr.CompareTo("TRUE") == 0)
								{
									bEnableCm = true;
									bNoneCM = true;
								}
							}
						}
						catch (Exception ex)
						{
							Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, ex.ToString());
						}
					}

                    if (entry.Attributes.ContainsKey("cmatTerminal6Id"))
					{
						// The IPv6 terminal is read in the same way as the IPv4 one, but its
						// keep-alive result goes to bEnableCp.
						string sTmid = ((CAttribute)(entry.Attributes["cmatTerminal6Id"])).Value;
                        m_oCurrentTerminalId.Add(sTmid);
						try
						{
							Hashtable htInterface = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText("cmatTag="+sTmid+","+weltedex.comm.Common.PATH_TERMINAL));
							if (htInterface.ContainsKey("cmatIsEnable"))
							{
								string sStr = ((CAttribute)htInterface["cmatIsEnable"]).Value;
								if (sStr.CompareTo("TRUE") == 0)
								{
									ckEnable.Checked = true;
								}
								else
								{
									ckEnable.Checked = false;
								}
							}
							m_bOldEnable = ckEnable.Checked;
							if (htInterface.ContainsKey("cmatUseKeepAlive"))
							{
								string sStr = ((CAttribute)htInterface["cmatUseKeepAlive"]).Value;
								if (sStr.CompareTo("TRUE") == 0)
								{
									bEnableCp = true;
									bNoneCM = true;
								}
							}
						}
						catch (Exception ex)
						{
							Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, ex.ToString());
						}
					}

					// Only a non-empty address makes a row. A domain with neither address adds
					// none, yet its terminal ids are still collected above.
					if (cmatIp.CompareTo("") != 0)
					{
						string[] sArray = {cmatName, cmatIp, "IPv4", "", cmatDescription};
						// A row becomes the default control address when its address equals the
						// stored default host. If no default host is stored, the first network
						// domain entry is used instead. When that entry has both an IPv4 and an
						// IPv6 address, both rows get "Default", and m_sCmDefaultIp keeps the IPv6
						// one because it is assigned later.
						if (cmatIp.CompareTo(sAPatIP) == 0 || (sAPatIP.CompareTo("") == 0 && i == 0))
						{
							// For example, if the stored default host equals the second domain's
							// IPv4 address, only that row shows "Default" and m_sCmDefaultIp takes
							// that address.
							sArray[3] = "Default";
							bNoneCMCp = true;
							m_sCmDefaultIp = cmatIp;
						}
						else
						{
							sArray[3] = "";
						}
						// The directory entry rides on the row. Saving and the Properties menu
						// read the terminal ids from it, and the Type set next lets
						// miProperties_Click pick the IPv4 id.
						MnmItem item = new MnmItem(sArray, entry);
						item.Type = weltedex.comm.Common.IP_IPv4;
						this.lvCmList.Items.Add(item);

						// Column 4 is the Keep Alive column. The radio's checked state reflects
						// the terminal's cmatUseKeepAlive, and btnOk_Click reads it back from the
						// same column and row.
						CRadioButton chk = new CRadioButton();
						chk.CheckAlign = ContentAlignment.MiddleCenter;
						chk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

						chk.Checked = bEnableCm;
						// The control is placed by column and row index, and GetEmbeddedControl(4,
						// index) in btnOk_Click finds it again by the same pair.
						lvCmList.AddEmbeddedControl(chk, 4, item.Index);
					}

					if (cmatIpv6.CompareTo("") != 0)
					{
						// The IPv6 row follows the same default rule. Because it comes after the
						// IPv4 row of the same domain, it overrides m_sCmDefaultIp when both rows
						// match.
						string[] sArray = {cmatName, cmatIpv6, "IPv6", "", cmatDescription};
						if (cmatIpv6.CompareTo(sAPatIP) == 0 || (sAPatIP.CompareTo("") == 0 && i == 0))
						{
							sArray[3] = "Default";
							bNoneCMCp = true;
                            m_sCmDefaultIp = cmatIpv6;
						}
						else
						{
							sArray[3] = "";
						}
						MnmItem item = new MnmItem(sArray, entry);
						item.Type = weltedex.comm.Common.IP_IPv6;
						this.lvCmList.Items.Add(item);

						CRadioButton chk = new CRadioButton();
						chk.CheckAlign = ContentAlignment.MiddleCenter;
						chk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

						chk.Checked = bEnableCp;
						lvCmList.AddEmbeddedControl(chk, 4, item.Index);
					}
				}

				// If nothing matched, the first row is marked as default, so the list never saves
				// without a default while it has rows.
				if (bNoneCMCp == false && lvCmList.Items.Count > 0)
				{
					// The mark is placed on row 0 whether it is an IPv4 or an IPv6 row, and
					// m_sCmDefaultIp takes its address column.
					MnmItem item = (MnmItem)lvCmList.Items[0];
					item.SubItems[3].Text = "Default";
                    m_sCmDefaultIp = item.SubItems[1].Text;
				}
				// If no terminal reported cmatUseKeepAlive=TRUE, the keep-alive radio of the first
				// row is checked instead.
				if (bNoneCM == false && lvCmList.Items.Count > 0)
				{
					// Row 0's radio sits in column 4 because every row added above received one
					// there.
					RadioButton rb = (RadioButton)lvCmList.GetEmbeddedControl(4, 0);
					rb.Checked = true;
				}

				// System information is queried only after the default address is known, because
				// the socket connects to m_sCmDefaultIp.
				this.LoadSystemInformation();
				// Called once more, after the rows and their embedded radios exist.
				this.lvCmList.addedItems();
			}
			catch (Exception ex)
			{
				Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, ex.ToString());
				// The failure is traced and then rethrown, so the caller gets no half-loaded
				// dialog.
				throw ex;
			}
		}

		/// <summary>
		/// Disposes the designer container, including imageList1, which was created with it.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays out the seven pages in the order General, Interface, Options, SSCP, SIP, Control,
		/// Information and wires the event handlers. Its text values are the defaults that loading
		/// leaves in place for missing keys: timers 15000, 3000, 5000 and 4, SIP retry 5, retry
		/// timeout 500, invite 180, register 0, session 1800, SSCP 30, 3, 5000 and 1472, and HTTP
		/// and FTP ports 80 and 21.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmDevicesPropertiesFrm));
			this.tcProperties = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.cbLanguage = new weltedex.share.control.CComboBox();
			this.ckEnable = new weltedex.share.control.CCheckBox();
			this.gbNetworkDomainInfo = new System.Windows.Forms.GroupBox();
			this.lvCmList = new weltedex.share.control.CListView();
			this.chNetDomain = new System.Windows.Forms.ColumnHeader();
			this.chIpAddress = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.chCmDefault = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.cmIPv4 = new System.Windows.Forms.ContextMenu();
			this.miDefaultIpv4 = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.label28 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbCallManagerName = new weltedex.share.control.CTextBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.tpInterface = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpInterfaceIPv4 = new System.Windows.Forms.TabPage();
			this.lvIPv4 = new weltedex.share.control.CListView();
			this.chIPv4Interface = new System.Windows.Forms.ColumnHeader();
			this.chIPv4Domain = new System.Windows.Forms.ColumnHeader();
			this.chIPv4Preference = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tpInterfaceIPv6 = new System.Windows.Forms.TabPage();
			this.lvIPv6 = new weltedex.share.control.CListView();
			this.chIPv6Interface = new System.Windows.Forms.ColumnHeader();
			this.chIPv6Domain = new System.Windows.Forms.ColumnHeader();
			this.chIPv6Preference = new System.Windows.Forms.ColumnHeader();
			this.tpOptions = new System.Windows.Forms.TabPage();
			this.ckSaveRecentCall = new weltedex.share.control.CCheckBox();
			this.m_oDistinctiveRing = new weltedex.ui.component.SetDistinctiveRing();
			this.ckOffNetTransfer = new weltedex.share.control.CCheckBox();
			this.tbMaxRecentCallCount = new weltedex.share.control.CTextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.cbPresentation = new weltedex.share.control.CComboBox();
			this.lbPresentation = new System.Windows.Forms.Label();
			this.gbTimer = new System.Windows.Forms.GroupBox();
			this.label52 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.tbNumberOfDigit = new weltedex.share.control.CTextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.tbActiveInterval = new weltedex.share.control.CTextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbInitialDigitTimeout = new weltedex.share.control.CTextBox();
			this.tbInterDigitTimout = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.label50 = new System.Windows.Forms.Label();
			this.tbSecondInterDigitTimeout = new weltedex.share.control.CTextBox();
			this.cbCacMode = new weltedex.share.control.CComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.tpSscp = new System.Windows.Forms.TabPage();
			this.label40 = new System.Windows.Forms.Label();
			this.tbSscpPacketSize = new weltedex.share.control.CTextBox();
			this.label41 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.tbSscpRetryTimeout = new weltedex.share.control.CTextBox();
			this.label39 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.tbSscpRetryCount = new weltedex.share.control.CTextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.tbSscpKeepAliveTimeout = new weltedex.share.control.CTextBox();
			this.label35 = new System.Windows.Forms.Label();
			this.tpSip = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label46 = new System.Windows.Forms.Label();
			this.cbSdpType = new weltedex.share.control.CComboBox();
			this.cbResponseType = new weltedex.share.control.CComboBox();
			this.label33 = new System.Windows.Forms.Label();
			this.ckForceNatSupport = new weltedex.share.control.CCheckBox();
			this.label31 = new System.Windows.Forms.Label();
			this.tbRegisterExpireTimeout = new weltedex.share.control.CTextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.tbMinimumSessionExpire = new weltedex.share.control.CTextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.tbSipPort = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.tbRetryTimeout = new weltedex.share.control.CTextBox();
			this.tbInviteExpireTimeout = new weltedex.share.control.CTextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tbRetryCount = new weltedex.share.control.CTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tpControl = new System.Windows.Forms.TabPage();
			this.gbHttpInfo = new System.Windows.Forms.GroupBox();
			this.label29 = new System.Windows.Forms.Label();
			this.tbControlPort = new weltedex.share.control.CTextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.gbHttpAuthentication = new System.Windows.Forms.GroupBox();
			this.tbHttpPassword = new weltedex.share.control.CTextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.tbHttpId = new weltedex.share.control.CTextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.ckAuthentication = new weltedex.share.control.CCheckBox();
			this.gbFtpInfo = new System.Windows.Forms.GroupBox();
			this.ckPassive = new weltedex.share.control.CCheckBox();
			this.tbFtpUserPassword = new weltedex.share.control.CTextBox();
			this.label27 = new System.Windows.Forms.Label();
			this.tbFtpUserId = new weltedex.share.control.CTextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.tbFtpPort = new weltedex.share.control.CTextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.tpInformation = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.tbChecksum = new weltedex.share.control.CTextBox();
			this.label45 = new System.Windows.Forms.Label();
			this.tbFileSize = new weltedex.share.control.CTextBox();
			this.label44 = new System.Windows.Forms.Label();
			this.tbFileName = new weltedex.share.control.CTextBox();
			this.label43 = new System.Windows.Forms.Label();
			this.tbVersion = new weltedex.share.control.CTextBox();
			this.label42 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.tbLicense = new weltedex.share.control.CTextBox();
			this.tbMaxDevice = new weltedex.share.control.CTextBox();
			this.label48 = new System.Windows.Forms.Label();
			this.tbMaxCall = new weltedex.share.control.CTextBox();
			this.label47 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tbDeviceType = new weltedex.share.control.CTextBox();
			this.tbModelName = new weltedex.share.control.CTextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tcProperties.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.gbNetworkDomainInfo.SuspendLayout();
			this.tpInterface.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpInterfaceIPv4.SuspendLayout();
			this.tpInterfaceIPv6.SuspendLayout();
			this.tpOptions.SuspendLayout();
			this.gbTimer.SuspendLayout();
			this.tpSscp.SuspendLayout();
			this.tpSip.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpControl.SuspendLayout();
			this.gbHttpInfo.SuspendLayout();
			this.gbHttpAuthentication.SuspendLayout();
			this.gbFtpInfo.SuspendLayout();
			this.tpInformation.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcProperties
			// 
			this.tcProperties.Controls.Add(this.tpGeneral);
			this.tcProperties.Controls.Add(this.tpInterface);
			this.tcProperties.Controls.Add(this.tpOptions);
			this.tcProperties.Controls.Add(this.tpSscp);
			this.tcProperties.Controls.Add(this.tpSip);
			this.tcProperties.Controls.Add(this.tpControl);
			this.tcProperties.Controls.Add(this.tpInformation);
			this.tcProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcProperties.Location = new System.Drawing.Point(0, 0);
			this.tcProperties.Multiline = true;
			this.tcProperties.Name = "tcProperties";
			this.tcProperties.SelectedIndex = 0;
			this.tcProperties.Size = new System.Drawing.Size(394, 471);
			this.tcProperties.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tcProperties.TabIndex = 2;
			this.tcProperties.SelectedIndexChanged += new System.EventHandler(this.tcProperties_SelectedIndexChanged);
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.cbLanguage);
			this.tpGeneral.Controls.Add(this.ckEnable);
			this.tpGeneral.Controls.Add(this.gbNetworkDomainInfo);
			this.tpGeneral.Controls.Add(this.label28);
			this.tpGeneral.Controls.Add(this.tbDescription);
			this.tpGeneral.Controls.Add(this.tbCallManagerName);
			this.tpGeneral.Controls.Add(this.lbDescription);
			this.tpGeneral.Controls.Add(this.label21);
			this.tpGeneral.Location = new System.Drawing.Point(4, 40);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(386, 427);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
			this.tpGeneral.UseVisualStyleBackColor = true;
			// 
			// cbLanguage
			// 
			this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLanguage.Location = new System.Drawing.Point(120, 72);
			this.cbLanguage.Name = "cbLanguage";
			this.cbLanguage.Size = new System.Drawing.Size(121, 20);
			this.cbLanguage.TabIndex = 26;
			// 
			// ckEnable
			// 
			this.ckEnable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.ckEnable.Location = new System.Drawing.Point(24, 397);
			this.ckEnable.Name = "ckEnable";
			this.ckEnable.Size = new System.Drawing.Size(200, 24);
			this.ckEnable.TabIndex = 25;
			this.ckEnable.Text = "Join to Call Manager Cluster";
			// 
			// gbNetworkDomainInfo
			// 
			this.gbNetworkDomainInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbNetworkDomainInfo.Controls.Add(this.lvCmList);
			this.gbNetworkDomainInfo.Location = new System.Drawing.Point(16, 120);
			this.gbNetworkDomainInfo.Name = "gbNetworkDomainInfo";
			this.gbNetworkDomainInfo.Size = new System.Drawing.Size(352, 237);
			this.gbNetworkDomainInfo.TabIndex = 24;
			this.gbNetworkDomainInfo.TabStop = false;
			this.gbNetworkDomainInfo.Text = "Active Network Domain Information";
			// 
			// lvCmList
			// 
			this.lvCmList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvCmList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvCmList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNetDomain,
            this.chIpAddress,
            this.columnHeader1,
            this.chCmDefault,
            this.columnHeader4});
			this.lvCmList.ContextMenu = this.cmIPv4;
			this.lvCmList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lvCmList.FullRowSelect = true;
			this.lvCmList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvCmList.Location = new System.Drawing.Point(8, 16);
			this.lvCmList.Name = "lvCmList";
			this.lvCmList.Size = new System.Drawing.Size(336, 213);
			this.lvCmList.TabIndex = 1;
			this.lvCmList.UseCompatibleStateImageBehavior = false;
			this.lvCmList.View = System.Windows.Forms.View.Details;
			this.lvCmList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvCmList_MouseDown);
			// 
			// chNetDomain
			// 
			this.chNetDomain.Text = "Network Domain";
			this.chNetDomain.Width = 80;
			// 
			// chIpAddress
			// 
			this.chIpAddress.Text = "IP Address";
			this.chIpAddress.Width = 80;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Version";
			this.columnHeader1.Width = 48;
			// 
			// chCmDefault
			// 
			this.chCmDefault.Text = "Default Control";
			this.chCmDefault.Width = 56;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Keep Alive";
			this.columnHeader4.Width = 63;
			// 
			// cmIPv4
			// 
			this.cmIPv4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDefaultIpv4,
            this.miProperties});
			// 
			// miDefaultIpv4
			// 
			this.miDefaultIpv4.Index = 0;
			this.miDefaultIpv4.Text = "Set Default";
			this.miDefaultIpv4.Click += new System.EventHandler(this.miDefaultIpv4_Click);
			// 
			// miProperties
			// 
			this.miProperties.Index = 1;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(24, 77);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(64, 16);
			this.label28.TabIndex = 19;
			this.label28.Text = "Language";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(120, 43);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(232, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// tbCallManagerName
			// 
			this.tbCallManagerName.Location = new System.Drawing.Point(120, 19);
			this.tbCallManagerName.Name = "tbCallManagerName";
			this.tbCallManagerName.Size = new System.Drawing.Size(232, 21);
			this.tbCallManagerName.TabIndex = 0;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(24, 48);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(100, 23);
			this.lbDescription.TabIndex = 14;
			this.lbDescription.Text = "Description";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(24, 24);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(144, 23);
			this.label21.TabIndex = 12;
			this.label21.Text = "Name";
			// 
			// tpInterface
			// 
			this.tpInterface.Controls.Add(this.groupBox2);
			this.tpInterface.Location = new System.Drawing.Point(4, 40);
			this.tpInterface.Name = "tpInterface";
			this.tpInterface.Size = new System.Drawing.Size(386, 427);
			this.tpInterface.TabIndex = 5;
			this.tpInterface.Text = "Interface";
			this.tpInterface.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.tabControl1);
			this.groupBox2.Location = new System.Drawing.Point(16, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(360, 397);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Network Domain Configuration";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpInterfaceIPv4);
			this.tabControl1.Controls.Add(this.tpInterfaceIPv6);
			this.tabControl1.Location = new System.Drawing.Point(16, 24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(328, 357);
			this.tabControl1.TabIndex = 0;
			// 
			// tpInterfaceIPv4
			// 
			this.tpInterfaceIPv4.Controls.Add(this.lvIPv4);
			this.tpInterfaceIPv4.Location = new System.Drawing.Point(4, 22);
			this.tpInterfaceIPv4.Name = "tpInterfaceIPv4";
			this.tpInterfaceIPv4.Size = new System.Drawing.Size(320, 331);
			this.tpInterfaceIPv4.TabIndex = 0;
			this.tpInterfaceIPv4.Text = "IPv4";
			// 
			// lvIPv4
			// 
			this.lvIPv4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvIPv4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvIPv4.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIPv4Interface,
            this.chIPv4Domain,
            this.chIPv4Preference});
			this.lvIPv4.GridLines = true;
			this.lvIPv4.Location = new System.Drawing.Point(16, 16);
			this.lvIPv4.MultiSelect = false;
			this.lvIPv4.Name = "lvIPv4";
			this.lvIPv4.Size = new System.Drawing.Size(288, 300);
			this.lvIPv4.SmallImageList = this.imageList1;
			this.lvIPv4.TabIndex = 15;
			this.lvIPv4.UseCompatibleStateImageBehavior = false;
			this.lvIPv4.View = System.Windows.Forms.View.Details;
			// 
			// chIPv4Interface
			// 
			this.chIPv4Interface.Text = "Interface";
			this.chIPv4Interface.Width = 65;
			// 
			// chIPv4Domain
			// 
			this.chIPv4Domain.Text = "Network Domain";
			this.chIPv4Domain.Width = 139;
			// 
			// chIPv4Preference
			// 
			this.chIPv4Preference.Text = "Preference";
			this.chIPv4Preference.Width = 75;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			// 
			// tpInterfaceIPv6
			// 
			this.tpInterfaceIPv6.Controls.Add(this.lvIPv6);
			this.tpInterfaceIPv6.Location = new System.Drawing.Point(4, 22);
			this.tpInterfaceIPv6.Name = "tpInterfaceIPv6";
			this.tpInterfaceIPv6.Size = new System.Drawing.Size(320, 333);
			this.tpInterfaceIPv6.TabIndex = 1;
			this.tpInterfaceIPv6.Text = "IPv6";
			// 
			// lvIPv6
			// 
			this.lvIPv6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvIPv6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvIPv6.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIPv6Interface,
            this.chIPv6Domain,
            this.chIPv6Preference});
			this.lvIPv6.GridLines = true;
			this.lvIPv6.Location = new System.Drawing.Point(16, 16);
			this.lvIPv6.MultiSelect = false;
			this.lvIPv6.Name = "lvIPv6";
			this.lvIPv6.Size = new System.Drawing.Size(288, 302);
			this.lvIPv6.TabIndex = 14;
			this.lvIPv6.UseCompatibleStateImageBehavior = false;
			this.lvIPv6.View = System.Windows.Forms.View.Details;
			// 
			// chIPv6Interface
			// 
			this.chIPv6Interface.Text = "Interface";
			this.chIPv6Interface.Width = 65;
			// 
			// chIPv6Domain
			// 
			this.chIPv6Domain.Text = "Network Domain";
			this.chIPv6Domain.Width = 139;
			// 
			// chIPv6Preference
			// 
			this.chIPv6Preference.Text = "Preference";
			this.chIPv6Preference.Width = 75;
			// 
			// tpOptions
			// 
			this.tpOptions.Controls.Add(this.ckSaveRecentCall);
			this.tpOptions.Controls.Add(this.m_oDistinctiveRing);
			this.tpOptions.Controls.Add(this.ckOffNetTransfer);
			this.tpOptions.Controls.Add(this.tbMaxRecentCallCount);
			this.tpOptions.Controls.Add(this.label30);
			this.tpOptions.Controls.Add(this.cbPresentation);
			this.tpOptions.Controls.Add(this.lbPresentation);
			this.tpOptions.Controls.Add(this.gbTimer);
			this.tpOptions.Controls.Add(this.cbCacMode);
			this.tpOptions.Controls.Add(this.label17);
			this.tpOptions.Location = new System.Drawing.Point(4, 22);
			this.tpOptions.Name = "tpOptions";
			this.tpOptions.Size = new System.Drawing.Size(386, 445);
			this.tpOptions.TabIndex = 4;
			this.tpOptions.Text = "Options";
			this.tpOptions.UseVisualStyleBackColor = true;
			// 
			// ckSaveRecentCall
			// 
			this.ckSaveRecentCall.Location = new System.Drawing.Point(24, 400);
			this.ckSaveRecentCall.Name = "ckSaveRecentCall";
			this.ckSaveRecentCall.Size = new System.Drawing.Size(136, 24);
			this.ckSaveRecentCall.TabIndex = 13;
			this.ckSaveRecentCall.Text = "Save Recent Call";
			// 
			// m_oDistinctiveRing
			// 
			this.m_oDistinctiveRing.BellString = "internal.forwarded=0&external.forwarded=0&internal=0&external=0";
			this.m_oDistinctiveRing.ExternalForwardRingId = "0";
			this.m_oDistinctiveRing.ExternalRingId = "0";
			this.m_oDistinctiveRing.InternalForwardedRingId = "0";
			this.m_oDistinctiveRing.InternalRingId = "0";
			this.m_oDistinctiveRing.Location = new System.Drawing.Point(24, 152);
			this.m_oDistinctiveRing.Name = "m_oDistinctiveRing";
			this.m_oDistinctiveRing.Size = new System.Drawing.Size(344, 136);
			this.m_oDistinctiveRing.TabIndex = 12;
			// 
			// ckOffNetTransfer
			// 
			this.ckOffNetTransfer.Location = new System.Drawing.Point(24, 376);
			this.ckOffNetTransfer.Name = "ckOffNetTransfer";
			this.ckOffNetTransfer.Size = new System.Drawing.Size(128, 24);
			this.ckOffNetTransfer.TabIndex = 12;
			this.ckOffNetTransfer.Text = "Off-net Transfer";
			// 
			// tbMaxRecentCallCount
			// 
			this.tbMaxRecentCallCount.Location = new System.Drawing.Point(192, 320);
			this.tbMaxRecentCallCount.Name = "tbMaxRecentCallCount";
			this.tbMaxRecentCallCount.Size = new System.Drawing.Size(160, 21);
			this.tbMaxRecentCallCount.TabIndex = 10;
			this.tbMaxRecentCallCount.Text = "200";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(24, 328);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(140, 12);
			this.label30.TabIndex = 9;
			this.label30.Text = "Max. Recent Call Count";
			// 
			// cbPresentation
			// 
			this.cbPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPresentation.Location = new System.Drawing.Point(192, 296);
			this.cbPresentation.Name = "cbPresentation";
			this.cbPresentation.Size = new System.Drawing.Size(160, 20);
			this.cbPresentation.TabIndex = 8;
			// 
			// lbPresentation
			// 
			this.lbPresentation.AutoSize = true;
			this.lbPresentation.Location = new System.Drawing.Point(24, 304);
			this.lbPresentation.Name = "lbPresentation";
			this.lbPresentation.Size = new System.Drawing.Size(151, 12);
			this.lbPresentation.TabIndex = 7;
			this.lbPresentation.Text = "Calling Party Presentation";
			// 
			// gbTimer
			// 
			this.gbTimer.Controls.Add(this.label52);
			this.gbTimer.Controls.Add(this.label51);
			this.gbTimer.Controls.Add(this.tbNumberOfDigit);
			this.gbTimer.Controls.Add(this.label22);
			this.gbTimer.Controls.Add(this.tbActiveInterval);
			this.gbTimer.Controls.Add(this.label18);
			this.gbTimer.Controls.Add(this.label5);
			this.gbTimer.Controls.Add(this.label4);
			this.gbTimer.Controls.Add(this.tbInitialDigitTimeout);
			this.gbTimer.Controls.Add(this.tbInterDigitTimout);
			this.gbTimer.Controls.Add(this.label3);
			this.gbTimer.Controls.Add(this.label2);
			this.gbTimer.Controls.Add(this.label49);
			this.gbTimer.Controls.Add(this.label50);
			this.gbTimer.Controls.Add(this.tbSecondInterDigitTimeout);
			this.gbTimer.Location = new System.Drawing.Point(24, 16);
			this.gbTimer.Name = "gbTimer";
			this.gbTimer.Size = new System.Drawing.Size(344, 128);
			this.gbTimer.TabIndex = 5;
			this.gbTimer.TabStop = false;
			this.gbTimer.Text = " Timer ";
			// 
			// label52
			// 
			this.label52.AutoSize = true;
			this.label52.Location = new System.Drawing.Point(232, 96);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(45, 12);
			this.label52.TabIndex = 11;
			this.label52.Text = "(1-100)";
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(16, 91);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(152, 27);
			this.label51.TabIndex = 9;
			this.label51.Text = "Number of Digit (First Inter Digit Timeout)";
			// 
			// tbNumberOfDigit
			// 
			this.tbNumberOfDigit.Location = new System.Drawing.Point(184, 88);
			this.tbNumberOfDigit.Name = "tbNumberOfDigit";
			this.tbNumberOfDigit.Size = new System.Drawing.Size(48, 21);
			this.tbNumberOfDigit.TabIndex = 10;
			this.tbNumberOfDigit.Text = "4";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(232, 112);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(40, 16);
			this.label22.TabIndex = 8;
			this.label22.Text = "sec";
			this.label22.Visible = false;
			// 
			// tbActiveInterval
			// 
			this.tbActiveInterval.Location = new System.Drawing.Point(176, 112);
			this.tbActiveInterval.Name = "tbActiveInterval";
			this.tbActiveInterval.Size = new System.Drawing.Size(48, 21);
			this.tbActiveInterval.TabIndex = 3;
			this.tbActiveInterval.Text = "20";
			this.tbActiveInterval.Visible = false;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(16, 112);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(160, 16);
			this.label18.TabIndex = 6;
			this.label18.Text = "Active Update Interval";
			this.label18.Visible = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(232, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(99, 12);
			this.label5.TabIndex = 5;
			this.label5.Text = "(1000-100000ms)";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(232, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(99, 12);
			this.label4.TabIndex = 4;
			this.label4.Text = "(1000-100000ms)";
			// 
			// tbInitialDigitTimeout
			// 
			this.tbInitialDigitTimeout.Location = new System.Drawing.Point(184, 16);
			this.tbInitialDigitTimeout.Name = "tbInitialDigitTimeout";
			this.tbInitialDigitTimeout.Size = new System.Drawing.Size(48, 21);
			this.tbInitialDigitTimeout.TabIndex = 0;
			this.tbInitialDigitTimeout.Text = "15000";
			// 
			// tbInterDigitTimout
			// 
			this.tbInterDigitTimout.Location = new System.Drawing.Point(184, 40);
			this.tbInterDigitTimout.Name = "tbInterDigitTimout";
			this.tbInterDigitTimout.Size = new System.Drawing.Size(48, 21);
			this.tbInterDigitTimout.TabIndex = 1;
			this.tbInterDigitTimout.Text = "3000";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 12);
			this.label3.TabIndex = 1;
			this.label3.Text = "Initial Digit Timeout";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(135, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "First Inter Digit Timeout";
			// 
			// label49
			// 
			this.label49.AutoSize = true;
			this.label49.Location = new System.Drawing.Point(16, 72);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(154, 12);
			this.label49.TabIndex = 0;
			this.label49.Text = "Second Inter Digit Timeout";
			// 
			// label50
			// 
			this.label50.AutoSize = true;
			this.label50.Location = new System.Drawing.Point(232, 72);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(99, 12);
			this.label50.TabIndex = 4;
			this.label50.Text = "(1000-100000ms)";
			// 
			// tbSecondInterDigitTimeout
			// 
			this.tbSecondInterDigitTimeout.Location = new System.Drawing.Point(184, 64);
			this.tbSecondInterDigitTimeout.Name = "tbSecondInterDigitTimeout";
			this.tbSecondInterDigitTimeout.Size = new System.Drawing.Size(48, 21);
			this.tbSecondInterDigitTimeout.TabIndex = 1;
			this.tbSecondInterDigitTimeout.Text = "5000";
			// 
			// cbCacMode
			// 
			this.cbCacMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCacMode.Location = new System.Drawing.Point(192, 344);
			this.cbCacMode.Name = "cbCacMode";
			this.cbCacMode.Size = new System.Drawing.Size(160, 20);
			this.cbCacMode.TabIndex = 11;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(24, 352);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(67, 12);
			this.label17.TabIndex = 7;
			this.label17.Text = "CAC Mode";
			// 
			// tpSscp
			// 
			this.tpSscp.Controls.Add(this.label40);
			this.tpSscp.Controls.Add(this.tbSscpPacketSize);
			this.tpSscp.Controls.Add(this.label41);
			this.tpSscp.Controls.Add(this.label38);
			this.tpSscp.Controls.Add(this.tbSscpRetryTimeout);
			this.tpSscp.Controls.Add(this.label39);
			this.tpSscp.Controls.Add(this.label36);
			this.tpSscp.Controls.Add(this.tbSscpRetryCount);
			this.tpSscp.Controls.Add(this.label37);
			this.tpSscp.Controls.Add(this.label34);
			this.tpSscp.Controls.Add(this.tbSscpKeepAliveTimeout);
			this.tpSscp.Controls.Add(this.label35);
			this.tpSscp.Location = new System.Drawing.Point(4, 22);
			this.tpSscp.Name = "tpSscp";
			this.tpSscp.Size = new System.Drawing.Size(386, 445);
			this.tpSscp.TabIndex = 6;
			this.tpSscp.Text = "SSCP";
			this.tpSscp.UseVisualStyleBackColor = true;
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(240, 96);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(63, 12);
			this.label40.TabIndex = 26;
			this.label40.Text = "(800-1472)";
			// 
			// tbSscpPacketSize
			// 
			this.tbSscpPacketSize.Location = new System.Drawing.Point(160, 88);
			this.tbSscpPacketSize.Name = "tbSscpPacketSize";
			this.tbSscpPacketSize.Size = new System.Drawing.Size(72, 21);
			this.tbSscpPacketSize.TabIndex = 3;
			this.tbSscpPacketSize.Text = "1472";
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Location = new System.Drawing.Point(24, 96);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(72, 12);
			this.label41.TabIndex = 24;
			this.label41.Text = "Packet Size";
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(240, 72);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(123, 12);
			this.label38.TabIndex = 23;
			this.label38.Text = "(1000-1000000 msec)";
			// 
			// tbSscpRetryTimeout
			// 
			this.tbSscpRetryTimeout.Location = new System.Drawing.Point(160, 64);
			this.tbSscpRetryTimeout.Name = "tbSscpRetryTimeout";
			this.tbSscpRetryTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSscpRetryTimeout.TabIndex = 2;
			this.tbSscpRetryTimeout.Text = "5000";
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(24, 72);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(84, 12);
			this.label39.TabIndex = 21;
			this.label39.Text = "Retry Timeout";
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(240, 48);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(39, 12);
			this.label36.TabIndex = 20;
			this.label36.Text = "(1-10)";
			// 
			// tbSscpRetryCount
			// 
			this.tbSscpRetryCount.Location = new System.Drawing.Point(160, 40);
			this.tbSscpRetryCount.Name = "tbSscpRetryCount";
			this.tbSscpRetryCount.Size = new System.Drawing.Size(72, 21);
			this.tbSscpRetryCount.TabIndex = 1;
			this.tbSscpRetryCount.Text = "3";
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(24, 48);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(71, 12);
			this.label37.TabIndex = 18;
			this.label37.Text = "Retry Count";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(240, 24);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(88, 12);
			this.label34.TabIndex = 17;
			this.label34.Text = "(10-86400 sec)";
			// 
			// tbSscpKeepAliveTimeout
			// 
			this.tbSscpKeepAliveTimeout.Location = new System.Drawing.Point(160, 16);
			this.tbSscpKeepAliveTimeout.Name = "tbSscpKeepAliveTimeout";
			this.tbSscpKeepAliveTimeout.Size = new System.Drawing.Size(72, 21);
			this.tbSscpKeepAliveTimeout.TabIndex = 0;
			this.tbSscpKeepAliveTimeout.Text = "30";
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(24, 24);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(111, 12);
			this.label35.TabIndex = 15;
			this.label35.Text = "KeepAlive Timeout";
			// 
			// tpSip
			// 
			this.tpSip.Controls.Add(this.groupBox1);
			this.tpSip.Controls.Add(this.ckForceNatSupport);
			this.tpSip.Controls.Add(this.label31);
			this.tpSip.Controls.Add(this.tbRegisterExpireTimeout);
			this.tpSip.Controls.Add(this.label32);
			this.tpSip.Controls.Add(this.label19);
			this.tpSip.Controls.Add(this.tbMinimumSessionExpire);
			this.tpSip.Controls.Add(this.label20);
			this.tpSip.Controls.Add(this.label16);
			this.tpSip.Controls.Add(this.tbSipPort);
			this.tpSip.Controls.Add(this.label1);
			this.tpSip.Controls.Add(this.label11);
			this.tpSip.Controls.Add(this.label10);
			this.tpSip.Controls.Add(this.label9);
			this.tpSip.Controls.Add(this.tbRetryTimeout);
			this.tpSip.Controls.Add(this.tbInviteExpireTimeout);
			this.tpSip.Controls.Add(this.label8);
			this.tpSip.Controls.Add(this.label7);
			this.tpSip.Controls.Add(this.tbRetryCount);
			this.tpSip.Controls.Add(this.label6);
			this.tpSip.Location = new System.Drawing.Point(4, 22);
			this.tpSip.Name = "tpSip";
			this.tpSip.Size = new System.Drawing.Size(386, 445);
			this.tpSip.TabIndex = 2;
			this.tpSip.Text = "SIP";
			this.tpSip.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label46);
			this.groupBox1.Controls.Add(this.cbSdpType);
			this.groupBox1.Controls.Add(this.cbResponseType);
			this.groupBox1.Controls.Add(this.label33);
			this.groupBox1.Location = new System.Drawing.Point(24, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 88);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Response";
			// 
			// label46
			// 
			this.label46.AutoSize = true;
			this.label46.Location = new System.Drawing.Point(24, 53);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(62, 12);
			this.label46.TabIndex = 19;
			this.label46.Text = "SDP Type";
			// 
			// cbSdpType
			// 
			this.cbSdpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSdpType.Location = new System.Drawing.Point(160, 48);
			this.cbSdpType.Name = "cbSdpType";
			this.cbSdpType.Size = new System.Drawing.Size(144, 20);
			this.cbSdpType.TabIndex = 8;
			// 
			// cbResponseType
			// 
			this.cbResponseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbResponseType.Location = new System.Drawing.Point(160, 24);
			this.cbResponseType.Name = "cbResponseType";
			this.cbResponseType.Size = new System.Drawing.Size(144, 20);
			this.cbResponseType.TabIndex = 7;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(24, 29);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(95, 12);
			this.label33.TabIndex = 18;
			this.label33.Text = "Response Type";
			// 
			// ckForceNatSupport
			// 
			this.ckForceNatSupport.Location = new System.Drawing.Point(24, 240);
			this.ckForceNatSupport.Name = "ckForceNatSupport";
			this.ckForceNatSupport.Size = new System.Drawing.Size(144, 24);
			this.ckForceNatSupport.TabIndex = 9;
			this.ckForceNatSupport.Text = "Force NAT Traversal";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(256, 96);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(82, 12);
			this.label31.TabIndex = 17;
			this.label31.Text = "(0-86400 sec)";
			// 
			// tbRegisterExpireTimeout
			// 
			this.tbRegisterExpireTimeout.Location = new System.Drawing.Point(184, 88);
			this.tbRegisterExpireTimeout.Name = "tbRegisterExpireTimeout";
			this.tbRegisterExpireTimeout.Size = new System.Drawing.Size(64, 21);
			this.tbRegisterExpireTimeout.TabIndex = 5;
			this.tbRegisterExpireTimeout.Text = "0";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(24, 93);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(141, 12);
			this.label32.TabIndex = 15;
			this.label32.Text = "Register Expire Timeout";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(256, 120);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(88, 12);
			this.label19.TabIndex = 14;
			this.label19.Text = "(30-86400 sec)";
			// 
			// tbMinimumSessionExpire
			// 
			this.tbMinimumSessionExpire.Location = new System.Drawing.Point(184, 112);
			this.tbMinimumSessionExpire.Name = "tbMinimumSessionExpire";
			this.tbMinimumSessionExpire.Size = new System.Drawing.Size(64, 21);
			this.tbMinimumSessionExpire.TabIndex = 6;
			this.tbMinimumSessionExpire.Text = "1800";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(24, 117);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(148, 12);
			this.label20.TabIndex = 12;
			this.label20.Text = "Minimum Session Expire";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(256, 360);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(85, 12);
			this.label16.TabIndex = 11;
			this.label16.Text = "(Default: 5060)";
			this.label16.Visible = false;
			// 
			// tbSipPort
			// 
			this.tbSipPort.Location = new System.Drawing.Point(184, 352);
			this.tbSipPort.Name = "tbSipPort";
			this.tbSipPort.Size = new System.Drawing.Size(64, 21);
			this.tbSipPort.TabIndex = 1;
			this.tbSipPort.Text = "5060";
			this.tbSipPort.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 360);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 12);
			this.label1.TabIndex = 9;
			this.label1.Text = "SIP Port";
			this.label1.Visible = false;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(256, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(99, 12);
			this.label11.TabIndex = 8;
			this.label11.Text = "(100-4000 msec)";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(256, 72);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(70, 12);
			this.label10.TabIndex = 7;
			this.label10.Text = "(5-600 sec)";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(256, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(39, 12);
			this.label9.TabIndex = 6;
			this.label9.Text = "(1-10)";
			// 
			// tbRetryTimeout
			// 
			this.tbRetryTimeout.Location = new System.Drawing.Point(184, 40);
			this.tbRetryTimeout.Name = "tbRetryTimeout";
			this.tbRetryTimeout.Size = new System.Drawing.Size(64, 21);
			this.tbRetryTimeout.TabIndex = 3;
			this.tbRetryTimeout.Text = "500";
			// 
			// tbInviteExpireTimeout
			// 
			this.tbInviteExpireTimeout.Location = new System.Drawing.Point(184, 64);
			this.tbInviteExpireTimeout.Name = "tbInviteExpireTimeout";
			this.tbInviteExpireTimeout.Size = new System.Drawing.Size(64, 21);
			this.tbInviteExpireTimeout.TabIndex = 4;
			this.tbInviteExpireTimeout.Text = "180";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 45);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 12);
			this.label8.TabIndex = 3;
			this.label8.Text = "Retry Timeout";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(24, 69);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(124, 12);
			this.label7.TabIndex = 2;
			this.label7.Text = "Invite Expire Timeout";
			// 
			// tbRetryCount
			// 
			this.tbRetryCount.Location = new System.Drawing.Point(184, 16);
			this.tbRetryCount.Name = "tbRetryCount";
			this.tbRetryCount.Size = new System.Drawing.Size(64, 21);
			this.tbRetryCount.TabIndex = 2;
			this.tbRetryCount.Text = "5";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 21);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(71, 12);
			this.label6.TabIndex = 0;
			this.label6.Text = "Retry Count";
			// 
			// tpControl
			// 
			this.tpControl.Controls.Add(this.gbHttpInfo);
			this.tpControl.Controls.Add(this.gbFtpInfo);
			this.tpControl.Location = new System.Drawing.Point(4, 22);
			this.tpControl.Name = "tpControl";
			this.tpControl.Size = new System.Drawing.Size(386, 445);
			this.tpControl.TabIndex = 3;
			this.tpControl.Text = "Control";
			this.tpControl.UseVisualStyleBackColor = true;
			// 
			// gbHttpInfo
			// 
			this.gbHttpInfo.Controls.Add(this.label29);
			this.gbHttpInfo.Controls.Add(this.tbControlPort);
			this.gbHttpInfo.Controls.Add(this.label23);
			this.gbHttpInfo.Controls.Add(this.gbHttpAuthentication);
			this.gbHttpInfo.Controls.Add(this.ckAuthentication);
			this.gbHttpInfo.Location = new System.Drawing.Point(24, 24);
			this.gbHttpInfo.Name = "gbHttpInfo";
			this.gbHttpInfo.Size = new System.Drawing.Size(328, 176);
			this.gbHttpInfo.TabIndex = 1;
			this.gbHttpInfo.TabStop = false;
			this.gbHttpInfo.Text = "HTTP Information";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(224, 32);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(72, 12);
			this.label29.TabIndex = 24;
			this.label29.Text = "(default: 80)";
			// 
			// tbControlPort
			// 
			this.tbControlPort.Location = new System.Drawing.Point(128, 24);
			this.tbControlPort.Name = "tbControlPort";
			this.tbControlPort.Size = new System.Drawing.Size(88, 21);
			this.tbControlPort.TabIndex = 22;
			this.tbControlPort.Text = "80";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(24, 32);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(71, 12);
			this.label23.TabIndex = 23;
			this.label23.Text = "Control Port";
			// 
			// gbHttpAuthentication
			// 
			this.gbHttpAuthentication.Controls.Add(this.tbHttpPassword);
			this.gbHttpAuthentication.Controls.Add(this.label14);
			this.gbHttpAuthentication.Controls.Add(this.tbHttpId);
			this.gbHttpAuthentication.Controls.Add(this.label15);
			this.gbHttpAuthentication.Location = new System.Drawing.Point(24, 72);
			this.gbHttpAuthentication.Name = "gbHttpAuthentication";
			this.gbHttpAuthentication.Size = new System.Drawing.Size(280, 88);
			this.gbHttpAuthentication.TabIndex = 1;
			this.gbHttpAuthentication.TabStop = false;
			// 
			// tbHttpPassword
			// 
			this.tbHttpPassword.Location = new System.Drawing.Point(128, 48);
			this.tbHttpPassword.Name = "tbHttpPassword";
			this.tbHttpPassword.PasswordChar = '*';
			this.tbHttpPassword.Size = new System.Drawing.Size(128, 21);
			this.tbHttpPassword.TabIndex = 10;
			this.tbHttpPassword.Text = "router";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(16, 53);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(100, 23);
			this.label14.TabIndex = 9;
			this.label14.Text = "User Password";
			// 
			// tbHttpId
			// 
			this.tbHttpId.Location = new System.Drawing.Point(128, 24);
			this.tbHttpId.Name = "tbHttpId";
			this.tbHttpId.Size = new System.Drawing.Size(128, 21);
			this.tbHttpId.TabIndex = 8;
			this.tbHttpId.Text = "root";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 29);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(100, 23);
			this.label15.TabIndex = 7;
			this.label15.Text = "User ID";
			// 
			// ckAuthentication
			// 
			this.ckAuthentication.Checked = true;
			this.ckAuthentication.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckAuthentication.Location = new System.Drawing.Point(24, 56);
			this.ckAuthentication.Name = "ckAuthentication";
			this.ckAuthentication.Size = new System.Drawing.Size(110, 24);
			this.ckAuthentication.TabIndex = 1;
			this.ckAuthentication.Text = "Authentication";
			this.ckAuthentication.CheckedChanged += new System.EventHandler(this.ckAuthentication_CheckedChanged);
			// 
			// gbFtpInfo
			// 
			this.gbFtpInfo.Controls.Add(this.ckPassive);
			this.gbFtpInfo.Controls.Add(this.tbFtpUserPassword);
			this.gbFtpInfo.Controls.Add(this.label27);
			this.gbFtpInfo.Controls.Add(this.tbFtpUserId);
			this.gbFtpInfo.Controls.Add(this.label26);
			this.gbFtpInfo.Controls.Add(this.label25);
			this.gbFtpInfo.Controls.Add(this.tbFtpPort);
			this.gbFtpInfo.Controls.Add(this.label24);
			this.gbFtpInfo.Location = new System.Drawing.Point(24, 216);
			this.gbFtpInfo.Name = "gbFtpInfo";
			this.gbFtpInfo.Size = new System.Drawing.Size(328, 152);
			this.gbFtpInfo.TabIndex = 0;
			this.gbFtpInfo.TabStop = false;
			this.gbFtpInfo.Text = "FTP Information";
			// 
			// ckPassive
			// 
			this.ckPassive.Checked = true;
			this.ckPassive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckPassive.Location = new System.Drawing.Point(24, 120);
			this.ckPassive.Name = "ckPassive";
			this.ckPassive.Size = new System.Drawing.Size(104, 24);
			this.ckPassive.TabIndex = 7;
			this.ckPassive.Text = "Passive Mode";
			// 
			// tbFtpUserPassword
			// 
			this.tbFtpUserPassword.Location = new System.Drawing.Point(128, 88);
			this.tbFtpUserPassword.Name = "tbFtpUserPassword";
			this.tbFtpUserPassword.PasswordChar = '*';
			this.tbFtpUserPassword.Size = new System.Drawing.Size(168, 21);
			this.tbFtpUserPassword.TabIndex = 6;
			this.tbFtpUserPassword.Text = "router";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(24, 96);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(100, 23);
			this.label27.TabIndex = 5;
			this.label27.Text = "User Password";
			// 
			// tbFtpUserId
			// 
			this.tbFtpUserId.Location = new System.Drawing.Point(128, 64);
			this.tbFtpUserId.Name = "tbFtpUserId";
			this.tbFtpUserId.Size = new System.Drawing.Size(168, 21);
			this.tbFtpUserId.TabIndex = 4;
			this.tbFtpUserId.Text = "root";
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(24, 72);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(100, 23);
			this.label26.TabIndex = 3;
			this.label26.Text = "User ID";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(224, 32);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(88, 23);
			this.label25.TabIndex = 2;
			this.label25.Text = "(default: 21)";
			// 
			// tbFtpPort
			// 
			this.tbFtpPort.Location = new System.Drawing.Point(128, 24);
			this.tbFtpPort.Name = "tbFtpPort";
			this.tbFtpPort.Size = new System.Drawing.Size(88, 21);
			this.tbFtpPort.TabIndex = 1;
			this.tbFtpPort.Text = "21";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(24, 32);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(100, 23);
			this.label24.TabIndex = 0;
			this.label24.Text = "Port";
			// 
			// tpInformation
			// 
			this.tpInformation.Controls.Add(this.groupBox5);
			this.tpInformation.Controls.Add(this.groupBox4);
			this.tpInformation.Controls.Add(this.groupBox3);
			this.tpInformation.Location = new System.Drawing.Point(4, 40);
			this.tpInformation.Name = "tpInformation";
			this.tpInformation.Size = new System.Drawing.Size(386, 427);
			this.tpInformation.TabIndex = 7;
			this.tpInformation.Text = "Information";
			this.tpInformation.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.tbChecksum);
			this.groupBox5.Controls.Add(this.label45);
			this.groupBox5.Controls.Add(this.tbFileSize);
			this.groupBox5.Controls.Add(this.label44);
			this.groupBox5.Controls.Add(this.tbFileName);
			this.groupBox5.Controls.Add(this.label43);
			this.groupBox5.Controls.Add(this.tbVersion);
			this.groupBox5.Controls.Add(this.label42);
			this.groupBox5.Location = new System.Drawing.Point(24, 136);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(336, 136);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "APOS Information";
			// 
			// tbChecksum
			// 
			this.tbChecksum.Location = new System.Drawing.Point(144, 96);
			this.tbChecksum.Name = "tbChecksum";
			this.tbChecksum.ReadOnly = true;
			this.tbChecksum.Size = new System.Drawing.Size(160, 21);
			this.tbChecksum.TabIndex = 11;
			// 
			// label45
			// 
			this.label45.AutoSize = true;
			this.label45.Location = new System.Drawing.Point(24, 101);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(66, 12);
			this.label45.TabIndex = 10;
			this.label45.Text = "Checksum";
			// 
			// tbFileSize
			// 
			this.tbFileSize.Location = new System.Drawing.Point(144, 72);
			this.tbFileSize.Name = "tbFileSize";
			this.tbFileSize.ReadOnly = true;
			this.tbFileSize.Size = new System.Drawing.Size(160, 21);
			this.tbFileSize.TabIndex = 9;
			// 
			// label44
			// 
			this.label44.AutoSize = true;
			this.label44.Location = new System.Drawing.Point(24, 77);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(54, 12);
			this.label44.TabIndex = 8;
			this.label44.Text = "File Size";
			// 
			// tbFileName
			// 
			this.tbFileName.Location = new System.Drawing.Point(144, 48);
			this.tbFileName.Name = "tbFileName";
			this.tbFileName.ReadOnly = true;
			this.tbFileName.Size = new System.Drawing.Size(160, 21);
			this.tbFileName.TabIndex = 7;
			// 
			// label43
			// 
			this.label43.AutoSize = true;
			this.label43.Location = new System.Drawing.Point(24, 53);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(63, 12);
			this.label43.TabIndex = 6;
			this.label43.Text = "File Name";
			// 
			// tbVersion
			// 
			this.tbVersion.Location = new System.Drawing.Point(144, 24);
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.ReadOnly = true;
			this.tbVersion.Size = new System.Drawing.Size(160, 21);
			this.tbVersion.TabIndex = 5;
			// 
			// label42
			// 
			this.label42.AutoSize = true;
			this.label42.Location = new System.Drawing.Point(24, 29);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(48, 12);
			this.label42.TabIndex = 4;
			this.label42.Text = "Version";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.tbLicense);
			this.groupBox4.Controls.Add(this.tbMaxDevice);
			this.groupBox4.Controls.Add(this.label48);
			this.groupBox4.Controls.Add(this.tbMaxCall);
			this.groupBox4.Controls.Add(this.label47);
			this.groupBox4.Location = new System.Drawing.Point(24, 296);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(336, 120);
			this.groupBox4.TabIndex = 1;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "License Information";
			// 
			// tbLicense
			// 
			this.tbLicense.Location = new System.Drawing.Point(24, 80);
			this.tbLicense.Name = "tbLicense";
			this.tbLicense.ReadOnly = true;
			this.tbLicense.Size = new System.Drawing.Size(280, 21);
			this.tbLicense.TabIndex = 8;
			// 
			// tbMaxDevice
			// 
			this.tbMaxDevice.Location = new System.Drawing.Point(144, 48);
			this.tbMaxDevice.Name = "tbMaxDevice";
			this.tbMaxDevice.ReadOnly = true;
			this.tbMaxDevice.Size = new System.Drawing.Size(160, 21);
			this.tbMaxDevice.TabIndex = 7;
			// 
			// label48
			// 
			this.label48.AutoSize = true;
			this.label48.Location = new System.Drawing.Point(24, 53);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(109, 12);
			this.label48.TabIndex = 6;
			this.label48.Text = "Max Device Count";
			// 
			// tbMaxCall
			// 
			this.tbMaxCall.Location = new System.Drawing.Point(144, 24);
			this.tbMaxCall.Name = "tbMaxCall";
			this.tbMaxCall.ReadOnly = true;
			this.tbMaxCall.Size = new System.Drawing.Size(160, 21);
			this.tbMaxCall.TabIndex = 5;
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Location = new System.Drawing.Point(24, 29);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(93, 12);
			this.label47.TabIndex = 4;
			this.label47.Text = "Max Call Count";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tbDeviceType);
			this.groupBox3.Controls.Add(this.tbModelName);
			this.groupBox3.Controls.Add(this.label13);
			this.groupBox3.Controls.Add(this.label12);
			this.groupBox3.Location = new System.Drawing.Point(24, 24);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(336, 88);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "System Information";
			// 
			// tbDeviceType
			// 
			this.tbDeviceType.Location = new System.Drawing.Point(144, 48);
			this.tbDeviceType.Name = "tbDeviceType";
			this.tbDeviceType.ReadOnly = true;
			this.tbDeviceType.Size = new System.Drawing.Size(160, 21);
			this.tbDeviceType.TabIndex = 3;
			// 
			// tbModelName
			// 
			this.tbModelName.Location = new System.Drawing.Point(144, 24);
			this.tbModelName.Name = "tbModelName";
			this.tbModelName.ReadOnly = true;
			this.tbModelName.Size = new System.Drawing.Size(160, 21);
			this.tbModelName.TabIndex = 2;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(24, 53);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(76, 12);
			this.label13.TabIndex = 1;
			this.label13.Text = "Device Type";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(24, 29);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(78, 12);
			this.label12.TabIndex = 0;
			this.label12.Text = "Model Name";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnOk);
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 471);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(394, 48);
			this.panel2.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(112, 13);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// CmDevicesPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(394, 519);
			this.Controls.Add(this.tcProperties);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CmDevicesPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Call Manager Properties";
			this.tcProperties.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpGeneral.PerformLayout();
			this.gbNetworkDomainInfo.ResumeLayout(false);
			this.tpInterface.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tpInterfaceIPv4.ResumeLayout(false);
			this.tpInterfaceIPv6.ResumeLayout(false);
			this.tpOptions.ResumeLayout(false);
			this.tpOptions.PerformLayout();
			this.gbTimer.ResumeLayout(false);
			this.gbTimer.PerformLayout();
			this.tpSscp.ResumeLayout(false);
			this.tpSscp.PerformLayout();
			this.tpSip.ResumeLayout(false);
			this.tpSip.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tpControl.ResumeLayout(false);
			this.gbHttpInfo.ResumeLayout(false);
			this.gbHttpInfo.PerformLayout();
			this.gbHttpAuthentication.ResumeLayout(false);
			this.gbHttpAuthentication.PerformLayout();
			this.gbFtpInfo.ResumeLayout(false);
			this.gbFtpInfo.PerformLayout();
			this.tpInformation.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The keys "1" and "2" are the values stored in cmatCIDShowT. "Allowed" is preselected for
		/// profiles that have no such attribute.
		/// </summary>
		private void InitCIDShowType()
		{
			// Clear makes the method safe to call again without duplicate items.
			this.cbPresentation.Items.Clear();
			this.cbPresentation.Items.Add(new ListObject("1", "Allowed"));
			this.cbPresentation.Items.Add(new ListObject("2", "Restricted"));
			this.cbPresentation.SelectedIndex = 0;
		}

		/// <summary>
		/// The keys "min" and "max" are the values stored as cac.mode.
		/// </summary>
		private void InitCACCombo()
		{
			// Index 0 makes "min" the mode saved for a new profile or for a profile whose cac.mode
			// does not match.
			this.cbCacMode.Items.Clear();
			this.cbCacMode.Items.Add(new ListObject("min", "Min."));
			this.cbCacMode.Items.Add(new ListObject("max", "Max."));
			this.cbCacMode.SelectedIndex = 0;
		}

		/// <summary>
		/// Each response item uses the same string for key and display text. IsCmSipConfChanged
		/// depends on this when it compares the combo's Text with the stored key.
		/// </summary>
		private void InitResponseCombo()
		{
			// Both combos are cleared together because both are refilled here.
			this.cbResponseType.Items.Clear();
			this.cbSdpType.Items.Clear();
			this.cbResponseType.Items.Add(new ListObject("default", "default"));
			this.cbResponseType.Items.Add(new ListObject("alert", "alert"));
			this.cbResponseType.Items.Add(new ListObject("progress", "progress"));
			// "default" is preselected so that a profile without a response key still saves a
			// valid key.
			this.cbResponseType.SelectedIndex = 0;

			// The SDP items use numeric ids because res.sdp.type is stored and compared as a
			// number.
			this.cbSdpType.Items.Add(new ListObject(1, "with-sdp"));
			this.cbSdpType.Items.Add(new ListObject(2, "without-sdp"));
			this.cbSdpType.Items.Add(new ListObject(3, "default"));
			// Index 2 is the "default" entry with id 3. It stays selected when the profile has no
			// res.sdp.type.
			this.cbSdpType.SelectedIndex = 2;
		}

		private void InitLanguageCombo()
		{
			// The keys "ko" and "en" are what cmatDefaultLang stores and what the reboot check
			// compares.
			this.cbLanguage.Items.Clear();
			this.cbLanguage.Items.Add(new ListObject("ko", "Korean"));
			this.cbLanguage.Items.Add(new ListObject("en", "English"));
			// English is preselected when cmatDefaultLang is missing or does not match either key.
			this.cbLanguage.SelectedIndex = 1;
		}

		/// <summary>
		/// The IPv4 list gets four fixed rows, F0/0 to F0/3. Each row holds a public/private combo
		/// in column 1 and a preference from 1 to 255 in column 2. lvIPv6 has no items at this
		/// point, so its loop adds nothing.
		/// </summary>
		private void InitInterfaceControl()
		{
			// Four rows named F0/0 to F0/3 are created with no directory entry attached.
			for(int i=0; i < 4; i++)
			{
				MnmItem item = new MnmItem("F0/"+i, 0, (CLdapEntry)null);
				this.lvIPv4.Items.Add(item);
			}

			// The loop walks the rows just added and embeds one combo and one numeric box in each.
			// Their starting values are "public" and preference 1.
			foreach(ListViewItem item in this.lvIPv4.Items)
			{
				ComboBox cb = new ComboBox();
				cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				cb.Items.Add("public");
				cb.Items.Add("private");
				cb.SelectedIndex = 0;
				lvIPv4.AddEmbeddedControl(cb, 1, item.Index);
				NumericUpDown nud = new NumericUpDown();
				nud.Minimum = 1;
				nud.Maximum = 255;
				nud.Value = 1;
				nud.BorderStyle = System.Windows.Forms.BorderStyle.None;
				lvIPv4.AddEmbeddedControl(nud, 2, item.Index);
			}

			// lvIPv6 receives the same kind of controls per row as lvIPv4.
			foreach(ListViewItem item in this.lvIPv6.Items)
			{
				ComboBox cb = new ComboBox();
				cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				cb.Items.Add("public");
				cb.Items.Add("private");
				cb.SelectedIndex = 0;
				lvIPv6.AddEmbeddedControl(cb, 1, item.Index);
				NumericUpDown nud = new NumericUpDown();
				nud.Minimum = 1;
				nud.Maximum = 255;
				nud.Value = 1;
				nud.BorderStyle = System.Windows.Forms.BorderStyle.None;
				lvIPv6.AddEmbeddedControl(nud, 2, item.Index);
			}
		}

		/// <summary>
		/// The first failing field wins. Its tab is selected, the field gets focus and a warning is
		/// shown. Empty checks run first, then numeric checks, then range checks, so int.Parse runs
		/// only on fields that already passed the numeric test.
		/// </summary>
		private bool IsValidateInputField()
		{
			// The empty-field checks come first, so a blank box gets the "Please enter" message,
			// not a numeric error.
			if (tbCallManagerName.Text.Length == 0)
			{
				// Every failing branch follows the same pattern: select a page, focus the field,
				// show a warning and return false, so no later check runs.
				this.tcProperties.SelectedIndex = 0;
				this.tbCallManagerName.Focus();
				MessageBox.Show(this, "Please enter to call manager name.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbControlPort.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 4;
				tbControlPort.Focus();
				MessageBox.Show(this, "Please enter to control port.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbInterDigitTimout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 5;
				tbInterDigitTimout.Focus();
				MessageBox.Show(this, "Please enter to inter digit timeout value.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbInitialDigitTimeout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 5;
				tbInitialDigitTimeout.Focus();
				MessageBox.Show(this, "Please enter to initial digit timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbInviteExpireTimeout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 1;
				tbInviteExpireTimeout.Focus();
				MessageBox.Show(this, "Please enter to invite expire timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbMinimumSessionExpire.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 1;
				tbMinimumSessionExpire.Focus();
				MessageBox.Show(this, "Please enter to minimum session expire.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbRegisterExpireTimeout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 1;
				tbRegisterExpireTimeout.Focus();
				MessageBox.Show(this, "Please enter to register expire timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbRetryCount.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 1;
				tbRetryCount.Focus();
				MessageBox.Show(this, "Please enter to retry count.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbRetryTimeout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 1;
				tbRetryTimeout.Focus();
				MessageBox.Show(this, "Please enter to retry timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbSscpKeepAliveTimeout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 2;
				tbSscpKeepAliveTimeout.Focus();
				MessageBox.Show(this, "Please enter to sscp keepalive timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbSscpRetryCount.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 2;
				tbSscpRetryCount.Focus();
				MessageBox.Show(this, "Please enter to sscp retry count.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbSscpRetryTimeout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 2;
				tbSscpRetryTimeout.Focus();
				MessageBox.Show(this, "Please enter to sscp retry timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbSscpPacketSize.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 2;
				tbSscpPacketSize.Focus();
				MessageBox.Show(this, "Please enter to sscp packet size.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbFtpPort.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 4;
				tbFtpPort.Focus();
				MessageBox.Show(this, "Please enter to FTP port.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbFtpUserId.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 4;
				tbFtpUserId.Focus();
				MessageBox.Show(this, "Please enter to FTP user ID.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbRetryCount.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 1;
				tbRetryCount.Focus();
				MessageBox.Show(this, "Please enter to retry count value.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbRetryTimeout.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 1;
				tbRetryTimeout.Focus();
				MessageBox.Show(this, "Please enter to retry timeout value.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (tbMaxRecentCallCount.Text.Length == 0)
			{
				tcProperties.SelectedIndex = 5;
				tbMaxRecentCallCount.Focus();
				MessageBox.Show(this, "Please enter to max recent call count.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else	if (weltedex.comm.Common.IsSpecificChar(tbCallManagerName.Text))
			{
				// This is reached only after all the required boxes are non-empty. IsSpecificChar
				// rejects names containing any of the characters listed in the message.
				this.tcProperties.SelectedIndex = 0;
				this.tbCallManagerName.Focus();
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a call manager name!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbControlPort.Text))
			{
				// From here on, each IsNumeric test guards a field that a later int.Parse reads,
				// either in the range checks or in btnOk_Click for the two ports.
				this.tcProperties.SelectedIndex = 4;
				this.tbControlPort.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a control port value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbFtpPort.Text))
			{
				this.tcProperties.SelectedIndex = 4;
				this.tbFtpPort.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a FTP port!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbInitialDigitTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbInitialDigitTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a initial digit timeout value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbInterDigitTimout.Text))
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbInterDigitTimout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a inter digit timeout value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbSecondInterDigitTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbSecondInterDigitTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a second inter digit timeout value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbNumberOfDigit.Text))
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbNumberOfDigit.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a number of digit value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbRetryCount.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbRetryCount.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a retry count value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbRetryTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbRetryTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a retry timeout value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbInviteExpireTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbInviteExpireTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a invite expire timeout value!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbSipPort.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbSipPort.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a SIP port!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbActiveInterval.Text))
			{
				// The active update interval gets only a numeric test, with no range check,
				// because its box is hidden.
				this.tcProperties.SelectedIndex = 0;
				this.tbActiveInterval.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a active update interval!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbMaxRecentCallCount.Text))
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbMaxRecentCallCount.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a max recent call count!", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbMinimumSessionExpire.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbMinimumSessionExpire.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a minimum session expire.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbRegisterExpireTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbRegisterExpireTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a register expire timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbRetryCount.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbRetryCount.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a retry count.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbRetryTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbRetryTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a retry timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbSscpKeepAliveTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpKeepAliveTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a sscp keepalive timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbSscpRetryCount.Text))
			{
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpRetryCount.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a sscp retry count.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbSscpRetryTimeout.Text))
			{
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpRetryTimeout.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a sscp retry timeout.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (!weltedex.comm.Common.IsNumeric(this.tbSscpPacketSize.Text))
			{
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpPacketSize.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a sscp packet size.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbInterDigitTimout.Text) < 1000 || int.Parse(this.tbInterDigitTimout.Text) > 100000)
			{
				// The range checks are inclusive at both ends. For example, 3000 passes the 1000
				// to 100000 test, while 999 or 100001 fails it and stops here.
				this.tcProperties.SelectedIndex = 5;
				this.tbInterDigitTimout.Focus();
				MessageBox.Show(this, "Invalid inter.digit.timeout limit!(1000~100000ms allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbSecondInterDigitTimeout.Text) < 1000 || int.Parse(this.tbSecondInterDigitTimeout.Text) > 100000)
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbSecondInterDigitTimeout.Focus();
				MessageBox.Show(this, "Invalid second.inter.digit.timeout limit!(1000~100000ms allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbNumberOfDigit.Text) < 1 || int.Parse(this.tbNumberOfDigit.Text) > 100)
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbNumberOfDigit.Focus();
				MessageBox.Show(this, "Invalid number of digit limit!(1000~100000ms allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbInitialDigitTimeout.Text) < 1000 || int.Parse(this.tbInitialDigitTimeout.Text) > 100000)
			{
				this.tcProperties.SelectedIndex = 5;
				this.tbInitialDigitTimeout.Focus();
				MessageBox.Show(this, "Invalid initial.digit.timeout limit!(1000~100000ms allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbRetryCount.Text) < 1 || int.Parse(this.tbRetryCount.Text) > 10)
			{
				// The SIP and SSCP retry counts share the same 1 to 10 range but are checked
				// separately, each on its own page.
				this.tcProperties.SelectedIndex = 1;
				this.tbRetryCount.Focus();
				MessageBox.Show(this, "Invalid retry.count limit!(1~10 allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbRetryTimeout.Text) < 100 || int.Parse(this.tbRetryTimeout.Text) > 4000)
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbRetryTimeout.Focus();
				MessageBox.Show(this, "Invalid retry.timeout limit!(100~4000ms allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbInviteExpireTimeout.Text) < 5 || int.Parse(this.tbInviteExpireTimeout.Text) > 600)
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbInviteExpireTimeout.Focus();
				MessageBox.Show(this, "Invalid invite.expire.timeout limit!(5~600 second allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbRegisterExpireTimeout.Text) < 0 || int.Parse(this.tbRegisterExpireTimeout.Text) > 86400)
			{
				// The register expire timeout accepts 0, the designer default, as its lower bound.
				this.tcProperties.SelectedIndex = 1;
				this.tbRegisterExpireTimeout.Focus();
				MessageBox.Show(this, "Invalid register expire timeout limit!(0-86400 second allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbMinimumSessionExpire.Text) < 30 || int.Parse(this.tbMinimumSessionExpire.Text) > 86400)
			{
				this.tcProperties.SelectedIndex = 1;
				this.tbMinimumSessionExpire.Focus();
				MessageBox.Show(this, "Invalid minimum session expire limit!(30-86400 second allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbSscpKeepAliveTimeout.Text) < 10 || int.Parse(this.tbSscpKeepAliveTimeout.Text) > 86400)
			{
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpKeepAliveTimeout.Focus();
				MessageBox.Show(this, "Invalid keepalive timeout limit!(10-86400 second allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbSscpRetryCount.Text) < 1 || int.Parse(this.tbSscpRetryCount.Text) > 10)
			{
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpRetryCount.Focus();
				MessageBox.Show(this, "Invalid sscp retry count limit!(1-10 allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbSscpRetryTimeout.Text) < 1000 || int.Parse(this.tbSscpRetryTimeout.Text) > 1000000)
			{
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpRetryTimeout.Focus();
				MessageBox.Show(this, "Invalid sscp retry timeout limit!(1000-1000000 msec allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (int.Parse(this.tbSscpPacketSize.Text) < 800 || int.Parse(this.tbSscpPacketSize.Text) > 1472)
			{
				// The packet size must lie between 800 and 1472, and the designer default sits at
				// the top of that range.
				this.tcProperties.SelectedIndex = 2;
				this.tbSscpPacketSize.Focus();
				MessageBox.Show(this, "Invalid sscp packet size limit!(800-1472 allowed)", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if (m_sOldName.CompareTo(tbCallManagerName.Text) != 0 && weltedex.comm.Common.IsDuplicateName(((DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.PATH_CM_PROFILES, "cn", tbCallManagerName.Text))
			{
				// The duplicate-name query runs last, so the directory is contacted only after
				// every local check has passed. Unlike the other branches, this one does not
				// change the selected page.
				MessageBox.Show(this, "Already exist same name '"+tbCallManagerName.Text+"'.", "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbCallManagerName.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Validates the input and returns early if nothing changed. It then updates the servers
		/// file and builds the attribute table, and then either creates the profile or writes it
		/// and its terminals and sends notifies. Finally it refreshes the server node's CM settings
		/// and closes. Any exception leaves the dialog open through the outer catch.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				// When validation fails, the dialog stays open with the offending field focused,
				// and nothing is written.
				if (this.IsValidateInputField())
				{
					// If no control changed, the dialog closes without touching the directory, the
					// server file or the call manager.
					if (!Common.isChangedControl(this))
					{				
						Close();
						return;
					}

					// If more than one row carries "Default", the last one wins.
					string sCmIp = "";
					// The default address comes from column 3 text, which the load logic and the
					// Set Default menu both maintain, not from m_sCmDefaultIp.
					for(int i=0; i<this.lvCmList.Items.Count; i++)
					{
						MnmItem lvi = (MnmItem)this.lvCmList.Items[i];
						if (lvi.SubItems[3].Text.CompareTo("Default") == 0)
						{
							sCmIp = lvi.SubItems[1].Text;
						}
					}

					// The servers file is read and written with the standard XmlDocument API, so
					// element and attribute order in other parts of the file is kept on save.
					XmlDocument xmlDoc = new XmlDocument();;
					// With a null resolver, loading the servers file does not fetch any external
					// DTD or entity.
					xmlDoc.XmlResolver = null;
					if (File.Exists(Application.StartupPath + weltedex.comm.Common.LDAP_SERVERS_FILENAME))
					{
						xmlDoc.Load(Application.StartupPath + weltedex.comm.Common.LDAP_SERVERS_FILENAME);
						XmlNodeList nodes = xmlDoc.GetElementsByTagName("ldap-server");
						foreach (XmlNode node in nodes)
						{
							XmlAttribute idAttribute = (XmlAttribute)node.Attributes.GetNamedItem("id");
							if (idAttribute.Value.CompareTo(m_oServerNode.Id) == 0)
							{
								IEnumerator enumChild = node.ChildNodes.GetEnumerator();
								bool cm_updated = false;
								while (enumChild.MoveNext())
								{
									XmlNode nodeChild = (XmlNode)enumChild.Current;
									switch (nodeChild.Name)
									{
										// Only call-manager children are examined. Other child
										// elements of the ldap-server node pass through the switch
										// untouched.
										case "call-manager":
											XmlAttribute idAttributeChild = (XmlAttribute)nodeChild.Attributes.GetNamedItem("id");
											if (idAttributeChild.Value.CompareTo(this.m_sCmProfileId) == 0)
											{
												// The ip attribute takes the new default address
												// even when it already held the same value.
												XmlAttribute ipAttributeChild = (XmlAttribute)nodeChild.Attributes.GetNamedItem("ip");
												ipAttributeChild.Value = sCmIp;
												cm_updated = true;
											}
											break;
									}
								}

								// When the matching server has no call-manager element for this
								// profile id, a new one is appended with the chosen default
								// address.
								if (cm_updated == false)
								{
									// The new element gets exactly the id and ip attributes,
									// matching what the update branch edits.
									XmlNode nodeChild = xmlDoc.CreateElement("call-manager");
									XmlAttribute idAttributeChild = xmlDoc.CreateAttribute("id");
									XmlAttribute ipAttributeChild = xmlDoc.CreateAttribute("ip");
									idAttributeChild.Value = this.m_sCmProfileId;
									ipAttributeChild.Value = sCmIp;
									nodeChild.Attributes.Append(idAttributeChild);
									nodeChild.Attributes.Append(ipAttributeChild);
									node.AppendChild(nodeChild);
								}
								// Only the first ldap-server whose id matches is updated.
								break;
							}
						}
						// The file is written back only when it already existed. No new servers
						// file is created here.
						xmlDoc.Save(Application.StartupPath + weltedex.comm.Common.LDAP_SERVERS_FILENAME);
					}

					// htChange maps attribute names to the values written for the profile. The
					// same table feeds createCommonEntry in add mode and setPropertyMultiValue in
					// modify mode.
					Hashtable htChange = new Hashtable();
					ArrayList sArrayCN = new ArrayList();
					ArrayList sArrayAgentInfo = new ArrayList();
					ArrayList sArrayPort = new ArrayList();
					ArrayList sArrayActiveInterval = new ArrayList();
					sArrayCN.Add(tbCallManagerName.Text);
					sArrayPort.Add(tbSipPort.Text);
					sArrayActiveInterval.Add(tbActiveInterval.Text);
					StringBuilder sbCmProps = new StringBuilder();
					// With the designer values this starts "http.port=80&http.id=…". Every flag is
					// written as the literal TRUE or FALSE, which the loading constructor compares
					// exactly.
					sbCmProps.Append("http.port=").Append(tbControlPort.Text);
					sbCmProps.Append("&http.id=").Append(tbHttpId.Text);
					sbCmProps.Append("&http.pwd=").Append(tbHttpPassword.Text);
					if (ckAuthentication.Checked)
					{
						sbCmProps.Append("&http.auth=").Append("TRUE");	
					}
					else
					{
						sbCmProps.Append("&http.auth=").Append("FALSE");	
					}
					sbCmProps.Append("&ftp.port=").Append(tbFtpPort.Text);
					sbCmProps.Append("&ftp.id=").Append(tbFtpUserId.Text);
					if (ckPassive.Checked)
					{
						sbCmProps.Append("&ftp.passive=").Append("TRUE");	
					}
					else
					{
						sbCmProps.Append("&ftp.passive=").Append("FALSE");	
					}
					// max.recent.call is written before ftp.pwd, and key order does not matter
					// because loading looks keys up by name.
					sbCmProps.Append("&max.recent.call=").Append(tbMaxRecentCallCount.Text);
					// ftp.pwd is written only when non-empty. On the next load the password box
					// then keeps its designer default.
					if (tbFtpUserPassword.Text.Length>0)
					{
						sbCmProps.Append("&ftp.pwd=").Append(tbFtpUserPassword.Text);
					}
					sbCmProps.Append("&enable.offnet.transfer=");
					if (ckOffNetTransfer.Checked)
					{
						sbCmProps.Append("TRUE");
					}
					else
					{
						sbCmProps.Append("FALSE");
					}
					sbCmProps.Append("&cac.mode=");
					// The combo is a DropDownList with index 0 set in InitCACCombo, so a selection
					// exists here.
					ListObject loCac = (ListObject)cbCacMode.SelectedItem;
					sbCmProps.Append(loCac.GetKey());
					if (ckSaveRecentCall.Checked)
					{
					    sbCmProps.Append("&recent.call.save=TRUE");
					}
					else
					{
					    sbCmProps.Append("&recent.call.save=FALSE");
					}

					// Each value is stored as a single "key=value&key=value" string, the same form
					// the loading constructor splits on '&' and '='.
					htChange.Add("cmatProps", new CAttribute("cmatProps", sbCmProps.ToString(), false));

					StringBuilder sbCmTimeout = new StringBuilder();
					sbCmTimeout.Append("init.digit=").Append(tbInitialDigitTimeout.Text); 
					sbCmTimeout.Append("&inter.digit=").Append(tbInterDigitTimout.Text);
					sbCmTimeout.Append("&inter.digit2=").Append(tbSecondInterDigitTimeout.Text);
					sbCmTimeout.Append("&inter.digit.len=").Append(tbNumberOfDigit.Text);
					// With the designer defaults this gives
					// "init.digit=15000&inter.digit=3000&inter.digit2=5000&inter.digit.len=4".
					htChange.Add("cmatTimeoutInfo", new CAttribute("cmatTimeoutInfo", sbCmTimeout.ToString(), false));

					StringBuilder sbCmSipSrvConf = new StringBuilder();
					// The NAT flag is written first and always carries an explicit value, unlike
					// its absence at load time, which leaves the checkbox at its designer state.
					if (ckForceNatSupport.Checked)
					{
						sbCmSipSrvConf.Append("nat.support=").Append("TRUE");	
					}
					else
					{
						sbCmSipSrvConf.Append("nat.support=").Append("FALSE");	
					}
					sbCmSipSrvConf.Append("&invite.exp.timeout=").Append(tbInviteExpireTimeout.Text); 
					sbCmSipSrvConf.Append("&min.se=").Append(tbMinimumSessionExpire.Text); 
					sbCmSipSrvConf.Append("&reg.exp.timeout=").Append(tbRegisterExpireTimeout.Text); 
					sbCmSipSrvConf.Append("&retry.count=").Append(tbRetryCount.Text); 
					sbCmSipSrvConf.Append("&retry.timeout=").Append(tbRetryTimeout.Text); 
					// The response key is stored, which for these items is also the displayed
					// text.
					ListObject loResponse = (ListObject)this.cbResponseType.SelectedItem;
					sbCmSipSrvConf.Append("&response=").Append(loResponse.GetKey());
					ListObject loResponseSdp = (ListObject)this.cbSdpType.SelectedItem;
					// The SDP type is stored as its numeric id (1, 2 or 3), not its text. The
					// loading constructor turns it back into a number with int.Parse.
					sbCmSipSrvConf.Append("&res.sdp.type=").Append(loResponseSdp.GetId().ToString());
					htChange.Add("apatSipSrvConf", new CAttribute("apatSipSrvConf", sbCmSipSrvConf.ToString(), false));

					StringBuilder sbCmSscpSrvConf = new StringBuilder();
					// With the designer values this gives
					// "keepalive.timeout=30&retry.count=3&retry.timeout=5000&packet.size=1472".
					sbCmSscpSrvConf.Append("keepalive.timeout=").Append(tbSscpKeepAliveTimeout.Text); 
					sbCmSscpSrvConf.Append("&retry.count=").Append(tbSscpRetryCount.Text); 
					sbCmSscpSrvConf.Append("&retry.timeout=").Append(tbSscpRetryTimeout.Text); 
					sbCmSscpSrvConf.Append("&packet.size=").Append(tbSscpPacketSize.Text);
					htChange.Add("apatSscpSrvConf", new CAttribute("apatSscpSrvConf", sbCmSscpSrvConf.ToString(), false));

					// cn is the only entry in the table built with true as the last argument,
					// besides cmatTag in add mode.
					htChange.Add("cn", new CAttribute("cn", sArrayCN, true));
					if (sArrayAgentInfo.Count > 0)
					{
						htChange.Add("cmatAgentInfo", new CAttribute("cmatAgentInfo", sArrayAgentInfo, false));
					}
					// An empty description is left out of the table here. In modify mode it is
					// removed from the entry explicitly below.
					if (tbDescription.Text.Length > 0)
					{
						htChange.Add("description", new CAttribute("description", tbDescription.Text, false));
					}
					if (sArrayPort.Count > 0)
					{
						htChange.Add("cmatSipPort", new CAttribute("cmatSipPort", sArrayPort, false));
					}
					if (sArrayActiveInterval.Count > 0)
					{
						htChange.Add("cmatUpdateTimeout", new CAttribute("cmatUpdateTimeout", sArrayActiveInterval, false));
					}
					// The ring control's current string is saved whole, whether or not it was
					// changed.
					htChange.Add("cmatBellSet", new CAttribute("cmatBellSet", this.m_oDistinctiveRing.BellString, false));
					// The presentation combo always has a selection from InitCIDShowType, but the
					// null test keeps cmatCIDShowT out of the table if it ever had none.
					ListObject loCid = (ListObject)this.cbPresentation.SelectedItem;
					if (loCid != null)
					{
						htChange.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", loCid.GetKey(), false));
					}
					// lo is used again after the add or modify branch to decide whether to offer a
					// reboot.
					ListObject lo = (ListObject)this.cbLanguage.SelectedItem;
					htChange.Add("cmatDefaultLang", new CAttribute("cmatDefaultLang", lo.GetKey(), false));


					// In add mode a new cmatTag is taken from getUid and becomes the entry's
					// naming attribute. m_sCmProfileId is set afterwards so that the reboot notify
					// below addresses the new profile.
					if (m_iContentType == CT_ADD)
					{
						// The new tag is added to htChange before createCommonEntry, so the entry
						// is created with its own tag as an attribute.
						string sTuid = ((DServer)(m_oServerNode.DS)).Ldap.getUid(Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_CM_PROFILES), "(cmatTag=*)", "cmatTag");
						
						htChange.Add("cmatTag", new CAttribute("cmatTag", sTuid, true));
					    
						// The directory entry and the parent list row are created only when a
						// parent frame was given.
						if (m_frame != null)
						{
							CLdapEntry new_dir = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_CM_PROFILES), "cmatTag", sTuid, "cmocCmProfile", htChange);
							// The new row is numbered one past the current row count.
							String[] LvStrings  = {(m_frame.GetListControl().Items.Count + 1) + "", tbCallManagerName.Text, "", weltedex.comm.Common.GetCmStateString(2), tbDescription.Text};
							m_frame.GetListControl().Items.Add(new MnmItem(LvStrings, new_dir)); 
						}

						// Setting the id here also makes the reboot notify later in this method
						// address the new profile.
						this.m_sCmProfileId = sTuid;
					}
					else  if (m_iContentType == CT_MODIFY)
					{
						// Removal runs before setPropertyMultiValue, so an emptied description is
						// gone even though htChange no longer carries it.
						ArrayList removeProps = new ArrayList();
						// htChange carries description only when it is non-empty, so an emptied
						// description has to be removed explicitly or the old value would remain.
						if (tbDescription.Text.Length == 0)
						{
							removeProps.Add("description");
						}

						if (removeProps.Count > 0)
						{
							((DServer)(m_oServerNode.DS)).Ldap.removeProperties(m_sCurrentPath, removeProps);
						}
						
					    // The enable flag is the same for every terminal. Only cmatUseKeepAlive
					    // varies from row to row.
					    Hashtable terminal_ht = new Hashtable();
						string sEnable = "FALSE";
						if (ckEnable.Checked)
						{
						    sEnable = "TRUE";
						}
						terminal_ht.Add("cmatIsEnable", new CAttribute("cmatIsEnable", sEnable, false));
	                    // One pass per list row. A domain with both addresses is visited twice,
	                    // once for each of its terminals.
	                    for (int i=0;i<lvCmList.Items.Count;i++)
	                    {
	                        MnmItem lvi = (MnmItem)this.lvCmList.Items[i];
	                        CRadioButton rbCp = (CRadioButton)lvCmList.GetEmbeddedControl(4, lvi.Index);
							// One hashtable is reused for every row. Hashtable.Add throws on a
							// duplicate key, so the previous row's keep-alive value must be
							// removed first.
							if (terminal_ht.ContainsKey("cmatUseKeepAlive"))
							{
								terminal_ht.Remove("cmatUseKeepAlive");							
							}
							if (rbCp.Checked)
							{
								terminal_ht.Add("cmatUseKeepAlive", new CAttribute("cmatUseKeepAlive", "TRUE", false));
							}
							else
							{
								terminal_ht.Add("cmatUseKeepAlive", new CAttribute("cmatUseKeepAlive", "FALSE", false));
							}

							// An IPv4 row writes to its cmatTerminalId entry and any other row to
							// its cmatTerminal6Id entry. Each terminal gets the shared enable flag
							// plus that row's own keep-alive flag.
							string tmid_ipv4 = "";
							string tmid_ipv6 = "";
							// The row type comes from the text written into column 2 at load
							// ("IPv4" or "IPv6"), not from the item's Type property.
							if (lvi.SubItems[2].Text.CompareTo("IPv4") == 0)
							{
								if (lvi.Entry.Attributes.ContainsKey("cmatTerminalId"))
								{
									tmid_ipv4 = ((CAttribute)lvi.Entry.Attributes["cmatTerminalId"]).Value;
								}
							}
							else
							{
								if (lvi.Entry.Attributes.ContainsKey("cmatTerminal6Id"))
								{
									tmid_ipv6 = ((CAttribute)lvi.Entry.Attributes["cmatTerminal6Id"]).Value;
								}
							}
							if (tmid_ipv4.CompareTo("") != 0)
							{
								((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(weltedex.comm.Common.GetSearchBaseDnText("cmatTag="+tmid_ipv4+","+weltedex.comm.Common.PATH_TERMINAL), terminal_ht);
							}
							// A row whose entry lacks the matching terminal id writes nothing, and
							// its radio state is dropped.
							if (tmid_ipv6.CompareTo("") != 0)
							{
								((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(weltedex.comm.Common.GetSearchBaseDnText("cmatTag="+tmid_ipv6+","+weltedex.comm.Common.PATH_TERMINAL), terminal_ht);
							}
	                    }
						((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sCurrentPath, htChange);
						
						if (m_frame != null)
						{
							// In modify mode the parent list must have a selected row, because it
							// is the row that gets the new name and description.
							MnmItem cludomainItem = (MnmItem)m_frame.GetListControl().SelectedItems[0];
							// Columns 1 and 4 of the parent row hold the name and description, in
							// the same order used when add mode builds a row.
							cludomainItem.SubItems[1].Text = tbCallManagerName.Text;
							cludomainItem.SubItems[4].Text = tbDescription.Text;
						}
					    
						// Toggling the cluster flag sends one update or remove notify per terminal
						// id. A failed notify is only traced, and the loop moves on to the
						// remaining terminals.
						if (m_bOldEnable != this.ckEnable.Checked)
						{
							// Every collected id gets the same action, update when joining and
							// remove when leaving, appended to the request path.
							for(int i=0; i < m_oCurrentTerminalId.Count; i++)
							{
								try
								{
									if (this.ckEnable.Checked)
									{
										weltedex.comm.Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/gatekeeper/update/"+m_oCurrentTerminalId[i].ToString());
									}
									else
									{
										weltedex.comm.Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/gatekeeper/remove/"+m_oCurrentTerminalId[i].ToString());
									}
								}
								catch (Exception ex)
								{
									System.Diagnostics.Trace.WriteLine(ex.Message);
								}
							}
							// The new state becomes the baseline, so a second save without a
							// change sends nothing.
							m_bOldEnable = this.ckEnable.Checked;
						}

						// All three comparisons run before any request, so the choice between one
						// combined notify and separate ones sees the whole picture.
						bool bSipChanged = this.IsCmSipConfChanged();
						bool bSscpChanged = this.IsCmSscpConfChanged();
						bool bTimeoutChanged = this.IsCmTimeoutConfChanged();
						// When the SIP, SSCP and timeout groups have all changed, one "update/all"
						// notify is sent in place of the three separate ones below.
						if (bSipChanged && bSscpChanged && bTimeoutChanged)
						{
							try
							{
								weltedex.comm.Common.SendOneCallManagerNotify(m_oServerNode, this.m_sCmProfileId, "/configure/call-manager/notify/config/update/all");
							}
							catch (Exception ex)
							{
								// A failed notify shows a warning and save continues. The
								// directory changes already made stay in place.
								MessageBox.Show(this, ex.Message, "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
						else
						{
							// Each group changed on its own sends its own request, and each has
							// its own try, so one failure does not block the others.
							if (bSipChanged)
							{
								try
								{
									weltedex.comm.Common.SendOneCallManagerNotify(m_oServerNode, this.m_sCmProfileId, "/configure/call-manager/notify/config/update/sip");
								}
								catch (Exception ex)
								{
									MessageBox.Show(this, ex.Message, "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
							if (bSscpChanged)
							{
								try
								{
									weltedex.comm.Common.SendOneCallManagerNotify(m_oServerNode, this.m_sCmProfileId, "/configure/call-manager/notify/config/update/sscp");
								}
								catch (Exception ex)
								{
									MessageBox.Show(this, ex.Message, "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
							if (bTimeoutChanged)
							{
								try
								{
									weltedex.comm.Common.SendOneCallManagerNotify(m_oServerNode, this.m_sCmProfileId, "/configure/call-manager/notify/config/update/all");
								}
								catch (Exception ex)
								{
									MessageBox.Show(this, ex.Message, "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
					}

					// The last-modified attribute of the profiles container is updated after both
					// add and modify.
					weltedex.comm.Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_CM_PROFILES));

					// A change of the default language asks the user whether to reboot, because
					// the call manager needs a reboot to apply the change.
					if (this.m_sOldDefaultLang.CompareTo(lo.GetKey()) != 0)
					{
						// The reboot is sent only after the user confirms. Declining keeps the
						// saved language, which takes effect only when the call manager is
						// rebooted.
						if (MessageBox.Show(this, "Do you want to reboot Call Manager? Call Manager update to have the changes take effect.", "Confirm" ,MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							try
							{
								weltedex.comm.Common.SendOneCallManagerNotify(m_oServerNode, this.m_sCmProfileId, "/configure/reboot");
								MessageBox.Show(this, "Reboot system ok!", "Reboot", MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							catch (Exception ex)
							{
								MessageBox.Show(this, ex.Message, "Warning" ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
					((DServer)(m_oServerNode.DS)).CM.HttpPort = int.Parse(this.tbControlPort.Text);
					((DServer)(m_oServerNode.DS)).CM.HttpId = this.tbHttpId.Text;
					((DServer)(m_oServerNode.DS)).CM.HttpPassword = this.tbHttpPassword.Text;
					((DServer)(m_oServerNode.DS)).CM.HttpAuth = this.ckAuthentication.Checked;
					((DServer)(m_oServerNode.DS)).CM.FtpCtrlPort = int.Parse(this.tbFtpPort.Text);
					((DServer)(m_oServerNode.DS)).CM.FtpId = this.tbFtpUserId.Text;
					((DServer)(m_oServerNode.DS)).CM.FtpPassword = this.tbFtpUserPassword.Text;
					((DServer)(m_oServerNode.DS)).CM.Passive = this.ckPassive.Checked;

					// The CM settings of the server node are copied from the Control tab just
					// before this; both ports passed IsNumeric during validation.
					Close();
				}
			}
			catch (Exception ex)
			{
				// Every failure during the save ends up here: the message is shown and the server
				// node's timeout restart runs. The dialog stays open.
				MessageBox.Show(ex.Message);
				// Besides the message, the error text is passed to TimeoutRestart together with
				// the server node.
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Close runs for both the button click and the Escape key, because btnCancel is the
			// form's CancelButton and carries DialogResult.Cancel.
			Close();
		}

		/// <summary>
		/// This keeps the credentials box enabled only while authentication is on, matching the
		/// state set at load time.
		/// </summary>
		private void ckAuthentication_CheckedChanged(object sender, EventArgs e)
		{
			// The designer wires this handler and checks the box by default, so the credentials
			// box starts enabled.
			gbHttpAuthentication.Enabled = ckAuthentication.Checked;
		}

		private void tcProperties_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Values are compared as text, so "3000" and "03000" count as different even though they
		/// are the same number.
		/// </summary>
		private bool IsCmTimeoutConfChanged()
		{
			// Only the modify branch calls this. A timer key that was absent at load leaves its
			// old value empty, so the default shown in its box counts as changed.
			if (this.tbInitialDigitTimeout.Text.CompareTo(m_sOldInitialDigitTimeout) != 0)
			{
				return true;
			}
			if (this.tbInterDigitTimout.Text.CompareTo(m_sOldInterDigitTimeout) != 0)
			{
				return true;
			}
			if (this.tbSecondInterDigitTimeout.Text.CompareTo(m_sOldSecondInterDigitTimeout) != 0)
			{
				return true;
			}
			if (this.tbNumberOfDigit.Text.CompareTo(m_sOldNumberOfDigit) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true as soon as one SIP value, the response type, the SDP type or the NAT flag
		/// differs from what was loaded.
		/// </summary>
		private bool IsCmSipConfChanged()
		{
			// The checks run in a fixed order and stop at the first difference. For example, if
			// only the NAT flag changed, every earlier test passes and the last one returns true.
			if (this.tbRetryCount.Text.CompareTo(m_sOldSipRetryCount) != 0)
			{
				return true;
			}
			if (this.tbInviteExpireTimeout.Text.CompareTo(m_sOldSipInviteExpireTimeout) != 0)
			{
				return true;
			}
			if (this.tbRetryTimeout.Text.CompareTo(m_sOldSipRetryTimeout) != 0)
			{
				return true;
			}
			if (this.tbMinimumSessionExpire.Text.CompareTo(m_sOldMinimumSessionExpire) != 0)
			{
				return true;
			}
			if (this.tbRegisterExpireTimeout.Text.CompareTo(m_sOldRegisterExpireTimeout) != 0)
			{
				return true;
			}
			// This compares the combo's display text with the stored key. That works because every
			// response item uses the same string for key and text ("default", "alert",
			// "progress").
			if (this.cbResponseType.Text.CompareTo(m_sOldResponse) != 0)
			{
				return true;
			}
			// cbSdpType always has a selection, index 2 at least, so lo is never null here.
			ListObject lo = (ListObject)this.cbSdpType.SelectedItem;
			// An empty stored SDP type always counts as a change. A profile whose SIP attribute
			// had no res.sdp.type is therefore reported as changed on every save.
			if (m_sOldSdpType.Length == 0 || lo.GetId() != int.Parse(m_sOldSdpType))
			{
				return true;
			}
			if (this.ckForceNatSupport.Checked != m_bOldNatSupport)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true when any of the four SSCP values differs from what was loaded.
		/// </summary>
		private bool IsCmSscpConfChanged()
		{
			// The SSCP group has no checkbox or combo, so the four text comparisons decide alone.
			if (this.tbSscpKeepAliveTimeout.Text.CompareTo(m_sOldSscpKeepAliveTimeout) != 0)
			{
				return true;
			}
			if (this.tbSscpRetryCount.Text.CompareTo(m_sOldSscpRetryCount) != 0)
			{
				return true;
			}
			if (this.tbSscpRetryTimeout.Text.CompareTo(m_sOldSscpRetryTimeout) != 0)
			{
				return true;
			}
			if (this.tbSscpPacketSize.Text.CompareTo(m_sOldSscpPacketSize) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The context menu items are enabled only when the right-click lands on a row.
		/// </summary>
		private void lvCmList_MouseDown(object sender, MouseEventArgs e)
		{		
			// GetItemAt returns null when the pointer is over empty space, so a right-click there
			// greys out both menu items before the menu opens.
			MnmItem item = (MnmItem)lvCmList.GetItemAt(e.X, e.Y);
			if (item != null)
			{
				this.miDefaultIpv4.Enabled = true;
				this.miProperties.Enabled = true;
			}
			else
			{
				this.miDefaultIpv4.Enabled = false;
				this.miProperties.Enabled = false;

			}
		}

		/// <summary>
		/// Only column 3 text is changed. The servers file picks up the new default on the next Ok,
		/// and keep-alive radios and the system information are not touched.
		/// </summary>
		private void miDefaultIpv4_Click(object sender, EventArgs e)
		{
			// Every "Default" mark is cleared first, so at most one row holds it after the click.
			for(int i=0; i<lvCmList.Items.Count; i++)
			{
				MnmItem item = (MnmItem)lvCmList.Items[i];
				item.SubItems[3].Text = "";
			}
			
			// Right-clicking a row does not necessarily select it, so the row marked here is
			// whichever row is currently selected.
			MnmItem lvi = (MnmItem)lvCmList.SelectedItems[0];
			if (lvi != null)
			{
				lvi.SubItems[3].Text = "Default";
			}
		}

		/// <summary>
		/// Opens the interface dialog for the terminal behind the selected row.
		/// </summary>
		private void miProperties_Click(object sender, EventArgs e)
		{		
			if (lvCmList.SelectedItems.Count <= 0 )
				return;
			
			MnmItem lvi = (MnmItem)lvCmList.SelectedItems[0];
			if (lvi != null)
			{
				string tmid = "";
				// An IPv4 row opens its cmatTerminalId interface. Any other row falls back to
				// cmatTerminal6Id, and a row without either id opens nothing.
				if (lvi.Type == Common.IP_IPv4 && lvi.Entry.Attributes.ContainsKey("cmatTerminalId"))
				{
					tmid = ((CAttribute)(lvi.Entry.Attributes["cmatTerminalId"])).Value;
				}
				else if (lvi.Entry.Attributes.ContainsKey("cmatTerminal6Id"))
				{
					tmid = ((CAttribute)(lvi.Entry.Attributes["cmatTerminal6Id"])).Value;
				}
				if (tmid.CompareTo("") != 0)
				{
					// The interface dialog runs modally with this form as owner, and it receives
					// only the server node and the terminal id.
					CmInterfacePropertiesFrm frm = new CmInterfacePropertiesFrm(m_oServerNode, tmid);
					frm.ShowDialog(this);
				}
			}
		}

		private void udAbsenceRegisterFirst_KeyDown(object sender, KeyEventArgs e)
		{
		
		}

		/// <summary>
		/// Queries the device for model, device type, image and licence information and fills the
		/// read-only boxes on the Information page. Every failure is only traced, so loading the
		/// dialog never fails because of it.
		/// </summary>
		private void LoadSystemInformation()
		{
			// Declared outside the try so the finally block can dispose it whichever path is
			// taken.
			CSocketMgr ftpm = null;
			try
			{
				ArrayList sResult = null;
				// The connection goes to the default control address on the HTTP control port with
				// the current authentication settings. Every query below has its own try, so one
				// failed query does not skip the others, and the connection is disposed in the
				// finally block.
				ftpm = new CSocketMgr(this.m_sCmDefaultIp, int.Parse(this.tbControlPort.Text), 2048, 5000, this.ckAuthentication.Checked, tbHttpId.Text, tbHttpPassword.Text);
				try
				{
					// Only the first reply line is used, trimmed, for each query.
					sResult = ftpm.SendTcpCli("/exec/show/system/system-type");
					if (sResult != null && sResult.Count > 0)
					{
						this.tbModelName.Text = ((string)sResult[0]).Trim();
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
				}
				try
				{
					sResult = ftpm.SendTcpCli("/exec/show/system/device-type");
					if (sResult != null && sResult.Count > 0)
					{
						this.tbDeviceType.Text = sResult[0].ToString().Trim();
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
				}

				try
				{
					sResult = ftpm.SendTcpCli("/exec/show/system/apos-info");
					if (sResult != null && sResult.Count > 0)
					{
						// The reply separates fields with "<SP>", in the order file name, version,
						// size and checksum. Missing trailing fields leave their boxes empty.
						string[] sps = sResult[0].ToString().Trim().Replace("<SP>", "&").Split('&');
						if (sps.Length > 0)
						{
							this.tbFileName.Text = sps[0];
						}
						if (sps.Length > 1)
						{
							this.tbVersion.Text = sps[1];
						}
						if (sps.Length > 2)
						{
							this.tbFileSize.Text = sps[2];
						}
						if (sps.Length > 3)
						{
							this.tbChecksum.Text = sps[3];
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
				}

				try
				{
					sResult = ftpm.SendTcpCli("/exec/show/call-manager/license/http");
					if (sResult != null && sResult.Count > 0)
					{
						// A first field of "1" means the reply carries the max call count and max
						// device count. Any other first field means the second field is shown as
						// licence text.
						string[] sps = sResult[0].ToString().Trim().Replace("<OPTION>", "").Replace("<SP>", "&").Split('&');
						if (sps.Length > 1 && sps[0].CompareTo("1") == 0)
						{
							this.tbMaxCall.Text = sps[1];
							this.tbMaxDevice.Text = sps[2];
						}
						else
						{
							this.tbLicense.Text = sps[1];
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
				}
			}
			catch (Exception ex)
			{
				// This catch is reached when creating CSocketMgr fails, for example when int.Parse
				// rejects the control port text. All four queries are then skipped.
				Trace.WriteLine(ex.ToString());
			}
			finally
			{
				// Dispose runs even after an error, and ftpm is nulled so the reference is not
				// kept.
				if (ftpm != null)
				{
					ftpm.Dispose();
					ftpm = null;
				}
			}
		}
	}

}
