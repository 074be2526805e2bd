/*
 * Shows a modal dialog that reads and writes the one directory entry for the "attendant" IVR
 * service of a server node. The constructor fills the partition combo, then the codec and frame
 * combos, and only then loads the stored entry, because loading selects items by matching keys in
 * combos that must already be filled. On Ok, IsValidate checks the input and looks for duplicate
 * address numbers. btnOk_Click then collects the changed attributes and creates a new entry when
 * no DN is known, or modifies the existing entry. m_sEntryPathAttendant, m_oContentType and
 * m_sOldAttendantNumber carry state from loading to saving.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

using System.Collections;

using System.Text;



using weltedex.ui.search;

using weltedex.share;

using weltedex.share.control;

using weltedex.comm;

using weltedex.ldap;

using weltedex.ui.services.cm.dialplan;

using weltedex.ui.services.cm.dialplan.prop;





namespace weltedex.ui.services.cm.service {

	public class AutoAttendantServiceFrm : System.Windows.Forms.Form {

		private MenuNode			m_oServerNode;

		/// <summary>
		/// DN of the attendant entry; it stays empty until LoadAutoAttendantData finds one or
		/// btnOk_Click creates one, and btnOk_Click uses empty to choose creation over
		/// modification.
		/// </summary>
		private string				m_sEntryPathAttendant = "";

		/// <summary>
		/// Address number as loaded or last saved; IsValidate compares the text box with it to skip
		/// the duplicate lookup and the cross-partition prompt when the number is unchanged.
		/// </summary>
		private string				m_sOldAttendantNumber = "";

		/// <summary>
		/// Starts as ctAdd and switches to ctModify once an entry is found;
		/// Common.isUpdateAttribute receives it to decide which attributes go into the write set.
		/// </summary>
		private ContentType			m_oContentType = ContentType.ctAdd;

		private System.Windows.Forms.Label lbCodec;

		private weltedex.share.control.CComboBox cbCodec;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.Button btnOk;

		private weltedex.share.control.CCheckBox ckAutoAttendant;

		private System.Windows.Forms.Label lbAddressNumber;

		private weltedex.share.control.CTextBox tbAddressNumber;

		private System.Windows.Forms.Label label1;

		private weltedex.share.control.CTextBox tbOperatorNumber;

		private System.Windows.Forms.GroupBox gbBox;

		private System.Windows.Forms.Label lbFramePacket;

		private weltedex.share.control.CComboBox cbFramePacket;

		private weltedex.share.control.CComboBox cbPartition;

		private System.Windows.Forms.Label label9;

		private System.Windows.Forms.LinkLabel llPartition;

		/// <summary>

		/// 필수 디자이너 변수입니다.

		/// </summary>

		private System.ComponentModel.Container components = null;



		public AutoAttendantServiceFrm(weltedex.share.MenuNode oServerNode) {

			//

			// Windows Form 디자이너 지원에 필요합니다.

			//

			m_oServerNode = oServerNode;

			InitializeComponent();

			// Must run before LoadAutoAttendantData so the stored partition id can be matched
			// against filled items.
			CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref this.cbPartition);

			// Must also precede the data load, which selects codec and frame items by key.
			LoadCodecList();

			LoadAutoAttendantData();



			// Setting Checked to true during loading fires CheckedChanged, but an unchecked box
			// fires nothing, so this call disables the group box in that case.
			SetServiceEnableField(ckAutoAttendant);

            // Sets the Edit link's enabled state for the initial partition selection even when
            // loading changed no selection and fired no event.
            changedAllCombo();

		}



		/// <summary>

		/// 사용 중인 모든 리소스를 정리합니다.

		/// </summary>

		protected override void Dispose( bool disposing ) {

			if( disposing ) {

				if(components != null) {

					components.Dispose();

				}

			}

			base.Dispose( disposing );

		}

		/// <summary>

		/// 디자이너 지원에 필요한 메서드입니다. 

		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.

		/// </summary>

		private void InitializeComponent() {

            this.gbBox = new System.Windows.Forms.GroupBox();
            this.llPartition = new System.Windows.Forms.LinkLabel();
            this.cbPartition = new weltedex.share.control.CComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.lbFramePacket = new System.Windows.Forms.Label();
			this.cbFramePacket = new weltedex.share.control.CComboBox();
            this.tbOperatorNumber = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbAddressNumber = new weltedex.share.control.CTextBox();
            this.lbCodec = new System.Windows.Forms.Label();
            this.cbCodec = new weltedex.share.control.CComboBox();
            this.lbAddressNumber = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ckAutoAttendant = new weltedex.share.control.CCheckBox();
            this.gbBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBox
            // 
            this.gbBox.Controls.Add(this.llPartition);
            this.gbBox.Controls.Add(this.cbPartition);
            this.gbBox.Controls.Add(this.label9);
            this.gbBox.Controls.Add(this.lbFramePacket);
            this.gbBox.Controls.Add(this.cbFramePacket);
            this.gbBox.Controls.Add(this.tbOperatorNumber);
            this.gbBox.Controls.Add(this.label1);
            this.gbBox.Controls.Add(this.tbAddressNumber);
            this.gbBox.Controls.Add(this.lbCodec);
            this.gbBox.Controls.Add(this.cbCodec);
            this.gbBox.Controls.Add(this.lbAddressNumber);
            this.gbBox.Location = new System.Drawing.Point(19, 32);
            this.gbBox.Name = "gbBox";
            this.gbBox.Size = new System.Drawing.Size(384, 176);
            this.gbBox.TabIndex = 7;
            this.gbBox.TabStop = false;
            // 
            // llPartition
            // 
            this.llPartition.AutoSize = true;
            this.llPartition.Location = new System.Drawing.Point(331, 54);
            this.llPartition.Name = "llPartition";
            this.llPartition.Size = new System.Drawing.Size(26, 12);
            this.llPartition.TabIndex = 27;
            this.llPartition.TabStop = true;
            this.llPartition.Text = "Edit";
            this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // cbPartition
            // 
            this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartition.Location = new System.Drawing.Point(176, 48);
            this.cbPartition.Name = "cbPartition";
            this.cbPartition.Size = new System.Drawing.Size(152, 20);
            this.cbPartition.TabIndex = 1;
            this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 53);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 12);
            this.label9.TabIndex = 25;
            this.label9.Text = "Partition";
            // 
            // lbFramePacket
            // 
            this.lbFramePacket.AutoSize = true;
            this.lbFramePacket.Location = new System.Drawing.Point(24, 101);
            this.lbFramePacket.Name = "lbFramePacket";
            this.lbFramePacket.Size = new System.Drawing.Size(105, 12);
            this.lbFramePacket.TabIndex = 7;
            this.lbFramePacket.Text = "Frame per Packet";
            // 
            // cbFramePacket
            // 
            this.cbFramePacket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFramePacket.Location = new System.Drawing.Point(176, 96);
            this.cbFramePacket.Name = "cbFramePacket";
            this.cbFramePacket.Size = new System.Drawing.Size(96, 20);
            this.cbFramePacket.TabIndex = 3;
            // 
            // tbOperatorNumber
            // 
            this.tbOperatorNumber.Location = new System.Drawing.Point(176, 136);
            this.tbOperatorNumber.Name = "tbOperatorNumber";
            this.tbOperatorNumber.Size = new System.Drawing.Size(184, 21);
            this.tbOperatorNumber.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 141);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Operator Number";
            // 
            // tbAddressNumber
            // 
            this.tbAddressNumber.Location = new System.Drawing.Point(176, 24);
            this.tbAddressNumber.Name = "tbAddressNumber";
            this.tbAddressNumber.Size = new System.Drawing.Size(184, 21);
            this.tbAddressNumber.TabIndex = 0;
            // 
            // lbCodec
            // 
            this.lbCodec.AutoSize = true;
            this.lbCodec.Location = new System.Drawing.Point(24, 77);
            this.lbCodec.Name = "lbCodec";
            this.lbCodec.Size = new System.Drawing.Size(42, 12);
            this.lbCodec.TabIndex = 1;
            this.lbCodec.Text = "Codec";
            // 
            // cbCodec
            // 
            this.cbCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCodec.Location = new System.Drawing.Point(176, 72);
            this.cbCodec.Name = "cbCodec";
            this.cbCodec.Size = new System.Drawing.Size(184, 20);
            this.cbCodec.TabIndex = 2;
            this.cbCodec.SelectedIndexChanged += new System.EventHandler(this.cbCodec_SelectedIndexChanged);
            // 
            // lbAddressNumber
            // 
            this.lbAddressNumber.AutoSize = true;
            this.lbAddressNumber.Location = new System.Drawing.Point(24, 29);
            this.lbAddressNumber.Name = "lbAddressNumber";
            this.lbAddressNumber.Size = new System.Drawing.Size(135, 12);
            this.lbAddressNumber.TabIndex = 3;
            this.lbAddressNumber.Text = "Auto Attendant Number";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(216, 223);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(136, 223);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ckAutoAttendant
            // 
            this.ckAutoAttendant.Location = new System.Drawing.Point(19, 12);
            this.ckAutoAttendant.Name = "ckAutoAttendant";
            this.ckAutoAttendant.Size = new System.Drawing.Size(192, 24);
            this.ckAutoAttendant.TabIndex = 6;
            this.ckAutoAttendant.Text = "Enable Auto Attendant";
            this.ckAutoAttendant.CheckedChanged += new System.EventHandler(this.ckAutoAttendant_CheckedChanged);
            // 
            // AutoAttendantServiceFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(415, 258);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbBox);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckAutoAttendant);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoAttendantServiceFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Attendant Service";
            this.Closed += new System.EventHandler(this.AutoAttendantServiceFrm_Closed);
            this.gbBox.ResumeLayout(false);
            this.gbBox.PerformLayout();
            this.ResumeLayout(false);

        }



		/// <summary>
		/// Fills the codec combo with items whose keys are the values stored in the props string,
		/// selects the first item and builds the frame combo for the "pcm" key.
		/// </summary>
		private void LoadCodecList() {

			this.cbCodec.Items.Clear();



			ListObject oCodec1 = new ListObject("pcm", "G.711 ulaw");

			ListObject oCodec2 = new ListObject("alaw", "G.711 alaw");

			ListObject oCodec3 = new ListObject("g723", "G.723");

			ListObject oCodec4 = new ListObject("g729", "G.729");



			this.cbCodec.Items.Add(oCodec1);

			this.cbCodec.Items.Add(oCodec2);

			this.cbCodec.Items.Add(oCodec4);



			this.cbCodec.SelectedIndex = 0;



			LoadFramePacketCombo(oCodec1.GetKey());

		}



		/// <summary>
		/// Offers frame counts 1 to 5, plus 6 to 8 when the codec key is "g729"; for example,
		/// "g729" gives 8 items and "pcm" gives 5. Each call rebuilds the list, so the selection
		/// resets.
		/// </summary>
		private void LoadFramePacketCombo(string sCodec) {

			this.cbFramePacket.Items.Clear();

			this.cbFramePacket.Items.Add(new ListObject("1", "1"));

			this.cbFramePacket.Items.Add(new ListObject("2", "2"));

			this.cbFramePacket.Items.Add(new ListObject("3", "3"));

			this.cbFramePacket.Items.Add(new ListObject("4", "4"));

			this.cbFramePacket.Items.Add(new ListObject("5", "5"));

			if(sCodec.CompareTo("g729") == 0) {

				this.cbFramePacket.Items.Add(new ListObject("6", "6"));

				this.cbFramePacket.Items.Add(new ListObject("7", "7"));

				this.cbFramePacket.Items.Add(new ListObject("8", "8"));

			}



			// Index 1 selects "2", the default after every rebuild.
			this.cbFramePacket.SelectedIndex = 1;

		}



		/// <summary>
		/// The fields in the group box can be edited only while the service checkbox is checked.
		/// </summary>
		private void SetServiceEnableField(CheckBox ckBox) {

			this.gbBox.Enabled = ckBox.Checked;

		}



		/// <summary>
		/// Takes the first service-type address entry under the service path whose IVR service name
		/// is "attendant". It records that entry's DN, switches to modify mode and copies its
		/// attributes into the controls. When no entry matches, the form stays in add mode with its
		/// defaults.
		/// </summary>
		private void LoadAutoAttendantData() {

			try {

				// The filter matches objects of the address class whose address-type attribute
				// holds the integer value of atService.
				string serviceType = "(&(" + Common.ATTR_KEY_ADDRESST + "=" + (int)AddressType.atService + ")(objectClass=" + Common.CMOC_ADDRESS + "))";

				ArrayList enumKeys = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(serviceType, Common.PATH_SERVICE);

				for(int i=0 ; i<enumKeys.Count ; i++) {

					CLdapEntry oEntry = (CLdapEntry)enumKeys[i];

					// Entries without a service name attribute are skipped rather than failing on
					// the lookup.
					if(!oEntry.Attributes.ContainsKey(Common.ATTR_KEY_IVRSERVICENAME))

						continue;

					string sServicename = ((CAttribute)oEntry.Attributes[Common.ATTR_KEY_IVRSERVICENAME]).Value;

					if(sServicename.CompareTo("attendant") != 0)

						continue;

				

					this.m_sEntryPathAttendant = oEntry.getDn();

					this.m_oContentType = ContentType.ctModify;

										

					if(oEntry.Attributes.ContainsKey(Common.ATTR_KEY_ENABLE)) {

						if(((CAttribute)oEntry.Attributes[Common.ATTR_KEY_ENABLE]).Value.CompareTo(Common.TRUE)==0) {

							this.ckAutoAttendant.Checked = true;

						}

					}

					if(oEntry.Attributes.ContainsKey(Common.ATTR_KEY_ADDRESSSTRING)) {

						this.tbAddressNumber.Text = ((CAttribute)oEntry.Attributes[Common.ATTR_KEY_ADDRESSSTRING]).Value;

						this.m_sOldAttendantNumber = this.tbAddressNumber.Text;

					}

					if(oEntry.Attributes.ContainsKey(Common.ATTR_KEY_PROPS)) {

						string sProps = ((CAttribute)oEntry.Attributes[Common.ATTR_KEY_PROPS]).Value;

						// Props holds "&"-separated key=value pairs, for example
						// "operator.number=100&default.codec=g729&frame.packet=2".
						CAttributeTokenizer oToken = new CAttributeTokenizer(sProps, "&");

						this.tbOperatorNumber.Text = oToken.GetKeyByValue("operator.number", "=");

						string sCodec = oToken.GetKeyByValue("default.codec", "=");

						// An empty or unknown codec key leaves the default first codec selected.
						if(sCodec.CompareTo("")!=0) {

							for(int j=0 ; j<this.cbCodec.Items.Count ; j++) {

								ListObject oItem = (ListObject)this.cbCodec.Items[j];

								if(oItem.GetKey().CompareTo(sCodec)==0) {

									this.cbCodec.SelectedIndex = j;

									break;

								}

							}

						}

						// The frame value is read after the codec because selecting a codec
						// rebuilds the frame list and resets it. For example, stored g729 with
						// frame 7 first yields 8 items, then "7" is found at index 6.
						string sFramePacket = oToken.GetKeyByValue("frame.packet", "=");

						if(sFramePacket.CompareTo("")!=0) {

							for(int j=0 ; j<this.cbFramePacket.Items.Count ; j++) {

								ListObject oItem = (ListObject)this.cbFramePacket.Items[j];

								if(oItem.GetKey().CompareTo(sFramePacket)==0) {

									this.cbFramePacket.SelectedIndex = j;

									break;

								}

							}

						}

					}

					if(oEntry.Attributes.ContainsKey(Common.ATTR_KEY_PARTITIONID)) {

						// Int32.Parse throws on non-numeric text; the catch below logs and
						// rethrows, so the constructor fails.
						int nPartitionId	 = Int32.Parse(((CAttribute)oEntry.Attributes[Common.ATTR_KEY_PARTITIONID]).Value);

						for(int j=0 ; j<this.cbPartition.Items.Count ; j++) {

							ListObject oItem = (ListObject)this.cbPartition.Items[j];

							if(oItem.GetId() == nPartitionId) {

								this.cbPartition.SelectedIndex = j;

								break;

							}

						}

					}



					// Only the first matching entry is used.
					break;

				}

			} catch(Exception exp) {

				weltedex.debug.DebugView.Debug.println(exp.StackTrace.ToString());

				throw exp;

			}

		}



		/// <summary>
		/// Runs its checks in order; at the first failure it focuses the field, shows a warning and
		/// returns false. The pattern checks apply even when the service is disabled.
		/// </summary>
		private bool IsValidate() {

			// Index 0 of the partition combo is treated as no partition and leaves the id empty
			// for the duplicate lookup.
			string m_sPartitionId = "";

			if(this.cbPartition.SelectedIndex > 0) {

				m_sPartitionId = ((ListObject)this.cbPartition.SelectedItem).GetId().ToString();

			}

			// The address and operator numbers are required only while the service is enabled.
			if(ckAutoAttendant.Checked && this.tbAddressNumber.Text.Length==0) {

				this.tbAddressNumber.Focus();

				MessageBox.Show(this,"Please enter to attendant address number!", Common.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;



			} else if(ckAutoAttendant.Checked && this.tbOperatorNumber.Text.Length==0) {

					this.tbOperatorNumber.Focus();

					MessageBox.Show(this,"Please enter to operator number!", Common.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return false;



			} else if(!Common.IsPatternChar(1, this.tbAddressNumber.Text)) {

				this.tbAddressNumber.Focus();

				MessageBox.Show(this,"Pattern Format Error! (" + this.tbAddressNumber.Text + ")", Common.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;



			} else if(!Common.IsPatternChar(1, this.tbOperatorNumber.Text)) {

				this.tbOperatorNumber.Focus();

				MessageBox.Show(this,"Pattern Format Error! (" + this.tbOperatorNumber.Text + ")", Common.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;



			} else {

				AddressResult oAddressResult = AddressResult.arNotDuplicate;

				// The duplicate lookup is skipped when the number and the partition are unchanged,
				// so re-saving an entry does not report its own number as in use.
				if(m_sOldAttendantNumber.CompareTo(this.tbAddressNumber.Text) != 0 || this.cbPartition.isChanged())

					oAddressResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, this.tbAddressNumber.Text, m_sPartitionId);



				// A duplicate inside the same partition always blocks saving.
				if(oAddressResult == AddressResult.arDuplicateInPartition) {

					this.tbAddressNumber.Focus();

					MessageBox.Show(this,"Already registered address number (" + this.tbAddressNumber.Text + ").", Common.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return false;



				}

				// A duplicate in another partition only asks for confirmation, and only when the
				// number changed and the warning flag is set; answering No cancels the save.
				if(m_sOldAttendantNumber.CompareTo(this.tbAddressNumber.Text) != 0 && oAddressResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE) {

					if(MessageBox.Show(this, "Already registered address number (" + this.tbAddressNumber.Text + ") in other partition.\r\n" +

													 "Do you want to add address number?", Common.CAPTION_CONFIRM,

													  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {

						return false;

					}

				}



				return true;

			}

		}



		/// <summary>
		/// When validation passes but no control changed, the dialog closes without writing.
		/// Otherwise it builds a table of attribute changes and writes it.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e) {

			try {

				if(IsValidate()) {

					if(!Common.isChangedControl(this)) {

						Close();

						

						return;

					}

					Hashtable htEntrySet = new Hashtable();



					// While enabled, each attribute is added only when Common.isUpdateAttribute
					// approves it for the current mode and control.
					if(ckAutoAttendant.Checked) {

						if(Common.isUpdateAttribute(m_oContentType, this.ckAutoAttendant)) {

							htEntrySet.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, Common.TRUE));

						}

						if(Common.isUpdateAttribute(m_oContentType, this.tbAddressNumber) && this.tbAddressNumber.Text.Length>0) {

							htEntrySet.Add(Common.ATTR_KEY_ADDRESSSTRING, new CAttribute(Common.ATTR_KEY_ADDRESSSTRING, this.tbAddressNumber.Text));

						}

						// Props is rebuilt from all three controls and written whole when any of
						// them changed, for example
						// "operator.number=100&default.codec=pcm&frame.packet=2".
						StringBuilder sbProps = new StringBuilder();

						ListObject oCodec = (ListObject)this.cbCodec.SelectedItem;

						// Empty strings are kept when a combo has no selection, which produces
						// "default.codec=" in the string.
						string sCodec="", sFramePacket="";

						if(oCodec!=null) sCodec = oCodec.GetKey();

						ListObject oFramePacket = (ListObject)this.cbFramePacket.SelectedItem;

						if(oFramePacket!=null) sFramePacket = oFramePacket.GetKey();

						sbProps.Append("operator.number=").Append(this.tbOperatorNumber.Text);

						sbProps.Append("&default.codec=").Append(sCodec);

						sbProps.Append("&frame.packet=").Append(sFramePacket);

						IDataModel[] oDataModel = new IDataModel[] {this.cbCodec, this.cbFramePacket, this.tbOperatorNumber};

						if(Common.isUpdateAttribute( m_oContentType, oDataModel)) {

							htEntrySet.Add(Common.ATTR_KEY_PROPS, new CAttribute(Common.ATTR_KEY_PROPS, sbProps.ToString()));

						}

						if(Common.isUpdateAttribute( m_oContentType, this.cbPartition)) {

							// A real selection writes its id. Index 0 deletes the attribute on
							// modify and simply omits it on add.
							if(this.cbPartition.SelectedIndex > 0) {

								htEntrySet.Add(Common.ATTR_KEY_PARTITIONID, new CAttribute(Common.ATTR_KEY_PARTITIONID, ((ListObject)this.cbPartition.SelectedItem).GetId().ToString()));

							} else {

								if(this.m_oContentType == ContentType.ctModify) {

									htEntrySet.Add(Common.ATTR_KEY_PARTITIONID, new CAttribute(Common.ATTR_KEY_PARTITIONID, LdapModificationType.amtDelete));

								}

							}

						}

					} else {

						// While disabled, only the enable flag is written as false; the other
						// stored values stay untouched.
						if(Common.isUpdateAttribute(m_oContentType, this.ckAutoAttendant)) {

							htEntrySet.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, Common.FALSE));

						}	

					}



					// Without a DN a new entry is created. Its tag is the counter's MaxId plus
					// one, so MaxId 41 gives "42", and the type and service name are set so
					// LoadAutoAttendantData finds the entry next time.
					if(m_sEntryPathAttendant.CompareTo("")==0) {

						OrganizationEntryCounter oOrgEntryCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);

						string sOrgId = (oOrgEntryCounter.MaxId + 1).ToString();

						htEntrySet.Add(Common.ATTR_KEY_TAG, new CAttribute(Common.ATTR_KEY_TAG, sOrgId, true));

						htEntrySet.Add(Common.ATTR_KEY_ADDRESST, new CAttribute(Common.ATTR_KEY_ADDRESST, ((int)AddressType.atService).ToString()));

						htEntrySet.Add(Common.ATTR_KEY_IVRSERVICENAME, new CAttribute(Common.ATTR_KEY_IVRSERVICENAME, "attendant"));

						string sPath = Common.PATH_SERVICE;

						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(sPath, Common.ATTR_KEY_TAG, sOrgId, Common.CMOC_ADDRESS, htEntrySet);

						// Keeping the new DN makes a later save in the same dialog modify the
						// entry instead of creating a second one.
						this.m_sEntryPathAttendant = oEntry.getDn();

						oOrgEntryCounter.UpdateCountInfo();

					} else {

						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sEntryPathAttendant, htEntrySet);

					}

					// Resets the baseline so later validation treats the saved number as
					// unchanged.
					m_sOldAttendantNumber = this.tbAddressNumber.Text;

					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);



					MessageBox.Show(this, "Service successfully changed!", "Service address", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					this.Close();

				}

			}catch(Exception exp) {

				// On failure the form stays open and the message is passed to TimeoutRestart as
				// well.
				MessageBox.Show(this, exp.Message, Common.CAPTION_ERROR,MessageBoxButtons.OK, MessageBoxIcon.Error);

				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);

			}

		}



		private void ckAutoAttendant_CheckedChanged(object sender, System.EventArgs e) {

			SetServiceEnableField(ckAutoAttendant);

		}



		private void btnCancel_Click(object sender, System.EventArgs e) {

			Close();

		}



		/// <summary>
		/// Asks the node's form container to drop this dialog when it closes; the null check guards
		/// nodes without a server.
		/// </summary>
		private void AutoAttendantServiceFrm_Closed(object sender, System.EventArgs e) {

			if(m_oServerNode!=null) {

				((DsForm)m_oServerNode.Forms).RemoveAutoAttendantServiceFrm();

			}

		}



		/// <summary>
		/// Choosing a codec rebuilds the frame list, which resets the frame choice to "2".
		/// </summary>
		private void cbCodec_SelectedIndexChanged(object sender, System.EventArgs e) {

			ListObject oItem = (ListObject)this.cbCodec.SelectedItem;

			if(oItem!=null) {

				LoadFramePacketCombo(oItem.GetKey());

			}

		}



		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			ListObject item = (ListObject)this.cbPartition.SelectedItem;
			// Ids -1 and 0 do not open the partition properties dialog; other ids open it modally
			// with the item's DN.
			if(item != null && item.GetId() != -1 && item.GetId() !=0 ) {
				PartitionPropertiesFrm frm = new PartitionPropertiesFrm(null, m_oServerNode, item.Entry.getDn());
				frm.ShowDialog(this);
			} 
		}

		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e) {
			ListObject item = (ListObject)this.cbPartition.SelectedItem;

			// Uses the same id test as the Edit link handler, so the link is enabled only when
			// clicking it would open a dialog.
			if(item != null && item.GetId() != -1 && item.GetId() != 0)
				llPartition.Enabled = true;
			else
				llPartition.Enabled = false;
		}


        #region changedAllCombo
        /// <summary>
        /// Passes null arguments, which the handler never reads.
        /// </summary>
        private void changedAllCombo() {
            this.cbPartition_SelectedIndexChanged(null, null);
        }
        #endregion
    }

}
