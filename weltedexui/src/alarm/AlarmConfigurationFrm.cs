/*
 * Lets the user choose between two alarm sound modes and saves the choice. The constructor labels
 * the server and preselects a radio button from the shared Common.ALARM_PLAY_MODE. OK writes the
 * choice back to that field, then to the ini file, and closes the dialog only if the write
 * succeeds.
 */
using System;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;
using weltedex.io;
using weltedex.debug;

namespace weltedex.ui.alarm
{
    /// <summary>
    /// How the console sounds the alarms that servers such as the one chosen on the device
    /// monitor send: once for every alarm (Common.ALARM_MODE_ONLY_ONCE) or on until they are
    /// acknowledged. Kept in smm.ini as [Event] AlarmType, which LocalLoginFrm reads at login.
    /// </summary>
    public class AlarmConfigurationFrm : System.Windows.Forms.Form
    {
        private MenuNode m_oServerNode;

        private System.Windows.Forms.Label lbServer;
        private System.Windows.Forms.GroupBox gbPlay;
        private System.Windows.Forms.RadioButton rbOnce;
        private System.Windows.Forms.RadioButton rbUntilAck;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        public AlarmConfigurationFrm(MenuNode oServerNode, string sName, string sIp, int nModelType)
        {
            InitializeComponent();
            m_oServerNode = oServerNode;

            lbServer.Text = sName + " (" + sIp + "), " + Common.GetModelTypeString(nModelType);
            // Any stored mode other than once-mode checks the until-acknowledged button, so
            // exactly one button starts checked.
            rbOnce.Checked = Common.ALARM_PLAY_MODE == Common.ALARM_MODE_ONLY_ONCE;
            rbUntilAck.Checked = !rbOnce.Checked;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lbServer = new System.Windows.Forms.Label();
            this.gbPlay = new System.Windows.Forms.GroupBox();
            this.rbOnce = new System.Windows.Forms.RadioButton();
            this.rbUntilAck = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbPlay.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbServer
            // 
            this.lbServer.Location = new System.Drawing.Point(12, 10);
            this.lbServer.Name = "lbServer";
            this.lbServer.Size = new System.Drawing.Size(300, 18);
            this.lbServer.TabIndex = 0;
            // 
            // gbPlay
            // 
            this.gbPlay.Controls.Add(this.rbOnce);
            this.gbPlay.Controls.Add(this.rbUntilAck);
            this.gbPlay.Location = new System.Drawing.Point(12, 32);
            this.gbPlay.Name = "gbPlay";
            this.gbPlay.Size = new System.Drawing.Size(300, 72);
            this.gbPlay.TabIndex = 1;
            this.gbPlay.TabStop = false;
            this.gbPlay.Text = "Alarm sound";
            // 
            // rbOnce
            // 
            this.rbOnce.Location = new System.Drawing.Point(16, 20);
            this.rbOnce.Name = "rbOnce";
            this.rbOnce.Size = new System.Drawing.Size(270, 20);
            this.rbOnce.TabIndex = 0;
            this.rbOnce.Text = "Play once for every alarm";
            // 
            // rbUntilAck
            // 
            this.rbUntilAck.Location = new System.Drawing.Point(16, 44);
            this.rbUntilAck.Name = "rbUntilAck";
            this.rbUntilAck.Size = new System.Drawing.Size(270, 20);
            this.rbUntilAck.TabIndex = 1;
            this.rbUntilAck.Text = "Play until the alarms are acknowledged";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(156, 112);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // AlarmConfigurationFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 146);
            this.Controls.Add(this.lbServer);
            this.Controls.Add(this.gbPlay);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlarmConfigurationFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Alarm Configuration";
            this.gbPlay.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The until-acknowledged mode is stored as the once value plus one.
            Common.ALARM_PLAY_MODE = rbOnce.Checked ? Common.ALARM_MODE_ONLY_ONCE : Common.ALARM_MODE_ONLY_ONCE + 1;
            try
            {
                new IniReader(Common.SMM_INI_FILENAME).Write("Event", "AlarmType", Common.ALARM_PLAY_MODE);
            }
            catch (Exception ex)
            {
                // If the write fails, the error is logged and shown, and the return leaves
                // DialogResult unset so the dialog stays open.
                DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult closes a modally shown form with OK. Cancel closes it through
            // the button's own DialogResult.
            this.DialogResult = DialogResult.OK;
        }
    }
}
