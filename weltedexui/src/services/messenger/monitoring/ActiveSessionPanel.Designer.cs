namespace weltedex.ui.services.messenger.monitoring
{
	partial class ActiveSessionPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
			XPTable.Models.Row row1 = new XPTable.Models.Row();
			XPTable.Models.Cell cell1 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle1 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell2 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle2 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell3 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle3 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell4 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle4 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell5 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle5 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell6 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle6 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell7 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle7 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell8 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle8 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell9 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle9 = new XPTable.Models.CellStyle();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder2 = new XPTable.Models.DataSourceColumnBinder();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder3 = new XPTable.Models.DataSourceColumnBinder();
			XPTable.Models.Row row2 = new XPTable.Models.Row();
			XPTable.Models.Cell cell10 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle10 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell11 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle11 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell12 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle12 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell13 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle13 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell14 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellStyle14 = new XPTable.Models.CellStyle();
			XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder4 = new XPTable.Models.DataSourceColumnBinder();
			this.cmMessenger = new XPTable.Models.ColumnModel();
			this.tcNo = new XPTable.Models.TextColumn();
			this.tcGroupName = new XPTable.Models.TextColumn();
			this.tcLoginSessions = new XPTable.Models.TextColumn();
			this.tcOnLine = new XPTable.Models.TextColumn();
			this.tcAway = new XPTable.Models.TextColumn();
			this.tcWorking = new XPTable.Models.TextColumn();
			this.tcAbsence = new XPTable.Models.TextColumn();
			this.tcConference = new XPTable.Models.TextColumn();
			this.tcLatest = new XPTable.Models.TextColumn();
			this.tcOld = new XPTable.Models.TextColumn();
			this.tmMessenger = new XPTable.Models.TableModel();
			this.cmPhone = new XPTable.Models.ColumnModel();
			this.tcNo_p = new XPTable.Models.TextColumn();
			this.tcSessId_p = new XPTable.Models.TextColumn();
			this.tcLoginSessions_p = new XPTable.Models.TextColumn();
			this.tcLatestProfile = new XPTable.Models.TextColumn();
			this.tcOldProfile = new XPTable.Models.TextColumn();
			this.tcLocalProfile = new XPTable.Models.TextColumn();
			this.tmPhone = new XPTable.Models.TableModel();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.loadingCircleToolStripMenuItem1 = new MRG.Controls.UI.LoadingCircleToolStripMenuItem();
			this.lbStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpMessenger = new System.Windows.Forms.TabPage();
			this.table1 = new weltedex.share.control.CTable();
			this.cmMessengerTotal = new XPTable.Models.ColumnModel();
			this.textColumn7 = new XPTable.Models.TextColumn();
			this.textColumn8 = new XPTable.Models.TextColumn();
			this.textColumn9 = new XPTable.Models.TextColumn();
			this.textColumn6 = new XPTable.Models.TextColumn();
			this.textColumn10 = new XPTable.Models.TextColumn();
			this.textColumn11 = new XPTable.Models.TextColumn();
			this.textColumn12 = new XPTable.Models.TextColumn();
			this.textColumn13 = new XPTable.Models.TextColumn();
			this.textColumn14 = new XPTable.Models.TextColumn();
			this.tmMessengerTotal = new XPTable.Models.TableModel();
			this.tMessenger = new weltedex.share.control.CTable();
			this.cmsMessenger = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miAllUpdateDir = new System.Windows.Forms.ToolStripMenuItem();
			this.tpIpPhone = new System.Windows.Forms.TabPage();
			this.table2 = new weltedex.share.control.CTable();
			this.cmPhoneTotal = new XPTable.Models.ColumnModel();
			this.textColumn1 = new XPTable.Models.TextColumn();
			this.textColumn2 = new XPTable.Models.TextColumn();
			this.textColumn3 = new XPTable.Models.TextColumn();
			this.textColumn4 = new XPTable.Models.TextColumn();
			this.textColumn5 = new XPTable.Models.TextColumn();
			this.tmPhoneTotal = new XPTable.Models.TableModel();
			this.tIpPhone = new weltedex.share.control.CTable();
			this.cmsPhone = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miAllUpdateProfile = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpMessenger.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.table1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tMessenger)).BeginInit();
			this.cmsMessenger.SuspendLayout();
			this.tpIpPhone.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.table2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tIpPhone)).BeginInit();
			this.cmsPhone.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmMessenger
			// 
			this.cmMessenger.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcNo,
            this.tcGroupName,
            this.tcLoginSessions,
            this.tcOnLine,
            this.tcAway,
            this.tcWorking,
            this.tcAbsence,
            this.tcConference,
            this.tcLatest,
            this.tcOld});
			// 
			// tcNo
			// 
			this.tcNo.Editable = false;
			this.tcNo.Text = "No.";
			this.tcNo.Width = 40;
			// 
			// tcGroupName
			// 
			this.tcGroupName.Editable = false;
            this.tcGroupName.Text = "Presence Group Name";
			this.tcGroupName.Width = 130;
			// 
			// tcLoginSessions
			// 
			this.tcLoginSessions.Editable = false;
			this.tcLoginSessions.Text = "Login Sessions";
			this.tcLoginSessions.Width = 90;
			// 
			// tcOnLine
			// 
			this.tcOnLine.Editable = false;
			this.tcOnLine.Text = "On-Line";
			this.tcOnLine.Width = 60;
			// 
			// tcAway
			// 
			this.tcAway.Editable = false;
			this.tcAway.Text = "Away";
			this.tcAway.Width = 60;
			// 
			// tcWorking
			// 
			this.tcWorking.Editable = false;
			this.tcWorking.Text = "Working";
			this.tcWorking.Width = 60;
			// 
			// tcAbsence
			// 
			this.tcAbsence.Editable = false;
			this.tcAbsence.Text = "Absence";
			this.tcAbsence.Width = 60;
			// 
			// tcConference
			// 
			this.tcConference.Editable = false;
			this.tcConference.Text = "Conference";
			// 
			// tcLatest
			// 
			this.tcLatest.Editable = false;
            this.tcLatest.Text = "Latest Directory";
			this.tcLatest.Width = 90;
			// 
			// tcOld
			// 
			this.tcOld.Editable = false;
            this.tcOld.Text = "Old Directory";
			this.tcOld.Width = 90;
			// 
			// tmMessenger
			// 
			this.tmMessenger.RowHeight = 20;
			// 
			// cmPhone
			// 
			this.cmPhone.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcNo_p,
            this.tcSessId_p,
            this.tcLoginSessions_p,
            this.tcLatestProfile,
            this.tcOldProfile,
            this.tcLocalProfile});
			// 
			// tcNo_p
			// 
			this.tcNo_p.Editable = false;
			this.tcNo_p.Text = "No.";
			this.tcNo_p.Width = 50;
			// 
			// tcSessId_p
			// 
			this.tcSessId_p.Editable = false;
            this.tcSessId_p.Text = "Presence Group Name";
			this.tcSessId_p.Width = 150;
			// 
			// tcLoginSessions_p
			// 
			this.tcLoginSessions_p.Editable = false;
			this.tcLoginSessions_p.Text = "Login Sessions";
			this.tcLoginSessions_p.Width = 130;
			// 
			// tcLatestProfile
			// 
			this.tcLatestProfile.Editable = false;
			this.tcLatestProfile.Text = "Latest Profile";
			this.tcLatestProfile.Width = 100;
			// 
			// tcOldProfile
			// 
			this.tcOldProfile.Editable = false;
			this.tcOldProfile.Text = "Old Profile";
			this.tcOldProfile.Width = 100;
			// 
			// tcLocalProfile
			// 
			this.tcLocalProfile.Editable = false;
			this.tcLocalProfile.Text = "Local Profile";
			this.tcLocalProfile.Width = 100;
			// 
			// tmPhone
			// 
			this.tmPhone.RowHeight = 20;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadingCircleToolStripMenuItem1,
            this.lbStatus});
			this.statusStrip1.Location = new System.Drawing.Point(0, 450);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(837, 22);
			this.statusStrip1.TabIndex = 17;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// loadingCircleToolStripMenuItem1
			// 
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.AccessibleName = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Active = true;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Color = System.Drawing.Color.DarkGray;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.InnerCircleRadius = 6;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Location = new System.Drawing.Point(1, 2);
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Name = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.NumberSpoke = 9;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.OuterCircleRadius = 7;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.RotationSpeed = 100;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Size = new System.Drawing.Size(22, 20);
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.SpokeThickness = 4;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.Firefox;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.TabIndex = 1;
			this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Text = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.Name = "loadingCircleToolStripMenuItem1";
			this.loadingCircleToolStripMenuItem1.Size = new System.Drawing.Size(22, 20);
			this.loadingCircleToolStripMenuItem1.Text = "loadingCircleToolStripMenuItem1";
			// 
			// lbStatus
			// 
			this.lbStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(0, 17);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tpMessenger);
			this.tabControl1.Controls.Add(this.tpIpPhone);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(837, 450);
			this.tabControl1.TabIndex = 18;
			// 
			// tpMessenger
			// 
			this.tpMessenger.Controls.Add(this.table1);
			this.tpMessenger.Controls.Add(this.tMessenger);
			this.tpMessenger.Location = new System.Drawing.Point(4, 21);
			this.tpMessenger.Name = "tpMessenger";
			this.tpMessenger.Padding = new System.Windows.Forms.Padding(3);
			this.tpMessenger.Size = new System.Drawing.Size(829, 425);
			this.tpMessenger.TabIndex = 0;
			this.tpMessenger.Text = "Messenger";
			this.tpMessenger.UseVisualStyleBackColor = true;
			// 
			// table1
			// 
			this.table1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.table1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.table1.ColumnModel = this.cmMessengerTotal;
			this.table1.DataMember = null;
			this.table1.DataSourceColumnBinder = dataSourceColumnBinder1;
			this.table1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.table1.FullRowSelect = true;
			this.table1.GridLines = XPTable.Models.GridLines.Both;
			this.table1.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.table1.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.table1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.table1.Location = new System.Drawing.Point(6, 398);
			this.table1.Name = "table1";
			this.table1.NoItemsText = "";
			this.table1.Scrollable = false;
			this.table1.SelectionBackColor = System.Drawing.Color.LightYellow;
			this.table1.SelectionForeColor = System.Drawing.Color.Black;
			this.table1.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.table1.Size = new System.Drawing.Size(817, 19);
			this.table1.TabIndex = 18;
			this.table1.TableModel = this.tmMessengerTotal;
			this.table1.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			// 
			// cmMessengerTotal
			// 
			this.cmMessengerTotal.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn7,
            this.textColumn8,
            this.textColumn9,
            this.textColumn6,
            this.textColumn10,
            this.textColumn11,
            this.textColumn12,
            this.textColumn13,
            this.textColumn14});
			// 
			// textColumn7
			// 
			this.textColumn7.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.textColumn7.Width = 170;
			// 
			// textColumn8
			// 
			this.textColumn8.Width = 90;
			// 
			// textColumn9
			// 
			this.textColumn9.Width = 60;
			// 
			// textColumn6
			// 
			this.textColumn6.Width = 60;
			// 
			// textColumn10
			// 
			this.textColumn10.Width = 60;
			// 
			// textColumn11
			// 
			this.textColumn11.Width = 60;
			// 
			// textColumn13
			// 
			this.textColumn13.Width = 90;
			// 
			// textColumn14
			// 
			this.textColumn14.Width = 90;
			// 
			// tmMessengerTotal
			// 
			this.tmMessengerTotal.RowHeight = 19;
			cell1.BackColor = System.Drawing.Color.Silver;
			cellStyle1.BackColor = System.Drawing.Color.Silver;
			cellStyle1.Font = null;
			cellStyle1.ForeColor = System.Drawing.Color.Empty;
			cellStyle1.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle1.WordWrap = false;
			cell1.CellStyle = cellStyle1;
			cell1.Editable = false;
			cell1.Text = "Total";
			cell1.WordWrap = false;
			cell2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			cellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			cellStyle2.Font = null;
			cellStyle2.ForeColor = System.Drawing.Color.Empty;
			cellStyle2.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle2.WordWrap = false;
			cell2.CellStyle = cellStyle2;
			cell2.Editable = false;
			cell2.WordWrap = false;
			cell3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle3.Font = null;
			cellStyle3.ForeColor = System.Drawing.Color.Empty;
			cellStyle3.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle3.WordWrap = false;
			cell3.CellStyle = cellStyle3;
			cell3.Editable = false;
			cell3.WordWrap = false;
			cell4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle4.Font = null;
			cellStyle4.ForeColor = System.Drawing.Color.Empty;
			cellStyle4.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle4.WordWrap = false;
			cell4.CellStyle = cellStyle4;
			cell4.Editable = false;
			cell4.WordWrap = false;
			cell5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle5.Font = null;
			cellStyle5.ForeColor = System.Drawing.Color.Empty;
			cellStyle5.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle5.WordWrap = false;
			cell5.CellStyle = cellStyle5;
			cell5.Editable = false;
			cell5.WordWrap = false;
			cell6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle6.Font = null;
			cellStyle6.ForeColor = System.Drawing.Color.Empty;
			cellStyle6.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle6.WordWrap = false;
			cell6.CellStyle = cellStyle6;
			cell6.Editable = false;
			cell6.WordWrap = false;
			cell7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle7.Font = null;
			cellStyle7.ForeColor = System.Drawing.Color.Empty;
			cellStyle7.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle7.WordWrap = false;
			cell7.CellStyle = cellStyle7;
			cell7.Editable = false;
			cell7.WordWrap = false;
			cell8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			cellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			cellStyle8.Font = null;
			cellStyle8.ForeColor = System.Drawing.Color.Empty;
			cellStyle8.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle8.WordWrap = false;
			cell8.CellStyle = cellStyle8;
			cell8.Editable = false;
			cell8.WordWrap = false;
			cell9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			cellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			cellStyle9.Font = null;
			cellStyle9.ForeColor = System.Drawing.Color.Red;
			cellStyle9.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle9.WordWrap = false;
			cell9.CellStyle = cellStyle9;
			cell9.Editable = false;
			cell9.ForeColor = System.Drawing.Color.Red;
			cell9.Text = "";
			cell9.WordWrap = false;
			row1.Cells.AddRange(new XPTable.Models.Cell[] {
            cell1,
            cell2,
            cell3,
            cell4,
            cell5,
            cell6,
            cell7,
            cell8,
            cell9});
			row1.ChildIndex = 0;
			row1.ExpandSubRows = true;
			row1.Height = 19;
			this.tmMessengerTotal.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
			// 
			// tMessenger
			// 
			this.tMessenger.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tMessenger.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tMessenger.ColumnModel = this.cmMessenger;
			this.tMessenger.ContextMenuStrip = this.cmsMessenger;
			this.tMessenger.DataMember = null;
			this.tMessenger.DataSourceColumnBinder = dataSourceColumnBinder2;
			this.tMessenger.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.tMessenger.GridLines = XPTable.Models.GridLines.Both;
			this.tMessenger.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.tMessenger.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.tMessenger.Location = new System.Drawing.Point(6, 6);
			this.tMessenger.Name = "tMessenger";
			this.tMessenger.NoItemsText = "";
			this.tMessenger.SelectionBackColor = System.Drawing.Color.GreenYellow;
			this.tMessenger.SelectionForeColor = System.Drawing.Color.Black;
			this.tMessenger.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tMessenger.Size = new System.Drawing.Size(817, 386);
			this.tMessenger.TabIndex = 15;
			this.tMessenger.TableModel = this.tmMessenger;
			this.tMessenger.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.tMessenger.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.tMessenger_CellDoubleClick);
			// 
			// cmsMessenger
			// 
			this.cmsMessenger.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAllUpdateDir});
			this.cmsMessenger.Name = "cmsMessenger";
			this.cmsMessenger.Size = new System.Drawing.Size(188, 26);
			// 
			// miAllUpdateDir
			// 
			this.miAllUpdateDir.Name = "miAllUpdateDir";
			this.miAllUpdateDir.Size = new System.Drawing.Size(187, 22);
			this.miAllUpdateDir.Text = "All Update Directory";
			this.miAllUpdateDir.Click += new System.EventHandler(this.miAllUpdateDir_Click);
			// 
			// tpIpPhone
			// 
			this.tpIpPhone.Controls.Add(this.table2);
			this.tpIpPhone.Controls.Add(this.tIpPhone);
			this.tpIpPhone.Location = new System.Drawing.Point(4, 21);
			this.tpIpPhone.Name = "tpIpPhone";
			this.tpIpPhone.Padding = new System.Windows.Forms.Padding(3);
			this.tpIpPhone.Size = new System.Drawing.Size(829, 425);
			this.tpIpPhone.TabIndex = 1;
			this.tpIpPhone.Text = "IP-Phone";
			this.tpIpPhone.UseVisualStyleBackColor = true;
			// 
			// table2
			// 
			this.table2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.table2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.table2.ColumnModel = this.cmPhoneTotal;
			this.table2.DataMember = null;
			this.table2.DataSourceColumnBinder = dataSourceColumnBinder3;
			this.table2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.table2.FullRowSelect = true;
			this.table2.GridLines = XPTable.Models.GridLines.Both;
			this.table2.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.table2.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.table2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.table2.Location = new System.Drawing.Point(6, 395);
			this.table2.Name = "table2";
			this.table2.NoItemsText = "";
			this.table2.Scrollable = false;
			this.table2.SelectionBackColor = System.Drawing.Color.LightYellow;
			this.table2.SelectionForeColor = System.Drawing.Color.Black;
			this.table2.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.table2.Size = new System.Drawing.Size(817, 19);
			this.table2.TabIndex = 17;
			this.table2.TableModel = this.tmPhoneTotal;
			this.table2.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			// 
			// cmPhoneTotal
			// 
			this.cmPhoneTotal.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn1,
            this.textColumn2,
            this.textColumn3,
            this.textColumn4,
            this.textColumn5});
			this.cmPhoneTotal.HeaderHeight = 19;
			// 
			// textColumn1
			// 
			this.textColumn1.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.textColumn1.Width = 200;
			// 
			// textColumn2
			// 
			this.textColumn2.Width = 130;
			// 
			// textColumn3
			// 
			this.textColumn3.Width = 100;
			// 
			// textColumn4
			// 
			this.textColumn4.Width = 100;
			// 
			// textColumn5
			// 
			this.textColumn5.Width = 100;
			// 
			// tmPhoneTotal
			// 
			this.tmPhoneTotal.RowHeight = 19;
			cell10.BackColor = System.Drawing.Color.Silver;
			cellStyle10.BackColor = System.Drawing.Color.Silver;
			cellStyle10.Font = null;
			cellStyle10.ForeColor = System.Drawing.Color.Empty;
			cellStyle10.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle10.WordWrap = false;
			cell10.CellStyle = cellStyle10;
			cell10.Text = "Total";
			cell10.WordWrap = false;
			cell11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			cellStyle11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			cellStyle11.Font = null;
			cellStyle11.ForeColor = System.Drawing.Color.Empty;
			cellStyle11.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle11.WordWrap = false;
			cell11.CellStyle = cellStyle11;
			cell11.WordWrap = false;
			cell12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle12.Font = null;
			cellStyle12.ForeColor = System.Drawing.Color.Empty;
			cellStyle12.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle12.WordWrap = false;
			cell12.CellStyle = cellStyle12;
			cell12.WordWrap = false;
			cell13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle13.Font = null;
			cellStyle13.ForeColor = System.Drawing.Color.Empty;
			cellStyle13.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle13.WordWrap = false;
			cell13.CellStyle = cellStyle13;
			cell13.WordWrap = false;
			cell14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			cellStyle14.Font = null;
			cellStyle14.ForeColor = System.Drawing.Color.Red;
			cellStyle14.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cellStyle14.WordWrap = false;
			cell14.CellStyle = cellStyle14;
			cell14.ForeColor = System.Drawing.Color.Red;
			cell14.WordWrap = false;
			row2.Cells.AddRange(new XPTable.Models.Cell[] {
            cell10,
            cell11,
            cell12,
            cell13,
            cell14});
			row2.ChildIndex = 0;
			row2.ExpandSubRows = true;
			row2.Height = 19;
			this.tmPhoneTotal.Rows.AddRange(new XPTable.Models.Row[] {
            row2});
			// 
			// tIpPhone
			// 
			this.tIpPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tIpPhone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tIpPhone.ColumnModel = this.cmPhone;
			this.tIpPhone.ContextMenuStrip = this.cmsPhone;
			this.tIpPhone.DataMember = null;
			this.tIpPhone.DataSourceColumnBinder = dataSourceColumnBinder4;
			this.tIpPhone.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.tIpPhone.GridLines = XPTable.Models.GridLines.Both;
			this.tIpPhone.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.tIpPhone.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.tIpPhone.Location = new System.Drawing.Point(6, 6);
			this.tIpPhone.Name = "tIpPhone";
			this.tIpPhone.NoItemsText = "";
			this.tIpPhone.SelectionBackColor = System.Drawing.Color.GreenYellow;
			this.tIpPhone.SelectionForeColor = System.Drawing.Color.Black;
			this.tIpPhone.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.tIpPhone.Size = new System.Drawing.Size(817, 383);
			this.tIpPhone.TabIndex = 16;
			this.tIpPhone.TableModel = this.tmPhone;
			this.tIpPhone.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.tIpPhone.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.tIpPhone_CellDoubleClick);
			// 
			// cmsPhone
			// 
			this.cmsPhone.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAllUpdateProfile});
			this.cmsPhone.Name = "cmsPhone";
			this.cmsPhone.Size = new System.Drawing.Size(173, 48);
			// 
			// miAllUpdateProfile
			// 
			this.miAllUpdateProfile.Name = "miAllUpdateProfile";
			this.miAllUpdateProfile.Size = new System.Drawing.Size(172, 22);
			this.miAllUpdateProfile.Text = "All Update Profile";
			this.miAllUpdateProfile.Click += new System.EventHandler(this.miAllUpdateProfile_Click);
			// 
			// ActiveSessionPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.statusStrip1);
			this.Name = "ActiveSessionPanel";
			this.Size = new System.Drawing.Size(837, 472);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tpMessenger.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.table1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tMessenger)).EndInit();
			this.cmsMessenger.ResumeLayout(false);
			this.tpIpPhone.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.table2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tIpPhone)).EndInit();
			this.cmsPhone.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
