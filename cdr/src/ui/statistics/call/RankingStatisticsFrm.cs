/*
 * A WinForms window for one server node that counts call records per terminal or location and can
 * save the result as an HTML report. The Shown event and the buttons call LoadStatistics, which
 * starts Execute on a worker thread and holds the window in a modal progress dialog. Execute runs
 * QueryRanking, which reads the controls through Invoke, loads SQLite log files when needed and
 * runs one grouped query into m_oRanking. Execute then fills the view on the UI thread through
 * ShowRanking. m_oRanking and oDateTime pass data between the two threads. The report reads the
 * tables and labels already on screen, so it always reflects the last finished load.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using weltedex.share;
using weltedex.share.control;
using cdr.comm;
using cdr.ui.statistics.call.report;

using ChartFX.WinForms;

using XPTable.Models;
using XPTable.Renderers;
using static weltedex.debug.DebugView;
using DServer = weltedex.comm.DServer;
using LoadingProgressDlg = weltedex.ui.statistics.LoadingProgressDlg;

namespace cdr.ui.statistics.call
{
    /// <summary>
    /// Ranks the groups (locations) or agents (devices, by terminal id) of one day (mode 0) or one
    /// month (mode 1) by their number of calls: the called side for inbound, the calling side for
    /// outbound. The chart shows the first ten, split into completion and incompletion calls; the
    /// table lists all with their call usage. The query runs on a background thread while a modal
    /// progress dialog blocks the window.
    /// </summary>
    public class RankingStatisticsFrm : Form
    {
        /// <summary>
        /// Caps only the chart; with 25 ranked rows the table lists 25 and the chart draws 10 bars.
        /// </summary>
        private const int CHART_RANK_COUNT = 10;

        private Panel pnlTop;
        private Chart chart;
        private GroupBox gbViewMode;
        private CDateTimePicker dtpDate;
        private CComboBox cbMode;
        private GroupBox gbCategory;
        private CRadioButton rbDevice;
        private CRadioButton rbLocation;
        private GroupBox gbDirection;
        private CRadioButton rbOutbound;
        private CRadioButton rbInbound;
        private CImgButton btnStatistics;
        private CImgButton btnReport;
        private Splitter splitter1;
        private Panel pnlStatistics;
        private CImgButton btnNext;
        private CImgButton btnPrev;
        private Label lbDateTime;
        private CTable tStatistics;
        private CTable tTotal;
        private ColumnModel cmStatistics;
        private TextColumn tcRank;
        private TextColumn tcName;
        private TextColumn tcNumberOfCall;
        private TextColumn tcCompletionCall;
        private TextColumn tcInCompletionCall;
        private TextColumn tcUsage;
        private TableModel tmStatistics;
        private TableModel tmTotal;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Its Text gives the title suffix, and its DS gives both the host used as the node_ip
        /// filter and the directory used to look up names.
        /// </summary>
        private MenuNode m_oServerNode = null;

        /// <summary>
        /// Set on the UI thread before the worker starts and read by the query and by the date
        /// label; monthly mode uses only Year and Month.
        /// </summary>
        private DateTime oDateTime = DateTime.Now;
        /// <summary>
        /// Non-null only while a load is running; the worker closes it through this field.
        /// </summary>
        private LoadingProgressDlg m_oProgress = null;

        /// <summary>
        /// Rows of the last query: { name, number of call, completion call, call usage }.
        /// </summary>
        private ArrayList m_oRanking = new ArrayList();

        /// <summary>
        /// m_oServerNode must be set before initComponent, which reads its Text, and
        /// InitializeComponent must run first because the later calls touch controls.
        /// </summary>
        public RankingStatisticsFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
            InitializeComponent();
            initComponent();

            initCombo();

            dtpDate.Value = DateTime.Now;
            this.lbDateTime.Text = "";

            // Only the ranking table gets the gradient header; the totals table is built with no
            // header.
            GradientHeaderRenderer renderer = new GradientHeaderRenderer();
            tStatistics.HeaderRenderer = renderer;
            renderer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);

            // SQLite call records carry no location, so only devices are ranked.
            if (Common.DBt == DatabaseType.dtSQLite)
            {
                rbLocation.Enabled = false;
                // Both radio buttons sit in gbCategory, so checking Device unchecks Location.
                rbDevice.Checked = true;
            }
        }

        /// <summary>
        /// Keeps the node text up to its last '(': a node named "Server A (1)" gives "Ranking
        /// Statistics - Server A ". The text must contain '(', otherwise LastIndexOf returns -1 and
        /// Substring throws.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Ranking Statistics";
            this.Text += " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
        }

        /// <summary>
        /// Every other method compares GetId against these two ids; index 0 makes Daily the
        /// default.
        /// </summary>
        private void initCombo()
        {
            cbMode.Items.Clear();
            cbMode.Items.Add(new ListObject(Common.VM_DAILY, "Daily"));
            cbMode.Items.Add(new ListObject(Common.VM_MONTHLY, "Monthly"));
            cbMode.SelectedIndex = 0;
        }

        /// <summary>
        /// Runs on the UI thread and returns only after the worker closes the progress dialog; the
        /// modal dialog keeps the controls from changing while the query runs. If the Postgres
        /// connection is missing, the user is asked to reconnect or the window closes; either way
        /// no query runs, so a new load must be started after reconnecting.
        /// </summary>
        public void LoadStatistics(DateTime oDateTime)
        {
            if (Common.DBt == DatabaseType.dtPostgres && Common.DM == null)
            {
                DialogResult result = MessageBox.Show(this, "Database server '" + Common.DB_HOST + ":" + Common.DB_PORT + "' is down or unavailable. Reconnect database server?", "Reconnect", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                    Common.InitDB();
                }
                else
                {
                    this.Close();
                }
                return;
            }

            // Stored before the thread starts, so the worker always sees the requested date.
            this.oDateTime = oDateTime;
            // The dialog's handle exists before the worker starts, so the worker's close request
            // waits in the queue until ShowDialog runs, however fast the query is.
            m_oProgress = new LoadingProgressDlg();
            IntPtr hProgress = m_oProgress.Handle;

            Thread t = new Thread(new ThreadStart(Execute));
            // A background thread cannot keep the process alive if the application exits during a
            // query.
            t.IsBackground = true;
            t.Name = "Ranking Statistics Execute";
            t.Start();

            m_oProgress.ShowDialog(this);
            // Cleared once the dialog is closed, so the field is non-null only during a load.
            m_oProgress = null;
        }

        /// <summary>
        /// Queries the ranking, then fills the table and chart on the window's thread.
        /// </summary>
        private void Execute()
        {
            try
            {
                // Invoke waits until ShowRanking finishes, so the dialog closes only after the
                // table and chart are filled.
                QueryRanking();
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(ShowRanking));
                }
                else
                {
                    ShowRanking();
                }
            }
            catch (Exception e)
            {
                // A failure in the query or the display is shown through Invoke; the worker waits
                // until the user dismisses the message, and the progress dialog stays open until
                // then.
                Debug.println("[cdr] RankingStatisticsFrm.Execute() : " + e.ToString());
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate { MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop); }));
                }
                else
                {
                    MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            finally
            {
                // Read once into a local because LoadStatistics sets the field to null as soon as
                // ShowDialog returns. BeginInvoke posts Close without waiting, and it works even
                // before ShowDialog runs because the dialog's handle already exists.
                LoadingProgressDlg oProgress = m_oProgress;
                if (oProgress != null)
                {
                    oProgress.BeginInvoke(new MethodInvoker(oProgress.Close));
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread; the three selections are copied into locals through Invoke,
        /// because only the UI thread may read the controls.
        /// </summary>
        private void QueryRanking()
        {
            ListObject oObj = null;
            bool bDevice = false;
            bool bInbound = false;
            MethodInvoker oRead = delegate
            {
                oObj = (ListObject)cbMode.SelectedItem;
                bDevice = rbDevice.Checked;
                bInbound = rbInbound.Checked;
            };
            if (this.InvokeRequired)
            {
                this.Invoke(oRead);
            }
            else
            {
                oRead();
            }

            // SQLite keeps no records ahead of time: the matching daily log files are downloaded
            // from the server and inserted first, so the query below can see them.
            if (Common.DBt == DatabaseType.dtSQLite)
            {
                ArrayList oFilenames = new ArrayList();
                DateTime dtt = oObj.GetId() == Common.VM_DAILY ? oDateTime : new DateTime(oDateTime.Year, oDateTime.Month, 1);
                // Names have the form cdr-yyyyMMdd.log. Daily mode builds one name. Monthly mode
                // starts at the 1st and stops when the month changes, so a 30-day month yields 30
                // names.
                do
                {
                    oFilenames.Add("cdr-" + dtt.ToString("yyyyMMdd") + ".log");
                    dtt = dtt.AddDays(1);
                } while (oObj.GetId() == Common.VM_MONTHLY && dtt.Month == oDateTime.Month);

                ArrayList newList = Common.CDR.downloadCdrFiles((string[])oFilenames.ToArray(typeof(string)), m_oServerNode);
                // Inserts only when the download returned something.
                if (newList.Count > 0)
                {
                    Common.CDR.insertCDR(newList);
                }
            }

            // One of four fixed column names: inbound with devices gives called_terminal_id, and
            // outbound with locations gives calling_loc_id. The date and host values go in as
            // parameters below.
            string sColumn = (bInbound ? "called_" : "calling_") + (bDevice ? "terminal_id" : "loc_id");
            // Postgres records count as completed with cause 900; the other database uses cause 0
            // or 16.
            string sComplete = Common.DBt == DatabaseType.dtPostgres ? "call_state_cause = 900" : "call_state_cause = 0 or call_state_cause = 16";

            // Postgres uses the shared DM connection; otherwise the CDR store's own connection is
            // used.
            DbConnection oConnection = Common.DBt == DatabaseType.dtPostgres ? (DbConnection)Common.DM.Connection : (DbConnection)Common.CDR.Connection;
            DbCommand oCommand = oConnection.CreateCommand();
            // Rows with a null id are left out. The result is ordered by most calls, then by more
            // usage, then by id. Example: A with 5 calls and 100 s and B with 5 calls and 200 s
            // rank B first.
            oCommand.CommandText = "select " + sColumn + " as rank_id, count(*) as total, " +
                "sum(case when " + sComplete + " then 1 else 0 end) as complete, sum(call_duration) as call_usage " +
                "from \"T_Call_Info\" where call_year=@year and call_month=@month" + (oObj.GetId() == Common.VM_DAILY ? " and call_day=@day" : "") +
                " and node_ip=@node_ip and " + sColumn + " is not null " +
                "group by " + sColumn + " order by total desc, call_usage desc, rank_id asc";
            AddParameter(oCommand, "@year", oDateTime.Year);
            AddParameter(oCommand, "@month", oDateTime.Month);
            if (oObj.GetId() == Common.VM_DAILY)
            {
                AddParameter(oCommand, "@day", oDateTime.Day);
            }
            // Limits the records to the host of this node's server connection.
            AddParameter(oCommand, "@node_ip", ((m_oServerNode.DS as DServer).CM.Host ?? ""));

            // Names are looked up before the lock is taken, so directory searches never hold the
            // database connection.
            Hashtable oNames = bDevice ? GetTerminalNames() : GetLocationNames();

            // Cleared here, so a failed read leaves partial rows; in that case Execute shows the
            // error and skips ShowRanking.
            m_oRanking.Clear();
            DbDataReader reader = null;
            try
            {
                // Serializes with any other code that locks the same connection object; the reader
                // is read and closed inside the lock because it is tied to the connection.
                lock (oConnection)
                {
                    reader = oCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        string sId = reader["rank_id"].ToString();
                        // Ids with no known name are shown as they are.
                        string sName = oNames.ContainsKey(sId) ? oNames[sId].ToString() : sId;
                        // SUM of durations is NULL when every duration in the group is null, so it
                        // is mapped to 0. count(*) and the case sum are never null for a non-empty
                        // group.
                        long nUsage = reader["call_usage"] is DBNull ? 0 : Convert.ToInt64(reader["call_usage"]);
                        // ShowRanking casts entries 1 to 3 to long, so these must stay Int64.
                        m_oRanking.Add(new object[] { sName, Convert.ToInt64(reader["total"]), Convert.ToInt64(reader["complete"]), nUsage });
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                oCommand.Dispose();
            }
        }

        /// <summary>
        /// Parameters come from the command's own provider, so the same code serves both databases.
        /// </summary>
        private static void AddParameter(DbCommand oCommand, string sName, object oValue)
        {
            DbParameter oParameter = oCommand.CreateParameter();
            oParameter.ParameterName = sName;
            oParameter.Value = oValue;
            oCommand.Parameters.Add(oParameter);
        }

        /// <summary>
        /// Location id (apatTag) to name. A failed lookup leaves the ids as names.
        /// </summary>
        private Hashtable GetLocationNames()
        {
            Hashtable oNames = new Hashtable();
            ArrayList oList = Common.GetLocationList(((DServer)m_oServerNode.DS).Ldap);
            for (int i = 0; i < oList.Count; i++)
            {
                // If two entries share a key, the later one overwrites the earlier.
                oNames[((ListObject)oList[i]).GetKey()] = oList[i].ToString();
            }
            return oNames;
        }

        /// <summary>
        /// Terminal id (the RDN value of the terminal entry, as DeviceSelectFrm takes it from
        /// cmatTerminalRef) to the device name (cmatOwnerName).
        /// </summary>
        private Hashtable GetTerminalNames()
        {
            Hashtable oNames = new Hashtable();
            // Any directory failure is logged and the names collected so far are returned, so the
            // ranking still shows, with raw ids.
            try
            {
                ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocTerminal)", Common.PATH_TERMINALS);
                for (int i = 0; i < oList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)oList[i];
                    // Terminals without cmatOwnerName are skipped and keep their raw id in the
                    // ranking.
                    if (oEntry.Attributes.ContainsKey("cmatOwnerName"))
                    {
                        oNames[Common.GetRdnValue(oEntry.getDn())] = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatOwnerName"]).Value;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
            }
            return oNames;
        }

        /// <summary>
        /// Runs on the UI thread. It rebuilds the table, chart, totals and labels from m_oRanking.
        /// The combo and radio buttons still hold the values the query used, because the modal
        /// dialog blocked changes.
        /// </summary>
        private void ShowRanking()
        {
            ListObject oObj = (ListObject)cbMode.SelectedItem;
            tStatistics.TableModel.Rows.Clear();
            // Zero points drops the previous bars, and ResetScale lets the Y axis fit the new
            // values.
            chart.Data.Points = 0;
            chart.AxisY.ResetScale();

            long nTotal = 0, nComplete = 0, nUsage = 0;
            for (int i = 0; i < m_oRanking.Count; i++)
            {
                object[] oRank = (object[])m_oRanking[i];
                long nRankTotal = (long)oRank[1];
                long nRankComplete = (long)oRank[2];
                // Incompletion is total minus complete: 12 calls with 9 completed gives 3.
                string[] arr = { (i + 1).ToString(), oRank[0].ToString(), nRankTotal.ToString(), nRankComplete.ToString(), (nRankTotal - nRankComplete).ToString(), oRank[3].ToString() };
                tStatistics.TableModel.Rows.Add(new Row(arr));
                if (i < CHART_RANK_COUNT)
                {
                    // The designer stacks both series, so each bar's height equals the rank's
                    // total calls.
                    chart.Data.Y[0, i] = (int)nRankComplete;
                    chart.Data.Y[1, i] = (int)(nRankTotal - nRankComplete);
                    chart.AxisX.Labels[i] = oRank[0].ToString();
                }
                nTotal += nRankTotal;
                nComplete += nRankComplete;
                nUsage += (long)oRank[3];
            }
            // Set after filling: 3 rows give 3 bars, and an empty result gives an empty chart.
            chart.Data.Points = Math.Min(m_oRanking.Count, CHART_RANK_COUNT);

            // Cells 0 and 1 keep "Total" and the blank set by the designer; only cells 2 to 5
            // change.
            tTotal.TableModel.Rows[0].Cells[2].Text = nTotal.ToString();
            tTotal.TableModel.Rows[0].Cells[3].Text = nComplete.ToString();
            tTotal.TableModel.Rows[0].Cells[4].Text = (nTotal - nComplete).ToString();
            tTotal.TableModel.Rows[0].Cells[5].Text = nUsage.ToString();

            // The report reuses this header text as its category.
            tcName.Text = rbDevice.Checked ? "Device" : "Location";
            chart.AxisX.Title.Text = tcName.Text;
            chart.Titles[0].Text = "Ranking Statistics  " + (rbInbound.Checked ? "Inbound" : "Outbound");
            // Also written into the report as its DateTime.
            lbDateTime.Text = oObj.GetId() == Common.VM_DAILY ? oDateTime.ToString("yyyy-MM-dd") : oDateTime.ToString("yyyy-MM");
        }

        private void btnStatistics_Click(object sender, EventArgs e)
        {
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Steps back one day or one month, depending on the mode, and reloads. AddMonths moves
        /// from the 31st to the last day of a shorter month.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            ListObject oObj = (ListObject)cbMode.SelectedItem;
            if (oObj.GetId() == Common.VM_DAILY)
            {
                dtpDate.Value = dtpDate.Value.AddDays(-1);
            }
            else
            {
                dtpDate.Value = dtpDate.Value.AddMonths(-1);
            }
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Mirror of btnPrev_Click, one step forward.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            ListObject oObj = (ListObject)cbMode.SelectedItem;
            if (oObj.GetId() == Common.VM_DAILY)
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
        /// Errors here are only logged; generationReport shows its own file errors.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                StatisticsReportViewer report = new StatisticsReportViewer(generationReport());
                report.Show(this);
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        private string generationReport()
        {
            // The chart is exported at width 655 so that it fits the 645-pixel report table.
            FormWindowState foreWindowState = this.WindowState;
            // The window is set to normal state first so the 655 width applies during export; both
            // state and width are restored afterwards.
            this.WindowState = FormWindowState.Normal;
            int foreWidth = this.Width;
            this.Width = 655;
            // The folder is created on demand, and chart.bmp is overwritten on each report.
            if (!Directory.Exists(Common.REPORT_FOLDER))
            {
                Directory.CreateDirectory(Common.REPORT_FOLDER);
            }
            chart.Export(FileFormat.Bitmap, Path.Combine(Common.REPORT_FOLDER, "chart.bmp"));
            this.WindowState = foreWindowState;
            this.Width = foreWidth;

            StreamWriter sw = null;
            try
            {
                // Overwrites the previous report instead of appending.
                sw = new StreamWriter(Common.REPORT_HTML_FILENAME, false);
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");
                sw.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> ");
                sw.WriteLine("<title>Ranking Statistics Report</title>");
                sw.WriteLine("</head>");
                sw.WriteLine("<body>");
                sw.WriteLine("<table border=\"0\" width=\"645\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td width=\"66%\" colspan=\"2\"><font face=\"Arial\" size=\"4\"><b>Ranking Statistics Report</b></font></td>");
                sw.WriteLine("		<td width=\"33%\">");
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
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + lbDateTime.Text + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">Ranking</font></b></td>");
                sw.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + tcName.Text + ", " + (rbInbound.Checked ? "Inbound" : "Outbound") + "</font></td>");
                sw.WriteLine("		<td height=\"20\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"18\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td colspan=\"3\">");
                // Relative source, so the image resolves only when chart.bmp sits beside the HTML
                // file.
                sw.WriteLine("		<img border=\"0\" src=\"chart.bmp\" ></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"19\" colspan=\"3\"></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("	<tr>");
                sw.WriteLine("		<td height=\"43\" colspan=\"3\">");
                sw.WriteLine("		<table border=\"1\" width=\"100%\" bordercolorlight=\"#808080\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse: collapse\">");
                sw.WriteLine("			<tr>");
                // Headers come from the shared column model, so the category header reads Location
                // or Device.
                for (int i = 0; i < cmStatistics.Columns.Count; i++)
                {
                    sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\" color=\"#FFFFFF\">" + cmStatistics.Columns[i].Text + "</font></td>");
                }
                sw.WriteLine("			</tr>");
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    Row row = tStatistics.TableModel.Rows[i];
                    sw.WriteLine("			<tr>");
                    for (int j = 0; j < row.Cells.Count; j++)
                    {
                        // Body cells pass through Common.RemoveTag; the totals cells below are
                        // written unchanged.
                        sw.WriteLine("				<td><font face=\"Arial\" style=\"font-size: 9pt\">" + Common.RemoveTag(row.Cells[j].Text) + "</font></td>");
                    }
                    sw.WriteLine("			</tr>");
                }
                sw.WriteLine("			<tr>");
                // The totals row is written last, from tTotal's single row.
                for (int j = 0; j < tTotal.TableModel.Rows[0].Cells.Count; j++)
                {
                    sw.WriteLine("				<td bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[j].Text + "</font></td>");
                }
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
                sw.WriteLine("      <p align=\"right\"><font face=\"Arial\" size=\"2\">Print Time : " + DateTime.Now.ToString() + "</font></td>");
                sw.WriteLine("	</tr>");
                sw.WriteLine("</table>");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
            // The file name is returned even if writing failed, after the error has been shown.
            return Common.REPORT_HTML_FILENAME;
        }

        /// <summary>
        /// The first load waits until the window is visible, so the progress dialog has a visible
        /// owner.
        /// </summary>
        private void RankingStatisticsFrm_Shown(object sender, EventArgs e)
        {
            LoadStatistics(DateTime.Now);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Both tables share cmStatistics, so the totals line up under the ranking columns. tmTotal
        /// gets its single row here, and ShowRanking writes into it as Rows[0]. The two chart
        /// series are stacked, completion first.
        /// </summary>
        private void InitializeComponent()
        {
            XPTable.Models.Row row1 = new XPTable.Models.Row();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnReport = new weltedex.share.CImgButton();
            this.btnStatistics = new weltedex.share.CImgButton();
            this.gbDirection = new System.Windows.Forms.GroupBox();
            this.rbOutbound = new weltedex.share.control.CRadioButton();
            this.rbInbound = new weltedex.share.control.CRadioButton();
            this.gbCategory = new System.Windows.Forms.GroupBox();
            this.rbDevice = new weltedex.share.control.CRadioButton();
            this.rbLocation = new weltedex.share.control.CRadioButton();
            this.gbViewMode = new System.Windows.Forms.GroupBox();
            this.dtpDate = new weltedex.share.control.CDateTimePicker();
            this.cbMode = new weltedex.share.control.CComboBox();
            this.chart = new ChartFX.WinForms.Chart();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlStatistics = new System.Windows.Forms.Panel();
            this.btnNext = new weltedex.share.CImgButton();
            this.btnPrev = new weltedex.share.CImgButton();
            this.lbDateTime = new System.Windows.Forms.Label();
            this.tStatistics = new weltedex.share.control.CTable();
            this.tTotal = new weltedex.share.control.CTable();
            this.cmStatistics = new XPTable.Models.ColumnModel();
            this.tcRank = new XPTable.Models.TextColumn();
            this.tcName = new XPTable.Models.TextColumn();
            this.tcNumberOfCall = new XPTable.Models.TextColumn();
            this.tcCompletionCall = new XPTable.Models.TextColumn();
            this.tcInCompletionCall = new XPTable.Models.TextColumn();
            this.tcUsage = new XPTable.Models.TextColumn();
            this.tmStatistics = new XPTable.Models.TableModel();
            this.tmTotal = new XPTable.Models.TableModel();
            this.pnlTop.SuspendLayout();
            this.gbDirection.SuspendLayout();
            this.gbCategory.SuspendLayout();
            this.gbViewMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.pnlStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnReport);
            this.pnlTop.Controls.Add(this.btnStatistics);
            this.pnlTop.Controls.Add(this.gbDirection);
            this.pnlTop.Controls.Add(this.gbCategory);
            this.pnlTop.Controls.Add(this.gbViewMode);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(768, 80);
            this.pnlTop.TabIndex = 0;
            // 
            // btnReport
            // 
            this.btnReport.AutoSize = true;
            this.btnReport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReport.NormalImage = global::cdr.Properties.Resources.Report_normal;
            this.btnReport.ClickImage = global::cdr.Properties.Resources.Report_click;
            this.btnReport.HoverImage = global::cdr.Properties.Resources.Report_hover;
            this.btnReport.Location = new System.Drawing.Point(519, 9);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(60, 65);
            this.btnReport.TabIndex = 4;
            this.btnReport.ToolTipText = "Report..";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnStatistics
            // 
            this.btnStatistics.AutoSize = true;
            this.btnStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatistics.NormalImage = global::cdr.Properties.Resources.Statistic_normal;
            this.btnStatistics.ClickImage = global::cdr.Properties.Resources.Statistic_click;
            this.btnStatistics.HoverImage = global::cdr.Properties.Resources.Statistic_hover;
            this.btnStatistics.Location = new System.Drawing.Point(453, 9);
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.Size = new System.Drawing.Size(60, 65);
            this.btnStatistics.TabIndex = 3;
            this.btnStatistics.ToolTipText = "Statistics..";
            this.btnStatistics.Click += new System.EventHandler(this.btnStatistics_Click);
            // 
            // gbDirection
            // 
            this.gbDirection.Controls.Add(this.rbOutbound);
            this.gbDirection.Controls.Add(this.rbInbound);
            this.gbDirection.Location = new System.Drawing.Point(330, 8);
            this.gbDirection.Name = "gbDirection";
            this.gbDirection.Size = new System.Drawing.Size(112, 63);
            this.gbDirection.TabIndex = 2;
            this.gbDirection.TabStop = false;
            this.gbDirection.Text = "Direction";
            // 
            // rbOutbound
            // 
            this.rbOutbound.AutoSize = true;
            this.rbOutbound.Location = new System.Drawing.Point(18, 38);
            this.rbOutbound.Name = "rbOutbound";
            this.rbOutbound.Size = new System.Drawing.Size(72, 17);
            this.rbOutbound.TabIndex = 1;
            this.rbOutbound.Text = "Outbound";
            this.rbOutbound.UseVisualStyleBackColor = true;
            // 
            // rbInbound
            // 
            this.rbInbound.AutoSize = true;
            this.rbInbound.Checked = true;
            this.rbInbound.Location = new System.Drawing.Point(18, 19);
            this.rbInbound.Name = "rbInbound";
            this.rbInbound.Size = new System.Drawing.Size(64, 17);
            this.rbInbound.TabIndex = 0;
            this.rbInbound.TabStop = true;
            this.rbInbound.Text = "Inbound";
            this.rbInbound.UseVisualStyleBackColor = true;
            // 
            // gbCategory
            // 
            this.gbCategory.Controls.Add(this.rbDevice);
            this.gbCategory.Controls.Add(this.rbLocation);
            this.gbCategory.Location = new System.Drawing.Point(216, 8);
            this.gbCategory.Name = "gbCategory";
            this.gbCategory.Size = new System.Drawing.Size(100, 63);
            this.gbCategory.TabIndex = 1;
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
            // 
            // gbViewMode
            // 
            this.gbViewMode.Controls.Add(this.dtpDate);
            this.gbViewMode.Controls.Add(this.cbMode);
            this.gbViewMode.Location = new System.Drawing.Point(10, 8);
            this.gbViewMode.Name = "gbViewMode";
            this.gbViewMode.Size = new System.Drawing.Size(192, 62);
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
            // chart
            // 
            this.chart.AllSeries.Gallery = ChartFX.WinForms.Gallery.Bar;
            this.chart.AxisX.Title.Text = "Location";
            this.chart.AxisY.Title.Text = "Number of Call";
            ChartFX.WinForms.Adornments.GradientBackground gradientBackground1 = new ChartFX.WinForms.Adornments.GradientBackground();
            gradientBackground1.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(243)))));
            this.chart.Background = gradientBackground1;
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.Simple, System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(125)))), ((int)(((byte)(138))))));
            this.chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.chart.Location = new System.Drawing.Point(0, 80);
            this.chart.Name = "chart";
            this.chart.Palette = "Nature.Adventure";
            this.chart.RandomData.Series = 2;
            ChartFX.WinForms.SeriesAttributes seriesAttributes1 = new ChartFX.WinForms.SeriesAttributes();
            seriesAttributes1.Color = System.Drawing.Color.SkyBlue;
            seriesAttributes1.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes1.Stacked = true;
            seriesAttributes1.Text = "Completion Call";
            ChartFX.WinForms.SeriesAttributes seriesAttributes2 = new ChartFX.WinForms.SeriesAttributes();
            seriesAttributes2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            seriesAttributes2.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes2.Stacked = true;
            seriesAttributes2.Text = "InCompletion Call";
            this.chart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] {
            seriesAttributes1,
            seriesAttributes2});
            this.chart.Size = new System.Drawing.Size(768, 222);
            this.chart.TabIndex = 1;
            ChartFX.WinForms.TitleDockable titleDockable1 = new ChartFX.WinForms.TitleDockable();
            titleDockable1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleDockable1.Text = "Ranking Statistics";
            this.chart.Titles.AddRange(new ChartFX.WinForms.TitleDockable[] {
            titleDockable1});
            this.chart.View3D.Depth = 40;
            this.chart.View3D.Enabled = true;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 302);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(768, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // pnlStatistics
            // 
            this.pnlStatistics.Controls.Add(this.btnNext);
            this.pnlStatistics.Controls.Add(this.btnPrev);
            this.pnlStatistics.Controls.Add(this.tTotal);
            this.pnlStatistics.Controls.Add(this.lbDateTime);
            this.pnlStatistics.Controls.Add(this.tStatistics);
            this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatistics.Location = new System.Drawing.Point(0, 305);
            this.pnlStatistics.Name = "pnlStatistics";
            this.pnlStatistics.Size = new System.Drawing.Size(768, 233);
            this.pnlStatistics.TabIndex = 2;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.NormalImage = global::cdr.Properties.Resources.우_normal;
            this.btnNext.ClickImage = global::cdr.Properties.Resources.우_click;
            this.btnNext.HoverImage = global::cdr.Properties.Resources.우_hover;
            this.btnNext.Location = new System.Drawing.Point(700, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(57, 27);
            this.btnNext.TabIndex = 4;
            this.btnNext.ToolTipText = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.NormalImage = global::cdr.Properties.Resources.좌_normal;
            this.btnPrev.ClickImage = global::cdr.Properties.Resources.좌_click;
            this.btnPrev.HoverImage = global::cdr.Properties.Resources.좌_hover;
            this.btnPrev.Location = new System.Drawing.Point(10, 8);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(57, 27);
            this.btnPrev.TabIndex = 3;
            this.btnPrev.ToolTipText = "Previous";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // lbDateTime
            // 
            this.lbDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDateTime.Location = new System.Drawing.Point(67, 8);
            this.lbDateTime.Name = "lbDateTime";
            this.lbDateTime.Size = new System.Drawing.Size(633, 27);
            this.lbDateTime.TabIndex = 2;
            this.lbDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tStatistics
            // 
            this.tStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tStatistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tStatistics.ColumnModel = this.cmStatistics;
            this.tStatistics.FullRowSelect = true;
            this.tStatistics.GridLines = XPTable.Models.GridLines.Both;
            this.tStatistics.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tStatistics.Location = new System.Drawing.Point(10, 41);
            this.tStatistics.Name = "tStatistics";
            this.tStatistics.NoItemsText = "";
            this.tStatistics.Size = new System.Drawing.Size(747, 153);
            this.tStatistics.TabIndex = 0;
            this.tStatistics.TableModel = this.tmStatistics;
            // 
            // tTotal
            // 
            this.tTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tTotal.ColumnModel = this.cmStatistics;
            this.tTotal.GridLines = XPTable.Models.GridLines.Both;
            this.tTotal.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tTotal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tTotal.Location = new System.Drawing.Point(10, 200);
            this.tTotal.Name = "tTotal";
            this.tTotal.NoItemsText = "";
            this.tTotal.Scrollable = false;
            this.tTotal.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.tTotal.SelectionForeColor = System.Drawing.Color.Black;
            this.tTotal.Size = new System.Drawing.Size(747, 21);
            this.tTotal.TabIndex = 1;
            this.tTotal.TableModel = this.tmTotal;
            // 
            // cmStatistics
            // 
            this.cmStatistics.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcRank,
            this.tcName,
            this.tcNumberOfCall,
            this.tcCompletionCall,
            this.tcInCompletionCall,
            this.tcUsage});
            // 
            // tcRank
            // 
            this.tcRank.Editable = false;
            this.tcRank.Sortable = false;
            this.tcRank.Text = "Rank";
            this.tcRank.Width = 60;
            // 
            // tcName
            // 
            this.tcName.Editable = false;
            this.tcName.Sortable = false;
            this.tcName.Text = "Location";
            this.tcName.Width = 180;
            // 
            // tcNumberOfCall
            // 
            this.tcNumberOfCall.Editable = false;
            this.tcNumberOfCall.Sortable = false;
            this.tcNumberOfCall.Text = "Number of Call";
            this.tcNumberOfCall.Width = 110;
            // 
            // tcCompletionCall
            // 
            this.tcCompletionCall.Editable = false;
            this.tcCompletionCall.Sortable = false;
            this.tcCompletionCall.Text = "Completion Call";
            this.tcCompletionCall.Width = 110;
            // 
            // tcInCompletionCall
            // 
            this.tcInCompletionCall.Editable = false;
            this.tcInCompletionCall.Sortable = false;
            this.tcInCompletionCall.Text = "InCompletion Call";
            this.tcInCompletionCall.Width = 110;
            // 
            // tcUsage
            // 
            this.tcUsage.Editable = false;
            this.tcUsage.Sortable = false;
            this.tcUsage.Text = "Call Usage (sec)";
            this.tcUsage.Width = 130;
            // 
            // tmTotal
            // 
            this.tmTotal.RowHeight = 19;
            row1.Cells.AddRange(new XPTable.Models.Cell[] {
            new XPTable.Models.Cell("Total"),
            new XPTable.Models.Cell(""),
            new XPTable.Models.Cell("0"),
            new XPTable.Models.Cell("0"),
            new XPTable.Models.Cell("0"),
            new XPTable.Models.Cell("0")});
            row1.Editable = false;
            this.tmTotal.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
            // 
            // RankingStatisticsFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 538);
            this.Controls.Add(this.pnlStatistics);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RankingStatisticsFrm";
            this.Shown += new System.EventHandler(this.RankingStatisticsFrm_Shown);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.gbDirection.ResumeLayout(false);
            this.gbDirection.PerformLayout();
            this.gbCategory.ResumeLayout(false);
            this.gbCategory.PerformLayout();
            this.gbViewMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.pnlStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tTotal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
