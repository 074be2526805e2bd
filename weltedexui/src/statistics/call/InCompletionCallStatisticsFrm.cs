/*
 * Queries the call table of one server node for a chosen day or month, turns the per-cause counts
 * into failed-call figures per hour or per day, and shows them in a grid, a totals row, a bar
 * chart and an optional HTML report. A load starts in a LoadStatistics overload. The two filter
 * overloads set the location ids or terminal-id lists and then call the date overload, which
 * stores the date in a field, starts a background thread and blocks in a modal progress dialog.
 * That thread only marshals Execute back to the UI thread. There Execute builds the SQL from the
 * shared filter fields and writes counts into the rows that InitTableData prepared. It then takes
 * the chart points and totals from the grid text, and in its finally block turns scrolling back on
 * and posts closeProgress to end the dialog. generationReport later reads the grid cells, the date
 * label, the first column heading and the saved From and To names, so a report reflects the last
 * completed load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Threading;


using Npgsql;

using XPTable.Models;
using XPTable.Events;
using XPTable.Sorting;
using XPTable.Renderers;

using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using cdr.ui.statistics.call.prop;
using cdr.ui.statistics.call.report;

namespace weltedex.ui.statistics.call
{
	/// <summary>
	/// Form that counts failed calls per hour of one day or per day of one month for a single
	/// server node, and shows them as a stacked bar chart, a table, a totals row and an HTML
	/// report.
	/// </summary>
	public class InCompletionCallStatisticsFrm : System.Windows.Forms.Form
	{
		#region Component
		private System.Windows.Forms.Panel pnlTop;
		/// <summary>
		/// Execute writes seven series per point into it, one for each of grid columns 2 to 8.
		/// ClearChart sets its point count to zero, and the count is set to the number of grid rows
		/// after a successful read.
		/// </summary>
		private ChartFX.WinForms.Chart chart;
        private GroupBox gbViewMode;
		/// <summary>
		/// Its value is the date that the Statistics, Prev and Next buttons pass to LoadStatistics.
		/// In daily mode its text also becomes the date label after a load.
		/// </summary>
		private weltedex.share.control.CDateTimePicker dtpDate;
		/// <summary>
		/// Holds the ListObject items built by initCombo. Execute, btnPrev and btnNext cast
		/// SelectedItem to ListObject without a check, so every item must be one.
		/// </summary>
		private weltedex.share.control.CComboBox cbMode;
		private System.Windows.Forms.Panel pnlStatistics;
		/// <summary>
		/// Rebuilt by InitTableData on each load. Its cell text is the only store of the per-bucket
		/// counts, and the chart loop, the totals and the report all parse it back from there.
		/// </summary>
		private weltedex.share.control.CTable tStatistics;
		/// <summary>
		/// Shared by tStatistics and tTotal, so both tables have the same nine columns in the same
		/// order.
		/// </summary>
		private ColumnModel cmStatistics;
		/// <summary>
		/// Heading of column 0. Execute renames it to "Hour" or "Day", and the report copies its
		/// text as its first heading.
		/// </summary>
		private TextColumn tcTime;
        /// <summary>
        /// Despite its name, this column carries the "No Answer" heading, which is grid column 2
        /// and chart series 0.
        /// </summary>
        private TextColumn tcDuration;
		private TableModel tmStatistics;
        private GroupBox gbTarget;
        private Label label3;
        /// <summary>
        /// Read-only. Clicking it opens a picker. Its text goes into the chart title and is saved
        /// for the report, and in location mode its Tag carries the chosen location id.
        /// </summary>
        private weltedex.share.control.CTextBox tbFrom;
        private Label label4;
        /// <summary>
        /// The called-side counterpart of tbFrom, with the same Text and Tag roles.
        /// </summary>
        private weltedex.share.control.CTextBox tbTo;
		/// <summary>
		/// Shows the single totals row held by tmTotal. Cell 0 is the fixed label, and cells 1 to 8
		/// are overwritten after each successful read.
		/// </summary>
		private weltedex.share.control.CTable tTotal;
		private TableModel tmTotal;
		private TextColumn textColumn1;
		private TextColumn textColumn2;
		private TextColumn textColumn3;
		private TextColumn textColumn4;
		private TextColumn textColumn5;
		private TextColumn textColumn6;
		private TextColumn textColumn7;
		private Splitter splitter1;
        private GroupBox gbCategory;
        /// <summary>
        /// The two radio buttons pick which filter fields Execute applies: location ids or
        /// terminal-id lists. Both are wired to rbLocation_CheckedChanged.
        /// </summary>
        private weltedex.share.control.CRadioButton rbDevice;
        private weltedex.share.control.CRadioButton rbLocation;
        private CImgButton btnReport;
        private CImgButton btnStatistics;
        private CImgButton btnNext;
        private CImgButton btnPrev;
        /// <summary>
        /// Its designer text is replaced with an empty string in the constructor. Execute sets it
        /// only after a successful read, and the report prints it as the DateTime row.
        /// </summary>
        private Label lbDateTime;

        /// <summary>
        /// A private event. The constructor subscribes Form_OnUpdateEnded before any load can
        /// start, so the direct raise in Execute's finally block always has a target.
        /// </summary>
        private event OnUpdateEnded m_oUpdateEnded;
        /// <summary>
        /// The delegate instance that Form_OnUpdateEnded hands to BeginInvoke when it runs off the
        /// UI thread.
        /// </summary>
        private OnUpdateEnded m_oInvokeUpdateEnded;

        /// <summary>
        /// In this form it is used only to call InitDB when the user agrees to reconnect.
        /// </summary>
        private MainFrm m_oParent = null;
        /// <summary>
        /// Used for the window title, the node_ip filter, the pickers and the close notification.
        /// The constructor dereferences it without a check, so it must be non-null when the form is
        /// built.
        /// </summary>
        private MenuNode m_oServerNode = null;

        /// <summary>
        /// A location id kept as text. "0", or any value of 0 or below, means every location.
        /// Execute runs it through int.Parse and puts it into the SQL, so it must stay numeric.
        /// </summary>
        string m_sFromLocationId = "0";
        string m_sToLocationId = "0";
        /// <summary>
        /// Terminal ids for the calling side. Each item's ToString becomes one calling_terminal_id
        /// term in an OR group. An empty list means no caller filter. The device overload of
        /// LoadStatistics may replace this list with the caller's list.
        /// </summary>
        ArrayList m_oFromTerminalId = new ArrayList();
        ArrayList m_oToTerminalId = new ArrayList();
        /// <summary>
        /// The From and To names saved when a load succeeds. The report prints these, not the
        /// current text boxes.
        /// </summary>
        string m_sFromName = "<ALL>";
        string m_sToName = "<ALL>";

        /// <summary>
        /// Carries the requested date from LoadStatistics to Execute. The initial value is always
        /// overwritten before Execute reads it, and the name matches LoadStatistics' parameter,
        /// which is why the assignment there uses "this.".
        /// </summary>
        private DateTime oDateTime = DateTime.Now;

        /// <summary>
        /// Non-null only while a progress dialog is open. closeProgress closes the dialog and sets
        /// this back to null.
        /// </summary>
        private LoadingProgressDlg m_oProgress = null;

        /// <summary>
        /// Raised by LoadStatistics before the thread starts and cleared by closeProgress.
        /// </summary>
        private bool m_bSearching = false;

        private System.ComponentModel.IContainer components = null;

		#endregion
		#region INIT & DISPOSE ---------------------------------------------
		/// <summary>
		/// oServerNode must not be null. The title line below, the node_ip filter in Execute and
		/// both pickers all dereference it.
		/// </summary>
		public InCompletionCallStatisticsFrm( MainFrm oParent, MenuNode oServerNode )
		{
			m_oParent = oParent;

            m_oServerNode = oServerNode;

			// Windows Form Designer support
			InitializeComponent();

			// Must follow InitializeComponent because cbMode is created there. Selecting index 0
			// makes daily mode the starting mode.
			initCombo();
			// Starts the picker on today's date. Nothing loads until a button or a LoadStatistics
			// call asks for it.
			dtpDate.Value = DateTime.Now;
			// Clears the designer's placeholder date. The label stays blank until the first
			// successful load, and before then the report shows an empty DateTime row.
			lbDateTime.Text = "";

			// 그라디언트 헤더 설정.
            GradientHeaderRenderer renderer = new GradientHeaderRenderer();
			// Only the statistics grid gets the gradient header. tTotal shares the columns but
			// hides its header.
			tStatistics.HeaderRenderer = renderer;
			renderer.Font = new Font( "Microsoft Sans Serif", 8F );

            // The first delegate is raised from Execute's finally block. The second is the target
            // that BeginInvoke posts to the UI thread.
            this.m_oUpdateEnded += new OnUpdateEnded(Form_OnUpdateEnded);
            this.m_oInvokeUpdateEnded += new OnUpdateEnded(Form_OnInvokeUpdateEnded);

            // Takes the node text up to its last '(' as the server name, so "Node A (x)" becomes
            // "Node A ". The node text has to contain '(' or Substring receives -1 and throws.
            this.Text = this.Text + " - " + 
                m_oServerNode.Text.Substring( 0, m_oServerNode.Text.LastIndexOf('(') );
		}

        /// <summary>
        /// Raised at the end of Execute. Scrolling is switched back on, through BeginInvoke when
        /// called from another thread, because Execute turned it off before filling the table.
        /// </summary>
        private void Form_OnUpdateEnded()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(this.m_oInvokeUpdateEnded);
            }
            else
            {
                // Execute itself runs on the UI thread after its Invoke, so when it raises the
                // event from its finally block, this direct branch is the one taken.
                Form_OnInvokeUpdateEnded();
            }
        }

        private void Form_OnInvokeUpdateEnded()
        {
            // Reverses the Scrollable = false set at the start of Execute. It runs after a failed
            // load too, because the event is raised from the finally block.
            tStatistics.Scrollable = true;
        }

        /// <summary>
        /// Tells the owning node that this form is gone, so it can drop its reference to the form.
        /// </summary>
        private void InCompletionCallStatisticsFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The cast assumes the node's Forms object is a DsForm. Any other type would throw
            // while the form is closing.
            if (m_oServerNode != null)
            {
                ((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveInCompletionCallStatisticsFrm();
            }
        }

		/// <summary>
		/// The id of each item is the mode that Execute, btnPrev and btnNext test: 0 means one day
		/// grouped by hour, 1 means one month grouped by day.
		/// </summary>
		private void initCombo()
		{
			// Clearing first keeps a repeated call from duplicating the two modes.
			cbMode.Items.Clear();
            cbMode.Items.Add(new ListObject(0, "Daily"));
            cbMode.Items.Add(new ListObject(1, "Monthly"));

            // No change handler is attached to cbMode in InitializeComponent, so changing the mode
            // takes effect only at the next load.
            cbMode.SelectedIndex = 0;
		}

		protected override void Dispose( bool disposing )
		{
			// Follows the standard dispose pattern: owned components are released only on an
			// explicit Dispose, and base.Dispose then releases the form and its child controls.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion INIT & DISPOSE ------------------------------------------
		#region For *.cs

        /// <summary>
        /// In Location mode the picker writes the chosen location id into tbFrom.Tag, and that id
        /// becomes the filter. In Device mode the picker fills m_oFromTerminalId directly through
        /// the ref argument.
        /// </summary>
        private void tbFrom_Click(object sender, EventArgs e)
        {
            // The Category radio buttons decide which picker opens. Each picker fills its own kind
            // of filter state.
            if (rbLocation.Checked)
            {
                LocationSelectFrm frm = new LocationSelectFrm(ref tbFrom, m_oServerNode);
                // ShowDialog blocks until the picker closes, so Tag is read only after the choice
                // has been made.
                frm.ShowDialog(this);

                // A null Tag (nothing picked) keeps the previous id. The id "0" means every
                // location.
                if (tbFrom.Tag != null)
                {
                    // Execute later passes this text to int.Parse, so the picker's Tag must hold a
                    // numeric id.
                    m_sFromLocationId = tbFrom.Tag.ToString();
                }
            }
            else if (rbDevice.Checked)
            {
                // Because the list is passed by ref, the picker may fill m_oFromTerminalId or
                // replace it outright. Nothing is read back here.
                DeviceSelectFrm frm = new DeviceSelectFrm(ref tbFrom, ref m_oFromTerminalId, m_oServerNode);
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Mirrors tbFrom_Click for the called side, filling tbTo.Tag or m_oToTerminalId.
        /// </summary>
        private void tpTo_Click(object sender, EventArgs e)
        {
            if (rbLocation.Checked)
            {
                LocationSelectFrm frm = new LocationSelectFrm(ref tbTo, m_oServerNode);
                frm.ShowDialog(this);

                if (tbTo.Tag != null)
                {
                    // Same rules as the calling side: a null Tag keeps the old id, and the stored
                    // text must parse as an integer.
                    m_sToLocationId = tbTo.Tag.ToString();
                }
            }
            else if (rbDevice.Checked)
            {
                DeviceSelectFrm frm = new DeviceSelectFrm(ref tbTo, ref m_oToTerminalId, m_oServerNode);
                frm.ShowDialog(this);
            }
        }

		/// <summary>
		/// 전체시간 테이블을 초기화한다.
		/// </summary>
		private void InitTableData( int nType )
		{
			// Builds the empty grid with one row per hour (0 to 23) or per day (1 to 31). Every
			// month gets 31 rows, so days a month lacks show zeros. Columns are: label, failed
			// total, no answer, busy, not allowed, destination not obtainable, trunks busy, call
			// cancelled, others.
			tStatistics.TableModel.Rows.Clear();

			// Mode 0 gets the hourly layout. Any other mode gets the monthly one.
			if( nType == 0 )
			{
				for( int i = 0; i < 24; i++ )
				{
					// Hour labels are not zero-padded, so rows read "0:00", "7:00" and "13:00".
					// The chart axis reuses these labels.
					Row r = new Row
						(
						new string[] {i + ":00", "0", "0",
										"0", "0", "0", "0", 
										"0", "0"}
						);
					tStatistics.TableModel.Rows.Add( r );
				}
			}
			else
			{
				for( int i = 0; i < 31; i++ )
				{
					// Day labels run from "1" to "31", so a row index plus one is the day of the
					// month.
					Row r = new Row
						(
						new string[] {(i + 1).ToString(), "0", "0",
										"0", "0", "0", "0", 
										"0", "0"}
						);
					tStatistics.TableModel.Rows.Add( r );
				}
			}
		}

        /// <summary>
        /// Opens the statistics for one location as either the caller or the callee, then loads
        /// today. The other side is reset to "&lt;ALL&gt;". A direction other than inbound or
        /// outbound leaves both sides at "&lt;ALL&gt;".
        /// </summary>
        public void LoadStatistics(CallDirection oCallDirection, string sLocationName, string sLocationId)
        {
            // Checking the radio first lets its CheckedChanged reset run now, before the ids below
            // are set. The reset would otherwise wipe them.
            rbLocation.Checked = true;
            // Resetting here is needed when rbLocation was already checked, since the
            // CheckedChanged reset does not fire then.
            m_sFromLocationId = "0";
            m_sToLocationId = "0";
            tbTo.Text = "<ALL>";
            tbFrom.Text = "<ALL>";
            if (oCallDirection == CallDirection.cdInbound)
            {
                // Inbound fills the called side. With id "12" and the From id left at "0", Execute
                // takes the called-only branch and adds " and called_loc_id = 12".
                tbTo.Text = sLocationName;
                m_sToLocationId = sLocationId;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                // Outbound fills the calling side instead, so Execute's calling-only branch
                // filters on calling_loc_id.
                tbFrom.Text = sLocationName;
                m_sFromLocationId = sLocationId;
            }

            // Loads the current date. dtpDate is not moved to it.
            LoadStatistics(DateTime.Now);
        }

        /// <summary>
        /// Device version of the overload above. The caller's list itself is stored, not a copy, so
        /// later Clear calls on the field also empty the caller's list.
        /// </summary>
        public void LoadStatistics(CallDirection oCallDirection, string sDeviceName, ArrayList oTerminalIds)
        {
            // This is set first for the same reason as in the location overload: the
            // CheckedChanged reset must run before the terminal lists are assigned.
            rbDevice.Checked = true;
            // As in the location overload, these clears matter when Device was already checked and
            // no CheckedChanged reset ran.
            m_oFromTerminalId.Clear();
            m_oToTerminalId.Clear();
            tbTo.Text = "<ALL>";
            tbFrom.Text = "<ALL>";
            if (oCallDirection == CallDirection.cdInbound)
            {
                tbTo.Text = sDeviceName;
                // Inbound puts the terminals on the called side, where Execute turns them into a
                // called_terminal_id OR group.
                m_oToTerminalId = oTerminalIds;
            }
            else if (oCallDirection == CallDirection.cdOutbound)
            {
                tbFrom.Text = sDeviceName;
                m_oFromTerminalId = oTerminalIds;
            }

            LoadStatistics(DateTime.Now);
        }

		/// <summary>
		/// Starts a background thread that hands the query to the UI thread, and shows a modal
		/// progress dialog while it works.
		/// When no database manager exists, it offers to reconnect and closes the form if the user
		/// refuses.
		/// </summary>
		public void LoadStatistics( DateTime oDateTime )
		{
			// Common.DM is the shared database manager used by Execute. Without it no query can
			// run, so no thread is started.
			if( weltedex.comm.Common.DM == null )
			{
				DialogResult oRes = MessageBox.Show(
                    this, 
					"Database server '" + weltedex.comm.Common.DB_HOST + ":" + weltedex.comm.Common.DB_PORT + 
					"' is down or unavailable. Reconnect database server?", 
                    "Reconnect", 
					MessageBoxButtons.OKCancel, 
					MessageBoxIcon.Exclamation
					);
				if( oRes == DialogResult.OK )
				{
					// The main form rebuilds the connection. The load is retried only if DM now
					// exists. Otherwise the method returns, and the form stays open with its
					// previous contents.
					m_oParent.InitDB();
					if( weltedex.comm.Common.DM != null )
						LoadStatistics( oDateTime );
				}
				else
				{
                    // Refusing the reconnect closes this statistics form.
                    this.Close();
				}
			}
			else
			{
                // Set before the thread starts. Execute clears the flag only when it closes the
                // dialog, so the dialog is skipped if the flag is already false by the time it is
                // checked.
                m_bSearching = true;
                // The field carries the requested date to Execute, which builds its where clause
                // from Year, Month and Day.
                this.oDateTime = oDateTime;
               

				// split thread
				Thread threadL = new Thread( new ThreadStart( Execute ) );
				// As a background thread, the query does not keep the process alive after the main
				// window exits.
				threadL.IsBackground = true;
				threadL.Name = "Call Usage Statistics Execute";
				// The thread's only work is to marshal Execute to the UI thread, so the query and
				// all control updates run there.
				threadL.Start();

                if ( m_bSearching )
                {
                    // A new dialog is created for each load. closeProgress later closes it and
                    // clears the reference.
                    m_oProgress = new LoadingProgressDlg();
                    // ShowDialog keeps this method from returning until the dialog closes. Its
                    // message loop is what runs the Execute call marshalled by the thread, and
                    // later the closeProgress posted by Execute.
                    m_oProgress.ShowDialog(this);
                }
			}
		}

        /// <summary>
        /// Setting Points to 0 drops every bar before a new load, and ResetScale lets the Y axis
        /// fit the new maxima. Failures are only traced.
        /// </summary>
        public void ClearChart()
        {
            try
            {
                chart.Data.Points = 0;
                chart.AxisY.ResetScale();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

		/// <summary>
		/// 통계를 표시한다.
		/// </summary>
		private void Execute()
		{
			// Controls may only be used on the UI thread, which is pumping the progress dialog.
			if( this.InvokeRequired )
			{
				// Invoke waits until the UI thread has run Execute to the end. The return keeps
				// the background thread from running the body a second time.
				this.Invoke( new ThreadStart( Execute ) );
				return;
			}

			// The cast relies on initCombo having selected an item, which it does at construction.
			ListObject oType = (ListObject)cbMode.SelectedItem;

			// Scrolling stays off while rows are replaced. Form_OnUpdateEnded turns it back on.
			tStatistics.Scrollable = false;

			// Rows are rebuilt before the query, so every bucket starts at "0", and buckets that
			// get no result row keep those zeros.
			InitTableData( oType.GetId() );
			// Clearing the chart first means a failed load leaves an empty chart rather than the
			// previous bars.
			ClearChart();

			// These running totals are added up from the grid text in the chart loop, not from the
			// reader.
			double totalSum = 0, noAnswerSum = 0, busySum = 0, unAllowSum = 0, dnoSum = 0, busyTrunkSum = 0, cancelSum = 0, othersSum = 0;

			// groupColumn is placed straight inside extract('...'), so it only ever holds one of
			// the two field names set below.
			string groupColumn = "";
			string whereColumn = "";
            // sql starts as the unfiltered query below and is replaced only when a filter branch
            // matches.
            string sql = "";

			if( oType.GetId() == 0 )
			{
				groupColumn = "hour";
                // Daily mode groups by extract('hour'), which gives 0 to 23 and matches the row
                // index directly. Monthly mode groups by extract('day'), which gives 1 to 31 and
                // is shifted down by one below.
                whereColumn = " where call_year=" + oDateTime.Year + " and call_month=" + oDateTime.Month + " and call_day=" + oDateTime.Day;
			
			}
			else
			{
				groupColumn = "day";
                // Monthly mode leaves out call_day, so every call of the month is read and grouped
                // by day.
                whereColumn = " where call_year=" + oDateTime.Year + " and call_month=" + oDateTime.Month;
			}

            // Restricts the query to this server node. Single quotes in the host are doubled so
            // the literal stays closed, and a null host becomes an empty string.
            whereColumn = whereColumn + " and node_ip='" + (((DServer)m_oServerNode.DS).CM.Host ?? "").Replace("'", "''") + "'";

            // The inner query groups by bucket and cause, so each inner row has exactly one
            // non-null CASE column holding its count. The outer sum then merges those rows into
            // one row per bucket. A sum over only nulls returns NULL, which reaches the reader as
            // DBNull, and DBNull prints as an empty string. The empty-string checks further down
            // rely on this. "total" counts every cause except 0. This unfiltered query is used
            // when both sides are "all".
            sql = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  " +
                 "from  " +
                 "( select T1.day_domain as day_domain, " +
                     "        sum(T1.no_answer) as no_answer,  " +
                     "        sum(T1.not_answer) as not_answer, " +
                     "	   sum(T1.busy) as busy, " +
                     "	   sum(T1.not_allowed) as not_allowed, " +
                     "	   sum(T1.dest_not_obt) as dest_not_obt, " +
                     "	   sum(T1.trunk_busy) as trunk_busy, " +
                     "	   sum(T1.call_cancelled) as call_cancelled, " +
                     "	   sum(T1.total) as total, " +
                     "sum(T1.normal) as normal, " +
                     "sum(T1.pickup) as pickup,  " +
                     "sum(T1.conference) as conference, " +
                     "sum(T1.park) as park,  " +
                     "sum(T1.transfer) as transfer, " +
                     "sum(T1.accp) as accp " +
                     "from " +
                     "  (select extract('" + groupColumn + "' from call_datetime) as day_domain, " +
                     "  case when call_state_cause <> 0 then  count(call_state_cause) end as total, " +
                     "    case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                     "    case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                     "    case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                     "    case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                     "    case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                     "    case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                     "    case when call_state_cause = 214 then count(call_state_cause) end as no_answer," +
                     "    case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                     "case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                     "    case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                     "    case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                     "    case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                     "    case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                     "    from \"T_Call_Info\" " +
                     "   " + whereColumn + "" +
                     " group by day_domain, call_state_cause " +
                     "    ) as T1  " +
                     "    group by T1.day_domain " +
                 ") as T2 order by T2.day_domain asc; ";

            // Id "0" (or any value of 0 or below) means no filter for that side. When both sides
            // are 0 or below, the unfiltered query above stays in place. int.Parse throws on text
            // that is not a number.
            if (rbLocation.Checked)
            {
                // Both ids positive: both sides are filtered. For example, From 3 and To 7 add "
                // and calling_loc_id = 3 and called_loc_id=7" after the node and date conditions.
                if (int.Parse( m_sFromLocationId ) > 0 && int.Parse( m_sToLocationId ) > 0)
                {
                    sql = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  " +
                 "from  " +
                 "( select T1.day_domain as day_domain, " +
                     "        sum(T1.no_answer) as no_answer,  " +
                     "        sum(T1.not_answer) as not_answer, " +
                     "	   sum(T1.busy) as busy, " +
                     "	   sum(T1.not_allowed) as not_allowed, " +
                     "	   sum(T1.dest_not_obt) as dest_not_obt, " +
                     "	   sum(T1.trunk_busy) as trunk_busy, " +
                     "	   sum(T1.call_cancelled) as call_cancelled, " +
                     "	   sum(T1.total) as total, " +
                     "sum(T1.normal) as normal, " +
                     "sum(T1.pickup) as pickup,  " +
                     "sum(T1.conference) as conference, " +
                     "sum(T1.park) as park,  " +
                     "sum(T1.transfer) as transfer, " +
                     "sum(T1.accp) as accp " +
                     "from " +
                     "  (select extract('" + groupColumn + "' from call_datetime) as day_domain, " +
                     "  case when call_state_cause <> 0 then  count(call_state_cause) end as total, " +
                     "    case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                     "    case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                     "    case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                     "    case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                     "    case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                     "    case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                     "    case when call_state_cause = 214 then count(call_state_cause) end as no_answer," +
                     "    case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                     "case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                     "    case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                     "    case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                     "    case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                     "    case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                     "    from \"T_Call_Info\" " +
                     "   " + whereColumn + "" +
                     " and calling_loc_id = " + m_sFromLocationId + 
                     " and called_loc_id=" + m_sToLocationId +
                     " group by day_domain, call_state_cause " +
                     "    ) as T1  " +
                     "    group by T1.day_domain " +
                 ") as T2 order by T2.day_domain asc; ";
                }
                else if (int.Parse( m_sFromLocationId ) <= 0 && int.Parse(m_sToLocationId) > 0)
                {
                    // Only the called side is set, so only called_loc_id is restricted and any
                    // caller location counts.
                    sql = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  " +
                 "from  " +
                 "( select T1.day_domain as day_domain, " +
                     "        sum(T1.no_answer) as no_answer,  " +
                     "        sum(T1.not_answer) as not_answer, " +
                     "	   sum(T1.busy) as busy, " +
                     "	   sum(T1.not_allowed) as not_allowed, " +
                     "	   sum(T1.dest_not_obt) as dest_not_obt, " +
                     "	   sum(T1.trunk_busy) as trunk_busy, " +
                     "	   sum(T1.call_cancelled) as call_cancelled, " +
                     "	   sum(T1.total) as total, " +
                     "sum(T1.normal) as normal, " +
                     "sum(T1.pickup) as pickup,  " +
                     "sum(T1.conference) as conference, " +
                     "sum(T1.park) as park,  " +
                     "sum(T1.transfer) as transfer, " +
                     "sum(T1.accp) as accp " +
                     "from " +
                     "  (select extract('" + groupColumn + "' from call_datetime) as day_domain, " +
                     "  case when call_state_cause <> 0 then  count(call_state_cause) end as total, " +
                     "    case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                     "    case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                     "    case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                     "    case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                     "    case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                     "    case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                     "    case when call_state_cause = 214 then count(call_state_cause) end as no_answer," +
                     "    case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                     "case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                     "    case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                     "    case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                     "    case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                     "    case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                     "    from \"T_Call_Info\" " +
                     "   " + whereColumn + "" +
                     " and called_loc_id = " + m_sToLocationId +
                     " group by day_domain, call_state_cause " +
                     "    ) as T1  " +
                     "    group by T1.day_domain " +
                 ") as T2 order by T2.day_domain asc; ";
                }
                else if (int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) <= 0)
                {
                    // Only the calling side is set, so only calling_loc_id is restricted and any
                    // called location counts.
                    sql = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  " +
                 "from  " +
                 "( select T1.day_domain as day_domain, " +
                     "        sum(T1.no_answer) as no_answer,  " +
                     "        sum(T1.not_answer) as not_answer, " +
                     "	   sum(T1.busy) as busy, " +
                     "	   sum(T1.not_allowed) as not_allowed, " +
                     "	   sum(T1.dest_not_obt) as dest_not_obt, " +
                     "	   sum(T1.trunk_busy) as trunk_busy, " +
                     "	   sum(T1.call_cancelled) as call_cancelled, " +
                     "	   sum(T1.total) as total, " +
                     "sum(T1.normal) as normal, " +
                     "sum(T1.pickup) as pickup,  " +
                     "sum(T1.conference) as conference, " +
                     "sum(T1.park) as park,  " +
                     "sum(T1.transfer) as transfer, " +
                     "sum(T1.accp) as accp " +
                     "from " +
                     "  (select extract('" + groupColumn + "' from call_datetime) as day_domain, " +
                     "  case when call_state_cause <> 0 then  count(call_state_cause) end as total, " +
                     "    case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                     "    case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                     "    case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                     "    case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                     "    case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                     "    case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                     "    case when call_state_cause = 214 then count(call_state_cause) end as no_answer," +
                     "    case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                     "case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                     "    case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                     "    case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                     "    case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                     "    case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                     "    from \"T_Call_Info\" " +
                     "   " + whereColumn + "" +
                     " and calling_loc_id = " + m_sFromLocationId +
                     " group by day_domain, call_state_cause " +
                     "    ) as T1  " +
                     "    group by T1.day_domain " +
                 ") as T2 order by T2.day_domain asc; ";
                }
            }
            else if (rbDevice.Checked)
            {
                // Each list becomes " and (a=1 or a=2)". An empty list would give " and ()", so a
                // fragment is only added when its list holds items. With both lists empty, the
                // unfiltered query is kept.
                StringBuilder sbFrom = new StringBuilder();
                StringBuilder sbTo = new StringBuilder();

                // The opening " and (" goes in before the loop. Ids 5 and 9 give " and
                // (calling_terminal_id=5 or calling_terminal_id=9)".
                sbFrom.Append(" and ").Append("(");

                for (int i = 0; i < m_oFromTerminalId.Count; i++)
                {

                    if (i > 0)
                    {
                        sbFrom.Append(" or ");
                    }

                    sbFrom.Append("calling_terminal_id=").Append(m_oFromTerminalId[i].ToString());
                }
                sbFrom.Append(")");

                sbTo.Append(" and ").Append("(");
                // The called side is built the same way, using called_terminal_id.
                for (int i = 0; i < m_oToTerminalId.Count; i++)
                {

                    if (i > 0)
                    {
                        sbTo.Append(" or ");
                    }

                    sbTo.Append("called_terminal_id=").Append(m_oToTerminalId[i].ToString());
                }
                sbTo.Append(")");

                // Both lists hold items: the two OR groups are joined by and, so a call must come
                // from one listed caller terminal and go to one listed called terminal.
                if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count > 0)
                {
                    sql = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  " +
                 "from  " +
                 "( select T1.day_domain as day_domain, " +
                     "        sum(T1.no_answer) as no_answer,  " +
                     "        sum(T1.not_answer) as not_answer, " +
                     "	   sum(T1.busy) as busy, " +
                     "	   sum(T1.not_allowed) as not_allowed, " +
                     "	   sum(T1.dest_not_obt) as dest_not_obt, " +
                     "	   sum(T1.trunk_busy) as trunk_busy, " +
                     "	   sum(T1.call_cancelled) as call_cancelled, " +
                     "	   sum(T1.total) as total, " +
                     "sum(T1.normal) as normal, " +
                     "sum(T1.pickup) as pickup,  " +
                     "sum(T1.conference) as conference, " +
                     "sum(T1.park) as park,  " +
                     "sum(T1.transfer) as transfer, " +
                     "sum(T1.accp) as accp " +
                     "from " +
                     "  (select extract('" + groupColumn + "' from call_datetime) as day_domain, " +
                     "  case when call_state_cause <> 0 then  count(call_state_cause) end as total, " +
                     "    case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                     "    case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                     "    case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                     "    case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                     "    case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                     "    case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                     "    case when call_state_cause = 214 then count(call_state_cause) end as no_answer," +
                     "    case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                     "case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                     "    case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                     "    case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                     "    case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                     "    case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                     "    from \"T_Call_Info\" " +
                     "   " + whereColumn + "" +
                     " " + sbFrom.ToString() +
                     " " + sbTo.ToString() +
                     " group by day_domain, call_state_cause " +
                     "    ) as T1  " +
                     "    group by T1.day_domain " +
                 ") as T2 order by T2.day_domain asc; ";
                }
                else if (m_oFromTerminalId.Count == 0 && m_oToTerminalId.Count > 0)
                {
                    // Only called terminals are listed, so only sbTo is appended.
                    sql = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  " +
                 "from  " +
                 "( select T1.day_domain as day_domain, " +
                     "        sum(T1.no_answer) as no_answer,  " +
                     "        sum(T1.not_answer) as not_answer, " +
                     "	   sum(T1.busy) as busy, " +
                     "	   sum(T1.not_allowed) as not_allowed, " +
                     "	   sum(T1.dest_not_obt) as dest_not_obt, " +
                     "	   sum(T1.trunk_busy) as trunk_busy, " +
                     "	   sum(T1.call_cancelled) as call_cancelled, " +
                     "	   sum(T1.total) as total, " +
                     "sum(T1.normal) as normal, " +
                     "sum(T1.pickup) as pickup,  " +
                     "sum(T1.conference) as conference, " +
                     "sum(T1.park) as park,  " +
                     "sum(T1.transfer) as transfer, " +
                     "sum(T1.accp) as accp " +
                     "from " +
                     "  (select extract('" + groupColumn + "' from call_datetime) as day_domain, " +
                     "  case when call_state_cause <> 0 then  count(call_state_cause) end as total, " +
                     "    case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                     "    case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                     "    case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                     "    case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                     "    case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                     "    case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                     "    case when call_state_cause = 214 then count(call_state_cause) end as no_answer," +
                     "    case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                     "case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                     "    case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                     "    case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                     "    case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                     "    case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                     "    from \"T_Call_Info\" " +
                     "   " + whereColumn + "" +
                     " " + sbTo.ToString() +
                     " group by day_domain, call_state_cause " +
                     "    ) as T1  " +
                     "    group by T1.day_domain " +
                 ") as T2 order by T2.day_domain asc; ";
                }
                else if (m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count == 0)
                {
                    // Only calling terminals are listed, so only sbFrom is appended.
                    sql = "select T2.day_domain,  T2.no_answer, T2.not_answer, T2.busy, T2.not_allowed, T2.dest_not_obt, T2.trunk_busy, T2.call_cancelled, T2.total, T2.normal, T2.pickup, T2.conference, T2.park, T2.transfer, T2.accp  " +
                 "from  " +
                 "( select T1.day_domain as day_domain, " +
                     "        sum(T1.no_answer) as no_answer,  " +
                     "        sum(T1.not_answer) as not_answer, " +
                     "	   sum(T1.busy) as busy, " +
                     "	   sum(T1.not_allowed) as not_allowed, " +
                     "	   sum(T1.dest_not_obt) as dest_not_obt, " +
                     "	   sum(T1.trunk_busy) as trunk_busy, " +
                     "	   sum(T1.call_cancelled) as call_cancelled, " +
                     "	   sum(T1.total) as total, " +
                     "sum(T1.normal) as normal, " +
                     "sum(T1.pickup) as pickup,  " +
                     "sum(T1.conference) as conference, " +
                     "sum(T1.park) as park,  " +
                     "sum(T1.transfer) as transfer, " +
                     "sum(T1.accp) as accp " +
                     "from " +
                     "  (select extract('" + groupColumn + "' from call_datetime) as day_domain, " +
                     "  case when call_state_cause <> 0 then  count(call_state_cause) end as total, " +
                     "    case when call_state_cause = 900 then count(call_state_cause) end as normal, " +
                     "    case when call_state_cause = 206 then count(call_state_cause) end as pickup, " +
                     "    case when call_state_cause = 207 then count(call_state_cause) end as conference, " +
                     "    case when call_state_cause = 209 then count(call_state_cause) end as park, " +
                     "    case when call_state_cause = 212 then count(call_state_cause) end as transfer, " +
                     "    case when call_state_cause = 918 then count(call_state_cause) end as accp, " +
                     "    case when call_state_cause = 214 then count(call_state_cause) end as no_answer," +
                     "    case when call_state_cause = 205 then count(call_state_cause) end as not_answer, " +
                     "case when call_state_cause = 203 then count(call_state_cause) end as busy, " +
                     "    case when call_state_cause = 1000 then count(call_state_cause) end as not_allowed, " +
                     "    case when call_state_cause = 103 then count(call_state_cause) end as dest_not_obt, " +
                     "    case when call_state_cause = 213 then count(call_state_cause) end as trunk_busy, " +
                     "    case when call_state_cause = 102 then count(call_state_cause) end as call_cancelled " +
                     "    from \"T_Call_Info\" " +
                     "   " + whereColumn + "" +
                     " " + sbFrom.ToString() +
                     " group by day_domain, call_state_cause " +
                     "    ) as T1  " +
                     "    group by T1.day_domain " +
                 ") as T2 order by T2.day_domain asc; ";
                }
            }

            // The wait cursor covers the synchronous read. The finally block restores it.
            this.Cursor = Cursors.WaitCursor;
			NpgsqlDataReader oReader = null;
			try
			{
                // The query runs synchronously on the UI thread. Any error from it, or from the
                // parsing below, goes to the catch block.
                oReader = weltedex.comm.Common.DM.ExecuteReader( sql );
				// Counts chart points in the second loop. It is not touched while reading.
				int idx = 0;
				// One row comes back for each bucket that has any call matching the where clause.
				// A bucket whose calls all carry cause 0 still returns a row, but every count in
				// it is NULL, so it stays at zero.
				while( oReader.Read() )
				{
					// day_domain comes back from extract as a number. It is parsed from its text,
					// so a fractional form would make int.Parse throw.
					int idx_at = int.Parse( oReader["day_domain"].ToString() );
					// Day 1 goes into row 0. Hours need no shift.
					if( oType.GetId() == 1 && idx_at > 0 )
					{
						//한달을 표시할 경우
						idx_at = idx_at - 1;
					}

                    // The bucket has to fall inside the rows built by InitTableData, or the
                    // indexer fails.
                    Row r = tStatistics.TableModel.Rows[idx_at];
					if( r != null )
					{
                        string total = oReader["total"].ToString();
                        string normal = oReader["normal"].ToString();
                        string pickup = oReader["pickup"].ToString();
                        string conference = oReader["conference"].ToString();
                        string park = oReader["park"].ToString();
                        string transfer = oReader["transfer"].ToString();
                        string accp = oReader["accp"].ToString();

						string noAnswer = oReader["no_answer"].ToString();
						string notAnswer = oReader["not_answer"].ToString();
						string busy = oReader["busy"].ToString();
						string unAllowed = oReader["not_allowed"].ToString();
                        string destNotObtainable = oReader["dest_not_obt"].ToString();
						string trunkBusy = oReader["trunk_busy"].ToString();
						string callCancelled = oReader["call_cancelled"].ToString();

                        // The completed-cause counts are parsed only to work out the failed total.
                        // They have no grid column of their own.
                        int iTotal = 0;
                        int iNormal = 0;
                        int iPickup = 0;
                        int iConference = 0;
                        int iPark = 0;
                        int iTransfer = 0;
                        int iAccp = 0;

                        // An empty string here means the sum was NULL because no call of that
                        // cause fell in this bucket, so the count stays 0.
                        if (total.CompareTo("") != 0)
                        {
                            iTotal = int.Parse(total);
                        }
                        if (normal.CompareTo("") != 0)
                        {
                            iNormal = int.Parse(normal);
                        }
                        if (pickup.CompareTo("") != 0)
                        {
                            iPickup = int.Parse(pickup);
                        }
                        if (conference.CompareTo("") != 0)
                        {
                            iConference = int.Parse(conference);
                        }
                        if (park.CompareTo("") != 0)
                        {
                            iPark = int.Parse(park);
                        }
                        if (transfer.CompareTo("") != 0)
                        {
                            iTransfer = int.Parse(transfer);
                        }
                        if (accp.CompareTo("") != 0)
                        {
                            iAccp = int.Parse(accp);
                        }


                        // Failed calls are every non-zero cause minus the causes that count as
                        // completed (normal, pickup, conference, park, transfer, accp). For
                        // example, total 50, normal 30, pickup 5 and transfer 3 give 12.
                        r.Cells[1].Text = (iTotal - (iNormal + iPickup + iConference + iPark + iTransfer + iAccp)).ToString();

						// No answer joins two separate causes, no_answer and not_answer. For
						// example, 4 and 2 show as 6.
						int noAnswerCause = 0;

						// 중복 current 때문에 합으로 구하나..--;
						if( noAnswer.CompareTo( "" ) != 0 )
						{
							// The reader column is read again here. It holds the same text as
							// noAnswer.
							noAnswerCause = int.Parse( oReader["no_answer"].ToString() );
						}
						if( notAnswer.CompareTo( "" ) != 0 )
						{
							noAnswerCause += int.Parse( oReader["not_answer"].ToString() );
						}

						// Column 2 is always written as a number, so a bucket where both causes
						// were NULL shows 0.
						r.Cells[2].Text = noAnswerCause.ToString();

						// Cells keep their initial "0" when a cause has no calls, so the sums
						// below always parse.
						if( busy.CompareTo( "" ) != 0 )
						{
							// Counts are copied as the text the reader gave, such as "3", and
							// parsed back below and in the chart loop.
							r.Cells[3].Text = busy;
						}
						if( unAllowed.CompareTo( "" ) != 0 )
						{
							r.Cells[4].Text = unAllowed;
						}
						if( destNotObtainable.CompareTo( "" ) != 0 )
						{
							r.Cells[5].Text = destNotObtainable;
						}
						if( trunkBusy.CompareTo( "" ) != 0 )
						{
							r.Cells[6].Text = trunkBusy;
						}
						if( callCancelled.CompareTo( "" ) != 0 )
						{
							r.Cells[7].Text = callCancelled;
						}


						// Others is whatever part of the failed count the six named columns do not
						// cover. For example, failed 12 with 6, 2, 0, 1, 0 and 1 leaves 2.
						int tempOthers = int.Parse( r.Cells[1].Text ) - 
							( int.Parse( r.Cells[2].Text ) + 
							int.Parse( r.Cells[3].Text ) + 
							int.Parse( r.Cells[4].Text ) + 
							int.Parse( r.Cells[5].Text ) + 
							int.Parse( r.Cells[6].Text ) + 
							int.Parse( r.Cells[7].Text ) );

						// The seven failure causes are all non-zero and none of them is a
						// completed cause, so they all fall inside the failed count. This
						// difference therefore never goes below zero.
						r.Cells[8].Text = tempOthers.ToString();
					}
				}

				// Every row is charted, including rows that had no result, so the X axis always
				// shows 24 hours or 31 days. Series 0 to 6 take cells 2 to 8 in the order of the
				// chart series set up in InitializeComponent.
				for( int nIndex = 0; nIndex < tStatistics.TableModel.Rows.Count; nIndex++ )
				{
					Row r = tStatistics.TableModel.Rows[nIndex];

					// idx and nIndex advance together, so chart point idx is grid row nIndex, and
					// the first point is hour 0 or day 1.
					chart.Data.Y[0, idx] = int.Parse( r.Cells[2].Text );
					chart.Data.Y[1, idx] = int.Parse( r.Cells[3].Text );
					chart.Data.Y[2, idx] = int.Parse( r.Cells[4].Text );
					chart.Data.Y[3, idx] = int.Parse( r.Cells[5].Text );
					chart.Data.Y[4, idx] = int.Parse( r.Cells[6].Text );
					chart.Data.Y[5, idx] = int.Parse( r.Cells[7].Text );
					chart.Data.Y[6, idx] = int.Parse( r.Cells[8].Text );

					// The axis labels reuse the row labels: "0:00" to "23:00", or "1" to "31".
					chart.AxisX.Labels[idx] = r.Cells[0].Text;

					// The sums are kept as doubles and printed with ToString, so whole counts show
					// without decimals.
					totalSum += int.Parse( r.Cells[1].Text );
					noAnswerSum += int.Parse( r.Cells[2].Text );
					busySum += int.Parse( r.Cells[3].Text );
					unAllowSum += int.Parse( r.Cells[4].Text );
					dnoSum += int.Parse( r.Cells[5].Text );
					busyTrunkSum += int.Parse( r.Cells[6].Text );
					cancelSum += int.Parse( r.Cells[7].Text );
					othersSum += int.Parse( r.Cells[8].Text );

					idx++;
				}
				
				// tTotal shares the statistics column model, so cells 1 to 8 of its single row
				// line up under the same headings. Cell 0 holds the fixed "Total" label.
				tTotal.TableModel.Rows[0].Cells[1].Text = totalSum.ToString();
				tTotal.TableModel.Rows[0].Cells[2].Text = noAnswerSum.ToString();
				tTotal.TableModel.Rows[0].Cells[3].Text = busySum.ToString();
				tTotal.TableModel.Rows[0].Cells[4].Text = unAllowSum.ToString();
				tTotal.TableModel.Rows[0].Cells[5].Text = dnoSum.ToString();
				tTotal.TableModel.Rows[0].Cells[6].Text = busyTrunkSum.ToString();
				tTotal.TableModel.Rows[0].Cells[7].Text = cancelSum.ToString();
				tTotal.TableModel.Rows[0].Cells[8].Text = othersSum.ToString();

                // The title takes the text boxes as they are now, so it names the same sides as
                // the filter this load used.
                chart.Titles[0].Text = "InCompletion Call Statistics  " + tbFrom.Text + " to " + tbTo.Text;               

				// Set after filling so the chart shows exactly the rows written, which is 24 or
				// 31.
				chart.Data.Points = idx;

				// The heading, axis title and date label change only after a successful read, so a
				// failed load keeps the previous labels.
				if( oType.GetId() == 0 )
				{
					tcTime.Text = "Hour";
					chart.AxisX.Title.Text = "Hour";
					// In daily mode the label is the picker's text in its custom year-month-day
					// format. Monthly mode keeps only year and month.
					lbDateTime.Text = dtpDate.Text;
				}
				else
				{
					tcTime.Text = "Day";
					chart.AxisX.Title.Text = "Day";
					lbDateTime.Text = dtpDate.Value.ToString( "yyyy-MM" );
				}

                // These names are kept for the report, so it shows the filter of the last
                // completed load rather than the current text boxes.
                m_sFromName = tbFrom.Text;
                m_sToName = tbTo.Text;
			}
			catch( Exception ex )
			{
                // After a failure the grid keeps its zeros and any rows already written, the chart
                // stays cleared, and the saved report names keep the values of the previous load.
                Trace.WriteLine(ex.ToString());
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				// The finally block always raises the update-ended event and resets the cursor.
				// The progress dialog is closed only when LoadStatistics has already created it.
				if( oReader != null)
				{
					// The reader is null only when ExecuteReader itself threw. Otherwise it is
					// closed here on both paths.
					oReader.Close();
				}

                this.m_oUpdateEnded();

                this.Cursor = Cursors.Default;
                // closed on the form's thread: a quick query can end before ShowDialog has shown it
                BeginInvoke(new MethodInvoker(closeProgress));
			}
		}

		#endregion
		
		#region Event

		private void btnStatistics_Click(object sender, System.EventArgs e)
		{
			// Uses the picker's date together with the mode and filter selected right now.
			LoadStatistics( dtpDate.Value );
		}

        /// <summary>
        /// Writes the report files and opens them in a viewer. Any error is only traced.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                // The report reads the grid and labels in their current state, so before any load
                // it has no data rows.
                StatisticsReportViewer frm = new StatisticsReportViewer( generationReport() );
                // The viewer is modeless and owned by this form, so several reports can be open at
                // once.
                frm.Show(this);

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void closeProgress()
        {
            // The null check makes a second call harmless. m_bSearching is cleared only when there
            // was a dialog to close.
            if (m_oProgress != null)
            {
                m_oProgress.Close();
                m_oProgress = null;
                m_bSearching = false;
            }
        }

        /// <summary>
        /// Steps back one day in daily mode or one month in monthly mode, then reloads. Adding -1
        /// month clamps the day, so March 31 becomes the last day of February.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            ListObject oType = (ListObject)cbMode.SelectedItem;

            // Mode 0 steps by one day. Any other mode steps by one month.
            if (oType.GetId() == 0)
            {
                // Subtracting one day's span equals AddDays(-1), so the first day of a month moves
                // to the last day of the month before.
                dtpDate.Value = dtpDate.Value.Subtract(System.TimeSpan.FromDays(1));
            }
            else
            {
                dtpDate.Value = dtpDate.Value.AddMonths(-1);
            }

            // dtpDate has no change handler, so moving it does not reload on its own. This call
            // does the reload.
            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Steps forward one day or one month and reloads, with the same clamping as going back.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            ListObject oType = (ListObject)cbMode.SelectedItem;

            if (oType.GetId() == 0)
            {
                // Adding a day rolls across month and year ends, for example from the last day of
                // a month to the first of the next.
                dtpDate.Value = dtpDate.Value.AddDays(1);
            }
            else
            {
                dtpDate.Value = dtpDate.Value.AddMonths(1);
            }

            LoadStatistics(dtpDate.Value);
        }

        /// <summary>
        /// Exports the chart as a bitmap into the report folder and writes an HTML page that refers
        /// to it as "chart.bmp". The return value is the startup path joined with the report file
        /// name.
        /// </summary>
        private string generationReport()
        {
            // The window is set to Normal at width 655 before the export so the bitmap is drawn at
            // a width close to the 645-pixel report table. The previous window state is restored
            // afterwards.
            FormWindowState befState = this.WindowState;
            this.WindowState = FormWindowState.Normal;
            this.Width = 655;
            // The folder is created on first use, so the bitmap export below has somewhere to
            // write.
            if (!Directory.Exists(weltedex.comm.Common.REPORT_FOLDER))
            {

                Directory.CreateDirectory(weltedex.comm.Common.REPORT_FOLDER);
            }
            // The chart is exported as it is currently drawn, which matches the last successful
            // load or is empty after a failed one.
            chart.Export(ChartFX.WinForms.FileFormat.Bitmap, Path.Combine(weltedex.comm.Common.REPORT_FOLDER, "chart.bmp"));
            // Only the window state goes back to what it was. The width set above stays in place.
            this.WindowState = befState;

            StreamWriter swFile = null;
            try
            {
                // The report is overwritten on each run (append is false). A write error shows a
                // message box, but the path is still returned.
                swFile = new StreamWriter(weltedex.comm.Common.REPORT_HTML_FILENAME, false);

                // The page is one centred 645-pixel table. It holds the title and logo, the date
                // and filter rows, the chart image, the data table and the print time, in that
                // order.
                swFile.WriteLine("<html>");
                swFile.WriteLine("<head>");
                // StreamWriter writes UTF-8 by default, which matches the charset declared here.
                swFile.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> ");
                swFile.WriteLine("<title>InCompletion Call Statistics Report</title>");
                swFile.WriteLine("</head>");
                swFile.WriteLine("<body>");
                swFile.WriteLine("<table border=\"0\" width=\"645\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td width=\"66%\" colspan=\"2\"><font face=\"Arial\" size=\"4\"><b>InCompletion Call Statistics Report </b></font></td>");
                swFile.WriteLine("		<td width=\"33%\">");
                // The logo source goes through Common.AbsolutePath. The chart below is referenced
                // by a bare file name, which a browser resolves against the HTML file's own
                // folder.
                swFile.WriteLine("		<img border=\"0\" src=\"" + weltedex.comm.Common.AbsolutePath(weltedex.comm.Common.REPORT_LOGO_FILENAME) + "\" align=\"right\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td height=\"27\" colspan=\"3\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">DateTime</font></b></td>");
                // The label text from the last successful load. It is empty if nothing has loaded
                // yet.
                swFile.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + lbDateTime.Text + "</font></td>");
                swFile.WriteLine("		<td height=\"20\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">From</font></b></td>");
                // RemoveTag is applied to the filter names before they go into the HTML.
                swFile.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + weltedex.comm.Common.RemoveTag( m_sFromName ) + "</font></td>");
                swFile.WriteLine("		<td height=\"20\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">To</font></b></td>");
                swFile.WriteLine("		<td height=\"20\"><font face=\"Arial\" size=\"2\">" + weltedex.comm.Common.RemoveTag( m_sToName ) + "</font></td>");
                swFile.WriteLine("		<td height=\"20\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td height=\"18\" colspan=\"3\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td colspan=\"3\">");
                swFile.WriteLine("		<img border=\"0\" src=\"chart.bmp\" ></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td height=\"19\" colspan=\"3\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td height=\"43\" colspan=\"3\">");
                swFile.WriteLine("      <table border=\"1\" width=\"100%\" bordercolorlight=\"#808080\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse: collapse\">");
                swFile.WriteLine("			<tr>");
                swFile.WriteLine("				<td width=\"56\" bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
                // The first heading follows the grid: "Hour" or "Day" after a load, and "Time"
                // before one.
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">" + tcTime.Text + "</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font color=\"#FFFFFF\" face=\"Arial\" style=\"font-size: 9pt\">Number ");
                swFile.WriteLine("				of InCompletion Call</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">No ");
                swFile.WriteLine("				Answer</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">Busy</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">Not ");
                swFile.WriteLine("				Allowed</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">");
                swFile.WriteLine("				Destination not Obtainable</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">Trunks ");
                swFile.WriteLine("				Busy</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">Call Cancelled</font></td>");
                swFile.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\" width=\"100\">");
                swFile.WriteLine("				<font face=\"Arial\" color=\"#FFFFFF\" style=\"font-size: 9pt\">Others</font></td>");
                swFile.WriteLine("			</tr>");

                // One HTML row per grid row, in the same nine-column order as the table.
                for (int i = 0; i < tStatistics.TableModel.Rows.Count; i++)
                {
                    Row r = tStatistics.TableModel.Rows[i];

                    swFile.WriteLine("			<tr>");
                    // Cell text goes in as it is. These cells hold only the labels and counts that
                    // this form writes.
                    swFile.WriteLine("				<td width=\"56\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[0].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[1].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[2].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[3].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[4].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[5].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[6].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[7].Text + "</font></td>");
                    swFile.WriteLine("				<td width=\"100\"><font face=\"Arial\" style=\"font-size: 9pt\">" + r.Cells[8].Text + "</font></td>");
                    swFile.WriteLine("			</tr>");
                }

                // The closing row repeats tTotal's figures on a grey background under the same
                // nine headings.
                swFile.WriteLine("			<tr>");
                swFile.WriteLine("				<td width=\"56\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">Total</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[1].Text + "</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[2].Text + "</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[3].Text + "</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[4].Text + "</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[5].Text + "</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[6].Text + "</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[7].Text + "</font></td>");
                swFile.WriteLine("				<td width=\"100\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" + tTotal.TableModel.Rows[0].Cells[8].Text + "</font></td>");
                swFile.WriteLine("			</tr>");
                swFile.WriteLine("		</table>");
                swFile.WriteLine("		</td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td colspan=\"3\" height=\"31\"></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td bgcolor=\"#000000\" style=\"font-size: 2\" colspan=\"3\">　</td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("	<tr>");
                swFile.WriteLine("		<td colspan=\"3\" height=\"28\">");
                // DateTime.Now.ToString uses the current culture's default date and time format.
                swFile.WriteLine("      <p align=\"right\"><font face=\"Arial\" size=\"2\">Print Time : " + DateTime.Now.ToString() + "</font></td>");
                swFile.WriteLine("	</tr>");
                swFile.WriteLine("</table>");
                swFile.WriteLine("</body>");
                swFile.WriteLine("</html>");

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing the writer flushes the buffered lines to the file. The null check covers
                // a constructor that failed before assignment.
                if (swFile != null)
                {
                    swFile.Close();
                    swFile.Dispose();
                }
            }
            // The returned path joins the application's startup folder with the report file name.
            // The viewer opens this path.
            return Path.Combine(Application.StartupPath, weltedex.comm.Common.REPORT_HTML_FILENAME);
        }

        /// <summary>
        /// Both radio buttons use this handler, so switching fires it once for the button being
        /// unchecked and once for the button being checked. The last call decides the group title.
        /// Each call resets the filter of its own mode to "&lt;ALL&gt;".
        /// </summary>
        private void rbLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLocation.Checked)
            {
                // Location mode titles the group "Location" and sets both ids back to "0", which
                // Execute treats as every location on that side.
                gbTarget.Text = "Location";

                m_sFromLocationId = "0";
                m_sToLocationId = "0";

                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
            else
            {
                // Device mode titles the group "Device". Empty terminal lists mean no terminal
                // filter on either side.
                gbTarget.Text = "Device";

                m_oFromTerminalId.Clear();
                m_oToTerminalId.Clear();

                tbFrom.Text = "<ALL>";
                tbTo.Text = "<ALL>";
            }
        }

		#endregion
		#region windows Designer
		/** 
		 * Required method for Designer support - do not modify 
		 * the contents of this method with the code editor.
		 */
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InCompletionCallStatisticsFrm));
            ChartFX.WinForms.SeriesAttributes seriesAttributes1 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes2 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes3 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes4 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes5 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes6 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.SeriesAttributes seriesAttributes7 = new ChartFX.WinForms.SeriesAttributes();
            ChartFX.WinForms.TitleDockable titleDockable8 = new ChartFX.WinForms.TitleDockable();
            XPTable.Models.Row row35 = new XPTable.Models.Row();
            XPTable.Models.Cell cell1 = new XPTable.Models.Cell();
            XPTable.Models.CellStyle cellStyle5 = new XPTable.Models.CellStyle();
            XPTable.Models.Cell cell35 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell36 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell37 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell38 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell39 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell40 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell41 = new XPTable.Models.Cell();
            XPTable.Models.Cell cell42 = new XPTable.Models.Cell();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnReport = new weltedex.share.CImgButton();
            this.btnStatistics = new weltedex.share.CImgButton();
            this.gbCategory = new System.Windows.Forms.GroupBox();
            this.rbDevice = new weltedex.share.control.CRadioButton();
            this.rbLocation = new weltedex.share.control.CRadioButton();
            this.gbTarget = new System.Windows.Forms.GroupBox();
            this.tbTo = new weltedex.share.control.CTextBox();
            this.tbFrom = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gbViewMode = new System.Windows.Forms.GroupBox();
            this.dtpDate = new weltedex.share.control.CDateTimePicker();
            this.cbMode = new weltedex.share.control.CComboBox();
            this.chart = new ChartFX.WinForms.Chart();
            this.pnlStatistics = new System.Windows.Forms.Panel();
            this.btnNext = new weltedex.share.CImgButton();
            this.lbDateTime = new System.Windows.Forms.Label();
            this.btnPrev = new weltedex.share.CImgButton();
            this.tTotal = new weltedex.share.control.CTable();
            this.cmStatistics = new XPTable.Models.ColumnModel();
            this.tcTime = new XPTable.Models.TextColumn();
            this.textColumn7 = new XPTable.Models.TextColumn();
            this.tcDuration = new XPTable.Models.TextColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.textColumn2 = new XPTable.Models.TextColumn();
            this.textColumn3 = new XPTable.Models.TextColumn();
            this.textColumn4 = new XPTable.Models.TextColumn();
            this.textColumn5 = new XPTable.Models.TextColumn();
            this.textColumn6 = new XPTable.Models.TextColumn();
            this.tmTotal = new XPTable.Models.TableModel();
            this.tStatistics = new weltedex.share.control.CTable();
            this.tmStatistics = new XPTable.Models.TableModel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTop.SuspendLayout();
            this.gbCategory.SuspendLayout();
            this.gbTarget.SuspendLayout();
            this.gbViewMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.chart)).BeginInit();
            this.pnlStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.tTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.tStatistics)).BeginInit();
            this.SuspendLayout();
            // pnlTop
            this.pnlTop.Controls.Add(this.btnReport);
            this.pnlTop.Controls.Add(this.btnStatistics);
            this.pnlTop.Controls.Add(this.gbCategory);
            this.pnlTop.Controls.Add(this.gbTarget);
            this.pnlTop.Controls.Add(this.gbViewMode);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(784, 80);
            this.pnlTop.TabIndex = 0;
            // btnReport
            this.btnReport.AutoSize = true;
            this.btnReport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReport.DefaultImage = ((System.Drawing.Bitmap) (resources.GetObject("btnReport.DefaultImage")));
            this.btnReport.FirstImage = ((System.Drawing.Bitmap) (resources.GetObject("btnReport.FirstImage")));
            this.btnReport.Location = new System.Drawing.Point(634, 9);
            this.btnReport.MouseDownImage = ((System.Drawing.Bitmap) (resources.GetObject("btnReport.MouseDownImage")));
            this.btnReport.MouseHoverImage = ((System.Drawing.Bitmap) (resources.GetObject("btnReport.MouseHoverImage")));
            this.btnReport.Name = "btnReport";
            this.btnReport.SecondImage = ((System.Drawing.Bitmap) (resources.GetObject("btnReport.SecondImage")));
            this.btnReport.Size = new System.Drawing.Size(60, 65);
            this.btnReport.TabIndex = 10;
            this.btnReport.ToolTipText = "Report..";
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // btnStatistics
            this.btnStatistics.AutoSize = true;
            this.btnStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStatistics.DefaultImage = ((System.Drawing.Bitmap) (resources.GetObject("btnStatistics.DefaultImage")));
            this.btnStatistics.FirstImage = ((System.Drawing.Bitmap) (resources.GetObject("btnStatistics.FirstImage")));
            this.btnStatistics.Location = new System.Drawing.Point(568, 9);
            this.btnStatistics.MouseDownImage = ((System.Drawing.Bitmap) (resources.GetObject("btnStatistics.MouseDownImage")));
            this.btnStatistics.MouseHoverImage = ((System.Drawing.Bitmap) (resources.GetObject("btnStatistics.MouseHoverImage")));
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.SecondImage = ((System.Drawing.Bitmap) (resources.GetObject("btnStatistics.SecondImage")));
            this.btnStatistics.Size = new System.Drawing.Size(60, 65);
            this.btnStatistics.TabIndex = 9;
            this.btnStatistics.ToolTipText = "Statistics..";
            this.btnStatistics.Click += new System.EventHandler(this.btnStatistics_Click);
            // gbCategory
            this.gbCategory.Controls.Add(this.rbDevice);
            this.gbCategory.Controls.Add(this.rbLocation);
            this.gbCategory.Location = new System.Drawing.Point(215, 7);
            this.gbCategory.Name = "gbCategory";
            this.gbCategory.Size = new System.Drawing.Size(112, 63);
            this.gbCategory.TabIndex = 7;
            this.gbCategory.TabStop = false;
            this.gbCategory.Text = "Category";
            // rbDevice
            this.rbDevice.AutoSize = true;
            this.rbDevice.Location = new System.Drawing.Point(18, 38);
            this.rbDevice.Name = "rbDevice";
            this.rbDevice.Size = new System.Drawing.Size(59, 17);
            this.rbDevice.TabIndex = 1;
            this.rbDevice.Text = "Device";
            this.rbDevice.UseVisualStyleBackColor = true;
            this.rbDevice.CheckedChanged += new System.EventHandler(this.rbLocation_CheckedChanged);
            // rbLocation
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
            // gbTarget
            this.gbTarget.Controls.Add(this.tbTo);
            this.gbTarget.Controls.Add(this.tbFrom);
            this.gbTarget.Controls.Add(this.label4);
            this.gbTarget.Controls.Add(this.label3);
            this.gbTarget.Location = new System.Drawing.Point(339, 7);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(213, 64);
            this.gbTarget.TabIndex = 3;
            this.gbTarget.TabStop = false;
            this.gbTarget.Text = "Location";
            // tbTo
            this.tbTo.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (224)))), ((int) (((byte) (224)))), ((int) (((byte) (224)))));
            this.tbTo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbTo.Location = new System.Drawing.Point(110, 31);
            this.tbTo.Name = "tbTo";
            this.tbTo.ReadOnly = true;
            this.tbTo.Size = new System.Drawing.Size(86, 20);
            this.tbTo.TabIndex = 3;
            this.tbTo.Text = "<ALL>";
            this.tbTo.Click += new System.EventHandler(this.tpTo_Click);
            // tbFrom
            this.tbFrom.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (224)))), ((int) (((byte) (224)))), ((int) (((byte) (224)))));
            this.tbFrom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tbFrom.Location = new System.Drawing.Point(18, 31);
            this.tbFrom.Name = "tbFrom";
            this.tbFrom.ReadOnly = true;
            this.tbFrom.Size = new System.Drawing.Size(86, 20);
            this.tbFrom.TabIndex = 0;
            this.tbFrom.Text = "<ALL>";
            this.tbFrom.Click += new System.EventHandler(this.tbFrom_Click);
            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(107, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "To";
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "From";
            // gbViewMode
            this.gbViewMode.Controls.Add(this.dtpDate);
            this.gbViewMode.Controls.Add(this.cbMode);
            this.gbViewMode.Location = new System.Drawing.Point(10, 7);
            this.gbViewMode.Name = "gbViewMode";
            this.gbViewMode.Size = new System.Drawing.Size(192, 63);
            this.gbViewMode.TabIndex = 0;
            this.gbViewMode.TabStop = false;
            this.gbViewMode.Text = "View Mode";
            // dtpDate
            this.dtpDate.CustomFormat = "yyyy-MM-dd";
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(97, 25);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(79, 20);
            this.dtpDate.TabIndex = 1;
            // cbMode
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(15, 25);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(75, 21);
            this.cbMode.TabIndex = 0;
            // chart
            this.chart.AllSeries.Gallery = ChartFX.WinForms.Gallery.Bar;
            this.chart.AxisX.LabelsFormat.CustomFormat = "0";
            this.chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Custom;
            this.chart.AxisX.Max = 1D;
            this.chart.AxisX.Min = 1D;
            this.chart.AxisX.Title.Text = "daily";
            this.chart.AxisY.Title.Text = "Number of InCompletion Call";
            this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.ThreeD, System.Drawing.Color.FromArgb(((int) (((byte) (109)))), ((int) (((byte) (125)))), ((int) (((byte) (138)))))
                        );
            this.chart.Dock = System.Windows.Forms.DockStyle.Top;
            this.chart.LegendBox.PlotAreaOnly = false;
            this.chart.Location = new System.Drawing.Point(0, 80);
            this.chart.Name = "chart";
            this.chart.Palette = "Nature.Adventure";
            this.chart.RandomData.Series = 7;
            seriesAttributes1.BarShape = ChartFX.WinForms.BarShape.Rectangle;
            seriesAttributes1.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes1.Line.Style = System.Drawing.Drawing2D.DashStyle.Solid;
            seriesAttributes1.MarkerShape = ChartFX.WinForms.MarkerShape.Star;
            seriesAttributes1.PointLabels.Alignment = System.Drawing.StringAlignment.Center;
            seriesAttributes1.Text = "No Answer";
            seriesAttributes2.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes2.Stacked = true;
            seriesAttributes2.Text = "Busy";
            seriesAttributes3.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes3.Stacked = true;
            seriesAttributes3.Text = "Not Allowed";
            seriesAttributes4.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes4.Stacked = true;
            seriesAttributes4.Text = "Destination not Obtainable";
            seriesAttributes5.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes5.Stacked = true;
            seriesAttributes5.Text = "Trunks busy";
            seriesAttributes6.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes6.Stacked = true;
            seriesAttributes6.Text = "Call Cancelled";
            seriesAttributes7.BarShape = ChartFX.WinForms.BarShape.Rectangle;
            seriesAttributes7.FillMode = ChartFX.WinForms.FillMode.Gradient;
            seriesAttributes7.Stacked = true;
            seriesAttributes7.Text = "Others";
            this.chart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] {
                        seriesAttributes1,
                        seriesAttributes2,
                        seriesAttributes3,
                        seriesAttributes4,
                        seriesAttributes5,
                        seriesAttributes6,
                        seriesAttributes7});
            this.chart.Size = new System.Drawing.Size(784, 242);
            this.chart.TabIndex = 1;
            titleDockable8.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            titleDockable8.Text = "InCompletion Call Statistics";
            this.chart.Titles.AddRange(new ChartFX.WinForms.TitleDockable[] {
                        titleDockable8});
            this.chart.View3D.Depth = 40;
            this.chart.View3D.Enabled = true;
            // pnlStatistics
            this.pnlStatistics.Controls.Add(this.btnNext);
            this.pnlStatistics.Controls.Add(this.lbDateTime);
            this.pnlStatistics.Controls.Add(this.btnPrev);
            this.pnlStatistics.Controls.Add(this.tTotal);
            this.pnlStatistics.Controls.Add(this.tStatistics);
            this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatistics.Location = new System.Drawing.Point(0, 322);
            this.pnlStatistics.Name = "pnlStatistics";
            this.pnlStatistics.Size = new System.Drawing.Size(784, 252);
            this.pnlStatistics.TabIndex = 2;
            // btnNext
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.DefaultImage = ((System.Drawing.Bitmap) (resources.GetObject("btnNext.DefaultImage")));
            this.btnNext.FirstImage = ((System.Drawing.Bitmap) (resources.GetObject("btnNext.FirstImage")));
            this.btnNext.Location = new System.Drawing.Point(716, 9);
            this.btnNext.MouseDownImage = ((System.Drawing.Bitmap) (resources.GetObject("btnNext.MouseDownImage")));
            this.btnNext.MouseHoverImage = ((System.Drawing.Bitmap) (resources.GetObject("btnNext.MouseHoverImage")));
            this.btnNext.Name = "btnNext";
            this.btnNext.SecondImage = ((System.Drawing.Bitmap) (resources.GetObject("btnNext.SecondImage")));
            this.btnNext.Size = new System.Drawing.Size(57, 27);
            this.btnNext.TabIndex = 9;
            this.btnNext.ToolTipText = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // lbDateTime
            this.lbDateTime.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDateTime.BackColor = System.Drawing.Color.Transparent;
            this.lbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lbDateTime.Location = new System.Drawing.Point(73, 9);
            this.lbDateTime.Name = "lbDateTime";
            this.lbDateTime.Size = new System.Drawing.Size(637, 27);
            this.lbDateTime.TabIndex = 10;
            this.lbDateTime.Text = "2007-05-16";
            this.lbDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // btnPrev
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.DefaultImage = ((System.Drawing.Bitmap) (resources.GetObject("btnPrev.DefaultImage")));
            this.btnPrev.FirstImage = ((System.Drawing.Bitmap) (resources.GetObject("btnPrev.FirstImage")));
            this.btnPrev.Location = new System.Drawing.Point(10, 9);
            this.btnPrev.MouseDownImage = ((System.Drawing.Bitmap) (resources.GetObject("btnPrev.MouseDownImage")));
            this.btnPrev.MouseHoverImage = ((System.Drawing.Bitmap) (resources.GetObject("btnPrev.MouseHoverImage")));
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.SecondImage = ((System.Drawing.Bitmap) (resources.GetObject("btnPrev.SecondImage")));
            this.btnPrev.Size = new System.Drawing.Size(57, 27);
            this.btnPrev.TabIndex = 8;
            this.btnPrev.ToolTipText = "Previous";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // tTotal
            this.tTotal.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tTotal.ColumnModel = this.cmStatistics;
            this.tTotal.GridLines = ((XPTable.Models.GridLines) ((XPTable.Models.GridLines.Rows | XPTable.Models.GridLines.Columns)));
            this.tTotal.GridLineStyle = XPTable.Models.GridLineStyle.Dotted;
            this.tTotal.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (129)));
            this.tTotal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.tTotal.Location = new System.Drawing.Point(10, 219);
            this.tTotal.Name = "tTotal";
            this.tTotal.NoItemsText = "";
            this.tTotal.Scrollable = false;
            this.tTotal.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.tTotal.SelectionForeColor = System.Drawing.Color.Black;
            this.tTotal.Size = new System.Drawing.Size(763, 21);
            this.tTotal.TabIndex = 5;
            this.tTotal.TableModel = this.tmTotal;
            this.tTotal.Text = "table2";
            // cmStatistics
            this.cmStatistics.Columns.AddRange(new XPTable.Models.Column[] {
                        this.tcTime,
                        this.textColumn7,
                        this.tcDuration,
                        this.textColumn1,
                        this.textColumn2,
                        this.textColumn3,
                        this.textColumn4,
                        this.textColumn5,
                        this.textColumn6});
            // tcTime
            this.tcTime.Editable = false;
            this.tcTime.Sortable = false;
            this.tcTime.Text = "Time";
            this.tcTime.Width = 100;
            // textColumn7
            this.textColumn7.Editable = false;
            this.textColumn7.Sortable = false;
            this.textColumn7.Text = "Number of InCompletion Call";
            // tcDuration
            this.tcDuration.Editable = false;
            this.tcDuration.Sortable = false;
            this.tcDuration.Text = "No Answer";
            // textColumn1
            this.textColumn1.Editable = false;
            this.textColumn1.Sortable = false;
            this.textColumn1.Text = "Busy";
            // textColumn2
            this.textColumn2.Editable = false;
            this.textColumn2.Sortable = false;
            this.textColumn2.Text = "Not Allowed";
            // textColumn3
            this.textColumn3.Editable = false;
            this.textColumn3.Sortable = false;
            this.textColumn3.Text = "Destination not Obtainable";
            // textColumn4
            this.textColumn4.Editable = false;
            this.textColumn4.Sortable = false;
            this.textColumn4.Text = "Trunks Busy";
            // textColumn5
            this.textColumn5.Editable = false;
            this.textColumn5.Sortable = false;
            this.textColumn5.Text = "Call Cancelled";
            // textColumn6
            this.textColumn6.Editable = false;
            this.textColumn6.Sortable = false;
            this.textColumn6.Text = "Others";
            // tmTotal
            this.tmTotal.RowHeight = 19;
            cell1.BackColor = System.Drawing.SystemColors.Control;
            cellStyle5.BackColor = System.Drawing.SystemColors.Control;
            cellStyle5.Font = null;
            cellStyle5.ForeColor = System.Drawing.Color.Empty;
            cellStyle5.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
            cell1.CellStyle = cellStyle5;
            cell1.Editable = false;
            cell1.Text = "Total";
            cell35.Editable = false;
            row35.Cells.AddRange(new XPTable.Models.Cell[] {
                        cell1,
                        cell35,
                        cell36,
                        cell37,
                        cell38,
                        cell39,
                        cell40,
                        cell41,
                        cell42});
            row35.Editable = false;
            this.tmTotal.Rows.AddRange(new XPTable.Models.Row[] {
                        row35});
            // tStatistics
            this.tStatistics.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tStatistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tStatistics.ColumnModel = this.cmStatistics;
            this.tStatistics.FullRowSelect = true;
            this.tStatistics.GridLines = ((XPTable.Models.GridLines) ((XPTable.Models.GridLines.Rows | XPTable.Models.GridLines.Columns)));
            this.tStatistics.GridLineStyle = XPTable.Models.GridLineStyle.Dotted;
            this.tStatistics.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.tStatistics.Location = new System.Drawing.Point(10, 41);
            this.tStatistics.Name = "tStatistics";
            this.tStatistics.NoItemsText = "";
            this.tStatistics.Size = new System.Drawing.Size(763, 172);
            this.tStatistics.TabIndex = 0;
            this.tStatistics.TableModel = this.tmStatistics;
            this.tStatistics.Text = "table1";
            // splitter1
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 322);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(784, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // InCompletionCallStatisticsFrm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 574);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlStatistics);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.Name = "InCompletionCallStatisticsFrm";
            this.ShowInTaskbar = false;
            this.Text = "InCompletion Call Statistics";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InCompletionCallStatisticsFrm_FormClosed);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.gbCategory.ResumeLayout(false);
            this.gbCategory.PerformLayout();
            this.gbTarget.ResumeLayout(false);
            this.gbTarget.PerformLayout();
            this.gbViewMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.chart)).EndInit();
            this.pnlStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.tTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.tStatistics)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
