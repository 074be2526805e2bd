/*
 * Shows a dialog that creates or edits one translation pattern entry on the directory of the given
 * server node. The two-argument constructor builds the controls, sets up the translation widget
 * and fills the partition and partition access list combos from the server's LDAP. The path
 * constructor chains to it, reads the stored entry's attributes into the controls and switches the
 * form to modify mode. On Ok the input is validated, the approved attributes are gathered into a
 * hashtable, and either a new entry is created with a fresh tag or the existing path is updated;
 * the owning list view row is then added or refreshed. The Edit links open the partition or call
 * class editors and are enabled only for a selection whose id is neither -1 nor 0.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using weltedex.debug;
namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// Summary description for TranslationPatternPropertiesFrm.
	/// </summary>
	public class TranslationPatternPropertiesFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbTranslationPattern;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CComboBox cbPartition;
		private weltedex.share.control.CComboBox cbPartitionAccessList;
		private System.Windows.Forms.Label label5;
		private weltedex.share.control.CCheckBox ckOutsideDialTone;
		private weltedex.share.control.CCheckBox ckEmergency;
		private weltedex.share.control.CCheckBox ckBlockThisPattern;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Holds the calling and called translation ids, where -1 means not set; read when loading
		/// cmatTranslation and written back into it on Ok.
		/// </summary>
		private weltedex.ui.component.SetTranslation m_oTranslation;
		private System.Windows.Forms.LinkLabel llPartitionAccessList;
		private System.Windows.Forms.LinkLabel llPartition;

		/// <summary>
		/// Starts as ctAdd and is switched to ctModify only by the path constructor; it decides
		/// between creating and updating, and whether a cleared field is left out or deleted.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// Directory path of the entry being edited; stays empty in add mode.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// Owning list form, which may be null; when set, its list control receives the new row or
		/// has its selected row refreshed.
		/// </summary>
		private weltedex.ui.services.cm.dialplan.TranslationPatternFrm m_oFrame;
		/// <summary>
		/// Server node whose DS is cast to DServer for every LDAP call in this form.
		/// </summary>
		private MenuNode m_oServerNode;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TranslationPatternPropertiesFrm(TranslationPatternFrm oFrame, MenuNode oServerNode)
		{
			try 
			{
				m_oFrame		= oFrame;
				m_oServerNode	= oServerNode;
			
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			
				// Must come after InitializeComponent, which is where the widget is created.
				m_oTranslation.Init( m_oServerNode );
				m_oTranslation.Text = "Number Translation";
			
				CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
				CmDataFactory.loadPartitionAccessListCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartitionAccessList);
			}
			catch(Exception ex) 
			{
				throw ex;
			}		
			// Runs after the combos are loaded so each Edit link's enabled state matches the
			// current selection, whatever events the loading raised.
			changedAllCombo();		
		}

		/// <summary>
		/// Runs the two-argument constructor first, so controls and combos exist before the stored
		/// values are selected in them.
		/// </summary>
		public TranslationPatternPropertiesFrm(TranslationPatternFrm oFrame, MenuNode oServerNode, string sPath) : this (oFrame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;

			try 
			{
				// The result is keyed by attribute name with CAttribute values; any attribute that
				// is missing leaves its control at its default.
				Hashtable oAttrList = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
				//Text Box Init

				if (oAttrList.ContainsKey("cmatAddressString")) 
				{
					tbTranslationPattern.Text = ((CAttribute)oAttrList["cmatAddressString"]).Value;
				}

				if (oAttrList.ContainsKey("description")) 
				{
					tbDescription.Text = ((CAttribute)oAttrList["description"]).Value;
				}

				int		nValue;
				ListObject oItem;

				if (oAttrList.ContainsKey("cmatPartitionId")) 
				{
					// The stored id is matched against each item's GetId; if no item matches, the
					// combo keeps the selection it had after loading.
					nValue = int.Parse(((CAttribute)oAttrList["cmatPartitionId"]).Value);
					for (int i=0; i<cbPartition.Items.Count; i++) 
					{
						oItem = (ListObject)cbPartition.Items[i];
						if (oItem.GetId() == nValue) 
						{
							cbPartition.SelectedIndex = i;
							break;
						}
					}
				}

				if (oAttrList.ContainsKey("cmatCallClassId")) 
				{
					nValue = int.Parse(((CAttribute)oAttrList["cmatCallClassId"]).Value);
					for (int i=0; i<cbPartitionAccessList.Items.Count; i++) 
					{
						oItem = (ListObject)cbPartitionAccessList.Items[i];
						if (oItem.GetId() == nValue) 
						{
							cbPartitionAccessList.SelectedIndex = i;
							break;
						}
					}
				}

				// cmatTranslation
				
				if (oAttrList.ContainsKey("cmatTranslation")) 
				{
					// The value holds "&"-separated key=value parts, e.g. "calling=3&called=7"
					// gives nCalling 3 and nCalled 7. An empty string returned for a key is
					// treated as absent and leaves that id at -1.
					string sValue = ((CAttribute)oAttrList["cmatTranslation"]).Value;
					CAttributeTokenizer		oTokenizer = new CAttributeTokenizer(sValue,"&");
					
					string sCalling = "";
					string sCalled = "";
					int nCalling = -1;
					int nCalled = -1;
					
					sCalling = oTokenizer.GetKeyByValue("calling", "=");
					
					if (sCalling.CompareTo("") != 0)
						nCalling = int.Parse(sCalling);
					
					sCalled = oTokenizer.GetKeyByValue("called", "=");
					if (sCalled.CompareTo("") != 0)
						nCalled = int.Parse(sCalled);
					
					m_oTranslation.CalledId = nCalled;
					m_oTranslation.CallingId = nCalling;
				}
				
				// CheckBox Init
				
				if (oAttrList.ContainsKey("cmatIsEmergency")) 
				{
					// Only the exact text "TRUE" checks the box; any other value clears it.
					string sValue = ((CAttribute)oAttrList["cmatIsEmergency"]).Value;

					if (sValue.CompareTo("TRUE")==0) 
					{
						ckEmergency.Checked = true;
					} 
					else 
					{
						ckEmergency.Checked = false;
					}
				}

				if (oAttrList.ContainsKey("cmatProps")) 
				{
					// Holds both flags, e.g. "block=TRUE&outside.tone=FALSE"; each box is checked
					// only when its part is exactly "TRUE".
					string sValue = ((CAttribute)oAttrList["cmatProps"]).Value;
					CAttributeTokenizer		oTokenizer = new CAttributeTokenizer(sValue,"&");
					
					String sOutTone = oTokenizer.GetKeyByValue("outside.tone", "=");
					if (sOutTone.CompareTo("TRUE") == 0)
					{
						ckOutsideDialTone.Checked = true;
					}
					else
					{
						ckOutsideDialTone.Checked = false;
					}
					
					String sBlock = oTokenizer.GetKeyByValue("block", "=");
					if (sBlock.CompareTo("TRUE") == 0)
					{
						ckBlockThisPattern.Checked = true;
					}
					else
					{
						ckBlockThisPattern.Checked = false;
					}
				}
			}
			catch (Exception ex) 
			{
				throw ex;
			}		
			// Refreshes the Edit links again, now that selections have been taken from the stored
			// entry.
			changedAllCombo();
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
			this.tbTranslationPattern = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.m_oTranslation = new weltedex.ui.component.SetTranslation();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.cbPartition = new weltedex.share.control.CComboBox();
			this.cbPartitionAccessList = new weltedex.share.control.CComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ckOutsideDialTone = new weltedex.share.control.CCheckBox();
			this.ckEmergency = new weltedex.share.control.CCheckBox();
			this.ckBlockThisPattern = new weltedex.share.control.CCheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.llPartitionAccessList = new System.Windows.Forms.LinkLabel();
			this.llPartition = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
				// 
				// label1
				// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(113, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Translation Pattern";
				// 
				// tbTranslationPattern
				// 
			this.tbTranslationPattern.Location = new System.Drawing.Point(152, 24);
			this.tbTranslationPattern.Name = "tbTranslationPattern";
			this.tbTranslationPattern.Size = new System.Drawing.Size(120, 21);
			this.tbTranslationPattern.TabIndex = 1;
			this.tbTranslationPattern.Text = "";
				// 
				// label2
				// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 17);
			this.label2.TabIndex = 3;
			this.label2.Text = "Description";
				// 
				// label3
				// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(52, 17);
			this.label3.TabIndex = 4;
			this.label3.Text = "Partition";
				// 
				// label4
				// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 120);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(122, 17);
			this.label4.TabIndex = 5;
			this.label4.Text = "Partition Access List";
				// 
				// m_oTranslation
				// 
			this.m_oTranslation.Location = new System.Drawing.Point(24, 160);
			this.m_oTranslation.Name = "m_oTranslation";
			this.m_oTranslation.Size = new System.Drawing.Size(352, 88);
			this.m_oTranslation.TabIndex = 5;
				// 
				// tbDescription
				// 
			this.tbDescription.Location = new System.Drawing.Point(152, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(224, 21);
			this.tbDescription.TabIndex = 2;
			this.tbDescription.Text = "";
				// 
				// cbPartition
				// 
			this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartition.Location = new System.Drawing.Point(152, 88);
			this.cbPartition.Name = "cbPartition";
			this.cbPartition.Size = new System.Drawing.Size(176, 20);
			this.cbPartition.TabIndex = 3;
			this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
				// 
				// cbPartitionAccessList
				// 
			this.cbPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartitionAccessList.Location = new System.Drawing.Point(152, 112);
			this.cbPartitionAccessList.Name = "cbPartitionAccessList";
			this.cbPartitionAccessList.Size = new System.Drawing.Size(176, 20);
			this.cbPartitionAccessList.TabIndex = 4;
			this.cbPartitionAccessList.SelectedIndexChanged += new System.EventHandler(this.cbPartitionAccessList_SelectedIndexChanged);
				// 
				// label5
				// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(280, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(76, 17);
			this.label5.TabIndex = 11;
			this.label5.Text = "ex) 0[1-9]..";
				// 
				// ckOutsideDialTone
				// 
			this.ckOutsideDialTone.Location = new System.Drawing.Point(24, 264);
			this.ckOutsideDialTone.Name = "ckOutsideDialTone";
			this.ckOutsideDialTone.Size = new System.Drawing.Size(184, 24);
			this.ckOutsideDialTone.TabIndex = 10;
			this.ckOutsideDialTone.Text = "Provide Outside Dial Tone";
				// 
				// ckEmergency
				// 
			this.ckEmergency.Location = new System.Drawing.Point(24, 288);
			this.ckEmergency.Name = "ckEmergency";
			this.ckEmergency.TabIndex = 11;
			this.ckEmergency.Text = "Emergency";
				// 
				// ckBlockThisPattern
				// 
			this.ckBlockThisPattern.Location = new System.Drawing.Point(24, 312);
			this.ckBlockThisPattern.Name = "ckBlockThisPattern";
			this.ckBlockThisPattern.Size = new System.Drawing.Size(144, 24);
			this.ckBlockThisPattern.TabIndex = 12;
			this.ckBlockThisPattern.Text = "Block this Pattern";
				// 
				// btnOk
				// 
			this.btnOk.Location = new System.Drawing.Point(120, 352);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 20;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
				// 
				// btnCancel
				// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 352);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 21;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
				// 
				// llPartitionAccessList
				// 
			this.llPartitionAccessList.AutoSize = true;
			this.llPartitionAccessList.Location = new System.Drawing.Point(336, 115);
			this.llPartitionAccessList.Name = "llPartitionAccessList";
			this.llPartitionAccessList.Size = new System.Drawing.Size(27, 17);
			this.llPartitionAccessList.TabIndex = 55;
			this.llPartitionAccessList.TabStop = true;
			this.llPartitionAccessList.Text = "Edit";
			this.llPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartitionAccessList_LinkClicked);
				// 
				// llPartition
				// 
			this.llPartition.AutoSize = true;
			this.llPartition.Location = new System.Drawing.Point(336, 91);
			this.llPartition.Name = "llPartition";
			this.llPartition.Size = new System.Drawing.Size(27, 17);
			this.llPartition.TabIndex = 54;
			this.llPartition.TabStop = true;
			this.llPartition.Text = "Edit";
			this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
				// 
				// TranslationPatternPropertiesFrm
				// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 389);
			this.Controls.Add(this.llPartitionAccessList);
			this.Controls.Add(this.llPartition);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.ckBlockThisPattern);
			this.Controls.Add(this.ckEmergency);
			this.Controls.Add(this.ckOutsideDialTone);
			this.Controls.Add(this.cbPartitionAccessList);
			this.Controls.Add(this.cbPartition);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbTranslationPattern);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.m_oTranslation);
			this.Name = "TranslationPatternPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Translation Pattern Properties";
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// helper method to validate the inputdata in panel
        /// </summary>
        private bool IsValidateInputField()
        {
            // The duplicate lookup runs before the checks so its result is ready. The checks then
            // run in a fixed order: empty text, pattern format, duplicate in the same partition
            // (always rejected) and duplicate in another partition (confirmed by the user). The
            // first check that fails shows its message and returns false.
            try 
			{
				string sPtn = "";
				// Index 0 counts as no partition, so the lookup gets an empty partition id.
				if (cbPartition.SelectedIndex > 0) 
				{
					sPtn = ((ListObject)cbPartition.SelectedItem).GetId().ToString();
				}
				AddressResult nResult = AddressResult.arNotDuplicate;
				// The duplicate lookup runs only when the pattern text or the partition has
				// changed. An unchanged pattern in its partition is never compared against itself.
				if (tbTranslationPattern.isChanged() == true || cbPartition.isChanged() == true) {
					nResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, this.tbTranslationPattern.Text, sPtn);
				}
				if (tbTranslationPattern.Text.Length == 0)
				{
					this.tbTranslationPattern.Focus();
					MessageBox.Show(this, "Please enter to translation pattern.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				else if (Common.IsPatternChar(2, this.tbTranslationPattern.Text) == false)
				{
					MessageBox.Show(this, "Pattern Format Error! (" + this.tbTranslationPattern.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				else if (nResult == AddressResult.arDuplicateInPartition)
				{
					this.tbTranslationPattern.Focus();
					MessageBox.Show(this, "Already registered translation pattern (" + this.tbTranslationPattern.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				else if (tbTranslationPattern.isChanged() == true && nResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE) 
				{
					this.tbTranslationPattern.Focus();
					if (MessageBox.Show(this, "Already registered translation pattern (" + this.tbTranslationPattern.Text + ") in other partition.\r\nDo you want to update translation pattern?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
					{
						return false;
					}
				}
				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{  
			try 
			{
				if (IsValidateInputField() == true) 
				{
					// If no control has changed, the dialog closes without writing anything.
					if (Common.isChangedControl(this)==false) 
					{
						Close();
						return;
					}
					Hashtable oAttrList = new Hashtable();
					// Each attribute goes into the list only when Common.isUpdateAttribute
					// approves that control for the current mode.
					if (Common.isUpdateAttribute(this.m_oContentType, tbTranslationPattern)) 
					{
						oAttrList.Add("cmatAddressString", new CAttribute("cmatAddressString", tbTranslationPattern.Text, true));
					}
					
					if (Common.isUpdateAttribute(this.m_oContentType, tbDescription)) 
					{
						// An empty description is left out on add and deleted from the entry on
						// modify; the partition, access list and translation below follow the same
						// rule.
						if (tbDescription.Text.Length > 0) 
						{
							oAttrList.Add("description", new CAttribute("description", tbDescription.Text, false));
						} 
						else if (m_oContentType == ContentType.ctModify) 
						{
							oAttrList.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}

					if (m_oContentType == ContentType.ctAdd)
					{
						// cmatAddressT is written only when the entry is created, with a fixed
						// value.
						oAttrList.Add("cmatAddressT", new CAttribute("cmatAddressT", 8.ToString(), true));
					}
					if (Common.isUpdateAttribute(this.m_oContentType, cbPartition)) 
					{
						// Index 0 counts as no selection, as in validation.
						if (cbPartition.SelectedIndex > 0) 
						{
							oAttrList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));
						} 
						else if (m_oContentType == ContentType.ctModify) 
						{
							oAttrList.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
						}
					}

					if (Common.isUpdateAttribute(this.m_oContentType, cbPartitionAccessList)) 
					{
						if (cbPartitionAccessList.SelectedIndex > 0) 
						{
							oAttrList.Add("cmatCallClassId", new CAttribute("cmatCallClassId", ((ListObject)cbPartitionAccessList.SelectedItem).GetId().ToString(), false));
						} 
						else if (m_oContentType == ContentType.ctModify) 
						{
							oAttrList.Add("cmatCallClassId", new CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
						}
					}

					// cmatTranslation

					StringBuilder sbTransValue = new StringBuilder();
					
					// The translation widget uses -1 for "not set". Only set ids are written,
					// joined by "&": calling 3 and called 7 give "calling=3&called=7", called only
					// gives "called=7", and neither gives an empty string, which is left out on
					// add and deletes the stored value on modify.
					int nCallingId = m_oTranslation.CallingId;
					int nCalledId = m_oTranslation.CalledId;
					
					if (nCallingId != -1)
					{
						sbTransValue.Append("calling=" + nCallingId);
					}
					
					if (nCalledId != -1)
					{
						if(sbTransValue.Length != 0)
							sbTransValue.Append("&");
						
						sbTransValue.Append("called=" + nCalledId);
					}

					if (Common.isUpdateAttribute(this.m_oContentType, m_oTranslation)) 
					{
						if (sbTransValue.Length > 0) 
						{
							oAttrList.Add("cmatTranslation", new CAttribute("cmatTranslation", sbTransValue.ToString(), false));
						} 
						else if (m_oContentType == ContentType.ctModify) 
						{
							oAttrList.Add("cmatTranslation", new CAttribute("cmatTranslation", LdapModificationType.amtDelete));
						}
					}

					if (Common.isUpdateAttribute(this.m_oContentType, ckEmergency)) 
					{
						if (ckEmergency .Checked == true) 
						{
							oAttrList.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "TRUE", false));
						} 
						else 
						{
							oAttrList.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "FALSE", false));
						}
					}
					
					// The string always holds both flags, block first, e.g. only Block checked
					// gives "block=TRUE&outside.tone=FALSE". It is written whole when
					// isUpdateAttribute approves either checkbox, so one changed flag rewrites
					// both.
					StringBuilder sbCmatProp = new StringBuilder();
					
					if (ckBlockThisPattern.Checked == true) 
					{
						sbCmatProp.Append("block=").Append("TRUE");
					}
					else
					{
						sbCmatProp.Append("block=").Append("FALSE");
					}
					
					if (ckOutsideDialTone.Checked == true) 
					{
						sbCmatProp.Append("&outside.tone=").Append("TRUE");
					}
					else
					{
						sbCmatProp.Append("&outside.tone=").Append("FALSE");
					}
					
					if (Common.isUpdateAttribute(this.m_oContentType, new IDataModel[]{ckBlockThisPattern, ckOutsideDialTone}))
					{
						oAttrList.Add("cmatProps", new CAttribute("cmatProps", sbCmatProp.ToString(), false));
					}

					if (m_oContentType == ContentType.ctAdd) 
					{
						//Check Tag
						OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
						// The tag is one past the counter's MaxId, e.g. MaxId 41 gives "42"; it is
						// stored as cmatTag and also passed as the naming value to
						// createCommonEntry.
						string sCounter = (oCounter.MaxId + 1).ToString();
						oAttrList.Add("cmatTag", new CAttribute("cmatTag", sCounter, true));
						// Add Tag

						CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_TRANSLATION_PATTERN, "cmatTag", sCounter, "cmocAddress", oAttrList);
						// The count information is updated only after the entry has been created.
						oCounter.UpdateCountInfo();
						if (m_oFrame != null) 
						{
							// New row columns: position (item count + 1), pattern, partition text
							// or null when index 0 is selected, and description.
							string[] sTemp = {(m_oFrame.GetListControl().Items.Count+1).ToString(), this.tbTranslationPattern.Text, (cbPartition.SelectedIndex > 0 ? this.cbPartition.Text : null), this.tbDescription.Text};
							m_oFrame.GetListControl().Items.Add(new MnmItem(sTemp, oLdapEntry));
						}
					} 
					else if (m_oContentType == ContentType.ctModify) 
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oAttrList);
						if (m_oFrame != null) 
						{
							// The row being edited is taken to be the list's first selected item;
							// its pattern, partition and description columns are refreshed.
							MnmItem oItem = (MnmItem)m_oFrame.GetListControl().SelectedItems[0];
							oItem.SubItems[1].Text = this.tbTranslationPattern.Text;
							oItem.SubItems[2].Text = (cbPartition.SelectedIndex > 0 ? this.cbPartition.Text : "");
							oItem.SubItems[3].Text = this.tbDescription.Text;
						}
					}
					// Runs after either the create or the modify path, and before the dialog
					// closes.
					Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
					Close();
				}
			} 
			catch (Exception ex) 
			{
				// On any exception the error is logged and shown, then passed to TimeoutRestart;
				// Close is not called, so the dialog stays open.
				DebugView.Debug.println(ex.ToString());
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode,ex.Message); 
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject	oListObj;

			// Items with id -1 or 0 are skipped; otherwise the partition editor opens modally on
			// the item's entry DN, with no owning list form.
			oListObj = (ListObject)cbPartition.SelectedItem;
			if (oListObj!=null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{
				PartitionPropertiesFrm		frm;

				frm = new PartitionPropertiesFrm(null, m_oServerNode, oListObj.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		private void llPartitionAccessList_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject	oListObj;

			// Uses the same id rule as the partition link, but opens the call class editor for the
			// access list entry.
			oListObj = (ListObject)cbPartitionAccessList.SelectedItem;
			if (oListObj!=null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{
				CallClassPropertiesFrm		frm;

				frm = new CallClassPropertiesFrm(null, m_oServerNode, oListObj.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject	oListObj;

			// The link is enabled only for a selected item whose id is neither -1 nor 0, the same
			// rule the link handler checks.
			oListObj = (ListObject)cbPartition.SelectedItem;
			if (oListObj!=null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{
				llPartition.Enabled = true;
			}
			else
			{
				llPartition.Enabled = false;
			}			
		}

		private void cbPartitionAccessList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject	oListObj;

			oListObj = (ListObject)cbPartitionAccessList.SelectedItem;
			if (oListObj!=null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{
				llPartitionAccessList.Enabled = true;
			}
			else
			{
				llPartitionAccessList.Enabled = false;
			}			
		}

		private void changedAllCombo()
		{
			// Both handlers ignore their arguments, so passing null is enough to refresh the two
			// links.
			cbPartition_SelectedIndexChanged(null, null);
			cbPartitionAccessList_SelectedIndexChanged(null, null);
		}

		
	}
}
