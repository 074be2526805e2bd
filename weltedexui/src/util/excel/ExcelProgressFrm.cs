/*
 * Holds the progress controls that ExcelExportImport fills in during an Excel run. The controls
 * are public so that the run can update them directly. The form itself only triggers the run once
 * it has loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.ui.util.excel
{
	/// <summary>
	/// Progress of an Excel export or import: the sheet bar, the category bar and the list of
	/// categories done. Shown modally by ExcelExportImport, it starts the run when it opens;
	/// ExcelExportImport closes it when the run ends.
	/// </summary>
	public class ExcelProgressFrm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label lbText;
		public System.Windows.Forms.ProgressBar prgProgressBar;
		public System.Windows.Forms.Label lbPercent;
		public System.Windows.Forms.GroupBox gbCategory;
		public System.Windows.Forms.ProgressBar prgCategoryProgressBar;
		public System.Windows.Forms.Label lbCategoryPercent;
		/// <summary>
		/// One row per category name, in the order listed, with the names taken from
		/// ExcelExportImport's constants.
		/// </summary>
		public System.Windows.Forms.ListView lvSetupStatus;
		private System.Windows.Forms.ColumnHeader chCategory;
		public System.Windows.Forms.Label lblCurStatus;

		private ExcelExportImport m_oParent;

		public ExcelProgressFrm(ExcelExportImport oParent)
		{
			InitializeComponent();
			m_oParent = oParent;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lbText = new System.Windows.Forms.Label();
			this.prgProgressBar = new System.Windows.Forms.ProgressBar();
			this.lbPercent = new System.Windows.Forms.Label();
			this.gbCategory = new System.Windows.Forms.GroupBox();
			this.prgCategoryProgressBar = new System.Windows.Forms.ProgressBar();
			this.lbCategoryPercent = new System.Windows.Forms.Label();
			this.lvSetupStatus = new System.Windows.Forms.ListView();
			this.chCategory = new System.Windows.Forms.ColumnHeader();
			this.lblCurStatus = new System.Windows.Forms.Label();
			this.gbCategory.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbText
			// 
			this.lbText.Location = new System.Drawing.Point(16, 12);
			this.lbText.Name = "lbText";
			this.lbText.Size = new System.Drawing.Size(200, 16);
			this.lbText.TabIndex = 0;
			this.lbText.Text = "Status";
			// 
			// prgProgressBar
			// 
			this.prgProgressBar.Location = new System.Drawing.Point(16, 32);
			this.prgProgressBar.Name = "prgProgressBar";
			this.prgProgressBar.Size = new System.Drawing.Size(320, 16);
			this.prgProgressBar.TabIndex = 1;
			// 
			// lbPercent
			// 
			this.lbPercent.Location = new System.Drawing.Point(344, 32);
			this.lbPercent.Name = "lbPercent";
			this.lbPercent.Size = new System.Drawing.Size(48, 16);
			this.lbPercent.TabIndex = 2;
			this.lbPercent.Text = "0 %";
			// 
			// gbCategory
			// 
			this.gbCategory.Controls.Add(this.prgCategoryProgressBar);
			this.gbCategory.Controls.Add(this.lbCategoryPercent);
			this.gbCategory.Controls.Add(this.lvSetupStatus);
			this.gbCategory.Location = new System.Drawing.Point(16, 56);
			this.gbCategory.Name = "gbCategory";
			this.gbCategory.Size = new System.Drawing.Size(376, 168);
			this.gbCategory.TabIndex = 3;
			this.gbCategory.TabStop = false;
			this.gbCategory.Text = "Category";
			// 
			// prgCategoryProgressBar
			// 
			this.prgCategoryProgressBar.Location = new System.Drawing.Point(12, 20);
			this.prgCategoryProgressBar.Name = "prgCategoryProgressBar";
			this.prgCategoryProgressBar.Size = new System.Drawing.Size(304, 16);
			this.prgCategoryProgressBar.TabIndex = 0;
			// 
			// lbCategoryPercent
			// 
			this.lbCategoryPercent.Location = new System.Drawing.Point(324, 20);
			this.lbCategoryPercent.Name = "lbCategoryPercent";
			this.lbCategoryPercent.Size = new System.Drawing.Size(44, 16);
			this.lbCategoryPercent.TabIndex = 1;
			this.lbCategoryPercent.Text = "0 %";
			// 
			// lvSetupStatus
			// 
			this.lvSetupStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chCategory});
			this.lvSetupStatus.FullRowSelect = true;
			this.lvSetupStatus.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvSetupStatus.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																						  new System.Windows.Forms.ListViewItem(ExcelExportImport.STR_SYSTEM),
																						  new System.Windows.Forms.ListViewItem(ExcelExportImport.STR_CALL),
																						  new System.Windows.Forms.ListViewItem(ExcelExportImport.STR_USER),
																						  new System.Windows.Forms.ListViewItem(ExcelExportImport.STR_DEVICE),
																						  new System.Windows.Forms.ListViewItem(ExcelExportImport.STR_EVENT),
																						  new System.Windows.Forms.ListViewItem(ExcelExportImport.STR_MESSENGER)});
			this.lvSetupStatus.Location = new System.Drawing.Point(12, 44);
			this.lvSetupStatus.Name = "lvSetupStatus";
			this.lvSetupStatus.Size = new System.Drawing.Size(352, 112);
			this.lvSetupStatus.TabIndex = 2;
			this.lvSetupStatus.View = System.Windows.Forms.View.Details;
			// 
			// chCategory
			// 
			this.chCategory.Width = 330;
			// 
			// lblCurStatus
			// 
			this.lblCurStatus.Location = new System.Drawing.Point(16, 232);
			this.lblCurStatus.Name = "lblCurStatus";
			this.lblCurStatus.Size = new System.Drawing.Size(376, 16);
			this.lblCurStatus.TabIndex = 4;
			// 
			// ExcelProgressFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(408, 258);
			this.Controls.Add(this.lblCurStatus);
			this.Controls.Add(this.gbCategory);
			this.Controls.Add(this.lbPercent);
			this.Controls.Add(this.prgProgressBar);
			this.Controls.Add(this.lbText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExcelProgressFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.Load += new System.EventHandler(this.ExcelProgressFrm_Load);
			this.gbCategory.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Clears the bars and starts the export or import thread of the parent.
		/// </summary>
		private void ExcelProgressFrm_Load(object sender, System.EventArgs e)
		{
			// initPercent is called before ExcelRun so that both bars start from zero before the
			// run reports anything.
			m_oParent.initPercent();
			m_oParent.ExcelRun();
		}
	}
}
