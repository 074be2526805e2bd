/*
 * Adds or edits a SIP proxy server trunk as two linked LDAP entries: a terminal entry and a device
 * entry whose cmatTerminalRef holds the terminal's DN. In modify mode the constructor reads both
 * entries into the controls and remembers the old name and old cmatProps. On OK, two attribute
 * hashtables are built only from controls that Common.isUpdateAttribute reports as changed. In add
 * mode both entries are then created with tags from OrganizationEntryCounter, terminal first; in
 * modify mode the existing entries are updated. Afterwards the last-modified mark is updated, the
 * call managers are notified with the terminal tag, and the trunk list is reloaded.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using static weltedex.debug.DebugView;

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Dialog for adding or editing a SIP proxy server trunk, stored like the Excel import of the
	/// "proxy server" sheet writes it: a cmocTerminal under PATH_TRUNK_TERMINAL (cmatTerminalT
	/// proxy server, SIP, cmatServerList "ip=..&amp;ip.input=..&amp;port=..;..", cmatProps ps.id,
	/// ps.pass, ps.local.domain) and an apocDevice/cmocDevice under PATH_DEVICES (apatModelT proxy
	/// server, cmatTerminalRef). After saving, every call manager is told
	/// "/configure/call-manager/gatekeeper/update/&lt;terminal tag&gt;", as for gatekeepers.
	/// </summary>
	public class ProxyServerPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The cmatProps keys this dialog owns; any other pairs already stored in cmatProps are
		/// carried over on save.
		/// </summary>
		private static readonly string[] PROPS_KEYS = { "ps.id", "ps.pass", "ps.local.domain" };
		private weltedex.ui.device.TrunkListFrm m_frame;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Stays ctAdd unless the modify constructor switches it; this decides create versus
		/// update, and whether an emptied value deletes its attribute.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		private string m_sDevicePath = "";
		/// <summary>
		/// DN taken from the device's cmatTerminalRef; while it is empty, terminal changes are not
		/// written in modify mode.
		/// </summary>
		private string m_sTerminalPath = "";
		/// <summary>
		/// Original cmatProps text, kept so that keys outside PROPS_KEYS survive a save.
		/// </summary>
		private string m_sOldProps = "";
		/// <summary>
		/// Original name, so keeping the name unchanged does not trip the duplicate-name check.
		/// </summary>
		private string m_sOldName = "";
		private CTextBox tbName;
		private CTextBox tbDescription;
		private CCheckBox ckEnable;
		private CComboBox cbDevicePool;
		private CComboBox cbPartitionAccessList;
		private CComboBox cbInboundAccessRule;
		private CListView lvServer;
		private CTextBox tbServerIp;
		private CTextBox tbServerPort;
		private CTextBox tbUserName;
		private CTextBox tbPassword;
		private CTextBox tbLocalDomain;
		private System.Windows.Forms.Label lbName;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbDevicePool;
		private System.Windows.Forms.Label lbPartitionAccessList;
		private System.Windows.Forms.Label lbInboundAccessRule;
		private System.Windows.Forms.Label lbServer;
		private System.Windows.Forms.Label lbUserName;
		private System.Windows.Forms.Label lbPassword;
		private System.Windows.Forms.Label lbLocalDomain;
		private System.Windows.Forms.Button btnAddServer;
		private System.Windows.Forms.Button btnDeleteServer;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public ProxyServerPropertiesFrm(weltedex.ui.device.TrunkListFrm frame, MenuNode oServerNode)
		{
			m_frame = frame;
			m_oServerNode = oServerNode;
			InitializeComponent();
			// The combos are filled before the modify constructor runs, so SelectById has items to
			// match.
			CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
			DeviceFactory.loadDevicePoolCombo(oLdap, ref cbDevicePool);
			CmDataFactory.loadPartitionAccessListCombo(oLdap, ref cbPartitionAccessList);
			CmDataFactory.loadInboundAccessRuleCombo(oLdap, ref cbInboundAccessRule);
			ckEnable.Checked = true;
			lvServer.addedItems();
		}

		public ProxyServerPropertiesFrm(weltedex.ui.device.TrunkListFrm frame, MenuNode oServerNode, string sDevicePath) : this(frame, oServerNode)
		{
			m_oContentType = ContentType.ctModify;
			m_sDevicePath = sDevicePath;
			this.Text = "SIP Proxy Server Properties";
			try
			{
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
				Hashtable oDevice = oLdap.getProperty(sDevicePath);
				if (oDevice.ContainsKey("cn")) m_sOldName = tbName.Text = ((CAttribute)oDevice["cn"]).Value;
				if (oDevice.ContainsKey("description")) tbDescription.Text = ((CAttribute)oDevice["description"]).Value;
				if (oDevice.ContainsKey("apatDevicePoolId")) SelectById(cbDevicePool, ((CAttribute)oDevice["apatDevicePoolId"]).Value);
				if (oDevice.ContainsKey("cmatCallClassId")) SelectById(cbPartitionAccessList, ((CAttribute)oDevice["cmatCallClassId"]).Value);
				if (oDevice.ContainsKey("cmatTerminalRef"))
				{
					m_sTerminalPath = ((CAttribute)oDevice["cmatTerminalRef"]).Value;
					Hashtable oTerminal = oLdap.getProperty(m_sTerminalPath);
					// Any value other than FALSE, compared case-insensitively, counts as enabled.
					if (oTerminal.ContainsKey("cmatIsEnable")) ckEnable.Checked = ((CAttribute)oTerminal["cmatIsEnable"]).Value.ToUpper() != "FALSE";
					if (oTerminal.ContainsKey("cmatAccessRuleId")) SelectById(cbInboundAccessRule, ((CAttribute)oTerminal["cmatAccessRuleId"]).Value);
					if (oTerminal.ContainsKey("cmatServerList"))
					{
						foreach (string sServer in ((CAttribute)oTerminal["cmatServerList"]).Value.Split(';'))
						{
							CAttributeToken oToken = new CAttributeToken(sServer);
							if (oToken.Name.ContainsKey("ip.input"))
								lvServer.Items.Add(new ListViewItem(new string[] { oToken.Name["ip.input"].ToString(), oToken.Name.ContainsKey("port") ? oToken.Name["port"].ToString() : "" }));
						}
					}
					if (oTerminal.ContainsKey("cmatProps"))
					{
						m_sOldProps = ((CAttribute)oTerminal["cmatProps"]).Value;
						CAttributeToken oToken = new CAttributeToken(m_sOldProps);
						if (oToken.Name.ContainsKey("ps.id")) tbUserName.Text = oToken.Name["ps.id"].ToString();
						if (oToken.Name.ContainsKey("ps.pass")) tbPassword.Text = oToken.Name["ps.pass"].ToString();
						if (oToken.Name.ContainsKey("ps.local.domain")) tbLocalDomain.Text = oToken.Name["ps.local.domain"].ToString();
					}
				}
				lvServer.addedItems();
			}
			catch (Exception ex)
			{
				// A load failure is shown as a warning, and the dialog stays usable with whatever
				// fields were already filled.
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private static void SelectById(CComboBox oCombo, string sId)
		{
			// Ids are compared as text, and the loop does not stop at a match, so the last match
			// wins; with no match the current selection stays.
			for (int i = 0; i < oCombo.Items.Count; i++)
			{
				if (((ListObject)oCombo.Items[i]).GetId().ToString() == sId)
					oCombo.SelectedIndex = i;
			}
		}

		private static string SelectedId(CComboBox oCombo)
		{
			ListObject oItem = oCombo.SelectedItem as ListObject;
			// No selection or an id of zero or less gives an empty string, which PutValue turns
			// into omission on add or deletion on modify.
			return (oItem != null && oItem.GetId() > 0) ? oItem.GetId().ToString() : "";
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
		/// Layout helper: the label sits 4 pixels lower than its 21-pixel-high control so the texts
		/// line up.
		/// </summary>
		private void AddRow(Control oLabel, string sText, Control oControl, int nTop, int nTabIndex)
		{
			oLabel.Location = new System.Drawing.Point(16, nTop + 4);
			oLabel.Size = new System.Drawing.Size(136, 16);
			oLabel.Text = sText;
			oControl.Location = new System.Drawing.Point(160, nTop);
			oControl.Size = new System.Drawing.Size(240, 21);
			oControl.TabIndex = nTabIndex;
			this.Controls.Add(oLabel);
			this.Controls.Add(oControl);
		}

		private void InitializeComponent()
		{
			this.tbName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.ckEnable = new weltedex.share.control.CCheckBox();
			this.cbDevicePool = new weltedex.share.control.CComboBox();
			this.cbPartitionAccessList = new weltedex.share.control.CComboBox();
			this.cbInboundAccessRule = new weltedex.share.control.CComboBox();
			this.lvServer = new weltedex.share.control.CListView();
			this.tbServerIp = new weltedex.share.control.CTextBox();
			this.tbServerPort = new weltedex.share.control.CTextBox();
			this.tbUserName = new weltedex.share.control.CTextBox();
			this.tbPassword = new weltedex.share.control.CTextBox();
			this.tbLocalDomain = new weltedex.share.control.CTextBox();
			this.lbName = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbDevicePool = new System.Windows.Forms.Label();
			this.lbPartitionAccessList = new System.Windows.Forms.Label();
			this.lbInboundAccessRule = new System.Windows.Forms.Label();
			this.lbServer = new System.Windows.Forms.Label();
			this.lbUserName = new System.Windows.Forms.Label();
			this.lbPassword = new System.Windows.Forms.Label();
			this.lbLocalDomain = new System.Windows.Forms.Label();
			this.btnAddServer = new System.Windows.Forms.Button();
			this.btnDeleteServer = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInboundAccessRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tbPassword.PasswordChar = '*';
			AddRow(this.lbName, "Name", this.tbName, 16, 0);
			AddRow(this.lbDescription, "Description", this.tbDescription, 44, 1);
			AddRow(this.lbDevicePool, "Device Pool", this.cbDevicePool, 72, 2);
			AddRow(this.lbPartitionAccessList, "Partition Access List", this.cbPartitionAccessList, 100, 3);
			AddRow(this.lbInboundAccessRule, "Inbound Access Rule", this.cbInboundAccessRule, 128, 4);
			AddRow(this.lbUserName, "SIP User Name", this.tbUserName, 156, 5);
			AddRow(this.lbPassword, "SIP Password", this.tbPassword, 184, 6);
			AddRow(this.lbLocalDomain, "Local Domain", this.tbLocalDomain, 212, 7);
			// 
			// ckEnable
			// 
			this.ckEnable.Location = new System.Drawing.Point(160, 240);
			this.ckEnable.Size = new System.Drawing.Size(240, 20);
			this.ckEnable.TabIndex = 8;
			this.ckEnable.Text = "Register (enable)";
			// 
			// lbServer
			// 
			this.lbServer.Location = new System.Drawing.Point(16, 272);
			this.lbServer.Size = new System.Drawing.Size(384, 16);
			this.lbServer.Text = "SIP Proxy Servers (IP address, port)";
			// 
			// tbServerIp
			// 
			this.tbServerIp.Location = new System.Drawing.Point(16, 292);
			this.tbServerIp.Size = new System.Drawing.Size(160, 21);
			this.tbServerIp.TabIndex = 9;
			// 
			// tbServerPort
			// 
			this.tbServerPort.Location = new System.Drawing.Point(184, 292);
			this.tbServerPort.Size = new System.Drawing.Size(56, 21);
			this.tbServerPort.TabIndex = 10;
			this.tbServerPort.Text = Common.DEFAULT_SIP_SIG_PORT;
			// 
			// btnAddServer
			// 
			this.btnAddServer.Location = new System.Drawing.Point(248, 291);
			this.btnAddServer.Size = new System.Drawing.Size(72, 23);
			this.btnAddServer.TabIndex = 11;
			this.btnAddServer.Text = "Add";
			this.btnAddServer.Click += new System.EventHandler(this.btnAddServer_Click);
			// 
			// btnDeleteServer
			// 
			this.btnDeleteServer.Location = new System.Drawing.Point(328, 291);
			this.btnDeleteServer.Size = new System.Drawing.Size(72, 23);
			this.btnDeleteServer.TabIndex = 12;
			this.btnDeleteServer.Text = "Delete";
			this.btnDeleteServer.Click += new System.EventHandler(this.btnDeleteServer_Click);
			// 
			// lvServer
			// 
			this.lvServer.Columns.Add("IP Address", 240, HorizontalAlignment.Left);
			this.lvServer.Columns.Add("Port", 100, HorizontalAlignment.Left);
			this.lvServer.FullRowSelect = true;
			this.lvServer.GridLines = true;
			this.lvServer.HideSelection = false;
			this.lvServer.Location = new System.Drawing.Point(16, 320);
			this.lvServer.Size = new System.Drawing.Size(384, 96);
			this.lvServer.TabIndex = 13;
			this.lvServer.View = System.Windows.Forms.View.Details;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(128, 432);
			this.btnOk.TabIndex = 14;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 432);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "Cancel";
			// 
			// ProxyServerPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(416, 467);
			this.Controls.Add(this.ckEnable);
			this.Controls.Add(this.lbServer);
			this.Controls.Add(this.tbServerIp);
			this.Controls.Add(this.tbServerPort);
			this.Controls.Add(this.btnAddServer);
			this.Controls.Add(this.btnDeleteServer);
			this.Controls.Add(this.lvServer);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProxyServerPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add SIP Proxy Server";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnAddServer_Click(object sender, System.EventArgs e)
		{
			int nPort;
			// IsValidIPAddress returning 0 means invalid (6 is treated as IPv6 when saving); an
			// empty port is accepted, and a given port only has to parse as an int.
			if (Common.IsValidIPAddress(tbServerIp.Text) == 0 || (tbServerPort.Text.Length > 0 && !int.TryParse(tbServerPort.Text, out nPort)))
			{
				MessageBox.Show(this, "Invalid IP address or port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			lvServer.Items.Add(new ListViewItem(new string[] { tbServerIp.Text, tbServerPort.Text }));
			// Only the IP box is cleared, so the port can be reused for the next server.
			tbServerIp.Text = "";
		}

		private void btnDeleteServer_Click(object sender, System.EventArgs e)
		{
			// Always removes the first selected item, because SelectedItems shrinks after each
			// removal.
			while (lvServer.SelectedItems.Count > 0)
				lvServer.Items.Remove(lvServer.SelectedItems[0]);
		}

		private bool IsValidate()
		{
			if (tbName.Text.Length == 0 || Common.IsSpecificChar(tbName.Text))
			{
				MessageBox.Show(this, "Please enter to proxy server name (no special characters).", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
				return false;
			}
			// The duplicate search covers cn under PATH_DEVICES and is skipped while the name
			// equals the loaded one.
			if (m_sOldName != tbName.Text && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVICES, "cn", tbName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
				return false;
			}
			if (lvServer.Items.Count == 0)
			{
				MessageBox.Show(this, "Please enter to SIP proxy server.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds a value, or on modify deletes the attribute when the value is empty.
		/// </summary>
		private void PutValue(Hashtable oHash, string sName, string sValue, bool bUpdate)
		{
			// An unchanged control writes nothing, and an empty value in add mode is simply left
			// out.
			if (!bUpdate)
				return;
			if (sValue.Length > 0)
				oHash.Add(sName, new CAttribute(sName, sValue, false));
			else if (m_oContentType == ContentType.ctModify)
				oHash.Add(sName, new CAttribute(sName, LdapModificationType.amtDelete));
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!IsValidate())
					return;
				// When no control changed, the dialog closes with no LDAP write and no
				// notification.
				if (!Common.isChangedControl(this))
				{
					Close();
					return;
				}
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;

				Hashtable oTerminal = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbName))
					oTerminal.Add("cmatOwnerName", new CAttribute("cmatOwnerName", tbName.Text, false));
				if (Common.isUpdateAttribute(m_oContentType, ckEnable))
					oTerminal.Add("cmatIsEnable", new CAttribute("cmatIsEnable", ckEnable.Checked ? Common.TRUE : Common.FALSE, false));
				// The device pool id is written to both the terminal and the device entry.
				PutValue(oTerminal, "apatDevicePoolId", SelectedId(cbDevicePool), Common.isUpdateAttribute(m_oContentType, cbDevicePool));
				PutValue(oTerminal, "cmatAccessRuleId", SelectedId(cbInboundAccessRule), Common.isUpdateAttribute(m_oContentType, cbInboundAccessRule));
				if (Common.isUpdateAttribute(m_oContentType, lvServer))
				{
					StringBuilder sbServer = new StringBuilder();
					for (int i = 0; i < lvServer.Items.Count; i++)
					{
						string sIp = lvServer.Items[i].SubItems[0].Text;
						if (i > 0) sbServer.Append(";");
						sbServer.Append("ip=").Append(Common.IsValidIPAddress(sIp) == 6 ? Common.expandIpv6Addr(sIp) : sIp);
						sbServer.Append("&ip.input=").Append(sIp).Append("&port=").Append(lvServer.Items[i].SubItems[1].Text);
					}
					oTerminal.Add("cmatServerList", new CAttribute("cmatServerList", sbServer.ToString(), false));
					// IsValidate guarantees at least one row, so index 0 exists; the first
					// server's typed IP is also stored as cmatUserInputIp.
					oTerminal.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", lvServer.Items[0].SubItems[0].Text, false));
				}
				// A change to any of the three fields rewrites all three keys together.
				if (Common.isUpdateAttribute(m_oContentType, tbUserName, tbPassword, tbLocalDomain))
				{
					StringBuilder sbProps = new StringBuilder();
					if (m_sOldProps.Length > 0)
					{
						// Pairs outside PROPS_KEYS go first; if the kept text is "x=1", user b,
						// password p and domain d give "x=1&ps.id=b&ps.pass=p&ps.local.domain=d".
						string sKeep = new CAttributeToken(m_sOldProps).GetExcludePropsText(PROPS_KEYS);
						if (sKeep.Length > 0) sbProps.Append(sKeep).Append("&");
					}
					sbProps.Append("ps.id=").Append(tbUserName.Text).Append("&ps.pass=").Append(tbPassword.Text).Append("&ps.local.domain=").Append(tbLocalDomain.Text);
					oTerminal.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
				}

				Hashtable oDevice = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbName))
					oDevice.Add("cn", new CAttribute("cn", tbName.Text, true));
				PutValue(oDevice, "description", tbDescription.Text, Common.isUpdateAttribute(m_oContentType, tbDescription));
				PutValue(oDevice, "apatDevicePoolId", SelectedId(cbDevicePool), Common.isUpdateAttribute(m_oContentType, cbDevicePool));
				PutValue(oDevice, "cmatCallClassId", SelectedId(cbPartitionAccessList), Common.isUpdateAttribute(m_oContentType, cbPartitionAccessList));

				string sTerminalTag;
				if (m_oContentType == ContentType.ctAdd)
				{
					// The counter gives the next device code and the next terminal tag; MaxId 41
					// and TerminalMaxId 7 give apatTag 42 and cmatTag 8.
					OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
					string sCode = (counter.MaxId + 1).ToString();
					sTerminalTag = (counter.TerminalMaxId + 1).ToString();
					counter.TerminalMaxId = counter.TerminalMaxId + 1;

					oTerminal.Add("cmatTag", new CAttribute("cmatTag", sTerminalTag, true));
					oTerminal.Add("cmatTerminalT", new CAttribute("cmatTerminalT", ((int)Common.ENUM_TERMINAL_TYPES.tt_ProxyServer).ToString(), true));
					oTerminal.Add("cmatRegT", new CAttribute("cmatRegT", ((int)Common.ENUM_REGISTRATION_TYPES.rt_In).ToString(), false));
					oTerminal.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", ((int)Common.ENUM_SIGNALLING_PROTOCOL_TYPES.sigpt_SIP).ToString(), false));
					// Points ahead at the device entry that is created just below with the same
					// code.
					oTerminal.Add("cmatOwner", new CAttribute("cmatOwner", "apatTag=" + sCode + "," + Common.PATH_DEVICES, false));
					// The terminal is created first because the device's cmatTerminalRef needs its
					// DN.
					CLdapEntry oTerminalEntry = oLdap.createCommonEntry(Common.PATH_TRUNK_TERMINAL, "cmatTag", sTerminalTag, "cmocTerminal", oTerminal);

					oDevice.Add("apatTag", new CAttribute("apatTag", sCode, true));
					oDevice.Add("apatModel", new CAttribute("apatModel", "cn=ProxyServer," + Common.PATH_DEVICES, true));
					oDevice.Add("apatModelT", new CAttribute("apatModelT", ((int)Common.ENUM_DEVICE_MODEL_TYPES.dt_ProxyServer).ToString(), false));
					oDevice.Add("apatRegT", new CAttribute("apatRegT", ((int)Common.ENUM_REGISTRATION_TYPES.rt_In).ToString(), false));
					oDevice.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", oTerminalEntry.getDn(), true));
					oLdap.createCommonEntry(Common.PATH_DEVICES, "apatTag", sCode, new string[] { "apocDevice", "cmocDevice" }, oDevice);
					// The counter is saved only after both entries exist, so a failure before this
					// point does not consume the numbers.
					counter.UpdateCountInfo();
				}
				else
				{
					// Only non-empty change sets are written, and the terminal is skipped when the
					// device had no terminal reference.
					if (m_sTerminalPath.Length > 0 && oTerminal.Count > 0)
						oLdap.setPropertyMultiValue(m_sTerminalPath, oTerminal);
					if (oDevice.Count > 0)
						oLdap.setPropertyMultiValue(m_sDevicePath, oDevice);
					// The tag is taken back from the RDN of the terminal DN, for the notification
					// path.
					sTerminalTag = Common.GetParsedRdnValue(Common.GetRdnText(m_sTerminalPath));
				}
				Common.UpdateLastModAttr(oLdap, Common.PATH_DEVICES);

				try
				{
					// Uses the same gatekeeper update path with the terminal tag.
					Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/gatekeeper/update/" + sTerminalTag);
				}
				catch (Exception ex)
				{
					// A failed notification only warns, because the data is already saved; the
					// list still reloads and the dialog closes.
					MessageBox.Show(this, ex.Message + "\r\nProxy server update failed! please confirm call manager IP.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				if (m_frame != null)
					m_frame.LoadTrunkList();
				Close();
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Other failures leave the dialog open after the error is shown, and the message
				// is passed to TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
