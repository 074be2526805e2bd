/*
 * Edits one row of the parent dialog's number list, reached through GetLvControl. The short
 * constructor serves adding. The item constructor also fills the boxes from columns 1 and 4 of the
 * given row. Ok checks the number's format and its uniqueness among the other rows, then appends a
 * new row or rewrites the existing one, and closes with DialogResult.OK.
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

namespace weltedex.ui.services.cm.feature.prop
{
	/// <summary>
	/// Adds or edits one row (number, description) of the malicious number list of
	/// MaliciousCallFilterPropertiesFrm. Only the list changes here: the filter dialog writes the
	/// cmocMaliciousNumber entries on its own Ok.
	/// </summary>
	public class MaliciousNumberPropsFrm : System.Windows.Forms.Form
	{
		private MaliciousCallFilterPropertiesFrm m_oParent;
		/// <summary>
		/// Row being edited; null means Ok adds a new row instead.
		/// </summary>
		private MnmItem m_oItem = null;
		private CTextBox tbNumber;
		private CTextBox tbDescription;
		private System.Windows.Forms.Label lbNumber;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public MaliciousNumberPropsFrm(MaliciousCallFilterPropertiesFrm oParent, MenuNode oServerNode)
		{
			m_oParent = oParent;
			InitializeComponent();
		}

		public MaliciousNumberPropsFrm(MaliciousCallFilterPropertiesFrm oParent, MenuNode oServerNode, MnmItem oItem) : this(oParent, oServerNode)
		{
			m_oItem = oItem;
			tbNumber.Text = oItem.SubItems[1].Text;
			tbDescription.Text = oItem.SubItems[4].Text;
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
			this.tbNumber = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.lbNumber = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbNumber
			// 
			this.lbNumber.Location = new System.Drawing.Point(16, 20);
			this.lbNumber.Name = "lbNumber";
			this.lbNumber.Size = new System.Drawing.Size(112, 16);
			this.lbNumber.Text = "Malicious Number";
			// 
			// tbNumber
			// 
			this.tbNumber.Location = new System.Drawing.Point(136, 16);
			this.tbNumber.Name = "tbNumber";
			this.tbNumber.Size = new System.Drawing.Size(216, 21);
			this.tbNumber.TabIndex = 0;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 48);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(112, 16);
			this.lbDescription.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(136, 44);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(216, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(104, 80);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// MaliciousNumberPropsFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 115);
			this.Controls.Add(this.lbNumber);
			this.Controls.Add(this.tbNumber);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MaliciousNumberPropsFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Malicious Number";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// An empty number, or one that Common.IsPatternChar with mode 1 rejects, keeps the
			// dialog open with focus on the number box.
			if (tbNumber.Text.Length == 0 || !Common.IsPatternChar(1, tbNumber.Text))
			{
				MessageBox.Show(this, "Number Format Error! (" + tbNumber.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbNumber.Focus();
				return;
			}
			ListView lvNumber = m_oParent.GetLvControl();
			for (int i = 0; i < lvNumber.Items.Count; i++)
			{
				// The edited row is skipped by reference, so keeping its own number is not
				// reported as a duplicate. The comparison is exact string equality on column 1.
				if (lvNumber.Items[i] != m_oItem && lvNumber.Items[i].SubItems[1].Text == tbNumber.Text)
				{
					MessageBox.Show(this, "Already registered number (" + tbNumber.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tbNumber.Focus();
					return;
				}
			}
			if (m_oItem == null)
			{
				CLdapEntry oNoEntry = null;
				// A new row has a null entry and empty columns 2 and 3. Its number is the count
				// plus one, so 4 existing rows give "5".
				string[] saItem = { (lvNumber.Items.Count + 1).ToString(), tbNumber.Text, "", "", tbDescription.Text };
				lvNumber.Items.Add(new MnmItem(saItem, oNoEntry));
			}
			else
			{
				// Only columns 1 and 4 are rewritten; the other columns and the row's entry stay
				// as they were.
				m_oItem.SubItems[1].Text = tbNumber.Text;
				m_oItem.SubItems[4].Text = tbDescription.Text;
			}
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
