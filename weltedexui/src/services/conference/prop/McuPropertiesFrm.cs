/*
 * Lets the user add or edit a conference bridge profile and stores it in the server directory.
 * Both constructors first fill the device and network-domain combos from the directory. In modify
 * mode the stored profile is then read back and matched against those lists. On OK, btnOk_Click
 * collects the attributes to write into one table. In add mode it creates a new confocMcuProfile
 * entry and hands a display row to the parent list frame; in modify mode it writes to the stored
 * path. m_oContentType and m_sCurrentPath link construction to saving.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.comm;
using weltedex.ldap;

namespace weltedex.ui.services.conference.prop
{
	/// <summary>
	/// Dialog that adds or edits a conference bridge entry; the two-argument constructor is add
	/// mode and the path constructor is modify mode.
	/// </summary>
	public class McuPropertiesFrm : System.Windows.Forms.Form
	{		
		/// <summary>
		/// The parent list that receives the new row through addMCU; its current item count also
		/// numbers that row.
		/// </summary>
		private ConferenceMcuListFrm m_oFrame;
		private weltedex.share.MenuNode m_oServerNode;
		private System.Windows.Forms.Label lbMcu;
        private weltedex.share.control.CComboBox cbMcu;
        private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbControlPort;
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CComboBox cbNetworkDomain;
		private weltedex.share.control.CCheckBox ckEnableService;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CTextBox tbUserId;
		private System.Windows.Forms.Label label3;
		private weltedex.share.control.CTextBox tbUserPassword;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CCheckBox ckAuthentication;
		/// <summary>
		/// Set to ctModify only by the path constructor. btnOk_Click reads it to pick create or
		/// update and passes it to each isUpdateAttribute check.
		/// </summary>
		private  weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		private string  m_sCurrentPath		= "";
		private string	m_sTerminalId		= "";
		private string  m_sOldNetDomain		= "";
		/// <summary>
		/// Starts as FALSE and is replaced by the stored cmatIsEnable text when a profile is
		/// loaded.
		/// </summary>
		private string  m_sOldEnable		= "FALSE";
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox gbAuth;

		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and the null check in Dispose
		/// is what keeps Dispose from failing.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because both loaders fill combos it creates.
		/// </summary>
		public McuPropertiesFrm(ConferenceMcuListFrm oFrame, weltedex.share.MenuNode oServerNode) {

			m_oFrame						= oFrame;
			m_oServerNode					= oServerNode;
			
			InitializeComponent();

			// A failed device search is rethrown from LoadMcuDeviceList, so construction fails
			// rather than opening with an empty device list.
			LoadMcuDeviceList();
			LoadNetworkDomain();
		}

		/// <summary>
		/// Runs the add-mode constructor first, so both lists are already loaded before the stored
		/// values are matched against them.
		/// </summary>
		public McuPropertiesFrm(ConferenceMcuListFrm oFrame, weltedex.share.MenuNode oServerNode, string sProfilePath) : this(oFrame, oServerNode) {			
		
			try {
				m_sCurrentPath				= sProfilePath;			
				m_oContentType				= weltedex.comm.ContentType.ctModify;
				// The owning device cannot be changed while editing an existing profile.
				this.cbMcu.Enabled          = false;
				
				// Keys are attribute names and values are CAttribute objects. Any attribute absent
				// here leaves the control at its designer default.
				Hashtable oEnty	= ((DServer)(this.m_oServerNode.DS)).Ldap.getProperty(m_sCurrentPath);								
				
				if(oEnty.ContainsKey("cmatTag")) {					
					m_sTerminalId			= ((CAttribute)oEnty["cmatTag"]).Value;					
				}

				if(oEnty.ContainsKey("cmatProps")) {
					string sAttribute		= ((CAttribute)oEnty["cmatProps"]).Value;
					// The props string holds pairs such as http.port=80&http.id=root, split on "&"
					// and then on "=".
					CAttributeTokenizer	ad	= new CAttributeTokenizer(sAttribute, "&");

					string sHttpPort		= ad.GetKeyByValue("http.port", "=");
					// An empty value keeps the designer text. For example, a props string without
					// http.port leaves the port at 80.
					if(sHttpPort.CompareTo("") != 0) {
						this.tbControlPort.Text = sHttpPort;
					}

					string sHttpId	= ad.GetKeyByValue("http.id", "=");
					if(sHttpId.CompareTo("") != 0) {
						this.tbUserId.Text		= sHttpId;
					}

					string sHttpPwd	= ad.GetKeyByValue("http.pwd", "=");
					if(sHttpPwd.CompareTo("") != 0) {
						this.tbUserPassword.Text	= sHttpPwd;
					}

					string sHttpAuth	= ad.GetKeyByValue("http.auth", "=");
					// Only an exact upper-case TRUE turns authentication on; cmatIsEnable below is
					// compared case-insensitively.
					if(sHttpAuth.CompareTo("TRUE") == 0) {
						this.ckAuthentication.Checked = true;
					} else {
						this.ckAuthentication.Checked = false;
					}
					// Called explicitly because the checkbox may already hold the loaded value,
					// and then no change event enables or disables the group.
					this.changedAuthencation();
				}

				if(oEnty.ContainsKey("cmatOwner")) {

					string sOwner			= ((CAttribute)oEnty["cmatOwner"]).Value;
					string sOwnerRdn		= Common.GetParsedRdnValue(Common.GetRdnText(sOwner));
										
					// A device is matched by its tag id against the numeric value of the owner's
					// RDN; an owner RDN value of 12 selects the item whose tag is 12. If nothing
					// matches, no device is selected, and IsValidateField then stops OK because
					// the combo cannot be changed.
					for(int i = 0 ; i < this.cbMcu.Items.Count; i++) {
						ListObject oListObject = (ListObject)this.cbMcu.Items[i];
						// int.Parse throws when the owner RDN value is not numeric, and the outer
						// catch rethrows, so opening the dialog fails.
						if(oListObject.GetId() == int.Parse(sOwnerRdn)) {
							// 기기 목록 콤보박스 선택
							this.cbMcu.SelectedIndex	= i;
							break;
						}
					}
				}
				
				if(oEnty.ContainsKey("cmatNetDomainName")) {
					string sNetworkDomain		= ((CAttribute)oEnty["cmatNetDomainName"]).Value;
					// Keeps the loaded values for comparison; if no combo item matches, the first
					// domain chosen by LoadNetworkDomain stays selected.
					m_sOldNetDomain				= sNetworkDomain;

					// 선택된 네트워크 도메인 값을 얻어와 해당하는 콤보박스의 값을 선택
					for(int i = 0 ; i < this.cbNetworkDomain.Items.Count; i++) {
						// Domain items are compared by key with an exact, case-sensitive match.
						ListObject oListObject	= (ListObject)this.cbNetworkDomain.Items[i];
						if(oListObject.GetKey().CompareTo(sNetworkDomain) == 0) {
							// 네트워크 도메인 목록 콤보박스 선택
							this.cbNetworkDomain.SelectedIndex	= i;
							break;
						}
					}
				}
								
				if(oEnty.ContainsKey("cmatIsEnable")) {
					string sEnable				= ((CAttribute)oEnty["cmatIsEnable"]).Value;
					m_sOldEnable				= sEnable;
					
					if(sEnable.ToUpper().CompareTo("TRUE") == 0) {
						this.ckEnableService.Checked = true;
					} else {
						this.ckEnableService.Checked = false;
					}				
				}				
			} catch(Exception oException) {
				Debug.println(oException.ToString());
				throw oException;
			}
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
			this.lbMcu			= new System.Windows.Forms.Label();
            this.cbMcu			= new weltedex.share.control.CComboBox();
            this.btnOk					= new System.Windows.Forms.Button();
			this.btnCancel				= new System.Windows.Forms.Button();
			this.label2			= new System.Windows.Forms.Label();
			this.tbControlPort			= new weltedex.share.control.CTextBox();
			this.label1					= new System.Windows.Forms.Label();
			this.cbNetworkDomain		= new weltedex.share.control.CComboBox();
			this.ckEnableService		= new weltedex.share.control.CCheckBox();
			this.groupBox1				= new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.gbAuth = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbUserId				= new weltedex.share.control.CTextBox();
			this.label3					= new System.Windows.Forms.Label();
			this.tbUserPassword			= new weltedex.share.control.CTextBox();
			this.ckAuthentication		= new weltedex.share.control.CCheckBox();
			this.groupBox1.SuspendLayout();
			this.gbAuth.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbMcu
			// 
			this.lbMcu.AutoSize = true;
			this.lbMcu.Location = new System.Drawing.Point(24, 29);
			this.lbMcu.Name = "lbMcu";
			this.lbMcu.Size = new System.Drawing.Size(75, 17);
			this.lbMcu.TabIndex = 0;
			this.lbMcu.Text = "MCU Device";
			// 
			// cbMcu
			// 
            this.cbMcu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMcu.Location = new System.Drawing.Point(152, 24);
            this.cbMcu.Name = "cbMcu";
            this.cbMcu.Size = new System.Drawing.Size(200, 20);
            this.cbMcu.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnOk.Location = new System.Drawing.Point(112, 312);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(192, 312);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 30);
			this.label2.Name			= "label2";
			this.label2.Size			= new System.Drawing.Size(74, 17);
			this.label2.TabIndex		= 12;
			this.label2.Text			= "Control Port";
			// 
			// tbControlPort
			// 
			this.tbControlPort.Location = new System.Drawing.Point(128, 24);
			this.tbControlPort.Name = "tbControlPort";
			this.tbControlPort.Size = new System.Drawing.Size(80, 21);
			this.tbControlPort.TabIndex = 1;
			this.tbControlPort.Text = "80";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(99, 17);
			this.label1.TabIndex = 13;
			this.label1.Text = "Network Domain";
			// 
			// cbNetworkDomain
			// 
			this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbNetworkDomain.Location = new System.Drawing.Point(152, 48);
			this.cbNetworkDomain.Name = "cbNetworkDomain";
			this.cbNetworkDomain.Size = new System.Drawing.Size(200, 20);
			this.cbNetworkDomain.TabIndex = 1;
			// 
			// ckEnableService
			// 
			this.ckEnableService.Location = new System.Drawing.Point(24, 280);
			this.ckEnableService.Name = "ckEnableService";
			this.ckEnableService.Size = new System.Drawing.Size(128, 24);
			this.ckEnableService.TabIndex = 3;
			this.ckEnableService.Text = "Enable Service";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.gbAuth);
			this.groupBox1.Controls.Add(this.ckAuthentication);
			this.groupBox1.Controls.Add(this.tbControlPort);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(24, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 184);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "HTTP Information";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(216, 30);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(76, 17);
			this.label5.TabIndex = 19;
			this.label5.Text = "(default: 80)";
			// 
			// gbAuth
			// 
			this.gbAuth.Controls.Add(this.label4);
			this.gbAuth.Controls.Add(this.tbUserId);
			this.gbAuth.Controls.Add(this.label3);
			this.gbAuth.Controls.Add(this.tbUserPassword);
			this.gbAuth.Location = new System.Drawing.Point(24, 80);
			this.gbAuth.Name = "gbAuth";
			this.gbAuth.Size = new System.Drawing.Size(280, 88);
			this.gbAuth.TabIndex = 3;
			this.gbAuth.TabStop = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 53);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(91, 17);
			this.label4.TabIndex = 16;
			this.label4.Text = "User Password";
			// 
			// tbUserId
			// 
			this.tbUserId.Location = new System.Drawing.Point(128, 24);
			this.tbUserId.Name = "tbUserId";
			this.tbUserId.Size = new System.Drawing.Size(128, 21);
			this.tbUserId.TabIndex = 1;
			this.tbUserId.Text = "root";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 29);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(47, 17);
			this.label3.TabIndex = 14;
			this.label3.Text = "User ID";
			// 
			// tbUserPassword
			// 
			this.tbUserPassword.Location = new System.Drawing.Point(128, 48);
			this.tbUserPassword.Name			= "tbUserPassword";
			this.tbUserPassword.PasswordChar	= '*';
			this.tbUserPassword.Size			= new System.Drawing.Size(128, 21);
			this.tbUserPassword.TabIndex		= 2;
			this.tbUserPassword.Text			= "router";
			// 
			// ckAuthentication
			// 
			this.ckAuthentication.Location = new System.Drawing.Point(24, 61);
			this.ckAuthentication.Name = "ckAuthentication";
			this.ckAuthentication.Size = new System.Drawing.Size(120, 24);
			this.ckAuthentication.TabIndex = 2;
			this.ckAuthentication.Text = "Authentication";
			this.ckAuthentication.CheckedChanged += new System.EventHandler(this.ckAuthentication_CheckedChanged);
			// 
			// McuPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(378, 351);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.ckEnableService);
			this.Controls.Add(this.cbNetworkDomain);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbMcu);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cbMcu);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "McuPropertiesFrm";
			this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MCU Properties";
			this.groupBox1.ResumeLayout(false);
			this.gbAuth.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		
		/// <summary>
		/// Each list item keeps the device tag as its id, "name (model)" as its text and the entry
		/// as its data; an entry missing one of these attributes is left out.
		/// </summary>
		private void LoadMcuDeviceList() {
			// Devices are searched by objectClass confocDevice under the devices path.
			try {
				ArrayList oEntryList		= ((DServer)(this.m_oServerNode.DS)).Ldap.searchAllDirectory("(objectClass=confocDevice)", Common.PATH_DEVICES);

                this.cbMcu.Items.Clear();
				for(int i = 0; i < oEntryList.Count; i++) {
					CLdapEntry oEntry = (CLdapEntry)oEntryList[i];

					// Each entry has its own catch, so a non-numeric apatTag skips only that
					// device and the rest of the list still loads.
					try {
						int nTag				= int.Parse(((CAttribute)oEntry.Attributes["apatTag"]).Value);
						string sName			= ((CAttribute)oEntry.Attributes["cn"]).Value;
						string sModel			= Common.GetParsedRdnValue(Common.GetRdnText(((CAttribute)oEntry.Attributes["apatModel"]).Value));
						this.cbMcu.Items.Add(new ListObject(nTag, sName + " (" + sModel + ")", oEntry));
					} catch (Exception oException) {
						Debug.println(oException.ToString());
					}
				}
			} catch (Exception oException) {
				Debug.println(oException.ToString());
				throw oException;
			}
		}

		/// <summary>
		/// Fills the domain list and preselects the first item, so add mode always has a domain
		/// selected when any domain exists.
		/// </summary>
		private void LoadNetworkDomain() {
		
			this.cbNetworkDomain.Items.Clear();
			// The list comes from the server's own host; items are added unchanged, and their
			// GetKey value is what modify mode compares with the stored domain.
			ArrayList oNetworkDomain = DeviceFactory.GetNetworkDomainList((DServer)(this.m_oServerNode.DS), ((DServer)(this.m_oServerNode.DS)).Host);
			for(int i = 0; i < oNetworkDomain.Count; i++) {
				this.cbNetworkDomain.Items.Add(oNetworkDomain[i]);
			}

			if(this.cbNetworkDomain.Items.Count > 0) {
				this.cbNetworkDomain.SelectedIndex = 0;
			}
		}
		
		/// <summary>
		/// Only the device selection is checked; with a drop-down list and nothing selected the
		/// text is empty.
		/// </summary>
		private bool IsValidateField()
		{
			if(this.cbMcu.Text.Length == 0)
			{
				this.cbMcu.Focus();
				MessageBox.Show(this, "Please select to MCU device.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try {
				this.Cursor = Cursors.WaitCursor;

				if(IsValidateField())
				{
					// If no control changed, the dialog closes without writing anything.
					if(weltedex.comm.Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}

					Hashtable oProperty			= new Hashtable();			
					// The pairs are written with the keys and separators the path constructor
					// parses, for example http.port=8080&http.id=admin&http.pwd=x&http.auth=FALSE.
					StringBuilder sbProps		= new StringBuilder();
					// The password is stored in the same props string as plain text.
					sbProps.Append("http.port=").Append(this.tbControlPort.Text);
					sbProps.Append("&http.id=").Append(this.tbUserId.Text);
					sbProps.Append("&http.pwd=").Append(this.tbUserPassword.Text);

					if(this.ckAuthentication.Checked)
						sbProps.Append("&http.auth=").Append("TRUE");
					else
						sbProps.Append("&http.auth=").Append("FALSE");


					IDataModel[] loCheckControl = { this.tbControlPort, this.tbUserId, this.tbUserPassword, this.ckAuthentication };
					// In modify mode only the changed groups are written; the four HTTP fields are
					// still saved together as one attribute.
					if(Common.isUpdateAttribute(m_oContentType, loCheckControl))
					{
						oProperty.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
					}

					// An empty domain text is never written, even when the attribute counts as
					// changed.
					if(Common.isUpdateAttribute(m_oContentType, this.cbNetworkDomain) 
						&& this.cbNetworkDomain.Text.CompareTo("") != 0)
					{
						oProperty.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", this.cbNetworkDomain.Text, false));
					}

					if(Common.isUpdateAttribute(m_oContentType, this.ckEnableService))
					{
						if(this.ckEnableService.Checked) {
							oProperty.Add("cmatIsEnable", new CAttribute("cmatIsEnable", "TRUE", false));
						} else {
							oProperty.Add("cmatIsEnable", new CAttribute("cmatIsEnable", "FALSE", false));
						}
					}
				
					// The cmatTag and cmatOwner attributes are flagged true here and false
					// everywhere else.
					if(m_oContentType == weltedex.comm.ContentType.ctAdd) {
						// The new entry takes the next cmatTag under the resource path and names the
						// chosen MCU device as its owner.
						string sTag								= ((DServer)(this.m_oServerNode.DS)).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_RESOURCE), "(cmatTag=*)", "cmatTag");
						oProperty.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
						oProperty.Add("cmatOwner", new CAttribute("cmatOwner", ((ListObject)this.cbMcu.SelectedItem).Entry.getDn(), true));
						
						CLdapEntry oLdapEntry					= ((DServer)(this.m_oServerNode.DS)).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CONFERENCE_RESOURCE), "cmatTag", sTag, "confocMcuProfile", oProperty);
						oLdapEntry.setEntryType(4);
						
						string sTerminalPath					= "";
                        string sIpaddress						= "";
                        string sInterface                       = "";
						// The new entry is read back to follow its owner DN to the device entry.
						// The device's description and cmatUserInputIp fill the row's interface
						// and IP columns, and either stays empty when missing.
						Hashtable oEnty							= ((DServer)(this.m_oServerNode.DS)).Ldap.getProperty(oLdapEntry.getDn());
						if(oEnty.ContainsKey("cmatOwner"))
						{
							sTerminalPath						= (string)((CAttribute)oEnty["cmatOwner"]).getValues()[0];
							Hashtable oTerminalEnty				= ((DServer)(this.m_oServerNode.DS)).Ldap.getProperty(sTerminalPath);
							if(oTerminalEnty.ContainsKey("description"))
							{
								sInterface						= (string)((CAttribute)oTerminalEnty["description"]).getValues()[0];
							}
							if(oTerminalEnty.ContainsKey("cmatUserInputIp"))
							{
								sIpaddress						= (string)((CAttribute)oTerminalEnty["cmatUserInputIp"]).getValues()[0];
							}
						}
						
						// The new row is numbered one past the current row count of the parent
						// list.
						int nCount								= this.m_oFrame.GetListControl().Items.Count + 1;
						ListObject oListObject					= (ListObject)this.cbMcu.SelectedItem;

						// The column order must match what the parent list expects: position, then
						// the device combo key and data, IP address and interface.
						string[] sList							= {	nCount.ToString(),										// position
																	oListObject.GetKey(),									// name
																	oListObject.GetData(),									// model
																	sIpaddress,												// ip address
																	sInterface												// interface
						};
						this.m_oFrame.addMCU(sList, oLdapEntry);
					} else {
						((DServer)(this.m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sCurrentPath, oProperty);
					}					
					this.Close();
				}
			} catch (Exception oException) {
                // The dialog is not closed on failure because Close is skipped. The message is
                // shown and then passed with the server node to TimeoutRestart, and the finally
                // block restores the cursor.
                MessageBox.Show(oException.Message);
                // 연결이 끊어지면 다시 연결 시도 
                Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The designer also gives this button DialogResult.Cancel, and it is the form's
			// CancelButton, so Escape ends the dialog the same way.
			this.Close();
		}

		private void changedAuthencation()
		{
			// The user ID and password fields can be edited only while authentication is checked.
			gbAuth.Enabled	= this.ckAuthentication.Checked;
		}

		/// <summary>
		/// Wired in InitializeComponent, so every user toggle and every Checked assignment
		/// re-enables or disables the credential group.
		/// </summary>
		private void ckAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			changedAuthencation();
		}
	}
}
