/*
 * Runs the password login at start-up and loads the application settings from the ini file into
 * static Common fields. The constructor calls LoadDirectoryIniData first, which either reads every
 * known key or, when the file is missing, writes a default set and assigns the matching Common
 * values. Ok, or Enter in the password box, checks the typed password against the encrypted one in
 * the General section. On first use it confirms the password through ConfirmPasswordFrm and stores
 * it instead. The form has no border, so the mouse handlers move it when its background is
 * dragged.
 */
namespace weltedex.ui.login
{
    using weltedex.comm;
    using weltedex.io;
    using weltedex.share;
    using weltedex.share.control;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class LocalLoginFrm : Form
    {
        /// <summary>
        /// Drag state: m_bDrag is true between MouseDown and MouseUp. The form and mouse positions
        /// are captured at MouseDown, and the form position is refreshed after each move.
        /// </summary>
        private bool m_bDrag = false;
        private IContainer components = null;
        private int m_nFormX;
        private int m_nFormY;
        private int m_nMouseX;
        private int m_nMouseY;
        private Point m_pt;
        private CTextBox tbPassword;
        private CImgButton btnOk;
        private CImgButton btnClose;
        private Label lbVersion;

        public LocalLoginFrm()
        {
            this.InitializeComponent();
            this.lbVersion.Text = Common.VERSION;
            // Runs before the form is shown, so Common already holds the file's settings, or the
            // defaults, before any login attempt.
            LoadDirectoryIniData();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty password only shows a message and leaves the form open.
                if (this.tbPassword.Text.Length == 0)
                {
                    MessageBox.Show("Please Input Password.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    IniReader reader = new IniReader(Common.SMM_INI_FILENAME);
                    bool noStoredPassword = false;
                    // A missing file and an empty Password key both count as first use and go to
                    // the confirmation dialog below.
                    if (File.Exists(Common.SMM_INI_FILENAME))
                    {
                        string storedPassword = reader.ReadString("General", "Password");
                        if (storedPassword.CompareTo("") == 0)
                        {
                            noStoredPassword = true;
                        }
                        else
                        {
                            // The stored value is kept encrypted; it is decrypted here and
                            // compared exactly with the typed text.
                            storedPassword = Common.DecryptText(storedPassword);
                            if (!storedPassword.Equals(this.tbPassword.Text))
                            {
                                MessageBox.Show("Invalid Password.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // On a match the same password is encrypted and written back
                                // before the form closes with OK.
                                reader.Write("General", "Password", Common.EncryptText(this.tbPassword.Text));
                                base.DialogResult = DialogResult.OK;
                                base.Close();
                            }
                        }
                    }
                    else
                    {
                        noStoredPassword = true;
                    }
                    if (noStoredPassword)
                    {
                        // On first use the password is saved only after ConfirmPasswordFrm returns
                        // OK; cancelling stores nothing and leaves the login form open.
                        if (new ConfirmPasswordFrm(this.tbPassword.Text).ShowDialog() == DialogResult.OK)
                        {
                            reader.Write("General", "Password", Common.EncryptText(this.tbPassword.Text));
                            base.DialogResult = DialogResult.OK;
                            base.Close();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is only logged, so the form stays open without a message.
                weltedex.debug.DebugView.Debug.println(exception.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// An exception, for example int.Parse on a non-numeric Presence or DBPort value, stops the
        /// load at that key and shows the exception text. Values assigned before that key remain in
        /// Common.
        /// </summary>
        public static void LoadDirectoryIniData()
        {
            try
            {
                IniReader reader = new IniReader(Common.SMM_INI_FILENAME);
                if (File.Exists(Common.SMM_INI_FILENAME))
                {
                    Common.ACTIVE_CALL_INTERVAL = reader.ReadInteger("Call Manager", "ActiveCallMonitoringInterval");
                    Common.SESSION_REPORT_INTERVAL = reader.ReadInteger("MCU", "SessionReportInterval");
                    Common.PARTY_REPORT_INTERVAL = reader.ReadInteger("MCU", "PartyReportInterval");
                    // An interval of 0 or below keeps the current CONFERENCE_SNAPSHOT_INTERVAL.
                    int i = reader.ReadInteger("MCU", "SnapshotRefreshInterval");
                    if (i > 0)
                    {
                        Common.CONFERENCE_SNAPSHOT_INTERVAL = i;
                    }
                    Common.EVENT_MONITOR_MAX_LINE = reader.ReadInteger("General", "EventMonitorMaxLine");
                    Common.TRACE_MONITOR_MAX_LINE = reader.ReadInteger("General", "TraceMonitorMaxLine");
                    Common.EVENT_MONITOR_SAVE = reader.ReadBoolean("General", "IsEventMonitorSave");
                    Common.EVENT_COLOR_DISPLAY = reader.ReadBoolean("General", "IsEventColorDisplay");
                    Common.SMM_CURRENT_MODE = reader.ReadInteger("General", "SmmMode");
                    string reportLogoFile = reader.ReadString("General", "ReportLogoFile");
                    Common.DISPLAY_WARNING_ADDRESS_DUPLICATE = reader.ReadBoolean("General", "IsAddressSelcetionSetting");
                    // An empty ReportLogoFile keeps the current REPORT_LOGO_FILENAME.
                    if (reportLogoFile.CompareTo("") != 0)
                    {
                        Common.REPORT_LOGO_FILENAME = reportLogoFile;
                    }
                    string loginAuthentication = reader.ReadString("General", "IsLoginAuthentication");
                    // Only the text FALSE, in any case, turns authentication off; any other value
                    // leaves LOGIN_AUTHENTICATION as it is.
                    if (loginAuthentication.ToUpper().CompareTo("FALSE") == 0)
                    {
                        Common.LOGIN_AUTHENTICATION = false;
                    }
                    string logDeleteInterval = reader.ReadString("General", "LogDeleteInterval");
                    if (logDeleteInterval.CompareTo("") != 0)
                    {
                        // A bad LogDeleteInterval is caught here and only traced. Unlike the
                        // Presence and Database values below, it does not stop the rest of the
                        // load.
                        try
                        {
                            Common.LOG_DELETE_DAYS_INTERVAL = int.Parse(logDeleteInterval);
                        }
                        catch (Exception exception)
                        {
                            Trace.WriteLine(exception.ToString());
                        }
                    }
                    Common.SMM_EVENT_PORT = reader.ReadInteger("Event", "SmmEventPort");
                    Common.EM_HOST = reader.ReadString("Event", "EmHost");
                    Common.EM_CTRL_PORT = reader.ReadInteger("Event", "EmCtrlPort");
                    Common.EVENT_SOURCE_TYPE = reader.ReadInteger("Event", "EventSourceType");
                    // Both source fields start from the same key. ConfigurationFrm's Ok changes
                    // only EVENT_SOURCE_TYPE, leaving EVENT_APPLY_SOURCE_TYPE as it was loaded
                    // here.
                    Common.EVENT_APPLY_SOURCE_TYPE = reader.ReadInteger("Event", "EventSourceType");
                    int faultLevel = reader.ReadInteger("Event", "FaultLevel");
                    // A FaultLevel or FaultBufferSize of 0 keeps the current Common value.
                    if (faultLevel != 0)
                    {
                        Common.FAULT_LEVEL = faultLevel;
                    }
                    int faultBufferSize = reader.ReadInteger("Event", "FaultBufferSize");
                    if (faultBufferSize != 0)
                    {
                        Common.FAULT_BUFFER_SIZE = faultBufferSize;
                    }
                    string alarm = reader.ReadString("Event", "Alarm");
                    // Any Alarm text other than enable, ignoring case, turns the alarm off;
                    // ConfigurationFrm writes enable or disable.
                    if (alarm.ToLower().CompareTo("enable") == 0)
                    {
                        Common.ALARM = true;
                    }
                    else
                    {
                        Common.ALARM = false;
                    }
                    Common.ALARM_PLAY_MODE = reader.ReadInteger("Event", "AlarmType");
                    string ipVersion = reader.ReadString("Event", "IpVersion");
                    // Only the exact text 6 switches to IPv6; any other value leaves
                    // EVENT_IP_VERSION unchanged rather than setting it to 4.
                    if (ipVersion.CompareTo("6") == 0)
                    {
                        Common.EVENT_IP_VERSION = 6;
                    }
                    string presSessInterval = reader.ReadString("Presence", "PresenceSessionMonitoringInterval");
                    // An empty Presence value keeps its current Common value. A non-empty one must
                    // parse as an int, or the whole load stops in the outer catch.
                    if (presSessInterval.Length > 0)
                    {
                        Common.PRES_SESS_INTERVAL = int.Parse(presSessInterval);
                    }
                    string presUpdateSessCount = reader.ReadString("Presence", "UpdateSessionCount");
                    if (presUpdateSessCount.Length > 0)
                    {
                        Common.PRES_UPDATE_SESS_COUNT = int.Parse(presUpdateSessCount);
                    }
                    string presUpdateSessInterval = reader.ReadString("Presence", "UpdateSessionInterval");
                    if (presUpdateSessInterval.Length > 0)
                    {
                        Common.PRES_UPDATE_SESS_INTERVAL = int.Parse(presUpdateSessInterval);
                    }
                    string dbHost = reader.ReadString("Database", "DBHost");
                    string dbPort = reader.ReadString("Database", "DBPort");
                    string dbUserId = reader.ReadString("Database", "UserID");
                    string dbPassword = reader.ReadString("Database", "Password");
                    bool dbEnable = reader.ReadBoolean("Database", "Enable");
                    // Each database setting overrides Common only when it is non-empty, while
                    // DB_ENABLE takes whatever Enable holds.
                    if (dbHost.CompareTo("") != 0)
                    {
                        Common.DB_HOST = dbHost;
                    }
                    if (dbPort.CompareTo("") != 0)
                    {
                        Common.DB_PORT = int.Parse(dbPort);
                    }
                    if (dbUserId.CompareTo("") != 0)
                    {
                        Common.DB_ID = dbUserId;
                    }
                    if (dbPassword.CompareTo("") != 0)
                    {
                        Common.DB_PASSWORD = dbPassword;
                    }
                    Common.DB_ENABLE = dbEnable;
                }
                else
                {
                    // When the file is missing, default keys are written and the matching Common
                    // values are set directly, since nothing can be read back yet. FAULT_LEVEL
                    // 0x83 and FAULT_BUFFER_SIZE 0x3e8 equal the "131" and "1000" strings written
                    // here.
                    reader.Write("Call Manager", "ActiveCallMonitoringInterval", 10);
                    reader.Write("Presence", "PresenceSessionMonitoringInterval", 20);
                    reader.Write("Presence", "UpdateSessionCount", 10);
                    reader.Write("Presence", "UpdateSessionInterval", 500);
                    reader.Write("MCU", "SessionReportInterval", 10);
                    reader.Write("MCU", "PartyReportInterval", 10);
                    reader.Write("MCU", "SnapshotRefreshInterval", 5);
                    reader.Write("General", "EventMonitorMaxLine", 0x3e8);
                    reader.Write("General", "TraceMonitorMaxLine", 0x3e8);
                    reader.Write("General", "IsEventMonitorSave", false);
                    reader.Write("General", "IsEventColorDisplay", true);
                    reader.Write("General", "SmmMode", Common.SMM_MODE_ADVANCED);
                    reader.Write("General", "IsAddressSelcetionSetting", true);
                    reader.Write("General", "IsLoginAuthentication", true);
                    reader.Write("General", "LogDeleteInterval", 3);
                    reader.Write("Event", "SmmEventPort", 0x203);
                    reader.Write("Event", "EmHost", "127.0.0.1");
                    reader.Write("Event", "EmCtrlPort", 0x2328);
                    reader.Write("Event", "EventSourceType", 0);
                    reader.Write("Event", "Localhost", "");
                    reader.Write("Event", "FaultLevel", "131");
                    reader.Write("Event", "FaultBufferSize", "1000");
                    reader.Write("Event", "IpVersion", 4);
                    reader.Write("Event", "AlarmType", 0);
                    // Some keys written above get no Common assignment here, such as the Presence
                    // intervals, LogDeleteInterval, IpVersion, AlarmType and
                    // IsLoginAuthentication. Those Common values stay as they already were.
                    Common.SESSION_REPORT_INTERVAL = 10;
                    Common.PARTY_REPORT_INTERVAL = 10;
                    Common.CONFERENCE_SNAPSHOT_INTERVAL = 5;
                    Common.EVENT_MONITOR_MAX_LINE = 0x3e8;
                    Common.TRACE_MONITOR_MAX_LINE = 0x3e8;
                    Common.EVENT_MONITOR_SAVE = false;
                    Common.EVENT_COLOR_DISPLAY = true;
                    Common.SMM_EVENT_PORT = 0x203;
                    Common.EM_HOST = "127.0.0.1";
                    Common.EM_CTRL_PORT = 0x2328;
                    Common.ACTIVE_CALL_INTERVAL = 10;
                    Common.EVENT_SOURCE_TYPE = Common.EVENT_SOURCE_T_CM;
                    Common.SMM_CURRENT_MODE = Common.SMM_MODE_ADVANCED;
                    Common.FAULT_LEVEL = 0x83;
                    Common.FAULT_BUFFER_SIZE = 0x3e8;
                    Common.ALARM = true;
                    Common.DISPLAY_WARNING_ADDRESS_DUPLICATE = true;
                }
            }
            catch (Exception exception2)
            {
                // Shows the full exception text, stack included, and returns; the constructor then
                // carries on with whatever Common holds.
                MessageBox.Show(exception2.ToString());
            }
        }

        /// <summary>
        /// Designer layout: the images come from the form's resources. FormBorderStyle.None removes
        /// the title bar, which is why dragging is handled in the mouse events wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(weltedex.ui.login.LocalLoginFrm));
            this.tbPassword = new CTextBox();
            this.btnOk = new CImgButton();
            this.btnClose = new CImgButton();
            this.lbVersion = new Label();
            base.SuspendLayout();
            this.tbPassword.Location = new Point(0x7e, 0x63);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new Size(0x82, 0x15);
            this.tbPassword.TabIndex = 0;
            this.tbPassword.KeyDown += new KeyEventHandler(this.tbPassword_KeyDown);
            this.btnOk.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0);
            this.btnOk.NormalImage = (Bitmap) manager.GetObject("btnOk.DefaultImage");
            this.btnOk.Location = new Point(0x109, 0x57);
            this.btnOk.ClickImage = (Bitmap) manager.GetObject("btnOk.MouseDownImage");
            this.btnOk.HoverImage = (Bitmap) manager.GetObject("btnOk.MouseHoverImage");
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(40, 0x25);
            this.btnOk.TabIndex = 0x19;
            this.btnOk.ToolTipText = "Login";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnClose.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0);
            this.btnClose.NormalImage = (Bitmap) manager.GetObject("btnClose.DefaultImage");
            this.btnClose.Location = new Point(0x18d, 6);
            this.btnClose.ClickImage = (Bitmap) manager.GetObject("btnClose.MouseDownImage");
            this.btnClose.HoverImage = (Bitmap) manager.GetObject("btnClose.MouseHoverImage");
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x20, 0x20);
            this.btnClose.TabIndex = 0x1a;
            this.btnClose.ToolTipText = "Exit";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.lbVersion.AutoSize = true;
            this.lbVersion.BackColor = Color.Transparent;
            this.lbVersion.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lbVersion.ForeColor = Color.Gray;
            this.lbVersion.Location = new Point(0x138, 0x87);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new Size(0x43, 15);
            this.lbVersion.TabIndex = 0x1b;
            this.lbVersion.Text = "version 0.1";
            this.lbVersion.TextAlign = ContentAlignment.MiddleLeft;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.BackgroundImage = (Image) manager.GetObject("$this.BackgroundImage");
            base.ClientSize = new Size(0x1b7, 0x9e);
            base.Controls.Add(this.lbVersion);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.tbPassword);
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "LocalLoginFrm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Smart Multimedia Manager";
            base.MouseUp += new MouseEventHandler(this.LocalLoginFrm_MouseUp);
            base.MouseMove += new MouseEventHandler(this.LocalLoginFrm_MouseMove);
            base.MouseDown += new MouseEventHandler(this.LocalLoginFrm_MouseDown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// MouseEventArgs gives client coordinates, so m_nMouseX and m_nMouseY are the grab point
        /// inside the form.
        /// </summary>
        private void LocalLoginFrm_MouseDown(object sender, MouseEventArgs e)
        {
            this.m_nFormX = base.Location.X;
            this.m_nFormY = base.Location.Y;
            this.m_nMouseX = e.X;
            this.m_nMouseY = e.Y;
            this.m_bDrag = true;
        }

        private void LocalLoginFrm_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_bDrag)
            {
                // Worked example: the form is at (100,100) and is grabbed at (20,10). When the
                // mouse reports (25,12) relative to the form, the offset is (80,90) and the form
                // moves to (105,102), keeping the grab point under the cursor.
                this.m_pt = new Point(this.m_nFormX - this.m_nMouseX, this.m_nFormY - this.m_nMouseY);
                base.Location = new Point(e.X + this.m_pt.X, e.Y + this.m_pt.Y);
                // The new position is stored so the next move is measured from where the form now
                // is, since the mouse coordinates are relative to it.
                this.m_nFormX = base.Location.X;
                this.m_nFormY = base.Location.Y;
            }
        }

        private void LocalLoginFrm_MouseUp(object sender, MouseEventArgs e)
        {
            this.m_bDrag = false;
        }

        private void tbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter acts as Ok; btnOk_Click never reads its EventArgs, so null is accepted.
                this.btnOk_Click(this, null);
            }
        }
    }
}
