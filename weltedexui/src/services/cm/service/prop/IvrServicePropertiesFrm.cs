/*
 * Provides a dialog that adds or edits one IVR service address entry in the directory reached
 * through m_oServerNode. The base constructor fills the scenario, codec, frame-per-packet and
 * partition combos. The path-taking constructor then reads the stored entry and preselects the
 * matching items. On Ok, IsValidate runs first. Then btnOk_Click packs the combo keys into an
 * "&"-joined cmatProps string, and either creates a new entry with the next free tag or rewrites
 * the entry at m_sCurrentPath. It also updates the matching row in the parent frame's list view
 * and stamps the addresses base as modified. Every directory call casts m_oServerNode.DS to
 * DServer, and any exception ends in Common.Main.TimeoutRestart.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.comm;
using weltedex.ui.search;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;
namespace weltedex.ui.services.cm.service.prop
{
	public class IvrServicePropertiesFrm : System.Windows.Forms.Form
    {
        #region Variable
        /// <summary>
        /// Values for m_nContentType. They decide whether btnOk_Click creates an entry or modifies
        /// the one at m_sCurrentPath. With any other value neither branch runs, but the last-mod
        /// stamp and Close still happen.
        /// </summary>
        public const int CT_ADD = 0;
        public const int CT_MODIFY = 1;

        /// <summary>
        /// Supplies the DServer for every directory and FTP call, and is passed to TimeoutRestart
        /// when one fails.
        /// </summary>
        MenuNode m_oServerNode;
        int m_nContentType;
		private CTextBox tbPhoneNumber;
		private System.Windows.Forms.Label lbCodec;
		private CComboBox cbCodec;
		private System.Windows.Forms.Label lbPhoneNumber;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private CCheckBox ckIvrService;
		private System.Windows.Forms.Label lbScenarioName;
		private CTextBox tbDescription;
		private System.Windows.Forms.Label lbDesc;
		private CComboBox cbScenarioName;
		private System.Windows.Forms.Label lbFramePacket;
		private CComboBox cbFramePacket;
		private CComboBox cbPartition;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.LinkLabel llPartition;
        /// <summary>
        /// May be null. Then scenarios are fetched over FTP, the partition editor is not involved,
        /// and no list view row is added or updated.
        /// </summary>
        private IvrServiceFrm m_oFrame = null;
        /// <summary>
        /// Stays empty unless the path-taking constructor set it. The modify branch of btnOk_Click
        /// removes and writes attributes at this path.
        /// </summary>
        string m_sCurrentPath = "";
        /// <summary>
        /// Holds the number as loaded, so IsValidate can tell whether the user changed it.
        /// </summary>
        string m_sOldPhoneNumber = "";
        private System.ComponentModel.Container components = null;
		#endregion
		#region Constructors & Dispose
		/// <summary>
		/// InitializeComponent must run first because it creates the combos and wires their
		/// SelectedIndexChanged handlers. Those handlers fire when InitCodec and LoadPartitionList
		/// set their initial selections. In add mode the form then only retitles and syncs the Edit
		/// link. Edit mode does its loading in the overload below.
		/// </summary>
		public IvrServicePropertiesFrm(IvrServiceFrm oFrame, MenuNode oServerNode, int nContentType)
		{
            m_oFrame = oFrame;
            m_oServerNode = oServerNode;
            m_nContentType = nContentType;

 			InitializeComponent();
            InitCodec();
            InitScenario();
            LoadPartitionList();

            if (m_nContentType == CT_ADD)
            {
                this.Text = "Add a New IVR Service";
                changedAllCombo();
            }
        }

        /// <summary>
        /// Runs the base constructor first, so every combo is already filled when the stored values
        /// are matched against item keys. Each lookup that yields "" or finds no matching key
        /// leaves the default selection in place. Any exception, including a bad partition number,
        /// skips the remaining fields, logs the error and calls TimeoutRestart. The form still
        /// opens.
        /// </summary>
        public IvrServicePropertiesFrm(IvrServiceFrm oFrame, MenuNode oServerNode, int nContentType, string sPath ) : this(oFrame, oServerNode, nContentType)
        {
            m_sCurrentPath = sPath;
            try
            {
                Hashtable aobj = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
                if (aobj.ContainsKey("cmatAddressString"))
                {
                    tbPhoneNumber.Text = ((CAttribute)aobj["cmatAddressString"]).Value;
                    m_sOldPhoneNumber = tbPhoneNumber.Text;
                }
                if (aobj.ContainsKey("cmatProps"))
                {
                    string sProps = ((CAttribute)aobj["cmatProps"]).Value;
                    CAttributeTokenizer oTokenizer = new CAttributeTokenizer(sProps, "&");

                    string sFolder = oTokenizer.GetKeyByValue("scen.folder", "=");
                    if (sFolder.CompareTo("") != 0)
                    {
                        for (int i = 0; i < cbScenarioName.Items.Count; i++)
                        {
                            ListObject oItem = (ListObject)cbScenarioName.Items[i];
                            if (oItem.GetKey().CompareTo(sFolder) == 0)
                            {
                                cbScenarioName.SelectedIndex = i;
                                break;
                            }
                        }
                    }

                    // The codec must be selected before the frame value. Changing the codec fires
                    // cbCodec_SelectedIndexChanged, which rebuilds cbFramePacket and resets its
                    // selection. For example, with default.codec=g729 and frame.packet=7, the
                    // rebuild adds items 6 to 8, and "7" is then found at index 6. In the reverse
                    // order, "7" would not exist yet.
                    string sCodec = oTokenizer.GetKeyByValue("default.codec", "=");
                    if (sCodec.CompareTo("") != 0)
                    {
                        for (int i = 0; i < cbCodec.Items.Count; i++)
                        {
                            ListObject oItem = (ListObject)cbCodec.Items[i];
                            if (oItem.GetKey().CompareTo(sCodec) == 0)
                            {
                                cbCodec.SelectedIndex = i;
                                break;
                            }
                        }
                    }

                    string sFramePacket = oTokenizer.GetKeyByValue("frame.packet", "=");
                    if (sFramePacket.CompareTo("") != 0)
                    {
                        for (int i = 0; i < cbFramePacket.Items.Count; i++)
                        {
                            ListObject oItem = (ListObject)cbFramePacket.Items[i];
                            if (oItem.GetKey().CompareTo(sFramePacket) == 0)
                            {
                                cbFramePacket.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                if (aobj.ContainsKey("description"))
                {
                    tbDescription.Text = ((CAttribute)aobj["description"]).Value;
                }
                if (aobj.ContainsKey("cmatEnable"))
                {
                    // The comparison is case-sensitive, so only the exact text "TRUE" checks the
                    // box. Any other value, or a missing attribute, leaves it unchecked.
                    if (((CAttribute)aobj["cmatEnable"]).Value.CompareTo("TRUE".ToUpper()) == 0)
                        ckIvrService.Checked = true;
                }
                if (aobj.ContainsKey("cmatPartitionId"))
                {
                    // int.Parse throws on non-numeric text, which lands in the catch below. An id
                    // that matches no loaded partition leaves "N/A" selected at index 0.
                    int nPartitionId = int.Parse(((CAttribute)aobj["cmatPartitionId"]).Value);
                    for (int i = 0; i < cbPartition.Items.Count; i++)
                    {
                        ListObject oItem = (ListObject)cbPartition.Items[i];
                        if (oItem.GetId() == nPartitionId)
                        {
                            cbPartition.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Load failures are traced and passed to TimeoutRestart instead of being shown in
                // a message box.
                System.Diagnostics.Trace.WriteLineIf(Common.DEBUG_EXCEPTION, error.ToString());
                Common.Main.TimeoutRestart(m_oServerNode, error.Message);
            }
            // Syncs the Edit link with whatever partition ended up selected, including after a
            // failed load.
            changedAllCombo();
        }

        /// <summary>
        /// 사용자가 사용중인 리소스를 정리합니다.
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
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
		private void InitializeComponent()
		{
            this.tbPhoneNumber = new weltedex.share.control.CTextBox();
            this.lbCodec = new System.Windows.Forms.Label();
            this.cbCodec = new weltedex.share.control.CComboBox();
            this.lbPhoneNumber = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ckIvrService = new weltedex.share.control.CCheckBox();
            this.lbScenarioName = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.lbDesc = new System.Windows.Forms.Label();
            this.cbScenarioName = new weltedex.share.control.CComboBox();
            this.lbFramePacket = new System.Windows.Forms.Label();
            this.cbFramePacket = new weltedex.share.control.CComboBox();
            this.cbPartition = new weltedex.share.control.CComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.llPartition = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // tbPhoneNumber
            // 
            this.tbPhoneNumber.Location = new System.Drawing.Point(144, 80);
            this.tbPhoneNumber.Name = "tbPhoneNumber";
            this.tbPhoneNumber.Size = new System.Drawing.Size(176, 21);
            this.tbPhoneNumber.TabIndex = 2;
            this.tbPhoneNumber.Text = "";
            // 
            // lbCodec
            // 
            this.lbCodec.AutoSize = true;
            this.lbCodec.Location = new System.Drawing.Point(24, 136);
            this.lbCodec.Name = "lbCodec";
            this.lbCodec.Size = new System.Drawing.Size(42, 17);
            this.lbCodec.TabIndex = 1;
            this.lbCodec.Text = "Codec";
            // 
            // cbCodec
            // 
            this.cbCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCodec.Location = new System.Drawing.Point(144, 128);
            this.cbCodec.Name = "cbCodec";
            this.cbCodec.Size = new System.Drawing.Size(128, 20);
            this.cbCodec.TabIndex = 4;
            this.cbCodec.SelectedIndexChanged += new System.EventHandler(this.cbCodec_SelectedIndexChanged);
            // 
            // lbPhoneNumber
            // 
            this.lbPhoneNumber.AutoSize = true;
            this.lbPhoneNumber.Location = new System.Drawing.Point(24, 85);
            this.lbPhoneNumber.Name = "lbPhoneNumber";
            this.lbPhoneNumber.Size = new System.Drawing.Size(90, 17);
            this.lbPhoneNumber.TabIndex = 3;
            this.lbPhoneNumber.Text = "Phone Number";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(176, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(96, 240);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ckIvrService
            // 
            this.ckIvrService.Location = new System.Drawing.Point(24, 200);
            this.ckIvrService.Name = "ckIvrService";
            this.ckIvrService.Size = new System.Drawing.Size(192, 24);
            this.ckIvrService.TabIndex = 10;
            this.ckIvrService.Text = "Enable IVR Service";
            // 
            // lbScenarioName
            // 
            this.lbScenarioName.AutoSize = true;
            this.lbScenarioName.Location = new System.Drawing.Point(24, 29);
            this.lbScenarioName.Name = "lbScenarioName";
            this.lbScenarioName.Size = new System.Drawing.Size(92, 17);
            this.lbScenarioName.TabIndex = 14;
            this.lbScenarioName.Text = "Scenario Name";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(144, 48);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(176, 21);
            this.tbDescription.TabIndex = 1;
            this.tbDescription.Text = "";
            // 
            // lbDesc
            // 
            this.lbDesc.AutoSize = true;
            this.lbDesc.Location = new System.Drawing.Point(24, 53);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new System.Drawing.Size(70, 17);
            this.lbDesc.TabIndex = 16;
            this.lbDesc.Text = "Description";
            // 
            // cbScenarioName
            // 
            this.cbScenarioName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScenarioName.Location = new System.Drawing.Point(144, 24);
            this.cbScenarioName.Name = "cbScenarioName";
            this.cbScenarioName.Size = new System.Drawing.Size(176, 20);
            this.cbScenarioName.TabIndex = 0;
            // 
            // lbFramePacket
            // 
            this.lbFramePacket.AutoSize = true;
            this.lbFramePacket.Location = new System.Drawing.Point(24, 160);
            this.lbFramePacket.Name = "lbFramePacket";
            this.lbFramePacket.Size = new System.Drawing.Size(106, 17);
            this.lbFramePacket.TabIndex = 18;
            this.lbFramePacket.Text = "Frame per Packet";
            // 
            // cbFramePacket
            // 
            this.cbFramePacket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFramePacket.Location = new System.Drawing.Point(144, 152);
            this.cbFramePacket.Name = "cbFramePacket";
            this.cbFramePacket.Size = new System.Drawing.Size(128, 20);
            this.cbFramePacket.TabIndex = 5;
            // 
            // cbPartition
            // 
            this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartition.Location = new System.Drawing.Point(144, 104);
            this.cbPartition.Name = "cbPartition";
            this.cbPartition.Size = new System.Drawing.Size(128, 20);
            this.cbPartition.TabIndex = 3;
            this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 112);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 17);
            this.label9.TabIndex = 29;
            this.label9.Text = "Partition";
            // 
            // llPartition
            // 
            this.llPartition.AutoSize = true;
            this.llPartition.Location = new System.Drawing.Point(280, 110);
            this.llPartition.Name = "llPartition";
            this.llPartition.Size = new System.Drawing.Size(27, 17);
            this.llPartition.TabIndex = 30;
            this.llPartition.TabStop = true;
            this.llPartition.Text = "Edit";
            this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // IvrServicePropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 277);
            this.Controls.Add(this.llPartition);
            this.Controls.Add(this.cbPartition);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lbFramePacket);
            this.Controls.Add(this.cbFramePacket);
            this.Controls.Add(this.cbScenarioName);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.tbPhoneNumber);
            this.Controls.Add(this.cbCodec);
            this.Controls.Add(this.lbDesc);
            this.Controls.Add(this.lbScenarioName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckIvrService);
            this.Controls.Add(this.lbPhoneNumber);
            this.Controls.Add(this.lbCodec);
            this.Name = "IvrServicePropertiesFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IVR Service Properties";
            this.ResumeLayout(false);

        }
		#endregion
		#region Form Event
		
		/// <summary>
		/// Closes without writing if Common.isChangedControl reports no edits. Otherwise it
		/// rebuilds the full attribute set from the controls. For example, codec "alaw", scenario
		/// displayed as "Main" with key "main", and frame "2" give
		/// "default.codec=alaw&amp;scen.name=Main&amp;scen.folder=main&amp;frame.packet=2". On
		/// failure the error is shown, TimeoutRestart is called, and the dialog stays open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
            if (IsValidate())
            {
                if (!Common.isChangedControl(this))
                {
                    this.Close();
                    return;
                }

                try
                {
                    Hashtable vAttributes = new Hashtable();
                    StringBuilder sbProps = new StringBuilder();

                    ListObject oCodec = (ListObject)cbCodec.SelectedItem;
                    string sCodec = "";
                    if (oCodec != null)
                        sCodec = oCodec.GetKey();
                    sbProps.Append("default.codec=");
                    sbProps.Append(sCodec);
                    sbProps.Append("&scen.name=");
                    sbProps.Append(cbScenarioName.Text);
                    // No null check is needed here because IsValidate already rejected a missing
                    // scenario selection. scen.name stores the displayed text, while scen.folder
                    // stores the item key that the loader matches on.
                    ListObject oScenario = (ListObject)cbScenarioName.SelectedItem;
                    sbProps.Append("&scen.folder=");
                    sbProps.Append(oScenario.GetKey());
                    ListObject oFramePacket = (ListObject)cbFramePacket.SelectedItem;
                    string sFramePacket = "";
                    if (oFramePacket != null)
                        sFramePacket = oFramePacket.GetKey();
                    sbProps.Append("&frame.packet=").Append(sFramePacket);

                    vAttributes.Add("cmatProps", new CAttribute("cmatProps", sbProps.ToString(), false));
                    vAttributes.Add("cmatAddressString", new CAttribute("cmatAddressString", tbPhoneNumber.Text, false));
                    if (ckIvrService.Checked)
                        vAttributes.Add("cmatEnable", new CAttribute("cmatEnable", "TRUE", false));
                    else
                        vAttributes.Add("cmatEnable", new CAttribute("cmatEnable", "FALSE", false));
                    // Description and partition are written only when set. In modify mode,
                    // clearing them adds them to the removal list below instead.
                    if (tbDescription.Text.Length > 0)
                        vAttributes.Add("description", new CAttribute("description", tbDescription.Text, false));
                    // Index 0 is the "N/A" item added first by LoadPartitionList, so only a higher
                    // index means a real partition id is stored.
                    if (cbPartition.SelectedIndex > 0)
                        vAttributes.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));

                    if (m_nContentType == CT_ADD)
                    {
                        // The new tag is the counter's MaxId plus one. For example, MaxId 41 gives
                        // "42", which becomes the entry's cmatTag value in createCommonEntry.
                        // UpdateCountInfo runs only after the entry has been created.
                        OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                        string sTag = (oCounter.MaxId + 1).ToString();
                        vAttributes.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
                        vAttributes.Add("cmatAddressT", new CAttribute("cmatAddressT", "4", false));
                        vAttributes.Add("cmatIvrServiceName", new CAttribute("cmatIvrServiceName", "interpreter", false));
                        CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_ADDRESSES), "cmatTag", sTag, "cmocAddress", vAttributes);
                        oCounter.UpdateCountInfo();

                        if (m_oFrame != null)
                        {
                            // Column order must match the indexes that the modify branch updates
                            // through SubItems 1 to 5. Column 0 holds the row number, counted as
                            // current rows plus one.
                            string[] asItem = new string[6];
                            asItem[0] = (m_oFrame.GetLvControl().Items.Count + 1).ToString();
                            asItem[1] = cbScenarioName.Text;
                            asItem[2] = tbPhoneNumber.Text;
                            asItem[3] = cbCodec.Text;
                            if (ckIvrService.Checked)
                                asItem[4] = "enable";
                            else
                                asItem[4] = "disable";
                            asItem[5] = tbDescription.Text;
                            MnmItem oItem = new MnmItem(asItem, oEntry);
                            m_oFrame.GetLvControl().Items.Add(oItem);
                        }
                    }
                    else if (m_nContentType == CT_MODIFY)
                    {
                        // setPropertyMultiValue only writes what vAttributes contains. Because of
                        // that, attributes the user cleared must be deleted separately, and that
                        // deletion runs before the write.
                        ArrayList vRemove = new ArrayList();
                        if (tbDescription.Text.Length == 0)
                            vRemove.Add("description");
                        if (cbPartition.SelectedIndex == 0)
                            vRemove.Add("cmatPartitionId");
                        if (vRemove.Count > 0)
                            ((DServer)m_oServerNode.DS).Ldap.removeProperties(m_sCurrentPath, vRemove);

                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, vAttributes);

                        if (m_oFrame != null)
                        {
                            // Relies on the edited row still being the first selected item in the
                            // parent list. Column 0 is left unchanged.
                            MnmItem oItem = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
                            oItem.SubItems[1].Text = cbScenarioName.Text;
                            oItem.SubItems[2].Text = tbPhoneNumber.Text;
                            oItem.SubItems[3].Text = cbCodec.Text;
                            if (ckIvrService.Checked)
                                oItem.SubItems[4].Text = "enable";
                            else
                                oItem.SubItems[4].Text = "disable";
                            oItem.SubItems[5].Text = tbDescription.Text;
                        }
                    }

                    // Runs after both branches, so adds and edits both mark the addresses base as
                    // modified before the dialog closes.
                    Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
                    this.Close();
                }
                catch (Exception error)
                {
                    System.Diagnostics.Trace.WriteLineIf(Common.DEBUG_EXCEPTION, error.ToString());
                    MessageBox.Show(this, error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Common.Main.TimeoutRestart(m_oServerNode, error.Message);
                }
            }
		}

		/// <summary>
		/// Rebuilding the frame list discards the previous frame choice and falls back to "2".
		/// </summary>
		private void cbCodec_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ListObject oCodec = (ListObject)cbCodec.SelectedItem;
            if (oCodec != null)
                LoadFramePacketCombo(oCodec.GetKey());
		}
        
		/// <summary>
		/// Opens the partition editor without a parent frame, and only for a real partition. The
		/// "N/A" item (-1) and id 0 do nothing. The partition's entry path comes from the
		/// CLdapEntry that LoadPartitionList stored with the item.
		/// </summary>
		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            ListObject oPartition = (ListObject)cbPartition.SelectedItem;
            if (oPartition != null && oPartition.GetId() != -1 && oPartition.GetId() != 0)
            {
                PartitionPropertiesFrm oDlg = new PartitionPropertiesFrm((PartitionFrm)null, m_oServerNode, oPartition.Entry.getFullPath());
                oDlg.ShowDialog(this);
            }
		}
		
		/// <summary>
		/// Uses the same id test as llPartition_LinkClicked, so the link is enabled exactly when a
		/// click would open the editor.
		/// </summary>
		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ListObject oPartition = (ListObject)cbPartition.SelectedItem;
            if (oPartition != null && oPartition.GetId() != -1 && oPartition.GetId() != 0)
                llPartition.Enabled = true;
            else
                llPartition.Enabled = false;
		}
		#endregion
		#region User Function

        /// <summary>
        /// Item keys are the values stored in default.codec, and the second argument is the
        /// displayed text. Selecting index 0 leaves the G.711 ulaw entry chosen with its frame list
        /// of 1 to 5.
        /// </summary>
        private void InitCodec()
        {
            cbCodec.Items.Clear();
            cbCodec.Items.Add(new ListObject("pcm", "G.711 ulaw"));
            cbCodec.Items.Add(new ListObject("alaw", "G.711 alaw"));
            cbCodec.Items.Add(new ListObject("g729", "G.729"));
            cbCodec.SelectedIndex = 0;
            LoadFramePacketCombo("pcm");
        }

        /// <summary>
        /// All codecs offer 1 to 5 frames, and only "g729" adds 6 to 8. Index 1 selects "2" as the
        /// default.
        /// </summary>
        private void LoadFramePacketCombo(string sCodec)
        {
            cbFramePacket.Items.Clear();
            cbFramePacket.Items.Add(new ListObject("1", "1"));
            cbFramePacket.Items.Add(new ListObject("2", "2"));
            cbFramePacket.Items.Add(new ListObject("3", "3"));
            cbFramePacket.Items.Add(new ListObject("4", "4"));
            cbFramePacket.Items.Add(new ListObject("5", "5"));
            if (sCodec.CompareTo("g729") == 0)
            {
                cbFramePacket.Items.Add(new ListObject("6", "6"));
                cbFramePacket.Items.Add(new ListObject("7", "7"));
                cbFramePacket.Items.Add(new ListObject("8", "8"));
            }
            cbFramePacket.SelectedIndex = 1;
        }

        /// <summary>
        /// Reuses the parent frame's scenario list when there is one, and otherwise downloads it.
        /// An empty result leaves nothing selected, which IsValidate then rejects.
        /// </summary>
        private void InitScenario()
        {
            cbScenarioName.Items.Clear();
            ArrayList vScenarios = null;
            if (m_oFrame != null)
                vScenarios = m_oFrame.GetIvrScenario();
            else
                vScenarios = LoadIvrScenarioList();

            for (int i = 0; i < vScenarios.Count; i++)
            {
                ListObject oScenario = (ListObject)vScenarios[i];
                cbScenarioName.Items.Add(oScenario);
            }
            if (cbScenarioName.Items.Count > 0)
                cbScenarioName.SelectedIndex = 0;
        }

        /// <summary>
        /// Downloads project.lst from /hd/scenario/ into IvrServiceFrm.PROJECT_FILE and turns each
        /// project element into a ListObject keyed by its path attribute and shown by its name. For
        /// example, name="Main" path="main" becomes key "main" shown as "Main". A failed download
        /// deletes any partial file, so parsing is skipped and an empty list is returned. A project
        /// missing either attribute throws inside the loop, which keeps the items added before it.
        /// The outer finally always deletes the local copy.
        /// </summary>
        private ArrayList LoadIvrScenarioList()
        {
            FtpClient oFtp = null;
            XmlDocument oDoc = null;
            ArrayList vList = new ArrayList();
            try
            {
                try
                {
                    try
                    {
                        oFtp = new FtpClient();
                        oFtp.Host = ((DServer)m_oServerNode.DS).CM.Host;
                        oFtp.Username = ((DServer)m_oServerNode.DS).CM.FtpId;
                        oFtp.Password = ((DServer)m_oServerNode.DS).CM.FtpPassword;
                        oFtp.Port = ((DServer)m_oServerNode.DS).CM.FtpCtrlPort;
                        oFtp.Passive = ((DServer)m_oServerNode.DS).CM.Passive;
                        oFtp.Timeout = 3;
                        oFtp.Connect();
                        oFtp.ChangeDir("/hd/scenario/");
                        oFtp.Get("project.lst", IvrServiceFrm.PROJECT_FILE, true, false);
                    }
                    catch (Exception error)
                    {
                        if (File.Exists(IvrServiceFrm.PROJECT_FILE))
                            File.Delete(IvrServiceFrm.PROJECT_FILE);
                        System.Diagnostics.Trace.WriteLineIf(Common.DEBUG_EXCEPTION, error.StackTrace.ToString());
                    }
                    finally
                    {
                        if (oFtp != null)
                            oFtp.Disconnect();
                    }

                    if (File.Exists(IvrServiceFrm.PROJECT_FILE))
                    {
                        oDoc = new XmlDocument();
                        // With no resolver, loading the file does not fetch external DTDs or
                        // entities.
                        oDoc.XmlResolver = null;
                        oDoc.Load(IvrServiceFrm.PROJECT_FILE);
                        XmlNodeList vProjects = oDoc.GetElementsByTagName("project");
                        foreach (XmlNode oNode in vProjects)
                        {
                            XmlAttribute oName = (XmlAttribute)oNode.Attributes.GetNamedItem("name");
                            XmlAttribute oPath = (XmlAttribute)oNode.Attributes.GetNamedItem("path");
                            vList.Add(new ListObject(oPath.Value, oName.Value));
                        }
                    }
                }
                catch (Exception error)
                {
                    System.Diagnostics.Trace.WriteLineIf(Common.DEBUG_EXCEPTION, error.StackTrace.ToString());
                }
            }
            finally
            {
                if (File.Exists(IvrServiceFrm.PROJECT_FILE))
                    File.Delete(IvrServiceFrm.PROJECT_FILE);
            }
            return vList;
        }

        /// <summary>
        /// The "N/A" item with id -1 always comes first, which is why other code treats index 0 as
        /// having no partition. Each partition item keeps its cmatTag as id, its cn as display
        /// text, and its entry for the Edit link. A failure shows the error and calls
        /// TimeoutRestart, but index 0 is still selected.
        /// </summary>
        private void LoadPartitionList()
        {
            try
            {
                cbPartition.Items.Add(new ListObject(-1, "N/A"));
                ArrayList vEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.GetSearchBaseDnText(Common.PATH_PARTITIONS));
                for (int i = 0; i < vEntries.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)vEntries[i];
                    int nTag = int.Parse(((CAttribute)oEntry.Attributes["cmatTag"]).Value);
                    string sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    cbPartition.Items.Add(new ListObject(nTag, sName, oEntry));
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
                Common.Main.TimeoutRestart(m_oServerNode, error.Message);
            }
            cbPartition.SelectedIndex = 0;
        }
	
		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, focusing the offending
		/// control: scenario chosen, number present, number pattern, then duplicates. sPartitionId
		/// stays "" when "N/A" is selected. A duplicate within the same partition always blocks
		/// saving. A duplicate in another partition only asks for confirmation, and only for a
		/// changed number when DISPLAY_WARNING_ADDRESS_DUPLICATE is set.
		/// </summary>
		private bool IsValidate()
		{
            string sPartitionId = "";
            if (cbPartition.SelectedIndex > 0)
                sPartitionId = ((ListObject)cbPartition.SelectedItem).GetId().ToString();

            if (cbScenarioName.SelectedIndex < 0)
            {
                MessageBox.Show(this, "Please select to scenario name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                cbScenarioName.Focus();
                return false;
            }
            if (tbPhoneNumber.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter to phone number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tbPhoneNumber.Focus();
                return false;
            }
            if (!Common.IsPatternChar(1, tbPhoneNumber.Text))
            {
                tbPhoneNumber.Focus();
                MessageBox.Show(this, "Pattern Format Error! (" + tbPhoneNumber.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // An unchanged number in an unchanged partition skips the duplicate check. In add mode
            // the old number is "", so a non-empty number is always checked.
            bool bChanged = m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0;
            AddressResult eResult = AddressResult.arNotDuplicate;
            if (bChanged || cbPartition.isChanged())
                eResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbPhoneNumber.Text, sPartitionId);

            if (eResult == AddressResult.arDuplicateInPartition)
            {
                tbPhoneNumber.Focus();
                MessageBox.Show(this, "Already registered phone number (" + tbPhoneNumber.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (bChanged && eResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
            {
                if (MessageBox.Show(this, "Already registered address number (" + tbPhoneNumber.Text + ") in other partition.\r\nDo you want to add address number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
            }
			return true;
		}

        /// <summary>
        /// Calls the partition handler directly, which ignores its sender and event arguments, so
        /// null is accepted.
        /// </summary>
        private void changedAllCombo()
        {
            cbPartition_SelectedIndexChanged(null, null);
        }
        #endregion
    }
}
