namespace weltedex.ui.statistics
{
    partial class LoadingProgressDlg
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
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.lbText = new System.Windows.Forms.Label();
            this.lbSubText = new System.Windows.Forms.Label();
            this.pnlCenter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCenter
            // 
            this.pnlCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCenter.Controls.Add(this.lbText);
            this.pnlCenter.Controls.Add(this.lbSubText);
            this.pnlCenter.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenter.Location = new System.Drawing.Point(0, 0);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(223, 44);
            this.pnlCenter.TabIndex = 0;
            // 
            // lbText
            // 
            this.lbText.Location = new System.Drawing.Point(66, 9);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(112, 25);
            this.lbText.TabIndex = 0;
            this.lbText.Text = "Data Loading...";
            this.lbText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSubText
            // 
            this.lbSubText.Location = new System.Drawing.Point(8, 30);
            this.lbSubText.Name = "lbSubText";
            this.lbSubText.Size = new System.Drawing.Size(205, 12);
            this.lbSubText.TabIndex = 1;
            this.lbSubText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadingProgressDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(223, 44);
            this.Controls.Add(this.pnlCenter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LoadingProgressDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LoadingProgressDlg";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoadingProgressDlg_FormClosed);
            this.pnlCenter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlCenter;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.Label lbSubText;
    }
}
