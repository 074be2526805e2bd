/*
 * Dialog that creates or edits one pickup-group entry in the directory and links phone-number
 * entries to it. The basic constructor fills the partition combo and the phone-number list
 * control. The path constructor chains to it, then reads the entry's attributes into the fields
 * and loads the numbers already linked to the group's cmatTag. On Ok, input is validated and the
 * changed attributes are written, either as a new entry with a fresh tag or as a modification. The
 * number-list edits are then applied by removing or adding cmatPickupGroupId on each number entry,
 * and the parent frame's list row is updated to match.
 */
#region

using System;
using System.Collections;
using System.Windows.Forms;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ui.search;
using weltedex.ldap;
using weltedex.ui.component;

#endregion

namespace weltedex.ui.services.cm.feature.prop
{
	/// <summary>
	/// Pickup-Groupŗ° Æ÷·¼ØÓĽö Ń¤ŗø Wizard°ķĒś.
	/// </summary>
	public class PickupGroupPropertiesFrm : Form
	{
		/// <summary>
		/// Parent window whose list control gains a row on add or has its selected row rewritten on
		/// modify; when null, no list is touched.
		/// </summary>
		private PickupGroupFrm m_frame;

		//Edit Content - Ćß°”, ¼öĮ¤
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// DN of the edited entry; stays empty until the path constructor or a successful add sets
		/// it.
		/// </summary>
		private string		m_sCurrentPath = "";
		/// <summary>
		/// Its DS is cast to DServer to reach the directory connection for every read and write in
		/// this form.
		/// </summary>
		private MenuNode	m_oServerNode = null;

		/// <summary>
		/// Number and name as first loaded; validation compares against them so unchanged values
		/// skip duplicate lookups.
		/// </summary>
		private string		m_sOldPickupNumber = "";
		private string		m_sOldName = "";
		/// <summary>
		/// Group tag written as cmatPickupGroupId onto linked number entries; in add mode it is
		/// empty until the group entry is created in btnOk_Click.
		/// </summary>
		private string		m_sCmatTag = "";
		/// <summary>
		/// Keyed by each loaded number's cmatTag; Hashtable.Add throws on a repeated key, so two
		/// loaded numbers with the same tag stop the load.
		/// </summary>
		private Hashtable	m_oOldSelectedNumberHash = new Hashtable();

		/// Required designer variable.
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private CTextBox tbPickupGroupName;
		private CTextBox tbAddressNumber;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private CTextBox tbDescription;
		private System.Windows.Forms.Label lbDescription;
		private CComboBox cbPartition;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpPhoneNumber;
		private weltedex.ui.component.RegPhoneNumbers m_oRegPhoneNumbers;
		private System.Windows.Forms.LinkLabel llPartition;

		public PickupGroupPropertiesFrm(PickupGroupFrm frame, MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			try
			{
				m_frame = frame;
				m_oServerNode = oServerNode;
								
				// Must run before the next lines, which use the combo and the list control it
				// creates.
				InitializeComponent();

				// Fills cbPartition in place from the partition entries on this server's
				// directory.
				CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);

				m_oRegPhoneNumbers.InitPhoneNumberList(m_oServerNode);
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
			// Runs the combo handler once so the Edit link's enabled state matches the combo's
			// initial item.
			changedAllCombo();	// changedComboŗóæ” useCallForwardŅÆøøĒŃ œÇŅÆĒīµµĀą 
											// panelæ”ĀÖŗŠ ŗĻŅ× ŗÒ·Ææ͵š ŌäŅ× Ē“æ©äÜŽŁ - ĀĢĀĒŽň
			m_oRegPhoneNumbers.SelectedList.addedItems();

		}

