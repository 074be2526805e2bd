using System;
using System.Drawing;
using System.Windows.Forms;
using weltedex.share.control;

namespace weltedex.ui.services.ivr
{
    partial class IvrServerClusterFrm
    {
        private System.ComponentModel.IContainer components = null;

        private CListView lvPreference;
        private ColumnHeader chNo;
        private ColumnHeader chName;
        private ColumnHeader chDescription;
        private ContextMenuStrip cmsPreference;
        private ToolStripMenuItem miAdd;
        private ToolStripMenuItem miDelete;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miRefresh;
        private ToolStripMenuItem miProperties;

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
            this.components = new System.ComponentModel.Container();
            this.lvPreference = new CListView();
            this.chNo = new ColumnHeader();
            this.chName = new ColumnHeader();
            this.chDescription = new ColumnHeader();
            this.cmsPreference = new ContextMenuStrip(this.components);
            this.miAdd = new ToolStripMenuItem();
            this.miDelete = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.miRefresh = new ToolStripMenuItem();
            this.miProperties = new ToolStripMenuItem();
            this.cmsPreference.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPreference
            // 
            this.lvPreference.BorderStyle = BorderStyle.None;
            this.lvPreference.Columns.AddRange(new ColumnHeader[] {
                this.chNo,
                this.chName,
                this.chDescription});
            this.lvPreference.ContextMenuStrip = this.cmsPreference;
            this.lvPreference.Dock = DockStyle.Fill;
            this.lvPreference.FullRowSelect = true;
            this.lvPreference.GridLines = true;
            this.lvPreference.IsSubItemNotChanged = false;
            this.lvPreference.Location = new Point(0, 26);
            this.lvPreference.Name = "lvPreference";
            this.lvPreference.Size = new Size(658, 441);
            this.lvPreference.Sorting = SortOrder.Ascending;
            this.lvPreference.TabIndex = 9;
            this.lvPreference.UseCompatibleStateImageBehavior = false;
            this.lvPreference.View = View.Details;
            this.lvPreference.DoubleClick += new EventHandler(this.lvPreference_DoubleClick);
            this.lvPreference.ColumnClick += new ColumnClickEventHandler(this.lvPreference_ColumnClick);
            this.lvPreference.MouseDown += new MouseEventHandler(this.lvPreference_MouseDown);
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
            this.cmsPreference.Font = new Font("Microsoft Sans Serif", 9F);
            this.cmsPreference.Items.AddRange(new ToolStripItem[] {
                this.miAdd,
                this.miDelete,
                this.toolStripMenuItem1,
                this.miRefresh,
                this.miProperties});
            this.cmsPreference.Name = "cmsPsPreference";
            this.cmsPreference.Size = new Size(159, 98);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new Size(158, 22);
            this.miAdd.Text = "Add IVR Cluster";
            this.miAdd.Click += new EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new Size(158, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(155, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new Size(158, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new Size(158, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new EventHandler(this.lvPreference_DoubleClick);
            // 
            // IvrServerClusterFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvPreference);
            this.Name = "IvrServerClusterFrm";
            this.Controls.SetChildIndex(this.lvPreference, 0);
            this.cmsPreference.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
