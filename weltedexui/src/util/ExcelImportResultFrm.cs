/*
 * A dialog showing an Excel import's file path, per-category row counts and failed fields. Its
 * count labels and result list are public so other code can fill them. The constructor only sets
 * the path and keeps the parent, whose colouring runs when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.ui.util
{
	/// <summary>
	/// Result of an Excel import: the rows read, imported and failed for addresses, devices and
	/// users, and one line per failed field (category, field, row, value, error). The importers
	/// fill it while they run; ExcelExportImport shows it afterwards.
	/// </summary>
	public class ExcelImportResultFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbFile;
		private System.Windows.Forms.GroupBox gbCount;
		private System.Windows.Forms.Label lbInput;
		private System.Windows.Forms.Label lbSucc;
		private System.Windows.Forms.Label lbFail;
		private System.Windows.Forms.Label lbAddress;
		private System.Windows.Forms.Label lbDevice;
		private System.Windows.Forms.Label lbUser;
		/// <summary>
		/// Count labels start at "0" and are written from outside. Their rows are Address, Device
		/// and User, and their columns are Input, Success and Fail.
		/// </summary>
		public System.Windows.Forms.Label lbAddInputVal;
		public System.Windows.Forms.Label lbAddSuccVal;
		public System.Windows.Forms.Label lbAddFailVal;
		public System.Windows.Forms.Label lbDevInputVal;
		public System.Windows.Forms.Label lbDevSuccVal;
		public System.Windows.Forms.Label lbDevFailVal;
		public System.Windows.Forms.Label lbUsrInputVal;
		public System.Windows.Forms.Label lbUsrSuccVal;
		public System.Windows.Forms.Label lbUsrFailVal;
		public System.Windows.Forms.ListView lvImportRst;
		private System.Windows.Forms.ColumnHeader chCategory;
		private System.Windows.Forms.ColumnHeader chField;
		private System.Windows.Forms.ColumnHeader chRow;
		private System.Windows.Forms.ColumnHeader chValue;
		private System.Windows.Forms.ColumnHeader chError;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Kept only so the Load handler can call back into it.
		/// </summary>
		private ExcelExportImport m_oParent;

		public ExcelImportResultFrm(ExcelExportImport oParent, string sPath)
		{
			InitializeComponent();
			m_oParent = oParent;
			lbFile.Text = sPath;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Close returns DialogResult.OK and is the accept button, so Enter also closes the dialog
		/// when it is shown modally.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbFile = new System.Windows.Forms.Label();
			this.gbCount = new System.Windows.Forms.GroupBox();
			this.lbInput = new System.Windows.Forms.Label();
			this.lbSucc = new System.Windows.Forms.Label();
			this.lbFail = new System.Windows.Forms.Label();
			this.lbAddress = new System.Windows.Forms.Label();
			this.lbDevice = new System.Windows.Forms.Label();
			this.lbUser = new System.Windows.Forms.Label();
			this.lbAddInputVal = new System.Windows.Forms.Label();
			this.lbAddSuccVal = new System.Windows.Forms.Label();
			this.lbAddFailVal = new System.Windows.Forms.Label();
			this.lbDevInputVal = new System.Windows.Forms.Label();
			this.lbDevSuccVal = new System.Windows.Forms.Label();
			this.lbDevFailVal = new System.Windows.Forms.Label();
			this.lbUsrInputVal = new System.Windows.Forms.Label();
			this.lbUsrSuccVal = new System.Windows.Forms.Label();
			this.lbUsrFailVal = new System.Windows.Forms.Label();
			this.lvImportRst = new System.Windows.Forms.ListView();
			this.chCategory = new System.Windows.Forms.ColumnHeader();
			this.chField = new System.Windows.Forms.ColumnHeader();
			this.chRow = new System.Windows.Forms.ColumnHeader();
			this.chValue = new System.Windows.Forms.ColumnHeader();
			this.chError = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new System.Windows.Forms.Button();
			this.gbCount.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbFile
			// 
			this.lbFile.Location = new System.Drawing.Point(12, 8);
			this.lbFile.Name = "lbFile";
			this.lbFile.Size = new System.Drawing.Size(536, 16);
			this.lbFile.TabIndex = 0;
			// 
			// gbCount
			// 
			this.gbCount.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.lbInput, this.lbSucc, this.lbFail,
																				  this.lbAddress, this.lbAddInputVal, this.lbAddSuccVal, this.lbAddFailVal,
																				  this.lbDevice, this.lbDevInputVal, this.lbDevSuccVal, this.lbDevFailVal,
																				  this.lbUser, this.lbUsrInputVal, this.lbUsrSuccVal, this.lbUsrFailVal});
			this.gbCount.Location = new System.Drawing.Point(12, 28);
			this.gbCount.Name = "gbCount";
			this.gbCount.Size = new System.Drawing.Size(536, 100);
			this.gbCount.TabIndex = 1;
			this.gbCount.TabStop = false;
			this.gbCount.Text = "Rows";
			// 
			// column titles and row titles
			// 
			this.lbInput.Location = new System.Drawing.Point(120, 18);
			this.lbInput.Size = new System.Drawing.Size(80, 16);
			this.lbInput.Text = "Input";
			this.lbSucc.Location = new System.Drawing.Point(220, 18);
			this.lbSucc.Size = new System.Drawing.Size(80, 16);
			this.lbSucc.Text = "Success";
			this.lbFail.Location = new System.Drawing.Point(320, 18);
			this.lbFail.Size = new System.Drawing.Size(80, 16);
			this.lbFail.Text = "Fail";
			this.lbAddress.Location = new System.Drawing.Point(12, 38);
			this.lbAddress.Size = new System.Drawing.Size(100, 16);
			this.lbAddress.Text = "Address";
			this.lbDevice.Location = new System.Drawing.Point(12, 58);
			this.lbDevice.Size = new System.Drawing.Size(100, 16);
			this.lbDevice.Text = "Device";
			this.lbUser.Location = new System.Drawing.Point(12, 78);
			this.lbUser.Size = new System.Drawing.Size(100, 16);
			this.lbUser.Text = "User";
			// 
			// counts
			// 
			this.lbAddInputVal.Location = new System.Drawing.Point(120, 38);
			this.lbAddInputVal.Size = new System.Drawing.Size(80, 16);
			this.lbAddInputVal.Text = "0";
			this.lbAddSuccVal.Location = new System.Drawing.Point(220, 38);
			this.lbAddSuccVal.Size = new System.Drawing.Size(80, 16);
			this.lbAddSuccVal.Text = "0";
			this.lbAddFailVal.Location = new System.Drawing.Point(320, 38);
			this.lbAddFailVal.Size = new System.Drawing.Size(80, 16);
			this.lbAddFailVal.Text = "0";
			this.lbDevInputVal.Location = new System.Drawing.Point(120, 58);
			this.lbDevInputVal.Size = new System.Drawing.Size(80, 16);
			this.lbDevInputVal.Text = "0";
			this.lbDevSuccVal.Location = new System.Drawing.Point(220, 58);
			this.lbDevSuccVal.Size = new System.Drawing.Size(80, 16);
			this.lbDevSuccVal.Text = "0";
			this.lbDevFailVal.Location = new System.Drawing.Point(320, 58);
			this.lbDevFailVal.Size = new System.Drawing.Size(80, 16);
			this.lbDevFailVal.Text = "0";
			this.lbUsrInputVal.Location = new System.Drawing.Point(120, 78);
			this.lbUsrInputVal.Size = new System.Drawing.Size(80, 16);
			this.lbUsrInputVal.Text = "0";
			this.lbUsrSuccVal.Location = new System.Drawing.Point(220, 78);
			this.lbUsrSuccVal.Size = new System.Drawing.Size(80, 16);
			this.lbUsrSuccVal.Text = "0";
			this.lbUsrFailVal.Location = new System.Drawing.Point(320, 78);
			this.lbUsrFailVal.Size = new System.Drawing.Size(80, 16);
			this.lbUsrFailVal.Text = "0";
			// 
			// lvImportRst
			// 
			this.lvImportRst.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chCategory,
																						  this.chField,
																						  this.chRow,
																						  this.chValue,
																						  this.chError});
			this.lvImportRst.FullRowSelect = true;
			this.lvImportRst.GridLines = true;
			this.lvImportRst.Location = new System.Drawing.Point(12, 136);
			this.lvImportRst.Name = "lvImportRst";
			this.lvImportRst.Size = new System.Drawing.Size(536, 220);
			this.lvImportRst.TabIndex = 2;
			this.lvImportRst.UseCompatibleStateImageBehavior = false;
			this.lvImportRst.View = System.Windows.Forms.View.Details;
			this.chCategory.Text = "Category";
			this.chCategory.Width = 90;
			this.chField.Text = "Field";
			this.chField.Width = 100;
			this.chRow.Text = "Row";
			this.chRow.Width = 50;
			this.chValue.Text = "Value";
			this.chValue.Width = 120;
			this.chError.Text = "Error";
			this.chError.Width = 170;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(473, 364);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			// 
			// ExcelImportResultFrm
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(560, 396);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lvImportRst);
			this.Controls.Add(this.gbCount);
			this.Controls.Add(this.lbFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExcelImportResultFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Excel Import Result";
			this.Load += new System.EventHandler(this.ExcelImportResultFrm_Load);
			this.gbCount.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Sorts the failed fields by category and colours each category (the parent's rule).
		/// </summary>
		private void ExcelImportResultFrm_Load(object sender, System.EventArgs e)
		{
			m_oParent.resultFrmColorListItem();
		}
	}
}
