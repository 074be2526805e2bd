/*
 * Shows the mode held in Common.EXCEL_MODE and, only on OK, writes the chosen one back. Cancel
 * leaves the shared setting as it was.
 */
using System;
using System.Windows.Forms;
using weltedex.comm;

namespace weltedex.ui.util.excel
{
	/// <summary>
	/// Asks how an Excel import tags the sheet's rows: add them as new entries under new tags, or
	/// upgrade (the rows keep their sheet's tags, for a directory that does not hold them yet; an
	/// entry already there is not replaced: creating it gives ENTRY_ALREADY_EXISTS). OK sets
	/// Common.EXCEL_MODE.
	/// </summary>
	public class ExcelModeFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbMode;
		private System.Windows.Forms.RadioButton rbAdd;
		private System.Windows.Forms.RadioButton rbUpgrade;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public ExcelModeFrm()
		{
			InitializeComponent();
			// Any stored mode other than the upgrade constant shows as Add, so an unset or unknown
			// mode starts out as Add.
			rbUpgrade.Checked = Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_UPGRADE;
			rbAdd.Checked = !rbUpgrade.Checked;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.gbMode = new System.Windows.Forms.GroupBox();
			this.rbAdd = new System.Windows.Forms.RadioButton();
			this.rbUpgrade = new System.Windows.Forms.RadioButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbMode.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbMode
			// 
			this.gbMode.Controls.Add(this.rbAdd);
			this.gbMode.Controls.Add(this.rbUpgrade);
			this.gbMode.Location = new System.Drawing.Point(12, 8);
			this.gbMode.Name = "gbMode";
			this.gbMode.Size = new System.Drawing.Size(264, 76);
			this.gbMode.TabIndex = 0;
			this.gbMode.TabStop = false;
			this.gbMode.Text = "Import mode";
			// 
			// rbAdd
			// 
			this.rbAdd.Location = new System.Drawing.Point(16, 20);
			this.rbAdd.Name = "rbAdd";
			this.rbAdd.Size = new System.Drawing.Size(240, 20);
			this.rbAdd.TabIndex = 0;
			this.rbAdd.Text = "Add (rows get new tags)";
			// 
			// rbUpgrade
			// 
			this.rbUpgrade.Location = new System.Drawing.Point(16, 44);
			this.rbUpgrade.Name = "rbUpgrade";
			this.rbUpgrade.Size = new System.Drawing.Size(240, 20);
			this.rbUpgrade.TabIndex = 1;
			this.rbUpgrade.Text = "Upgrade (rows keep the sheet's tags)";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(120, 92);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 92);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// ExcelModeFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(288, 124);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.gbMode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExcelModeFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Excel Import";
			this.gbMode.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// One of the two buttons is always checked, so the result is either upgrade or add.
			// EXCEL_MODE is read through the Common type, so every later reader sees this choice.
			Common.EXCEL_MODE = rbUpgrade.Checked ? Common.EXCEL_IMPORT_MODE_UPGRADE : Common.EXCEL_IMPORT_MODE_ADD;
			this.DialogResult = DialogResult.OK;
		}
	}
}
