namespace weltedex.ui.alarm
{
    partial class CurrentAlarmListFrm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.slbTotal = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAcknowledgeAlarm = new System.Windows.Forms.ToolStripMenuItem();
            this.miAllAck = new System.Windows.Forms.ToolStripMenuItem();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.tcDateTime = new XPTable.Models.TextColumn();
            this.tcHost = new XPTable.Models.TextColumn();
            this.tcSeverity = new XPTable.Models.TextColumn();
            this.tcModule = new XPTable.Models.TextColumn();
            this.tcMessage = new XPTable.Models.TextColumn();
            this.tableModel1 = new XPTable.Models.TableModel();
            this.lvAlarm = new weltedex.share.control.CTable();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvAlarm)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slbTotal});
            this.statusStrip1.Location = new System.Drawing.Point(0, 323);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(777, 24);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // slbTotal
            // 
            this.slbTotal.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.slbTotal.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.slbTotal.Name = "slbTotal";
            this.slbTotal.Size = new System.Drawing.Size(96, 19);
            this.slbTotal.Text = "Total Alarms : 0";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAcknowledgeAlarm,
            this.miAllAck});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(183, 48);
            // 
            // miAcknowledgeAlarm
            // 
            this.miAcknowledgeAlarm.Name = "miAcknowledgeAlarm";
            this.miAcknowledgeAlarm.Size = new System.Drawing.Size(182, 22);
            this.miAcknowledgeAlarm.Text = "Acknowledge Alarm";
            this.miAcknowledgeAlarm.Click += new System.EventHandler(this.miAcknowledgedAlarm_Click);
            // 
            // miAllAck
            // 
            this.miAllAck.Name = "miAllAck";
            this.miAllAck.Size = new System.Drawing.Size(182, 22);
            this.miAllAck.Text = "All Acknowledge";
            this.miAllAck.Click += new System.EventHandler(this.miAllAck_Click);
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcDateTime,
            this.tcHost,
            this.tcSeverity,
            this.tcModule,
            this.tcMessage});
            // 
            // tcDateTime
            // 
            this.tcDateTime.Editable = false;
            this.tcDateTime.Text = "Date/Time";
            this.tcDateTime.Width = 120;
            // 
            // tcHost
            // 
            this.tcHost.Editable = false;
            this.tcHost.Text = "Host";
            this.tcHost.Width = 100;
            // 
            // tcSeverity
            // 
            this.tcSeverity.Editable = false;
            this.tcSeverity.Text = "Severity";
            this.tcSeverity.Width = 80;
            // 
            // tcModule
            // 
            this.tcModule.Editable = false;
            this.tcModule.Text = "Module";
            this.tcModule.Width = 60;
            // 
            // tcMessage
            // 
            this.tcMessage.Editable = false;
            this.tcMessage.Text = "Message";
            this.tcMessage.Width = 400;
            // 
            // lvAlarm
            // 
            this.lvAlarm.ColumnModel = this.columnModel1;
            this.lvAlarm.ContextMenuStrip = this.contextMenuStrip1;
            this.lvAlarm.DataMember = null;
            this.lvAlarm.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.lvAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAlarm.FullRowSelect = true;
            this.lvAlarm.GridLines = XPTable.Models.GridLines.Both;
            this.lvAlarm.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.lvAlarm.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvAlarm.Location = new System.Drawing.Point(0, 0);
            this.lvAlarm.Name = "lvAlarm";
            this.lvAlarm.NoItemsText = "";
            this.lvAlarm.Size = new System.Drawing.Size(777, 323);
            this.lvAlarm.TabIndex = 4;
            this.lvAlarm.TableModel = this.tableModel1;
            this.lvAlarm.Text = "cTable1";
            // 
            // CurrentAlarmListFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 347);
            this.Controls.Add(this.lvAlarm);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CurrentAlarmListFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Current Alarm List";
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.CurrentAlarmListFrm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CurrentAlarmListFrm_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvAlarm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel slbTotal;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miAcknowledgeAlarm;
        private System.Windows.Forms.ToolStripMenuItem miAllAck;
        private XPTable.Models.ColumnModel columnModel1;
        private XPTable.Models.TextColumn tcDateTime;
        private XPTable.Models.TextColumn tcHost;
        private XPTable.Models.TextColumn tcSeverity;
        private XPTable.Models.TextColumn tcModule;
        private XPTable.Models.TextColumn tcMessage;
        private XPTable.Models.TableModel tableModel1;
        private weltedex.share.control.CTable lvAlarm;
    }
}
