/*
 * Adds or edits one partition entry in the directory. The path constructor chains to the basic one
 * and then loads cn and description from the entry at that path, remembering the loaded name. OK
 * validates the name and collects only the changed attributes. It then either creates a new entry
 * keyed by a fresh cmatTag and appends a numbered row to the frame's list, or writes to the
 * existing path and updates the frame's selected row. Either way it then updates the last-modified
 * attribute of the partitions container.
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
using weltedex.ui.services.cm.dialplan;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// Dialog for adding or editing one partition entry (cmocPartition) under Common.PATH_PARTITIONS.
	/// Opened from PartitionFrm, or with a null frame from the dialogs that show a partition.
	/// </summary>
	public class PartitionPropertiesFrm : Form
	{
		#region Variable
		/// <summary>
		/// Null when opened from other dialogs, so list updates in btnOk_Click are guarded.
		/// </summary>
		private PartitionFrm		m_frame = null;
		private MenuNode			m_oServerNode = null;
		private ContentType			m_oContentType = ContentType.ctAdd;
		private string				m_sCurrentPath = "";
		/// <summary>
		/// Stays "" for a new partition, so the duplicate-name check always runs in add mode.
		/// </summary>
		private string				m_sOldName = "";
		private weltedex.share.control.CTextBox tbPartitionName;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.GroupBox gbGeneral;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		#endregion

		private System.ComponentModel.Container components = null;

		public PartitionPropertiesFrm(PartitionFrm frame, MenuNode oServerNode)
		{
			m_frame = frame;
			m_oServerNode = oServerNode;
			InitializeComponent();
		}

		public PartitionPropertiesFrm(PartitionFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			m_sCurrentPath = sPath;
			// Switches btnOk_Click from creating an entry to updating the one at sPath.
			m_oContentType = ContentType.ctModify;
			try
			{
				Hashtable table = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(sPath);
				if(table.ContainsKey("cn"))
				{
					this.tbPartitionName.Text = ((CAttribute)table["cn"]).Value;
					m_sOldName = tbPartitionName.Text;
				}
				if(table.ContainsKey("description")) this.tbDescription.Text = ((CAttribute)table["description"]).Value;
			}
			catch(Exception ex)
			{
				// A failed read leaves the dialog in modify mode with only the fields that had
				// loaded.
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
			this.tbPartitionName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.gbGeneral = new System.Windows.Forms.GroupBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbGeneral.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbPartitionName
			// 
			this.tbPartitionName.Location = new System.Drawing.Point(136, 24);
			this.tbPartitionName.Name = "tbPartitionName";
			this.tbPartitionName.Size = new System.Drawing.Size(224, 21);
			this.tbPartitionName.TabIndex = 0;
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(136, 52);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(224, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.Text = "Partition Name";
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 56);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(112, 16);
			this.lbDescription.Text = "Description";
			// 
			// gbGeneral
			// 
			this.gbGeneral.Controls.Add(this.tbPartitionName);
			this.gbGeneral.Controls.Add(this.tbDescription);
			this.gbGeneral.Controls.Add(this.label1);
			this.gbGeneral.Controls.Add(this.lbDescription);
			this.gbGeneral.Location = new System.Drawing.Point(8, 8);
			this.gbGeneral.Name = "gbGeneral";
			this.gbGeneral.Size = new System.Drawing.Size(376, 88);
			this.gbGeneral.TabIndex = 0;
			this.gbGeneral.TabStop = false;
			this.gbGeneral.Text = "General";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(116, 108);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 108);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// PartitionPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 141);
			this.Controls.Add(this.gbGeneral);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PartitionPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Partition Properties";
			this.gbGeneral.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private bool IsValidateInputField()
		{
			if(this.tbPartitionName.Text.Length == 0)
			{
				this.tbPartitionName.Focus();
				MessageBox.Show(this, "Please enter to partition name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// An edited partition that keeps its name is not checked against itself.
			if(m_sOldName.CompareTo(this.tbPartitionName.Text) != 0 && Common.IsDuplicateName(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_PARTITIONS, "cn", this.tbPartitionName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + tbPartitionName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbPartitionName.Focus();
				return false;
			}
			if(Common.IsSpecificChar(this.tbPartitionName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a partition name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbPartitionName.Focus();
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
				// An unchanged dialog closes without any directory write.
				if(!Common.isChangedControl(this))
				{
					Close();
					return;
				}
				Hashtable tableData = new Hashtable();
				if(Common.isUpdateAttribute(m_oContentType, this.tbPartitionName))
					tableData.Add("cn", new CAttribute("cn", tbPartitionName.Text, true));
				if(Common.isUpdateAttribute(m_oContentType, this.tbDescription))
				{
					// An empty description becomes a delete only when editing; a new entry simply
					// has no description.
					if(tbDescription.Text.Length > 0)
						tableData.Add("description", new CAttribute("description", tbDescription.Text, false));
					else if(m_oContentType == ContentType.ctModify)
						tableData.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
				}

				if(m_oContentType == ContentType.ctAdd)
				{
					// The fetched tag is both the cmatTag attribute and the naming value passed to
					// createCommonEntry.
					string sValue = ((DServer)this.m_oServerNode.DS).Ldap.getUid(Common.PATH_PARTITIONS, "(cmatTag=*)", "cmatTag");
					tableData.Add("cmatTag", new CAttribute("cmatTag", sValue, true));
					CLdapEntry entry = ((DServer)this.m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PARTITIONS, "cmatTag", sValue, "cmocPartition", tableData);
					if(this.m_frame != null)
					{
						// Column 0 is a running number taken from the row count, so a list holding
						// 4 rows gives the new row "5".
						string [] strList = new string[3] {(this.m_frame.GetListControl().Items.Count + 1).ToString(), tbPartitionName.Text, tbDescription.Text};
						this.m_frame.GetListControl().Items.Add(new MnmItem(strList, entry));
					}
				}
				else
				{
					((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, tableData);
					// Only the first selected row is updated, in columns 1 and 2; column 0 keeps
					// its number. With no selection the list is left as it is.
					if(this.m_frame != null && this.m_frame.GetListControl().SelectedItems.Count > 0)
					{
						MnmItem oItem = (MnmItem)this.m_frame.GetListControl().SelectedItems[0];
						oItem.SubItems[1].Text = this.tbPartitionName.Text;
						oItem.SubItems[2].Text = this.tbDescription.Text;
					}
				}
				Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_PARTITIONS);
				this.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		/// <summary>
		/// The button's DialogResult is also Cancel; this handler closes the form explicitly.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
