/*
 * Shows a dialog that adds or edits a broadcasting-server device entry in the LDAP directory
 * reached through the server node's DServer. The add constructor fills the model, device-pool and
 * network-domain combos. The path constructor chains to it, switches to modify mode and loads the
 * entry's attributes into the controls. On Ok, IsValidate runs first, then each control that
 * Common.isUpdateAttribute accepts adds an attribute to a table. The table either creates a new
 * entry and appends a row to the owning frame's list view, or updates the existing entry and
 * refreshes the selected row. The device-pool selection controls whether the Edit link is enabled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.system.prop;

namespace weltedex.ui.device.prop
{
    public class BroadcastingServerPropertiesFrm : System.Windows.Forms.Form
    {
        private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private weltedex.share.control.CTextBox tbIpAddress;
		private weltedex.share.control.CTextBox tbControlPort;
        private weltedex.share.control.CComboBox cbModelName;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Starts as ctAdd and only the path constructor switches it to ctModify. btnOk_Click reads
        /// it to choose between creating an entry and updating one, and isUpdateAttribute and the
        /// description-delete rule also depend on it.
        /// </summary>
        private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;

        /// <summary>
        /// Owning list window; may be null. When null, new entries go under Common.PATH_DEVICES and
        /// no list-view row is added or refreshed.
        /// </summary>
        private DeviceIntegratedListFrm m_oFrame;
        /// <summary>
        /// Its DS is cast to DServer wherever the code needs the Ldap connection or the server
        /// Host.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;
        /// <summary>
        /// DN of the entry being edited; stays empty in add mode, where it is never read.
        /// </summary>
        private string m_sCurrentPath = "";
        /// <summary>
        /// Name loaded in modify mode. IsValidate skips the duplicate-name lookup while the name
        /// equals it. In add mode it stays empty, so every entered name is looked up.
        /// </summary>
        private string m_sOldName = "";
        
        /// <summary>
        /// 필수적인 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The fields must be set before the combo loads below, because those loads read
        /// m_oServerNode. InitializeComponent must run first so the combos exist. The 10 passed for
        /// the model list is the same value btnOk_Click writes as apatModelT and uses as the list
        /// item Type. changedAllCombo runs last so the Edit link matches whatever pool the load
        /// left selected.
        /// </summary>
        public BroadcastingServerPropertiesFrm(DeviceIntegratedListFrm oFrame, weltedex.share.MenuNode oServerNode)
        {
            m_oFrame = oFrame;
            m_oServerNode = oServerNode;            

            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            weltedex.comm.DeviceFactory.loadDeviceModelCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, ref cbModelName, 10);
            weltedex.comm.DeviceFactory.loadDevicePoolCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, ref cbDevicePool);
            LoadNetworkDomain();
            changedAllCombo();
            this.Text = "Add a New Broadcasting Server";
        }

        /// <summary>
        /// The chained constructor runs first, so all combos are already filled when the loop below
        /// looks for matching items. Attributes missing from the entry leave the control at its
        /// default; for example, the control port keeps the designer's "9991".
        /// </summary>
        public BroadcastingServerPropertiesFrm(DeviceIntegratedListFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
        {
            try
            {
                m_oContentType = weltedex.comm.ContentType.ctModify;
                m_sCurrentPath = sPath;
                this.Text = "Broadcasting Server Properties";

                // The returned table maps attribute names to CAttribute objects; each block below
                // reads only the keys that are present.
                Hashtable htProperty = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);                
                if (htProperty.ContainsKey("cn"))
                {
                    tbName.Text = ((weltedex.ldap.CAttribute)htProperty["cn"]).Value;
                    m_sOldName = tbName.Text;
                }
                if (htProperty.ContainsKey("description"))
                {
                    tbDescription.Text = ((weltedex.ldap.CAttribute)htProperty["description"]).Value;
                }
                if (htProperty.ContainsKey("apatModel"))
                {
                    string sModel = ((weltedex.ldap.CAttribute)htProperty["apatModel"]).Value;
                    // The stored model is a DN, matched against each item's entry DN. If nothing
                    // matches, the selection left by the combo load stays in place.
                    for (int i = 0; i < cbModelName.Items.Count; i++)
                    {
                        weltedex.share.ListObject lo = (weltedex.share.ListObject)cbModelName.Items[i];
                        if (lo.Entry.getDn().CompareTo(sModel) == 0)
                        {
                            cbModelName.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (htProperty.ContainsKey("apatIpAddress"))
                {
                    tbIpAddress.Text = ((weltedex.ldap.CAttribute)htProperty["apatIpAddress"]).Value;
                }
                if (htProperty.ContainsKey("apatDevicePoolId"))
                {
                    // int.Parse throws on a non-numeric value. The exception leaves the
                    // constructor through the catch below, so the dialog is not created.
                    int nDevicePool = int.Parse(((weltedex.ldap.CAttribute)htProperty["apatDevicePoolId"]).Value);
                    for (int i = 0; i < cbDevicePool.Items.Count; i++)
                    {
                        weltedex.share.ListObject lo = (weltedex.share.ListObject)cbDevicePool.Items[i];
                        if (lo.GetId() == nDevicePool)
                        {
                            cbDevicePool.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (htProperty.ContainsKey("apatSigPort"))
                {
                    tbControlPort.Text = ((weltedex.ldap.CAttribute)htProperty["apatSigPort"]).Value;
                }
                if (htProperty.ContainsKey("apatProps"))
                {
                    string sApatProps = ((weltedex.ldap.CAttribute)htProperty["apatProps"]).Value;
                    // apatProps holds several settings in one value; btnOk_Click writes it as
                    // "is.recording=...&netdomain.name=...". CAttributeToken splits it into the
                    // Name lookup used here.
                    weltedex.comm.CAttributeToken oAttributeToken = new weltedex.comm.CAttributeToken(sApatProps);
                    if (oAttributeToken.Name.ContainsKey("netdomain.name"))
                    {
                        string sNetworkDomain = oAttributeToken.Name["netdomain.name"].ToString();
                        for (int i = 0; i < cbNetworkDomain.Items.Count; i++)
                        {
                            weltedex.share.ListObject lo = (weltedex.share.ListObject)cbNetworkDomain.Items[i];
                            if (lo.GetKey().CompareTo(sNetworkDomain) == 0)
                            {
                                cbNetworkDomain.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    if (oAttributeToken.Name.ContainsKey("is.recording"))
                    {
                        // The box is cleared first, so any stored value other than "true" in any
                        // letter case leaves it unchecked. For example, "True" checks it and "yes"
                        // does not.
                        ckRecording.Checked = false;
                        string sIsRecording = oAttributeToken.Name["is.recording"].ToString();
                        if (sIsRecording.ToUpper().CompareTo("TRUE") == 0)
                        {
                            ckRecording.Checked = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // Selecting a pool index above only raises SelectedIndexChanged when the index
            // actually changes, so this call sets the link state in every case.
            changedAllCombo();
        }

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자인력 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbIpAddress = new weltedex.share.control.CTextBox();
            this.tbControlPort = new weltedex.share.control.CTextBox();
            this.cbModelName = new weltedex.share.control.CComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbNetworkDomain = new weltedex.share.control.CComboBox();
            this.cbDevicePool = new weltedex.share.control.CComboBox();
            this.lbDevicePool = new System.Windows.Forms.Label();
            this.tbName = new weltedex.share.control.CTextBox();
            this.ckRecording = new weltedex.share.control.CCheckBox();
            label2 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            llDevicePool = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(24, 53);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(68, 12);
            label2.TabIndex = 5;
            label2.Text = "Description";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(128, 48);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(200, 21);
            this.tbDescription.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "Name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "Model Name";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "IP Address";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 56);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "Control Port";
            // 
            // tbIpAddress
            // 
            this.tbIpAddress.Location = new System.Drawing.Point(128, 24);
            this.tbIpAddress.Name = "tbIpAddress";
            this.tbIpAddress.Size = new System.Drawing.Size(144, 21);
            this.tbIpAddress.TabIndex = 5;
            // 
            // tbControlPort
            // 
            this.tbControlPort.Location = new System.Drawing.Point(128, 48);
            this.tbControlPort.Name = "tbControlPort";
            this.tbControlPort.Size = new System.Drawing.Size(72, 21);
            this.tbControlPort.TabIndex = 6;
            this.tbControlPort.Text = "9991";
            // 
            // cbModelName
            // 
            this.cbModelName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModelName.Location = new System.Drawing.Point(128, 80);
            this.cbModelName.Name = "cbModelName";
            this.cbModelName.Size = new System.Drawing.Size(200, 20);
            this.cbModelName.TabIndex = 2;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(96, 307);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 18;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(176, 307);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(label5);
            this.groupBox1.Controls.Add(this.cbNetworkDomain);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbIpAddress);
            this.groupBox1.Controls.Add(this.tbControlPort);
            this.groupBox1.Location = new System.Drawing.Point(24, 146);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 112);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Service Access Point";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(16, 80);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(98, 12);
            label5.TabIndex = 71;
            label5.Text = "Network Domain";
            // 
            // cbNetworkDomain
            // 
            this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkDomain.Location = new System.Drawing.Point(128, 72);
            this.cbNetworkDomain.Name = "cbNetworkDomain";
            this.cbNetworkDomain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbNetworkDomain.Size = new System.Drawing.Size(144, 20);
            this.cbNetworkDomain.TabIndex = 70;
            // 
            // llDevicePool
            // 
            llDevicePool.AutoSize = true;
            llDevicePool.Location = new System.Drawing.Point(305, 112);
            llDevicePool.Name = "llDevicePool";
            llDevicePool.Size = new System.Drawing.Size(26, 12);
            llDevicePool.TabIndex = 72;
            llDevicePool.TabStop = true;
            llDevicePool.Text = "Edit";
            llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDevicePool_LinkClicked);
            // 
            // cbDevicePool
            // 
            this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevicePool.Location = new System.Drawing.Point(128, 104);
            this.cbDevicePool.Name = "cbDevicePool";
            this.cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDevicePool.Size = new System.Drawing.Size(168, 20);
            this.cbDevicePool.TabIndex = 3;
            this.cbDevicePool.SelectedIndexChanged += new System.EventHandler(this.cbDevicePool_SelectedIndexChanged);
            // 
            // lbDevicePool
            // 
            this.lbDevicePool.AutoSize = true;
            this.lbDevicePool.Location = new System.Drawing.Point(24, 112);
            this.lbDevicePool.Name = "lbDevicePool";
            this.lbDevicePool.Size = new System.Drawing.Size(72, 12);
            this.lbDevicePool.TabIndex = 69;
            this.lbDevicePool.Text = "Device Pool";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(128, 24);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(200, 21);
            this.tbName.TabIndex = 0;
            // 
            // ckRecording
            // 
            this.ckRecording.AutoSize = true;
            this.ckRecording.Location = new System.Drawing.Point(26, 268);
            this.ckRecording.Name = "ckRecording";
            this.ckRecording.Size = new System.Drawing.Size(124, 16);
            this.ckRecording.TabIndex = 74;
            this.ckRecording.Text = "Enable Recording";
            this.ckRecording.UseVisualStyleBackColor = true;
            // 
            // BroadcastingServerPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(354, 344);
            this.Controls.Add(this.ckRecording);
            this.Controls.Add(llDevicePool);
            this.Controls.Add(this.lbDevicePool);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.tbName);
            this.Controls.Add(label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbDevicePool);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cbModelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BroadcastingServerPropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Broadcasting Server Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.Windows.Forms.Label label2;
        private weltedex.share.control.CTextBox tbName;
        /// <summary>
        /// Enabled only while the selected pool has an id other than -1 and 0; see
        /// cbDevicePool_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.LinkLabel llDevicePool;
        private System.Windows.Forms.Label label5;
        private weltedex.share.control.CComboBox cbDevicePool;
        private System.Windows.Forms.Label lbDevicePool;
        private weltedex.share.control.CComboBox cbNetworkDomain;
        private weltedex.share.control.CCheckBox ckRecording;

        /// <summary>
        /// Rebuilds the domain list for the server's Host and selects the first item, so Text is
        /// non-empty whenever any domain exists. With an empty list, Text stays empty and the save
        /// leaves out netdomain.name.
        /// </summary>
        public void LoadNetworkDomain()
        {
            cbNetworkDomain.Items.Clear();
            ArrayList oNetworkDomain = weltedex.comm.DeviceFactory.GetNetworkDomainList((weltedex.comm.DServer)m_oServerNode.DS, ((weltedex.comm.DServer)m_oServerNode.DS).Host);

            for (int i = 0; i < oNetworkDomain.Count; i++)
            {
                this.cbNetworkDomain.Items.Add(oNetworkDomain[i]);
            }

            if (cbNetworkDomain.Items.Count > 0)
            {
                cbNetworkDomain.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure: each failure shows a warning,
        /// focuses the offending control and returns false. The IP address format itself is checked
        /// later in btnOk_Click, and only when that control is due for update.
        /// </summary>
        private bool IsValidate()
        {
            if (tbName.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter to server name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }
            else if (cbModelName.SelectedIndex < 0)
            {
                MessageBox.Show(this, "Please select to the model name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbModelName.Focus();
                return false;
            }
            else if (tbControlPort.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter to the control port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbControlPort.Focus();
                return false;
            }
            else if (m_sOldName.CompareTo(tbName.Text) != 0
                && weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_DEVICES, "cn", tbName.Text))
            {
                MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }
            else if (weltedex.comm.Common.IsSpecificChar(tbName.Text))
            {
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a server name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }
            else if(weltedex.comm.Common.expandIpv6Addr(((weltedex.comm.DServer)m_oServerNode.DS).Host).CompareTo(weltedex.comm.Common.expandIpv6Addr(tbIpAddress.Text)) == 0)
            {
                MessageBox.Show(this, "Already exist Call Manager IP address '" + tbIpAddress.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbIpAddress.Focus();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Runs the save only when IsValidate passes. If Common.isChangedControl reports no edits,
        /// the dialog closes without writing anything.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (IsValidate())
            {
                try
                {
                    // 변경된 부분이 없으면 나간다.
                    if(!weltedex.comm.Common.isChangedControl(this))
                    {
                        Close();
                        return;
                    }

                    // Collects the attributes to write, keyed by attribute name. A control
                    // contributes only when isUpdateAttribute accepts it for the current mode.
                    Hashtable htAttr = new Hashtable();
                    
                    // Name
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbName))
                    {
                        htAttr.Add("cn", new weltedex.ldap.CAttribute("cn", tbName.Text, true));
                    }
                    // Description
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
                    {
                        // An empty description is left out when adding. When modifying, it becomes
                        // a delete so any stored description is removed.
                        if (tbDescription.Text.Length > 0)
                        {
                            htAttr.Add("description", new weltedex.ldap.CAttribute("description", tbDescription.Text, false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            htAttr.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }

                    // Model Name
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbModelName))
                    {
                        weltedex.share.ListObject oListObject = (weltedex.share.ListObject)cbModelName.SelectedItem;
                        if (oListObject != null)
                        {
                            htAttr.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", oListObject.Entry.getDn(), true));
                            // Written together with apatModel, using the same constant that
                            // selects the model list in the constructor.
                            htAttr.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", 10.ToString(), true));
                        }
                    }

                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbIpAddress))
                    {
                        int nTrueIpType = weltedex.comm.Common.IsValidIPAddress(tbIpAddress.Text);                                                   
                        // IsValidIPAddress returns 4 or 6 for a valid address. IPv6 is stored in
                        // expanded form so it compares equal to other expanded values. Any other
                        // result stops the save with a warning, unless the text is empty, which
                        // leaves apatIpAddress out of the write entirely.
                        if (nTrueIpType == 4)
                        {
                            htAttr.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", tbIpAddress.Text, false));
                        }
                        else if (nTrueIpType == 6)
                        {   
                            htAttr.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", weltedex.comm.Common.expandIpv6Addr(tbIpAddress.Text), false));
                        }
                        else if (tbIpAddress.Text.Length > 0)
                        {
                            MessageBox.Show(this, "Invalid IP address '" + tbIpAddress.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            tbIpAddress.Focus();
                            return;
                        }
                    }

                    // Device Pool
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbDevicePool))
                    {
                        // A null selection, as with an empty pool list, writes no pool id.
                        weltedex.share.ListObject oListObject = (weltedex.share.ListObject)cbDevicePool.SelectedItem;
                        if (oListObject != null)
                        {
                            htAttr.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", oListObject.GetId().ToString(), false));
                        }
                    }

                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbControlPort))
                    {
                        htAttr.Add("apatSigPort", new weltedex.ldap.CAttribute("apatSigPort", tbControlPort.Text, false));
                    }

                    // apatProps
                    System.Text.StringBuilder sbApatProps = new System.Text.StringBuilder();
                    if (ckRecording.Checked)
                    {
                        sbApatProps.Append("is.recording=TRUE");
                    }
                    else
                    {
                        sbApatProps.Append("is.recording=FALSE");
                    }

                    // "N/A" and an empty text both mean no domain, so the netdomain.name part is
                    // left out.
                    if (cbNetworkDomain.Text.CompareTo("N/A") != 0 && cbNetworkDomain.Text.Length > 0)
                    {
                        sbApatProps.Append("&netdomain.name=").Append(cbNetworkDomain.Text);
                    }

                    if (sbApatProps.Length > 0)
                    {
                        htAttr.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", sbApatProps.ToString(), false));
                    }

                    // New entries go under the frame's current DN, or PATH_DEVICES without a
                    // frame. The next apatTag is the counter's MaxId plus one, so MaxId 41 gives
                    // "42". That value names the new entry and is also stored as its apatTag
                    // attribute. UpdateCountInfo runs only after createCommonEntry returns.
                    if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        string sCurrentNodePath = weltedex.comm.Common.PATH_DEVICES;
                        if(m_oFrame != null)
                        {
                            sCurrentNodePath = m_oFrame.CurrentDn;
                        }
                        weltedex.ui.search.OrganizationEntryCounter oEntryCounter = new weltedex.ui.search.OrganizationEntryCounter(m_oServerNode, weltedex.ui.search.Function.fTerminal, weltedex.ui.search.OperationMode.omAdd, sCurrentNodePath, false, false);
                        string sIndex = (oEntryCounter.MaxId + 1).ToString();

                        htAttr.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sIndex, true));
                        weltedex.ldap.CLdapEntry oEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(sCurrentNodePath, "apatTag", sIndex, "apocDevice", htAttr);

                        oEntryCounter.UpdateCountInfo();

                        // Insert to Device List
                        if (m_oFrame != null)
                        {
                            // Column order is name, model, state text, IP, pool, description; the
                            // state text comes from GetTerminalStateString for 100. Type 10
                            // matches the model list constant.
                            string[] sDisplayText = new string[6];
                            sDisplayText[0] = tbName.Text;
                            sDisplayText[1] = cbModelName.Text;
                            sDisplayText[2] = weltedex.comm.Common.GetTerminalStateString(100);
                            sDisplayText[3] = tbIpAddress.Text;
                            sDisplayText[4] = cbDevicePool.Text;
                            sDisplayText[5] = tbDescription.Text;

                            weltedex.share.MnmItem oMnmItem = new weltedex.share.MnmItem(sDisplayText, oEntry);
                            oMnmItem.Type = 10;
                            oMnmItem.ImageIndex = 2;
                            m_oFrame.getListView(1).Items.Add(oMnmItem);

                        }
                    }
                    else
                    {
                        ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, htAttr);

                        // Update the Device List
                        if (m_oFrame != null)
                        {
                            // Refreshes the row currently selected in list view 1, which is taken
                            // to be the row being edited.
                            weltedex.share.MnmItem oMnmItem = (weltedex.share.MnmItem)m_oFrame.getListView(1).SelectedItems[0];
                            if (oMnmItem != null)
                            {
                                oMnmItem.SubItems[0].Text = tbName.Text;
                                oMnmItem.SubItems[3].Text = tbIpAddress.Text;
                                oMnmItem.SubItems[4].Text = cbDevicePool.Text;
                                oMnmItem.SubItems[5].Text = tbDescription.Text;
                            }
                        }
                    }
                    // Reached only after a successful write; on an exception the dialog stays open
                    // with the user's input.
                    Close();
                }
                catch (Exception ex)
                {
                    // Logs the full exception, shows its message, then passes the node and message
                    // to TimeoutRestart.
                    weltedex.debug.DebugView.Debug.println(ex.ToString());
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                    
                }
            }
        }

        /// <summary>
        /// Opens the selected pool's properties as a modal dialog, passing a null DevicePoolFrm and
        /// the pool's DN. Items with id -1 or 0 are ignored, the same test that enables the link.
        /// </summary>
        private void llDevicePool_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            weltedex.share.ListObject selectedItem = (weltedex.share.ListObject)cbDevicePool.SelectedItem;

            if (selectedItem != null && selectedItem.GetId() != -1 && selectedItem.GetId() != 0)
            {
                DevicePoolPropertiesFrm frm = new DevicePoolPropertiesFrm((weltedex.ui.system.DevicePoolFrm)null, m_oServerNode, selectedItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Keeps the Edit link usable only for a real pool selection; null or id -1 or 0 disables
        /// it.
        /// </summary>
        private void cbDevicePool_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            weltedex.share.ListObject selectedItem = (weltedex.share.ListObject)cbDevicePool.SelectedItem;

            if (selectedItem != null && selectedItem.GetId() != -1 && selectedItem.GetId() != 0)
            {
                llDevicePool.Enabled = true;
            }
            else
            {
                llDevicePool.Enabled = false;
            }
        }

        /// <summary>
        /// Calls the handler directly with null arguments; the handler reads only cbDevicePool, so
        /// the arguments are not needed.
        /// </summary>
        private void changedAllCombo()
        {
            cbDevicePool_SelectedIndexChanged(null, null);
        }
    }
}
