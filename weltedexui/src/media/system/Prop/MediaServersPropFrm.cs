/*
 * Shows one media server's LDAP entry in a dialog and lets the user edit its enable flag, network
 * domain and FTP settings. The constructor first fills the network domain combo from the server's
 * domain list. It then reads the entry at the current path and loads the fields, taking most
 * settings from the apatProps attribute through CAttributeToken. On Ok the inputs are checked,
 * apatProps is rebuilt as key=value pairs joined by "&", and the changed attributes are written
 * with setPropertyMultiValue. If the enable flag changed, the entry is read back so the status
 * text of the tree item's row can be refreshed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share.control;
using weltedex.sscp.provider;

namespace weltedex.ui.media.system.Prop
{
	#region " CLASS DOCUMENTATION"
	/// <summary> 
	/// 클래스 명 : MediaServersPropFrm 
	/// 기능 : Media Server 정보 보여줌
	/// </summary>
	#endregion

	public class MediaServersPropFrm : Form
	{
		#region " WINDOWS FORM DESIGNER TEMPLATE "
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only when the form is disposed explicitly rather than finalized,
			// and only then are the managed designer components released before the base form
			// cleans up.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label5;
		private CComboBox cbNetworkDomain;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Disabled in InitializeComponent, so the user cannot type here; the value comes from
		/// apatIpAddress or apatIp6Address in LoadDeviceInfo.
		/// </summary>
		private CTextBox tbIpAddress;
		private CTextBox tbControlPort;
		private CCheckBox ckbEnableService;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private CTextBox tbName;
        private System.Windows.Forms.GroupBox gbFtpInfo;
        private CCheckBox ckPassive;
        /// <summary>
        /// Masked with '*' on screen; the text is loaded from, and written back to, the ftp.pwd key
        /// of apatProps.
        /// </summary>
        private CTextBox tbFtpUserPassword;
        private System.Windows.Forms.Label label27;
        private CTextBox tbFtpUserId;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private CTextBox tbFtpPort;
        private System.Windows.Forms.Label label24;

		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbNetworkDomain = new weltedex.share.control.CComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbIpAddress = new weltedex.share.control.CTextBox();
            this.tbControlPort = new weltedex.share.control.CTextBox();
            this.ckbEnableService = new weltedex.share.control.CCheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tbName = new weltedex.share.control.CTextBox();
            this.gbFtpInfo = new System.Windows.Forms.GroupBox();
            this.ckPassive = new weltedex.share.control.CCheckBox();
            this.tbFtpUserPassword = new weltedex.share.control.CTextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbFtpUserId = new weltedex.share.control.CTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tbFtpPort = new weltedex.share.control.CTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Media Server Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cbNetworkDomain);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbIpAddress);
            this.groupBox1.Controls.Add(this.tbControlPort);
            this.groupBox1.Location = new System.Drawing.Point(9, 56);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 108);
            this.groupBox1.TabIndex = 84;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Service Access Point";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(98, 12);
            this.label5.TabIndex = 73;
            this.label5.Text = "Network Domain";
            // 
            // cbNetworkDomain
            // 
            this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkDomain.Enabled = false;
            this.cbNetworkDomain.Location = new System.Drawing.Point(134, 73);
            this.cbNetworkDomain.Name = "cbNetworkDomain";
            this.cbNetworkDomain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbNetworkDomain.Size = new System.Drawing.Size(144, 20);
            this.cbNetworkDomain.TabIndex = 72;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "IP Address";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "Control Port";
            // 
            // tbIpAddress
            // 
            this.tbIpAddress.Enabled = false;
            this.tbIpAddress.Location = new System.Drawing.Point(135, 19);
            this.tbIpAddress.Name = "tbIpAddress";
            this.tbIpAddress.Size = new System.Drawing.Size(144, 21);
            this.tbIpAddress.TabIndex = 5;
            // 
            // tbControlPort
            // 
            this.tbControlPort.Enabled = false;
            this.tbControlPort.Location = new System.Drawing.Point(135, 47);
            this.tbControlPort.Name = "tbControlPort";
            this.tbControlPort.Size = new System.Drawing.Size(72, 21);
            this.tbControlPort.TabIndex = 6;
            this.tbControlPort.Text = "9991";
            // 
            // ckbEnableService
            // 
            this.ckbEnableService.AutoSize = true;
            this.ckbEnableService.Location = new System.Drawing.Point(26, 317);
            this.ckbEnableService.Name = "ckbEnableService";
            this.ckbEnableService.Size = new System.Drawing.Size(109, 16);
            this.ckbEnableService.TabIndex = 85;
            this.ckbEnableService.Text = "Enable Service";
            this.ckbEnableService.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(169, 343);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 87;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(89, 343);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 86;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tbName
            // 
            this.tbName.Enabled = false;
            this.tbName.Location = new System.Drawing.Point(146, 16);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(144, 21);
            this.tbName.TabIndex = 74;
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
            this.gbFtpInfo.Location = new System.Drawing.Point(9, 180);
            this.gbFtpInfo.Name = "gbFtpInfo";
            this.gbFtpInfo.Size = new System.Drawing.Size(304, 131);
            this.gbFtpInfo.TabIndex = 88;
            this.gbFtpInfo.TabStop = false;
            this.gbFtpInfo.Text = "FTP Information";
            // 
            // ckPassive
            // 
            this.ckPassive.Checked = true;
            this.ckPassive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckPassive.Location = new System.Drawing.Point(17, 98);
            this.ckPassive.Name = "ckPassive";
            this.ckPassive.Size = new System.Drawing.Size(127, 24);
            this.ckPassive.TabIndex = 7;
            this.ckPassive.Text = "Passive Mode";
            // 
            // tbFtpUserPassword
            // 
            this.tbFtpUserPassword.Location = new System.Drawing.Point(134, 71);
            this.tbFtpUserPassword.Name = "tbFtpUserPassword";
            this.tbFtpUserPassword.PasswordChar = '*';
            this.tbFtpUserPassword.Size = new System.Drawing.Size(150, 21);
            this.tbFtpUserPassword.TabIndex = 6;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(15, 79);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(100, 23);
            this.label27.TabIndex = 5;
            this.label27.Text = "User Password";
            // 
            // tbFtpUserId
            // 
            this.tbFtpUserId.Location = new System.Drawing.Point(134, 47);
            this.tbFtpUserId.Name = "tbFtpUserId";
            this.tbFtpUserId.Size = new System.Drawing.Size(150, 21);
            this.tbFtpUserId.TabIndex = 4;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(15, 55);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(100, 23);
            this.label26.TabIndex = 3;
            this.label26.Text = "User ID";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(216, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(81, 13);
            this.label25.TabIndex = 2;
            this.label25.Text = "(default: 21)";
            // 
            // tbFtpPort
            // 
            this.tbFtpPort.Location = new System.Drawing.Point(134, 20);
            this.tbFtpPort.Name = "tbFtpPort";
            this.tbFtpPort.Size = new System.Drawing.Size(79, 21);
            this.tbFtpPort.TabIndex = 1;
            this.tbFtpPort.Text = "21";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(15, 28);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(100, 23);
            this.label24.TabIndex = 0;
            this.label24.Text = "Port";
            // 
            // MediaServersPropFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(328, 384);
            this.Controls.Add(this.gbFtpInfo);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckbEnableService);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MediaServersPropFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Media Servers";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbFtpInfo.ResumeLayout(false);
            this.gbFtpInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion



        /// <summary>
        /// Its DS, cast to DServer, supplies both the LDAP connection and the host used to list
        /// network domains.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode = null;
        /// <summary>
        /// LDAP path of the single entry that this dialog reads, rewrites and reads again.
        /// </summary>
        private string m_sCurrentPath = "";
        private string m_sSessionIp = "";
        private FTPInfo m_oFTPInfo = null;
        private SSCPPSProvider m_oPSProvider = null;
        /// <summary>
        /// Row whose fifth sub-item (index 4) receives the status text, so it must have at least
        /// five sub-items when UpdateStatus runs.
        /// </summary>
        private weltedex.share.MnmItem m_oItem = null;
        /// <summary>
        /// Enable state as loaded; btnOk_Click compares it with the checkbox to decide whether to
        /// refresh the status. It stays false when apatProps has no is.enable key.
        /// </summary>
        private bool m_bOldEnableService = false;
        private string m_sCLI_Id = "";
        /// <summary>
        /// Stored inservice value, carried into the rebuilt apatProps unchanged; null when the key
        /// is absent, and then btnOk_Click writes no inservice pair.
        /// </summary>
        private string m_sInService = null;

		#region " CONSTRUCTOR "
        public MediaServersPropFrm(weltedex.share.MenuNode oServerNode, weltedex.share.MnmItem oItem, string sCurrentPath, string sSessionIp)
        {
            // Must run first, because the two load calls below write into the controls it creates.
            InitializeComponent();

            m_sCurrentPath = sCurrentPath;
            m_oServerNode = oServerNode;
            m_sSessionIp = sSessionIp;

            m_oItem = oItem;

            // The domain list has to be loaded before LoadDeviceInfo so that a stored
            // netdomain.name can be matched against the combo's items.
            LoadNetworkDomain();
            LoadDeviceInfo();
        }

        public void LoadNetworkDomain()
        {
            cbNetworkDomain.Items.Clear();

            // Items are added as returned; LoadDeviceInfo later casts each one to ListObject and
            // matches it by GetKey.
            ArrayList oDomains = DeviceFactory.GetNetworkDomainList(m_oServerNode.DS as DServer, (m_oServerNode.DS as DServer).Host);
            for (int i = 0; i < oDomains.Count; i++)
            {
                cbNetworkDomain.Items.Add(oDomains[i]);
            }

            // Preselects the first domain; with an empty list the selection and Text stay empty,
            // so btnOk_Click writes no netdomain.name.
            if (cbNetworkDomain.Items.Count > 0)
                cbNetworkDomain.SelectedIndex = 0;
        }

        public void LoadDeviceInfo()
        {
            CManager oLDAP = (m_oServerNode.DS as DServer).Ldap;

            // The returned table maps attribute names to CAttribute objects; each field below is
            // filled only when its key exists.
            Hashtable ht = oLDAP.getProperty(m_sCurrentPath);

            if (ht.ContainsKey("cn"))
                tbName.Text = (ht["cn"] as CAttribute).Value;
            if (ht.ContainsKey("apatSigPort"))
                tbControlPort.Text = (ht["apatSigPort"] as CAttribute).Value;
            if (ht.ContainsKey("apatIpAddress"))
                tbIpAddress.Text = (ht["apatIpAddress"] as CAttribute).Value;
            // Checked after the IPv4 address, so when both are stored the IPv6 address is the one
            // shown.
            if (ht.ContainsKey("apatIp6Address"))
                tbIpAddress.Text = (ht["apatIp6Address"] as CAttribute).Value;
            // Read without a ContainsKey guard, so the entry is expected to carry apatTag.
            m_sCLI_Id = (ht["apatTag"] as CAttribute).Value;

            // apatProps(apat.props) 파라미터 파싱함
            if (ht.ContainsKey("apatProps"))
            {
                string sProps = (ht["apatProps"] as CAttribute).Value;

                CAttributeToken oAttrToken = new CAttributeToken(sProps);

                if (oAttrToken.Name.ContainsKey("netdomain.name"))
                {
                    string sNetworkName = oAttrToken.Name["netdomain.name"].ToString();
                    int nCount = cbNetworkDomain.Items.Count;

                    // Linear search for the item whose key equals the stored domain name; with no
                    // match the selection stays on the first item.
                    for (int i = 0; i < nCount; i++)
                    {
                        weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbNetworkDomain.Items[i];
                        if (oItem.GetKey().CompareTo(sNetworkName) == 0)
                        {
                            cbNetworkDomain.SelectedIndex = i;
                            break;
                        }
                    }
                
                }

                if (oAttrToken.Name.ContainsKey("is.enable"))
                {
                    string sEnableService = oAttrToken.Name["is.enable"].ToString();

                    // Compared after ToUpper, so "true" and "True" both check the box; any other
                    // value, empty included, clears it.
                    if (sEnableService.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckbEnableService.Checked = true;
                    }
                    else
                    {
                        ckbEnableService.Checked = false;
                    }

                    // Taken only when is.enable is present, after the checkbox has been set from
                    // it.
                    m_bOldEnableService = ckbEnableService.Checked;
                }

                if (oAttrToken.Name.ContainsKey("inservice"))
                {
                    m_sInService = oAttrToken.Name["inservice"].ToString();
                }

                // Each FTP key overrides a designer default (port "21", passive checked); a
                // missing key keeps that default.
                if (oAttrToken.Name.ContainsKey("ftp.port"))
                {
                    tbFtpPort.Text = oAttrToken.Name["ftp.port"].ToString();
                }
                if (oAttrToken.Name.ContainsKey("ftp.id"))
                {
                    tbFtpUserId.Text = oAttrToken.Name["ftp.id"].ToString();
                }
                if (oAttrToken.Name.ContainsKey("ftp.pwd"))
                {
                    tbFtpUserPassword.Text = oAttrToken.Name["ftp.pwd"].ToString();
                }
                if (oAttrToken.Name.ContainsKey("ftp.passive"))
                {
                    string sValue = oAttrToken.Name["ftp.passive"].ToString();

                    if (sValue.ToUpper().CompareTo("TRUE") == 0)
                    {
                        ckPassive.Checked = true;
                    }
                    else
                    {
                        ckPassive.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checks port, user ID and password in that order, focuses the first empty field and warns
        /// about it only; the port is not checked to be numeric.
        /// </summary>
        private bool IsValidateInputField()
        {
            if (tbFtpPort.Text.Length == 0)
            {
                tbFtpPort.Focus();
                MessageBox.Show(this, "Please enter to FTP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if( tbFtpUserId.Text.Length == 0)
            {
                tbFtpUserId.Focus();
                MessageBox.Show(this, "Please enter to FTP user ID.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if( tbFtpUserPassword.Text.Length == 0)
            {
                tbFtpUserPassword.Focus();
                MessageBox.Show(this, "Please enter to FTP user password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }



        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsValidateInputField())
                    return;

                // When Common.isChangedControl reports no edit in the dialog, it closes without
                // writing anything.
                if (!Common.isChangedControl(this))
                {
                    Close();
                    return;
                }

                ContentType cTypeFlag = ContentType.ctModify;
                Hashtable htProps = new Hashtable();
               

                // LDAP Update
                int nEnableService = 0;
                // Always begins with the is.enable pair and no leading "&"; each later pair starts
                // with "&". Example: enabled, domain D1, port 21, id u, password p, passive gives
                // "is.enable=TRUE&netdomain.name=D1&ftp.port=21&ftp.id=u&ftp.pwd=p&ftp.passive=TRUE".
                StringBuilder sbProps = new StringBuilder();

                if (ckbEnableService.Checked == true)
                {
                    sbProps.Append("is.enable=").Append("TRUE");
                    nEnableService = 1;
                }
                else
                {
                    sbProps.Append("is.enable=").Append("FALSE");
                    nEnableService = 2;
                }

                // A domain shown as "N/A" or an empty one is left out of the string.
                if (cbNetworkDomain.Text.CompareTo("N/A") != 0 && cbNetworkDomain.Text.Length > 0)
                {
                    sbProps.Append("&netdomain.name=").Append(cbNetworkDomain.Text);
                }

                // Appends the loaded inservice value again so rewriting apatProps keeps it.
                if (m_sInService != null)
                {
                    sbProps.Append("&inservice=").Append(m_sInService);
                }

                // FTP Information
                if (tbFtpPort.Text.Length > 0)
                {
                    sbProps.Append("&ftp.port=").Append(tbFtpPort.Text);
                }
                if (tbFtpUserId.Text.Length > 0)
                {
                    sbProps.Append("&ftp.id=").Append(tbFtpUserId.Text);
                }
                if (tbFtpUserPassword.Text.Length > 0)
                {
                    sbProps.Append("&ftp.pwd=").Append(tbFtpUserPassword.Text);
                }
                if (ckPassive.Checked)
                {
                    sbProps.Append("&ftp.passive=").Append("TRUE");
                }
                else
                {
                    sbProps.Append("&ftp.passive=").Append("FALSE");
                }



               
                // The props string is stored when the enable box, the domain or any FTP field
                // changed.
                IDataModel[] oEnableService = { ckbEnableService, cbNetworkDomain, tbFtpPort, tbFtpUserId, tbFtpUserPassword, ckPassive };
                // sbProps always holds at least the is.enable pair, so the length test passes and
                // the decision rests on isUpdateAttribute.
                if (Common.isUpdateAttribute(cTypeFlag, oEnableService) && sbProps.Length > 0)
                {
                    htProps.Add("apatProps", new CAttribute("apatProps", sbProps.ToString()));
                }

                if (Common.isUpdateAttribute(cTypeFlag, tbIpAddress) && tbIpAddress.Text.Length > 0)
                {
                    // IsValidIPAddress returning 4 selects the IPv4 attribute and 6 the IPv6 one;
                    // any other result adds no address attribute.
                    if (Common.IsValidIPAddress(tbIpAddress.Text) == 4)
                    {
                        htProps.Add("apatIpAddress", new CAttribute("apatIpAddress", tbIpAddress.Text));
                    }
                    else if (Common.IsValidIPAddress(tbIpAddress.Text) == 6)
                    {
                        htProps.Add("apatIp6Address", new CAttribute("apatIp6Address", tbIpAddress.Text));
                    }
                }
                if (Common.isUpdateAttribute(cTypeFlag, tbControlPort) && tbControlPort.Text.Length > 0)
                {
                    htProps.Add("apatSigPort", new CAttribute("apatSigPort", tbControlPort.Text));
                }
                

                (m_oServerNode.DS as DServer).Ldap.setPropertyMultiValue(m_sCurrentPath, htProps);

                // apat.props의 InService 정보가 변경되므로, MnmTree 아이템의 Status 변경해줌
                if (m_bOldEnableService != ckbEnableService.Checked)
                {
                    // Waits 500 ms before UpdateStatus reads the entry back from LDAP.
                    System.Threading.Thread.Sleep(500);
                    UpdateStatus();
                }

                Close();
            }
            catch (Exception ex)
            {
                // Any failure, including one rethrown by UpdateStatus, is only logged; Close is
                // skipped, so the dialog stays open.
                Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Reads apatProps back and maps inservice and is.enable to the row's status text; when
        /// inservice is missing it also writes apatProps again.
        /// </summary>
        private void UpdateStatus()
        {
            try
            {
                string sStatus = "";
                Hashtable htProperty = (m_oServerNode.DS as DServer).Ldap.getProperty(m_sCurrentPath);

                if (htProperty.ContainsKey("apatProps"))
                {
                    string sProps = (htProperty["apatProps"] as CAttribute).Value;
                    CAttributeToken oToken = new CAttributeToken(sProps);
                    string sInService = "";
                    string sEnableService = "";

                    if (oToken.Name.ContainsKey("inservice"))
                    {
                        sInService = oToken.Name["inservice"].ToString();
                    }
                    if (oToken.Name.ContainsKey("is.enable"))
                    {
                        sEnableService = oToken.Name["is.enable"].ToString();
                    }

                    // Both values are compared after ToUpper. Missing inservice, or inservice
                    // FALSE with is.enable TRUE, gives "Out of Service"; both TRUE gives "In
                    // Service"; is.enable FALSE gives "Disable". Other pairs, such as inservice
                    // TRUE with no is.enable, leave the text empty.
                    if (sInService.CompareTo("") == 0 ||
                        (sInService.ToUpper().CompareTo("FALSE") == 0 && sEnableService.ToUpper().CompareTo("TRUE") == 0))
                    {
                        sStatus = "Out of Service";
                    }
                    else if( sInService.ToUpper().CompareTo("TRUE") == 0 && sEnableService.ToUpper().CompareTo("TRUE") == 0 )
                    {
                        sStatus = "In Service";
                    }
                    else if (sEnableService.ToUpper().CompareTo("FALSE") == 0)
                    {
                        sStatus = "Disable";
                    }



                    // Column 4 of the tree item's row shows the status.
                    m_oItem.SubItems[4].Text = sStatus;

                    Hashtable htProps = new Hashtable();
                    // Starts from the stored props string, so every key already stored is kept
                    // when it is written back.
                    StringBuilder sbProps = new StringBuilder(sProps);
                    // When the entry has no inservice yet, apatProps is written again with the
                    // stored keys kept and netdomain.name added when it is missing.
                    if (sInService == "")
                    {
                        if (!oToken.Name.ContainsKey("netdomain.name") && cbNetworkDomain.Text.CompareTo("N/A") != 0 && cbNetworkDomain.Text.Length > 0)
                        {
                            sbProps.Append("&netdomain.name=").Append(cbNetworkDomain.Text);
                        }
                       
                        // The stored props string can be empty, so it is written only when
                        // something is in the builder.
                        if (sbProps.Length > 0)
                        {
                            htProps.Add("apatProps", new CAttribute("apatProps", sbProps.ToString()));
                        }
                    }

                    (m_oServerNode.DS as DServer).Ldap.setPropertyMultiValue(m_sCurrentPath, htProps);
                }
            }
            catch (Exception ex)
            {
                // The exception goes up to btnOk_Click, whose handler logs it.
                throw ex;
            }
        }

        #endregion


	}
}
