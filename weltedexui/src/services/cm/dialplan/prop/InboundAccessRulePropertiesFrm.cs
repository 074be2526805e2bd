/*
 * Adds or edits one inbound access rule set in the directory. The shorter constructor fills the
 * call-class combo from the server's directory, and the path constructor chains to it before
 * reading cn, description and each cmatInboundAccessRule value into list rows through AddRule. The
 * Add and Delete buttons change only the list. OK validates the name and gathers the changed
 * attributes into one table. It then either creates a new entry keyed by a fresh cmatTag or writes
 * the table to the existing path, refreshes the owning frame's row when there is a frame, and
 * updates the container's last-modified attribute.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.ui.services.cm.dialplan;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// Dialog for adding or editing one inbound access rule set (cmocAccessRule under
	/// Common.PATH_INBOUND_ACCESS_RULES): cn, description, cmatTag and the multi-valued
	/// cmatInboundAccessRule, one "pattern=&lt;caller id&gt;&amp;pal=&lt;call class tag&gt;" per rule
	/// (pal left out for "N/A"). Opened from InboundAccessRuleFrm, or with a null frame from the
	/// trunk dialogs.
	/// </summary>
	public class InboundAccessRulePropertiesFrm : Form
	{
		#region Variable
		/// <summary>
		/// Null when opened from the trunk dialogs, so every frame update below is guarded.
		/// </summary>
		private InboundAccessRuleFrm m_oFrame = null;
		private MenuNode			m_oServerNode = null;
		/// <summary>
		/// Starts as ctAdd and only the path constructor switches it to ctModify; it decides
		/// between create and update in btnOk_Click.
		/// </summary>
		private ContentType			m_oContentType = ContentType.ctAdd;
		private string				m_sCurrentPath = "";
		/// <summary>
		/// Stays "" in add mode, so the duplicate-name check in IsValidateInputField always runs
		/// for a new entry.
		/// </summary>
		private string				m_sOldName = "";
		private CTextBox			tbName;
		private CTextBox			tbDescription;
		private CTextBox			tbPattern;
		private CComboBox			cbPal;
		private CListView			lvRule;
		private System.Windows.Forms.ColumnHeader chPattern;
		private System.Windows.Forms.ColumnHeader chPal;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbPattern;
		private System.Windows.Forms.Label lbPal;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		#endregion

		private System.ComponentModel.Container components = null;

		public InboundAccessRulePropertiesFrm(InboundAccessRuleFrm oFrame, MenuNode oServerNode)
		{
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;
			InitializeComponent();
			// Must run before any AddRule call, because AddRule maps stored tags to names through
			// these combo items; loaded earlier, every row would show an empty name.
			CmDataFactory.loadPartitionAccessListCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPal);
			// Reached again at the end of the path constructor, after the stored rows are in the
			// list.
			lvRule.addedItems();
		}

		/// <summary>
		/// Chaining to the first constructor guarantees the combo is filled before the loop below
		/// calls AddRule.
		/// </summary>
		public InboundAccessRulePropertiesFrm(InboundAccessRuleFrm oFrame, MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			try
			{
				Hashtable table = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(sPath);
				if(table.ContainsKey("cn"))
				{
					this.tbName.Text = ((CAttribute)table["cn"]).Value;
					m_sOldName = tbName.Text;
				}
				if(table.ContainsKey("description")) this.tbDescription.Text = ((CAttribute)table["description"]).Value;
				if(table.ContainsKey("cmatInboundAccessRule"))
				{
					ArrayList oValues = ((CAttribute)table["cmatInboundAccessRule"]).getValues();
					for(int i = 0; i < oValues.Count; i++)
					{
						CAttributeToken oToken = new CAttributeToken(oValues[i].ToString());
						// A value with no pattern or pal key yields "", so a rule stored without
						// pal gets an empty tag and shows a blank call class.
						string sPattern = oToken.Name.ContainsKey("pattern") ? oToken.Name["pattern"].ToString() : "";
						string sPal = oToken.Name.ContainsKey("pal") ? oToken.Name["pal"].ToString() : "";
						AddRule(sPattern, sPal);
					}
				}
				lvRule.addedItems();
			}
			catch(Exception ex)
			{
				// A failed read leaves the dialog open in modify mode with whatever fields were
				// already filled.
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// One row per rule: the pattern and the call class name, the tag kept in Id ("" for none).
		/// </summary>
		private void AddRule(string sPattern, string sPalId)
		{
			string sPalName = "";
			// Starts at index 1, so item 0 is never matched; this agrees with btnAdd_Click, which
			// reads a tag only when SelectedIndex > 0. The loop has no break, so if two items
			// share a tag the last one wins. If no tag matches, the name stays "" but Id still
			// keeps the tag, and OK writes it back unchanged.
			for(int i = 1; i < cbPal.Items.Count; i++)
			{
				if(((ListObject)cbPal.Items[i]).GetId().ToString() == sPalId)
					sPalName = cbPal.Items[i].ToString();
			}
			MnmItem oItem = new MnmItem(new string[] { sPattern, sPalName });
			oItem.Id = sPalId;
			lvRule.Items.Add(oItem);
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
			this.tbName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbPattern = new weltedex.share.control.CTextBox();
			this.cbPal = new weltedex.share.control.CComboBox();
			this.lvRule = new weltedex.share.control.CListView();
			this.chPattern = new System.Windows.Forms.ColumnHeader();
			this.chPal = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbPattern = new System.Windows.Forms.Label();
			this.lbPal = new System.Windows.Forms.Label();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.Text = "Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(144, 16);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(288, 21);
			this.tbName.TabIndex = 0;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 48);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(120, 16);
			this.lbDescription.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(144, 44);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(288, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// lbPattern
			// 
			this.lbPattern.Location = new System.Drawing.Point(16, 84);
			this.lbPattern.Name = "lbPattern";
			this.lbPattern.Size = new System.Drawing.Size(120, 16);
			this.lbPattern.Text = "Caller-Id Pattern";
			// 
			// tbPattern
			// 
			this.tbPattern.Location = new System.Drawing.Point(144, 80);
			this.tbPattern.Name = "tbPattern";
			this.tbPattern.Size = new System.Drawing.Size(200, 21);
			this.tbPattern.TabIndex = 2;
			// 
			// lbPal
			// 
			this.lbPal.Location = new System.Drawing.Point(16, 112);
			this.lbPal.Name = "lbPal";
			this.lbPal.Size = new System.Drawing.Size(120, 16);
			this.lbPal.Text = "Partition Access List";
			// 
			// cbPal
			// 
			this.cbPal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPal.Location = new System.Drawing.Point(144, 108);
			this.cbPal.Name = "cbPal";
			this.cbPal.Size = new System.Drawing.Size(200, 20);
			this.cbPal.TabIndex = 3;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(352, 80);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 23);
			this.btnAdd.TabIndex = 4;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(352, 108);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 23);
			this.btnDelete.TabIndex = 5;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lvRule
			// 
			this.lvRule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chPattern,
			this.chPal});
			this.lvRule.FullRowSelect = true;
			this.lvRule.GridLines = true;
			this.lvRule.HideSelection = false;
			this.lvRule.Location = new System.Drawing.Point(16, 140);
			this.lvRule.Name = "lvRule";
			this.lvRule.Size = new System.Drawing.Size(416, 160);
			this.lvRule.TabIndex = 6;
			this.lvRule.View = System.Windows.Forms.View.Details;
			// 
			// chPattern
			// 
			this.chPattern.Text = "Caller-Id Pattern";
			this.chPattern.Width = 200;
			// 
			// chPal
			// 
			this.chPal.Text = "Partition Access List";
			this.chPal.Width = 200;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(144, 316);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 316);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			// 
			// InboundAccessRulePropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(448, 351);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.lbPattern);
			this.Controls.Add(this.tbPattern);
			this.Controls.Add(this.lbPal);
			this.Controls.Add(this.cbPal);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.lvRule);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InboundAccessRulePropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Inbound Access Rule Properties";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Rejects an empty pattern and any text that fails Common.IsPatternChar, then returns
			// focus to the field and adds nothing.
			if(tbPattern.Text.Length == 0 || !Common.IsPatternChar(2, tbPattern.Text))
			{
				MessageBox.Show(this, "Pattern Format Error! (" + tbPattern.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbPattern.Focus();
				return;
			}
			string sPal = "";
			if(cbPal.SelectedIndex > 0)
				sPal = ((ListObject)cbPal.SelectedItem).GetId().ToString();
			AddRule(tbPattern.Text, sPal);
			// Only the pattern is cleared; the combo keeps its selection for the next rule.
			tbPattern.Text = "";
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Always removes SelectedItems[0] because each removal shrinks the selection
			// collection; walking it with foreach would change the collection while it is being
			// enumerated.
			while(lvRule.SelectedItems.Count > 0)
				lvRule.Items.Remove(lvRule.SelectedItems[0]);
		}

		private bool IsValidateInputField()
		{
			if(this.tbName.Text.Length == 0)
			{
				this.tbName.Focus();
				MessageBox.Show(this, "Please enter to inbound access rule name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// The duplicate lookup is skipped when an edited entry keeps its old name, since that
			// entry would otherwise match itself.
			if(m_sOldName.CompareTo(this.tbName.Text) != 0 && Common.IsDuplicateName(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_INBOUND_ACCESS_RULES, "cn", this.tbName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
				return false;
			}
			if(Common.IsSpecificChar(this.tbName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a inbound access rule name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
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
				// When nothing has changed, the dialog closes without writing anything.
				if(!Common.isChangedControl(this))
				{
					Close();
					return;
				}
				Hashtable tableData = new Hashtable();
				if(Common.isUpdateAttribute(m_oContentType, this.tbName))
					tableData.Add("cn", new CAttribute("cn", tbName.Text, true));
				if(Common.isUpdateAttribute(m_oContentType, this.tbDescription))
				{
					// An emptied description is sent as a delete only in modify mode; in add mode
					// it is simply left out.
					if(tbDescription.Text.Length > 0)
						tableData.Add("description", new CAttribute("description", tbDescription.Text, false));
					else if(m_oContentType == ContentType.ctModify)
						tableData.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
				}
				ArrayList oRules = new ArrayList();
				StringBuilder sbPattern = new StringBuilder();
				StringBuilder sbPal = new StringBuilder();
				// Each row gives one rule value and one line in each display column. For example,
				// rows ("1XX", tag 7, "Local") and ("2XX", no tag) give "pattern=1XX&pal=7" and
				// "pattern=2XX", with columns "1XX\n2XX" and "Local\n".
				for(int i = 0; i < lvRule.Items.Count; i++)
				{
					MnmItem oItem = (MnmItem)lvRule.Items[i];
					oRules.Add("pattern=" + oItem.SubItems[0].Text + (oItem.Id.Length > 0 ? "&pal=" + oItem.Id : ""));
					if(i > 0)
					{
						sbPattern.Append("\n");
						sbPal.Append("\n");
					}
					sbPattern.Append(oItem.SubItems[0].Text);
					sbPal.Append(oItem.SubItems[1].Text);
				}
				if(Common.isUpdateAttribute(m_oContentType, this.lvRule))
				{
					if(oRules.Count > 0)
						tableData.Add("cmatInboundAccessRule", new CAttribute("cmatInboundAccessRule", oRules, false));
					else if(m_oContentType == ContentType.ctModify)
						tableData.Add("cmatInboundAccessRule", new CAttribute("cmatInboundAccessRule", LdapModificationType.amtDelete));
				}
				// Column order for the frame is name, patterns, call-class names, description.
				string[] sColumn = { tbName.Text, sbPattern.ToString(), sbPal.ToString(), tbDescription.Text };

				if(m_oContentType == ContentType.ctAdd)
				{
					// The new tag is written as cmatTag and also passed to createCommonEntry as
					// the naming attribute of the new entry.
					string sValue = ((DServer)this.m_oServerNode.DS).Ldap.getUid(Common.PATH_INBOUND_ACCESS_RULES, "(cmatTag=*)", "cmatTag");
					tableData.Add("cmatTag", new CAttribute("cmatTag", sValue, true));
					CLdapEntry entry = ((DServer)this.m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_INBOUND_ACCESS_RULES, "cmatTag", sValue, "cmocAccessRule", tableData);
					if(m_oFrame != null)
						m_oFrame.addRow(sColumn, entry);
				}
				else
				{
					((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, tableData);
					if(m_oFrame != null)
						m_oFrame.updateRow(sColumn);
				}
				// Runs after both a create and an update.
				Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_INBOUND_ACCESS_RULES);
				this.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
