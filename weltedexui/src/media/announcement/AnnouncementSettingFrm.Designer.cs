namespace weltedex.ui.media.announcement 
{
    partial class AnnouncementSettingFrm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.label3 = new System.Windows.Forms.Label();
            this.cbPref = new weltedex.share.control.CComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbLanguage = new weltedex.share.control.CComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.ckbCustomFile = new weltedex.share.control.CCheckBox();
            this.cbVersion = new weltedex.share.control.CComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tAnnouncementList = new weltedex.share.control.CTable();
            this.cModelAnnouncement = new XPTable.Models.ColumnModel();
            this.tModelAnnouncement = new XPTable.Models.TableModel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmsAnnoSetting = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.miSchedule = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tAnnouncementList)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.cmsAnnoSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Language";
            // 
            // cbPref
            // 
            this.cbPref.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPref.FormattingEnabled = true;
            this.cbPref.Location = new System.Drawing.Point(131, 18);
            this.cbPref.Name = "cbPref";
            this.cbPref.Size = new System.Drawing.Size(155, 21);
            this.cbPref.TabIndex = 13;
            this.cbPref.SelectedIndexChanged += new System.EventHandler(this.cbPref_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbLanguage);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cbPref);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(683, 93);
            this.panel1.TabIndex = 14;
            // 
            // cbLanguage
            // 
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Location = new System.Drawing.Point(131, 46);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(155, 21);
            this.cbLanguage.TabIndex = 18;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.btnSelect);
            this.groupBox1.Controls.Add(this.ckbCustomFile);
            this.groupBox1.Controls.Add(this.cbVersion);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(314, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(286, 73);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Package";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(224, 41);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(51, 25);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Apply";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(224, 17);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(51, 25);
            this.btnSelect.TabIndex = 17;
            this.btnSelect.Text = "Select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // ckbCustomFile
            // 
            this.ckbCustomFile.AutoSize = true;
            this.ckbCustomFile.Location = new System.Drawing.Point(34, 49);
            this.ckbCustomFile.Name = "ckbCustomFile";
            this.ckbCustomFile.Size = new System.Drawing.Size(118, 17);
            this.ckbCustomFile.TabIndex = 16;
            this.ckbCustomFile.Text = "Include Custom File";
            this.ckbCustomFile.UseVisualStyleBackColor = true;
            // 
            // cbVersion
            // 
            this.cbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVersion.FormattingEnabled = true;
            this.cbVersion.Location = new System.Drawing.Point(73, 21);
            this.cbVersion.Name = "cbVersion";
            this.cbVersion.Size = new System.Drawing.Size(95, 21);
            this.cbVersion.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Version";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Media Server Cluster";
            // 
            // tAnnouncementList
            // 
            this.tAnnouncementList.AllowRMBSelection = true;
            this.tAnnouncementList.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.tAnnouncementList.BorderColor = System.Drawing.Color.Black;
            this.tAnnouncementList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tAnnouncementList.ColumnModel = this.cModelAnnouncement;
            this.tAnnouncementList.CustomEditKey = System.Windows.Forms.Keys.D;
            this.tAnnouncementList.DataMember = null;
            this.tAnnouncementList.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tAnnouncementList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tAnnouncementList.EditStartAction = XPTable.Editors.EditStartAction.Custom;
            this.tAnnouncementList.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tAnnouncementList.FullRowSelect = true;
            this.tAnnouncementList.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tAnnouncementList.HideSelection = true;
            this.tAnnouncementList.HoverTime = 5000;
            this.tAnnouncementList.Location = new System.Drawing.Point(0, 25);
            this.tAnnouncementList.Name = "tAnnouncementList";
            this.tAnnouncementList.NoItemsText = "";
            this.tAnnouncementList.SelectionBackColor = System.Drawing.Color.LightBlue;
            this.tAnnouncementList.SelectionForeColor = System.Drawing.Color.Black;
            this.tAnnouncementList.ShowSelectionRectangle = false;
            this.tAnnouncementList.Size = new System.Drawing.Size(683, 536);
            this.tAnnouncementList.TabIndex = 32;
            this.tAnnouncementList.TableModel = this.tModelAnnouncement;
            this.tAnnouncementList.UnfocusedBorderColor = System.Drawing.Color.Black;
            this.tAnnouncementList.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.tAnnouncementList.CellCheckChanged += new XPTable.Events.CellCheckBoxEventHandler(this.tAnnouncementList_CellCheckChanged);
            this.tAnnouncementList.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.tAnnouncementList_CellMouseDown);
            this.tAnnouncementList.DoubleClick += new System.EventHandler(this.tAnnouncementList_DoubleClick);
            // 
            // tModelAnnouncement
            // 
            this.cModelAnnouncement.HeaderHeight = 18;
            this.tModelAnnouncement.RowHeight = 18;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.MidnightBlue;
            this.panel5.BackgroundImage = global::Properties.Resources.PanelBackgroundImage;
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.label7);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(683, 25);
            this.panel5.TabIndex = 26;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(5, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(159, 18);
            this.label7.TabIndex = 0;
            this.label7.Text = "Announcement List";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tAnnouncementList);
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 119);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(683, 561);
            this.panel2.TabIndex = 15;
            // 
            // cmsAnnoSetting
            // 
            this.cmsAnnoSetting.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.cmsAnnoSetting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miProperties,
            this.miSchedule});
            this.cmsAnnoSetting.Name = "cmsDirectory";
            this.cmsAnnoSetting.Size = new System.Drawing.Size(240, 70);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(239, 22);
            this.miProperties.Text = "Announcement Management";
            this.miProperties.Click += new System.EventHandler(this.tAnnouncementList_DoubleClick);
            // 
            // miSchedule
            // 
            this.miSchedule.Name = "miSchedule";
            this.miSchedule.Size = new System.Drawing.Size(239, 22);
            this.miSchedule.Text = "Schedule";
            this.miSchedule.Click += new System.EventHandler(this.miSchedule_Click);
            // 
            // AnnouncementSettingFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "AnnouncementSettingFrm";
            this.Size = new System.Drawing.Size(683, 680);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tAnnouncementList)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.cmsAnnoSetting.ResumeLayout(false);
            this.ResumeLayout(false);

        }
                 
        #endregion  

        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CComboBox cbPref;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel5;        
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox1;
        private weltedex.share.control.CComboBox cbVersion;
        private System.Windows.Forms.Label label1;
        private weltedex.share.control.CComboBox cbLanguage;
        private System.Windows.Forms.Button btnSelect;
        private weltedex.share.control.CCheckBox ckbCustomFile;
        private XPTable.Models.TableModel tModelAnnouncement;
        private XPTable.Models.ColumnModel cModelAnnouncement;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CTable tAnnouncementList;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenuStrip cmsAnnoSetting;
        private System.Windows.Forms.ToolStripMenuItem miProperties;
        private System.Windows.Forms.ToolStripMenuItem miSchedule;

    }
}
