/*
 * Edits one smart directory preference through two lists and writes the result to LDAP. Both
 * constructors load every available directory into lstDirectory. Edit mode then fills the name,
 * the description and lstSelectedDirectory by matching the stored tags against those loaded Ids.
 * The Add, Delete, Up and Down handlers change only lstSelectedDirectory. On OK the form
 * validates, skips saving when nothing changed, builds an attribute table, and then either creates
 * the entry or modifies the one at m_sCurrentPath, updates the owner's list view, and records the
 * last modification on the profile container.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace weltedex.ui.directory.prop
{
	/// <summary>
	/// Dialog for creating (first constructor) or editing (second constructor) a smart directory
	/// preference (apocDirPrefProfile under PATH_GLOBAL_PREF_PROFILE): the ordered list of smart
	/// directories (apocDirectory under PATH_GLOBAL) a device pool uses, stored in apatDirList as
	/// their apatTag values joined by '&amp;'.
	/// </summary>
	public class SmartDirectoryPreferencePropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// May be null; every use of it in btnOk_Click checks for null first, so the dialog also
		/// works without an owning list.
		/// </summary>
		private SmartDirectoryPreferenceFrm				m_oFrame;
		/// <summary>
		/// Its DS is cast to DServer for every LDAP call in this form, and it is also passed to
		/// TimeoutRestart on failure.
		/// </summary>
		private weltedex.share.MenuNode				m_oServerNode;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbDirectory;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chSelectedName;
		private weltedex.share.control.CListView lstDirectory;
		private weltedex.share.control.CListView lstSelectedDirectory;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;

		/// <summary>
		/// Only the edit constructor switches this to ctModify, which chooses between create and
		/// modify in btnOk_Click and allows the description to be deleted.
		/// </summary>
		private weltedex.comm.ContentType			m_oContentType	= weltedex.comm.ContentType.ctAdd;
		/// <summary>
		/// m_sOldName stays empty in add mode, so any entered name differs from it and always gets
		/// the duplicate check; in edit mode an unchanged name skips that check, so the entry is
		/// not flagged against itself.
		/// </summary>
		private string							m_sCurrentPath	= "", m_sOldName = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SmartDirectoryPreferencePropertiesFrm(SmartDirectoryPreferenceFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			m_oFrame			= oFrame;
			m_oServerNode		= oServerNode;

			InitializeComponent();

			// Must run before the edit constructor's body, because tag matching walks
			// lstDirectory.Items.
			LoadDirectoryList();
			// The edit constructor calls this again after filling the list, so the last call sees
			// the stored selection.
			lstSelectedDirectory.addedItems();
		}

		/// <summary>
		/// Edit mode: loads the entry at sPath. A stored tag of a directory that no longer exists
		/// is dropped, so saving again removes it.
		/// </summary>
		public SmartDirectoryPreferencePropertiesFrm(SmartDirectoryPreferenceFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath):this(oFrame, oServerNode)
		{
			m_sCurrentPath		= sPath;
			m_oContentType		= weltedex.comm.ContentType.ctModify;
			this.Text			= "Smart Directory Preference Properties";

			// Returns attributes keyed by name; any key that is missing leaves its field at its
			// empty default.
			Hashtable tProfile		    = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getProperty(sPath);
			if(tProfile.ContainsKey("cn"))
				this.tbName.Text	= ((weltedex.ldap.CAttribute)tProfile["cn"]).Value;
			m_sOldName			    = this.tbName.Text;

			if(tProfile.ContainsKey("description"))
				this.tbDescription.Text	= ((weltedex.ldap.CAttribute)tProfile["description"]).Value;

			if(tProfile.ContainsKey("apatDirList"))
			{
				// For example, "3&4" yields ["3","4"], and they are matched in that order, so the
				// saved order is restored.
				string[] sTags	= ((weltedex.ldap.CAttribute)tProfile["apatDirList"]).Value.Split('&');
				for(int i = 0; i < sTags.Length; i++)
				{
					// Only the first directory with a matching Id is added; a tag matching nothing
					// adds no row.
					for(int j = 0; j < this.lstDirectory.Items.Count; j++)
					{
						weltedex.share.MnmItem node = (weltedex.share.MnmItem)this.lstDirectory.Items[j];
						if(node.Id.CompareTo(sTags[i]) == 0)
						{
							AddSelectedDirectory(node);
							break;
						}
					}
				}
			}

			lstSelectedDirectory.addedItems();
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
			this.tbName = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.gbDirectory = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lstDirectory = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.lstSelectedDirectory = new weltedex.share.control.CListView();
			this.chSelectedName = new System.Windows.Forms.ColumnHeader();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbDirectory.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Preference Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(160, 12);
			this.tbName.MaxLength = 64;
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(264, 21);
			this.tbName.TabIndex = 1;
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
			// gbDirectory
			// 
			this.gbDirectory.Controls.Add(this.label3);
			this.gbDirectory.Controls.Add(this.lstDirectory);
			this.gbDirectory.Controls.Add(this.btnAdd);
			this.gbDirectory.Controls.Add(this.btnDelete);
			this.gbDirectory.Controls.Add(this.label8);
			this.gbDirectory.Controls.Add(this.lstSelectedDirectory);
			this.gbDirectory.Controls.Add(this.btnUp);
			this.gbDirectory.Controls.Add(this.btnDown);
			this.gbDirectory.Location = new System.Drawing.Point(8, 72);
			this.gbDirectory.Name = "gbDirectory";
			this.gbDirectory.Size = new System.Drawing.Size(424, 200);
			this.gbDirectory.TabIndex = 4;
			this.gbDirectory.TabStop = false;
			this.gbDirectory.Text = "Smart Directory";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "Smart Directory";
			// 
			// lstDirectory
			// 
			this.lstDirectory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chName});
			this.lstDirectory.FullRowSelect = true;
			this.lstDirectory.HideSelection = false;
			this.lstDirectory.Location = new System.Drawing.Point(8, 40);
			this.lstDirectory.Name = "lstDirectory";
			this.lstDirectory.Size = new System.Drawing.Size(144, 152);
			this.lstDirectory.TabIndex = 1;
			this.lstDirectory.View = System.Windows.Forms.View.Details;
			this.lstDirectory.DoubleClick += new System.EventHandler(this.btnAdd_Click);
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
			this.label8.Text = "Selected Smart Directory";
			// 
			// lstSelectedDirectory
			// 
			this.lstSelectedDirectory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chSelectedName});
			this.lstSelectedDirectory.FullRowSelect = true;
			this.lstSelectedDirectory.HideSelection = false;
			this.lstSelectedDirectory.Location = new System.Drawing.Point(208, 40);
			this.lstSelectedDirectory.MultiSelect = false;
			this.lstSelectedDirectory.Name = "lstSelectedDirectory";
			this.lstSelectedDirectory.Size = new System.Drawing.Size(144, 152);
			this.lstSelectedDirectory.TabIndex = 5;
			this.lstSelectedDirectory.View = System.Windows.Forms.View.Details;
			this.lstSelectedDirectory.DoubleClick += new System.EventHandler(this.btnDelete_Click);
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
			// SmartDirectoryPreferencePropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(440, 318);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.gbDirectory);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SmartDirectoryPreferencePropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add a New Smart Directory Preference";
			this.gbDirectory.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The smart directories under PATH_GLOBAL; Id is their apatTag.
		/// </summary>
		private void LoadDirectoryList()
		{
			this.lstDirectory.Items.Clear();

			// Entries without apatTag or cn are skipped below, so they can never be selected or
			// saved.
			ArrayList oList = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=apocDirectory)", weltedex.comm.Common.PATH_GLOBAL);
			for(int i = 0; i < oList.Count; i++)
			{
				weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)oList[i];
				if(!oEntry.Attributes.ContainsKey("apatTag") || !oEntry.Attributes.ContainsKey("cn"))
					continue;

				weltedex.share.MnmItem node = new weltedex.share.MnmItem(((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value, oEntry);
				node.Id = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatTag"]).Value;
				this.lstDirectory.Items.Add(node);
			}
		}

		private void AddSelectedDirectory(weltedex.share.MnmItem oDirectory)
		{
			// Makes a new item instead of moving the loaded one, because a ListViewItem can belong
			// to only one ListView; the copy carries only the text and Id, and the source list
			// keeps every directory.
			weltedex.share.MnmItem oItem = new weltedex.share.MnmItem(oDirectory.Text, null);
			oItem.Id = oDirectory.Id;
			this.lstSelectedDirectory.Items.Add(oItem);
		}

		/// <summary>
		/// A directory can be added at most once.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// lstDirectory allows multi-select, so each selected row is handled separately:
			// duplicates warn one at a time and the rest are still added.
			if(this.lstDirectory.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select smart directory.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			for(int i = 0; i < this.lstDirectory.SelectedItems.Count; i++)
			{
				weltedex.share.MnmItem itemDirectory = (weltedex.share.MnmItem)this.lstDirectory.SelectedItems[i];
				bool bIsDuplicate = false;
				// There is no break after a match; the flag only records that some row already has
				// this Id.
				for(int j = 0; j < this.lstSelectedDirectory.Items.Count; j++)
				{
					if(((weltedex.share.MnmItem)this.lstSelectedDirectory.Items[j]).Id.CompareTo(itemDirectory.Id) == 0)
						bIsDuplicate = true;
				}

				if(bIsDuplicate)
					MessageBox.Show(this, "Already added smart directory", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					AddSelectedDirectory(itemDirectory);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if(this.lstSelectedDirectory.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select smart directory.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Removes the first selected row until none remain, so the selection collection is
			// never walked while it shrinks.
			while(this.lstSelectedDirectory.SelectedItems.Count != 0)
				this.lstSelectedDirectory.Items.Remove(this.lstSelectedDirectory.SelectedItems[0]);
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			MoveSelected(-1);
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			MoveSelected(1);
		}

		private void MoveSelected(int nOffset)
		{
			if(this.lstSelectedDirectory.SelectedItems.Count == 0)
				return;

			ListViewItem oItem = this.lstSelectedDirectory.SelectedItems[0];
			// With three rows, Up on index 0 gives -1 and does nothing, while Down on index 1
			// gives 2, so the row moves to the end.
			int nIndex = oItem.Index + nOffset;
			if(nIndex < 0 || nIndex >= this.lstSelectedDirectory.Items.Count)
				return;

			// Removing first lowers Count by one, but nIndex is at most the old Count-1, so the
			// insert position stays valid; the selection is set again because the row was taken
			// out of the list.
			this.lstSelectedDirectory.Items.Remove(oItem);
			this.lstSelectedDirectory.Items.Insert(nIndex, oItem);
			oItem.Selected = true;
		}

		/// <summary>
		/// Requires a name and at least one directory. The directory name check runs only when
		/// the name differs from the one loaded.
		/// </summary>
		private bool IsValidateInputField()
		{
			if(this.tbName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to preference name.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbName.Focus();
				return false;
			}
			if(this.lstSelectedDirectory.Items.Count == 0)
			{
				MessageBox.Show(this, "Please select to smart directory.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Compares with CompareTo, so a name that differs only in case still counts as changed
			// and is checked.
			if(m_sOldName.CompareTo(this.tbName.Text) != 0)
			{
				if(weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.PATH_GLOBAL_PREF_PROFILE, "cn", this.tbName.Text))
				{
					MessageBox.Show(this, "Already exist same name '" + this.tbName.Text + "'.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbName.Focus();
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
					// Reordering the selected directories also counts as a change.
					if(!weltedex.comm.Common.isChangedControl(this))
					{ 
						// Returns without writing anything, so UpdateLastModAttr is also not
						// called.
						this.Close();
						return; 
					}

					Hashtable	tAttrs		= new Hashtable();
					tAttrs.Add("cn", new weltedex.ldap.CAttribute("cn", this.tbName.Text, true));

					// When the field is empty, add mode sends no description, while modify mode
					// asks to delete the stored value.
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.tbDescription))
					{
						if(this.tbDescription.Text.Length > 0)
							tAttrs.Add("description", new weltedex.ldap.CAttribute("description", this.tbDescription.Text, false));
						else if(m_oContentType == weltedex.comm.ContentType.ctModify)
							tAttrs.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
					}

					// e.g. "3&4": the row order is the preference order.
					StringBuilder	sbAttr = new StringBuilder();
					for(int i = 0; i < this.lstSelectedDirectory.Items.Count; i++)
					{
						if(i > 0) { sbAttr.Append("&"); }
						sbAttr.Append(((weltedex.share.MnmItem)this.lstSelectedDirectory.Items[i]).Id);
					}
					// Written on every save, so the order shown in lstSelectedDirectory replaces
					// the stored list completely.
					tAttrs.Add("apatDirList", new weltedex.ldap.CAttribute("apatDirList", sbAttr.ToString(), false));

					if(this.m_oContentType == weltedex.comm.ContentType.ctAdd)
					{
						// The same tag becomes both the apatTag attribute and the naming value
						// passed to createCommonEntry.
						string sTag = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getUid(weltedex.comm.Common.PATH_GLOBAL_PREF_PROFILE, "(apatTag=*)", "apatTag");
						tAttrs.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", sTag, true));

						weltedex.ldap.CLdapEntry newObj = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(weltedex.comm.Common.PATH_GLOBAL_PREF_PROFILE, "apatTag", sTag, "apocDirPrefProfile", tAttrs);
						if(m_oFrame != null)
						{
							string[] strs = new string[3];
							// The first column is a running number: one more than the rows already
							// in the owner's list.
							strs[0] = (this.m_oFrame.GetLvControl().Items.Count + 1).ToString();
							strs[1] = this.tbName.Text;
							strs[2] = this.tbDescription.Text;
							m_oFrame.GetLvControl().Items.Add(new weltedex.share.MnmItem(strs, newObj));
						}
					}
					else 
					{
						((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sCurrentPath, tAttrs);
						// Updates the owner's first selected row, so it relies on that row still
						// being the entry opened for editing.
						if(m_oFrame != null && m_oFrame.GetLvControl().SelectedItems.Count > 0)
						{
							weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_oFrame.GetLvControl().SelectedItems[0];
							item.SubItems[1].Text = this.tbName.Text;
							item.SubItems[2].Text = this.tbDescription.Text;
						}
					}
					// Runs after both the create branch and the modify branch.
					weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.PATH_GLOBAL_PREF_PROFILE);

					this.Close();
				}
			}
			catch(Exception ex)
			{
				// On any failure the error is logged and shown, TimeoutRestart is called, and the
				// dialog stays open.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
