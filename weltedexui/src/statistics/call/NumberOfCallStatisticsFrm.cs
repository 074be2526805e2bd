/*
 * Shows call counts for one server, split into completed and incomplete calls, either per hour of
 * a day or per day of a month, in a table, a stacked bar chart and an HTML report. The pick
 * dialogs and the LoadStatistics overloads fill shared filter fields: location ids, or lists of
 * From and To terminal ids. LoadStatistics starts a background thread whose Execute passes
 * straight back to the UI thread, builds one SQL query from those fields and fills the zeroed
 * table, and then fills the chart and totals from that table. A modal progress dialog covers the
 * run and is closed by a posted closeProgress call. The report reads the table, totals and
 * captured names exactly as the last run left them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using XPTable.Models;
using XPTable.Events;
using ChartFX.WinForms.Adornments;
using ChartFX.WinForms;

using weltedex.comm;
using weltedex.share;
using cdr.ui.statistics.call.report;
using cdr.ui.statistics.call.prop;

namespace weltedex.ui.statistics.call
{
    public class NumberOfCallStatisticsFrm : Form
    {
        /// <summary>
        /// Raised with no arguments in the finally block of Execute, so it fires after both
        /// successful and failed queries. Only the constructor subscribes to it, with
        /// Form_OnUpdateEnded.
        /// </summary>
        private event OnUpdateEnded m_oUpdateEnded;

        /// <summary>
        /// The main window, used only to reconnect the database through InitDB when the data
        /// manager is missing.
        /// </summary>
        MainFrm m_oParent = null;
        /// <summary>
        /// The server this window reports on. Its text supplies the title suffix, its DS supplies
        /// the node_ip filter, and its Forms list is told when this window closes.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// "0", or any value that parses to zero or less, means no calling location filter. The
        /// value must always parse as an int, because Execute calls int.Parse on it.
        /// </summary>
        private string m_sFromLocationId = "0";
        /// <summary>
        /// The called-side counterpart of m_sFromLocationId, with the same "0" meaning all
        /// locations and the same parse rule.
        /// </summary>
        private string m_sToLocationId = "0";
        /// <summary>
        /// Terminal ids for the calling side, used in device mode. Each element goes into the SQL
        /// through ToString. An empty list means no calling terminal filter.
        /// </summary>
        private ArrayList m_oFromTerminalId = new ArrayList();
        private ArrayList m_oToTerminalId = new ArrayList();
        /// <summary>
        /// The From text as of the last successful query. generationReport prints it, so the report
        /// does not follow later edits to tbFrom.
        /// </summary>
        private string m_sFromName = "<ALL>";
        private string m_sToName = "<ALL>";

        /// <summary>
        /// The date handed from LoadStatistics to Execute. Only its year and month, plus the day in
        /// daily mode, reach the query.
        /// </summary>
        private DateTime oDateTime = DateTime.Now;

        /// <summary>
        /// The modal dialog shown while a query runs. It is null outside a run, and closeProgress
        /// closes it and sets it back to null.
        /// </summary>
        private LoadingProgressDlg m_oProgress = null;
        /// <summary>
        /// Set to true before the worker starts, and set back to false only by closeProgress when a
        /// dialog existed.
        /// </summary>
        private bool m_bSearching = false;

        /// <summary>
        /// Builds the controls, fills the mode list and sets the picker to now. InitializeComponent
        /// must run before initCombo and before the header renderer is assigned, because both touch
        /// controls it creates.
        /// </summary>
        public NumberOfCallStatisticsFrm(MainFrm oParent, MenuNode oServerNode)
        {
            m_oParent = oParent;
            m_oServerNode = oServerNode;

            InitializeComponent();

            initCombo();

            dtpDate.Value = DateTime.Now;
            lbDateTime.Text = "";

            // The renderer's font is set after it is assigned to tStatistics. Both refer to the
            // same renderer object, so the font still applies.
            XPTable.Renderers.GradientHeaderRenderer rendeder = new XPTable.Renderers.GradientHeaderRenderer();
            tStatistics.HeaderRenderer = rendeder;
            rendeder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);

            // Both delegates must be wired before any query runs. Execute invokes m_oUpdateEnded
            // without a null check, and Form_OnUpdateEnded posts m_oInvokeUpdateEnded.
            m_oUpdateEnded += new OnUpdateEnded(Form_OnUpdateEnded);
            m_oInvokeUpdateEnded += new OnUpdateEnded(Form_OnInvokeUpdateEnded);

            // The server node's text must contain '('. Only the part before the last '(' is
            // appended to the title.
            this.Text += " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
        }

        /// <summary>
        /// The delegate posted by Form_OnUpdateEnded through BeginInvoke. It is held in a field so
        /// the same instance is reused for every post.
        /// </summary>
        private OnUpdateEnded m_oInvokeUpdateEnded;
        /// <summary>
        /// This runs at the end of Execute. From another thread the scroll reset is posted to the
        /// UI thread through BeginInvoke, otherwise it runs directly.
        /// </summary>
        private void Form_OnUpdateEnded()
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(m_oInvokeUpdateEnded);
            }
            else
            {
                Form_OnInvokeUpdateEnded();
            }
        }

        /// <summary>
        /// Turns scrolling back on, after Execute switched it off for the row rebuild.
        /// </summary>
        private void Form_OnInvokeUpdateEnded()
        {
            tStatistics.Scrollable = true;
        }

        /// <summary>
        /// This tells the owning server node's form list that this window is gone.
        /// </summary>
        private void NumberOfCallStatisticsFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The node can be null only if the constructor received null. Even then, the
            // constructor already reads its Text and would fail first.
            if (m_oServerNode != null)
                ((DsForm)m_oServerNode.Forms).RemoveNumberOfCallStatisticsFrm();
        }

        /// <summary>
        /// Execute and the Prev and Next buttons cast SelectedItem to ListObject and read GetId.
        /// The list must hold only ListObject entries and must keep an item selected.
        /// </summary>
        private void initCombo()
        {
            cbMode.Items.Clear();

            // The ids double as mode codes: 0 selects daily (per-hour) and 1 selects monthly
            // (per-day) throughout the form.
            cbMode.Items.Add(new ListObject(0, "Daily"));
            cbMode.Items.Add(new ListObject(1, "Monthly"));

            // Selecting index 0 makes daily mode the default before any query runs.
            cbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the picker that matches the current category. With neither radio button checked,
        /// nothing happens.
        /// </summary>
        private void tbFrom_Click(object sender, EventArgs e)
        {
            if (rbLocation.Checked)
            {
                // The dialog writes the chosen name and id into tbFrom. The id is taken only when
                // the Tag is set, otherwise the previous id is kept.
                LocationSelectFrm frm = new LocationSelectFrm(ref tbFrom, m_oServerNode);
                frm.ShowDialog(this);

                if (tbFrom.Tag != null)
                    m_sFromLocationId = tbFrom.Tag.ToString();
            }
            else if (rbDevice.Checked)
            {
                // The dialog updates tbFrom and the From terminal list directly.
                DeviceSelectFrm frm = new DeviceSelectFrm(ref tbFrom, ref m_oFromTerminalId, m_oServerNode);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// The To-side twin of tbFrom_Click. Its dialogs fill tbTo, m_sToLocationId and
        /// m_oToTerminalId.
        /// </summary>
        private void tpTo_Click(object sender, EventArgs e)
        {
            if (rbLocation.Checked)
            {
                // The dialog writes the chosen name and id into tbTo. The id is taken only when
                // the Tag is set.
                LocationSelectFrm frm = new LocationSelectFrm(ref tbTo, m_oServerNode);
                frm.ShowDialog(this);

                if (tbTo.Tag != null)
                    m_sToLocationId = tbTo.Tag.ToString();
            }
            else if (rbDevice.Checked)
            {
                // As on the From side, the dialog updates tbTo and the To terminal list directly,
                // so no Tag handling is needed here.
                DeviceSelectFrm frm = new DeviceSelectFrm(ref tbTo, ref m_oToTerminalId, m_oServerNode);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// This rebuilds the table with zeroed rows: 24 hourly rows for mode 0, or 31 daily rows
        /// otherwise. Execute later indexes these rows by time slot.
        /// </summary>
        private void InitTableData(int nType)
        {
            // Clearing first stops rows from an earlier mode from staying behind. Switching from
            // 31 to 24 rows would otherwise leave 7 stale day rows.
            this.tStatistics.TableModel.Rows.Clear();

            if (nType == 0)
            {
                for (int i = 0; i < 24; i++)
                {
                    // The four cells match cmStatistics: time label, Number of Call, Completion
                    // Call, InCompletion Call. For example, row 9 starts as "9:00", "0", "0", "0".
                    string[] items = { i + ":00", "0", "0", "0" };
                    Row row = new Row(items);

                    tStatistics.TableModel.Rows.Add(row);
                }
            }
            else
            {
                // Monthly mode always shows 31 rows. Days that do not exist in a shorter month
                // keep their zero counts.
                for (int i = 0; i < 31; i++)
                {
                    string[] items = { (i + 1).ToString(), "0", "0", "0" };
                    Row row = new Row(items);

                    tStatistics.TableModel.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Opens the window on one location. An inbound direction fills the To side and an outbound
        /// direction fills the From side. Any other CallDirection value leaves both sides at
        /// "&lt;ALL&gt;".
        /// </summary>
        public void LoadStatistics(CallDirection oCallDirection, string sLocationName, string sLocationId)
        {
            // Checking the radio button can raise rbLocation_CheckedChanged, which resets the
            // selection to "<ALL>". The requested location is therefore applied after the reset.
            rbLocation.Checked = true;

            // The ids and texts are reset again here, even when the radio button was already
            // checked and raised no event.
            m_sFromLocationId = "0";
            m_sToLocationId = "0";
            tbTo.Text = "<ALL>";
            tbFrom.Text = "<ALL>";

            if (oCallDirection == CallDirection.cdInbound)
            {
                tbTo.Text = sLocationName;
                m_sToLocationId = sLocationId;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                tbFrom.Text = sLocationName;
                m_sFromLocationId = sLocationId;
            }

            // Queries the current time, not the value in dtpDate.
            LoadStatistics(System.DateTime.Now);
        }

        /// <summary>
        /// The device counterpart of the location overload. An inbound direction fills the To
        /// terminal list, an outbound direction fills the From list, and any other value leaves
        /// both empty.
        /// </summary>
        public void LoadStatistics(CallDirection oCallDirection, string sDeviceName, ArrayList oTerminalIds)
        {
            // Checking the radio button can reset the device lists through
            // rbLocation_CheckedChanged. The caller's list is then stored by reference, so later
            // Clear calls on the field also empty the caller's list.
            rbDevice.Checked = true;

            // Clearing here empties whichever lists the fields hold at this point, before they may
            // be swapped for the caller's list.
            m_oFromTerminalId.Clear();
            m_oToTerminalId.Clear();

            tbTo.Text = "<ALL>";
            tbFrom.Text = "<ALL>";

            if (oCallDirection == CallDirection.cdInbound)
            {
                tbTo.Text = sDeviceName;
                m_oToTerminalId = oTerminalIds;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                tbFrom.Text = sDeviceName;
                m_oFromTerminalId = oTerminalIds;
            }

            // As in the location overload, the query uses the current time.
            LoadStatistics(DateTime.Now);
        }

        /// <summary>
        /// Runs one query for the given date. It may reconnect first, or close the window if the
        /// user declines to reconnect.
        /// </summary>
        public void LoadStatistics(DateTime oDateTime)
        {
            // A null data manager means there is no database connection. Choosing OK
            // reconnects and then runs the query, while Cancel closes the window.
            if (Common.DM == null)
            {
                DialogResult oRes = MessageBox.Show(this, "Database server '" + Common.DB_HOST + ":" + Common.DB_PORT + "' is down or unavailable. Reconnect database server?",
                    "Reconnect", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (oRes == DialogResult.OK)
                {
                    // After InitDB, the query is retried once through recursion. If the manager is
                    // still null, nothing more happens and the window stays open.
                    m_oParent.InitDB();
                    if (Common.DM != null)
                        LoadStatistics(oDateTime);
                }
                else
                {
                    Close();
                }
            }
            else
            {
                m_bSearching = true;

                // The date is stored in a field because the worker thread's entry point takes no
                // arguments.
                this.oDateTime = oDateTime;
                // Execute passes itself to the UI thread through Invoke. This thread only blocks
                // until the UI thread's message loop picks the call up.
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(Execute));
                // As a background thread it does not keep the process alive if the application
                // exits while it waits.
                thread.IsBackground = true;
                thread.Name = "Number of Call Statistics Execute";
                thread.Start();

                // The flag is set before the worker starts and cleared by the worker once it
                // finishes. The progress dialog is only shown if the worker has not already
                // finished, and its modal ShowDialog returns when the worker closes it.
                if (m_bSearching)
                {
                    // A new dialog is created for each query. closeProgress disposes of the old
                    // reference by setting it to null.
                    m_oProgress = new LoadingProgressDlg();
                    m_oProgress.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Failures while resetting the chart are only traced, so a fresh query can still go ahead.
        /// </summary>
        public void ClearChart()
        {
            try
            {
                // Setting the point count to zero drops the old bars before Execute writes new
                // values.
                this.chart.Data.Points = 0;
                // Resets the Y scale so it fits the new totals instead of staying at the previous
                // run's range.
                chart.AxisY.ResetScale();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Builds the SQL for the current mode, date, node and filters, reads it into the table,
        /// then copies the table into the chart and the totals row. It always ends by restoring
        /// scrolling and the cursor and by posting closeProgress.
        /// </summary>
        private void Execute()
        {
            // Controls are only touched on the UI thread, so the worker thread passes the load
            // there; it runs inside the progress dialog's message loop.
            if (InvokeRequired)
            {
                Invoke(new System.Threading.ThreadStart(Execute));
                return;
            }
            // The mode is read once, and the same item decides the row count, the extract unit,
            // the day shift and the axis titles.
            ListObject oCbModeItem = (ListObject)cbMode.SelectedItem;

            // Scrolling is turned off while rows are rebuilt and turned back on through
            // m_oUpdateEnded once the query finishes, whether it succeeded or failed.
            tStatistics.Scrollable = false;
            InitTableData(oCbModeItem.GetId());
            ClearChart();

            // Running totals for the three numeric columns. They are summed from the table rows,
            // not from the reader.
            double dbTotalItem1 = 0, dbTotalItem2 = 0, dbTotalItem3 = 0;
            // Becomes the unit passed to extract, so it must stay "hour" or "day" to match the row
            // layout from InitTableData.
            string sModeStr = "";
            // Despite its name, this holds the whole where clause for date and node. Every
            // filtered query below appends its conditions to it.
            string sLocationId = "";
            string sSql = "";

            if (oCbModeItem.GetId() == 0)
            {
                sModeStr = "hour";
                // Daily mode matches one calendar day and groups by hour. Monthly mode matches the
                // whole month and groups by day.
                sLocationId = " where call_year=" + this.oDateTime.Year + " and call_month=" + this.oDateTime.Month + " and call_day=" + this.oDateTime.Day;
            }
            else
            {
                sModeStr = "day";
                // Leaving out call_day matches every day of the month.
                sLocationId = " where call_year=" + this.oDateTime.Year + " and call_month=" + this.oDateTime.Month;
            }
            // Every query is also limited to the current server's host. Single quotes in the host
            // are doubled so the value stays inside the SQL string literal.
            sLocationId += " and node_ip='" + ((DServer)m_oServerNode.DS).CM.Host.Replace("'", "''") + "'";

            // The inner query groups by both time slot and call_state_cause, so each inner row
            // fills only one of complete or incomplete and leaves the other null. The outer sum
            // merges them per slot. For example, hour 9 with five rows of cause 900, two of one
            // other cause and one of a third gives (9,5,null), (9,null,2), (9,null,1), which sums
            // to (9,5,3).
            sSql = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete " +
                                "from (select extract('" + sModeStr + "' from call_datetime) as day_domain,  " +
                                "case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                                "case when call_state_cause != 900 then count(call_state_cause) end as incomplete from \"T_Call_Info\"" + sLocationId + " " +
                                "group by day_domain, call_state_cause ) as T1 " +
                                "group by T1.day_domain order by T1.day_domain asc";

            // In location mode, one of the four id combinations picks the query. When both ids are
            // "0" or below, the query built above is used as it is.
            if (rbLocation.Checked)
            {
                // A location id of "0" means "<ALL>". Only ids above zero add a calling_loc_id or
                // called_loc_id condition, and when both are zero the unfiltered query built above
                // is kept. The ids must parse as integers.
                if (int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) > 0)
                {
                    // Both sides set: only calls from the From location to the To location are
                    // counted.
                    sSql = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete " +
                                "from (select extract('" + sModeStr + "' from call_datetime) as day_domain,  " +
                                "case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                                "case when call_state_cause != 900 then count(call_state_cause) end as incomplete from \"T_Call_Info\"" + sLocationId +
                                " and calling_loc_id = " + this.m_sFromLocationId + " and called_loc_id=" + this.m_sToLocationId + " " +
                                "group by day_domain, call_state_cause ) as T1 " +
                                "group by T1.day_domain order by T1.day_domain asc";
                }
                else if (int.Parse(m_sFromLocationId) <= 0 && int.Parse(m_sToLocationId) > 0)
                {
                    // Only the To side set: all calls into that location are counted, from any
                    // origin.
                    sSql = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete " +
                                "from (select extract('" + sModeStr + "' from call_datetime) as day_domain,  " +
                                "case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                                "case when call_state_cause != 900 then count(call_state_cause) end as incomplete from \"T_Call_Info\"" + sLocationId +
                                " and called_loc_id = " + this.m_sToLocationId + " " +
                                "group by day_domain, call_state_cause ) as T1 " +
                                "group by T1.day_domain order by T1.day_domain asc";

                }
                else if (int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) <= 0)
                {
                    // Only the From side set: all calls out of that location are counted, to any
                    // destination.
                    sSql = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete " +
                                "from (select extract('" + sModeStr + "' from call_datetime) as day_domain,  " +
                                "case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                                "case when call_state_cause != 900 then count(call_state_cause) end as incomplete from \"T_Call_Info\"" + sLocationId +
                                " and calling_loc_id = " + this.m_sFromLocationId + " " +
                                "group by day_domain, call_state_cause ) as T1 " +
                                "group by T1.day_domain order by T1.day_domain asc";
                }
            }
            else if (rbDevice.Checked)
            {
                // Each builder gathers one side's terminal conditions so they can be appended as a
                // single parenthesised group.
                StringBuilder oBuilderFrom = new StringBuilder();
                StringBuilder oBuilderTo = new StringBuilder();

                // Both clauses are always built, but each is appended only when its list is
                // non-empty, because an empty list would produce " and ()".
                oBuilderFrom.Append(" and ").Append("(");
                // Terminals on one side are joined by OR, so a call from any listed terminal
                // matches. For example, ids 3 and 7 give " and (calling_terminal_id=3 or
                // calling_terminal_id=7)".
                for (int i = 0; i < m_oFromTerminalId.Count; i++)
                {
                    if (i > 0)
                        oBuilderFrom.Append(" or ");

                    oBuilderFrom.Append("calling_terminal_id=").Append(m_oFromTerminalId[i].ToString());
                }
                oBuilderFrom.Append(")");

                oBuilderTo.Append(" and ").Append("(");
                // The called-side group is built the same way. For example, a single id 12 gives "
                // and (called_terminal_id=12)".
                for (int i = 0; i < m_oToTerminalId.Count; i++)
                {
                    if (i > 0)
                        oBuilderTo.Append(" or ");

                    oBuilderTo.Append("called_terminal_id=").Append(m_oToTerminalId[i].ToString());
                }
                oBuilderTo.Append(")");

                // With both terminal lists empty, none of these branches applies and the query
                // filtered only by date and node is used.
                if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count > 0)
                {
                    // The two groups are joined by AND, so a call must come from one listed From
                    // terminal and reach one listed To terminal.
                    sSql = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete " +
                                "from (select extract('" + sModeStr + "' from call_datetime) as day_domain,  " +
                                "case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                                "case when call_state_cause != 900 then count(call_state_cause) end as incomplete from \"T_Call_Info\"" + sLocationId +
                                oBuilderFrom.ToString() + oBuilderTo.ToString() + " " +
                                "group by day_domain, call_state_cause ) as T1 " +
                                "group by T1.day_domain order by T1.day_domain asc";
                }
                else if (m_oFromTerminalId.Count == 0 && m_oToTerminalId.Count > 0)
                {
                    sSql = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete " +
                                "from (select extract('" + sModeStr + "' from call_datetime) as day_domain,  " +
                                "case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                                "case when call_state_cause != 900 then count(call_state_cause) end as incomplete from \"T_Call_Info\"" + sLocationId +
                                oBuilderTo.ToString() + " " +
                                "group by day_domain, call_state_cause ) as T1 " +
                                "group by T1.day_domain order by T1.day_domain asc";
                }
                else if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count == 0)
                {
                    sSql = "select T1.day_domain, sum(T1.complete) as complete, sum(T1.incomplete) as incomplete " +
                                "from (select extract('" + sModeStr + "' from call_datetime) as day_domain,  " +
                                "case when call_state_cause = 900 then count(call_state_cause) end as complete, " +
                                "case when call_state_cause != 900 then count(call_state_cause) end as incomplete from \"T_Call_Info\"" + sLocationId +
                                oBuilderFrom.ToString() + " " +
                                "group by day_domain, call_state_cause ) as T1 " +
                                "group by T1.day_domain order by T1.day_domain asc";
                }
            }

            // The wait cursor shows while the query and table fill run on the UI thread. The
            // finally block sets it back.
            this.Cursor = Cursors.WaitCursor;

            System.Data.IDataReader oDR = null;

            try
            {
                // Any failure from here to the end of the block, in the query, the parsing or the
                // row lookup, goes to the catch block, which shows the message.
                oDR = Common.DM.ExecuteReader(sSql);

                // The reader loop does not advance this counter. It counts chart points in the
                // loop after it, and ends equal to the row count.
                int i = 0;

                while (oDR.Read())
                {
                    // day_domain is an hour 0..23 in daily mode, or a day of month 1..31 in
                    // monthly mode.
                    int nDay = int.Parse(oDR["day_domain"].ToString());

                    // The query returns day of month 1..31 in monthly mode, but rows are indexed
                    // from 0, so day 15 goes to row 14. Hours 0..23 already match their row index
                    // and are not shifted.
                    if (oCbModeItem.GetId() == 1 && nDay > 0)
                        nDay--;

                    // A slot beyond the rows built by InitTableData makes this indexer throw, and
                    // the catch block reports it.
                    Row oRow = tStatistics.TableModel.Rows[nDay];
                    if (oRow != null)
                    {
                        // These are the two sums from the outer query. In each slot at least one
                        // is non-null, because every grouped inner row fills exactly one of them.
                        string sItem1 = oDR["complete"].ToString();
                        string sItem2 = oDR["incomplete"].ToString();

                        // A slot with no complete (or no incomplete) calls sums to null, which
                        // reads back as an empty string, so it is turned into "0" before it is
                        // parsed.
                        if (sItem1.CompareTo("") == 0)
                            sItem1 = "0";

                        if (sItem2.CompareTo("") == 0)
                            sItem2 = "0";

                        // The Number of Call column is complete plus incomplete. For example, 5
                        // complete and 3 incomplete shows 8.
                        oRow.Cells[1].Text = (int.Parse(sItem1) + int.Parse(sItem2)).ToString();
                        // Cells 2 and 3 hold the raw strings, after empty strings have been turned
                        // into "0". The chart loop parses them again.
                        oRow.Cells[2].Text = sItem1;
                        oRow.Cells[3].Text = sItem2;
                    }
                }

                // The chart is filled from the table rather than from the reader, so empty slots
                // still appear as zero bars. That gives 24 points in daily mode and 31 in monthly
                // mode. Series 0 is complete calls and series 1 is incomplete calls, stacked.
                for (int i1 = 0; i1 < this.tStatistics.TableModel.Rows.Count; i1++)
                {
                    Row oRow = tStatistics.TableModel.Rows[i1];
                    // Data.Y is indexed as [series, point]. Series 0 takes completed calls and
                    // series 1 takes incomplete calls, at point i.
                    this.chart.Data.Y[0, i] = int.Parse(oRow.Cells[2].Text);
                    this.chart.Data.Y[1, i] = int.Parse(oRow.Cells[3].Text);
                    // The X labels reuse the time column text, for example "9:00" in daily mode or
                    // "15" in monthly mode.
                    this.chart.AxisX.Labels[i] = oRow.Cells[0].Text;

                    // Number of Call, Completion Call and InCompletion Call are summed into the
                    // matching totals. For example, rows of 8, 5, 3 and 2, 2, 0 give totals of 10,
                    // 7, 3.
                    dbTotalItem1 += int.Parse(oRow.Cells[1].Text);
                    dbTotalItem2 += int.Parse(oRow.Cells[2].Text);
                    dbTotalItem3 += int.Parse(oRow.Cells[3].Text);

                    i++;
                }

                // The totals row has one row from the designer. Cell 0 holds the fixed "Total"
                // label, and cells 1..3 are overwritten here.
                this.tTotal.TableModel.Rows[0].Cells[1].Text = dbTotalItem1.ToString();
                this.tTotal.TableModel.Rows[0].Cells[2].Text = dbTotalItem2.ToString();
                this.tTotal.TableModel.Rows[0].Cells[3].Text = dbTotalItem3.ToString();

                // The point count is set after the Y values are written, and it equals the number
                // of table rows.
                this.chart.Data.Points = i;
                // The title uses the current From and To texts, which match the filters just
                // queried.
                this.chart.Titles[0].Text = "Number of Call Statistics  " + this.tbFrom.Text + " to " + this.tbTo.Text;

                if (oCbModeItem.GetId() == 0)
                {
                    // The time column header changes with the mode, and generationReport copies it
                    // into the report's first column header.
                    this.tcTime.Text = "Hour";
                    this.chart.AxisX.Title.Text = "Hour";
                    // dtpDate.Text follows the picker's yyyy-MM-dd custom format.
                    this.lbDateTime.Text = dtpDate.Text;
                }
                else
                {
                    this.tcTime.Text = "Day";
                    this.chart.AxisX.Title.Text = "Day";
                    // Only the year and month are shown, because the query covers the whole month.
                    this.lbDateTime.Text = dtpDate.Value.ToString("yyyy-MM");
                }

                // The From and To names are captured only after a successful query, so the report
                // labels match the data on screen rather than a later, unapplied selection.
                this.m_sFromName = this.tbFrom.Text;
                this.m_sToName = this.tbTo.Text;
            }
            catch (Exception e)
            {
                // After a failure, the table keeps the zero rows from InitTableData and the report
                // names keep their earlier values.
                Trace.WriteLine(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (oDR != null)
                {
                    // The reader is closed even when reading failed partway.
                    oDR.Close();
                }

                // Execute runs on the UI thread at this point, so Form_OnUpdateEnded turns
                // scrolling back on directly.
                m_oUpdateEnded();

                this.Cursor = Cursors.Default;

                // closed on the form's thread: a quick query can end before ShowDialog has shown it
                BeginInvoke(new MethodInvoker(closeProgress));
            }
        }

        /// <summary>
        /// Closes and forgets the progress dialog, which ends its modal ShowDialog in
        /// LoadStatistics. With no dialog it does nothing and leaves m_bSearching unchanged.
        /// </summary>
        private void closeProgress()
        {
            if (m_oProgress != null)
            {
                m_oProgress.Close();
                m_oProgress = null;
                m_bSearching = false;
            }
        }

        /// <summary>
        /// Runs a query for the date in the picker, with the current mode and filters.
        /// </summary>
        private void btnStatistics_Click(object sender, EventArgs e)
        {
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// The report viewer opens on the generated file. Exceptions are only traced.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                // generationReport writes the files first. The viewer is then shown without
                // blocking this form.
                StatisticsReportViewer oReport = new StatisticsReportViewer(generationReport());
                oReport.Show(this);
            }
            catch (Exception e1)
            {
                Trace.WriteLine(e1.ToString());
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            // The mode decides the step size. The filters are kept as they are.
            ListObject oCbModeItem = (ListObject)cbMode.SelectedItem;

            // In daily mode the date steps back one day, otherwise one month. AddMonths keeps the
            // day where possible and clamps it to the month's last day, so March 31 becomes
            // February 28 or 29.
            if (oCbModeItem.GetId() == 0)
                this.dtpDate.Value = dtpDate.Value.Subtract((TimeSpan.FromDays(1)));
            else
                this.dtpDate.Value = dtpDate.Value.AddMonths(-1);

            // The new picker value is queried at once, so the table follows the navigation.
            LoadStatistics(dtpDate.Value);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            ListObject oCbModeItem = (ListObject)cbMode.SelectedItem;

            // This is the forward counterpart of btnPrev_Click, one day or one month depending on
            // the mode.
            if (oCbModeItem.GetId() == 0)
                this.dtpDate.Value = dtpDate.Value.AddDays(1);
            else
                this.dtpDate.Value = dtpDate.Value.AddMonths(1);

            // As with Previous, the moved date is queried at once.
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// This writes the chart bitmap and the HTML report into the report folder and returns the
        /// HTML file's path under the startup folder. An error while writing is shown to the user
        /// and a path is still returned.
        /// </summary>
        private string generationReport()
        {
            // The current state is saved so it can be put back after the chart export. Restoring a
            // maximized or minimized window is needed before Width has an effect.
            FormWindowState eStatus = this.WindowState;
            this.WindowState = FormWindowState.Normal;
            // The window is restored and resized to 9.1 * 72 = 655 pixels wide before the export,
            // so the chart bitmap fits the 645-pixel report table. The previous window state is
            // put back afterwards.
            this.Width = (int)(9.1 * 72);

            // The folder is created on demand, so the first report works without a prepared
            // folder.
            if (!System.IO.Directory.Exists(Common.REPORT_FOLDER))
                System.IO.Directory.CreateDirectory(Common.REPORT_FOLDER);

            // The HTML refers to the image by the relative name chart.bmp, so the bitmap must sit
            // next to the HTML file.
            chart.Export(FileFormat.Bitmap, System.IO.Path.Combine(Common.REPORT_FOLDER, "chart.bmp"));
            this.WindowState = eStatus;

            System.IO.StreamWriter sw = null;
            try
            {
                // Opening with append set to false overwrites any earlier report. The relative
                // file name resolves against the process's current directory.
                sw = new System.IO.StreamWriter(Common.REPORT_HTML_FILENAME, false);

                sw.WriteLine("<html>");
                sw.WriteLine("<head>");
                // The declared charset matches StreamWriter's default UTF-8 encoding.
                sw.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> ");

                sw.WriteLine("<title>Number of Call Statistics Report</title>");

                sw.WriteLine("</head>");

                sw.WriteLine("<body>");
                sw.WriteLine("<table border=\"0\" width=\"645\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td width=\"66%\" colspan=\"2\"><font face=\"Arial\" size=\"4\"><b>Number of Call Statistics Report </b></font></td>");

                sw.WriteLine("		<td width=\"33%\">");
                // Unlike the chart, the logo is written as an absolute path produced by
                // Common.AbsolutePath.
                sw.WriteLine("		<img border=\"0\" src=\"" + Common.AbsolutePath(Common.REPORT_LOGO_FILENAME) + "\" align=\"right\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"27\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">DateTime</font></b></td>");
                // The report uses the label text from the last successful query, not the picker's
                // current value.
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + lbDateTime.Text + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">From</font></b></td>");
                // Tag markup is stripped from the stored names before they are written into the
                // HTML.
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + Common.RemoveTag(m_sFromName) + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">To</font></b></td>");
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + Common.RemoveTag(m_sToName) + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"18\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\">");
                sw.WriteLine("		<img border=\"0\" src=\"chart.bmp\" ></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"19\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"43\" colspan=\"3\">");
                sw.WriteLine("      <table border=\"1\" bordercolorlight=\"#808080\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse: collapse\" width=\"100%\">");
                sw.WriteLine("			<tr>");
                sw.WriteLine("				<td width=\"56\" bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
                // This is "Hour" or "Day" after a query, or the designer's "Time" if no query has
                // succeeded yet.
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcTime.Text + "</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font color=\"#FFFFFF\" face=\"Arial\" style=\"font-size: 9pt\">Number ");
                sw.WriteLine("				of Call</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">");
                sw.WriteLine("				Completion Call</font></td>");
                sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                sw.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">");
                sw.WriteLine("				InCompletion Call</font></td>");
                sw.WriteLine("			</tr>");

                // The report rows copy the table as last filled, so the report shows the most
                // recent successful query.
                for (int i = 0; i < this.tStatistics.TableModel.Rows.Count; i++)
                {
                    Row oRow = tStatistics.TableModel.Rows[i];
                    sw.WriteLine("			<tr>");
                    sw.WriteLine("				<td width=\"56\"><font face=\"Arial\" style=\"font-size: 9pt\">" + oRow.Cells[0].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + oRow.Cells[1].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + oRow.Cells[2].Text + "</font></td>");
                    sw.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + oRow.Cells[3].Text + "</font></td>");
                    sw.WriteLine("			</tr>");
                }

                sw.WriteLine("			<tr>");
                sw.WriteLine("				<td width=\"56\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">");
                sw.WriteLine("				Total</font></td>");
                // The totals row is copied from tTotal cells 1..3, the same values Execute wrote.
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + this.tTotal.TableModel.Rows[0].Cells[1].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + this.tTotal.TableModel.Rows[0].Cells[2].Text + "</font></td>");
                sw.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + this.tTotal.TableModel.Rows[0].Cells[3].Text + "</font></td>");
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
                // The print time is the moment the report is written, in the default local format.
                sw.WriteLine("      <p align=\"right\"><font face=\"Arial\" size=\"2\">Print Time : " + DateTime.Now.ToString() + "</font></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("</table>");

                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The writer is closed even after a write error, so the file handle is released
                // and a partial file may remain.
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
            }

            // The same file name joined to the startup folder is returned. If the current
            // directory differs from the startup folder, this path names a different location than
            // the one just written.
            return System.IO.Path.Combine(Application.StartupPath, Common.REPORT_HTML_FILENAME);
        }

        /// <summary>
        /// This handler is wired to both radio buttons, so one switch runs it once for each.
        /// Switching category therefore clears both the location ids and the device lists.
        /// </summary>
        private void rbLocation_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise this handler. The branch depends only on
            // rbLocation.Checked, so the order in which the two events fire does not matter.
            if (rbLocation.Checked)
            {
                gbTarget.Text = "Location";

                // Location mode resets the ids to "0" and leaves the terminal lists untouched.
                m_sFromLocationId = "0";
                m_sToLocationId = "0";
                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
            else
            {
                gbTarget.Text = "Device";

                // Device mode clears the lists in place. If a LoadStatistics overload stored a
                // caller's list in these fields, that list is emptied too.
                m_oFromTerminalId.Clear();
                m_oToTerminalId.Clear();
                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// The designer container. Dispose releases it only when it has been set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Called by the form's disposal. It releases the components container when it exists, then
        /// passes on to Form.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. tStatistics and tTotal share the cmStatistics column
        /// model, so their columns line up. rbLocation is checked before its handler is attached,
        /// so the handler does not run during construction. The chart has two stacked bar series,
        /// completed then incomplete, in the order Execute fills them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberOfCallStatisticsFrm));
            Row row1 = new Row();
            XPTable.Models.Cell cell1 = new XPTable.Models.Cell();
            CellStyle cellStyle1 = new CellStyle();
            XPTable.Models.Cell cell2 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell3 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell4 = new XPTable.Models.Cell();
            ChartFX.WinForms.SeriesAttributes seriesAttributes1 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes2 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.TitleDockable titleDockable1 = new ChartFX.WinForms.TitleDockable();
            this.tcTime = new XPTable.Models.TextColumn();
            this.pnlStatistics = new System.Windows.Forms.Panel();
            this.btnNext = new weltedex.share.CImgButton();
            this.lbDateTime = new System.Windows.Forms.Label();
            this.btnPrev = new weltedex.share.CImgButton();
            this.tTotal = new weltedex.share.control.CTable();
            this.cmStatistics = new XPTable.Models.ColumnModel();
            this.tcNumberOfCall = new XPTable.Models.TextColumn();
            this.tcCompletionCall = new XPTable.Models.TextColumn();
            this.tcInCompletionCall = new XPTable.Models.TextColumn();
            this.tmTotal = new XPTable.Models.TableModel();
            this.tStatistics = new weltedex.share.control.CTable();
            this.tmStatistics = new XPTable.Models.TableModel();
            this.chart = new ChartFX.WinForms.Chart();
            this.gbTarget = new System.Windows.Forms.GroupBox();
            this.tbTo = new weltedex.share.control.CTextBox();
            this.tbFrom = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnReport = new weltedex.share.CImgButton();
            this.btnStatistics = new weltedex.share.CImgButton();
            this.gbCategory = new System.Windows.Forms.GroupBox();
            this.rbDevice = new weltedex.share.control.CRadioButton();
            this.rbLocation = new weltedex.share.control.CRadioButton();
            this.gbViewMode = new System.Windows.Forms.GroupBox();
            this.dtpDate = new weltedex.share.control.CDateTimePicker();
            this.cbMode = new weltedex.share.control.CComboBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.gbTarget.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.gbCategory.SuspendLayout();
            this.gbViewMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcTime
            // 
            this.tcTime.Editable = false;
            this.tcTime.Sortable = false;
            this.tcTime.Text = "Time";
            this.tcTime.Width = 150;
            // 
            // pnlStatistics
            // 
            this.pnlStatistics.Controls.Add(this.btnNext);
            this.pnlStatistics.Controls.Add(this.lbDateTime);
            this.pnlStatistics.Controls.Add(this.btnPrev);
            this.pnlStatistics.Controls.Add(this.tTotal);
            this.pnlStatistics.Controls.Add(this.tStatistics);
            this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatistics.Location = new System.Drawing.Point(0, 302);
            this.pnlStatistics.Name = "pnlStatistics";
            this.pnlStatistics.Size = new System.Drawing.Size(822, 291);
            this.pnlStatistics.TabIndex = 5;
            // 
            // btnNext
            // 
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.DefaultImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.DefaultImage")));
            this.btnNext.FirstImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.FirstImage")));
            this.btnNext.Location = new System.Drawing.Point(754, 9);
            this.btnNext.MouseDownImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.MouseDownImage")));
            this.btnNext.MouseHoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.MouseHoverImage")));
            this.btnNext.Name = "btnNext";
            this.btnNext.SecondImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.SecondImage")));
            this.btnNext.Size = new System.Drawing.Size(57, 27);
            this.btnNext.TabIndex = 12;
            this.btnNext.ToolTipText = "Next";
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lbDateTime
            // 
            this.lbDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lbDateTime.BackColor = System.Drawing.Color.Transparent;
            this.lbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDateTime.Location = new System.Drawing.Point(73, 10);
            this.lbDateTime.Name = "lbDateTime";
            this.lbDateTime.Size = new System.Drawing.Size(683, 27);
            this.lbDateTime.TabIndex = 13;
            this.lbDateTime.Text = "2007-05-16";
            this.lbDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPrev
            // 
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.DefaultImage = ((System.Drawing.Bitmap)(resources.GetObject("btnPrev.DefaultImage")));
            this.btnPrev.FirstImage = ((System.Drawing.Bitmap)(resources.GetObject("btnPrev.FirstImage")));
            this.btnPrev.Location = new System.Drawing.Point(10, 8);
            this.btnPrev.MouseDownImage = ((System.Drawing.Bitmap)(resources.GetObject("btnPrev.MouseDownImage")));
            this.btnPrev.MouseHoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnPrev.MouseHoverImage")));
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.SecondImage = ((System.Drawing.Bitmap)(resources.GetObject("btnPrev.SecondImage")));
            this.btnPrev.Size = new System.Drawing.Size(57, 27);
            this.btnPrev.TabIndex = 11;
            this.btnPrev.ToolTipText = "Previous";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // tTotal
            // 
            this.tTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tTotal.ColumnModel = this.cmStatistics;
            this.tTotal.GridLines = XPTable.Models.GridLines.Both;
            this.tTotal.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tTotal.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tTotal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tTotal.Location = new System.Drawing.Point(10, 258);
            this.tTotal.Name = "tTotal";
            this.tTotal.NoItemsText = "";
            this.tTotal.Scrollable = false;
            this.tTotal.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.tTotal.SelectionForeColor = System.Drawing.Color.Black;
            this.tTotal.Size = new System.Drawing.Size(801, 21);
            this.tTotal.TabIndex = 5;
            this.tTotal.TableModel = this.tmTotal;
            this.tTotal.Text = "table2";
            // 
            // cmStatistics
            // 
            this.cmStatistics.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcTime,
            this.tcNumberOfCall,
            this.tcCompletionCall,
            this.tcInCompletionCall});
            // 
            // tcNumberOfCall
            // 
            this.tcNumberOfCall.Editable = false;
            this.tcNumberOfCall.Sortable = false;
            this.tcNumberOfCall.Text = "Number of Call";
            this.tcNumberOfCall.Width = 180;
            // 
            // tcCompletionCall
            // 
            this.tcCompletionCall.Editable = false;
            this.tcCompletionCall.Sortable = false;
            this.tcCompletionCall.Text = "Completion Call";
            this.tcCompletionCall.Width = 180;
            // 
            // tcInCompletionCall
            // 
            this.tcInCompletionCall.Editable = false;
            this.tcInCompletionCall.Sortable = false;
            this.tcInCompletionCall.Text = "InCompletion Call";
            this.tcInCompletionCall.Width = 180;
            // 
            // tmTotal
            // 
            this.tmTotal.RowHeight = 19;
            cell1.BackColor = System.Drawing.SystemColors.Control;
            cellStyle1.BackColor = System.Drawing.SystemColors.Control;
            cellStyle1.Font = null;
            cellStyle1.ForeColor = System.Drawing.Color.Empty;
            cellStyle1.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cell1.CellStyle = cellStyle1;
            cell1.Editable = false;
            cell1.Text = "Total";
            cell2.Editable = false;
            row1.Cells.AddRange(new XPTable.Models.Cell[] {
            cell1,
            cell2,
            cell3,
            cell4});
            row1.Editable = false;
            this.tmTotal.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
            // 
            // tStatistics
            // 
            this.tStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tStatistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tStatistics.ColumnModel = this.cmStatistics;
            this.tStatistics.FullRowSelect = true;
            this.tStatistics.GridLines = XPTable.Models.GridLines.Both;
            this.tStatistics.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tStatistics.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tStatistics.Location = new System.Drawing.Point(10, 41);
            this.tStatistics.Name = "tStatistics";
            this.tStatistics.NoItemsText = "";
            this.tStatistics.Size = new System.Drawing.Size(801, 211);
            this.tStatistics.TabIndex = 0;
            this.tStatistics.TableModel = this.tmStatistics;
            this.tStatistics.Text = "table1";
            // 
            // chart
            // 
            this.chart.AllSeries.Gallery = ChartFX.WinForms.Gallery.Bar;
            this.chart.AxisX.LabelsFormat.CustomFormat = "0";
            this.chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
            this.chart.AxisX.Max = 1;
            this.chart.AxisX.Min = 1;
            this.chart.AxisX.Title.Text = "daily";
            this.chart.AxisY.Title.Text = "Number of Call";
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.Color, System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(125)))), ((int)(((byte)(138))))));
            this.chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.chart.Location = new System.Drawing.Point(0, 80);
            this.chart.Name = "chart";
            this.chart.Palette = "Nature.Adventure";
            this.chart.RandomData.Series = 2;
            seriesAttributes1.AlternateColor = System.Drawing.Color.SkyBlue;
            seriesAttributes1.Color = System.Drawing.Color.SkyBlue;
            seriesAttributes1.FillMode = ChartFX.WinForms.FillMode.Solid;
            seriesAttributes1.Stacked = true;
            seriesAttributes1.Text = "Completion Call";
            seriesAttributes2.AlternateColor = System.Drawing.Color.LightSalmon;
            seriesAttributes2.BarShape = ChartFX.WinForms.BarShape.Rectangle;
            seriesAttributes2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            seriesAttributes2.FillMode = ChartFX.WinForms.FillMode.Solid;
            seriesAttributes2.MarkerShape = ChartFX.WinForms.MarkerShape.Diamond;
            seriesAttributes2.Pattern = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            seriesAttributes2.Stacked = true;
            seriesAttributes2.Text = "InCompletion Call";
            this.chart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] {
            seriesAttributes1,
            seriesAttributes2});
            this.chart.Size = new System.Drawing.Size(822, 222);
            this.chart.TabIndex = 4;
            titleDockable1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleDockable1.Text = "Number of Call Statistics";
            this.chart.Titles.AddRange(new ChartFX.WinForms.TitleDockable[] {
            titleDockable1});
            this.chart.View3D.Depth = 40;
            this.chart.View3D.Enabled = true;
            // 
            // gbTarget
            // 
            this.gbTarget.Controls.Add(this.tbTo);
            this.gbTarget.Controls.Add(this.tbFrom);
            this.gbTarget.Controls.Add(this.label4);
            this.gbTarget.Controls.Add(this.label3);
            this.gbTarget.Location = new System.Drawing.Point(341, 7);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(216, 63);
            this.gbTarget.TabIndex = 3;
            this.gbTarget.TabStop = false;
            this.gbTarget.Text = "Location";
            // 
            // tbTo
            // 
            this.tbTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tbTo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbTo.Location = new System.Drawing.Point(110, 31);
            this.tbTo.Name = "tbTo";
            this.tbTo.ReadOnly = true;
            this.tbTo.Size = new System.Drawing.Size(86, 20);
            this.tbTo.TabIndex = 3;
            this.tbTo.Text = "<ALL>";
            this.tbTo.Click += new System.EventHandler(this.tpTo_Click);
            // 
            // tbFrom
            // 
            this.tbFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.tbFrom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbFrom.Location = new System.Drawing.Point(18, 31);
            this.tbFrom.Name = "tbFrom";
            this.tbFrom.ReadOnly = true;
            this.tbFrom.Size = new System.Drawing.Size(86, 20);
            this.tbFrom.TabIndex = 0;
            this.tbFrom.Text = "<ALL>";
            this.tbFrom.Click += new System.EventHandler(this.tbFrom_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(107, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "To";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "From";
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnReport);
            this.pnlTop.Controls.Add(this.btnStatistics);
            this.pnlTop.Controls.Add(this.gbCategory);
            this.pnlTop.Controls.Add(this.gbTarget);
            this.pnlTop.Controls.Add(this.gbViewMode);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(822, 80);
            this.pnlTop.TabIndex = 3;
            // 
            // btnReport
            // 
            this.btnReport.AutoSize = true;
            this.btnReport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReport.DefaultImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.DefaultImage")));
            this.btnReport.FirstImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.FirstImage")));
            this.btnReport.Location = new System.Drawing.Point(638, 9);
            this.btnReport.MouseDownImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.MouseDownImage")));
            this.btnReport.MouseHoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.MouseHoverImage")));
            this.btnReport.Name = "btnReport";
            this.btnReport.SecondImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.SecondImage")));
            this.btnReport.Size = new System.Drawing.Size(60, 65);
            this.btnReport.TabIndex = 12;
            this.btnReport.ToolTipText = "Report..";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnStatistics
            // 
            this.btnStatistics.AutoSize = true;
            this.btnStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatistics.DefaultImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.DefaultImage")));
            this.btnStatistics.FirstImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.FirstImage")));
            this.btnStatistics.Location = new System.Drawing.Point(572, 9);
            this.btnStatistics.MouseDownImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.MouseDownImage")));
            this.btnStatistics.MouseHoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.MouseHoverImage")));
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.SecondImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.SecondImage")));
            this.btnStatistics.Size = new System.Drawing.Size(60, 65);
            this.btnStatistics.TabIndex = 11;
            this.btnStatistics.ToolTipText = "Statistics..";
            this.btnStatistics.Click += new System.EventHandler(this.btnStatistics_Click);
            // 
            // gbCategory
            // 
            this.gbCategory.Controls.Add(this.rbDevice);
            this.gbCategory.Controls.Add(this.rbLocation);
            this.gbCategory.Location = new System.Drawing.Point(215, 7);
            this.gbCategory.Name = "gbCategory";
            this.gbCategory.Size = new System.Drawing.Size(112, 63);
            this.gbCategory.TabIndex = 8;
            this.gbCategory.TabStop = false;
            this.gbCategory.Text = "Category";
            // 
            // rbDevice
            // 
            this.rbDevice.AutoSize = true;
            this.rbDevice.Location = new System.Drawing.Point(18, 38);
            this.rbDevice.Name = "rbDevice";
            this.rbDevice.Size = new System.Drawing.Size(59, 17);
            this.rbDevice.TabIndex = 1;
            this.rbDevice.Text = "Device";
            this.rbDevice.UseVisualStyleBackColor = true;
            this.rbDevice.CheckedChanged += new System.EventHandler(this.rbLocation_CheckedChanged);
            // 
            // rbLocation
            // 
            this.rbLocation.AutoSize = true;
            this.rbLocation.Checked = true;
            this.rbLocation.Location = new System.Drawing.Point(18, 19);
            this.rbLocation.Name = "rbLocation";
            this.rbLocation.Size = new System.Drawing.Size(66, 17);
            this.rbLocation.TabIndex = 0;
            this.rbLocation.TabStop = true;
            this.rbLocation.Text = "Location";
            this.rbLocation.UseVisualStyleBackColor = true;
            this.rbLocation.CheckedChanged += new System.EventHandler(this.rbLocation_CheckedChanged);
            // 
            // gbViewMode
            // 
            this.gbViewMode.Controls.Add(this.dtpDate);
            this.gbViewMode.Controls.Add(this.cbMode);
            this.gbViewMode.Location = new System.Drawing.Point(10, 7);
            this.gbViewMode.Name = "gbViewMode";
            this.gbViewMode.Size = new System.Drawing.Size(192, 63);
            this.gbViewMode.TabIndex = 0;
            this.gbViewMode.TabStop = false;
            this.gbViewMode.Text = "View Mode";
            // 
            // dtpDate
            // 
            this.dtpDate.CustomFormat = "yyyy-MM-dd";
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(97, 25);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(79, 20);
            this.dtpDate.TabIndex = 1;
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(15, 25);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(75, 21);
            this.cbMode.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 302);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(822, 3);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // NumberOfCallStatisticsFrm
            // 
            this.ClientSize = new System.Drawing.Size(822, 593);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlStatistics);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "NumberOfCallStatisticsFrm";
            this.Text = "Number of Call Statistics";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NumberOfCallStatisticsFrm_FormClosed);
            this.pnlStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.gbTarget.ResumeLayout(false);
            this.gbTarget.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.gbCategory.ResumeLayout(false);
            this.gbCategory.PerformLayout();
            this.gbViewMode.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The first column of cmStatistics. Execute and generationReport set its header to "Hour"
        /// or "Day".
        /// </summary>
        private XPTable.Models.TextColumn tcTime;
        private System.Windows.Forms.Panel pnlStatistics;
        /// <summary>
        /// A one-row table under the statistics table that holds the totals.
        /// </summary>
        private weltedex.share.control.CTable tTotal;
        private XPTable.Models.ColumnModel cmStatistics;
        private XPTable.Models.TextColumn tcNumberOfCall;
        private XPTable.Models.TableModel tmTotal;
        /// <summary>
        /// The main table. InitTableData rebuilds its rows for each query, and Execute and
        /// generationReport read them by index.
        /// </summary>
        private weltedex.share.control.CTable tStatistics;
        private XPTable.Models.TableModel tmStatistics;
        /// <summary>
        /// Stacked bar chart whose two series and point count are rewritten by Execute.
        /// </summary>
        private ChartFX.WinForms.Chart chart;
        private System.Windows.Forms.GroupBox gbTarget;
        /// <summary>
        /// Read-only text box showing the To selection. A click opens the picker for the current
        /// category.
        /// </summary>
        private weltedex.share.control.CTextBox tbTo;
        /// <summary>
        /// Read-only text box showing the From selection. A click opens the picker for the current
        /// category.
        /// </summary>
        private weltedex.share.control.CTextBox tbFrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.GroupBox gbViewMode;
        /// <summary>
        /// Supplies the query date for the Statistics, Previous and Next buttons, and the date text
        /// for the daily header.
        /// </summary>
        private weltedex.share.control.CDateTimePicker dtpDate;
        /// <summary>
        /// Holds the two ListObject mode entries added by initCombo.
        /// </summary>
        private weltedex.share.control.CComboBox cbMode;
        private System.Windows.Forms.Splitter splitter1;
        private XPTable.Models.TextColumn tcCompletionCall;
        private XPTable.Models.TextColumn tcInCompletionCall;
        private System.Windows.Forms.GroupBox gbCategory;
        private weltedex.share.control.CRadioButton rbDevice;
        private weltedex.share.control.CRadioButton rbLocation;
        private weltedex.share.CImgButton btnReport;
        private weltedex.share.CImgButton btnStatistics;
        private weltedex.share.CImgButton btnNext;
        /// <summary>
        /// The header above the table, set to the queried day or month after each successful run.
        /// </summary>
        private System.Windows.Forms.Label lbDateTime;
        private weltedex.share.CImgButton btnPrev;
        #endregion
    }
}
