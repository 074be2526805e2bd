/*
 * Creates or updates one location group entry, including its bandwidth limits, in the LDAP
 * directory of the server node's DServer. The Unlimited and Limited radio buttons decide which
 * bandwidth fields are editable through SetEnableField. The path constructor parses the stored
 * apatProps string back into those controls. On OK the name is validated, and when Limited is
 * chosen the three numeric bandwidth fields are checked as well. Changed values are then
 * collected, apatProps is rebuilt as one string, and the entry is created with a new apatTag or
 * modified before being mirrored into the owning frame's list view.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Adds (first constructor) or edits (second constructor) a location group (apocLocationGroup
	/// under PATH_LOCATION_GROUP): name, description and the bandwidth limits in apatProps, in the
	/// form a location stores them ("total.band=..&amp;audio.band=..&amp;video.band=..", total -1 =
	/// unlimited). Locations join a group through their own apatLocationGroupId.
	/// </summary>
	public class LocationGroupPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Total written when Unlimited is checked, and read back on load as meaning no limit.
		/// </summary>
		private const string BANDWITH_UNLIMITED = "-1";

		private LocationGroupFrm m_oFrame;
		private weltedex.share.MenuNode m_oServerNode;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private weltedex.share.control.CTextBox tbName;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CRadioButton rbUnlimited;
		private weltedex.share.control.CRadioButton rbTotal;
		private weltedex.share.control.CTextBox tbTotal;
		private System.Windows.Forms.GroupBox gbBandwidth;
		private weltedex.share.control.CTextBox tbAudioBandwidth;
		private weltedex.share.control.CTextBox tbVideoBandwidth;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// ctAdd until the path constructor or a successful add switches it to ctModify.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		private string m_sCurrentPath = "";
		/// <summary>
		/// Empty in add mode, so every new name goes through the duplicate check.
		/// </summary>
		private string m_sOldName = "";
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LocationGroupPropertiesFrm(LocationGroupFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// Syncs the enabled state with the designer default (Unlimited checked), so the limit
			// fields start disabled.
			this.SetEnableField(rbTotal.Checked);
		}

		public LocationGroupPropertiesFrm(LocationGroupFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = weltedex.comm.ContentType.ctModify;
			this.Text = "Location Group Properties";

			Hashtable oAttrs = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
			if(oAttrs.ContainsKey("cn"))
			{
				this.tbName.Text = ((weltedex.ldap.CAttribute)oAttrs["cn"]).Value;
				m_sOldName = this.tbName.Text;
			}
			if(oAttrs.ContainsKey("description"))
				this.tbDescription.Text = ((weltedex.ldap.CAttribute)oAttrs["description"]).Value;

			if(oAttrs.ContainsKey("apatProps"))
			{
				// Splits apatProps on "&" and reads each key's value after "="; for example
				// "total.band=1000&audio.band=256&video.band=512" yields 1000, 256 and 512.
				weltedex.comm.CAttributeTokenizer tk = new weltedex.comm.CAttributeTokenizer(((weltedex.ldap.CAttribute)oAttrs["apatProps"]).Value, "&");
				string sTotal = tk.GetKeyByValue("total.band", "=");
				// An empty or "-1" total leaves Unlimited checked.
				if(sTotal.Length > 0 && sTotal.CompareTo(BANDWITH_UNLIMITED) != 0)
				{
					this.rbTotal.Checked = true;
					this.tbTotal.Text = sTotal;
				}
				// Audio and video are loaded even when the total is unlimited, so they show in
				// disabled boxes and are written back as they are.
				this.tbAudioBandwidth.Text = tk.GetKeyByValue("audio.band", "=");
				this.tbVideoBandwidth.Text = tk.GetKeyByValue("video.band", "=");
				// Re-syncs the enabled state in case the loaded total switched the radio choice to
				// Limited.
				this.SetEnableField(rbTotal.Checked);
			}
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
			this.label1 = new System.Windows.Forms.Label();
			this.tbName = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbUnlimited = new weltedex.share.control.CRadioButton();
			this.rbTotal = new weltedex.share.control.CRadioButton();
			this.tbTotal = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.gbBandwidth = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbAudioBandwidth = new weltedex.share.control.CTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.tbVideoBandwidth = new weltedex.share.control.CTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.gbBandwidth.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Location Group Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(160, 16);
			this.tbName.MaxLength = 64;
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(256, 21);
			this.tbName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(160, 44);
			this.tbDescription.MaxLength = 128;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(256, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbUnlimited);
			this.groupBox1.Controls.Add(this.rbTotal);
			this.groupBox1.Controls.Add(this.tbTotal);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.gbBandwidth);
			this.groupBox1.Location = new System.Drawing.Point(16, 76);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(408, 148);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Bandwidth";
			// 
			// rbUnlimited
			// 
			this.rbUnlimited.Checked = true;
			this.rbUnlimited.Location = new System.Drawing.Point(16, 20);
			this.rbUnlimited.Name = "rbUnlimited";
			this.rbUnlimited.Size = new System.Drawing.Size(96, 20);
			this.rbUnlimited.TabIndex = 0;
			this.rbUnlimited.TabStop = true;
			this.rbUnlimited.Text = "Unlimited";
			this.rbUnlimited.CheckedChanged += new System.EventHandler(this.rbUnlimited_CheckedChanged);
			// 
			// rbTotal
			// 
			this.rbTotal.Location = new System.Drawing.Point(16, 44);
			this.rbTotal.Name = "rbTotal";
			this.rbTotal.Size = new System.Drawing.Size(96, 20);
			this.rbTotal.TabIndex = 1;
			this.rbTotal.Text = "Limited";
			// 
			// tbTotal
			// 
			this.tbTotal.Location = new System.Drawing.Point(144, 44);
			this.tbTotal.Name = "tbTotal";
			this.tbTotal.Size = new System.Drawing.Size(96, 21);
			this.tbTotal.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(248, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "kbps";
			// 
			// gbBandwidth
			// 
			this.gbBandwidth.Controls.Add(this.label4);
			this.gbBandwidth.Controls.Add(this.tbAudioBandwidth);
			this.gbBandwidth.Controls.Add(this.label5);
			this.gbBandwidth.Controls.Add(this.label6);
			this.gbBandwidth.Controls.Add(this.tbVideoBandwidth);
			this.gbBandwidth.Controls.Add(this.label7);
			this.gbBandwidth.Location = new System.Drawing.Point(32, 72);
			this.gbBandwidth.Name = "gbBandwidth";
			this.gbBandwidth.Size = new System.Drawing.Size(360, 64);
			this.gbBandwidth.TabIndex = 4;
			this.gbBandwidth.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Audio";
			// 
			// tbAudioBandwidth
			// 
			this.tbAudioBandwidth.Location = new System.Drawing.Point(112, 12);
			this.tbAudioBandwidth.Name = "tbAudioBandwidth";
			this.tbAudioBandwidth.Size = new System.Drawing.Size(96, 21);
			this.tbAudioBandwidth.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(216, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 16);
			this.label5.TabIndex = 2;
			this.label5.Text = "kbps";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "Video";
			// 
			// tbVideoBandwidth
			// 
			this.tbVideoBandwidth.Location = new System.Drawing.Point(112, 36);
			this.tbVideoBandwidth.Name = "tbVideoBandwidth";
			this.tbVideoBandwidth.Size = new System.Drawing.Size(96, 21);
			this.tbVideoBandwidth.TabIndex = 4;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(216, 40);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.TabIndex = 5;
			this.label7.Text = "kbps";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(264, 236);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(348, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// LocationGroupPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 270);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LocationGroupPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add a New Location Group";
			this.groupBox1.ResumeLayout(false);
			this.gbBandwidth.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void SetEnableField(bool IsTotal)
		{
			// The audio/video group and the total box are enabled together only for Limited;
			// disabling them does not clear their text.
			this.gbBandwidth.Enabled = IsTotal;
			this.tbTotal.Enabled = IsTotal;
		}

		private bool IsValidateInputField()
		{
			if(this.tbName.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, "Please enter to location group name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbName.Focus();
				return false;
			}
			if(weltedex.comm.Common.IsSpecificChar(this.tbName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a location group name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbName.Focus();
				return false;
			}
			if(this.rbTotal.Checked)
			{
				// Checked in this order, and focus moves to the first field that is not numeric.
				CTextBox[] oFields = { this.tbTotal, this.tbAudioBandwidth, this.tbVideoBandwidth };
				for(int i = 0; i < oFields.Length; i++)
				{
					if(!weltedex.comm.Common.IsNumeric(oFields[i].Text))
					{
						MessageBox.Show(this, "Only a numeric value permitted in a bandwidth!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						oFields[i].Focus();
						return false;
					}
				}
				// Audio plus video may not exceed the total.
				if(int.Parse(this.tbAudioBandwidth.Text) + int.Parse(this.tbVideoBandwidth.Text) > int.Parse(this.tbTotal.Text))
				{
					// With total 1000, audio 256 and video 512 the sum is 768 and passes; audio
					// 600 and video 512 give 1112 and land here.
					MessageBox.Show(this, "Invalid audio or video bandwidth size!\r\nAudio+video bandwidth must not be larger than the total bandwidth.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbTotal.Focus();
					return false;
				}
			}
			// An unchanged name skips the lookup under PATH_LOCATION_GROUP, so editing a group
			// never clashes with itself.
			if(m_sOldName.CompareTo(this.tbName.Text) != 0
				&& weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_LOCATION_GROUP, "cn", this.tbName.Text))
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
					if(this.tbDescription.Text.Length > 0)
						oHash.Add("description", new weltedex.ldap.CAttribute("description", this.tbDescription.Text, false));
					else if(m_oContentType == weltedex.comm.ContentType.ctModify)
						oHash.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
				}
				// A change in any of the four bandwidth controls rewrites the whole apatProps
				// string, since all three values live in one attribute.
				if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.rbUnlimited, this.tbTotal, this.tbAudioBandwidth, this.tbVideoBandwidth))
				{
					StringBuilder oProps = new StringBuilder();
					// Unlimited stores "-1" as the total but still appends the audio and video
					// text as typed; that text is not validated in this mode.
					oProps.Append("total.band=").Append(this.rbUnlimited.Checked ? BANDWITH_UNLIMITED : this.tbTotal.Text);
					oProps.Append("&audio.band=").Append(this.tbAudioBandwidth.Text);
					oProps.Append("&video.band=").Append(this.tbVideoBandwidth.Text);
					oHash.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", oProps.ToString(), false));
				}

				if(m_oContentType == weltedex.comm.ContentType.ctAdd)
				{
					// getUid derives the new apatTag from the existing tags under
					// PATH_LOCATION_GROUP, and the same tag is also passed to createCommonEntry.
					string sTag = oLdap.getUid(weltedex.comm.Common.PATH_LOCATION_GROUP, "(apatTag=*)", "apatTag");
					oHash.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sTag, true));
					weltedex.ldap.CLdapEntry oEntry = oLdap.createCommonEntry(weltedex.comm.Common.PATH_LOCATION_GROUP, "apatTag", sTag, "apocLocationGroup", oHash);
					m_sCurrentPath = oEntry.getDn();

					if(m_oFrame != null)
					{
						string[] szItem = new string[3];
						// The new row's first column is its 1-based position.
						szItem[0] = (m_oFrame.GetLvControl().Items.Count + 1).ToString();
						szItem[1] = this.tbName.Text.Trim();
						szItem[2] = this.tbDescription.Text;
						m_oFrame.GetLvControl().Items.Add(new MnmItem(szItem, oEntry));
					}
					// The dialog now holds the new DN in edit mode, so another OK would modify
					// instead of creating a second entry.
					m_oContentType = weltedex.comm.ContentType.ctModify;
				}
				else
				{
					// Only changed attributes are in the table; the selected row below is taken as
					// the edited group.
					oLdap.setPropertyMultiValue(m_sCurrentPath, oHash);
					if(m_oFrame != null && m_oFrame.GetLvControl().SelectedItems.Count > 0)
					{
						MnmItem oItem = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
						oItem.SubItems[1].Text = this.tbName.Text.Trim();
						oItem.SubItems[2].Text = this.tbDescription.Text;
					}
				}
				// Runs after either write has succeeded.
				weltedex.comm.Common.UpdateLastModAttr(oLdap, weltedex.comm.Common.PATH_LOCATION_GROUP);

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

		private void rbUnlimited_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reads rbTotal rather than the sender, so the fields follow whichever button ends up
			// checked.
			this.SetEnableField(rbTotal.Checked);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
