/*
 * Lets a user add or edit a presence server entry in the LDAP directory reached through the server
 * node's DServer. Construction fills the model, device pool and network domain combos from the
 * directory. The edit constructor then reads the entry at the given path and selects the matching
 * items and fills the text boxes, including the fields packed into the apatProps key=value string.
 * On Ok, IsValidate checks the input, then btnOk_Click builds a Hashtable of CAttribute values. A
 * new entry is created with the next tag from OrganizationEntryCounter and a row is appended to
 * the owning list view; for an existing entry, blanked attributes are removed, the rest are
 * written and the selected row is updated.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.search;
using weltedex.ui.system;
using weltedex.ui.system.prop;

namespace weltedex.ui.device.prop
{
    /// <summary>
    /// m_nContentType decides in btnOk_Click whether Ok creates a new entry or updates the one at
    /// m_sCurrentPath, and only the two constructors set it.
    /// </summary>
    public class PresenceServerPropertiesFrm : Form
    {
        #region > Field(s) <

        /// <summary>
        /// btnOk_Click compares only against CT_ADD, so any value other than CT_ADD is handled as
        /// an update of an existing entry.
        /// </summary>
        public const int CT_ADD = 0;
        public const int CT_MODIFY = 1;


        // 일반정보 체크
        private System.Windows.Forms.LinkLabel llDevicePool;
        private System.Windows.Forms.Label lbDevicePool;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CTextBox tbDescription;
        private weltedex.share.control.CTextBox tbName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds ListObject items whose id is the pool's apatTag parsed as an int; that id is what
        /// gets saved as apatDevicePoolId.
        /// </summary>
        private weltedex.share.control.CComboBox cbDevicePool;

        // Service Access Point 
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Filled from DeviceFactory.GetNetworkDomainList; the edit constructor reads its items as
        /// ListObject and matches them by GetKey.
        /// </summary>
        private weltedex.share.control.CComboBox cbNetworkDomain;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private weltedex.share.control.CTextBox tbIpAddress;
        /// <summary>
        /// Disabled in the designer with a default of 5080, so unless an edit load overwrites it,
        /// 5080 is what gets saved as apatSigPort.
        /// </summary>
        private weltedex.share.control.CTextBox tbControlPort;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// Holds ListObject items of type 11 whose Entry keeps the model's LDAP entry, so the model
        /// DN can be read back on save and matched on load.
        /// </summary>
        private weltedex.share.control.CComboBox cbModelName;
        private System.Windows.Forms.Label label8;
        private weltedex.share.control.CTextBox tbIpv6Address;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private weltedex.share.control.CTextBox tbHttpUserName;
        private weltedex.share.control.CTextBox tbHttpPort;
        private weltedex.share.control.CTextBox tbHttpPassword;
        /// <summary>
        /// Its state controls whether the HTTP user name and password boxes are enabled, and
        /// whether IsValidate requires a user name.
        /// </summary>
        private weltedex.share.control.CCheckBox ckHttpAuth;

        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// May be null; Ok then still writes to the directory but adds or updates no list view row.
        /// </summary>
        private ServerListFrm m_oFrame = null;
        /// <summary>
        /// Its DS is cast to DServer for every directory call in this form, so a node carrying any
        /// other type makes those casts throw.
        /// </summary>
        private MenuNode m_oServerNode = null;

        /// <summary>
        /// Set to CT_ADD by the first constructor and switched to CT_MODIFY by the path-taking
        /// constructor.
        /// </summary>
        private int m_nContentType;
        /// <summary>
        /// Directory path of the entry being edited; it stays empty in add mode and is used only on
        /// the update branch.
        /// </summary>
        private string m_sCurrentPath = "";
        /// <summary>
        /// In add mode this stays "", and an empty name fails validation first, so the
        /// duplicate-name check always runs for new entries.
        /// </summary>
        private string m_sOldName = "";

        #endregion


        #region > Constructor / Destructor <

        /// <summary>
        /// InitializeComponent must run before the loaders, because they fill combos that it
        /// creates.
        /// </summary>
        public PresenceServerPropertiesFrm(ServerListFrm oFrame, MenuNode oServerNode)
        {
            m_oFrame = oFrame;
            this.m_oServerNode = oServerNode;
            // CT_ADD is the default. The path-taking constructor switches this to CT_MODIFY after
            // this constructor has run.
            this.m_nContentType = PresenceServerPropertiesFrm.CT_ADD;

            InitializeComponent();

            // The loaders query the directory, so a failed search throws out of the constructor
            // and no dialog is created.
            LoadDeviceModel();
            LoadDevicePool();
            LoadNetworkDomain();
            // This sets the Edit link state for the initial pool selection, since setting
            // SelectedIndex during loading may run before the link reflects it.
            changedAllCombo();

            // In edit mode this title is replaced once the path-taking constructor body runs.
            this.Text = "Add a New Presence Server";
        }

        /// <summary>
        /// The edit constructor chains to the add constructor, so the combos are already filled
        /// when the stored values are matched against their items. An attribute value that matches
        /// no item leaves the default selection in place.
        /// </summary>
        public PresenceServerPropertiesFrm(ServerListFrm oFrame, MenuNode oServerNode, string sPath)
            : this(oFrame, oServerNode)
        {
            try
            {
                this.m_nContentType = PresenceServerPropertiesFrm.CT_MODIFY;
                this.m_sCurrentPath = sPath;

                this.Text = "Presence Server Properties";

                // Attributes the entry lacks are simply skipped below, so those controls keep
                // their designer defaults (control port 5080, HTTP port 80, authentication
                // checked).
                Hashtable prop = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);

                if (prop.ContainsKey("cn"))
                {
                    this.tbName.Text = ((CAttribute)prop["cn"]).Value;
                    // Keeping the loaded name lets IsValidate skip the duplicate check when the
                    // name is unchanged, so the entry is not flagged against itself.
                    m_sOldName = tbName.Text;
                }
                if (prop.ContainsKey("description"))
                {
                    this.tbDescription.Text = ((CAttribute)prop["description"]).Value;
                }
                if (prop.ContainsKey("apatModel"))
                {
                    string sModelDn = ((CAttribute)prop["apatModel"]).Value;

                    // The stored DN is matched with string.CompareTo, which is culture-aware and
                    // case-sensitive, so a DN differing only in letter case matches no item and
                    // the first model stays selected.
                    for (int i = 0; i < cbModelName.Items.Count; ++i)
                    {
                        ListObject oItem = cbModelName.Items[i] as ListObject;

                        if (oItem.Entry.getDn().CompareTo(sModelDn) == 0)
                        {
                            this.cbModelName.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (prop.ContainsKey("apatIpAddress"))
                {
                    this.tbIpAddress.Text = ((CAttribute)prop["apatIpAddress"]).Value;
                }
                if (prop.ContainsKey("apatDevicePoolId"))
                {
                    // int.Parse throws when the stored pool id is not numeric. The exception
                    // propagates out of the constructor, so the dialog is not created.
                    int nId = int.Parse(((CAttribute)prop["apatDevicePoolId"]).Value);

                    // Pool ids come from apatTag in LoadDevicePool, so a stored id such as 3
                    // selects the pool whose tag is "3".
                    for (int i = 0; i < cbDevicePool.Items.Count; ++i)
                    {
                        ListObject oItem = cbDevicePool.Items[i] as ListObject;

                        if (oItem.GetId() == nId)
                        {
                            this.cbDevicePool.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (prop.ContainsKey("apatSigPort"))
                {
                    this.tbControlPort.Text = ((CAttribute)prop["apatSigPort"]).Value;
                }
                // The props string is read back with CAttributeToken using the same keys that
                // btnOk_Click writes, so a key renamed on one side must be renamed on the other.
                if (prop.ContainsKey("apatProps"))
                {
                    string sProps = ((CAttribute)prop["apatProps"]).Value;
                    CAttributeToken attrToken = new CAttributeToken(sProps);

                    if (attrToken.Name.ContainsKey("netdomain.name"))
                    {
                        string sNetDomain = attrToken.Name["netdomain.name"].ToString();

                        for (int i = 0; i < cbNetworkDomain.Items.Count; ++i)
                        {
                            ListObject oItem = cbNetworkDomain.Items[i] as ListObject;

                            // The combo is disabled, so this match only changes which domain is
                            // shown and later written back as netdomain.name.
                            if (oItem.GetKey().CompareTo(sNetDomain) == 0)
                            {
                                this.cbNetworkDomain.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    if (attrToken.Name.ContainsKey("user.input.ip"))
                    {
                        // The IPv6 box is filled from the text saved in the props string, not from
                        // apatIp6Address, which btnOk_Click stores in expanded form.
                        this.tbIpv6Address.Text = attrToken.Name["user.input.ip"].ToString();
                    }
                    if (attrToken.Name.ContainsKey("http.port"))
                    {
                        this.tbHttpPort.Text = attrToken.Name["http.port"].ToString();
                    }
                    if (attrToken.Name.ContainsKey("http.id"))
                    {
                        this.tbHttpUserName.Text = attrToken.Name["http.id"].ToString();
                    }
                    if (attrToken.Name.ContainsKey("http.pwd"))
                    {
                        this.tbHttpPassword.Text = attrToken.Name["http.pwd"].ToString();
                    }
                    if (attrToken.Name.ContainsKey("http.auth"))
                    {
                        string sHttpAuth = attrToken.Name["http.auth"].ToString();

                        // ToUpper makes the comparison case-insensitive, so "true", "True" and
                        // "TRUE" all check the box.
                        if (sHttpAuth.ToUpper().CompareTo("TRUE") == 0)
                        {
                            this.ckHttpAuth.Checked = true;
                        }
                        else
                        {
                            this.ckHttpAuth.Checked = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing sends any load failure to the code that created the form, so no
                // half-filled dialog is returned.
                throw ex;            	
            }

            // This is rerun after the stored pool is selected so that the Edit link reflects the
            // loaded pool rather than the default.
            changedAllCombo();
        }

        #endregion


        #region > Disposing <

        /// <summary>
        /// components is disposed only on an explicit Dispose call, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this sets the defaults that add mode saves unchanged: control port 5080
        /// (disabled), HTTP port 80, authentication checked and the network domain combo disabled.
        /// AcceptButton makes Enter run btnOk_Click. ckHttpAuth.Checked is set before its
        /// CheckedChanged handler is attached, so the HTTP user name and password boxes start
        /// enabled because that is their designer default, not because the handler ran.
        /// </summary>
        private void InitializeComponent()
        {
            this.llDevicePool = new System.Windows.Forms.LinkLabel();
            this.lbDevicePool = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.tbName = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbDevicePool = new weltedex.share.control.CComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbNetworkDomain = new weltedex.share.control.CComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbIpv6Address = new weltedex.share.control.CTextBox();
            this.tbIpAddress = new weltedex.share.control.CTextBox();
            this.tbControlPort = new weltedex.share.control.CTextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.cbModelName = new weltedex.share.control.CComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckHttpAuth = new weltedex.share.control.CCheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbHttpUserName = new weltedex.share.control.CTextBox();
            this.tbHttpPort = new weltedex.share.control.CTextBox();
            this.tbHttpPassword = new weltedex.share.control.CTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // llDevicePool
            // 
            this.llDevicePool.AutoSize = true;
            this.llDevicePool.Location = new System.Drawing.Point(310, 113);
            this.llDevicePool.Name = "llDevicePool";
            this.llDevicePool.Size = new System.Drawing.Size(26, 12);
            this.llDevicePool.TabIndex = 87;
            this.llDevicePool.TabStop = true;
            this.llDevicePool.Text = "Edit";
            this.llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDevicePool_LinkClicked);
            // 
            // lbDevicePool
            // 
            this.lbDevicePool.AutoSize = true;
            this.lbDevicePool.Location = new System.Drawing.Point(29, 113);
            this.lbDevicePool.Name = "lbDevicePool";
            this.lbDevicePool.Size = new System.Drawing.Size(72, 12);
            this.lbDevicePool.TabIndex = 85;
            this.lbDevicePool.Text = "Device Pool";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 12);
            this.label4.TabIndex = 81;
            this.label4.Text = "Model Name";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(133, 49);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(200, 21);
            this.tbDescription.TabIndex = 1;
            this.tbDescription.TextChanged += new System.EventHandler(this.tbDescription_TextChanged);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(133, 25);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(200, 21);
            this.tbName.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 80;
            this.label2.Text = "Description";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 12);
            this.label1.TabIndex = 78;
            this.label1.Text = "Name";
            // 
            // cbDevicePool
            // 
            this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevicePool.Location = new System.Drawing.Point(133, 105);
            this.cbDevicePool.Name = "cbDevicePool";
            this.cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbDevicePool.Size = new System.Drawing.Size(168, 20);
            this.cbDevicePool.TabIndex = 3;
            this.cbDevicePool.SelectedIndexChanged += new System.EventHandler(this.cbDevicePool_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cbNetworkDomain);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbIpv6Address);
            this.groupBox1.Controls.Add(this.tbIpAddress);
            this.groupBox1.Controls.Add(this.tbControlPort);
            this.groupBox1.Location = new System.Drawing.Point(31, 146);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 133);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Service Access Point";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 105);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(98, 12);
            this.label5.TabIndex = 71;
            this.label5.Text = "Network Domain";
            // 
            // cbNetworkDomain
            // 
            this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNetworkDomain.Enabled = false;
            this.cbNetworkDomain.Location = new System.Drawing.Point(128, 97);
            this.cbNetworkDomain.Name = "cbNetworkDomain";
            this.cbNetworkDomain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbNetworkDomain.Size = new System.Drawing.Size(144, 20);
            this.cbNetworkDomain.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(79, 12);
            this.label8.TabIndex = 11;
            this.label8.Text = "IPv6 Address";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "IPv4 Address";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 81);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "Control Port";
            // 
            // tbIpv6Address
            // 
            this.tbIpv6Address.Location = new System.Drawing.Point(128, 48);
            this.tbIpv6Address.Name = "tbIpv6Address";
            this.tbIpv6Address.Size = new System.Drawing.Size(144, 21);
            this.tbIpv6Address.TabIndex = 1;
            // 
            // tbIpAddress
            // 
            this.tbIpAddress.Location = new System.Drawing.Point(128, 23);
            this.tbIpAddress.Name = "tbIpAddress";
            this.tbIpAddress.Size = new System.Drawing.Size(144, 21);
            this.tbIpAddress.TabIndex = 0;
            // 
            // tbControlPort
            // 
            this.tbControlPort.Enabled = false;
            this.tbControlPort.Location = new System.Drawing.Point(128, 73);
            this.tbControlPort.Name = "tbControlPort";
            this.tbControlPort.Size = new System.Drawing.Size(72, 21);
            this.tbControlPort.TabIndex = 2;
            this.tbControlPort.Text = "5080";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(182, 441);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(102, 441);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 100;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cbModelName
            // 
            this.cbModelName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModelName.Location = new System.Drawing.Point(133, 81);
            this.cbModelName.Name = "cbModelName";
            this.cbModelName.Size = new System.Drawing.Size(200, 20);
            this.cbModelName.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckHttpAuth);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.tbHttpUserName);
            this.groupBox2.Controls.Add(this.tbHttpPort);
            this.groupBox2.Controls.Add(this.tbHttpPassword);
            this.groupBox2.Location = new System.Drawing.Point(31, 294);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(304, 124);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "HTTP Information";
            // 
            // ckHttpAuth
            // 
            this.ckHttpAuth.AutoSize = true;
            this.ckHttpAuth.Checked = true;
            this.ckHttpAuth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckHttpAuth.Location = new System.Drawing.Point(128, 100);
            this.ckHttpAuth.Name = "ckHttpAuth";
            this.ckHttpAuth.Size = new System.Drawing.Size(103, 16);
            this.ckHttpAuth.TabIndex = 3;
            this.ckHttpAuth.Text = "Authentication";
            this.ckHttpAuth.UseVisualStyleBackColor = true;
            this.ckHttpAuth.CheckedChanged += new System.EventHandler(this.ckHttpAuth_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 55);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(69, 12);
            this.label10.TabIndex = 11;
            this.label10.Text = "User Name";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 30);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 12);
            this.label11.TabIndex = 11;
            this.label11.Text = "Port";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 79);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(62, 12);
            this.label12.TabIndex = 12;
            this.label12.Text = "Password";
            // 
            // tbHttpUserName
            // 
            this.tbHttpUserName.Location = new System.Drawing.Point(128, 48);
            this.tbHttpUserName.Name = "tbHttpUserName";
            this.tbHttpUserName.Size = new System.Drawing.Size(144, 21);
            this.tbHttpUserName.TabIndex = 1;
            // 
            // tbHttpPort
            // 
            this.tbHttpPort.Location = new System.Drawing.Point(128, 23);
            this.tbHttpPort.Name = "tbHttpPort";
            this.tbHttpPort.Size = new System.Drawing.Size(72, 21);
            this.tbHttpPort.TabIndex = 0;
            this.tbHttpPort.Text = "80";
            // 
            // tbHttpPassword
            // 
            this.tbHttpPassword.Location = new System.Drawing.Point(128, 73);
            this.tbHttpPassword.Name = "tbHttpPassword";
            this.tbHttpPassword.PasswordChar = '*';
            this.tbHttpPassword.Size = new System.Drawing.Size(144, 21);
            this.tbHttpPassword.TabIndex = 2;
            // 
            // PresenceServerPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(362, 479);
            this.Controls.Add(this.llDevicePool);
            this.Controls.Add(this.lbDevicePool);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbDevicePool);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cbModelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PresenceServerPropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Presence Server Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        #region > Function(s) <

        private void LoadDeviceModel()
        {
            try
            {
                // Clearing first keeps a repeated call from adding the models twice.
                cbModelName.Items.Clear();

                // Only models whose apatModelT is 11 are listed. The same 11 is written as
                // apatModelT and as the list item type when saving.
                string sFilter = "(&(objectClass=apocModel)(apatModelT=" + 11 + "))";
                // The search runs under the devices base, and every result is cast to CLdapEntry.
                ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));

                // A SortedList orders the models by cn. Two models with the same cn make Add
                // throw, which aborts loading the list.
                SortedList sortList = new SortedList();
                for (int i = 0; i < oList.Count; ++i)
                {
                    CLdapEntry oLdapEntry = oList[i] as CLdapEntry;

                    // Each returned model entry is expected to carry a cn attribute, which serves
                    // as both its sort key and its display text.
                    string sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;

                    sortList.Add(sName, oLdapEntry);
                }

                for (int i = 0; i < sortList.Count; ++i)
                {
                    // The 11 passed as the item type matches the apatModelT filter above and the
                    // value btnOk_Click writes.
                    ListObject oItem = new ListObject(11, sortList.GetKey(i).ToString());
                    oItem.Entry = (CLdapEntry)sortList.GetByIndex(i);

                    this.cbModelName.Items.Add(oItem);                                    
                }

                // SortedList orders keys with its default comparer, so the first item, preselected
                // here, is the model whose cn sorts lowest; the model check in IsValidate
                // therefore fails only when no model was found.
                if (this.cbModelName.Items.Count > 0)
                {
                    this.cbModelName.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pools are added in directory order, and the pool with id 1 becomes the default selection
        /// when it exists. If there is no pool with id 1, nothing is selected.
        /// </summary>
        private void LoadDevicePool()
        {
            // Each pool entry must carry apatTag and cn, since both are read without a presence
            // check.
            ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocDevicePool)", Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL));

            for (int i = 0; i < list.Count; ++i)
            {
                CLdapEntry item = list[i] as CLdapEntry;

                string sDpTag = ((CAttribute)item.Attributes["apatTag"]).Value;
                string sDpName = ((CAttribute)item.Attributes["cn"]).Value;

                // The tag must parse as an int. It becomes the id that is stored as
                // apatDevicePoolId and matched when editing.
                ListObject oItem = new ListObject(int.Parse(sDpTag), sDpName, item);

                this.cbDevicePool.Items.Add(oItem);

                // The loop keeps going after a match, so if two pools have id 1 the later one ends
                // up selected. The index i lines up with the new item only because the combo
                // starts empty.
                if (oItem.GetId() == 1)
                {
                    this.cbDevicePool.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// The first domain is preselected. The combo is disabled in the designer, so the user
        /// cannot change this selection.
        /// </summary>
        public void LoadNetworkDomain()
        {
            // Clearing first lets this public method be called again without duplicating domains.
            this.cbNetworkDomain.Items.Clear();

            // The items are added exactly as the factory returns them.
            ArrayList oList = DeviceFactory.GetNetworkDomainList((DServer)m_oServerNode.DS, ((DServer)m_oServerNode.DS).Host);

            for (int i = 0; i < oList.Count; ++i)
            {
                this.cbNetworkDomain.Items.Add(oList[i]);
            }

            if (this.cbNetworkDomain.Items.Count > 0)
            {
                // When the factory returns nothing, no domain is selected, and btnOk_Click then
                // writes no netdomain.name.
                this.cbNetworkDomain.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, which shows a warning and moves
        /// focus to the field at fault. True comes back only when every check passes. The
        /// duplicate-name check queries the directory, so it runs after the local checks.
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
            else if (tbHttpPort.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter to the HTTP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbHttpPort.Focus();
                return false;
            }
            else if (ckHttpAuth.Checked && tbHttpUserName.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter to the HTTP username.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbHttpUserName.Focus();
                return false;
            }
            else if (m_sOldName.CompareTo(tbName.Text) != 0 &&
                     Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVICES, "cn", this.tbName.Text))
            {
                MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }
            else if (Common.IsSpecificChar(this.tbName.Text))
            {
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a server name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }
            else if (this.tbIpAddress.Text.CompareTo("") != 0 &&
                     (Common.IsValidIPAddress(this.tbIpAddress.Text) == 0 ||
                      Common.IsValidIPAddress(this.tbIpAddress.Text) == 6))
            {
                this.tbIpAddress.Focus();

                MessageBox.Show(this, "Invalid IP address!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            else if (this.tbIpv6Address.Text.CompareTo("") != 0 &&
                     (Common.IsValidIPAddress(this.tbIpv6Address.Text) == 0 ||
                      Common.IsValidIPAddress(this.tbIpv6Address.Text) == 4))
            {
                this.tbIpv6Address.Focus();

                MessageBox.Show(this, "Invalid IPv6 address!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        #endregion


        #region > Event Handler(s) <

        #region ▷ Button Event(s) ◁


        /// <summary>
        /// Nothing is written unless IsValidate passes, and the form stays open after a failed
        /// check.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (IsValidate())
            {
                // When no control has changed, the dialog closes without writing to the directory.
                if (!Common.isChangedControl(this))
                {
                    Close();
                    return;
                }

                // Any exception during the write is traced and shown, and TimeoutRestart is
                // called. Close is then skipped, so the dialog stays open for another try.
                try
                {
                    StringBuilder sbProps;
                    string[] value;
                    MnmItem item;

                    // Maps each attribute name to the CAttribute that is written; the same table
                    // feeds both createCommonEntry and setPropertyMultiValue.
                    Hashtable entryInfo = new Hashtable();

                    entryInfo.Add("cn", new CAttribute("cn", tbName.Text, true));

                    // An empty description is left out here; on update it is removed separately
                    // further down.
                    if (tbDescription.Text.Length > 0)
                        entryInfo.Add("description", new CAttribute("description", tbDescription.Text, false));

                    ListObject objModel = cbModelName.SelectedItem as ListObject;
                    if (objModel != null)
                    {
                        entryInfo.Add("apatModel", new CAttribute("apatModel", objModel.Entry.getDn(), true));
                        // apatModelT is written with the same 11 that LoadDeviceModel filters on,
                        // so the saved entry appears in that model search's terms.
                        entryInfo.Add("apatModelT", new CAttribute("apatModelT", 11.ToString(), true));
                    }
                    if (this.tbIpAddress.Text.CompareTo("") != 0)
                    {
                        entryInfo.Add("apatIpAddress", new CAttribute("apatIpAddress", this.tbIpAddress.Text, false));
                    }
                    if (this.tbIpv6Address.Text.CompareTo("") != 0)
                    {
                        // The attribute stores the expanded form from expandIpv6Addr, while the
                        // props string below keeps the text as typed for the edit constructor to
                        // show again.
                        entryInfo.Add("apatIp6Address", new CAttribute("apatIp6Address", Common.expandIpv6Addr(this.tbIpv6Address.Text), false));
                    }

                    ListObject objDevicePool = this.cbDevicePool.SelectedItem as ListObject;
                    if (objDevicePool != null)
                    {
                        // If no pool is selected, for instance when none has id 1 and the user
                        // picked none, apatDevicePoolId is not written.
                        entryInfo.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", objDevicePool.GetId().ToString(), false));
                    }

                    // Written on every save, even though the box can only hold its default or a
                    // loaded value.
                    entryInfo.Add("apatSigPort", new CAttribute("apatSigPort", tbControlPort.Text, false));

                    sbProps = new StringBuilder();
                
                    // "N/A" and an empty combo text are treated alike: no netdomain.name key is
                    // written.
                    if (this.cbNetworkDomain.Text.CompareTo("N/A") != 0 &&
                        this.cbNetworkDomain.Text.Length > 0)
                    {
                        sbProps.Append("netdomain.name=").Append(this.cbNetworkDomain.Text);
                    }                  
                    if (this.tbIpv6Address.Text.CompareTo("") != 0)
                    {
                        if (sbProps.Length != 0)
                        {
                            sbProps.Append("&");
                        }
                        sbProps.Append("user.input.ip=").Append(this.tbIpv6Address.Text);
                    }
                    // The "&" separator is added only when something is already in the buffer,
                    // because the HTTP port is always written. This keeps the string free of a
                    // leading "&"; for example "http.port=80&http.auth=TRUE" when no domain and no
                    // IPv6 address are set.
                    if (sbProps.Length != 0)
                    {
                        sbProps.Append("&");
                    }
                    sbProps.Append("http.port=").Append(this.tbHttpPort.Text);
                    if (this.tbHttpUserName.Text.CompareTo("") != 0)
                    {
                        sbProps.Append("&").Append("http.id=").Append(this.tbHttpUserName.Text);
                    }
                    if (this.tbHttpPassword.Text.CompareTo("") != 0)
                    {
                        sbProps.Append("&").Append("http.pwd=").Append(this.tbHttpPassword.Text);
                    }
                    // "http.auth" is always written as "TRUE" or "FALSE". The edit constructor
                    // reads it back case-insensitively, and any value other than "TRUE" leaves the
                    // box unchecked.
                    if (this.ckHttpAuth.Checked == true)
                    {
                        sbProps.Append("&").Append("http.auth=").Append("TRUE");
                    }
                    else
                    {
                        sbProps.Append("&").Append("http.auth=").Append("FALSE");
                    }

                    // http.port is appended unconditionally above, so the buffer is never empty
                    // here and apatProps is written on every save.
                    if (sbProps.Length > 0)
                        entryInfo.Add("apatProps", new CAttribute("apatProps", sbProps.ToString(), false));

                    if (m_nContentType == CT_ADD)
                    {
                        // The counter gives the highest tag in use under the devices path; for
                        // example, a MaxId of 7 gives the new entry tag "8".
                        OrganizationEntryCounter oec = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal,
                                                                                        OperationMode.omAdd, Common.PATH_DEVICES, true, false);

                        string sTag = (oec.MaxId + 1).ToString();

                        entryInfo.Add("apatTag", new CAttribute("apatTag", sTag, true));

                        // The returned entry is kept on the new list row so later actions on that
                        // row have the directory entry at hand.
                        CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES),
                                                                                    "apatTag", sTag, "apocDevice", entryInfo);

                        // The count is updated only after createCommonEntry returns; if creation
                        // throws, this line is skipped.
                        oec.UpdateCountInfo();

                        if (m_oFrame != null)
                        {
                            // Column order for a new row is name, model, state text for 100,
                            // address (IPv4 when set, otherwise IPv6), device pool and
                            // description.
                            value = new string[] { tbName.Text, 
                                                   cbModelName.Text,
                                                   Common.GetTerminalStateString(100),
                                                   (tbIpAddress.Text.CompareTo("") != 0) ? tbIpAddress.Text : tbIpv6Address.Text, 
                                                   cbDevicePool.Text, 
                                                   tbDescription.Text};

                            item = new MnmItem(value, entry);

                            // The row type uses the same 11 as the model filter and the apatModelT
                            // value.
                            item.Type = 11;
                            item.ImageIndex = 0;

                            m_oFrame.GetLvControl().Items.Add(item);
                        }
                    }
                    else
                    {
                        // The address and description attributes are removed explicitly when blank.
                        // The write below replaces the listed attributes but does not clear any
                        // that are left out, so an emptied field would otherwise keep its old
                        // stored value.
                        ArrayList oRmList = new ArrayList();                        
                        if(tbIpAddress.Text.CompareTo("") == 0)
                        {
                            oRmList.Add("apatIpAddress");
                        }
                        if (tbIpv6Address.Text.CompareTo("") == 0)
                        {
                            oRmList.Add("apatIp6Address");
                        }
                        if (tbDescription.Text.Length == 0)
                        {
                            oRmList.Add("description");
                        }
                        // removeProperties is called only when at least one attribute needs
                        // removing.
                        if (oRmList.Count > 0)
                        {
                            ((DServer)m_oServerNode.DS).Ldap.removeProperties(m_sCurrentPath, oRmList);                            
                        }

                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, entryInfo);

                        if (m_oFrame != null)
                        {
                            // This assumes the list view item being edited is still the first
                            // selected item. The columns set here follow the order of the value
                            // array built for a new row: 0 name, 3 address, 4 device pool, 5
                            // description.
                            item = m_oFrame.GetLvControl().SelectedItems[0] as MnmItem;
                            // If the first selected row is not an MnmItem, the directory is still
                            // updated but no row changes.
                            if (item != null)
                            {
                                item.SubItems[0].Text = tbName.Text;
                                if(this.tbIpAddress.Text.CompareTo("") != 0)
                                {
                                    item.SubItems[3].Text = tbIpAddress.Text;
                                }
                                else
                                {
                                    item.SubItems[3].Text = this.tbIpv6Address.Text;
                                }
                                item.SubItems[4].Text = cbDevicePool.Text;                                
                                item.SubItems[5].Text = tbDescription.Text;
                            }
                        }                        
                    }

                    // Reached only when every directory call above has succeeded.
                    Close();
                }
                catch (Exception ex)
                {
                    // The full exception text is traced only when Common.DEBUG_EXCEPTION is on;
                    // the user sees just the message.
                    Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
            }
        }


        /// <summary>
        /// Opens the selected pool's own properties dialog modally on top of this form, with no
        /// list frame and with the pool entry's full path.
        /// </summary>
        private void llDevicePool_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject objDP = this.cbDevicePool.SelectedItem as ListObject;
            // Ids -1 and 0 are excluded here and in cbDevicePool_SelectedIndexChanged, so the link
            // opens a pool only when it is enabled.
            if (objDP != null && objDP.GetId() != -1 && 
                                 objDP.GetId() != 0)
            {
                DevicePoolPropertiesFrm frm = new DevicePoolPropertiesFrm(null, m_oServerNode, objDP.Entry.getFullPath());
                frm.ShowDialog(this);
            }
        }

        #endregion


        #region ▷ ComboBox Event(s) ◁

        /// <summary>
        /// Also runs when SelectedIndex is set in code while the combos load; a null selection
        /// disables the link as well.
        /// </summary>
        private void cbDevicePool_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject objDP = this.cbDevicePool.SelectedItem as ListObject;
            if (objDP != null && objDP.GetId() != -1 && 
                                 objDP.GetId() != 0)
            {
                this.llDevicePool.Enabled = true;
            }
            else
            {
                this.llDevicePool.Enabled = false;
            }
        }

        #endregion


        #region ▷ Make String Event(s) ◁

        /// <summary>
        /// This is called directly with null arguments to sync dependent controls after a selection
        /// is made in code.
        /// </summary>
        private void changedAllCombo()
        {
            // The handler reads neither sender nor e, so passing nulls is enough.
            this.cbDevicePool_SelectedIndexChanged(null, null);
        }

        #endregion

        /// <summary>
        /// Disabling the fields does not clear them. Any text they hold is still saved as http.id
        /// and http.pwd when non-empty, even with authentication off.
        /// </summary>
        private void ckHttpAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Both boxes follow the checkbox state directly, and IsValidate requires a user name
            // only while it is checked.
            tbHttpUserName.Enabled = ckHttpAuth.Checked;
            tbHttpPassword.Enabled = ckHttpAuth.Checked;
        }

        #endregion

        private void tbDescription_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
