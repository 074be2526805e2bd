/*
 * Creates or updates one device pool entry in the LDAP directory reached through the server node's
 * DServer. The first constructor fills the three reference combos from directory searches, each
 * starting with an "N/A" item. The path constructor then reads the existing entry and selects the
 * matching items, so LoadCombo always runs before SelectCombo. On OK the input is validated and
 * only changed fields are gathered into an attribute table. The entry is then created with a fresh
 * apatTag or modified in place, the owning frame's list view is updated, and the last-modified
 * marker is refreshed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Adds (first constructor) or edits (second constructor) a device pool (cmocDevicePool under
	/// PATH_DEVICE_POOL): its name, description, region (apatRegionId), call manager preference
	/// (cmatPrefProfileId) and directory preference (apatDirPrefProfileId).
	/// </summary>
	public class DevicePoolPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owning list frame; it may be null, in which case no list view row is added or changed.
		/// </summary>
		private DevicePoolFrm m_oFrame;
		private weltedex.share.MenuNode m_oServerNode;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private weltedex.share.control.CTextBox tbName;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CComboBox cbRegion;
		private weltedex.share.control.CComboBox cbCmPreference;
		private weltedex.share.control.CComboBox cbDirPreference;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Starts as ctAdd and becomes ctModify in the path constructor or after a successful add;
		/// it decides whether empty values are omitted or sent as deletes.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		/// <summary>
		/// DN of the entry being edited; empty until the path constructor sets it or an add
		/// succeeds.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// Name as loaded from the entry; it stays empty in add mode, so every new name goes
		/// through the duplicate check.
		/// </summary>
		private string m_sOldName = "";
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DevicePoolPropertiesFrm(DevicePoolFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// The combos are filled here rather than in the path constructor so both modes offer
			// the same choices.
			weltedex.ldap.CManager oLdap = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap;
			LoadCombo(oLdap, this.cbRegion, "(objectClass=apocRegion)", weltedex.comm.Common.PATH_REGIONS, "apatTag");
			LoadCombo(oLdap, this.cbCmPreference, "(objectClass=cmocPrefProfile)", weltedex.comm.Common.PATH_PREFERENCE_PROFILES, "cmatTag");
			LoadCombo(oLdap, this.cbDirPreference, "(objectClass=apocDirPrefProfile)", weltedex.comm.Common.PATH_GLOBAL_PREF_PROFILE, "apatTag");
		}

		public DevicePoolPropertiesFrm(DevicePoolFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = weltedex.comm.ContentType.ctModify;
			this.Text = "Device Pool Properties";

			// Attributes missing from the entry leave the designer defaults, and their combos stay
			// on "N/A".
			Hashtable oAttrs = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
			if(oAttrs.ContainsKey("cn"))
			{
				this.tbName.Text = ((weltedex.ldap.CAttribute)oAttrs["cn"]).Value;
				m_sOldName = this.tbName.Text;
			}
			if(oAttrs.ContainsKey("description"))
				this.tbDescription.Text = ((weltedex.ldap.CAttribute)oAttrs["description"]).Value;

			SelectCombo(this.cbRegion, oAttrs, "apatRegionId");
			SelectCombo(this.cbCmPreference, oAttrs, "cmatPrefProfileId");
			SelectCombo(this.cbDirPreference, oAttrs, "apatDirPrefProfileId");
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tbName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.cbRegion = new weltedex.share.control.CComboBox();
			this.cbCmPreference = new weltedex.share.control.CComboBox();
			this.cbDirPreference = new weltedex.share.control.CComboBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbName);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbDescription);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.cbRegion);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.cbCmPreference);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.cbDirPreference);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 168);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Device Pool Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(160, 20);
			this.tbName.MaxLength = 64;
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(240, 21);
			this.tbName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(160, 48);
			this.tbDescription.MaxLength = 128;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(240, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Region";
			// 
			// cbRegion
			// 
			this.cbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRegion.Location = new System.Drawing.Point(160, 76);
			this.cbRegion.Name = "cbRegion";
			this.cbRegion.Size = new System.Drawing.Size(240, 20);
			this.cbRegion.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 108);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Call Manager Preference";
			// 
			// cbCmPreference
			// 
			this.cbCmPreference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCmPreference.Location = new System.Drawing.Point(160, 104);
			this.cbCmPreference.Name = "cbCmPreference";
			this.cbCmPreference.Size = new System.Drawing.Size(240, 20);
			this.cbCmPreference.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 136);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Directory Preference";
			// 
			// cbDirPreference
			// 
			this.cbDirPreference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDirPreference.Location = new System.Drawing.Point(160, 132);
			this.cbDirPreference.Name = "cbDirPreference";
			this.cbDirPreference.Size = new System.Drawing.Size(240, 20);
			this.cbDirPreference.TabIndex = 9;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(264, 188);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(348, 188);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// DevicePoolPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 222);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DevicePoolPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add a New Device Pool";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// "N/A" (id -1) first, then the entries under sBase keyed by their numeric sTagAttr.
		/// </summary>
		private void LoadCombo(weltedex.ldap.CManager oLdap, CComboBox oCombo, string sFilter, string sBase, string sTagAttr)
		{
			oCombo.Items.Clear();
			// The "N/A" item is always index 0, which the final SelectedIndex reset and
			// SelectCombo's fallback depend on.
			oCombo.Items.Add(new ListObject(-1, "N/A"));
			try
			{
				ArrayList oList = oLdap.searchDirectory(sFilter, sBase);
				for(int i = 0; i < oList.Count; i++)
				{
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)oList[i];
					// Entries lacking either the tag or cn are skipped rather than shown with a
					// blank label or id.
					if(!oEntry.Attributes.ContainsKey(sTagAttr) || !oEntry.Attributes.ContainsKey("cn"))
						continue;
					// A tag that int.Parse cannot read throws, and the catch below then ends the
					// loop, keeping only the items added before it.
					oCombo.Items.Add(new ListObject(int.Parse(((weltedex.ldap.CAttribute)oEntry.Attributes[sTagAttr]).Value),
						((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value, oEntry));
				}
			}
			catch(Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
			// Reset even after a failed search, so the combo always has a selection.
			oCombo.SelectedIndex = 0;
		}

		private void SelectCombo(CComboBox oCombo, Hashtable oAttrs, string sAttr)
		{
			if(!oAttrs.ContainsKey(sAttr))
				return;

			// The match is by the id's decimal string: a stored "12" selects the item whose
			// GetId() is 12, and no match leaves index 0 ("N/A").
			string sId = ((weltedex.ldap.CAttribute)oAttrs[sAttr]).Value;
			for(int i = 0; i < oCombo.Items.Count; i++)
			{
				if(((ListObject)oCombo.Items[i]).GetId().ToString().CompareTo(sId) == 0)
				{
					oCombo.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// A reference is written when one is chosen; "N/A" on an existing pool removes it.
		/// </summary>
		private void AddReference(Hashtable oHash, CComboBox oCombo, string sAttr)
		{
			// When isUpdateAttribute says this combo needs no write for the current mode, the
			// attribute is left out of the table entirely.
			if(!weltedex.comm.Common.isUpdateAttribute(m_oContentType, oCombo))
				return;

			ListObject oItem = (ListObject)oCombo.SelectedItem;
			// Only ids above zero count as a choice, so "N/A" (-1) writes nothing on add and an
			// amtDelete modification on edit.
			if(oItem != null && oItem.GetId() > 0)
				oHash.Add(sAttr, new weltedex.ldap.CAttribute(sAttr, oItem.GetId().ToString(), false));
			else if(m_oContentType == weltedex.comm.ContentType.ctModify)
				oHash.Add(sAttr, new weltedex.ldap.CAttribute(sAttr, weltedex.ldap.LdapModificationType.amtDelete));
		}

		private bool IsValidateInputField()
		{
			// Whitespace-only names are rejected, and the name later stored as cn is the trimmed
			// text.
			if(this.tbName.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "Please enter to device pool name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbName.Focus();
				return false;
			}
			if(weltedex.comm.Common.IsSpecificChar(this.tbName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a device pool name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbName.Focus();
				return false;
			}
			// The duplicate check is skipped when the name is unchanged, so an edit never clashes
			// with the pool itself.
			if(m_sOldName.CompareTo(this.tbName.Text) != 0
				&& weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_DEVICE_POOL, "cn", this.tbName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + this.tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbName.Focus();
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

				// Nothing changed: the dialog closes without writing and without setting
				// DialogResult to OK.
				if(weltedex.comm.Common.isChangedControl(this) == false)
				{
					this.Close();
					return;
				}

				weltedex.ldap.CManager oLdap = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap;
				Hashtable oHash = new Hashtable();
				if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.tbName))
					oHash.Add("cn", new weltedex.ldap.CAttribute("cn", this.tbName.Text.Trim(), false));
				if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.tbDescription))
				{
					// An emptied description becomes a delete only on edit; on add the attribute
					// is simply omitted.
					if(this.tbDescription.Text.Length > 0)
						oHash.Add("description", new weltedex.ldap.CAttribute("description", this.tbDescription.Text, false));
					else if(m_oContentType == weltedex.comm.ContentType.ctModify)
						oHash.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
				}
				AddReference(oHash, this.cbRegion, "apatRegionId");
				AddReference(oHash, this.cbCmPreference, "cmatPrefProfileId");
				AddReference(oHash, this.cbDirPreference, "apatDirPrefProfileId");

				if(m_oContentType == weltedex.comm.ContentType.ctAdd)
				{
					// getUid derives the new apatTag from the existing apatTag values under
					// PATH_DEVICE_POOL, and the same tag is also passed to createCommonEntry.
					string sTag = oLdap.getUid(weltedex.comm.Common.PATH_DEVICE_POOL, "(apatTag=*)", "apatTag");
					oHash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sTag, true));
					weltedex.ldap.CLdapEntry oEntry = oLdap.createCommonEntry(weltedex.comm.Common.PATH_DEVICE_POOL, "apatTag", sTag, "cmocDevicePool", oHash);
					m_sCurrentPath = oEntry.getDn();

					if(m_oFrame != null)
					{
						string[] szItem = new string[3];
						// The new row's first column is its 1-based position, the current row
						// count plus one.
						szItem[0] = (m_oFrame.GetLvControl().Items.Count + 1).ToString();
						szItem[1] = this.tbName.Text.Trim();
						szItem[2] = this.tbDescription.Text;
						m_oFrame.GetLvControl().Items.Add(new MnmItem(szItem, oEntry));
					}
					// After a successful add the dialog holds the new DN in edit mode, so another
					// OK on this instance would modify rather than create again.
					m_oContentType = weltedex.comm.ContentType.ctModify;
				}
				else
				{
					// Only the collected attributes are sent; unchanged ones are not in the table.
					oLdap.setPropertyMultiValue(m_sCurrentPath, oHash);
					// The selected row is taken as the edited pool; columns 1 and 2 are name and
					// description.
					if(m_oFrame != null && m_oFrame.GetLvControl().SelectedItems.Count > 0)
					{
						MnmItem oItem = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
						oItem.SubItems[1].Text = this.tbName.Text.Trim();
						oItem.SubItems[2].Text = this.tbDescription.Text;
					}
				}
				// Runs after either write has succeeded, never when validation or the write
				// failed.
				weltedex.comm.Common.UpdateLastModAttr(oLdap, weltedex.comm.Common.PATH_DEVICE_POOL);

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch(Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				// On any failure the dialog stays open with its input, so the user can retry.
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// 통신 에러 체크후 재접속 태스크 재구동
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
