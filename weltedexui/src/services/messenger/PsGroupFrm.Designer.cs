namespace weltedex.ui.services.messenger
{
    partial class PsGroupFrm : weltedex.share.control.ContentControl
    {
        #region Components

        private System.ComponentModel.IContainer components = null;

        private weltedex.share.control.CListView lvPresenceGroup;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDescription;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvPresenceGroup = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsPresenceGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPresenceGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPresenceGroup
            // 
            this.lvPresenceGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvPresenceGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvPresenceGroup.ContextMenuStrip = this.cmsPresenceGroup;
            this.lvPresenceGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPresenceGroup.FullRowSelect = true;
            this.lvPresenceGroup.GridLines = true;
            this.lvPresenceGroup.IsSubItemNotChanged = false;
            this.lvPresenceGroup.Location = new System.Drawing.Point(0, 28);
            this.lvPresenceGroup.Name = "lvPresenceGroup";
            this.lvPresenceGroup.Size = new System.Drawing.Size(542, 437);
            this.lvPresenceGroup.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPresenceGroup.TabIndex = 8;
            this.lvPresenceGroup.UseCompatibleStateImageBehavior = false;
            this.lvPresenceGroup.View = System.Windows.Forms.View.Details;
            this.lvPresenceGroup.DoubleClick += new System.EventHandler(this.lvPresenceGroup_DoubleClick);
            this.lvPresenceGroup.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPresenceGroup_ColumnClick);
            this.lvPresenceGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPresenceGroup_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Group Name";
            this.chName.Width = 170;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;
            // 
            // cmsPresenceGroup
            // 
            this.cmsPresenceGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsPresenceGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsPresenceGroup.Name = "cmsPsPreference";
            this.cmsPresenceGroup.Size = new System.Drawing.Size(188, 120);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(187, 22);
            this.miAdd.Text = "Add Presence Group";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(187, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(184, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(187, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(187, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvPresenceGroup_DoubleClick);
            // 
            // PsGroupFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvPresenceGroup);
            this.Name = "PsGroupFrm";
            this.Size = new System.Drawing.Size(542, 465);
            this.Controls.SetChildIndex(this.lvPresenceGroup, 0);
            this.cmsPresenceGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void initComponent()
        {
            this.Text = "Presence Group";
        }

        private System.Windows.Forms.ContextMenuStrip cmsPresenceGroup;
        private System.Windows.Forms.ToolStripMenuItem miAdd;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
        private System.Windows.Forms.ToolStripMenuItem miProperties;
    }
}
