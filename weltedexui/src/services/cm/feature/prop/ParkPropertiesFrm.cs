/*
 * Creates or edits a park number entry in the directory reached through the server node's Ldap.
 * The first constructor fills the partition and address pool combos; the path constructor chains
 * to it, reads the entry at that path and preselects the matching controls. Ok validates the
 * number, collects only the changed fields as CAttribute values, then either creates a new entry
 * under the park pool path or writes to the current path, and mirrors the result into the parent
 * frame's list. The partition selection decides whether the Edit link is enabled.
 */
namespace weltedex.ui.services.cm.feature.prop
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	using weltedex.ldap;
	using weltedex.comm;
	using weltedex.share;
	using weltedex.share.control;
	using weltedex.ui;
	using weltedex.ui.search;
	using weltedex.ui.services.cm.dialplan;
	using weltedex.ui.services.cm.dialplan.prop;

	
	/// <summary>
	/// Summary description for ParkPropertiesFrm.
	/// </summary>
	public class ParkPropertiesFrm : System.Windows.Forms.Form
	{
		// constructor, destructor
		public ParkPropertiesFrm(ParkFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_oServerNode = oServerNode;
				m_frame = frame;

				InitializeComponent();

				// Both combos are filled here so that the modify constructor, which runs after
				// this one, can search their items for the stored partition and pool ids.
				CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
				CmDataFactory.loadAddressPoolCombo(((DServer)m_oServerNode.DS).Ldap, ref cbAddressPool);
			}
			catch (Exception ex)	
			{
				throw ex;
			}
			// Brings the Edit link's enabled state in line with whatever the partition combo holds
			// after loading.
			changedAllCombo();
		}

		public ParkPropertiesFrm(ParkFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			//Modify Mode
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			
			try
			{
				// Attributes missing from the returned table leave their controls at the add-mode
				// defaults.
				Hashtable htAttributes = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				if (htAttributes.ContainsKey("cmatAddressString"))
				{
					tbParkAddressName.Text = ((CAttribute)htAttributes["cmatAddressString"]).Value;
					// Keeps the loaded number so validation can tell whether the user changed it.
					// An unchanged number in an unchanged partition is not checked for duplicates
					// again.
					m_sOldParkNumber  = tbParkAddressName.Text;
				}
				if(htAttributes.ContainsKey("description"))
					tbDescription.Text = ((CAttribute)htAttributes["description"]).Value;
				
				int nId;
				ListObject oItem;

				if(htAttributes.ContainsKey("cmatPartitionId"))
				{	
					// A stored id with no matching combo item leaves the selection as loaded; a
					// non-numeric id makes Parse throw, and the exception reaches the caller.
					nId = Int32.Parse(((CAttribute)htAttributes["cmatPartitionId"]).Value);
					for(int i=0;i<cbPartition.Items.Count;i++)
					{
						oItem = (ListObject)cbPartition.Items[i];
						if(oItem.GetId() == nId)
						{
							cbPartition.SelectedIndex = i;
							break;
						}
					}
				}

				if (htAttributes.ContainsKey("cmatAddrPoolId"))
				{
					nId = Int32.Parse(((CAttribute)htAttributes["cmatAddrPoolId"]).Value);
					for(int i=0; i<cbAddressPool.Items.Count; i++)
					{
						oItem = (ListObject)cbAddressPool.Items[i];
						if(oItem.GetId() == nId)
						{
							cbAddressPool.SelectedIndex = i;
							break;
						}
					}
				}
			}
			catch (Exception ex)	
			{
				throw ex;
			}
			// Run again because the stored partition may have been selected above, after the first
			// constructor's call.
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
			label1 = new System.Windows.Forms.Label();
			tbParkAddressName = new weltedex.share.control.CTextBox();
			label2 = new System.Windows.Forms.Label();
			tbDescription = new weltedex.share.control.CTextBox();
			btnCancel = new System.Windows.Forms.Button();
			btnOk = new System.Windows.Forms.Button();
			label3 = new System.Windows.Forms.Label();
			cbPartition = new weltedex.share.control.CComboBox();
			label9 = new System.Windows.Forms.Label();
			llPartition = new System.Windows.Forms.LinkLabel();
			label16 = new System.Windows.Forms.Label();
			cbAddressPool = new weltedex.share.control.CComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Park Number";
			// 
			// tbParkAddressName
			// 
			this.tbParkAddressName.Location = new System.Drawing.Point(128, 16);
			this.tbParkAddressName.Name = "tbParkAddressName";
			this.tbParkAddressName.Size = new System.Drawing.Size(144, 21);
			this.tbParkAddressName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(128, 86);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(232, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnOk.Location = new System.Drawing.Point(112, 120);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 24);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(278, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 12);
			this.label3.TabIndex = 8;
			this.label3.Text = "<[0-9][]>";
			// 
			// cbPartition
			// 
			this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartition.Location = new System.Drawing.Point(128, 40);
			this.cbPartition.Name = "cbPartition";
			this.cbPartition.Size = new System.Drawing.Size(144, 20);
			this.cbPartition.TabIndex = 2;
			this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(24, 45);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(50, 12);
			this.label9.TabIndex = 23;
			this.label9.Text = "Partition";
			// 
			// llPartition
			// 
			this.llPartition.AutoSize = true;
			this.llPartition.Location = new System.Drawing.Point(279, 45);
			this.llPartition.Name = "llPartition";
			this.llPartition.Size = new System.Drawing.Size(26, 12);
			this.llPartition.TabIndex = 27;
			this.llPartition.TabStop = true;
			this.llPartition.Text = "Edit";
			this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(23, 67);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(81, 12);
			this.label16.TabIndex = 67;
			this.label16.Text = "Address Pool";
			// 
			// cbAddressPool
			// 
			this.cbAddressPool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAddressPool.Location = new System.Drawing.Point(128, 63);
			this.cbAddressPool.Name = "cbAddressPool";
			this.cbAddressPool.Size = new System.Drawing.Size(144, 20);
			this.cbAddressPool.TabIndex = 66;
			// 
			// ParkPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(386, 159);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.cbAddressPool);
			this.Controls.Add(this.llPartition);
			this.Controls.Add(this.cbPartition);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbParkAddressName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ParkPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Park Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		#region field
		private ParkFrm m_frame;
		/// <summary>
		/// Stays ctAdd unless the path constructor switches it to ctModify; validation and saving
		/// branch on it.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		private weltedex.share.MenuNode m_oServerNode;
		/// <summary>
		/// Path of the entry being edited; it stays empty in add mode and is used only when saving
		/// a modification.
		/// </summary>
		private string m_sCurrentPath = "";
		private string m_sOldParkNumber = "";

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbParkAddressName;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label3;
		private weltedex.share.control.CComboBox cbPartition;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.LinkLabel llPartition;
		private System.Windows.Forms.Label label16;
		private weltedex.share.control.CComboBox cbAddressPool;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion


		#region event
		/// <summary>
		/// Runs the duplicate lookup first, then the empty, pattern and range checks, then acts on
		/// the lookup result. It shows a warning and returns false at the first failure; true lets
		/// the caller save.
		/// </summary>
		private bool IsValidateInputField()
		{
			try
			{
				string sPartitionId = "";
				// Index 0 counts as no partition, so the lookup gets an empty partition id.
				if(cbPartition.SelectedIndex > 0)
					sPartitionId = ((ListObject)cbPartition.SelectedItem).GetId().ToString();
				
				AddressResult result = AddressResult.arNotDuplicate;
				// Runs the in-use lookup for a new entry, or for a modified entry whose number
				// differs from the loaded one or whose partition changed. Otherwise the result
				// stays arNotDuplicate and every duplicate branch below is skipped.
				if (m_oContentType == ContentType.ctAdd || (m_oContentType == ContentType.ctModify && (String.Compare(m_sOldParkNumber, tbParkAddressName.Text)!=0 || cbPartition.isChanged())))
					result = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbParkAddressName.Text, sPartitionId);

				// This check comes after the lookup, so an empty number is still looked up before
				// being rejected.
				if(tbParkAddressName.Text.Length == 0)
				{
					MessageBox.Show(this,"Please enter to park address name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				if (Common.IsPatternChar(3, tbParkAddressName.Text) == false
					|| Common.IsParkAddressValidPattern(tbParkAddressName.Text) == false)
				{
					MessageBox.Show(this, "Pattern Format Error! ("+tbParkAddressName.Text+")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				if (Common.IsParkAddressValidRange(tbParkAddressName.Text) == false)
				{
					MessageBox.Show(this, "Pattern Range Error! ("+tbParkAddressName.Text+") park number max 100 limit.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// On add, a duplicate in the same partition always blocks; a duplicate elsewhere
				// only prompts when DISPLAY_WARNING_ADDRESS_DUPLICATE is set, and answering No
				// cancels.
				if (m_oContentType == ContentType.ctAdd && result == AddressResult.arDuplicateInPartition)
				{
					MessageBox.Show(this, "Already registered address number ("+tbParkAddressName.Text+").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				if (m_oContentType == ContentType.ctAdd && result == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
				{
					if (MessageBox.Show(this, "Already registered park number ("+tbParkAddressName.Text+") in other partition.\r\nDo you want to add park number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return false;
				}
				if (m_oContentType == ContentType.ctModify && (String.Compare(m_sOldParkNumber, tbParkAddressName.Text)!=0 || cbPartition.isChanged()) && result == AddressResult.arDuplicateInPartition)
				{
					MessageBox.Show(this, "Already registered address number ("+tbParkAddressName.Text+").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// Unlike the check above, this prompt needs the number itself to differ, so a
				// partition-only change that collides in another partition passes without asking.
				if (m_oContentType == ContentType.ctModify && String.Compare(m_sOldParkNumber, tbParkAddressName.Text)!=0 && result == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
				{
					if (MessageBox.Show(this, "Already registered park number ("+tbParkAddressName.Text+") in other partition.\r\nDo you want to add park number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return false;
				}
				
				return true;
			}
			catch (Exception ex)	
			{
				throw ex;
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidateInputField())
				{
					// If no control changed, the dialog closes without writing anything.
					if (Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}
					Hashtable htParameter = new Hashtable();
					
					if (Common.isUpdateAttribute(m_oContentType, tbParkAddressName))
					{
						htParameter.Add("cmatAddressString", new CAttribute("cmatAddressString", tbParkAddressName.Text, true));
					}
					if (Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						// An empty description is sent as a delete in modify mode and simply left
						// out on add.
						if(tbDescription.Text.Length > 0)
							htParameter.Add("description", new CAttribute("description", tbDescription.Text, false));
						else if (m_oContentType == ContentType.ctModify)
							htParameter.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
					}
					if (m_oContentType == ContentType.ctAdd)
					{
						// The address type is written only when creating; edits never change it.
						htParameter.Add("cmatAddressT", new CAttribute("cmatAddressT", ((int)AddressType.atPARK).ToString(), true));
					}
					if (Common.isUpdateAttribute(m_oContentType, cbPartition))
					{
						// Selecting the first item on modify removes the stored partition id
						// rather than writing one.
						if (cbPartition.SelectedIndex > 0)
						{
							htParameter.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));
						}
						else if (m_oContentType == ContentType.ctModify)
						{
							htParameter.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
						}
					}
					// Unlike the partition, the pool has no delete branch: it is written only when
					// an item is selected.
					if (Common.isUpdateAttribute(m_oContentType, cbAddressPool) && cbAddressPool.SelectedIndex >= 0)
					{
						htParameter.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", ((ListObject)cbAddressPool.SelectedItem).GetId().ToString(), false));
					}

					//Add Mode 
					if (m_oContentType == ContentType.ctAdd)
					{
						// The new tag is one above the counter's highest id, e.g. MaxId 7 gives
						// tag "8", and serves as the naming attribute under the park pool path.
						OrganizationEntryCounter oeCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
						string sId = (oeCounter.MaxId+1).ToString();
					
						htParameter.Add("cmatTag", new CAttribute("cmatTag", sId, true));

						string[] sObjClass = {"cmocAddress", "mdocMediaAddr"};
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PARK_POOL, "cmatTag", sId, sObjClass, htParameter);

						// The count is updated only after createCommonEntry returns, so a failed
						// create leaves the counter as it was.
						oeCounter.UpdateCountInfo();
						if (m_frame != null)
						{
							// Row columns are position (current count plus one), number, partition
							// and description; the partition column stays blank when the combo
							// shows "N/A".
							string[] items = {(m_frame.GetListControl().Items.Count+1).ToString(), tbParkAddressName.Text, "", tbDescription.Text};
							if(cbPartition.Text.CompareTo("N/A")!=0)
								items[2] = cbPartition.Text;
							m_frame.GetListControl().Items.Add(new MnmItem(items, oEntry));
						}
					}
					//Modify Mode 
					else if (m_oContentType == ContentType.ctModify)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, htParameter);
						if (m_frame != null)
						{
							// Assumes the frame's first selected row is the entry being edited;
							// the list row is updated only from the form's values, not reread from
							// the directory.
							MnmItem item = (MnmItem)m_frame.GetListControl().SelectedItems[0];
							item.SubItems[1].Text = tbParkAddressName.Text;
							if(cbPartition.Text.CompareTo("N/A")!=0)
								item.SubItems[2].Text = cbPartition.Text;
							item.SubItems[3].Text = tbDescription.Text;
						}
					}
					
					// Both add and modify end by updating the last-modified attribute on the
					// addresses path before closing.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
					this.Close();
				}
			}
			catch (Exception ex)	
			{
				// On any failure the message is shown, handed to TimeoutRestart, and the dialog
				// stays open.
				System.Windows.Forms.MessageBox.Show(ex.Message);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject oObject = (ListObject)cbPartition.SelectedItem;
			// Ids -1 and 0 are treated as no real partition, so nothing opens for them.
			if(oObject != null && oObject.GetId() != -1 && oObject.GetId() != 0)
			{
				// The partition dialog gets a null frame, so it has no list of its own to update.
				PartitionPropertiesFrm frm = new PartitionPropertiesFrm((PartitionFrm)null, m_oServerNode, oObject.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oObject = (ListObject)cbPartition.SelectedItem;
			// Same id rule as the link handler, so the link is only enabled when clicking it would
			// open a dialog.
			if(oObject != null && oObject.GetId() != -1 && oObject.GetId() != 0)
			{
				llPartition.Enabled = true;
			}
			else
			{
				llPartition.Enabled = false;
			}
		}
		#endregion


		#region private method
		private void changedAllCombo()
		{
			// Passing nulls works because the handler reads only the combo, not its arguments.
			cbPartition_SelectedIndexChanged(null, null);
		}
		#endregion
	}
}
