/*
 * Builds a window that counts incomplete calls for each hour of one day or each day of one month,
 * split by failure category, and shows them in a table, a totals row and a stacked bar chart. A
 * load starts in LoadStatistics on the window's thread, which shows a modal progress dialog while
 * a background thread runs Execute. With the SQLite store, Execute first downloads the day's or
 * month's CDR log files and inserts them into the local store. loadPostgres or loadSQLite then
 * builds a grouped SQL query and fills the rows and chart inside one call marshalled to the
 * window's thread; its finally block restores the cursor, turns table scrolling back on and closes
 * the dialog. The From and To filters live in shared fields: location ids held as text where "0"
 * means all, or terminal id lists where an empty list means all, and switching category resets
 * them. generationReport exports the chart and writes an HTML page from what the last load left in
 * the table, the totals row and the saved names.
 */
using System;
using System.Collections;
using static weltedex.debug.DebugView;
using DServer = weltedex.comm.DServer;
using LoadingProgressDlg = weltedex.ui.statistics.LoadingProgressDlg;
using cdr.comm;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using cdr.Properties;
using System.Text;
using cdr.ui.statistics.call.prop;
using XPTable.Models;
using XPTable.Renderers;
using weltedex.share;
using Npgsql;
using weltedex.share.control;
using System.Drawing;
using System.Runtime.InteropServices;
using XPTable;
using XPTable.Events;

namespace cdr.ui.statistics.call
{
    public partial class InCompletionCallStatisticsFrm : Form
    {
        /// <summary>
        /// Base setup that both filtered constructors chain to. It builds the controls, fills the
        /// mode combo with Daily selected, points the date picker at today and wires the two
        /// update-ended delegates that turn table scrolling back on after each load.
        /// </summary>
        public InCompletionCallStatisticsFrm(MenuNode oServerNode)
        {
            // Assigned before initComponent runs, because initComponent reads m_oServerNode.Text
            // to build the title and cuts it at the last '('. The node text has to contain that
            // character, or Substring is called with a length of -1 and throws.
            m_oServerNode = oServerNode;
            InitializeComponent();
            initComponent();
            initCombo();
            // Replaces the value set by InitializeComponent so the first view starts at the
            // current date; btnPrev and btnNext step from here.
            dtpDate.Value = DateTime.Now;

            // Cleared so the designer's placeholder text is not shown; each load sets it to the
            // day or month being displayed.
            lbDateTime.Text = "";

            // A gradient header renderer with an 8-point font replaces the default header drawing,
            // but only for tStatistics. tTotal has its header hidden in the designer.
            GradientHeaderRenderer renderer = new GradientHeaderRenderer();
            tStatistics.HeaderRenderer = renderer;
            renderer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8f);

            // Form_OnUpdateEnded is raised from the worker's finally block. It posts
            // Form_OnInvokeUpdateEnded to the window thread, which turns scrolling back on after
            // Execute turned it off.
            m_oUpdateEnded += new OnUpdateEnded(Form_OnUpdateEnded);
            m_oInvokeUpdateEnded += new OnUpdateEnded(Form_OnInvokeUpdateEnded);
             // With the SQLite store only device filtering is offered. The location radio is
             // disabled and device is checked, which runs rbLocation_CheckedChanged and resets
             // both sides to <ALL>.
             if (cdr.comm.Common.DBt == cdr.comm.DatabaseType.dtSQLite)
            {                
                rbLocation.Enabled = false;
                rbDevice.Checked = true;
              
                // loadSQLite writes a different set of cause counts into columns 4 to 7 than
                // loadPostgres does, so those headers are renamed. The HTML report reads these
                // header texts, so it follows the rename.
                tcNotAllowed.Text = "UnallocatedNumber";
                tcDestination.Text = "CallRejected";
                tcBusyTrunk.Text = "TemporaryFailure";
                tcCallCanceled.Text = "NetworkOutOfOrder";

                // Chart series n is filled from table column n + 2, so series 2 to 5 carry columns
                // 4 to 7 and are retitled to match the headers above.
                chart.Series[2].Text = "UnAllocated Number";
                chart.Series[3].Text = "Call Rejected";
                chart.Series[4].Text = "Temporary Failure";
                chart.Series[5].Text = "Network Out Of Order";

            }
        }

        /// <summary>
        /// Opens the window pre-filtered by location. Checking rbLocation may run
        /// rbLocation_CheckedChanged, which resets both ids to "0" and both boxes to &lt;ALL&gt;;
        /// the explicit resets below give the same start either way. The given location then
        /// becomes the To side for inbound or the From side for outbound, and any other direction
        /// leaves both sides as &lt;ALL&gt;.
        /// </summary>
        public InCompletionCallStatisticsFrm(MenuNode oServerNode, CallDirection oCallDirection, string sLocationName, string sLocationId)
            : this(oServerNode)
        {
            rbLocation.Checked = true;
            m_sFromLocationId = "0";
            m_sToLocationId = "0";	
            tbTo.Text = "<ALL>";
            tbFrom.Text = "<ALL>";

            // Inbound treats the location as the called side, so it fills To and m_sToLocationId.
            // loadPostgres turns that id into a called_loc_id condition.
            if (oCallDirection == CallDirection.cdInbound)
            {
                tbTo.Text = sLocationName;
                m_sToLocationId = sLocationId;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                // Outbound fills From, which loadPostgres turns into a calling_loc_id condition.
                tbFrom.Text = sLocationName;
                m_sFromLocationId = sLocationId;
            }

        }

        /// <summary>
        /// Opens the window pre-filtered by device. The given ArrayList is stored as the same
        /// object, not copied, so the form and the caller share one list. Later Clear calls in
        /// rbLocation_CheckedChanged therefore empty the caller's list too.
        /// </summary>
        public InCompletionCallStatisticsFrm(MenuNode oServerNode, CallDirection oCallDirection, string sDeviceName, ArrayList oTerminalIds)
            : this(oServerNode)
        {
            // With the SQLite store the base constructor has already checked rbDevice, so this
            // line may raise no change event; the explicit Clear calls below reset the lists
            // either way.
            rbDevice.Checked = true;
            m_oFromTerminalId.Clear();
            m_oToTerminalId.Clear();
            tbTo.Text = "<ALL>";
            tbFrom.Text = "<ALL>";

            if (oCallDirection == CallDirection.cdInbound)
            { 
                tbTo.Text = sDeviceName;
                // The loaders match an inbound device on called_terminal_id, with one OR term per
                // id in the list; an empty list would mean all devices.
                m_oToTerminalId = oTerminalIds;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                tbFrom.Text = sDeviceName;
                // Outbound devices are matched on calling_terminal_id, one OR term per id in the
                // list.
                m_oFromTerminalId = oTerminalIds;
            }

        }

        /// <summary>
        /// Raised from the worker thread in the finally block of loadPostgres and loadSQLite after
        /// each load attempt, whether the query succeeded or threw.
        /// </summary>
        event OnUpdateEnded m_oUpdateEnded;
        /// <summary>
        /// The target that Form_OnUpdateEnded posts to the window thread, kept as a field so the
        /// same delegate instance is reused for each BeginInvoke.
        /// </summary>
        private OnUpdateEnded m_oInvokeUpdateEnded;

        /// <summary>
        /// Runs on whichever thread raised m_oUpdateEnded. From the worker, InvokeRequired is true
        /// and the scroll reset is queued without waiting. Raised on the window thread, it does
        /// nothing.
        /// </summary>
        private void Form_OnUpdateEnded()
        {
            if (InvokeRequired == true)
            {
                // BeginInvoke does not block, so the worker can go on in the same finally block to
                // restore the cursor and close the progress dialog.
                BeginInvoke(m_oInvokeUpdateEnded);
            }
        }

        private void Form_OnInvokeUpdateEnded()
        {
            // Undoes the Scrollable = false set at the start of Execute, once the new rows are in
            // place.
            tStatistics.Scrollable = true;
        }

        /// <summary>
        /// Runs a block on the window's thread. Invoke is synchronous, so the worker waits until
        /// the block finishes, and any local it assigns, such as oInfo, is set when the call
        /// returns. On the window thread the block runs inline.
        /// </summary>
        private void OnWindowThread(MethodInvoker oWork)
        {
            if (InvokeRequired)
                Invoke(oWork);
            else
                oWork();
        }

