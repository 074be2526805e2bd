namespace cdr.ui.statistics.call.report
{
    partial class StatisticsReportViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatisticsReportViewer));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtnPreview = new System.Windows.Forms.ToolStripButton();
            this.tsBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.webBrowser = new ReportBrowser();
            this.tsBtnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnSaveAs,
            this.tsBtnPreview,
            this.tsBtnPrint});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(759, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsBtnPreview
            // 
            this.tsBtnPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPreview.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnPreview.Image")));
            this.tsBtnPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPreview.Name = "tsBtnPreview";
            this.tsBtnPreview.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPreview.Text = "Print Preview";
            this.tsBtnPreview.Click += new System.EventHandler(this.tsBtnPreview_Click);
            // 
            // tsBtnPrint
            // 
            this.tsBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnPrint.Image")));
            this.tsBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPrint.Name = "tsBtnPrint";
            this.tsBtnPrint.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPrint.Text = "Print";
            this.tsBtnPrint.Click += new System.EventHandler(this.tsBtnPrint_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 25);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(759, 504);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.Url = new System.Uri("C:\\MineTor\\smm\\smm_v3\\smm\\bin\\Debug\\Readme.html", System.UriKind.Absolute);
            // 
            // tsBtnSaveAs
            // 
            this.tsBtnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSaveAs.Image")));
            this.tsBtnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSaveAs.Name = "tsBtnSaveAs";
            this.tsBtnSaveAs.Size = new System.Drawing.Size(23, 22);
            this.tsBtnSaveAs.Text = "Save As...";
            this.tsBtnSaveAs.Click += new System.EventHandler(this.tsBtnSaveAs_Click);
            // 
            // StatisticsReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 529);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "StatisticsReportViewer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Statistics Report";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsBtnPreview;
        private System.Windows.Forms.ToolStripButton tsBtnPrint;
        private ReportBrowser webBrowser;
        private System.Windows.Forms.ToolStripButton tsBtnSaveAs;
    }
}
