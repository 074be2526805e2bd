/*
 * Edits the ordered audio codec list of a codec class and writes it to the directory. Both
 * constructors fill a fixed codec catalogue. The edit constructor then reads the stored entry and
 * rebuilds the selected list from the ids it finds. The user moves codecs between the two lists
 * and reorders the selected one with Up and Down. OK validates the input and skips the write if
 * nothing changed. Otherwise it creates or modifies the entry, mirrors the change into the parent
 * frame's list and updates the last-modified attribute of PATH_AUDIO_CCLASS.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace weltedex.ui.system.cclass.prop
{
	/// <summary>
	/// Dialog for creating (first constructor) or editing (second constructor) an audio codec class
	/// entry (cmocCClass under PATH_AUDIO_CCLASS). lstSelectedAudioCodec holds the ordered
	/// preferences, stored in confatPartyInfo as "audio.codec=&lt;id&gt;" segments joined by '/'.
	/// </summary>
	public class AudioCodecClassPropertiesFrm : System.Windows.Forms.Form
	{
		private AudioCodecClassFrm				m_oFrame;
		private weltedex.share.MenuNode				m_oServerNode;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbClassName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbCodec;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chSelectedName;
		private weltedex.share.control.CListView lstAudioCodec;
		private weltedex.share.control.CListView lstSelectedAudioCodec;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;

		/// <summary>
		/// btnOk_Click branches on m_oContentType. m_sCurrentPath is the entry path in edit mode
		/// only. m_sOldName stays empty in add mode.
		/// </summary>
		private weltedex.comm.ContentType			m_oContentType	= weltedex.comm.ContentType.ctAdd;
		private string							m_sCurrentPath	= "", m_sOldName = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AudioCodecClassPropertiesFrm(AudioCodecClassFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			m_oFrame			= oFrame;
			m_oServerNode		= oServerNode;

			InitializeComponent();

			// The catalogue must exist before the edit constructor's body runs, because that body
			// matches stored ids against lstAudioCodec rows. The ": this(...)" chaining guarantees
			// this order.
			LoadAudioCodecList();
			// addedItems is called again at the end of the edit constructor, after the stored
			// codecs have been added.
			lstSelectedAudioCodec.addedItems();
		}

		/// <summary>
		/// Edit mode: loads the entry at sPath. A stored codec id that is not in the catalogue is
		/// dropped, so saving again removes it.
		/// </summary>
		public AudioCodecClassPropertiesFrm(AudioCodecClassFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath):this(oFrame, oServerNode)
		{
			m_sCurrentPath		= sPath;
			m_oContentType		= weltedex.comm.ContentType.ctModify;
			this.Text			= "Audio Codec Class Properties";

			// If cn is missing, the name box stays empty, so m_sOldName is also empty.
			Hashtable tCodec		    = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getProperty(sPath);
			if(tCodec.ContainsKey("cn"))
				this.tbClassName.Text	= ((weltedex.ldap.CAttribute)tCodec["cn"]).Value;
			m_sOldName			    = this.tbClassName.Text;

			if(tCodec.ContainsKey("description"))
				this.tbDescription.Text	= ((weltedex.ldap.CAttribute)tCodec["description"]).Value;

			if(tCodec.ContainsKey("confatPartyInfo"))
			{
				// For example, "audio.codec=1/audio.codec=4" splits into two segments. Each
				// segment is tokenized on '&', and only its audio.codec value is used, so other
				// pairs in a segment are ignored.
				string[] sAryPartys	= ((weltedex.ldap.CAttribute)tCodec["confatPartyInfo"]).Value.Split('/');
				for(int i = 0; i < sAryPartys.Length; i++)
				{
					weltedex.comm.CAttributeTokenizer st = new weltedex.comm.CAttributeTokenizer(sAryPartys[i], "&");
					string sAudioCodec = st.GetKeyByValue("audio.codec", "=");

					// Scanning is done per stored segment, so the stored order becomes the row
					// order of lstSelectedAudioCodec.
					for(int j = 0; j < this.lstAudioCodec.Items.Count; j++)
					{
						weltedex.share.MnmItem node = (weltedex.share.MnmItem)this.lstAudioCodec.Items[j];
						if(node.Id.CompareTo(sAudioCodec) == 0)
						{
							AddSelectedCodec(node);
							break;
						}
					}
				}
			}

			lstSelectedAudioCodec.addedItems();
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
			this.tbClassName = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.gbCodec = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lstAudioCodec = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.lstSelectedAudioCodec = new weltedex.share.control.CListView();
			this.chSelectedName = new System.Windows.Forms.ColumnHeader();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbCodec.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Codec Class Name";
			// 
			// tbClassName
			// 
			this.tbClassName.Location = new System.Drawing.Point(160, 12);
			this.tbClassName.MaxLength = 64;
			this.tbClassName.Name = "tbClassName";
			this.tbClassName.Size = new System.Drawing.Size(264, 21);
			this.tbClassName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(160, 40);
			this.tbDescription.MaxLength = 128;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(264, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// gbCodec
			// 
			this.gbCodec.Controls.Add(this.label3);
			this.gbCodec.Controls.Add(this.lstAudioCodec);
			this.gbCodec.Controls.Add(this.btnAdd);
			this.gbCodec.Controls.Add(this.btnDelete);
			this.gbCodec.Controls.Add(this.label8);
			this.gbCodec.Controls.Add(this.lstSelectedAudioCodec);
			this.gbCodec.Controls.Add(this.btnUp);
			this.gbCodec.Controls.Add(this.btnDown);
			this.gbCodec.Location = new System.Drawing.Point(8, 72);
			this.gbCodec.Name = "gbCodec";
			this.gbCodec.Size = new System.Drawing.Size(424, 200);
			this.gbCodec.TabIndex = 4;
			this.gbCodec.TabStop = false;
			this.gbCodec.Text = "Audio Codec Preference";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "Audio Codec";
			// 
			// lstAudioCodec
			// 
			this.lstAudioCodec.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chName});
			this.lstAudioCodec.FullRowSelect = true;
			this.lstAudioCodec.HideSelection = false;
			this.lstAudioCodec.Location = new System.Drawing.Point(8, 40);
			this.lstAudioCodec.Name = "lstAudioCodec";
			this.lstAudioCodec.Size = new System.Drawing.Size(144, 152);
			this.lstAudioCodec.TabIndex = 1;
			this.lstAudioCodec.View = System.Windows.Forms.View.Details;
			this.lstAudioCodec.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 120;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(160, 80);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(40, 23);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = ">>";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(160, 112);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(40, 23);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "<<";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(208, 20);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(144, 16);
			this.label8.TabIndex = 4;
			this.label8.Text = "Selected Audio Codec";
			// 
			// lstSelectedAudioCodec
			// 
			this.lstSelectedAudioCodec.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chSelectedName});
			this.lstSelectedAudioCodec.FullRowSelect = true;
			this.lstSelectedAudioCodec.HideSelection = false;
			this.lstSelectedAudioCodec.Location = new System.Drawing.Point(208, 40);
			this.lstSelectedAudioCodec.MultiSelect = false;
			this.lstSelectedAudioCodec.Name = "lstSelectedAudioCodec";
			this.lstSelectedAudioCodec.Size = new System.Drawing.Size(144, 152);
			this.lstSelectedAudioCodec.TabIndex = 5;
			this.lstSelectedAudioCodec.View = System.Windows.Forms.View.Details;
			this.lstSelectedAudioCodec.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			// 
			// chSelectedName
			// 
			this.chSelectedName.Text = "Name";
			this.chSelectedName.Width = 120;
			// 
			// btnUp
			// 
			this.btnUp.Location = new System.Drawing.Point(360, 80);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(56, 23);
			this.btnUp.TabIndex = 6;
			this.btnUp.Text = "Up";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.Location = new System.Drawing.Point(360, 112);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(56, 23);
			this.btnDown.TabIndex = 7;
			this.btnDown.Text = "Down";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(272, 284);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(356, 284);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AudioCodecClassPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 318);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbClassName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.gbCodec);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AudioCodecClassPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add a New Audio Codec Class";
			this.gbCodec.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fixed codec catalogue. The Id is the value written to and read from confatPartyInfo; the
		/// names are those of Common.GetAudioCodecText.
		/// </summary>
		private void LoadAudioCodecList()
		{
			this.lstAudioCodec.Items.Clear();

			string[] sIds = { "1", "5", "2", "3", "4", "6", "7", "8" };
			for(int i = 0; i < sIds.Length; i++)
			{
				weltedex.share.MnmItem node = new weltedex.share.MnmItem(weltedex.comm.Common.GetAudioCodecText(sIds[i]), null);
				node.Id = sIds[i];
				this.lstAudioCodec.Items.Add(node);
			}
		}

		private void AddSelectedCodec(weltedex.share.MnmItem oCodec)
		{
			// A new item is built instead of moving the catalogue row, because a ListViewItem can
			// belong to only one ListView. The catalogue stays complete.
			weltedex.share.MnmItem oItem = new weltedex.share.MnmItem(oCodec.Text, null);
			oItem.Id = oCodec.Id;
			this.lstSelectedAudioCodec.Items.Add(oItem);
		}

		/// <summary>
		/// A codec can be added at most once.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			if(this.lstAudioCodec.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select audio codec.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// lstAudioCodec allows multiple selection, so one click can add several codecs in
			// selection order. Each duplicate gets its own warning while the others are still
			// added. The check also sees codecs added earlier in the same loop.
			for(int i = 0; i < this.lstAudioCodec.SelectedItems.Count; i++)
			{
				weltedex.share.MnmItem itemCodec = (weltedex.share.MnmItem)this.lstAudioCodec.SelectedItems[i];
				bool bIsDuplicate = false;
				for(int j = 0; j < this.lstSelectedAudioCodec.Items.Count; j++)
				{
					if(((weltedex.share.MnmItem)this.lstSelectedAudioCodec.Items[j]).Id.CompareTo(itemCodec.Id) == 0)
						bIsDuplicate = true;
				}

				if(bIsDuplicate)
					MessageBox.Show(this, "Already added audio codec", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					AddSelectedCodec(itemCodec);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if(this.lstSelectedAudioCodec.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select audio codec.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Each removal shrinks SelectedItems, so index 0 always names the next selected row
			// until none is left.
			while(this.lstSelectedAudioCodec.SelectedItems.Count != 0)
				this.lstSelectedAudioCodec.Items.Remove(this.lstSelectedAudioCodec.SelectedItems[0]);
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			MoveSelected(-1);
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			MoveSelected(1);
		}

		/// <summary>
		/// nOffset is -1 for Up and 1 for Down. With three rows, Up on index 0 gives -1 and
		/// returns. Down on index 1 gives 2, and after the remove the count is 2, so the insert at
		/// 2 puts the row last.
		/// </summary>
		private void MoveSelected(int nOffset)
		{
			if(this.lstSelectedAudioCodec.SelectedItems.Count == 0)
				return;

			ListViewItem oItem = this.lstSelectedAudioCodec.SelectedItems[0];
			int nIndex = oItem.Index + nOffset;
			if(nIndex < 0 || nIndex >= this.lstSelectedAudioCodec.Items.Count)
				return;

			this.lstSelectedAudioCodec.Items.Remove(oItem);
			this.lstSelectedAudioCodec.Items.Insert(nIndex, oItem);
			// Reselecting the moved row lets repeated Up or Down clicks keep moving the same row.
			oItem.Selected = true;
		}

		/// <summary>
		/// Requires a class name and at least one codec. The directory name check runs only when
		/// the name differs from the one loaded.
		/// </summary>
		private bool IsValidateInputField()
		{
			if(this.tbClassName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to codec class name.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbClassName.Focus();
				return false;
			}
			if(this.lstSelectedAudioCodec.Items.Count == 0)
			{
				MessageBox.Show(this, "Please select to audio codec.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// In add mode m_sOldName is empty and the name is not, so the duplicate check always
			// runs.
			if(m_sOldName.CompareTo(this.tbClassName.Text) != 0)
			{
				if(weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.PATH_AUDIO_CCLASS, "cn", this.tbClassName.Text))
				{
					MessageBox.Show(this, "Already exist same name '" + this.tbClassName.Text + "'.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbClassName.Focus();
					return false;
				}
			}

			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidateInputField())
				{
					// Reordering the selected codecs also counts as a change.
					if(!weltedex.comm.Common.isChangedControl(this))
					{ 
						// An unchanged form closes without any directory write.
						this.Close();
						return; 
					}

					Hashtable	tAttrs		= new Hashtable();
					tAttrs.Add("cn", new weltedex.ldap.CAttribute("cn", this.tbClassName.Text, true));

					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.tbDescription))
					{
						// An empty description is omitted when adding. When modifying, it is sent
						// as a delete, so the stored value is removed.
						if(this.tbDescription.Text.Length > 0)
							tAttrs.Add("description", new weltedex.ldap.CAttribute("description", this.tbDescription.Text, false));
						else if(m_oContentType == weltedex.comm.ContentType.ctModify)
							tAttrs.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
					}

					// e.g. "audio.codec=1/audio.codec=4": the row order is the preference order.
					StringBuilder	sbAttr = new StringBuilder();
					for(int i = 0; i < this.lstSelectedAudioCodec.Items.Count; i++)
					{
						if(i > 0) { sbAttr.Append("/"); }
						sbAttr.Append("audio.codec=").Append(((weltedex.share.MnmItem)this.lstSelectedAudioCodec.Items[i]).Id);
					}
					// The whole preference string is written on every save. Ids that were dropped
					// while loading, or removed by the user, disappear from the entry.
					tAttrs.Add("confatPartyInfo", new weltedex.ldap.CAttribute("confatPartyInfo", sbAttr.ToString(), false));

					if(this.m_oContentType == weltedex.comm.ContentType.ctAdd)
					{
						// getUid produces the tag for the new cmocCClass entry. That tag is stored
						// as cmatTag and passed to createCommonEntry as the attribute and value
						// for the entry.
						string sTag = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getUid(weltedex.comm.Common.PATH_AUDIO_CCLASS, "(objectClass=cmocCClass)", "cmatTag");
						tAttrs.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", sTag, true));

						weltedex.ldap.CLdapEntry newObj = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(weltedex.comm.Common.PATH_AUDIO_CCLASS, "cmatTag", sTag, "cmocCClass", tAttrs);
						if(m_oFrame != null)
						{
							string[] strs = new string[3];
							// Column 0 of the parent list gets the row count plus one, a running
							// number and not the tag.
							strs[0] = (this.m_oFrame.GetLvControl().Items.Count + 1).ToString();
							strs[1] = this.tbClassName.Text;
							strs[2] = this.tbDescription.Text;
							m_oFrame.GetLvControl().Items.Add(new weltedex.share.MnmItem(strs, newObj));
						}
					}
					else 
					{
						((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sCurrentPath, tAttrs);
						// The parent's currently selected row gets the new name and description,
						// and its column 0 is left unchanged.
						if(m_oFrame != null && m_oFrame.GetLvControl().SelectedItems.Count > 0)
						{
							weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_oFrame.GetLvControl().SelectedItems[0];
							item.SubItems[1].Text = this.tbClassName.Text;
							item.SubItems[2].Text = this.tbDescription.Text;
						}
					}
					// This runs after both the create and the modify branch, and before the form
					// closes.
					weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.PATH_AUDIO_CCLASS);

					this.Close();
				}
			}
			catch(Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Any failure, including one from validation or the directory writes, leaves the
				// dialog open after this error path.
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel also has DialogResult.Cancel and is the form's CancelButton, so Escape
			// closes the dialog the same way.
			this.Close();
		}
	}
}