        private void InCompletionCallStatisticsFrm_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Fills the view-mode combo. The id carried by each ListObject is what InitTableData, the
        /// loaders and the Prev/Next buttons compare with Common.VM_DAILY or Common.VM_MONTHLY.
        /// </summary>
        private void initCombo()
        {
            cbMode.Items.Clear();
            cbMode.Items.Add(new ListObject(Common.VM_DAILY, "Daily"));
            cbMode.Items.Add(new ListObject(Common.VM_MONTHLY, "Monthly"));
            // Index 0 makes Daily the starting mode, so the first load shows 24 hourly rows.
            cbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the picker for the From side of the current category. The box is read-only and
        /// opens the picker on click; its text is what the chart title and the report show.
        /// </summary>
        private void tbFrom_Click(object sender, EventArgs e)
        {
            if (rbLocation.Checked)
            {
                // The text box itself is passed by reference. After the modal picker closes, a
                // non-null Tag is read as the chosen location id, and a null Tag leaves
                // m_sFromLocationId unchanged.
                LocationSelectFrm oFrm = new LocationSelectFrm(ref tbFrom, m_oServerNode);
                oFrm.ShowDialog(this);
                if (tbFrom.Tag != null)
                {
                    // Kept as text and parsed with int.Parse each time a query is built, so the
                    // Tag has to hold an integer. A value of 0 or below means the From side is not
                    // filtered.
                    m_sFromLocationId = tbFrom.Tag.ToString();
                }
            }
            else if (rbDevice.Checked)
            {
                // For devices the id list is passed by reference, so the picker can fill or
                // replace m_oFromTerminalId directly; no Tag is read here.
                DeviceSelectFrm oFrm = new DeviceSelectFrm(ref tbFrom, ref m_oFromTerminalId, m_oServerNode);
                oFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// The To-side counterpart of tbFrom_Click, filling m_sToLocationId or m_oToTerminalId
        /// instead.
        /// </summary>
        private void tpTo_Click(object sender, EventArgs e)
        {
            if (rbLocation.Checked)
            {
                LocationSelectFrm oFrm = new LocationSelectFrm(ref tbTo, m_oServerNode);
                oFrm.ShowDialog(this);
                if (tbTo.Tag != null)
                {
                    // The loaders use this as the called_loc_id filter when it parses to a value
                    // greater than zero.
                    m_sToLocationId = tbTo.Tag.ToString();
                }
            }
            else if (rbDevice.Checked)
            {
                DeviceSelectFrm oFrm = new DeviceSelectFrm(ref tbTo, ref m_oToTerminalId, m_oServerNode);
                oFrm.ShowDialog(this);
            }
            
        }

        /// <summary>
        /// Resets the grid to one row per time slot with every count cell set to "0". The loaders
        /// write a cell only when the query returned a value for it, so these zeros stand for slots
        /// and categories with no calls and keep every cell parseable by int.Parse.
        /// </summary>
        private void InitTableData(int nType)
        {
            tStatistics.TableModel.Rows.Clear();
            if (nType == Common.VM_DAILY)
            {
                // Daily mode gives 24 rows labelled 0:00 to 23:00, and the row index equals the
                // hour the loaders write to.
                for (int i = 0; i < 24; i++)
                {
                    string[] strItem = { i.ToString() + ":00", "0", "0", "0", "0", "0", "0", "0", "0" };
                    Row row = new Row(strItem);
                    tStatistics.TableModel.Rows.Add(row);
                }
            }
            else
            {
                // Any mode other than Daily gets 31 rows labelled 1 to 31, whatever the month's
                // length. The row index is the day minus one, so day 15 lands in row 14, and days
                // a month lacks keep their zeros.
                for (int i = 0; i < 31; i++)
                {
                    string[] strItem = { (i + 1).ToString(), "0", "0", "0", "0", "0", "0", "0", "0" };
                    Row row = new Row(strItem);
                    tStatistics.TableModel.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Starts one load for the given date and has to run on the window thread. It creates the
        /// progress dialog and blocks in ShowDialog until the worker posts Close. With Postgres and
        /// no database manager, it offers to reconnect instead and does not load.
        /// </summary>
        public void LoadStatistics(DateTime oDateTime)
        {
            if (cdr.comm.Common.DBt == DatabaseType.dtPostgres && cdr.comm.Common.DM == null)
            {
                // OK calls Common.InitDB but does not load in this call, so the user has to start
                // the load again. Cancel closes the whole statistics window.
                DialogResult oResult = MessageBox.Show(this, "Database server '" + cdr.comm.Common.DB_HOST + ":" + cdr.comm.Common.DB_PORT + "' is down or unavailable. Reconnect database server?"
                    , "Reconnect", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (oResult == DialogResult.OK)
                {
                    cdr.comm.Common.InitDB();
                }
                else
                {
                    Close();
                }
            }
            else
            {
                
                // Set before the worker starts so the check below normally sees true. The worker
                // clears it in its finally block when it closes the dialog.
                m_bSearching = true;

                // The worker reads the date from this field rather than from the picker. This lets
                // Shown load DateTime.Now while the buttons load the stepped picker value.
                this.oDateTime = oDateTime;
                // The dialog's handle exists before the worker starts, so the worker's close request
                // waits in its queue until ShowDialog runs.
                m_oProgress = new LoadingProgressDlg();
                IntPtr hProgress = m_oProgress.Handle;
                // Execute runs off the window thread so the download and the query do not block
                // painting; it touches controls only through OnWindowThread.
                Thread _thread = new Thread(new ThreadStart(Execute));
                // As a background thread, it does not keep the process alive if the application
                // exits during a load.
                _thread.IsBackground = true;
                _thread.Name = "Call Usage Statistics Execute";
                _thread.Start();

                // ShowDialog is modal to this form, so the user cannot change the mode, date or
                // filters while the worker reads them. It also pumps messages, which lets the
                // worker's Invoke calls run. If the worker has already finished and cleared the
                // flag, the dialog is not shown.
                if (m_bSearching == true)
                {
                    m_oProgress.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Empties the chart before a load by setting the point count to 0 and resetting the Y
        /// scale so the axis recomputes for the new data. A failure here is only logged, and the
        /// load carries on.
        /// </summary>
        private void ClearChart()
        {
            try
            {
                chart.Data.Points = 0;
                chart.AxisY.ResetScale();

            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Worker body started by LoadStatistics. It prepares the grid and chart on the window
        /// thread and, when the SQLite store is used, refreshes it from the server. It then hands
        /// off to the loader for the configured database type, whose finally block closes the
        /// progress dialog.
        /// </summary>
        private void Execute()
        {
            ListObject oInfo = null;
            // All setup work on controls happens in one synchronous Invoke, so oInfo is assigned
            // before the branches below read it.
            OnWindowThread(delegate
            {
            oInfo = (ListObject)cbMode.SelectedItem;

            // Scrolling stays off while the rows are rewritten. Form_OnInvokeUpdateEnded turns it
            // back on once the loader's finally block raises m_oUpdateEnded.
            tStatistics.Scrollable = false;

            // Rebuilding 24 or 31 zeroed rows fixes which row index each query result maps to.
            InitTableData(oInfo.GetId());
            ClearChart();
            });

            if (cdr.comm.Common.DBt == DatabaseType.dtSQLite)
            {
                // Names of the server CDR log files to download, one per day, in the form
                // cdr-yyyyMMdd.log built from the selected date.
                ArrayList oList = new ArrayList();
                if (oInfo.GetId() == Common.VM_DAILY)
                {
                    // Daily mode needs only the selected day's file.
                    oList.Add("cdr-" + oDateTime.ToString("yyyyMMdd") + ".log");
                }
                else if (oInfo.GetId() == Common.VM_MONTHLY)
                {
                    // Monthly mode starts at day 1 of the selected month and adds one day per
                    // step, building 31 consecutive daily names.
                    DateTime oTime = new DateTime(oDateTime.Year, oDateTime.Month, 1);
                    for (int i = 0; i < 31; i++)
                    {
                        if (i > 0)
                        {
                            oTime = oTime.AddDays(1);
                        }
                        oList.Add("cdr-" + oTime.ToString("yyyyMMdd") + ".log");
                    }
                }
                

                
                try
                {
                // Downloads the listed files from this window's node and inserts the returned
                // records into the local store only when something came back. The query in
                // loadSQLite then reads that store.
                ArrayList oCdrInfo = Common.CDR.downloadCdrFiles((string[])oList.ToArray(typeof(string)), m_oServerNode);
                if (oCdrInfo.Count > 0)
                {
                    Common.CDR.insertCDR(oCdrInfo);
                }
                }
                catch (Exception e)
                {
                    // A download or insert failure is logged and shown, but the load still goes on
                    // to query whatever the local store already holds.
                    Debug.println(e.ToString());
                    OnWindowThread(delegate { MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); });
                }
            }
            // The loader is chosen by the same Common.DBt value the constructor used to rename
            // columns, so the column titles match the categories the loader writes.
            if (cdr.comm.Common.DBt == DatabaseType.dtPostgres)
            {
                loadPostgres();
            }
            else if (cdr.comm.Common.DBt == DatabaseType.dtSQLite)
            {
                loadSQLite();
            }
        }

        /// <summary>
        /// Builds and runs the Postgres statistics query on the worker thread, then fills the grid,
        /// chart, totals row and labels in one block on the window thread. The finally block runs
        /// whether the query succeeds or throws. It turns scrolling back on, restores the cursor
        /// and closes the progress dialog.
        /// </summary>
        private void loadPostgres()
        {
            #region Postgres

            ListObject oInfo = null;
            // Read again through Invoke. The modal progress dialog keeps the selection the same as
            // the one Execute used.
            OnWindowThread(delegate { oInfo = (ListObject)cbMode.SelectedItem; });
            // Accumulators for the totals row, summed from the grid after all rows are filled.
            double dTotal1 = 0;
            double dNoAnswer1 = 0;
            double dBusy1 = 0;
            double dNotAllowed1 = 0;
            double dDestination1 = 0;
            double dBusyTrunk1 = 0;
            double dCallCanceled1 = 0;
            double dOthers1 = 0;
            string sTime = "";
            string sWhere = "";
            string sQuery = "";

            // Daily mode buckets calls by hour of call_datetime within one day; monthly mode
            // buckets them by day of month within one month. The date filter uses the call_year,
            // call_month and call_day columns.
            if (oInfo.GetId() == Common.VM_DAILY)
            {
                if (cdr.comm.Common.DBt == DatabaseType.dtPostgres)
                {
                    // Used as the field name in extract(...), which yields 0 to 23 and so matches
                    // the 24 daily rows.
                    sTime = "hour";
                }
                else
                {
                    sTime = "%H";
                }

                // The numbers go in with their plain ToString, so day 5 becomes call_day=5.
                sWhere = " where call_year=" + oDateTime.Year + " and call_month=" + oDateTime.Month + " and call_day=" + oDateTime.Day;
            }
            else
            {
                if (cdr.comm.Common.DBt == DatabaseType.dtPostgres)
                {
                    // extract('day' ...) yields 1 to 31, and the reading loop subtracts one to get
                    // the row index.
                    sTime = "day";
                }
                else
                {
                    sTime = "%d";
                }

                sWhere = " where call_year=" + oDateTime.Year + " and call_month=" + oDateTime.Month;
            }
            // Restricts rows to the node this window was opened for. Doubling each single quote
            // keeps a quote in the host text inside the SQL string literal instead of ending it.
            sWhere = sWhere + " and node_ip='" + ("" + ((DServer)m_oServerNode.DS).Host).Replace("'", "''") + "'"; 
		    // Query used when no location or device filter applies. The inner select groups by
		    // bucket and cause, so each inner row belongs to one cause. Each CASE then puts that
		    // row's count only in its cause's column and null elsewhere, and total counts every
		    // cause except 0. The middle select sums those columns per bucket, so a category with
		    // no calls in a bucket sums to null. The outer select orders by bucket.
		    sQuery = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  from " +
                            " ( select T1.day_domain as day_domain, " +
                            "        sum(T1.no_answer) as no_answer, " + 
                            "        sum(T1.not_answer) as not_answer, "+
                            " sum(T1.busy) as busy, " +
                            "       sum(T1.not_allowed) as not_allowed, " +
                            "       sum(T1.dest_not_obt) as dest_not_obt, " +
                            "       sum(T1.trunk_busy) as trunk_busy, " +
                            "       sum(T1.call_cancelled) as call_cancelled, " +
                            "       sum(T1.total) as total, sum(T1.normal) as normal, sum(T1.pickup) as pickup, sum(T1.conference) as conference, sum(T1.park) as park, sum(T1.transfer) as transfer, sum(T1.accp) as accp from " +
                            "       (select extract('" + sTime + "' from call_datetime) as day_domain, " +
                            " case when call_state_cause <> 0 then " +
                            " count(call_state_cause) end as total, " +
                            "     case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                            "     case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                            "     case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                            "     case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                            "     case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                            "     case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                            "     case when call_state_cause = 214 then count(call_state_cause) end as no_answer, " +
                            "     case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                            " case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                            "     case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                            "     case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                            "     case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                            "     case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                            "     from \"T_Call_Info\"     " + sWhere + " group by day_domain, call_state_cause " +
                            "     ) as T1  " +
                            "      group by T1.day_domain " +
                            " ) as T2 order by T2.day_domain asc; ";

            // Location filtering. Both ids are parsed each time, and a value of 0 or below leaves
            // that side unfiltered; when both sides are unfiltered, the query above stays in use.
            if (rbLocation.Checked)
            {
                if (int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) > 0)
                {
                    // Both sides set: the same query with calling_loc_id and called_loc_id both
                    // required, for example only calls from location 3 to location 8.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  from " +
                            " ( select T1.day_domain as day_domain, " +
                            "        sum(T1.no_answer) as no_answer, " + 
                            "        sum(T1.not_answer) as not_answer, "+
                            " sum(T1.busy) as busy, " +
                            "       sum(T1.not_allowed) as not_allowed, " +
                            "       sum(T1.dest_not_obt) as dest_not_obt, " +
                            "       sum(T1.trunk_busy) as trunk_busy, " +
                            "       sum(T1.call_cancelled) as call_cancelled, " +
                            "       sum(T1.total) as total, sum(T1.normal) as normal, sum(T1.pickup) as pickup, sum(T1.conference) as conference, sum(T1.park) as park, sum(T1.transfer) as transfer, sum(T1.accp) as accp from " +
                            "       (select extract('" + sTime + "' from call_datetime) as day_domain, " +
                            " case when call_state_cause <> 0 then " +
                            " count(call_state_cause) end as total, " +
                            "     case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                            "     case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                            "     case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                            "     case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                            "     case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                            "     case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                            "     case when call_state_cause = 214 then count(call_state_cause) end as no_answer, " +
                            "     case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                            " case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                            "     case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                            "     case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                            "     case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                            "     case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                            "     from \"T_Call_Info\"     " + sWhere + " and calling_loc_id = " + int.Parse(m_sFromLocationId) + " and called_loc_id=" + int.Parse(m_sToLocationId) + " group by day_domain, call_state_cause " +
                            "     ) as T1  " +
                            "      group by T1.day_domain " +
                            " ) as T2 order by T2.day_domain asc; ";
                }
                else if (int.Parse(m_sFromLocationId) <= 0 && int.Parse(m_sToLocationId) > 0)
                {
                    // Only To set: keeps calls whose called_loc_id matches, whatever the calling
                    // location.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  from " +
                            " ( select T1.day_domain as day_domain, " +
                            "        sum(T1.no_answer) as no_answer, " + 
                            "        sum(T1.not_answer) as not_answer, "+
                            " sum(T1.busy) as busy, " +
                            "       sum(T1.not_allowed) as not_allowed, " +
                            "       sum(T1.dest_not_obt) as dest_not_obt, " +
                            "       sum(T1.trunk_busy) as trunk_busy, " +
                            "       sum(T1.call_cancelled) as call_cancelled, " +
                            "       sum(T1.total) as total, sum(T1.normal) as normal, sum(T1.pickup) as pickup, sum(T1.conference) as conference, sum(T1.park) as park, sum(T1.transfer) as transfer, sum(T1.accp) as accp from " +
                            "       (select extract('" + sTime + "' from call_datetime) as day_domain, " +
                            " case when call_state_cause <> 0 then " +
                            " count(call_state_cause) end as total, " +
                            "     case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                            "     case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                            "     case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                            "     case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                            "     case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                            "     case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                            "     case when call_state_cause = 214 then count(call_state_cause) end as no_answer, " +
                            "     case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                            " case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                            "     case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                            "     case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                            "     case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                            "     case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                            "     from \"T_Call_Info\"     " + sWhere + " and called_loc_id = " + int.Parse(m_sToLocationId) + " group by day_domain, call_state_cause " +
                            "     ) as T1  " +
                            "      group by T1.day_domain " +
                            " ) as T2 order by T2.day_domain asc; ";

                }
                else if (int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) <= 0)
                {
                    // Only From set: keeps calls whose calling_loc_id matches, whatever the called
                    // location.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  from " +
                          " ( select T1.day_domain as day_domain, " +
                          "        sum(T1.no_answer) as no_answer, " + 
                          "        sum(T1.not_answer) as not_answer, "+
                          " sum(T1.busy) as busy, " +
                          "       sum(T1.not_allowed) as not_allowed, " +
                          "       sum(T1.dest_not_obt) as dest_not_obt, " +
                          "       sum(T1.trunk_busy) as trunk_busy, " +
                          "       sum(T1.call_cancelled) as call_cancelled, " +
                          "       sum(T1.total) as total, sum(T1.normal) as normal, sum(T1.pickup) as pickup, sum(T1.conference) as conference, sum(T1.park) as park, sum(T1.transfer) as transfer, sum(T1.accp) as accp from " +
                          "       (select extract('" + sTime + "' from call_datetime) as day_domain, " +
                          " case when call_state_cause <> 0 then " +
                          " count(call_state_cause) end as total, " +
                          "     case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                          "     case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                          "     case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                          "     case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                          "     case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                          "     case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                          "     case when call_state_cause = 214 then count(call_state_cause) end as no_answer, " +
                          "     case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                          " case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                          "     case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                          "     case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                          "     case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                          "     case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                          "     from \"T_Call_Info\"     " + sWhere + " and calling_loc_id = " + int.Parse(m_sFromLocationId) + " group by day_domain, call_state_cause " +
                          "     ) as T1  " +
                          "      group by T1.day_domain " +
                          " ) as T2 order by T2.day_domain asc; ";
                }
            }
            else if (rbDevice.Checked)
            {
                
                // Device filtering. Each list becomes a parenthesised OR chain, so ids 3 and 7
                // give " and (calling_terminal_id=3 or calling_terminal_id=7)". An empty list
                // still builds " and ()", but the branches below append a chain only when its list
                // is non-empty.
                StringBuilder sbFromTerminalId = new StringBuilder();
                StringBuilder sbToTerminalId = new StringBuilder();

                sbFromTerminalId.Append(" and ").Append("(");

                for (int i = 0; i < m_oFromTerminalId.Count; i++)
                {
                    if (i > 0)
                    {
                        sbFromTerminalId.Append(" or ");
                    }
                    sbFromTerminalId.Append("calling_terminal_id=").Append(m_oFromTerminalId[i].ToString());
                }
                sbFromTerminalId.Append(")");

                sbToTerminalId.Append(" and ").Append("(");

                for (int i = 0; i < m_oToTerminalId.Count; i++)
                {
                    if (i > 0)
                    {
                        sbToTerminalId.Append(" or ");
                    }
                    sbToTerminalId.Append("called_terminal_id=").Append(m_oToTerminalId[i].ToString());
                }
                sbToTerminalId.Append(")");

                if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count > 0)
                {
                    // Both lists set: both chains are appended, so a call must match one From id
                    // and one To id.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  from " +
                          " ( select T1.day_domain as day_domain, " +
                          "        sum(T1.no_answer) as no_answer, " + 
                          "        sum(T1.not_answer) as not_answer, "+
                          " sum(T1.busy) as busy, " +
                          "       sum(T1.not_allowed) as not_allowed, " +
                          "       sum(T1.dest_not_obt) as dest_not_obt, " +
                          "       sum(T1.trunk_busy) as trunk_busy, " +
                          "       sum(T1.call_cancelled) as call_cancelled, " +
                          "       sum(T1.total) as total, sum(T1.normal) as normal, sum(T1.pickup) as pickup, sum(T1.conference) as conference, sum(T1.park) as park, sum(T1.transfer) as transfer, sum(T1.accp) as accp from " +
                          "       (select extract('" + sTime + "' from call_datetime) as day_domain, " +
                          " case when call_state_cause <> 0 then " +
                          " count(call_state_cause) end as total, " +
                          "     case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                          "     case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                          "     case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                          "     case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                          "     case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                          "     case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                          "     case when call_state_cause = 214 then count(call_state_cause) end as no_answer, " +
                          "     case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                          " case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                          "     case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                          "     case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                          "     case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                          "     case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                          "     from \"T_Call_Info\"     " + sWhere + sbFromTerminalId.ToString() + sbToTerminalId.ToString() + " group by day_domain, call_state_cause " +
                          "     ) as T1  " +
                          "      group by T1.day_domain " +
                          " ) as T2 order by T2.day_domain asc; ";
                }
                else if (m_oFromTerminalId.Count == 0 && m_oToTerminalId.Count > 0)
                {
                    // Only To ids set: just the called_terminal_id chain is appended.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  from " +
                          " ( select T1.day_domain as day_domain, " +
                          "        sum(T1.no_answer) as no_answer, " + 
                          "        sum(T1.not_answer) as not_answer, "+
                          " sum(T1.busy) as busy, " +
                          "       sum(T1.not_allowed) as not_allowed, " +
                          "       sum(T1.dest_not_obt) as dest_not_obt, " +
                          "       sum(T1.trunk_busy) as trunk_busy, " +
                          "       sum(T1.call_cancelled) as call_cancelled, " +
                          "       sum(T1.total) as total, sum(T1.normal) as normal, sum(T1.pickup) as pickup, sum(T1.conference) as conference, sum(T1.park) as park, sum(T1.transfer) as transfer, sum(T1.accp) as accp from " +
                          "       (select extract('" + sTime + "' from call_datetime) as day_domain, " +
                          " case when call_state_cause <> 0 then " +
                          " count(call_state_cause) end as total, " +
                          "     case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                          "     case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                          "     case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                          "     case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                          "     case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                          "     case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                          "     case when call_state_cause = 214 then count(call_state_cause) end as no_answer, " +
                          "     case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                          " case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                          "     case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                          "     case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                          "     case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                          "     case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                          "     from \"T_Call_Info\"     " + sWhere + sbToTerminalId.ToString() + " group by day_domain, call_state_cause " +
                          "     ) as T1  " +
                          "      group by T1.day_domain " +
                          " ) as T2 order by T2.day_domain asc; ";
                }
                else if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count == 0)
                {
                    // Only From ids set: just the calling_terminal_id chain is appended. With both
                    // lists empty, none of these branches runs and the unfiltered query is used.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  from " +
                          " ( select T1.day_domain as day_domain, " +
                          "        sum(T1.no_answer) as no_answer, " + 
                          "        sum(T1.not_answer) as not_answer, "+
                          " sum(T1.busy) as busy, " +
                          "       sum(T1.not_allowed) as not_allowed, " +
                          "       sum(T1.dest_not_obt) as dest_not_obt, " +
                          "       sum(T1.trunk_busy) as trunk_busy, " +
                          "       sum(T1.call_cancelled) as call_cancelled, " +
                          "       sum(T1.total) as total, sum(T1.normal) as normal, sum(T1.pickup) as pickup, sum(T1.conference) as conference, sum(T1.park) as park, sum(T1.transfer) as transfer, sum(T1.accp) as accp from " +
                          "       (select extract('" + sTime + "' from call_datetime) as day_domain, " +
                          " case when call_state_cause <> 0 then " +
                          " count(call_state_cause) end as total, " +
                          "     case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                          "     case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                          "     case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                          "     case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                          "     case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                          "     case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                          "     case when call_state_cause = 214 then count(call_state_cause) end as no_answer, " +
                          "     case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                          " case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                          "     case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                          "     case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                          "     case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                          "     case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                          "     from \"T_Call_Info\"     " + sWhere + sbFromTerminalId.ToString() + " group by day_domain, call_state_cause " +
                          "     ) as T1  " +
                          "      group by T1.day_domain " +
                          " ) as T2 order by T2.day_domain asc; ";
                }
            }

            // Set on the window's thread and reset in finally.
            OnWindowThread(delegate { this.Cursor = Cursors.WaitCursor; });

            // Declared outside the try so the finally block can close it whether ExecuteReader or
            // the reading block failed.
            NpgsqlDataReader oReader = null;
            try
            {
                // Only the query itself runs on the worker. The rows are read inside the Invoke
                // below, so the window thread stays busy until all rows are processed.
                oReader = cdr.comm.Common.DM.ExecuteReader(sQuery);
                OnWindowThread(delegate
                {



                
                // Counts chart points; it ends at the grid's row count, 24 or 31.
                int nRow1 = 0;
                while (oReader.Read())
                {
                    // The bucket value picks the grid row. Daily hour 14 writes row 14, and
                    // monthly day 1 becomes row 0 after the decrement below.
                    int nStatisticsRow = int.Parse(oReader["day_domain"].ToString());
                    if (oInfo.GetId() == Common.VM_MONTHLY && nStatisticsRow > 0)
                    {
                        nStatisticsRow--;
                    }
                    Row row = tStatistics.TableModel.Rows[nStatisticsRow];
                    if (row != null)
                    {
                        // Each aggregate comes back as text. A null sum, meaning no calls of that
                        // kind in the bucket, reads as empty text and is treated as 0 below.
                        string sTotal = oReader["total"].ToString();
                        string sNormal = oReader["normal"].ToString();
                        string sPickup = oReader["pickup"].ToString();
                        string sConference = oReader["conference"].ToString();
                        string sPark = oReader["park"].ToString();
                        string sTransfer = oReader["transfer"].ToString();
                        string sAccp = oReader["accp"].ToString();

                        string sNoAnswer = oReader["no_answer"].ToString();
                        string sNotAnswer = oReader["not_answer"].ToString();
                        string sBusy = oReader["busy"].ToString();
                        string sNotAllowed = oReader["not_allowed"].ToString();
                        string sDestination = oReader["dest_not_obt"].ToString();
                        string sBusyTrunk = oReader["trunk_busy"].ToString();
                        string sCallCanceled = oReader["call_cancelled"].ToString();

                        // nNormal1 takes the bucket's count of non-zero causes and nNormal2 the
                        // normal count. The rest take the pickup, conference, park, transfer and
                        // accp counts.
                        int nNormal1 = 0;
                        int nNormal2 = 0;
                        int nNormalPickup = 0;
                        int nNormalConference = 0;
                        int nNormalPark = 0;
                        int nNormalTransfer = 0;
                        int nNormalAccp = 0;

                      


                        if (sTotal.CompareTo("") != 0)
                        {
                            nNormal1 = int.Parse(sTotal);
                        }

                        if (sNormal.CompareTo("") != 0)
                        {
                            nNormal2 = int.Parse(sNormal);
                        }
                        if (sPickup.CompareTo("") != 0)
                        {
                            nNormalPickup = int.Parse(sPickup);
                        }

                        if (sConference.CompareTo("") != 0)
                        {
                            nNormalConference = int.Parse(sConference);
                        }

                        if (sPark.CompareTo("") != 0)
                        {
                            nNormalPark = int.Parse(sPark);
                        }

                        if (sTransfer.CompareTo("") != 0)
                        {
                            nNormalTransfer = int.Parse(sTransfer);
                        }

                        if (sAccp.CompareTo("") != 0)
                        {
                            nNormalAccp = int.Parse(sAccp);
                        }

                        // Incomplete calls are the total minus the six counts kept out of the
                        // incomplete figure. Example: total 50, normal 30, pickup 4, transfer 2
                        // and the others empty gives 50 - 36 = 14 in column 1.
                        row.Cells[1].Text = (nNormal1 - (nNormal2 + nNormalPickup + nNormalConference + nNormalPark + nNormalTransfer + nNormalAccp)).ToString();

                        int nResult = 0;

                        

                        // No Answer merges the no_answer and not_answer aggregates, so 3 and 2
                        // give 5. With both empty, the cell is set to "0".
                        if (sNoAnswer.CompareTo("") != 0)
                        {
                            nResult = int.Parse(sNoAnswer);
                        }
                        if (sNotAnswer.CompareTo("") != 0)
                        {
                            nResult += int.Parse(sNotAnswer);
                        }
                        row.Cells[2].Text = nResult.ToString();


                        // Columns 3 to 7 take the busy, not_allowed, dest_not_obt, trunk_busy and
                        // call_cancelled sums as returned. An empty value leaves the "0" from
                        // InitTableData.
                        if (sBusy.CompareTo("") != 0)
                        {
                            row.Cells[3].Text = sBusy;
                        }
                        if (sNotAllowed.CompareTo("") != 0)
                        {
                            row.Cells[4].Text = sNotAllowed;
                        }
                        if (sDestination.CompareTo("") != 0)
                        {
                            row.Cells[5].Text = sDestination;
                        }
                        if (sBusyTrunk.CompareTo("") != 0)
                        {
                            row.Cells[6].Text = sBusyTrunk;
                        }
                        if (sCallCanceled.CompareTo("") != 0)
                        {
                            row.Cells[7].Text = sCallCanceled;
                        }
                     
                        // Others is column 1 minus columns 2 to 7: the incomplete calls in none of
                        // the listed categories. Continuing the example, 14 - (5 + 3 + 1 + 0 + 2 +
                        // 1) = 2. Columns 2 to 7 are read back from the cells, which is why every
                        // cell must hold an integer.
                        int nResult1 = int.Parse(row.Cells[1].Text) - (int.Parse(row.Cells[2].Text) + int.Parse(row.Cells[3].Text) + int.Parse(row.Cells[4].Text) + int.Parse(row.Cells[5].Text) + int.Parse(row.Cells[6].Text) + int.Parse(row.Cells[7].Text));
                        row.Cells[8].Text = nResult1.ToString();

                    }

                }

                // A second pass over every row, including rows the query did not touch, so the
                // chart gets one point per time slot and empty slots show as zero bars.
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    Row row = tStatistics.TableModel.Rows[i];
                    // Series n takes column n + 2, from series 0, No Answer in column 2, up to
                    // series 6, Others in column 8. Column 1 is not charted.
                    chart.Data.Y[0, nRow1] = int.Parse(row.Cells[2].Text);
                    chart.Data.Y[1, nRow1] = int.Parse(row.Cells[3].Text);
                    chart.Data.Y[2, nRow1] = int.Parse(row.Cells[4].Text);
                    chart.Data.Y[3, nRow1] = int.Parse(row.Cells[5].Text);
                    chart.Data.Y[4, nRow1] = int.Parse(row.Cells[6].Text);
                    chart.Data.Y[5, nRow1] = int.Parse(row.Cells[7].Text);
                    chart.Data.Y[6, nRow1] = int.Parse(row.Cells[8].Text);
                    // The x label is the row's time text, such as 13:00 in daily mode or 17 in
                    // monthly mode.
                    chart.AxisX.Labels[nRow1] = row.Cells[0].Text;


                    // Sums for the totals row are collected in the same pass. Column 1 is included
                    // here even though it is not charted.
                    dTotal1 += int.Parse(row.Cells[1].Text);
                    dNoAnswer1 += int.Parse(row.Cells[2].Text);
                    dBusy1 += int.Parse(row.Cells[3].Text);
                    dNotAllowed1 += int.Parse(row.Cells[4].Text);
                    dDestination1 += int.Parse(row.Cells[5].Text);
                    dBusyTrunk1 += int.Parse(row.Cells[6].Text);
                    dCallCanceled1 += int.Parse(row.Cells[7].Text);
                    dOthers1 += int.Parse(row.Cells[8].Text);

                    nRow1++;
                }

                // tTotal has the single row built in the designer, so row 0 is written directly.
                // Its cells line up with the grid's columns through the shared column model.
                tTotal.TableModel.Rows[0].Cells[1].Text = dTotal1.ToString();
                tTotal.TableModel.Rows[0].Cells[2].Text = dNoAnswer1.ToString();
                tTotal.TableModel.Rows[0].Cells[3].Text = dBusy1.ToString();
                tTotal.TableModel.Rows[0].Cells[4].Text = dNotAllowed1.ToString();
                tTotal.TableModel.Rows[0].Cells[5].Text = dDestination1.ToString();
                tTotal.TableModel.Rows[0].Cells[6].Text = dBusyTrunk1.ToString();
                tTotal.TableModel.Rows[0].Cells[7].Text = dCallCanceled1.ToString();
                tTotal.TableModel.Rows[0].Cells[8].Text = dOthers1.ToString();

               

                // The title uses the current From and To texts, for example <ALL> to a chosen
                // device name.
                chart.Titles[0].Text = "InCompletion Call Statistics  " + tbFrom.Text + " to " + tbTo.Text;

                // Set after the data has been written, so the chart shows exactly 24 or 31 points.
                chart.Data.Points = nRow1;

                // Labels the time column, the x axis and the date caption for the mode. Daily mode
                // shows the picker text in its yyyy-MM-dd format; monthly mode shows only the year
                // and month.
                if (oInfo.GetId() == Common.VM_DAILY)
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

             
  
                
                // Saves the names behind this load for generationReport, so the report shows what
                // was loaded even if the From or To box is changed afterwards without reloading.
                m_sFromName = tbFrom.Text;
                m_sToName = tbTo.Text;
                });

            }
            catch (Exception e)
            {
                // Any failure in the query or the reading block is logged and shown on the window
                // thread; rows already written keep their values.
                Debug.println(e.ToString());
                OnWindowThread(delegate { MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); });
            }
            finally
            {
                if (oReader != null)
                {
                    oReader.Close();
                }

                // Raised from the worker, so Form_OnUpdateEnded posts the scroll reset rather than
                // running it here.
                m_oUpdateEnded.Invoke();
                OnWindowThread(delegate { this.Cursor = Cursors.Default; });
                if (m_oProgress != null)
                {
                    // The dialog belongs to the window thread, so Close is posted to it, and once
                    // it runs, ShowDialog in LoadStatistics returns. The flag is cleared in the
                    // same step, so a late check in LoadStatistics skips showing the dialog.
                    m_oProgress.BeginInvoke(new MethodInvoker(m_oProgress.Close));
                    m_bSearching = false;
                }
            }
#endregion
        }

        /// <summary>
        /// SQLite counterpart of loadPostgres, with the same threading, finally block and grid
        /// layout. Its query buckets with strftime, uses a different set of cause columns and
        /// applies only device filters.
        /// </summary>
        private void loadSQLite()
        {
            #region SQLite
            ListObject oInfo = null;
            OnWindowThread(delegate { oInfo = (ListObject)cbMode.SelectedItem; });
            double dTotal1 = 0;
            double dNoAnswer1 = 0;
            double dBusy1 = 0;
            double dNotAllowed1 = 0;
            double dDestination1 = 0;
            double dBusyTrunk1 = 0;
            double dCallCanceled1 = 0;
            double dOthers1 = 0;

            string sTime = "";
            string sWhere = "";
            string sQuery = "";

            if (oInfo.GetId() == Common.VM_DAILY)
            {
                // strftime('%H') returns a two-digit hour such as "07", which int.Parse turns into
                // row index 7.
                sTime = "%H";
                sWhere = " where call_year=" + oDateTime.Year + " and call_month=" + oDateTime.Month + " and call_day=" + oDateTime.Day;
            }
            else
            {                
                // strftime('%d') returns "01" to "31", and after the decrement "01" becomes row 0.
                sTime = "%d";
               
                // No node_ip condition is added to this query.
                sWhere = " where call_year=" + oDateTime.Year + " and call_month=" + oDateTime.Month;
            }
            // Same three-level shape as the Postgres query. Here total counts every cause, and
            // normal counts causes 0 and 16 together. Each of the six category columns comes from
            // a single cause value, and a category absent from a bucket sums to null.
            sQuery = "select T2.day_domain,  T2.no_answer, T2.busy, T2.unallocated, T2.call_rejected, T2.temporary_failure, T2.network_out_of_order, T2.total, T2.normal from " +
                            " ( select T1.day_domain as day_domain, " +
                            "        sum(T1.no_answer) as no_answer, " + 
                            "        sum(T1.busy) as busy, "+
                            " sum(T1.unallocated) as unallocated, " +
                            "       sum(T1.call_rejected) as call_rejected, " +
                            "       sum(T1.temporary_failure) as temporary_failure, " +
                            "       sum(T1.network_out_of_order) as network_out_of_order, " +
                            "       sum(T1.total) as total, sum(T1.normal) as normal " +
                            "       from " +
                            "       (select strftime('" + sTime + "', call_datetime) as day_domain, " +
                            "  count(call_state_cause) as total, " +
                            "     case when call_state_cause = 0 or call_state_cause = 16 then count(call_state_cause) end as normal, " +
                            "     case when call_state_cause = 19 then count(call_state_cause) end as no_answer, " +
                            " case when call_state_cause = 17 then count(call_state_cause) end as busy, " +
                            "     case when call_state_cause = 1 then count(call_state_cause) end as unallocated, " +
                            "     case when call_state_cause = 21 then count(call_state_cause) end as call_rejected, " +
                            "     case when call_state_cause = 41 then count(call_state_cause) end as temporary_failure, " +
                            "     case when call_state_cause = 38 then count(call_state_cause) end as network_out_of_order " +
                            "     from T_Call_Info  " + sWhere + " group by day_domain, call_state_cause " +
                            "     ) as T1  " +
                            "      group by T1.day_domain " +
                            " ) as T2 order by T2.day_domain asc; ";
            
            // Only the device category applies here, since the constructor disables the location
            // radio for SQLite; location ids are not read.
            if (rbDevice.Checked)
            {

                // Built the same way as in loadPostgres: each id list becomes one parenthesised OR
                // chain, appended only when the list is non-empty.
                StringBuilder sbFromTerminalId = new StringBuilder();
                StringBuilder sbToTerminalId = new StringBuilder();

                sbFromTerminalId.Append(" and ").Append("(");

                for (int i = 0; i < m_oFromTerminalId.Count; i++)
                {
                    if (i > 0)
                    {
                        sbFromTerminalId.Append(" or ");
                    }
                    sbFromTerminalId.Append("calling_terminal_id=").Append(m_oFromTerminalId[i].ToString());
                }
                sbFromTerminalId.Append(")");

                sbToTerminalId.Append(" and ").Append("(");

                for (int i = 0; i < m_oToTerminalId.Count; i++)
                {
                    if (i > 0)
                    {
                        sbToTerminalId.Append(" or ");
                    }
                    sbToTerminalId.Append("called_terminal_id=").Append(m_oToTerminalId[i].ToString());
                }
                sbToTerminalId.Append(")");

                if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count > 0)
                {
                    // Both lists set: a call must match one From id and one To id.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.busy, T2.unallocated, T2.call_rejected, T2.temporary_failure, T2.network_out_of_order, T2.total, T2.normal from " +
                          " ( select T1.day_domain as day_domain, " +
                          "        sum(T1.no_answer) as no_answer, " + 
                          "        sum(T1.busy) as busy, "+
                          " sum(T1.unallocated) as unallocated, " +
                          "       sum(T1.call_rejected) as call_rejected, " +
                          "       sum(T1.temporary_failure) as temporary_failure, " +
                          "       sum(T1.network_out_of_order) as network_out_of_order, " +
                          "       sum(T1.total) as total, sum(T1.normal) as normal " +
                          "       from " +
                          "       (select strftime('" + sTime + "', call_datetime) as day_domain, " +
                          "  count(call_state_cause) as total, " +
                          "     case when call_state_cause = 0 or call_state_cause = 16 then count(call_state_cause) end as normal, " +
                          "     case when call_state_cause = 19 then count(call_state_cause) end as no_answer, " +
                          " case when call_state_cause = 17 then count(call_state_cause) end as busy, " +
                          "     case when call_state_cause = 1 then count(call_state_cause) end as unallocated, " +
                          "     case when call_state_cause = 21 then count(call_state_cause) end as call_rejected, " +
                          "     case when call_state_cause = 41 then count(call_state_cause) end as temporary_failure, " +
                          "     case when call_state_cause = 38 then count(call_state_cause) end as network_out_of_order " +
                          "     from T_Call_Info  " + sWhere + sbFromTerminalId.ToString() + sbToTerminalId.ToString() + " group by day_domain, call_state_cause " +
                          "     ) as T1  " +
                          "      group by T1.day_domain " +
                          " ) as T2 order by T2.day_domain asc; ";
                }
                else if (m_oFromTerminalId.Count == 0 && m_oToTerminalId.Count > 0)
                {
                    // Only To ids set: just the called_terminal_id chain is appended.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.busy, T2.unallocated, T2.call_rejected, T2.temporary_failure, T2.network_out_of_order, T2.total, T2.normal from " +
                          " ( select T1.day_domain as day_domain, " +
                          "        sum(T1.no_answer) as no_answer, " + 
                          "        sum(T1.busy) as busy, "+
                          " sum(T1.unallocated) as unallocated, " +
                          "       sum(T1.call_rejected) as call_rejected, " +
                          "       sum(T1.temporary_failure) as temporary_failure, " +
                          "       sum(T1.network_out_of_order) as network_out_of_order, " +
                          "       sum(T1.total) as total, sum(T1.normal) as normal " +
                          "       from " +
                          "       (select strftime('" + sTime + "', call_datetime) as day_domain, " +
                          "  count(call_state_cause) as total, " +
                          "     case when call_state_cause = 0 or call_state_cause = 16 then count(call_state_cause) end as normal, " +
                          "     case when call_state_cause = 19 then count(call_state_cause) end as no_answer, " +
                          " case when call_state_cause = 17 then count(call_state_cause) end as busy, " +
                          "     case when call_state_cause = 1 then count(call_state_cause) end as unallocated, " +
                          "     case when call_state_cause = 21 then count(call_state_cause) end as call_rejected, " +
                          "     case when call_state_cause = 41 then count(call_state_cause) end as temporary_failure, " +
                          "     case when call_state_cause = 38 then count(call_state_cause) end as network_out_of_order " +
                          "     from T_Call_Info  " + sWhere + sbToTerminalId.ToString() + " group by day_domain, call_state_cause " +
                          "     ) as T1  " +
                          "      group by T1.day_domain " +
                          " ) as T2 order by T2.day_domain asc; ";
                }
                else if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count == 0)
                {
                    // Only From ids set: just the calling_terminal_id chain is appended. With both
                    // lists empty, the unfiltered query stays in use.
                    sQuery = "select T2.day_domain,  T2.no_answer, T2.busy, T2.unallocated, T2.call_rejected, T2.temporary_failure, T2.network_out_of_order, T2.total, T2.normal from " +
                          " ( select T1.day_domain as day_domain, " +
                          "        sum(T1.no_answer) as no_answer, " + 
                          "        sum(T1.busy) as busy, "+
                          " sum(T1.unallocated) as unallocated, " +
                          "       sum(T1.call_rejected) as call_rejected, " +
                          "       sum(T1.temporary_failure) as temporary_failure, " +
                          "       sum(T1.network_out_of_order) as network_out_of_order, " +
                          "       sum(T1.total) as total, sum(T1.normal) as normal " +
                          "       from " +
                          "       (select strftime('" + sTime + "', call_datetime) as day_domain, " +
                          "  count(call_state_cause) as total, " +
                          "     case when call_state_cause = 0 or call_state_cause = 16 then count(call_state_cause) end as normal, " +
                          "     case when call_state_cause = 19 then count(call_state_cause) end as no_answer, " +
                          " case when call_state_cause = 17 then count(call_state_cause) end as busy, " +
                          "     case when call_state_cause = 1 then count(call_state_cause) end as unallocated, " +
                          "     case when call_state_cause = 21 then count(call_state_cause) end as call_rejected, " +
                          "     case when call_state_cause = 41 then count(call_state_cause) end as temporary_failure, " +
                          "     case when call_state_cause = 38 then count(call_state_cause) end as network_out_of_order " +
                          "     from T_Call_Info  " + sWhere + sbFromTerminalId.ToString() + " group by day_domain, call_state_cause " +
                          "     ) as T1  " +
                          "      group by T1.day_domain " +
                          " ) as T2 order by T2.day_domain asc; ";
                }
            }
            
            OnWindowThread(delegate { this.Cursor = Cursors.WaitCursor; });

            System.Data.SQLite.SQLiteDataReader oReader = null;
            try
            {
                // The query runs on the worker through Common.CDR, and the rows are read in the
                // Invoke below, as in loadPostgres.
                oReader = cdr.comm.Common.CDR.ExecuteReader(sQuery);
                OnWindowThread(delegate
                {
                while (oReader.Read())
                {
                    // Column 0 is day_domain, read by position here and by name in loadPostgres.
                    int nStatisticsRow = int.Parse(oReader[0].ToString());
                    if (oInfo.GetId() == Common.VM_MONTHLY && nStatisticsRow > 0)
                    {
                        nStatisticsRow--;
                    }
                    Row row = tStatistics.TableModel.Rows[nStatisticsRow];
                    if (row != null)
                    {
                        string sTotal = oReader["total"].ToString();
                        string sNormal = oReader["normal"].ToString();
                        string sNoAnswer = oReader["no_answer"].ToString();
                        string sBusy = oReader["busy"].ToString();
                        string sUnallocated = oReader["unallocated"].ToString();
                        string sCanRejected = oReader["call_rejected"].ToString();
                        string sTemporary = oReader["temporary_failure"].ToString();
                        string sOutOfOrder = oReader["network_out_of_order"].ToString();

                     
                        int nNormal1 = 0;
                        int nNormal2 = 0;
                       
                        if (sTotal.CompareTo("") != 0)
                        {
                            nNormal1 = int.Parse(sTotal);
                        }

                        if (sNormal.CompareTo("") != 0)
                        {
                            nNormal2 = int.Parse(sNormal);
                        }

                        // Incomplete calls are the total minus normal. Example: 40 calls, 31 of
                        // them with cause 0 or 16, gives 9.
                        row.Cells[1].Text = (nNormal1 - nNormal2).ToString();


                        // Columns 2 to 7 take no_answer, busy, unallocated, call_rejected,
                        // temporary_failure and network_out_of_order, matching the headers renamed
                        // in the constructor. Empty values leave "0".
                        if (sNoAnswer.CompareTo("") != 0)
                        {
                            row.Cells[2].Text = sNoAnswer;
                        }
                        if (sBusy.CompareTo("") != 0)
                        {
                            row.Cells[3].Text = sBusy;
                        }
                        if (sUnallocated.CompareTo("") != 0)
                        {
                            row.Cells[4].Text = sUnallocated;                        
                        }
                        if (sCanRejected.CompareTo("") != 0)
                        {
                            row.Cells[5].Text = sCanRejected;
                        }
                        if (sTemporary.CompareTo("") != 0)
                        {
                            row.Cells[6].Text = sTemporary;
                        }
                        if (sOutOfOrder.CompareTo("") != 0)
                        {
                            row.Cells[7].Text = sOutOfOrder;
                        }

                        // Others is worked out as in loadPostgres, for example 9 - (2 + 3 + 1 + 0
                        // + 1 + 0) = 2.
                        int nResult = int.Parse(row.Cells[1].Text) - (int.Parse(row.Cells[2].Text) + int.Parse(row.Cells[3].Text) + int.Parse(row.Cells[4].Text) + int.Parse(row.Cells[5].Text) + int.Parse(row.Cells[6].Text) + int.Parse(row.Cells[7].Text));
                        row.Cells[8].Text = nResult.ToString();

                    }

                }

                // From here on, the chart, totals, title and labels are filled the same way as in
                // loadPostgres, so a layout change in one loader has to be repeated in the other.
                int nRow1 = 0;
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    Row row = tStatistics.TableModel.Rows[i];
                    chart.Data.Y[0, nRow1] = int.Parse(row.Cells[2].Text);
                    chart.Data.Y[1, nRow1] = int.Parse(row.Cells[3].Text);
                    chart.Data.Y[2, nRow1] = int.Parse(row.Cells[4].Text);
                    chart.Data.Y[3, nRow1] = int.Parse(row.Cells[5].Text);
                    chart.Data.Y[4, nRow1] = int.Parse(row.Cells[6].Text);
                    chart.Data.Y[5, nRow1] = int.Parse(row.Cells[7].Text);
                    chart.Data.Y[6, nRow1] = int.Parse(row.Cells[8].Text);
                    chart.AxisX.Labels[nRow1] = row.Cells[0].Text;


                    dTotal1 += int.Parse(row.Cells[1].Text);
                    dNoAnswer1 += int.Parse(row.Cells[2].Text);
                    dBusy1 += int.Parse(row.Cells[3].Text);
                    // These accumulators keep the Postgres category names but hold the SQLite
                    // categories from columns 4 to 7.
                    dNotAllowed1 += int.Parse(row.Cells[4].Text);
                    dDestination1 += int.Parse(row.Cells[5].Text);
                    dBusyTrunk1 += int.Parse(row.Cells[6].Text);
                    dCallCanceled1 += int.Parse(row.Cells[7].Text);
                    dOthers1 += int.Parse(row.Cells[8].Text);

                    nRow1++;
                }

                tTotal.TableModel.Rows[0].Cells[1].Text = dTotal1.ToString();
                tTotal.TableModel.Rows[0].Cells[2].Text = dNoAnswer1.ToString();
                tTotal.TableModel.Rows[0].Cells[3].Text = dBusy1.ToString();
                tTotal.TableModel.Rows[0].Cells[4].Text = dNotAllowed1.ToString();
                tTotal.TableModel.Rows[0].Cells[5].Text = dDestination1.ToString();
                tTotal.TableModel.Rows[0].Cells[6].Text = dBusyTrunk1.ToString();
                tTotal.TableModel.Rows[0].Cells[7].Text = dCallCanceled1.ToString();
                tTotal.TableModel.Rows[0].Cells[8].Text = dOthers1.ToString();



                chart.Titles[0].Text = "InCompletion Call Statistics  " + tbFrom.Text + " to " + tbTo.Text;

                chart.Data.Points = nRow1;

                if (oInfo.GetId() == Common.VM_DAILY)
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



                m_sFromName = tbFrom.Text;
                m_sToName = tbTo.Text;
                });
             



            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
                OnWindowThread(delegate { MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); });
            }
            finally
            {
                if (oReader != null)
                {
                    oReader.Close();
                }
            
                // Same finally sequence as loadPostgres: scrolling is turned back on, the cursor
                // restored and the progress dialog closed.
                m_oUpdateEnded.Invoke();
                OnWindowThread(delegate { this.Cursor = Cursors.Default; });
                if (m_oProgress != null)
                {
                    m_oProgress.BeginInvoke(new MethodInvoker(m_oProgress.Close));
                    m_bSearching = false;
                }
            }
#endregion
        }

        /// <summary>
        /// Loads the date in the picker using the current mode and filters.
        /// </summary>
        private void btnStatistics_Click(object sender, EventArgs e)
        {
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Writes the HTML report from the current grid and opens it in a non-modal viewer owned by
        /// this window. Errors while building the viewer are only logged.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                cdr.ui.statistics.call.report.StatisticsReportViewer oForm = new cdr.ui.statistics.call.report.StatisticsReportViewer(generationReport());
                oForm.Show(this);
            }
            catch (Exception exp)
            {
                Debug.println(exp.ToString());
            }
        }

