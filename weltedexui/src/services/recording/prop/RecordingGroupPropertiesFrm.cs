/*
 * Adds or edits one recording group entry in LDAP and the phone-number entries that link to it.
 * The first constructor builds the controls, loads the phone-number picker and fills the cluster
 * combo; the second also reads an existing entry and switches to modify mode. On OK the name is
 * checked, only changed attributes are written (a new entry gets a fresh tag), and the parent
 * frame's list row is added or refreshed. Removed numbers then lose recatRecordingGroupId, new
 * numbers get it, and lastmod is updated for both the group and address subtrees.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using static weltedex.debug.DebugView;
using weltedex.ui.component;
using weltedex.share.control;

namespace weltedex.ui.services.recording.prop
{
	/// <summary>
	/// Dialog for adding or editing one recording group (recocRecordingGroup under
	/// Common.PATH_RECORDING_GROUP: cn, description, cmatTag, cmatPrefProfileId = the recording
	/// cluster it records on), plus the phone numbers that point back to it through
	/// recatRecordingGroupId. Same shape as the recording group dialog.
	/// </summary>
	public class RecordingGroupPropertiesFrm : Form
	{
		#region Variable
		/// <summary>
		/// Its list view is updated after a save; checked for null before use.
		/// </summary>
		private RecordingGroupFrm m_frame = null;
		private MenuNode			m_oServerNode = null;
		/// <summary>
		/// Set to ctModify by the path constructor, and after the first successful add.
		/// </summary>
		private ContentType			m_oContentType = ContentType.ctAdd;
		private string				m_sCurrentPath = "";
		/// <summary>
		/// Lets the duplicate-name check be skipped when the name was not changed.
		/// </summary>
		private string				m_sOldName = "";
		/// <summary>
		/// The group's tag, written into recatRecordingGroupId of member numbers; empty until
		/// loaded or created.
		/// </summary>
		private string				m_sCmatTag = "";
		private weltedex.share.control.CTextBox tbDescription;
		/// <summary>
		/// Numbers that were members when the dialog opened, keyed by their cmatTag.
		/// </summary>
		private System.Collections.Hashtable m_oOldSelectedNumberHash = new System.Collections.Hashtable();
		private weltedex.share.control.CTextBox tbGroupName;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpPhoneNumber;
		private RegPhoneNumbers m_oRegPhoneNumbers;
		private System.Windows.Forms.Label lbCluster;
		private CComboBox cbCluster;
		#endregion

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Errors here are shown in a message box instead of thrown, so the dialog can still be
		/// built.
		/// </summary>
		public RecordingGroupPropertiesFrm(RecordingGroupFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_frame = frame;
				m_oServerNode = oServerNode;
				InitializeComponent();
				m_oRegPhoneNumbers.InitPhoneNumberList(m_oServerNode );
				LoadClusterCombo();
				
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

			m_oRegPhoneNumbers.SelectedList.addedItems();
		}

		/// <summary>
		/// The chained constructor runs first, so the cluster combo is already filled when the
		/// stored cluster is matched below.
		/// </summary>
		public RecordingGroupPropertiesFrm(RecordingGroupFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			try
			{
				Hashtable table = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(sPath );
				if(table.ContainsKey("cn")) 
				{
					this.tbGroupName.Text = ((CAttribute)table["cn"]).Value;
					m_sOldName = tbGroupName.Text;
				}
				if(table.ContainsKey("description")) this.tbDescription.Text = ((CAttribute)table["description"]).Value;
				if(table.ContainsKey("cmatPrefProfileId"))
				{
					string sClusterId = ((CAttribute)table["cmatPrefProfileId"]).Value;
					// Index 0 is the "N/A" entry, so the search starts at 1; with no match the
					// combo stays on "N/A".
					for(int i = 1; i < cbCluster.Items.Count; i++)
					{
						if(((ListObject)cbCluster.Items[i]).GetId().ToString() == sClusterId)
							cbCluster.SelectedIndex = i;
					}
				}
				if(table.ContainsKey("cmatTag"))
				{
					m_sCmatTag = ((CAttribute)table["cmatTag"]).Value;
					// Members are found by tag, so they can only be loaded once cmatTag is known.
					LoadRecordingGroupList(m_sCmatTag);
				}
				m_oRegPhoneNumbers.SelectedList.addedItems();
			}
			catch(Exception ex)
			{
				throw ex;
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
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbGroupName = new weltedex.share.control.CTextBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.tpPhoneNumber = new System.Windows.Forms.TabPage();
			this.m_oRegPhoneNumbers = new weltedex.ui.component.RegPhoneNumbers();
			this.lbCluster = new System.Windows.Forms.Label();
			this.cbCluster = new weltedex.share.control.CComboBox();
			this.tabControl1.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpPhoneNumber.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(152, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(328, 21);
			this.tbDescription.TabIndex = 1;
			this.tbDescription.Text = "";
			// 
			// tbGroupName
			// 
			this.tbGroupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbGroupName.Location = new System.Drawing.Point(152, 24);
			this.tbGroupName.Name = "tbGroupName";
			this.tbGroupName.Size = new System.Drawing.Size(328, 21);
			this.tbGroupName.TabIndex = 0;
			this.tbGroupName.Text = "";
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(24, 56);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.TabIndex = 14;
			this.lbDescription.Text = "Description";
			// 
			// lbCluster
			// 
			this.lbCluster.Location = new System.Drawing.Point(24, 84);
			this.lbCluster.Name = "lbCluster";
			this.lbCluster.Size = new System.Drawing.Size(120, 23);
			this.lbCluster.Text = "Recording Cluster";
			// 
			// cbCluster
			// 
			this.cbCluster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCluster.Location = new System.Drawing.Point(152, 76);
			this.cbCluster.Name = "cbCluster";
			this.cbCluster.Size = new System.Drawing.Size(328, 20);
			this.cbCluster.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 352);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(184, 352);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 13;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 8;
			this.label1.Text = "Recording Group Name";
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
			this.tabControl1.TabIndex = 15;
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.tbGroupName);
			this.tpGeneral.Controls.Add(this.lbDescription);
			this.tpGeneral.Controls.Add(this.label1);
			this.tpGeneral.Controls.Add(this.tbDescription);
			this.tpGeneral.Controls.Add(this.lbCluster);
			this.tpGeneral.Controls.Add(this.cbCluster);
			this.tpGeneral.Location = new System.Drawing.Point(4, 21);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(504, 311);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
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
			// RecordingGroupPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(528, 381);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "RecordingGroupPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Recording Group Properties";
			this.tabControl1.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpPhoneNumber.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Takes the group's cmatTag value, not its DN.
		/// </summary>
		private void LoadRecordingGroupList(string sRecordingGroupId )
		{
			try
			{
				//Begin Phone Number
				string sTag		= "";
				string sNumber	= "";
				// objectclass=cmocAddress 를 추가한 이유는 LDAP에 잘못 들어왔을 경우에 대비책.
				string sFilter = "(&(recatRecordingGroupId=" + sRecordingGroupId + ")(objectClass=cmocAddress))";

				// The objectClass term keeps entries under the phone path that are not addresses
				// out of the list even when they carry this recording group id.
				ArrayList entries = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory(sFilter,  Common.PATH_PHONE_NUM );
				for(int i=0; i < entries.Count; i++)
				{
					CLdapEntry entry =  (CLdapEntry)entries[i];

					sTag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
					sNumber = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;
					// Columns are number, partition name and user name; a name left blank means
					// the id was missing or not in the picker's hash.
					string [] sItem = {sNumber, "", ""};
					string sValue;
					if(entry.Attributes.ContainsKey("cmatPartitionId"))
					{
						sValue = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;
						if(this.m_oRegPhoneNumbers.PartitionHash.ContainsKey(sValue))
							sItem[1] = this.m_oRegPhoneNumbers.PartitionHash[sValue].ToString();
					}
					sItem[2] = "";
					if(entry.Attributes.ContainsKey("cmatuid"))
					{
						sValue = ((CAttribute)entry.Attributes["cmatuid"]).Value;
						if(this.m_oRegPhoneNumbers.UserHash.ContainsKey(sValue))
							sItem[2] = this.m_oRegPhoneNumbers.UserHash[sValue].ToString();
					}
					

					// The item's Id is the number's own tag, which is also its key in
					// m_oOldSelectedNumberHash.
					MnmItem oItem = new MnmItem(sItem, entry);
					oItem.Id = sTag;
					this.m_oRegPhoneNumbers.SelectedList.Items.Add(oItem);
					// Hashtable.Add throws on a repeated tag, and the rethrow makes the path
					// constructor fail.
					m_oOldSelectedNumberHash.Add(sTag, entry);
				}
				//End Phone Number
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// "N/A" and the recording clusters (apocPreference under PATH_RECORDING_PREFERENCE) by apatTag.
		/// </summary>
		private void LoadClusterCombo()
		{
			// "N/A" holds id -1 at index 0; btnOk_Click treats index 0 as no cluster.
			cbCluster.Items.Add(new ListObject(-1, "N/A"));
			ArrayList oClusters = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocPreference)", Common.PATH_RECORDING_PREFERENCE);
			for(int i = 0; i < oClusters.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oClusters[i];
				// Clusters missing apatTag or cn are skipped; a non-numeric apatTag makes
				// int.Parse throw.
				if(oEntry.Attributes.ContainsKey("apatTag") && oEntry.Attributes.ContainsKey("cn"))
					cbCluster.Items.Add(new ListObject(int.Parse(((CAttribute)oEntry.Attributes["apatTag"]).Value), ((CAttribute)oEntry.Attributes["cn"]).Value, oEntry));
			}
			cbCluster.SelectedIndex = 0;
		}

		private bool IsValidateInputField()
		{
			try
			{
				if(this.tbGroupName.Text.Length == 0)
				{
					this.tbGroupName.Focus();
					MessageBox.Show(this, "Please enter to recording group name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// In add mode m_sOldName is empty, so any non-empty name is checked for duplicates
				// under the recording group path.
				if(m_sOldName.CompareTo(((weltedex.share.control.CTextBox)this.tbGroupName).Text) != 0 && Common.IsDuplicateName(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_RECORDING_GROUP, "cn", ((weltedex.share.control.CTextBox)this.tbGroupName).Text))
				{
					MessageBox.Show(this, "Already exist same name '" + tbGroupName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tbGroupName.Focus();
					return false;
				}

				if(Common.IsSpecificChar(this.tbGroupName.Text))
				{
					MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a recording group name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tbGroupName.Focus();
					return false;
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
				if(IsValidateInputField())
				{
					// When no control changed, the dialog closes without writing, and the
					// phone-number updates below are skipped as well.
					if(!Common.isChangedControl(this))
					{
						Close();
						return;
					}
					Hashtable tableData = new Hashtable();
					if(Common.isUpdateAttribute(m_oContentType, this.tbGroupName))
					{
						tableData.Add("cn", new CAttribute("cn", tbGroupName.Text, true));
					}

					if(Common.isUpdateAttribute(m_oContentType, this.tbDescription))
					{
						// An emptied description is deleted only in modify mode; in add mode it is
						// left out.
						if(tbDescription.Text.Length > 0)
							tableData.Add("description", new CAttribute("description", tbDescription.Text, false));
						else if(m_oContentType == ContentType.ctModify)
							tableData.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
					}

					if(Common.isUpdateAttribute(m_oContentType, this.cbCluster))
					{
						// Choosing "N/A" removes the cluster link in modify mode and leaves it
						// unset in add mode.
						if(cbCluster.SelectedIndex > 0)
							tableData.Add("cmatPrefProfileId", new CAttribute("cmatPrefProfileId", ((ListObject)cbCluster.SelectedItem).GetId().ToString(), false));
						else if(m_oContentType == ContentType.ctModify)
							tableData.Add("cmatPrefProfileId", new CAttribute("cmatPrefProfileId", LdapModificationType.amtDelete));
					}

					string sValue;
					if(m_oContentType == ContentType.ctAdd)
					{
						// The new group's tag comes from getUid over existing cmatTag values; member
						// numbers store it in recatRecordingGroupId.
						sValue = ((DServer)this.m_oServerNode.DS).Ldap.getUid(Common.PATH_RECORDING_GROUP, "(cmatTag=*)", "cmatTag");
						ArrayList arLists = new ArrayList();
						// The tag is stored as a number in a list, while members get it below as
						// the plain string.
						arLists.Add(int.Parse(sValue));

						tableData.Add("cmatTag", new CAttribute("cmatTag", arLists, true));

						CLdapEntry entry = ((DServer)this.m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_RECORDING_GROUP, "cmatTag", sValue, "recocRecordingGroup", tableData);

						// Later saves from this dialog modify the new entry, and m_sCmatTag must
						// be set before the member loop below writes it.
						this.m_oContentType = ContentType.ctModify;
						this.m_sCurrentPath = entry.getDn();
						this.m_sCmatTag = sValue;

						if(this.m_frame != null)
						{
							// The new list row is numbered one past the current count; its fourth
							// column is left null.
							string [] strList = new string[4] {(this.m_frame.GetLvControl().Items.Count + 1).ToString(), tbGroupName.Text, tbDescription.Text, null};
							this.m_frame.GetLvControl().Items.Add(new MnmItem(strList, entry));
						}
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, tableData);
						if(this.m_frame != null)
						{
							// The edited group is taken to be the first selected item in the
							// frame's list.
							MnmItem oItem = (MnmItem)this.m_frame.GetLvControl().SelectedItems[0];
							oItem.SubItems[1].Text	= this.tbGroupName.Text;
							oItem.SubItems[2].Text	= this.tbDescription.Text;
						}
					}

					//Update lastmod attribute
					Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_RECORDING_GROUP);


					//Begin PhoneNumber
					for(int i=0; i<this.m_oRegPhoneNumbers.SelectedList.RemoveItems.Count;i++)
					{
						// A failure on one number is ignored so that the others are still
						// unlinked.
						MnmItem mnmItem =  (MnmItem)this.m_oRegPhoneNumbers.SelectedList.RemoveItems[i];
						try
						{
							((DServer)m_oServerNode.DS).Ldap.removeOneProperty(mnmItem.Entry.getDn(), "recatRecordingGroupId", m_sCmatTag);
						}
						catch(Exception) {}
					}

					// tableData is reused; clearing drops the group attributes so only
					// recatRecordingGroupId is sent to each new member.
					tableData.Clear();
					// Every new member gets the same one-attribute set, holding the current tag.
					tableData.Add("recatRecordingGroupId", new CAttribute("recatRecordingGroupId", m_sCmatTag, false));

					for(int i=0; i<this.m_oRegPhoneNumbers.SelectedList.NewItems.Count;i++)
					{
						MnmItem mnmItem =  (MnmItem)this.m_oRegPhoneNumbers.SelectedList.NewItems[i];
						try
						{
							((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(mnmItem.Entry.getDn(), tableData);
						}
						catch(Exception) {}
					}

					// Member links live on address entries, so that subtree's lastmod is updated
					// separately from the recording group one.
					Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
					//End PhoneNumber

					this.Close();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				// Any failure in saving is shown and passed, with this server node, to
				// Common.Main.TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
