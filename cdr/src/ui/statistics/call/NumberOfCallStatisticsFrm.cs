/*
 * Counts the calls recorded for one server node, either per hour of a chosen day or per day of a
 * chosen month, splitting them into complete and incomplete calls. The results go into a table, a
 * two-series chart and a totals row, and can be exported as an HTML report. LoadStatistics presets
 * the table rows, starts a background thread that runs Execute, and shows a progress dialog until
 * that thread closes it. Execute builds one grouped SQL query for Postgres or SQLite, narrowed by
 * the chosen from and to locations or terminal lists, and routes every control update through
 * OnWindowThread. The constructors, the selection dialogs and the category radio buttons set the
 * filter fields that the next Execute run reads, and generationReport reads back whatever the last
 * load left on screen.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Windows.Forms;

using Npgsql;

using cdr.comm;

using static weltedex.debug.DebugView;
using DServer = weltedex.comm.DServer;
using LoadingProgressDlg = weltedex.ui.statistics.LoadingProgressDlg;
using weltedex.share;
using weltedex.share.control;

using cdr.ui.statistics.call.prop;
using cdr.ui.statistics.call.report;

namespace cdr.ui.statistics.call
{
	/// <summary>
	/// Summary description for NumberOfCallStatisticsFrm.
	/// </summary>
	public partial class NumberOfCallStatisticsFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Server node whose records are shown. Its text gives the window title, its DS host
        /// filters node_ip in Execute, and it is passed to both selection dialogs and to the SQLite
        /// download.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;

        /// <summary>
        /// Location ids are held as strings and parsed with int.Parse in Execute. A value of 0 or
        /// less means no location filter on that side, which is why both start at "0".
        /// </summary>
        private string m_sFromLocationId = "0";
        private string m_sToLocationId = "0";
        /// <summary>
        /// Terminal ids for the device category. An empty list means no filter on that side.
        /// Otherwise each entry is written into the query through its ToString.
        /// </summary>
        private ArrayList m_oFromTerminalId = new ArrayList();
        private ArrayList m_oToTerminalId = new ArrayList();

        /// <summary>
        /// Names printed in the report's From and To rows. They start as "&lt;ALL&gt;" and are
        /// overwritten only at the end of a successful Execute run.
        /// </summary>
        private string m_sFromName = "<ALL>";
        private string m_sToName = "<ALL>";

        /// <summary>
        /// m_oUpdateEnded is raised from the finally block of every Execute run.
        /// m_oInvokeUpdateEnded is the delegate that Form_OnUpdateEnded posts back to the window
        /// thread.
        /// </summary>
        private event OnUpdateEnded m_oUpdateEnded;
        private OnUpdateEnded m_oInvokeUpdateEnded;

        private XPTable.Models.TextColumn tcTime;
        private System.Windows.Forms.Panel pnlStatistics;
        private weltedex.share.control.CTable tTotal;
        private XPTable.Models.ColumnModel cmStatistics;
        private XPTable.Models.TextColumn tcNumberOfCall;
        private XPTable.Models.TableModel tmTotal;
        private weltedex.share.control.CTable tStatistics;
        private XPTable.Models.TableModel tmStatistics;
        /// <summary>
        /// Series 0 of the chart is filled with completed calls and series 1 with incomplete calls.
        /// Point i matches table row i.
        /// </summary>
        private ChartFX.WinForms.Chart chart;
        private System.Windows.Forms.GroupBox gbTarget;
        private weltedex.share.control.CTextBox tbTo;
        private weltedex.share.control.CTextBox tbFrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.GroupBox gbViewMode;
        /// <summary>
        /// The picker value is what the statistics and prev/next buttons pass to LoadStatistics,
        /// and its text is what lbDateTime shows after a daily load.
        /// </summary>
        private weltedex.share.control.CDateTimePicker dtpDate;
        private weltedex.share.control.CComboBox cbMode;
        private System.Windows.Forms.Splitter splitter1;
        private XPTable.Models.TextColumn tcCompletionCall;
        private XPTable.Models.TextColumn tcInCompletionCall;
        private System.Windows.Forms.GroupBox gbCategory;
        private weltedex.share.control.CRadioButton rbDevice;
        private weltedex.share.control.CRadioButton rbLocation;
        private weltedex.share.CImgButton btnReport;
        private weltedex.share.CImgButton btnStatistics;
        private CImgButton btnNext;
        private System.Windows.Forms.Label lbDateTime;
        private CImgButton btnPrev;

        /// <summary>
        /// Holds the date of the current load request. Execute takes no arguments because it is a
        /// ThreadStart target, so it reads the date from here.
        /// </summary>
        private DateTime oDateTime = DateTime.Now;

        /// <summary>
        /// A new dialog is created for every load. m_bSearching stays true from the start of
        /// LoadStatistics until the worker's finally block has posted the close.
        /// </summary>
        private LoadingProgressDlg m_oProgress = null;
        private bool m_bSearching = false;

        public NumberOfCallStatisticsFrm(weltedex.share.MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
            
            // InitializeComponent must run first, because initComponent, initCombo and the lines
            // below all touch controls that it creates.
            InitializeComponent();
            initComponent();
            initCombo();
            // The buttons read this value. The first load on Shown passes DateTime.Now directly
            // instead.
            this.dtpDate.Value = DateTime.Now;
            // The label stays empty until a load succeeds. Execute then fills it with the day or
            // the year-month, and the report prints it.
            this.lbDateTime.Text = "";

            // Default Setting
			XPTable.Renderers.GradientHeaderRenderer gradientHeaderRenderer1;
            // Gives the statistics table a gradient header renderer with an 8-point font.
            gradientHeaderRenderer1 = new XPTable.Renderers.GradientHeaderRenderer();
            this.tStatistics.HeaderRenderer = gradientHeaderRenderer1;
            gradientHeaderRenderer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0f);

            //The interupt attached to show user that searching is completed
            m_oUpdateEnded += new OnUpdateEnded(Form_OnUpdateEnded);

            //The variable that need to send interupt to main form.
            m_oInvokeUpdateEnded += new OnUpdateEnded(Form_OnInvokeUpdateEnded);

            // tweak
            if (Common.DBt == DatabaseType.dtSQLite)
            {
                // The SQLite path is only built to filter by device, so the location category is
                // turned off.
                rbLocation.Enabled = false;
                rbDevice.Checked = true;
            }
        }

        /// <summary>
        /// Opens the form preset to one location on the side chosen by the direction. Any other
        /// direction value leaves both sides at "&lt;ALL&gt;" with id "0". The base constructor
        /// runs first, so the controls, the combo and the database tweak are already in place.
        /// </summary>
        public NumberOfCallStatisticsFrm(weltedex.share.MenuNode oServerNode,
            CallDirection oCallDirection, string sLocationName, string sLocationId)
            : this(oServerNode)
        {
            // Checking the radio button fires rbLocation_CheckedChanged, which resets the filters.
            // The ids are assigned afterwards so that the reset does not wipe them.
            this.rbLocation.Checked = true;

            m_sFromLocationId = "0";
            m_sToLocationId = "0";
            this.tbTo.Text = "<ALL>";
            this.tbFrom.Text = "<ALL>";
            // Inbound presets the To side, which Execute matches against called_loc_id. Outbound
            // presets the From side, which is matched against calling_loc_id.
            if (oCallDirection == CallDirection.cdInbound)
            {
                this.tbTo.Text = sLocationName;
                m_sToLocationId = sLocationId;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                this.tbFrom.Text = sLocationName;
                m_sFromLocationId = sLocationId;
            }
        }

        /// <summary>
        /// Device counterpart of the location constructor. It presets one side with a device name
        /// and the terminal ids that Execute turns into an OR group for that side.
        /// </summary>
        public NumberOfCallStatisticsFrm(weltedex.share.MenuNode oServerNode, CallDirection oCallDirection,
            string sDeviceName, ArrayList oTerminalIds)
            : this(oServerNode)
        {
            // Checking rbDevice runs the shared CheckedChanged handler, which empties both
            // terminal lists. One of them is replaced below.
            this.rbDevice.Checked = true;

            // Both sides start empty, so the side that does not match the direction has no
            // terminal filter.
            m_oFromTerminalId.Clear();
            m_oToTerminalId.Clear();
            this.tbTo.Text = "<ALL>";
            this.tbFrom.Text = "<ALL>";
            // Inbound feeds the called_terminal_id condition and outbound feeds the
            // calling_terminal_id condition.
            if (oCallDirection == CallDirection.cdInbound)
            {
                this.tbTo.Text = sDeviceName;
                // The caller's list is stored by reference rather than copied, so later clears or
                // device selections change that same list.
                m_oToTerminalId = oTerminalIds;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                this.tbFrom.Text = sDeviceName;
                m_oFromTerminalId = oTerminalIds;
            }
        }

        /// <summary>
        /// Sets the window title and hooks the close handler after the designer has built the form.
        /// The title ends with the node text up to its last '('.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Number of Call Statistics";
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NumberOfCallStatisticsFrm_FormClosed);
            // This assumes the node text contains a '('. Without one, LastIndexOf returns -1 and
            // Substring throws.
            this.Text = this.Text + " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
        }

        #region Event for Searching finish
        /// <summary>
        /// Only Execute's finally block raises this, on the worker thread. InvokeRequired is
        /// therefore true there, and BeginInvoke queues the re-enabling of scrolling without making
        /// the worker wait.
        /// </summary>
        private void Form_OnUpdateEnded()
        {
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(m_oInvokeUpdateEnded, null);
            }
        }

        /// <summary>
        /// Undoes the Scrollable = false that Execute sets before it fills the rows.
        /// </summary>
        private void Form_OnInvokeUpdateEnded()
        {
            tStatistics.Scrollable = true;
        }

        /// <summary>
        /// Invoke runs the delegate on the window thread and blocks the caller until it returns.
        /// Values assigned inside the delegate, such as oListObject in Execute, are therefore set
        /// by the time the worker's next line runs. On the window thread the delegate is called
        /// directly.
        /// </summary>
        private void OnWindowThread(MethodInvoker oWork)
        {
            if (this.InvokeRequired)
                this.Invoke(oWork);
            else
                oWork();
        }
        #endregion

        #region Event for this form
        private void NumberOfCallStatisticsFrm_FormClosed(object sender,
            System.Windows.Forms.FormClosedEventArgs e)
        {
        }
        #endregion

        #region Action for UI Object
        /// <summary>
        /// Each item carries the view mode id that InitTableData, Execute and the prev/next buttons
        /// compare against. Selecting index 0 makes Daily the default.
        /// </summary>
        private void initCombo()
        {
            cbMode.Items.Clear();
            cbMode.Items.Add(new ListObject(Common.VM_DAILY, "Daily"));
            cbMode.Items.Add(new ListObject(Common.VM_MONTHLY, "Monthly"));
            cbMode.SelectedIndex = 0;
        }
        /// <summary>
        /// Opens the selection dialog for the current category on the From side. The result is used
        /// on the next load; nothing is reloaded here.
        /// </summary>
        private void tbFrom_Click(object sender, System.EventArgs e)
        {
            if (rbLocation.Checked == true)
            {
                LocationSelectFrm oLocationSelectFrm = new LocationSelectFrm(ref tbFrom, m_oServerNode);
                oLocationSelectFrm.ShowDialog(this);

                // The location dialog reports its choice through tbFrom.Tag. A null Tag keeps the
                // previous id.
                if (tbFrom.Tag != null)
                {
                    m_sFromLocationId = tbFrom.Tag.ToString();
                }
            }
            else if (rbDevice.Checked == true)
            {
                // The terminal list is passed by ref, so the dialog may replace the reference
                // itself as well as change its contents. Execute reads whatever m_oFromTerminalId
                // refers to afterwards.
                DeviceSelectFrm oDeviceSelectFrm = new DeviceSelectFrm(ref tbFrom, ref m_oFromTerminalId, m_oServerNode);
                oDeviceSelectFrm.ShowDialog(this);
            }
        }
        /// <summary>
        /// Same as tbFrom_Click for the To side. It writes m_sToLocationId, or m_oToTerminalId
        /// through the device dialog.
        /// </summary>
        private void tpTo_Click(object sender, System.EventArgs e)
        {
            if (rbLocation.Checked == true)
            {
                LocationSelectFrm oLocationSelectFrm = new LocationSelectFrm(ref tbTo, m_oServerNode);
                oLocationSelectFrm.ShowDialog(this);

                if (tbTo.Tag != null)
                {
                    m_sToLocationId = tbTo.Tag.ToString();
                }
            }
            else if (rbDevice.Checked == true)
            {
                DeviceSelectFrm oDeviceSelectFrm = new DeviceSelectFrm(ref tbTo, ref m_oToTerminalId, m_oServerNode);
                oDeviceSelectFrm.ShowDialog(this);
            }
        }
        #endregion

        #region User Function
        /// <summary>
        /// Type 0 gives 24 hour rows labelled "0:00".."23:00". Any other type gives 31 day rows
        /// labelled "1".."31". All counts start at "0".
        /// </summary>
        private void InitTableData(int nType)
        {
            // The rows are rebuilt on every load, so a bucket that the new query returns nothing
            // for shows 0 rather than a count from an earlier run.
            tStatistics.TableModel.Rows.Clear();

            if (nType == Common.VM_DAILY)
            {
                for (int i = 0; i < 24; i++)
                {
                    // Columns are label, total, complete and incomplete. Execute writes cells 1 to
                    // 3 in that order, and the chart reads cells 0, 2 and 3.
                    String[] str = new String[]{i + ":00", "0", "0", "0"};
                    XPTable.Models.Row row = new XPTable.Models.Row(str);
                    tStatistics.TableModel.Rows.Add(row);
                }
            }
            else
            {
                for (int i = 0; i < 31; i++)
                {
                    // Row i holds day i+1. This is why Execute subtracts one from monthly day
                    // numbers: day 5 lands in row 4, which is labelled "5".
                    string[] str = new string[] { (i + 1).ToString(), "0", "0", "0" };
                    XPTable.Models.Row row = new XPTable.Models.Row(str);
                    tStatistics.TableModel.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Called on the window thread by the buttons and the Shown event. When the progress dialog
        /// opens, ShowDialog blocks here until the worker posts its Close, so the call returns only
        /// after the worker is done.
        /// </summary>
        public void LoadStatistics(DateTime oDateTime)
        {
            // With Postgres and no connection, the user can reconnect or close the form. In either
            // case no query runs on this call.
            if (Common.DBt == DatabaseType.dtPostgres)
            {
                if (Common.DM == null)
                {
                    DialogResult oResult = MessageBox.Show(this, "Database server '" + Common.DB_HOST + ":" + Common.DB_PORT + "' is down or unavailable. Reconnect database server?",
                        "Reconnect", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (oResult == DialogResult.OK)
                    {
                        Common.InitDB();
                    }
                    else
                    {
                        Close();
                    }
                    return;
                }
            }

            // m_bSearching is set before the worker starts. The dialog below opens only if the
            // worker has not already cleared the flag in its finally block.
            m_bSearching = true;

            // Stored for Execute to read, because the thread start delegate passes no date.
            this.oDateTime = oDateTime;

            // The dialog's handle exists before the worker starts, so the worker's close request
            // waits in its queue until ShowDialog runs.
            m_oProgress = new LoadingProgressDlg();
            IntPtr hProgress = m_oProgress.Handle;
            // Initailize and Run a thread
            System.Threading.Thread oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Execute));
            // As a background thread, the worker does not keep the process running if the
            // application exits during a load.
            oThread.IsBackground = true;
            oThread.Name = "Number of Call Statistics Execute";
            oThread.Start();

            //While Thread is running.Show DialogBox for wait.
            if (m_bSearching)
            {
                m_oProgress.ShowDialog(this);
            }
        }

        /// <summary>
        /// Empties the chart and resets its Y scale before new values arrive. A failure is only
        /// written to debug output, so it does not stop the load.
        /// </summary>
        private void ClearChart()
        {
            try
            {
                // Execute sets Points back to the row count once every value is written.
                chart.Data.Points = 0;
                chart.AxisY.ResetScale();
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
        }
        #endregion

        #region Thread executing

        /// <summary>
        /// Runs on the worker thread. The file download, the insert and the query building run
        /// there directly, and every control access goes through OnWindowThread. Any exception in
        /// the try block ends in one error message. The finally block closes a reader if one was
        /// opened, re-enables scrolling, resets the cursor and closes the progress dialog.
        /// </summary>
        private void Execute()
        {
            ListObject oListObject = null;
            // The mode is read once on the window thread and reused for the whole run: for the
            // file list, the grouping, the index shift and the labels.
            OnWindowThread(delegate
            {
            oListObject = (ListObject)cbMode.SelectedItem;

            // Dimension UI Object
            tStatistics.Scrollable = false;
            // The mode id decides whether 24 hour rows or 31 day rows are preset before any data
            // is read.
            InitTableData(oListObject.GetId());
            ClearChart();
            });

            // These sums are taken from the table cells after the reader loop, not from the query
            // rows.
            double dbTotalNumber = 0;
            double dbTotalComplete = 0;
            double dbInTotalComplete = 0;

            string strGroup = "";
            string strWhere = "";
            string strQuery = "";

            // Declared as object because it holds either an NpgsqlDataReader or a
            // SQLiteDataReader. The finally block casts it by the same database type that created
            // it.
            object oReader = null;
            try
            {
            // from cdr server
            if (Common.DBt == DatabaseType.dtSQLite)
            {
                // In SQLite mode, the day's log files are first downloaded from the server and
                // loaded into the local database. Monthly mode always asks for 31 consecutive
                // dates starting at day 1, so in shorter months the list runs into the following
                // month.
                ArrayList oFileList = new ArrayList();
                // Daily mode asks for one file: "cdr-", then the selected date as yyyyMMdd, then
                // ".log".
                if (oListObject.GetId() == Common.VM_DAILY)
                {
                    oFileList.Add("cdr-" + oDateTime.ToString("yyyyMMdd") + ".log");
                }
                else if (oListObject.GetId() == Common.VM_MONTHLY)
                {
                    DateTime tmpDateTime = new DateTime(oDateTime.Year, oDateTime.Month, 1);
                    for (int i = 0; i < 31; i++)
                    {
                        // The first pass keeps day 1 and each later pass moves one day forward,
                        // which gives 31 file names in total.
                        if (i > 0)
                        {
                            tmpDateTime = tmpDateTime.AddDays(1);
                        }
                        oFileList.Add("cdr-" + tmpDateTime.ToString("yyyyMMdd") + ".log");
                    }
                }

                // The downloaded records are inserted into the local database only when the list
                // is non-empty. The query below then reads whatever the local database holds for
                // the period.
                ArrayList oSelectResult = cdr.comm.Common.CDR.downloadCdrFiles((string[])oFileList.ToArray(typeof(string)), m_oServerNode);

                if (oSelectResult.Count > 0)
                {
                    cdr.comm.Common.CDR.insertCDR(oSelectResult);
                }
            }

            // Each database gets its own grouping token. Postgres extract() takes a field name
            // such as hour or day, and SQLite strftime() takes a format such as %H or %d. Both
            // produce the hour 0 to 23 or the day 1 to 31 that Execute uses as the row index.
            if (oListObject.GetId() == Common.VM_DAILY)
            {
                if (Common.DBt == DatabaseType.dtPostgres)
                {
                    strGroup = "hour";
                }
                else
                {
                    strGroup = "%H";
                }
                // The filter uses the stored call_year, call_month and call_day columns, written
                // as plain integers. A load for the 5th of a month writes call_day=5.
                strWhere = " where call_year=" + oDateTime.Year +
                    " and call_month=" + oDateTime.Month +
                    " and call_day=" + oDateTime.Day;
            }
            else
            {
                if (Common.DBt == DatabaseType.dtPostgres)
                {
                    strGroup = "day";
                }
                else
                {
                    strGroup = "%d";
                }
                // Monthly mode leaves out call_day, so every day of that month is grouped.
                strWhere = " where call_year=" + oDateTime.Year +
                    " and call_month=" + oDateTime.Month;
            }
            // Results are limited to records from this node's host, with single quotes doubled
            // inside the literal.
            strWhere = strWhere + " and node_ip='" + ((DServer)m_oServerNode.DS).CM.Host.Replace("'", "''") + "'";

            string sTempQuery = "";
            if (Common.DBt == DatabaseType.dtPostgres)
            {
                // The inner query groups by both day_domain and call_state_cause, so each bucket
                // can yield several rows. Each of those rows has only one of complete or
                // incomplete non-null, and the outer sum folds them back into one row per bucket.
                // For example, an hour with 5 calls of cause 900 and 2 of another cause gives
                // inner rows (h, 5, null) and (h, null, 2), which sum to (h, 5, 2).
                sTempQuery = " (select extract('" + strGroup + "' from call_datetime) as day_domain, " +
                  " case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                  " case when call_state_cause != 900 then count(call_state_cause) end as incomplete " +
                  " from \"T_Call_Info\"" + strWhere + " group by day_domain, call_state_cause ) as T1";
            }
            else if (Common.DBt == DatabaseType.dtSQLite)
            {
                // On SQLite, causes 0 and 16 count as complete, whereas Postgres uses 900. Every
                // other cause counts as incomplete.
                sTempQuery = " (SELECT strftime('" + strGroup + "', call_datetime) as day_domain, " +
                  " case when call_state_cause = 0 or call_state_cause = 16 then count(call_state_cause) end as complete, " +
                  " case when call_state_cause != 0 and call_state_cause != 16 then count(call_state_cause) end as incomplete " +
                  " from T_Call_Info " + strWhere + " group by day_domain, call_state_cause ) as T1";
            }
            // This is the unfiltered query. It is used when no location or device filter applies.
            // Only buckets with calls come back: if calls exist only in hours 0 and 13, two rows
            // are read, and the other 22 rows keep their preset zeros.
            strQuery = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete from" + sTempQuery + " group by T1.day_domain order by T1.day_domain asc";

            // These location variants are written with Postgres extract() and the quoted table
            // name. Only the Postgres path reaches them, because the SQLite constructor disables
            // rbLocation and checks rbDevice. If both location ids are 0 or less, the unfiltered
            // query built above stays in effect.
            if (rbLocation.Checked == true)
            {
                // There are three filtered cases: both ids add calling_loc_id and called_loc_id,
                // only To adds called_loc_id, and only From adds calling_loc_id. The ids are
                // parsed here, so an id that int.Parse rejects throws, and the catch block reports
                // it.
                if (int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) > 0)
                {
                    strQuery = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete from (select extract('" + strGroup + "' from call_datetime) as day_domain, " +
                     " case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                     " case when call_state_cause != 900 then count(call_state_cause) end as incomplete" +
                     " from \"T_Call_Info\"" + strWhere +
                     " and calling_loc_id = " + m_sFromLocationId +
                     " and called_loc_id=" + m_sToLocationId +
                     " group by day_domain, call_state_cause ) as T1 group by T1.day_domain order by T1.day_domain asc";
                }
                else if (int.Parse(m_sFromLocationId) <= 0 && int.Parse(m_sToLocationId) > 0)
                {
                    strQuery = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete from (select extract('" + strGroup + "' from call_datetime) as day_domain, " +
                     " case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                     " case when call_state_cause != 900 then count(call_state_cause) end as incomplete" +
                     " from \"T_Call_Info\"" + strWhere +
                     " and called_loc_id = " + m_sToLocationId +
                     " group by day_domain, call_state_cause ) as T1 group by T1.day_domain order by T1.day_domain asc";
                }
                else if (int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) <= 0)
                {
                    strQuery = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete from (select extract('" + strGroup + "' from call_datetime) as day_domain, " +
                     " case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                     " case when call_state_cause != 900 then count(call_state_cause) end as incomplete" +
                     " from \"T_Call_Info\"" + strWhere +
                     " and calling_loc_id = " + m_sFromLocationId +
                     " group by day_domain, call_state_cause ) as T1 group by T1.day_domain order by T1.day_domain asc";
                }
            }
            else if (rbDevice.Checked == true)
            {
                StringBuilder strFromCondition = new StringBuilder(); 
                StringBuilder strToCondition = new StringBuilder();

                // Each terminal list becomes an OR group in parentheses, for example " and
                // (calling_terminal_id=3 or calling_terminal_id=7)". An empty list yields " and
                // ()", so that condition is appended only when its list has entries.
                strFromCondition.Append(" and ").Append("(");
                for (int i = 0; i < m_oFromTerminalId.Count; i++)
                {
                    if (i > 0)
                    {
                        strFromCondition.Append(" or ");
                    }
                    strFromCondition.Append("calling_terminal_id=").Append(m_oFromTerminalId[i].ToString());
                }
                strFromCondition.Append(")");

                strToCondition.Append(" and ").Append("(");
                for (int i = 0; i < m_oToTerminalId.Count; i++)
                {
                    if (i > 0)
                    {
                        strToCondition.Append(" or ");
                    }
                    strToCondition.Append("called_terminal_id=").Append(m_oToTerminalId[i].ToString());
                }
                strToCondition.Append(")");

                // The inner query is left open after the where clause. Each branch below appends
                // its terminal conditions, then the group by and the closing parenthesis of T1.
                string sTempQuery1 = "";
                if (Common.DBt == DatabaseType.dtPostgres)
                {
                    sTempQuery1 = " (select extract('" + strGroup + "' from call_datetime) as day_domain, " +
                     " case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                     " case when call_state_cause != 900 then count(call_state_cause) end as incomplete" +
                     " from \"T_Call_Info\"" + strWhere;
                }
                else if (Common.DBt == DatabaseType.dtSQLite)
                {
                    sTempQuery1 = " (SELECT strftime('" + strGroup + "', call_datetime) as day_domain, " +
                     " case when call_state_cause = 0 or call_state_cause = 16 then count(call_state_cause) end as complete, " +
                     " case when call_state_cause != 0 and call_state_cause != 16 then count(call_state_cause) end as incomplete" +
                     " from T_Call_Info " + strWhere;
                }
                // When both terminal lists are empty, none of these branches runs, and strQuery
                // keeps the unfiltered query built earlier.
                if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count > 0)
                {
                    // With From [3] and To [7, 8], the text becomes " and (calling_terminal_id=3)
                    // and (called_terminal_id=7 or called_terminal_id=8)", so both sides must
                    // match.
                    strQuery = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete from" +
                        sTempQuery1 +
                        strFromCondition.ToString() +
                        strToCondition.ToString() +
                        " group by day_domain, call_state_cause ) as T1 group by T1.day_domain order by T1.day_domain asc";
                }
                else if (m_oFromTerminalId.Count == 0 && m_oToTerminalId.Count > 0)
                {
                    // Only a To list: only the called terminal is restricted, and any calling
                    // terminal passes.
                    strQuery = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete from" +
                        sTempQuery1 +
                        strToCondition.ToString() +
                        " group by day_domain, call_state_cause ) as T1 group by T1.day_domain order by T1.day_domain asc";
                }
                else if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count == 0)
                {
                    // Only a From list: only the calling terminal is restricted, and any called
                    // terminal passes.
                    strQuery = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete from" +
                        sTempQuery1 +
                        strFromCondition.ToString() +
                        " group by day_domain, call_state_cause ) as T1 group by T1.day_domain order by T1.day_domain asc";
                }
            }
            // The wait cursor goes on just before the query runs. The finally block restores it
            // whether or not the query succeeds.
            OnWindowThread(delegate { this.Cursor = Cursors.WaitCursor; });
                // Counts the chart points. After the row loop it equals the row count, which is 24
                // or 31.
                int nTableIndex = 0;
                if (Common.DBt == DatabaseType.dtPostgres)
                {
                    // The reader is opened on the worker thread, but its rows are read inside
                    // OnWindowThread. The worker waits in Invoke while the row loop writes the
                    // cells on the window thread.
                    oReader = Common.DM.ExecuteReader(strQuery);
                    OnWindowThread(delegate
                    {
                    while (((NpgsqlDataReader)oReader).Read())
                    {
                        // A day_domain outside the row range makes the Rows indexer throw. That
                        // exception is caught below and reported as an error.
                        int nIndex = int.Parse(((NpgsqlDataReader)oReader)["day_domain"].ToString());
                        // Postgres extract('day') gives 1 to 31, so monthly indexes drop by one to
                        // reach rows 0 to 30. Hours 0 to 23 already match the daily rows. The
                        // check on > 0 keeps an index of 0 at row 0.
                        if (oListObject.GetId() == Common.VM_MONTHLY && nIndex > 0)
                            nIndex--;
                        XPTable.Models.Row row = tStatistics.TableModel.Rows[nIndex];
                        if (row != null)
                        {
                            string sComplete = ((NpgsqlDataReader)oReader)["complete"].ToString();
                            string sInComplete = ((NpgsqlDataReader)oReader)["incomplete"].ToString();

                            // In a summed bucket where one column had no matching calls, that
                            // column's sum is NULL and reads back as an empty string. It is turned
                            // into "0" so that int.Parse and the table cells stay numeric.
                            if (sComplete.CompareTo("") == 0)
                                sComplete = "0";
                            if (sInComplete.CompareTo("") == 0)
                                sInComplete = "0";

                            // The total is complete plus incomplete, so cells 2 and 3 always add
                            // up to cell 1. For example, "5" and "2" give "7".
                            row.Cells[1].Text = (int.Parse(sComplete) + int.Parse(sInComplete)).ToString();
                            row.Cells[2].Text = sComplete;
                            row.Cells[3].Text = sInComplete;
                        }

                    }
                    });
                }
                else if (Common.DBt == DatabaseType.dtSQLite)
                {
                    // Same row handling as the Postgres branch, reading day_domain by column
                    // position as a string because strftime returns text.
                    oReader = Common.CDR.ExecuteReader(strQuery);
                    OnWindowThread(delegate
                    {
                    while (((SQLiteDataReader)oReader).Read())
                    {
                        // SQLite strftime returns a zero-padded string such as "07", which
                        // int.Parse accepts as 7.
                        int nIndex = int.Parse(((SQLiteDataReader)oReader).GetString(0));
                        // strftime %d gives "01" to "31". A monthly "05" therefore parses to 5 and
                        // lands in row 4.
                        if (oListObject.GetId() == Common.VM_MONTHLY && nIndex > 0)
                            nIndex--;
                        XPTable.Models.Row row = tStatistics.TableModel.Rows[nIndex];
                        if (row != null)
                        {
                            string sComplete = ((SQLiteDataReader)oReader)["complete"].ToString();
                            string sInComplete = ((SQLiteDataReader)oReader)["incomplete"].ToString();

                            if (sComplete.CompareTo("") == 0)
                                sComplete = "0";
                            if (sInComplete.CompareTo("") == 0)
                                sInComplete = "0";

                            row.Cells[1].Text = (int.Parse(sComplete) + int.Parse(sInComplete)).ToString();
                            row.Cells[2].Text = sComplete;
                            row.Cells[3].Text = sInComplete;
                        }

                    }
                    });
                }

                // The chart and the totals are built from every table row, including the zero rows
                // that InitTableData preset. The chart therefore always shows 24 hours or 31 days,
                // even for a shorter month.
                OnWindowThread(delegate
                {
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    XPTable.Models.Row row = tStatistics.TableModel.Rows[i];

                    // The total column is not charted. The two series hold only completed and
                    // incomplete calls.
                    chart.Data.Y[0, nTableIndex] = int.Parse(row.Cells[2].Text);
                    chart.Data.Y[1, nTableIndex] = int.Parse(row.Cells[3].Text);
                    // The X labels reuse the table's first column, such as "13:00" in daily mode
                    // or "13" in monthly mode.
                    chart.AxisX.Labels[nTableIndex] = row.Cells[0].Text;

                    // Every row is added, including the preset zeros, so the totals equal the sums
                    // over all buckets the query returned.
                    dbTotalNumber = dbTotalNumber + int.Parse(row.Cells[1].Text);
                    dbTotalComplete = dbTotalComplete + int.Parse(row.Cells[2].Text);
                    dbInTotalComplete = dbInTotalComplete + int.Parse(row.Cells[3].Text);

                    nTableIndex++;
                }

                // The totals go into the single fixed "Total" row that the designer defines in
                // tmTotal.
                this.tTotal.TableModel.Rows[0].Cells[1].Text = dbTotalNumber.ToString();
                this.tTotal.TableModel.Rows[0].Cells[2].Text = dbTotalComplete.ToString();
                this.tTotal.TableModel.Rows[0].Cells[3].Text = dbInTotalComplete.ToString();
                // Sets Points to the row count, replacing the 0 that ClearChart set.
                chart.Data.Points = nTableIndex;
                // The title uses the box texts as they are when the load finishes.
                chart.Titles[0].Text = "Number of Call Statistics  " + tbFrom.Text + " to " + tbTo.Text;

                // The column header and the X axis title follow the mode. lbDateTime gets the
                // picker text for a day or "yyyy-MM" for a month, and the report prints that
                // value.
                if (oListObject.GetId() == Common.VM_DAILY)
                {
                    tcTime.Text = "Hour";
                    chart.AxisX.Title.Text = "Hour";
                    lbDateTime.Text = dtpDate.Text;
                }
                else
                {
                    tcTime.Text = "Day";
                    chart.AxisX.Title.Text = "Day";
                    lbDateTime.Text = dtpDate.Value.ToString("yyyy-MM");
                }

                // The names are saved only on this success path, so the report always names the
                // selection behind the data it prints.
                m_sFromName = tbFrom.Text;
                m_sToName = tbTo.Text;
                });
            }
            catch (Exception oException)
            {
                // A failure in the download, query building, reading or cell updates ends here.
                // Rows already written keep their values, and the totals and labels from the
                // previous load remain.
                Debug.println("SQL Reader: " + oException.ToString());
                OnWindowThread(delegate { MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); });
            }
            finally
            {
                // oReader is still null if the failure came before ExecuteReader, and then nothing
                // is closed.
                if (oReader != null)
                {
                    if (Common.DBt == DatabaseType.dtPostgres)
                    {
                        ((NpgsqlDataReader)oReader).Close();
                    }
                    else
                    {
                        ((SQLiteDataReader)oReader).Close();
                    }
                }

                //The interupt attached to show user that searching is completed
                m_oUpdateEnded();

                // The cursor reset waits on the window thread, so it is done before the progress
                // dialog is asked to close.
                OnWindowThread(delegate { this.Cursor = Cursors.Default; });

                if (m_oProgress != null)
                {
                    // Close is posted to the dialog's own queue rather than invoked, so the worker
                    // finishes without waiting for it. The flag is cleared only after the post.
                    m_oProgress.BeginInvoke(new MethodInvoker(m_oProgress.Close));
                    m_bSearching = false;
                }
            }

        }

        #endregion

        /// <summary>
        /// Loads the picker's date in the combo's current mode.
        /// </summary>
        private void btnStatistics_Click(object sender, EventArgs e)
        {
            LoadStatistics(this.dtpDate.Value);
        }

        /// <summary>
        /// Writes the HTML report from what is on screen and opens it in a viewer owned by this
        /// form. Any exception goes only to debug output.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                // An exception from the directory creation or the chart export in generationReport
                // reaches the catch below, and no viewer is opened.
                StatisticsReportViewer oStatisticsReportViewer = new StatisticsReportViewer(generationReport());
                oStatisticsReportViewer.Show(this);
            }
            catch (Exception exp)
            {
                Debug.println(exp.ToString());
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            // The mode is read at click time, so the step size follows the combo even if no load
            // has run in that mode yet.
            ListObject oListObject = (ListObject)cbMode.SelectedItem;
            if (oListObject.GetId() == Common.VM_DAILY)
            {
                // Daily mode steps one day and monthly mode steps one month. Each step reloads the
                // statistics at once.
                this.dtpDate.Value = this.dtpDate.Value.Subtract(TimeSpan.FromDays(1));
            }
            else
            {
                // AddMonths clamps the day to the target month's length: day 31 stepping into a
                // 30-day month becomes day 30. Only the year and month matter for the monthly
                // query.
                this.dtpDate.Value = this.dtpDate.Value.AddMonths(-1);
            }

            LoadStatistics(this.dtpDate.Value);
        }

        /// <summary>
        /// Same as btnPrev_Click, stepping one day or one month forward before reloading.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            ListObject oListObject = (ListObject)cbMode.SelectedItem;
            if (oListObject.GetId() == Common.VM_DAILY)
            {
                this.dtpDate.Value = this.dtpDate.Value.AddDays(1);
            }
            else
            {
                this.dtpDate.Value = this.dtpDate.Value.AddMonths(1);
            }
            LoadStatistics(this.dtpDate.Value);
        }

        #region Report
        /// <summary>
        /// Exports the chart to chart.bmp in REPORT_FOLDER. Then it writes an HTML page with a
        /// header, the date and the saved selection names, the chart image, every table row and the
        /// totals row, and returns the file name. It only reads controls and fields, so it reflects
        /// the last load.
        /// </summary>
        private string generationReport()
        {
            // The form is temporarily restored and set to 655 wide, so the exported chart image
            // fits the 645-wide report table. The state and width are restored right after the
            // export.
            FormWindowState oWindowState = this.WindowState;
            this.WindowState = FormWindowState.Normal;
            int iWidth = this.Width;
            this.Width = 655;

            // The folder is created on first use, so the export has a place to write to.
            if (System.IO.Directory.Exists(Common.REPORT_FOLDER) == false)
            {
                System.IO.Directory.CreateDirectory(Common.REPORT_FOLDER);
            }

            chart.Export(ChartFX.WinForms.FileFormat.Bitmap, System.IO.Path.Combine(Common.REPORT_FOLDER, "chart.bmp"));
            this.WindowState = oWindowState;
            this.Width = iWidth;

            System.IO.StreamWriter oStreamWriter = null;
            try
            {
                // The false argument overwrites any earlier report instead of appending to it.
                oStreamWriter = new System.IO.StreamWriter(Common.REPORT_HTML_FILENAME, false);

                oStreamWriter.WriteLine("<html>");
                oStreamWriter.WriteLine("<head>");
                // The declared UTF-8 charset matches the encoding StreamWriter uses when none is
                // given.
                oStreamWriter.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> ");
                oStreamWriter.WriteLine("<title>Number of Call Statistics Report</title>");
                oStreamWriter.WriteLine("</head>");

                oStreamWriter.WriteLine("<body>");

                oStreamWriter.WriteLine("<table border=\"0\" width=\"645\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td width=\"66%\" colspan=\"2\"><font face=\"Arial\" size=\"4\"><b>Number of Call Statistics Report </b></font></td>");
                oStreamWriter.WriteLine("		<td width=\"33%\">");
                // The logo path is made absolute, whereas the chart image below is referenced by a
                // relative name.
                oStreamWriter.WriteLine("		<img border=\"0\" src=\"" + Common.AbsolutePath(Common.REPORT_LOGO_FILENAME) + "\" align=\"right\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td height=\"27\" colspan=\"3\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">DateTime</font></b></td>");
                // The label holds the day or year-month of the last successful load, or is empty
                // if none has succeeded.
                oStreamWriter.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + lbDateTime.Text + "</font></td>");
                oStreamWriter.WriteLine("		<td height=\"20\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">From</font></b></td>");
                // The saved names are printed, not the current box texts, after they pass through
                // Common.RemoveTag.
                oStreamWriter.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + Common.RemoveTag(m_sFromName) + "</font></td>");
                oStreamWriter.WriteLine("		<td height=\"20\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">To</font></b></td>");
                oStreamWriter.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + Common.RemoveTag(m_sToName) + "</font></td>");
                oStreamWriter.WriteLine("		<td height=\"20\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td height=\"18\" colspan=\"3\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td colspan=\"3\">");
                // The image path is relative, so the HTML file must sit in the same folder as
                // chart.bmp in REPORT_FOLDER.
                oStreamWriter.WriteLine("		<img border=\"0\" src=\"chart.bmp\" ></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td height=\"19\" colspan=\"3\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td height=\"43\" colspan=\"3\">");
                oStreamWriter.WriteLine("      <table border=\"1\" bordercolorlight=\"#808080\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse: collapse\" width=\"100%\">");
                oStreamWriter.WriteLine("			<tr>");
                oStreamWriter.WriteLine("				<td width=\"56\" bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
                // The first header follows tcTime, which Execute sets to "Hour" or "Day".
                oStreamWriter.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcTime.Text + "</font></td>");
                oStreamWriter.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                oStreamWriter.WriteLine("				<font color=\"#FFFFFF\" face=\"Arial\" style=\"font-size: 9pt\">Number ");
                oStreamWriter.WriteLine("				of Call</font></td>");
                oStreamWriter.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                oStreamWriter.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">");
                oStreamWriter.WriteLine("				Completion Call</font></td>");
                oStreamWriter.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                oStreamWriter.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">");
                oStreamWriter.WriteLine("				InCompletion Call</font></td>");
                oStreamWriter.WriteLine("			</tr>");


                // One HTML row is written per table row, so a daily report has 24 rows and a
                // monthly report has 31.
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    XPTable.Models.Row row = tStatistics.TableModel.Rows[i];
                    oStreamWriter.WriteLine("			<tr>");
                    oStreamWriter.WriteLine("				<td width=\"56\"><font face=\"Arial\" style=\"font-size: 9pt\">" +
                        row.Cells[0].Text + "</font></td>");
                    oStreamWriter.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" +
                        row.Cells[1].Text + "</font></td>");
                    oStreamWriter.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" +
                        row.Cells[2].Text + "</font></td>");
                    oStreamWriter.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" +
                        row.Cells[3].Text + "</font></td>");
                    oStreamWriter.WriteLine("			</tr>");
                }

                oStreamWriter.WriteLine("			<tr>");
                oStreamWriter.WriteLine("				<td width=\"56\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">");
                oStreamWriter.WriteLine("				Total</font></td>");
                // The totals row copies the tTotal cells that Execute wrote.
                oStreamWriter.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" +
                    this.tTotal.TableModel.Rows[0].Cells[1].Text + "</font></td>");
                oStreamWriter.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" +
                    this.tTotal.TableModel.Rows[0].Cells[2].Text + "</font></td>");
                oStreamWriter.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" +
                    this.tTotal.TableModel.Rows[0].Cells[3].Text + "</font></td>");
                oStreamWriter.WriteLine("			</tr>");
                oStreamWriter.WriteLine("		</table>");
                oStreamWriter.WriteLine("		</td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td colspan=\"3\" height=\"31\"></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("	<tr>");
                oStreamWriter.WriteLine("		<td colspan=\"3\" height=\"28\">");
                // The print time uses DateTime's default format for the current culture.
                oStreamWriter.WriteLine("      <p align=\"right\"><font face=\"Arial\" size=\"2\">Print Time : " + DateTime.Now.ToString() + "</font></td>");
                oStreamWriter.WriteLine("	</tr>");
                oStreamWriter.WriteLine("</table>");
                oStreamWriter.WriteLine("</body>");

                oStreamWriter.WriteLine("</html>");
            }
            catch (Exception exp)
            {
                // A write failure is shown to the user, and the finally block below still closes
                // the writer.
                Debug.println(exp.ToString());
                MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (oStreamWriter != null)
                {
                    oStreamWriter.Close();
                    oStreamWriter.Dispose();
                }
            }

            // The file name is returned whether or not the write succeeded.
            return Common.REPORT_HTML_FILENAME;
        }
        #endregion

        /// <summary>
        /// Both radio buttons share this handler, so it fires for the one being unchecked and the
        /// one being checked. Switching category clears the selections of the category being
        /// entered and resets both boxes to "&lt;ALL&gt;".
        /// </summary>
        private void rbLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLocation.Checked == true)
            {
                this.gbTarget.Text = "Location";

                // An id of 0 means no location filter, matching the "<ALL>" text.
                m_sFromLocationId = "0";
                m_sToLocationId = "0";
                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
            else
            {
                this.gbTarget.Text = "Device";

                // Clear empties the lists in place rather than replacing them with new ones.
                m_oFromTerminalId.Clear();
                m_oToTerminalId.Clear();
                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
        }

        /// <summary>
        /// The first load runs once the form is visible, so the progress dialog that LoadStatistics
        /// opens has a shown owner. It uses DateTime.Now rather than the picker, which the
        /// constructor set from DateTime.Now as well.
        /// </summary>
        private void NumberOfCallStatisticsFrm_Shown(object sender, EventArgs e)
        {
            LoadStatistics(DateTime.Now);
        }
    }
}
