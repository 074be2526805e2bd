/*
 * Shows a small dialog whose two text boxes the caller reads through ScheduleName and ScheduleDesc
 * once ShowDialog returns OK. The constructor either leaves both boxes empty under the "Add
 * Schedule" title or, when editing, fills them from the given row. btnOk_Click checks the input
 * before the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.services.cm.service.template
{
	/// <summary>
	/// Asks for a schedule's name and description for ScheduleTemplateFrm, which stores them in
	/// the template's apatSchedule value ("sche_name=..&amp;sche_desc=.."). Mode 0 adds; mode 1 edits
	/// an existing row, whose name stays fixed. Returns DialogResult.OK on Ok.
	/// </summary>
	public class SchedulePropFrm : System.Windows.Forms.Form
	{
		private const int MODE_MODIFY = 1;
		private CTextBox tbName;
		private CTextBox tbDescription;
		private System.Windows.Forms.Label lbName;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public SchedulePropFrm(MenuNode oServerNode, RowItem oItem, int nMode)
		{
			InitializeComponent();
			// Any other mode, or a null row, keeps the empty add form. Cells 1 and 2 of the row
			// hold the name and the description.
			if (nMode == MODE_MODIFY && oItem != null)
			{
				tbName.Text = oItem.Cells[1].Text;
				tbName.ReadOnly = true;
				tbDescription.Text = oItem.Cells[2].Text;
				this.Text = "Schedule Properties";
			}
		}

		public string ScheduleName
		{
			get { return tbName.Text; }
		}

		public string ScheduleDesc
		{
			get { return tbDescription.Text; }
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
			this.lbName = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbName
			// 
			this.lbName.Location = new System.Drawing.Point(16, 20);
			this.lbName.Name = "lbName";
			this.lbName.Size = new System.Drawing.Size(104, 16);
			this.lbName.Text = "Schedule Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(128, 16);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(224, 21);
			this.tbName.TabIndex = 0;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 48);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(104, 16);
			this.lbDescription.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(128, 44);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(224, 21);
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
			// SchedulePropFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 115);
			this.Controls.Add(this.lbName);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SchedulePropFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Schedule";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (tbName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to schedule name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
				return;
			}
			// Both boxes are checked, and a rejected entry keeps the dialog open with the text
			// unchanged.
			if (Common.IsSpecificChar(tbName.Text) || Common.IsSpecificChar(tbDescription.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Setting DialogResult closes the modal dialog, and Enter reaches this handler through
			// AcceptButton. Cancel and Esc close it with DialogResult.Cancel and skip these
			// checks.
			this.DialogResult = DialogResult.OK;
		}
	}
}