		/// <summary>
		/// Chains to the basic constructor, so the combo and list setup are done before any
		/// attribute is loaded; it then switches the form to modify mode.
		/// </summary>
		public PickupGroupPropertiesFrm(PickupGroupFrm frame, MenuNode oServerNode, string sPath) 
			:this(frame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			try
			{
				// Attributes come back keyed by name; each one present fills its field from its
				// first value, and absent ones leave the defaults.
				Hashtable objAttrs = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				if(objAttrs.ContainsKey("cn"))
				{
					tbPickupGroupName.Text = (string)((CAttribute)objAttrs["cn"]).getValues()[0];
					m_sOldName = tbPickupGroupName.Text;
				}

				if(objAttrs.ContainsKey("cmatAddressString"))
				{
					tbAddressNumber.Text = (string)((CAttribute)objAttrs["cmatAddressString"]).getValues()[0];
					m_sOldPickupNumber = tbAddressNumber.Text;
				}

				if(objAttrs.ContainsKey("description"))
				{
					tbDescription.Text = (string)((CAttribute)objAttrs["description"]).getValues()[0];
				}

				// Linked numbers are loaded only when the entry has a cmatTag; otherwise
				// m_sCmatTag stays empty.
				if(objAttrs.ContainsKey("cmatTag"))
				{
					m_sCmatTag = ((CAttribute)objAttrs["cmatTag"]).Value;
					LoadPickupGroupList(m_sCmatTag);
				}

				// Partition
				if(objAttrs.ContainsKey("cmatPartitionId"))
				{
					// A non-numeric id makes int.Parse throw, which the catch rethrows to the
					// caller; if no combo item has the id, the selection is left as it was.
					int iId = int.Parse(((CAttribute)objAttrs["cmatPartitionId"]).Value);

					for(int i=0; i < cbPartition.Items.Count; i++)
					{
						ListObject obj = (weltedex.share.ListObject)cbPartition.Items[i];
						if(obj.GetId()==iId)
						{
							cbPartition.SelectedIndex = i;
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			// Rerun because choosing the stored partition may have changed which item is selected.
			changedAllCombo();
			m_oRegPhoneNumbers.SelectedList.addedItems();
		}

		/// <summary>
		/// Clean up any resources being used.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbPickupGroupName = new CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbAddressNumber = new CTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbDescription = new CTextBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.cbPartition = new CComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.llPartition = new System.Windows.Forms.LinkLabel();
			this.tpPhoneNumber = new System.Windows.Forms.TabPage();
			this.m_oRegPhoneNumbers = new weltedex.ui.component.RegPhoneNumbers();
			this.tabControl1.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpPhoneNumber.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Pickup Group Name";
			// 
			// tbPickupGroupName
			// 
			this.tbPickupGroupName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbPickupGroupName.Location = new System.Drawing.Point(152, 24);
			this.tbPickupGroupName.Name = "tbPickupGroupName";
			this.tbPickupGroupName.Size = new System.Drawing.Size(320, 21);
			this.tbPickupGroupName.TabIndex = 1;
			this.tbPickupGroupName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Pickup Number";
			// 
			// tbAddressNumber
			// 
			this.tbAddressNumber.Location = new System.Drawing.Point(152, 80);
			this.tbAddressNumber.Name = "tbAddressNumber";
			this.tbAddressNumber.Size = new System.Drawing.Size(144, 21);
			this.tbAddressNumber.TabIndex = 3;
			this.tbAddressNumber.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(184, 358);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 358);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbDescription.Location = new System.Drawing.Point(152, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(320, 21);
			this.tbDescription.TabIndex = 2;
			this.tbDescription.Text = "";
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(24, 56);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.TabIndex = 6;
			this.lbDescription.Text = "Description";
			// 
			// cbPartition
			// 
			this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartition.Location = new System.Drawing.Point(152, 104);
			this.cbPartition.Name = "cbPartition";
			this.cbPartition.Size = new System.Drawing.Size(144, 20);
			this.cbPartition.TabIndex = 4;
			this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(24, 112);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(52, 17);
			this.label9.TabIndex = 25;
			this.label9.Text = "Partition";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpGeneral);
			this.tabControl1.Controls.Add(this.tpPhoneNumber);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(512, 336);
			this.tabControl1.TabIndex = 26;

			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.llPartition);
			this.tpGeneral.Controls.Add(this.label2);
			this.tpGeneral.Controls.Add(this.label9);
			this.tpGeneral.Controls.Add(this.tbDescription);
			this.tpGeneral.Controls.Add(this.lbDescription);
			this.tpGeneral.Controls.Add(this.label1);
			this.tpGeneral.Controls.Add(this.tbAddressNumber);
			this.tpGeneral.Controls.Add(this.tbPickupGroupName);
			this.tpGeneral.Controls.Add(this.cbPartition);
			this.tpGeneral.Location = new System.Drawing.Point(4, 21);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(504, 311);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";

			// 
			// llPartition
			// 
			this.llPartition.AutoSize = true;
			this.llPartition.Location = new System.Drawing.Point(304, 108);
			this.llPartition.Name = "llPartition";
			this.llPartition.Size = new System.Drawing.Size(27, 17);
			this.llPartition.TabIndex = 27;
			this.llPartition.TabStop = true;
			this.llPartition.Text = "Edit";
			this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
			// 
			// tpPhoneNumber
			// 
			this.tpPhoneNumber.Controls.Add(this.m_oRegPhoneNumbers);
			this.tpPhoneNumber.Location = new System.Drawing.Point(4, 21);
			this.tpPhoneNumber.Name = "tpPhoneNumber";
			this.tpPhoneNumber.Size = new System.Drawing.Size(504, 311);
			this.tpPhoneNumber.TabIndex = 1;
			this.tpPhoneNumber.Text = "Phone Number";
			// 
			// m_oRegPhoneNumbers
			// 
			this.m_oRegPhoneNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oRegPhoneNumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_oRegPhoneNumbers.Location = new System.Drawing.Point(16, 16);
			this.m_oRegPhoneNumbers.Name = "m_oRegPhoneNumbers";
			this.m_oRegPhoneNumbers.Size = new System.Drawing.Size(472, 280);
			this.m_oRegPhoneNumbers.TabIndex = 0;

			// 
			// PickupGroupPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(528, 397);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PickupGroupPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Pickup Group Properties";
			this.tabControl1.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpPhoneNumber.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Finds address entries under PATH_PHONE_NUM whose cmatPickupGroupId equals the given tag
		/// and adds each to the selected list as [number, partition name, user name].
		/// </summary>
		private void LoadPickupGroupList(string sPickupGroupId)
		{
			try
			{
				string strTag = "";
				string strNumber = "";
				string strFilter = "(&(cmatPickupGroupId=" + sPickupGroupId + ")(objectClass=cmocAddress))";
				ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.PATH_PHONE_NUM);

				for(int i = 0;i < list.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)list[i];
					// cmatTag and cmatAddressString are read without a presence check, so each
					// matching entry has to carry both.
					strTag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
					strNumber = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;

					// registed list
					string[] items = new string[3];
					items[0] = strNumber;
					items[1] = "";

					if(entry.Attributes.ContainsKey("cmatPartitionId"))
					{
						string strTmp = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;

						// Partition and user names are resolved through the control's lookup
						// hashes; a missing attribute or an unknown id leaves that column empty.
						if(m_oRegPhoneNumbers.PartitionHash.ContainsKey(strTmp))
						{
							items[1] = m_oRegPhoneNumbers.PartitionHash[strTmp].ToString();
						}
					}

					items[2] = "";

					if(entry.Attributes.ContainsKey("cmatuid"))
					{
						string strTmp = ((CAttribute)entry.Attributes["cmatuid"]).Value;
						if(m_oRegPhoneNumbers.UserHash.ContainsKey(strTmp))
						{
							items[2] = m_oRegPhoneNumbers.UserHash[strTmp].ToString();
						}
					}

					MnmItem item = new MnmItem(items, entry);
					// The row id is the number's own tag, the same key used in
					// m_oOldSelectedNumberHash.
					item.Id = strTag;

					this.m_oRegPhoneNumbers.SelectedList.Items.Add(item);
					m_oOldSelectedNumberHash.Add(strTag, entry);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns false after showing a message and focusing the field. Checks run in this order:
		/// empty name, empty number, pattern, address duplicates, name duplicate, special
		/// characters. The address lookup runs before the empty checks.
		/// </summary>
		private bool IsValidateInputField()
		{
			try
			{
				string sPartitionId = "";
				// Index 0 is treated as no partition, so the lookup gets an empty partition id.
				if(cbPartition.SelectedIndex > 0)
				{
					sPartitionId = ((weltedex.share.ListObject)cbPartition.SelectedItem).GetId().ToString();
				}

				// Defaults to "not duplicate", so when the number and the partition are unchanged
				// in modify mode no server lookup runs and every duplicate check below passes.
				AddressResult oAddressResult = AddressResult.arNotDuplicate;

				// Add mode always queries. Modify mode queries only when the number text differs
				// from the loaded one or the combo reports a change. Example: number kept at 2000
				// but partition changed, so the lookup runs.
				if(m_oContentType == ContentType.ctAdd
					|| (m_oContentType == ContentType.ctModify && (m_sOldPickupNumber.CompareTo(tbAddressNumber.Text) != 0 || cbPartition.isChanged())))
				{
					oAddressResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbAddressNumber.Text, sPartitionId);
				}
			

				if( tbPickupGroupName.Text.Length == 0 )
				{
					tbPickupGroupName.Focus();
					MessageBox.Show(this,"Please enter to pickup-group name.", "Warning",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return false;
				}
           
				if( tbAddressNumber.Text.Length == 0 )
				{
					tbAddressNumber.Focus();
					MessageBox.Show(this,"Please enter to address number.", "Warning",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return false;
				}

				if(Common.IsPatternChar(1, tbAddressNumber.Text) == false)
				{
					tbAddressNumber.Focus();
					MessageBox.Show(this, "Pattern Format Error! (" + tbAddressNumber.Text + ")", "Warning",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				// A duplicate in the same partition is a hard stop; a duplicate in another
				// partition only asks for confirmation, and only when
				// DISPLAY_WARNING_ADDRESS_DUPLICATE is set.
				if(m_oContentType == ContentType.ctAdd 
					&& oAddressResult == AddressResult.arDuplicateInPartition)
				{
					tbAddressNumber.Focus();
					MessageBox.Show(this,"Already registered address number (" + tbAddressNumber.Text + ").", "Warning",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return false;
				}

				if(m_oContentType == ContentType.ctAdd 
					&& oAddressResult == AddressResult.arDuplicate 
					&& Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
				{
					// YESøģ 
					if(MessageBox.Show(this, "Already registered address number (" + tbAddressNumber.Text + ") in other partition.\r\nDo you want to add address number?", "Confirm",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return false;
					}
				}

				// Modify-mode counterpart of the checks above. Below, the other-partition prompt
				// also requires the number text to have changed, so a partition-only change never
				// prompts.
				if(m_oContentType == ContentType.ctModify && (m_sOldPickupNumber.CompareTo(tbAddressNumber.Text) != 0 || cbPartition.isChanged()) && oAddressResult == AddressResult.arDuplicateInPartition)
				{
					tbAddressNumber.Focus();
					MessageBox.Show(this,"Already registered address number (" + tbAddressNumber.Text + ").", "Warning",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return false;
				}

				if(m_oContentType == ContentType.ctModify && m_sOldPickupNumber.CompareTo(tbAddressNumber.Text) != 0 && oAddressResult == AddressResult.arDuplicate 
					&& Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
				{
					// YESøģ 
					if(MessageBox.Show(this, "Already registered address number (" + tbAddressNumber.Text + ") in other partition.\r\nDo you want to add address number?", "Confirm",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return false;
					}
				}

				// Checked only when the name differs from the loaded one; in add mode the loaded
				// name is empty, so any non-empty name is checked under PATH_PICKUPGROUPS.
				if(m_sOldName.CompareTo(tbPickupGroupName.Text) != 0 && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_PICKUPGROUPS, "cn", tbPickupGroupName.Text))
				{
					MessageBox.Show(this,"Already exist same name '"+tbPickupGroupName.Text+"'.", "Warning",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					tbPickupGroupName.Focus();
					return false;
				}

				if(Common.IsSpecificChar(tbPickupGroupName.Text) == true)
				{
					MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a pickup group name!", "Warning",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					tbPickupGroupName.Focus();
					return false;
				}

				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				if(IsValidateInputField() == false) return;
				
				// If no control changed, the form closes without writing. Numbers added to or
				// removed from the phone-number list count as a change of that list.
				if(Common.isChangedControl(this)==false) { this.Close(); return; }

				Hashtable hash = new Hashtable();

				// Common.isUpdateAttribute decides per control, given the mode, whether that
				// attribute goes into the write set.
				if(Common.isUpdateAttribute(this.m_oContentType, this.tbAddressNumber))
				{
					hash.Add("cmatAddressString", new CAttribute("cmatAddressString", tbAddressNumber.Text, true));
				}

				if(Common.isUpdateAttribute(this.m_oContentType, this.tbPickupGroupName))
				{
					hash.Add("cn", new CAttribute("cn", tbPickupGroupName.Text, true));
				}

				if(Common.isUpdateAttribute(this.m_oContentType, this.tbDescription))
				{
					// An empty description is left out on add and written as a delete on modify;
					// the partition below follows the same rule.
					if(tbDescription.Text.Length > 0)
					{
						hash.Add("description", new CAttribute("description", tbDescription.Text, false));
					}
					else
					{
						if(this.m_oContentType == ContentType.ctModify)
						{	// remove
							hash.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}
				}

				if(Common.isUpdateAttribute(this.m_oContentType, this.cbPartition))
				{
					if(cbPartition.SelectedIndex > 0)
					{
						hash.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));
					}
					else
					{
						if(this.m_oContentType == ContentType.ctModify)
						{	// remove
							hash.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
						}
					}
				}

				// The new id is the counter's MaxId plus one, used as both the entry's cmatTag and
				// its cmatPickupGroupId. Example: MaxId 41 gives "42".
				if(m_oContentType == ContentType.ctAdd)
				{
					OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, 
						OperationMode.omAdd, Common.PATH_ADDRESSES, true);
					string sID = (counter.MaxId + 1).ToString();
					hash.Add("cmatTag", new CAttribute("cmatTag", sID, true));
					hash.Add("cmatPickupGroupId", new CAttribute("cmatPickupGroupId", sID, true));
					CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PICKUPGROUPS, "cmatTag", sID, "cmocPickupGroup", hash);
					counter.UpdateCountInfo();
					// Switching to modify mode and storing the DN and tag lets the linking loops
					// below use the new group's tag.
					m_oContentType = ContentType.ctModify;
					m_sCurrentPath = entry.getDn();
					m_sCmatTag = sID;
					if(m_frame != null)
					{
						// Row number is the current count plus one, and a partition shown as "N/A"
						// is stored as blank.
						string[] items = new string[5]{
													  (m_frame.GetListControl().Items.Count + 1).ToString(), 
													  tbPickupGroupName.Text, 
													  tbAddressNumber.Text, 
													  cbPartition.Text.CompareTo("N/A")==0 ? "":cbPartition.Text, 
													  tbDescription.Text};

						m_frame.GetListControl().Items.Add(new MnmItem(items, entry));
					}
				}
				else if(m_oContentType == ContentType.ctModify)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, hash);

					if(m_frame != null)
					{
						// Assumes the parent list's first selected row is the entry being edited.
						MnmItem item = (MnmItem)m_frame.GetListControl().SelectedItems[0];
						item.SubItems[1].Text = tbPickupGroupName.Text;
						item.SubItems[2].Text = tbAddressNumber.Text;
						item.SubItems[3].Text = cbPartition.Text.CompareTo("N/A")==0 ? "":cbPartition.Text;
						item.SubItems[4].Text = tbDescription.Text;
					}
				}

				// Remove selected numbers
				for(int i=0; i < m_oRegPhoneNumbers.SelectedList.RemoveItems.Count; i ++)
				{
					// Removes only this group's tag value from each dropped number; errors are
					// swallowed so one failed entry does not stop the rest.
					MnmItem item = (MnmItem)m_oRegPhoneNumbers.SelectedList.RemoveItems[i];

					try
					{
						((DServer)m_oServerNode.DS).Ldap.removeOneProperty(item.Entry.getDn(), "cmatPickupGroupId", m_sCmatTag);
					}
					catch(Exception){}
				}

				// Add selected numbers
				for(int i=0; i < m_oRegPhoneNumbers.SelectedList.NewItems.Count; i ++)
				{
					// The attribute hash is reused and cleared, so each number entry receives only
					// cmatPickupGroupId.
					hash.Clear();
					MnmItem item = (MnmItem)m_oRegPhoneNumbers.SelectedList.NewItems[i];
					hash.Add("cmatPickupGroupId", new CAttribute("cmatPickupGroupId", m_sCmatTag, false));
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(item.Entry.getDn(), hash);
				}

				// Refreshes the last-modified marker under PATH_ADDRESSES after all writes, then
				// closes.
				Common.UpdateLastModAttr( ((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES );
				this.Close();
			}
			catch(Exception ex)
			{
				// Any failure shows the message, calls TimeoutRestart for the server node and
				// leaves the dialog open.
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
				return;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Opens the partition properties dialog for the selected partition; ids -1 and 0 are not
		/// treated as real partitions.
		/// </summary>
		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject obj = (ListObject)cbPartition.SelectedItem;

			if(obj != null 
				&& obj.GetId() != -1 
				&& obj.GetId() != 0)
			{
				var wizard=new weltedex.ui.services.cm.dialplan.prop.PartitionPropertiesFrm(null, m_oServerNode, obj.Entry.getDn());
				wizard.ShowDialog(this);
			}
		}

		/// <summary>
		/// Enables the Edit link only when a real partition is selected, using the same id test as
		/// the link handler.
		/// </summary>
		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject obj = (ListObject)cbPartition.SelectedItem;

			if(obj != null 
				&& obj.GetId() != -1 
				&& obj.GetId() != 0)
			{
				llPartition.Enabled = true;
			}
			else
			{
				llPartition.Enabled = false;
			}
		}

		/// <summary>
		/// Calls the combo handler directly with null arguments, which it does not use.
		/// </summary>
		private void changedAllCombo()
		{
			cbPartition_SelectedIndexChanged(null, null);
		} 
	}
}
