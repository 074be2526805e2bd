namespace weltedex.ui.services.rtpproxy
{
    partial class RTPProxyServerClusterFrm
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvPreference = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsPreference = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPreference.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPreference
            // 
            this.lvPreference.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPreference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvPreference.ContextMenuStrip = this.cmsPreference;
            this.lvPreference.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreference.FullRowSelect = true;
            this.lvPreference.GridLines = true;
            this.lvPreference.IsSubItemNotChanged = false;
            this.lvPreference.Location = new System.Drawing.Point(0, 26);
            this.lvPreference.Name = "lvPreference";
            this.lvPreference.Size = new System.Drawing.Size(658, 441);
            this.lvPreference.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPreference.TabIndex = 10;
            this.lvPreference.UseCompatibleStateImageBehavior = false;
            this.lvPreference.View = System.Windows.Forms.View.Details;
            this.lvPreference.DoubleClick += new System.EventHandler(this.lvPreference_DoubleClick);
            this.lvPreference.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPreference_ColumnClick);
            this.lvPreference.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPreference_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Cluster Name";
            this.chName.Width = 170;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;
            // 
            // cmsPreference
            // 
            this.cmsPreference.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsPreference.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsPreference.Name = "cmsPsPreference";
            this.cmsPreference.Size = new System.Drawing.Size(235, 120);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(234, 22);
            this.miAdd.Text = "Add RTP Proxy Server Cluster";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(234, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(231, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(234, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(234, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvPreference_DoubleClick);
            // 
            // RTPProxyServerClusterFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvPreference);
            this.Name = "RTPProxyServerClusterFrm";
            this.Controls.SetChildIndex(this.lvPreference, 0);
            this.cmsPreference.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private weltedex.share.control.CListView lvPreference;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.Windows.Forms.ContextMenuStrip cmsPreference;
        private System.Windows.Forms.ToolStripMenuItem miAdd;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
        private System.Windows.Forms.ToolStripMenuItem miProperties;
    }
}
