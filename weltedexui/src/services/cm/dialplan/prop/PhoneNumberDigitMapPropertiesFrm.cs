/*
 * Adds or edits one digit-map address entry in the directory and mirrors the result in the list of
 * the owning frame. The three-argument constructor switches to modify mode and fills the fields
 * from the stored entry's attributes. On OK the input is checked, an attribute table is built from
 * the controls that Common.isUpdateAttribute selects for the current mode, and then either a new
 * entry is created and a list row appended, or the attributes are written back to the existing
 * path and the selected row is updated.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using static weltedex.debug.DebugView;
using weltedex.ui.services.cm.dialplan;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// Dialog for adding or editing one phone-number digit map: a cmocAddress with cmatAddressT=9
	/// under Common.PATH_DIGIT_MAP (cmatAddressString = digit pattern, cmatPartitionId,
	/// description), numbered from the address counter like the other address entries.
	/// </summary>
	public class PhoneNumberDigitMapPropertiesFrm : Form
	{
		#region Variable
		/// <summary>
		/// May be null; in that case the save succeeds but no list row is added or updated.
		/// </summary>
		private PhoneNumberDigitMapFrm m_oFrame = null;
		private MenuNode			m_oServerNode = null;
		/// <summary>
		/// Stays ctAdd unless the path constructor runs; m_sCurrentPath is only read in modify
		/// mode.
		/// </summary>
		private ContentType			m_oContentType = ContentType.ctAdd;
		private string				m_sCurrentPath = "";
		private CTextBox			tbDigitPattern;
		private CTextBox			tbDescription;
		private CComboBox			cbPartition;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.GroupBox gbGeneral;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		#endregion

		private System.ComponentModel.Container components = null;

		public PhoneNumberDigitMapPropertiesFrm(PhoneNumberDigitMapFrm oFrame, MenuNode oServerNode)
		{
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;
			InitializeComponent();
			// The chained constructor runs this before the path constructor's body, so the combo
			// is already filled when the stored partition id is looked up.
			CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
		}

		public PhoneNumberDigitMapPropertiesFrm(PhoneNumberDigitMapFrm oFrame, MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			try
			{
				Hashtable table = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(sPath);
				if(table.ContainsKey("cmatAddressString")) this.tbDigitPattern.Text = ((CAttribute)table["cmatAddressString"]).Value;
				if(table.ContainsKey("description")) this.tbDescription.Text = ((CAttribute)table["description"]).Value;
				if(table.ContainsKey("cmatPartitionId"))
				{
					// A non-numeric id throws here and lands in the catch, but fields set above
					// keep their values; if no item has a matching id, the selection is left as it
					// was.
					int nId = int.Parse(((CAttribute)table["cmatPartitionId"]).Value);
					for(int i = 0; i < cbPartition.Items.Count; i++)
					{
						if(((ListObject)cbPartition.Items[i]).GetId() == nId)
						{
							cbPartition.SelectedIndex = i;
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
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
		private void InitializeComponent()
		{
			this.tbDigitPattern = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.cbPartition = new weltedex.share.control.CComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.gbGeneral = new System.Windows.Forms.GroupBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbGeneral.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.Text = "Digit Pattern";
			// 
			// tbDigitPattern
			// 
			this.tbDigitPattern.Location = new System.Drawing.Point(136, 24);
			this.tbDigitPattern.Name = "tbDigitPattern";
			this.tbDigitPattern.Size = new System.Drawing.Size(224, 21);
			this.tbDigitPattern.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.Text = "Partition";
			// 
			// cbPartition
			// 
			this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartition.Location = new System.Drawing.Point(136, 52);
			this.cbPartition.Name = "cbPartition";
			this.cbPartition.Size = new System.Drawing.Size(224, 20);
			this.cbPartition.TabIndex = 1;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 84);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(112, 16);
			this.lbDescription.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(136, 80);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(224, 21);
			this.tbDescription.TabIndex = 2;
			// 
			// gbGeneral
			// 
			this.gbGeneral.Controls.Add(this.label1);
			this.gbGeneral.Controls.Add(this.tbDigitPattern);
			this.gbGeneral.Controls.Add(this.label2);
			this.gbGeneral.Controls.Add(this.cbPartition);
			this.gbGeneral.Controls.Add(this.lbDescription);
			this.gbGeneral.Controls.Add(this.tbDescription);
			this.gbGeneral.Location = new System.Drawing.Point(8, 8);
			this.gbGeneral.Name = "gbGeneral";
			this.gbGeneral.Size = new System.Drawing.Size(376, 116);
			this.gbGeneral.TabIndex = 0;
			this.gbGeneral.TabStop = false;
			this.gbGeneral.Text = "General";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(116, 136);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 136);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// PhoneNumberDigitMapPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 169);
			this.Controls.Add(this.gbGeneral);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PhoneNumberDigitMapPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Phone Number Digit Map Properties";
			this.gbGeneral.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private bool IsValidateInputField()
		{
			if(tbDigitPattern.Text.Length == 0)
			{
				this.tbDigitPattern.Focus();
				MessageBox.Show(this, "Please enter to digit pattern.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Only the pattern's characters are checked here; the length check above has already
			// ruled out an empty value.
			if(Common.IsPatternChar(2, this.tbDigitPattern.Text) == false)
			{
				MessageBox.Show(this, "Pattern Format Error! (" + this.tbDigitPattern.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			string sPtn = "";
			// Index 0 counts as no partition, so the duplicate check is run against an empty
			// partition id.
			if(cbPartition.SelectedIndex > 0)
				sPtn = ((ListObject)cbPartition.SelectedItem).GetId().ToString();
			// The lookup only runs when the pattern or partition changed, so saving an unchanged
			// entry in modify mode does not report the entry as a duplicate of itself.
			if((tbDigitPattern.isChanged() || cbPartition.isChanged()) && Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, this.tbDigitPattern.Text, sPtn) == AddressResult.arDuplicateInPartition)
			{
				this.tbDigitPattern.Focus();
				MessageBox.Show(this, "Already registered digit pattern (" + this.tbDigitPattern.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!IsValidateInputField())
					return;
				// If no control changed, the dialog closes without writing anything.
				if(!Common.isChangedControl(this))
				{
					Close();
					return;
				}
				Hashtable oAttrList = new Hashtable();
				if(Common.isUpdateAttribute(m_oContentType, tbDigitPattern))
					oAttrList.Add("cmatAddressString", new CAttribute("cmatAddressString", tbDigitPattern.Text, true));
				if(Common.isUpdateAttribute(m_oContentType, cbPartition))
				{
					// Choosing index 0 removes the stored partition in modify mode; in add mode
					// the attribute is simply left out.
					if(cbPartition.SelectedIndex > 0)
						oAttrList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));
					else if(m_oContentType == ContentType.ctModify)
						oAttrList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
				}
				if(Common.isUpdateAttribute(m_oContentType, tbDescription))
				{
					if(tbDescription.Text.Length > 0)
						oAttrList.Add("description", new CAttribute("description", tbDescription.Text, false));
					else if(m_oContentType == ContentType.ctModify)
						oAttrList.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
				}
				// Partition text shown in the list row, blank when index 0 is selected.
				string sPartition = (cbPartition.SelectedIndex > 0 ? cbPartition.Text : "");

				if(m_oContentType == ContentType.ctAdd)
				{
					OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
					// The counter is taken over PATH_ADDRESSES while the entry is created under
					// PATH_DIGIT_MAP; for example, MaxId 41 gives tag "42".
					string sCounter = (oCounter.MaxId + 1).ToString();
					oAttrList.Add("cmatAddressT", new CAttribute("cmatAddressT", Common.CMAT_ADDRT_PHONENUMBER_DIGITMAP.ToString(), true));
					oAttrList.Add("cmatTag", new CAttribute("cmatTag", sCounter, true));
					CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_DIGIT_MAP, "cmatTag", sCounter, "cmocAddress", oAttrList);
					// Runs only after createCommonEntry returns, so a failed create leaves the
					// counter as it was.
					oCounter.UpdateCountInfo();
					if(m_oFrame != null)
					{
						// Row number is one past the current row count, for example "4" when the
						// list holds 3 rows.
						string[] sTemp = {(m_oFrame.GetListControl().Items.Count + 1).ToString(), tbDigitPattern.Text, sPartition, tbDescription.Text};
						m_oFrame.GetListControl().Items.Add(new MnmItem(sTemp, oEntry));
					}
				}
				else
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oAttrList);
					// Sub-item indexes 1 to 3 follow the column order used for new rows in sTemp.
					if(m_oFrame != null && m_oFrame.GetListControl().SelectedItems.Count > 0)
					{
						MnmItem oItem = (MnmItem)m_oFrame.GetListControl().SelectedItems[0];
						oItem.SubItems[1].Text = tbDigitPattern.Text;
						oItem.SubItems[2].Text = sPartition;
						oItem.SubItems[3].Text = tbDescription.Text;
					}
				}
				// Both add and modify end here, and the dialog closes only when every step before
				// it succeeded.
				Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
				Close();
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(ex.Message);
				// After an error the dialog stays open, and TimeoutRestart is handed the server
				// node and the error message.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