        /// <summary>
        /// Steps the picker back one day in daily mode or one month in monthly mode, then reloads.
        /// AddMonths keeps the day unless the target month is shorter, so day 31 moved back into a
        /// 30-day month becomes day 30.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            ListObject oInfo = (ListObject)cbMode.SelectedItem;
            if (oInfo.GetId() == Common.VM_DAILY)
            {
                // Subtracting a one-day span gives the same result as AddDays(-1).
                dtpDate.Value = dtpDate.Value.Subtract(TimeSpan.FromDays(1));
            }
            else
            {
                dtpDate.Value = dtpDate.Value.AddMonths(-1);
            }
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Forward counterpart of btnPrev_Click, with the same month-end clamping.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            ListObject oInfo = (ListObject)cbMode.SelectedItem;
            if (oInfo.GetId() == Common.VM_DAILY)
            {
                dtpDate.Value = dtpDate.Value.AddDays(1);
            }
            else
            {
                dtpDate.Value = dtpDate.Value.AddMonths(1);
            }
            LoadStatistics(dtpDate.Value);
        }

        

        /// <summary>
        /// Builds the HTML report and returns the path of the file it writes. It first exports the
        /// chart as a bitmap at a fixed width. It then writes a page with the date, the From and To
        /// names, the chart image, every grid row and the totals row. The page reflects the last
        /// completed load, since it reads the grid, tTotal, lbDateTime and the names the loaders
        /// saved.
        /// </summary>
        private string generationReport()
        {
            #region Html report generation

            // The window is restored and narrowed to 655 pixels so the docked chart, and so the
            // exported bitmap, fits the 645-pixel report table. The window state and width are put
            // back right after the export.
            FormWindowState fws = WindowState;
            WindowState = FormWindowState.Normal;
            int nWidth = this.Width;
            this.Width = 655;

            // The report folder is created on first use so the export has somewhere to write.
            if (!Directory.Exists(cdr.comm.Common.REPORT_FOLDER))
            {
                Directory.CreateDirectory(cdr.comm.Common.REPORT_FOLDER);
            }
            // Overwrites any earlier chart.bmp each time.
            chart.Export(ChartFX.WinForms.FileFormat.Bitmap, Path.Combine(cdr.comm.Common.REPORT_FOLDER, "chart.bmp"));

            WindowState = fws;
            this.Width = nWidth;

            StreamWriter sw = null;
            try
            {
                // Opened with append set to false, so each report replaces the previous file.
                sw = new StreamWriter(cdr.comm.Common.REPORT_HTML_FILENAME, false);
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");
                sw.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> ");
                sw.WriteLine("<title>InCompletion Call Statistics Report</title>");
                sw.WriteLine("</head>");

                sw.WriteLine("<body>");

                sw.WriteLine("<table border=\"0\" width=\"645\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td width=\"66%\" colspan=\"2\"><font face=\"Arial\" size=\"4\"><b>InCompletion Call Statistics Report </b></font></td>");
                sw.WriteLine("		<td width=\"33%\">");
               sw.WriteLine("		<img border=\"0\" src=\"" + cdr.comm.Common.AbsolutePath(cdr.comm.Common.REPORT_LOGO_FILENAME) + "\" align=\"right\"></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"27\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">DateTime</font></b></td>");
                // The caption shows the day or year-month set by the last load.
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + lbDateTime.Text + "</font></td>");               
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">From</font></b></td>");
                // The From and To names come from the last load and pass through Common.RemoveTag
                // before being written.
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + cdr.comm.Common.RemoveTag(m_sFromName) + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");


                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">To</font></b></td>");
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + cdr.comm.Common.RemoveTag(m_sToName) + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"18\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\">");
                // A bare file name, so the browser resolves it against the folder that holds the
                // HTML file.
                sw.WriteLine("		<img border=\"0\" src=\"chart.bmp\" ></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"19\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"43\" colspan=\"3\">");
                sw.WriteLine("      <table border=\"1\" width=\"100%\" bordercolorlight=\"#808080\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse: collapse\">");
                sw.WriteLine("			<tr>");
                sw.WriteLine("				<td width=\"56\" bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
                // Header texts are taken from the grid columns, so with SQLite the renamed headers
                // appear in the report.
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcTime.Text + "</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font color=\"#FFFFFF\" face=\"Arial\" style=\"font-size: 9pt\">" + tcInCompletionCall.Text);
                sw.WriteLine("				</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcNoAnswer.Text);
                sw.WriteLine("				</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcBusy.Text + "</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcNotAllowed.Text);
                sw.WriteLine("				</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcDestination.Text);
                sw.WriteLine("				</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcBusyTrunk.Text);
                sw.WriteLine("				</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcCallCanceled.Text + "</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcOthers.Text + "</font></td>");
                sw.WriteLine("			</tr>");

                // Writes one HTML row per grid row, 24 or 31, copying all nine cell texts.
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    Row row = tStatistics.TableModel.Rows[i];

                    sw.WriteLine("			<tr>");
                    sw.WriteLine("				<td width=\"56\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[0].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[1].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[2].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[3].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[4].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[5].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[6].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[7].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[8].Text + "</font></td>");
                    sw.WriteLine("			</tr>");
                }

                sw.WriteLine("			<tr>");
                sw.WriteLine("				<td width=\"56\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">Total</font></td>");
                // The totals line reads the single tTotal row in the same column order.
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[1].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[2].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[3].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[4].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[5].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[6].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[7].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[8].Text + "</font></td>");
                sw.WriteLine("			</tr>");
                sw.WriteLine("		</table>");
                sw.WriteLine("		</td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\" height=\"31\"></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\" height=\"28\">");
               // The print time uses DateTime.Now in the current culture's default format.
               sw.WriteLine("      <p align=\"right\"><font face=\"Arial\" size=\"2\">Print Time : " + DateTime.Now.ToString() + "</font></td>");
                sw.WriteLine("	</tr>");

                sw.WriteLine("</table>");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
            }
            catch (Exception e)
            {
                // A write failure is logged and shown, and it is not rethrown.
                Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing the writer flushes the page to disk; the Dispose after Close repeats the
                // same release.
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
            }

            // Returned whether or not the writing succeeded.
            return cdr.comm.Common.REPORT_HTML_FILENAME;
            #endregion
        }    

        /// <summary>
        /// Handler for both category radios, so it can run twice on one switch; each run acts on
        /// the current rbLocation state. Switching category resets both sides to &lt;ALL&gt; and
        /// clears the filter fields the loaders read, so ids from the other category are not
        /// carried over.
        /// </summary>
        private void rbLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLocation.Checked)
            {
                gbTarget.Text = "Location";
                m_sFromLocationId = "0";
                m_sToLocationId = "0";
                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
            else
            {
                gbTarget.Text = "Device";
                // Clear empties the list objects themselves. When a list came from the device
                // constructor, the caller's ArrayList is emptied as well.
                m_oFromTerminalId.Clear();
                m_oToTerminalId.Clear();
                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
        }

        /// <summary>
        /// Runs the first load when the window is first shown, for the current date, in Daily mode
        /// and with the filters set by the constructor.
        /// </summary>
        private void InCompletionCallStatisticsFrm_Shown(object sender, EventArgs e)
        {
            LoadStatistics(DateTime.Now);
        }
    }
}
