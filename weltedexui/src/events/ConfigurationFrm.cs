/*
 * Shows the current static Common settings on a General and an Event tab. On Ok it copies the
 * edited values back to Common and saves them under the General and Event sections of the ini
 * file. Only the constructor fills the controls, so each dialog instance shows Common as it was
 * when the dialog was created. Cancel and Esc close the dialog without touching Common or the
 * file.
 */
using System;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.io;
using static weltedex.debug.DebugView;

namespace weltedex.ui.config
{
	/// <summary>
	/// Console preferences kept in smm.ini (the keys LocalLoginFrm reads at login): the event
	/// monitor's lines and log files, and where events come from. Ok sets the Common values and
	/// writes the file; the syslog port and the source take effect when the event panel starts.
	/// </summary>
	public class ConfigurationFrm : System.Windows.Forms.Form
	{
		private MainFrm m_oMain;

		private System.Windows.Forms.TabControl tcConfig;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpEvent;
		private System.Windows.Forms.Label lbEventMaxLine;
		private System.Windows.Forms.NumericUpDown nudEventMaxLine;
		private System.Windows.Forms.Label lbTraceMaxLine;
		private System.Windows.Forms.NumericUpDown nudTraceMaxLine;
		private System.Windows.Forms.CheckBox ckEventSave;
		private System.Windows.Forms.Label lbLogDelete;
		private System.Windows.Forms.NumericUpDown nudLogDelete;
		private System.Windows.Forms.Label lbSource;
		private System.Windows.Forms.ComboBox cbSource;
		private System.Windows.Forms.Label lbEventPort;
		private System.Windows.Forms.NumericUpDown nudEventPort;
		private System.Windows.Forms.Label lbEmHost;
		private System.Windows.Forms.TextBox tbEmHost;
		private System.Windows.Forms.Label lbEmPort;
		private System.Windows.Forms.NumericUpDown nudEmPort;
		private System.Windows.Forms.CheckBox ckIpv6;
		private System.Windows.Forms.CheckBox ckAlarm;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Each Common value must lie between 0 and the Maximum set in InitializeComponent (100000
		/// lines, 3650 days, 65535 for ports), because NumericUpDown.Value throws when it is
		/// assigned outside its range.
		/// </summary>
		public ConfigurationFrm(MainFrm oMain)
		{
			InitializeComponent();
			m_oMain = oMain;

			// Item order matters: index 0 means the call manager source and index 1 the event
			// manager source, both here and in btnOk_Click.
			cbSource.Items.Add("Call manager");
			cbSource.Items.Add("Event manager");
			nudEventMaxLine.Value = Common.EVENT_MONITOR_MAX_LINE;
			nudTraceMaxLine.Value = Common.TRACE_MONITOR_MAX_LINE;
			ckEventSave.Checked = Common.EVENT_MONITOR_SAVE;
			nudLogDelete.Value = Common.LOG_DELETE_DAYS_INTERVAL;
			// Any source type other than EVENT_SOURCE_T_EM selects index 0, so on Ok an
			// unrecognised stored value is saved as EVENT_SOURCE_T_CM.
			cbSource.SelectedIndex = Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_EM ? 1 : 0;
			nudEventPort.Value = Common.SMM_EVENT_PORT;
			tbEmHost.Text = Common.EM_HOST;
			nudEmPort.Value = Common.EM_CTRL_PORT;
			// Only exactly 6 checks the box, and Ok then stores 6 or 4, so any other stored value
			// is saved as 4.
			ckIpv6.Checked = Common.EVENT_IP_VERSION == 6;
			ckAlarm.Checked = Common.ALARM;
		}

		/// <summary>
		/// Opens the dialog on the event settings.
		/// </summary>
		public void changeFocusEventTabPage()
		{
			tcConfig.SelectedTab = tpEvent;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tcConfig = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.tpEvent = new System.Windows.Forms.TabPage();
			this.lbEventMaxLine = new System.Windows.Forms.Label();
			this.nudEventMaxLine = new System.Windows.Forms.NumericUpDown();
			this.lbTraceMaxLine = new System.Windows.Forms.Label();
			this.nudTraceMaxLine = new System.Windows.Forms.NumericUpDown();
			this.ckEventSave = new System.Windows.Forms.CheckBox();
			this.lbLogDelete = new System.Windows.Forms.Label();
			this.nudLogDelete = new System.Windows.Forms.NumericUpDown();
			this.lbSource = new System.Windows.Forms.Label();
			this.cbSource = new System.Windows.Forms.ComboBox();
			this.lbEventPort = new System.Windows.Forms.Label();
			this.nudEventPort = new System.Windows.Forms.NumericUpDown();
			this.lbEmHost = new System.Windows.Forms.Label();
			this.tbEmHost = new System.Windows.Forms.TextBox();
			this.lbEmPort = new System.Windows.Forms.Label();
			this.nudEmPort = new System.Windows.Forms.NumericUpDown();
			this.ckIpv6 = new System.Windows.Forms.CheckBox();
			this.ckAlarm = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tcConfig.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpEvent.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcConfig
			// 
			this.tcConfig.Controls.Add(this.tpGeneral);
			this.tcConfig.Controls.Add(this.tpEvent);
			this.tcConfig.Location = new System.Drawing.Point(8, 8);
			this.tcConfig.Name = "tcConfig";
			this.tcConfig.Size = new System.Drawing.Size(336, 200);
			this.tcConfig.TabIndex = 0;
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lbEventMaxLine, this.nudEventMaxLine, this.lbTraceMaxLine, this.nudTraceMaxLine,
																					this.ckEventSave, this.lbLogDelete, this.nudLogDelete});
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Text = "General";
			this.lbEventMaxLine.Location = new System.Drawing.Point(12, 16);
			this.lbEventMaxLine.Size = new System.Drawing.Size(180, 20);
			this.lbEventMaxLine.Text = "Event monitor lines";
			this.nudEventMaxLine.Location = new System.Drawing.Point(200, 14);
			this.nudEventMaxLine.Maximum = new decimal(100000);
			this.nudEventMaxLine.Size = new System.Drawing.Size(100, 21);
			this.lbTraceMaxLine.Location = new System.Drawing.Point(12, 44);
			this.lbTraceMaxLine.Size = new System.Drawing.Size(180, 20);
			this.lbTraceMaxLine.Text = "Trace monitor lines";
			this.nudTraceMaxLine.Location = new System.Drawing.Point(200, 42);
			this.nudTraceMaxLine.Maximum = new decimal(100000);
			this.nudTraceMaxLine.Size = new System.Drawing.Size(100, 21);
			this.ckEventSave.Location = new System.Drawing.Point(12, 72);
			this.ckEventSave.Size = new System.Drawing.Size(290, 20);
			this.ckEventSave.Text = "Save the event monitor to log files";
			this.lbLogDelete.Location = new System.Drawing.Point(12, 100);
			this.lbLogDelete.Size = new System.Drawing.Size(180, 20);
			this.lbLogDelete.Text = "Delete log files after (days)";
			this.nudLogDelete.Location = new System.Drawing.Point(200, 98);
			this.nudLogDelete.Maximum = new decimal(3650);
			this.nudLogDelete.Size = new System.Drawing.Size(100, 21);
			// 
			// tpEvent
			// 
			this.tpEvent.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.lbSource, this.cbSource, this.lbEventPort, this.nudEventPort,
																				  this.lbEmHost, this.tbEmHost, this.lbEmPort, this.nudEmPort, this.ckIpv6, this.ckAlarm});
			this.tpEvent.Name = "tpEvent";
			this.tpEvent.Text = "Event";
			this.lbSource.Location = new System.Drawing.Point(12, 16);
			this.lbSource.Size = new System.Drawing.Size(150, 20);
			this.lbSource.Text = "Event source";
			this.cbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSource.Location = new System.Drawing.Point(170, 14);
			this.cbSource.Size = new System.Drawing.Size(140, 20);
			this.lbEventPort.Location = new System.Drawing.Point(12, 44);
			this.lbEventPort.Size = new System.Drawing.Size(150, 20);
			this.lbEventPort.Text = "Syslog port";
			this.nudEventPort.Location = new System.Drawing.Point(170, 42);
			this.nudEventPort.Maximum = new decimal(65535);
			this.nudEventPort.Size = new System.Drawing.Size(100, 21);
			this.lbEmHost.Location = new System.Drawing.Point(12, 72);
			this.lbEmHost.Size = new System.Drawing.Size(150, 20);
			this.lbEmHost.Text = "Event manager host";
			this.tbEmHost.Location = new System.Drawing.Point(170, 70);
			this.tbEmHost.Size = new System.Drawing.Size(140, 21);
			this.lbEmPort.Location = new System.Drawing.Point(12, 100);
			this.lbEmPort.Size = new System.Drawing.Size(150, 20);
			this.lbEmPort.Text = "Event manager port";
			this.nudEmPort.Location = new System.Drawing.Point(170, 98);
			this.nudEmPort.Maximum = new decimal(65535);
			this.nudEmPort.Size = new System.Drawing.Size(100, 21);
			this.ckIpv6.Location = new System.Drawing.Point(12, 126);
			this.ckIpv6.Size = new System.Drawing.Size(290, 20);
			this.ckIpv6.Text = "Receive events over IPv6";
			this.ckAlarm.Location = new System.Drawing.Point(12, 150);
			this.ckAlarm.Size = new System.Drawing.Size(290, 20);
			this.ckAlarm.Text = "Alarm sound";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(188, 216);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(269, 216);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// ConfigurationFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 248);
			this.Controls.Add(this.tcConfig);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigurationFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.tcConfig.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpEvent.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Common is assigned before the file is written. If writing fails, the new values stay in
		/// effect for this session, the dialog remains open and the file keeps the old ones.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Common.EVENT_MONITOR_MAX_LINE = (int)nudEventMaxLine.Value;
			Common.TRACE_MONITOR_MAX_LINE = (int)nudTraceMaxLine.Value;
			Common.EVENT_MONITOR_SAVE = ckEventSave.Checked;
			Common.LOG_DELETE_DAYS_INTERVAL = (int)nudLogDelete.Value;
			Common.EVENT_SOURCE_TYPE = cbSource.SelectedIndex == 1 ? Common.EVENT_SOURCE_T_EM : Common.EVENT_SOURCE_T_CM;
			Common.SMM_EVENT_PORT = (int)nudEventPort.Value;
			Common.EM_HOST = tbEmHost.Text.Trim();
			Common.EM_CTRL_PORT = (int)nudEmPort.Value;
			Common.EVENT_IP_VERSION = ckIpv6.Checked ? 6 : 4;
			Common.ALARM = ckAlarm.Checked;
			try
			{
				IniReader oIni = new IniReader(Common.SMM_INI_FILENAME);
				oIni.Write("General", "EventMonitorMaxLine", Common.EVENT_MONITOR_MAX_LINE);
				oIni.Write("General", "TraceMonitorMaxLine", Common.TRACE_MONITOR_MAX_LINE);
				oIni.Write("General", "IsEventMonitorSave", Common.EVENT_MONITOR_SAVE);
				oIni.Write("General", "LogDeleteInterval", Common.LOG_DELETE_DAYS_INTERVAL);
				oIni.Write("Event", "EventSourceType", Common.EVENT_SOURCE_TYPE);
				oIni.Write("Event", "SmmEventPort", Common.SMM_EVENT_PORT);
				oIni.Write("Event", "EmHost", Common.EM_HOST);
				oIni.Write("Event", "EmCtrlPort", Common.EM_CTRL_PORT);
				oIni.Write("Event", "IpVersion", Common.EVENT_IP_VERSION);
				// Stored as the words enable or disable because LoadDirectoryIniData turns ALARM
				// on only when this key equals enable, ignoring case.
				oIni.Write("Event", "Alarm", Common.ALARM ? "enable" : "disable");
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Setting DialogResult closes the modal dialog. btnOk has no DialogResult of its own,
			// so the error path above leaves the dialog open.
			this.DialogResult = DialogResult.OK;
		}
	}
}
