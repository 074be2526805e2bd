/*
 * Shows total call duration in seconds per hour of a day or per day of a month, for one server
 * node, as a bar chart, a per-period table and a total row, and can export the view as an HTML
 * report. A load starts in LoadStatistics, which checks the database connection, starts a worker
 * thread and shows a modal progress dialog; the worker hands Execute back to the UI thread, where
 * it builds the SQL, fills the table and chart, then closes the dialog. The filters are either
 * location ids or terminal id lists, chosen by the Location and Device radio buttons. The report
 * reads what the last successful load left in the table, the labels and the saved names.
 */
#region

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ChartFX.WinForms;
using ChartFX.WinForms.Adornments;
using XPTable.Models;
using XPTable.Renderers;
using Npgsql;
using weltedex.comm;
using cdr.ui.statistics.call.prop;
using cdr.ui.statistics.call.report;
using weltedex.share;
using System.Threading;
using System.Collections;
using System.Text;
using System.Diagnostics;
using System.IO;

#endregion

namespace weltedex.ui.statistics.call
{
	public class CallUsageStatisticsFrm : System.Windows.Forms.Form
	{
		#region Define components

		private System.Windows.Forms.Panel pnlTop;
		private ChartFX.WinForms.Chart chart;
		private System.Windows.Forms.GroupBox gbViewMode;
		private weltedex.share.control.CDateTimePicker dtpDate;
		private weltedex.share.control.CComboBox cbMode;
		private System.Windows.Forms.Panel pnlStatistics;
		private weltedex.share.control.CTable tStatistics;
		private System.Windows.Forms.Label lbDateTime;
		private XPTable.Models.ColumnModel cmStatistics;
		private XPTable.Models.TextColumn tcTime;
		private XPTable.Models.TextColumn tcDuration;
		private XPTable.Models.TableModel tmStatistics;
		private System.Windows.Forms.GroupBox gbTarget;
		private System.Windows.Forms.Label label3;
		private weltedex.share.control.CTextBox tbFrom;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CTextBox tbTo;
		private weltedex.share.control.CTable tTotal;
		private XPTable.Models.TableModel tmTotal;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CRadioButton rbDevice;
		private weltedex.share.control.CRadioButton rbLocation;
		private weltedex.share.CImgButton btnStatistics;
		private weltedex.share.CImgButton btnReport;
		private weltedex.share.CImgButton btnNext;
		private weltedex.share.CImgButton btnPrev;

		#endregion

		#region User variables

		MainFrm			m_oParent		= null;
		MenuNode		m_oServerNode	= null;

		/// <summary>
		/// Location ids kept as text; "0" or any value not above zero means no filter on that side,
		/// while a positive id adds a calling_loc_id or called_loc_id condition in Execute.
		/// </summary>
		string			m_sFromLocationId	= "0";
		string			m_sToLocationId		= "0";
		/// <summary>
		/// Terminal ids for the device filter; an empty list means no filter on that side.
		/// </summary>
		ArrayList		m_oFromTerminalId	= new ArrayList();
		ArrayList		m_oToTerminalId		= new ArrayList();
		/// <summary>
		/// Names of the last successfully loaded selection, set at the end of Execute and printed
		/// in the report.
		/// </summary>
		string			m_sFromName			= "<ALL>";
		string			m_sToName			= "<ALL>";

		/// <summary>
		/// Date of the period being loaded; LoadStatistics stores it and Execute reads year, month
		/// and day from it.
		/// </summary>
		DateTime		oDateTime		= DateTime.Now;

		/// <summary>
		/// Progress dialog shown while a load runs; closeProgress closes it and sets it back to
		/// null.
		/// </summary>
		LoadingProgressDlg	m_oProgress	= null;
		bool			m_bSearching	= false;

		#endregion

		#region Events

		/// <summary>
		/// Raised from Execute's finally block after each load, whether or not it succeeded.
		/// </summary>
		private event OnUpdateEnded m_oUpdateEnded;

		/// <summary>
		/// Cached delegate so Form_OnUpdateEnded can pass the same method to BeginInvoke on every
		/// call.
		/// </summary>
		OnUpdateEnded		m_oInvokeUpdateEnded;

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the form for one server node; the node's DS and Forms properties are used later
		/// by Execute and by the close handler.
		/// </summary>
		public CallUsageStatisticsFrm(MainFrm oParent, MenuNode oServerNode)
		{
			m_oParent		= oParent;
			m_oServerNode	= oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Fills the mode combo before anything reads cbMode.SelectedItem, and selects Daily.
			initCombo();

			dtpDate.Value = DateTime.Now;
			lbDateTime.Text = "";

			GradientHeaderRenderer	oGradientHeaderRenderer = new GradientHeaderRenderer();
			tStatistics.HeaderRenderer = oGradientHeaderRenderer;
			oGradientHeaderRenderer.Font = new Font("Microsoft Sans Serif", 8); 

			m_oUpdateEnded += new OnUpdateEnded(Form_OnUpdateEnded);
			m_oInvokeUpdateEnded = new OnUpdateEnded(Form_OnInvokeUpdateEnded);

			// The node text must contain '(' because the part before the last one is appended to
			// the title; for example a node text "Main (host)" gives "Call Usage Statistics - Main
			// ".
			Text = Text + " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
		}

		#region Run methods

		/// <summary>
		/// Execute raises this when a load ends; from another thread the table update is handed to
		/// the UI thread with BeginInvoke, otherwise it runs directly.
		/// </summary>
		private void Form_OnUpdateEnded()
		{
			if (InvokeRequired)
			{
				BeginInvoke(m_oInvokeUpdateEnded);
			}
			else
			{
				Form_OnInvokeUpdateEnded();
			}
		} 

		/// <summary>
		/// Turns table scrolling back on; Execute turns it off while it rebuilds the rows.
		/// </summary>
		private void Form_OnInvokeUpdateEnded()
		{
			tStatistics.Scrollable = true;
		}

		#endregion

		#region Form methods

		/// <summary>
		/// Lets the node's form holder drop its reference to this window when it closes.
		/// </summary>
		private void CallUsageStatisticsFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveCallUsageStatisticsFrm();
			}
		}

		private void initCombo()
		{
			cbMode.Items.Clear();
			cbMode.Items.Add(new ListObject(0, "Daily"));
			cbMode.Items.Add(new ListObject(1, "Monthly"));
			cbMode.SelectedIndex = 0;
		}

		/// <summary>
		/// The selection dialog is given the From text box by reference, and in device mode also
		/// the From terminal list; after a location pick the id is read back from the box's Tag,
		/// and a null Tag keeps the previous id.
		/// </summary>
		private void tbFrom_Click(object sender, System.EventArgs e)
		{
			if (rbLocation.Checked)
			{
				LocationSelectFrm	f = new LocationSelectFrm(ref tbFrom, m_oServerNode);
				f.ShowDialog(this);

				if (tbFrom.Tag != null) 
				{
					m_sFromLocationId = tbFrom.Tag.ToString();
				}
			}
			else if (rbDevice.Checked)
			{
				DeviceSelectFrm	f = new DeviceSelectFrm(ref tbFrom, ref m_oFromTerminalId, m_oServerNode);
				f.ShowDialog(this);
			}
		}

		/// <summary>
		/// Same flow as tbFrom_Click for the To side, writing m_sToLocationId or m_oToTerminalId.
		/// </summary>
		private void tpTo_Click(object sender, System.EventArgs e)
		{
			if (rbLocation.Checked)
			{
				LocationSelectFrm	f = new LocationSelectFrm(ref tbTo, m_oServerNode);
				f.ShowDialog(this);

				if (tbTo.Tag != null) 
				{
					m_sToLocationId = tbTo.Tag.ToString();
				}
			}
			else if (rbDevice.Checked)
			{
				DeviceSelectFrm	f = new DeviceSelectFrm(ref tbTo, ref m_oToTerminalId, m_oServerNode);
				f.ShowDialog(this);
			}
		}

		/// <summary>
		/// Adds placeholder rows with a value of "0", so Execute can write each query result at the
		/// row index for its period, and periods with no calls still show zero.
		/// </summary>
		private void InitTableData(int nType)
		{
			string[]	asCol;
			Row			row;

			tStatistics.TableModel.Rows.Clear();

			// Daily mode has 24 rows labelled 0:00 to 23:00, indexed by hour 0 to 23.
			if (nType == 0)
			{
				for(int i=0; i<24; i++)
				{
					asCol		= new string[2];
					asCol[0]	= i+":00";
					asCol[1]	= "0";
					row = new Row(asCol);
					tStatistics.TableModel.Rows.Add(row);
				}
			}
			else if (nType == 1)
			{
				// Monthly mode always has 31 rows labelled 1 to 31, whatever the month's length.
				for(int i=0; i<31; i++)
				{
					asCol		= new string[2];
					asCol[0]	= (i+1).ToString();
					asCol[1]	= "0";
					row = new Row(asCol);
					tStatistics.TableModel.Rows.Add(row);
				}
			}
			else if (nType == 2)
			{
				for(int i=0; i<4; i++)
				{
					asCol		= new string[2];
					asCol[0]	= (i+1).ToString()+ "/4";
					asCol[1]	= "0";
					row = new Row(asCol);
					tStatistics.TableModel.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Opens the statistics for one location as the called side (inbound) or the calling side
		/// (outbound); any other direction leaves both sides at &lt;ALL&gt;.
		/// </summary>
		public void LoadStatistics(CallDirection oCallDirection, string sLocationName, string sLocationId)
		{
			// Checking the radio button only raises CheckedChanged when the state changes, so both
			// ids and texts are reset explicitly below as well.
			rbLocation.Checked		= true;

			m_sFromLocationId		= "0";
			m_sToLocationId			= "0";
			tbTo.Text				= "<ALL>";
			tbFrom.Text				= "<ALL>";

			if (oCallDirection == CallDirection.cdInbound)
			{
				tbTo.Text			= sLocationName;
				m_sToLocationId		= sLocationId;
			}
			else if (oCallDirection == CallDirection.cdOutbound)
			{
				tbFrom.Text			= sLocationName;
				m_sFromLocationId	= sLocationId;
			}

			LoadStatistics(DateTime.Now);
		}

		/// <summary>
		/// Device version of the overload above; the caller's list is stored as it is, not copied,
		/// so later Clear calls made when the category changes act on that same list.
		/// </summary>
		public void LoadStatistics(CallDirection oCallDirection, string sDeviceName, ArrayList oTerminalIds)
		{
			rbDevice.Checked		= true;
			m_oFromTerminalId.Clear();
			m_oToTerminalId.Clear();

			tbTo.Text				= "<ALL>";
			tbFrom.Text				= "<ALL>";

			if (oCallDirection == CallDirection.cdInbound)
			{
				tbTo.Text			= sDeviceName;
				m_oToTerminalId		= oTerminalIds;
			}
			else if (oCallDirection == CallDirection.cdOutbound)
			{
				tbFrom.Text			= sDeviceName;
				m_oFromTerminalId	= oTerminalIds;
			}

			LoadStatistics(DateTime.Now);
		}

		/// <summary>
		/// Entry point for every load; the date given becomes the period to query.
		/// </summary>
		public void LoadStatistics(DateTime oDateTime)
		{
			// A null Common.DM means there is no database connection; the user either reconnects,
			// which then runs the query, or the window closes.
			if (Common.DM == null)
			{
				DialogResult	eChoice = System.Windows.Forms.DialogResult.None;

				eChoice = MessageBox.Show(this, "Database server '"+Common.DB_HOST+":"+Common.DB_PORT+"' is down or unavailable. Reconnect database server?",
					"Reconnect", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

				if (eChoice == DialogResult.OK)
				{
					// InitDB may still leave Common.DM null; in that case the method returns
					// without loading and without asking again.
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
				this.oDateTime = oDateTime;

				// Set before the thread starts, so the check below opens the progress dialog,
				// which closeProgress later clears.
				m_bSearching	= true;
				// A background thread hands Execute to the UI thread, which runs it inside the modal
				// progress dialog's message loop; Execute closes the dialog in its finally block.
				Thread		th = new Thread(new ThreadStart(Execute));
				// A background thread does not keep the process alive if the application exits
				// during a load.
				th.IsBackground	= true;
				th.Name			= "Call Usage Statistics Execute";
				th.Start();

				if (m_bSearching)
				{
					m_oProgress				= new LoadingProgressDlg();
					m_oProgress.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Empties the chart before new points are written; errors from the chart are only traced.
		/// </summary>
		public void ClearChart()
		{
			try
			{
				chart.Data.Points			= 0;
				chart.AxisY.ResetScale();
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}

		private void Execute()
		{
			// Controls are only touched on the UI thread, so the worker thread passes the load
			// there; it runs once the progress dialog has been assigned and shown.
			if (InvokeRequired)
			{
				Invoke(new ThreadStart(Execute));
				return;
			}
			// The selected mode id chooses the row layout, the SQL time unit, the date filter and
			// the header labels below.
			ListObject		eData	= (ListObject)cbMode.SelectedItem;
			double			total	= 0;
			string			strTime	= "";
			string			strWhere= "";
			string			strSQL	= "";

			ClearChart();

			tStatistics.Scrollable	= false;
			InitTableData(eData.GetId());

			// Daily: extract hour from call_datetime and filter on the stored year, month and day
			// columns. Monthly: extract day and filter on year and month.
			if (eData.GetId() == 0)
			{
				strTime = "hour";
				strWhere = " where call_year="+oDateTime.Year
							+" and call_month="+oDateTime.Month
							+" and call_day="+oDateTime.Day;
			}
			else if (eData.GetId() == 1)
			{
				strTime = "day";
				strWhere = " where call_year="+oDateTime.Year
							+" and call_month="+oDateTime.Month;
			}
			else if (eData.GetId() == 2)
			{
				strTime = "QUARTER";
				strWhere = " where call_year="+oDateTime.Year;
			}

			// Every query is limited to the node whose host address this window was opened for;
			// single quotes in the host text are doubled so it stays inside the SQL string
			// literal.
			strWhere += " and node_ip='" + ((DServer)m_oServerNode.DS).CM.Host.Replace("'", "''") + "'";

			// Default query with no location or device filter, used when both sides are <ALL>.
			strSQL = "select extract("+strTime+" from call_datetime) as hour_domain, sum(call_duration) as total " +
					" from \"T_Call_Info\" " + strWhere +
					" group by hour_domain " +
					" order by hour_domain asc ";

			if (rbLocation.Checked)
			{
				// int.Parse throws on a non-numeric id; both ids are written into the SQL as
				// digits. When both sides are zero or below, the default query is kept.
				if(int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) > 0)
				{
					strSQL = "select extract("+strTime+" from call_datetime) as hour_domain, sum(call_duration) as total " +
							" from \"T_Call_Info\" " + strWhere + " and calling_loc_id = " + m_sFromLocationId +
									" and called_loc_id=" + m_sToLocationId +
						" group by hour_domain " +
						" order by hour_domain asc ";
				}
				else if(int.Parse(m_sFromLocationId) <= 0 && int.Parse(m_sToLocationId) > 0)
				{
					strSQL = "select extract("+strTime+" from call_datetime) as hour_domain, sum(call_duration) as total " +
							" from \"T_Call_Info\" " + strWhere + " and called_loc_id = " + m_sToLocationId +
							" group by hour_domain " +
							" order by hour_domain asc ";
				}
				else if(int.Parse(m_sFromLocationId) > 0 && int.Parse(m_sToLocationId) <= 0)
				{
					strSQL = "select extract("+strTime+" from call_datetime) as hour_domain, sum(call_duration) as total " +
							" from \"T_Call_Info\" " + strWhere + " and calling_loc_id = " + m_sFromLocationId +
							" group by hour_domain " +
							" order by hour_domain asc ";
				}
			}
			else if (rbDevice.Checked)
			{
				// Builds one OR group per side, such as " and (calling_terminal_id=3 or
				// calling_terminal_id=7)"; an empty list would give " and ()", which is only
				// appended when its count is above zero.
				StringBuilder		sBuffer	= new StringBuilder();
				StringBuilder		sDevice	= new StringBuilder();

				sBuffer.Append(" and ").Append("(");
				for (int i=0; i<m_oFromTerminalId.Count; i++)
				{
					if (i>0) sBuffer.Append(" or ");
					sBuffer.Append("calling_terminal_id=").Append(m_oFromTerminalId[i].ToString());
				}
				sBuffer.Append(")");

				sDevice.Append(" and ").Append("(");
				for (int i=0; i<m_oToTerminalId.Count; i++)
				{
					if (i>0) sDevice.Append(" or ");
					sDevice.Append("called_terminal_id=").Append(m_oToTerminalId[i].ToString());
				}
				sDevice.Append(")");

				if(m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count > 0)
				{
					strSQL = "select extract("+strTime+" from call_datetime) as hour_domain, sum(call_duration) as total " +
								" from \"T_Call_Info\" " + strWhere + sBuffer.ToString() + sDevice.ToString() +
								" group by hour_domain " +
								" order by hour_domain asc ";
				}
				else if(m_oFromTerminalId.Count == 0 && m_oToTerminalId.Count > 0)
				{
					strSQL = "select extract("+strTime+" from call_datetime) as hour_domain, sum(call_duration) as total " +
								" from \"T_Call_Info\" " + strWhere + sDevice.ToString() +
								" group by hour_domain " +
								" order by hour_domain asc ";
				}
				else if(m_oFromTerminalId.Count > 0 && m_oToTerminalId.Count == 0)
				{
					strSQL = "select extract("+strTime+" from call_datetime) as hour_domain, sum(call_duration) as total " +
								" from \"T_Call_Info\" " + strWhere + sBuffer.ToString() +
								" group by hour_domain " +
								" order by hour_domain asc ";
				}
			}

			Cursor			= Cursors.WaitCursor;
			NpgsqlDataReader	reader = null;

			try
			{
				Trace.WriteLine("query => " + strSQL);

				reader   = Common.DM.ExecuteReader(strSQL);

				int	count = 0;

				while(reader.Read())
				{
					// Maps the extracted value to a row index: hours 0 to 23 are used as they are,
					// while days 1 to 31 are lowered by one, so day 15 writes row 14.
					int	nDomain	= int.Parse(reader["hour_domain"].ToString());

					if(eData.GetId() == 1 && nDomain > 0)
					{
						nDomain--;
					}
					else if(eData.GetId() == 2 && nDomain > 0)
					{
						nDomain--;
					}

					Row		row	= tStatistics.TableModel.Rows[nDomain];

					// The query sum replaces the placeholder "0" of the matching row; rows with no
					// result keep zero.
					if (row != null)
					{
						row.Cells[1].Text = reader["total"].ToString();
					}
				}

				// Copies every row, with or without calls, into the chart as one point and adds it
				// to the total; an empty cell counts as zero. For example, three hours with 60, 0
				// and 120 seconds give a total of 180.
				for (int i=0; i<tStatistics.TableModel.Rows.Count; i++)
				{
					Row		row	= tStatistics.TableModel.Rows[i];
					int		nCount = 0;

					if (row.Cells[1].Text.CompareTo("") != 0) 
					{
						nCount = int.Parse(row.Cells[1].Text);
					}

					chart.Data.Y[0, count]			= nCount;
					chart.AxisX.Labels[count]		= row.Cells[0].Text;

					total += nCount;
					count++;
				}

				tTotal.TableModel.Rows[0].Cells[1].Text = total.ToString();
				chart.Titles[0].Text = "Call Usage Statistics  " + tbFrom.Text + " to " + tbTo.Text;
				// The point count is set after the values, so the chart shows exactly the rows of
				// the current mode: 24 for daily or 31 for monthly.
				chart.Data.Points	= count;

				if(eData.GetId() == 0)
				{
					tcTime.Text = "Hour";
					chart.AxisX.Title.Text	= "Hour";
					// The date label comes from the date picker's text and value, not from
					// oDateTime.
					lbDateTime.Text = dtpDate.Text;
				}
				else if(eData.GetId() == 1)
				{
					tcTime.Text = "Day";
					chart.AxisX.Title.Text	= "Day";
					lbDateTime.Text = dtpDate.Value.ToString("yyyy-MM");
				}
				else if(eData.GetId() == 2)
				{
					tcTime.Text = "Quarter";
					chart.AxisX.Title.Text	= "Quarter";
					lbDateTime.Text = dtpDate.Value.ToString("yyyy");
				}

				// Saved only after a successful load, so a failed load leaves the report with the
				// previous names.
				m_sFromName			= tbFrom.Text;
				m_sToName			= tbTo.Text;
			}
			catch(Exception e)
			{
				// Any query or parse error is traced and shown in a message box; the rows filled
				// so far stay in the table.
				Trace.WriteLine(e.ToString());

				MessageBox.Show(this, e.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				if(reader!=null)
				{
					reader.Close();
				}

				// Runs on the UI thread here, since Execute itself was invoked there, so the table
				// becomes scrollable again directly.
				m_oUpdateEnded();

				Cursor			= Cursors.Default;

				// closed on the form's thread: a quick query can end before ShowDialog has shown it
				BeginInvoke(new MethodInvoker(closeProgress));
			}
		}

		/// <summary>
		/// Does nothing when no dialog is open, so a second call has no effect; clearing
		/// m_bSearching marks the load as finished.
		/// </summary>
		private void closeProgress()
		{
			if(m_oProgress!=null)
			{
				m_oProgress.Close();
				m_oProgress		= null;
				m_bSearching	= false;
			}
		}


		#endregion

		#region Button and Menu events

		/// <summary>
		/// Loads the period currently shown in the date picker.
		/// </summary>
		private void btnStatistics_Click(object sender, System.EventArgs e)
		{
			LoadStatistics(dtpDate.Value);
		}

		/// <summary>
		/// Writes the report from the current view and opens it in a viewer window; an error while
		/// opening is only traced.
		/// </summary>
		private void btnReport_Click(object sender, System.EventArgs e)
		{
			try
			{
				StatisticsReportViewer	f	= new StatisticsReportViewer(generationReport());
				f.Show(this);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Steps the picker back one period and reloads: one day in daily mode, one month in
		/// monthly mode, where AddMonths moves the 31st of a month to the last day of a shorter
		/// month.
		/// </summary>
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			ListObject		eData	= (ListObject)cbMode.SelectedItem;

			if (eData.GetId() == 0)
			{
				dtpDate.Value	= dtpDate.Value.Subtract(TimeSpan.FromDays(1));
			}
			else if (eData.GetId() == 1)
			{
				dtpDate.Value	= dtpDate.Value.AddMonths(-1);
			}
			else if (eData.GetId() == 2)
			{
				dtpDate.Value	= dtpDate.Value.Subtract(TimeSpan.FromDays(365));
			}

			LoadStatistics(dtpDate.Value);
		}

		/// <summary>
		/// Mirror of btnPrev_Click, moving forward one day or one month before reloading.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			ListObject		eData	= (ListObject)cbMode.SelectedItem;

			if (eData.GetId() == 0)
			{
				dtpDate.Value	= dtpDate.Value.AddDays(1);
			}
			else if (eData.GetId() == 1)
			{
				dtpDate.Value	= dtpDate.Value.AddMonths(1);
			}
			else if (eData.GetId() == 2)
			{
				dtpDate.Value	= dtpDate.Value.AddYears(1);
			}

			LoadStatistics(dtpDate.Value);
		}

		#endregion

		#region Execute report methods

		/// <summary>
		/// Builds the HTML report and returns its path; on a write error it shows the message and
		/// still returns the path.
		/// </summary>
		private string generationReport()
		{
			// The window is restored and set to a width of 655 so the exported chart image fits
			// the 645-pixel report table, then the earlier window state is put back.
			FormWindowState		fws	= WindowState;

			WindowState	= FormWindowState.Normal;
			Width		= 655;

			if(!Directory.Exists(Common.REPORT_FOLDER))
			{
				Directory.CreateDirectory(Common.REPORT_FOLDER);
			}

			// The page refers to this image only by its bare name, so it is found relative to the
			// HTML file's own location.
			chart.Export(FileFormat.Bitmap, Path.Combine(Common.REPORT_FOLDER, "chart.bmp"));
			WindowState	= fws;

			StreamWriter	sw = null;

			try
			{
				// The second argument false overwrites any earlier report instead of appending to
				// it.
				sw	= new StreamWriter(Common.REPORT_HTML_FILENAME, false);

				sw.WriteLine("<html>");
				sw.WriteLine("<head>");
				sw.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"> ");
				sw.WriteLine("<title>Call Usage Statistics Report</title>");
				sw.WriteLine("</head>");
				sw.WriteLine("<body>");
				sw.WriteLine("<table border=\"0\" width=\"645\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				sw.WriteLine("	<tr>");
				sw.WriteLine("		<td width=\"66%\" colspan=\"2\"><font face=\"Arial\" size=\"4\"><b>Call Usage ");
				sw.WriteLine("		Statistics Report</b></font></td>");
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
				sw.WriteLine("		<td height=\"20\" width=\"11%\"><b><font face=\"Arial\" size=\"2\">From</font></b></td>");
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
				sw.WriteLine("		<table border=\"1\" width=\"100%\" bordercolorlight=\"#808080\" cellspacing=\"0\" cellpadding=\"2\" style=\"border-collapse: collapse\">");
				sw.WriteLine("			<tr>");
				sw.WriteLine("				<td width=\"154\" bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
				sw.WriteLine("				<font face=\"Arial\" style=\"font-size: 9pt\" color=\"#FFFFFF\">" + tcTime.Text + "</font></td>");
				sw.WriteLine("				<td bgcolor=\"#333333\" bordercolorlight=\"#CCCCCC\">");
				sw.WriteLine("				<font face=\"Arial\" style=\"font-size: 9pt\" color=\"#FFFFFF\">Call Usage (second)</font></td>");
				sw.WriteLine("			</tr>");

				// One HTML row for each table row, using the texts left by the last load, with the
				// total row after them.
				for (int i=0; i<tStatistics.TableModel.Rows.Count; i++)
				{
					Row		row	= tStatistics.TableModel.Rows[i];
					sw.WriteLine("			<tr>");
					sw.WriteLine("				<td width=\"154\"><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[0].Text + "</font></td>");
					sw.WriteLine("				<td><font face=\"Arial\" style=\"font-size: 9pt\">" + row.Cells[1].Text + "</font></td>");
					sw.WriteLine("			</tr>");
				}

				sw.WriteLine("			<tr>");
				sw.WriteLine("				<td width=\"154\" bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">Total</font></td>");
				sw.WriteLine("				<td bgcolor=\"#CCCCCC\"><font face=\"Arial\" style=\"font-size: 9pt\">" 
													+ tTotal.TableModel.Rows[0].Cells[1].Text + "</font></td>");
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
				Trace.WriteLine(e.ToString());

				MessageBox.Show(this, e.Message, "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				if(sw!=null)
				{
					sw.Close();
					sw.Dispose();
				}
			}

			// The returned path joins the startup folder with the report file name.
			return Path.Combine(Application.StartupPath, Common.REPORT_HTML_FILENAME);
		}

		#endregion

		/// <summary>
		/// Wired to both radio buttons, so a single switch raises it twice, once for each button;
		/// each call resets both sides to &lt;ALL&gt; for the category that is now checked.
		/// </summary>
		private void rbLocation_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbLocation.Checked)
			{
				gbTarget.Text				= "Location";
				m_sFromLocationId			= "0";
				m_sToLocationId				= "0";
				tbFrom.Text					= "<ALL>";
				tbTo.Text					= "<ALL>";
			}
			else
			{
				// In device mode the location ids keep their earlier values, but Execute ignores
				// them while rbDevice is checked.
				gbTarget.Text				= "Device";
				m_oFromTerminalId.Clear();
				m_oToTerminalId.Clear();
				tbFrom.Text					= "<ALL>";
				tbTo.Text					= "<ALL>";
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed when called from Dispose(); the base class
			// handles the rest.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallUsageStatisticsFrm));
			ChartFX.WinForms.Adornments.GradientBackground gradientbackground1 = new ChartFX.WinForms.Adornments.GradientBackground();
			ChartFX.WinForms.SeriesAttributes seriesattributes1 = new ChartFX.WinForms.SeriesAttributes();
			ChartFX.WinForms.TitleDockable titledockable1 = new ChartFX.WinForms.TitleDockable();
			XPTable.Models.Row row1 = new XPTable.Models.Row();
			XPTable.Models.Cell cell1 = new XPTable.Models.Cell();
			XPTable.Models.CellStyle cellstyle1 = new XPTable.Models.CellStyle();
			XPTable.Models.Cell cell2 = new XPTable.Models.Cell();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.btnReport = new weltedex.share.CImgButton();
			this.btnStatistics = new weltedex.share.CImgButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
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
			this.btnPrev = new weltedex.share.CImgButton();
			this.tTotal = new weltedex.share.control.CTable();
			this.cmStatistics = new XPTable.Models.ColumnModel();
			this.tcTime = new XPTable.Models.TextColumn();
			this.tcDuration = new XPTable.Models.TextColumn();
			this.tmTotal = new XPTable.Models.TableModel();
			this.lbDateTime = new System.Windows.Forms.Label();
			this.tStatistics = new weltedex.share.control.CTable();
			this.tmStatistics = new XPTable.Models.TableModel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlTop.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbTarget.SuspendLayout();
			this.gbViewMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
			this.pnlStatistics.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tStatistics)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.SystemColors.Control;
			this.pnlTop.Controls.Add(this.btnReport);
			this.pnlTop.Controls.Add(this.btnStatistics);
			this.pnlTop.Controls.Add(this.groupBox1);
			this.pnlTop.Controls.Add(this.gbTarget);
			this.pnlTop.Controls.Add(this.gbViewMode);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(784, 80);
			this.pnlTop.TabIndex = 0;
			// 
			// btnReport
			// 
			this.btnReport.AutoSize = true;
			this.btnReport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnReport.DefaultImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.DefaultImage")));
			this.btnReport.FirstImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.FirstImage")));
			this.btnReport.Location = new System.Drawing.Point(631, 9);
			this.btnReport.MouseDownImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.MouseDownImage")));
			this.btnReport.MouseHoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.MouseHoverImage")));
			this.btnReport.Name = "btnReport";
			this.btnReport.SecondImage = ((System.Drawing.Bitmap)(resources.GetObject("btnReport.SecondImage")));
			this.btnReport.Size = new System.Drawing.Size(60, 65);
			this.btnReport.TabIndex = 8;
			this.btnReport.ToolTipText = "Report..";
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
			// 
			// btnStatistics
			// 
			this.btnStatistics.AutoSize = true;
			this.btnStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnStatistics.DefaultImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.DefaultImage")));
			this.btnStatistics.FirstImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.FirstImage")));
			this.btnStatistics.Location = new System.Drawing.Point(565, 9);
			this.btnStatistics.MouseDownImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.MouseDownImage")));
			this.btnStatistics.MouseHoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.MouseHoverImage")));
			this.btnStatistics.Name = "btnStatistics";
			this.btnStatistics.SecondImage = ((System.Drawing.Bitmap)(resources.GetObject("btnStatistics.SecondImage")));
			this.btnStatistics.Size = new System.Drawing.Size(60, 65);
			this.btnStatistics.TabIndex = 7;
			this.btnStatistics.ToolTipText = "Statistics..";
			this.btnStatistics.Click += new System.EventHandler(this.btnStatistics_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbDevice);
			this.groupBox1.Controls.Add(this.rbLocation);
			this.groupBox1.Location = new System.Drawing.Point(216, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(112, 63);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Category";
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
			// gbTarget
			// 
			this.gbTarget.Controls.Add(this.tbTo);
			this.gbTarget.Controls.Add(this.tbFrom);
			this.gbTarget.Controls.Add(this.label4);
			this.gbTarget.Controls.Add(this.label3);
			this.gbTarget.Location = new System.Drawing.Point(342, 8);
			this.gbTarget.Name = "gbTarget";
			this.gbTarget.Size = new System.Drawing.Size(212, 63);
			this.gbTarget.TabIndex = 3;
			this.gbTarget.TabStop = false;
			this.gbTarget.Text = "Location";
			// 
			// tbTo
			// 
			this.tbTo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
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
			this.tbFrom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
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
			this.chart.AxisX.LabelsFormat.CustomFormat = "0";
			this.chart.AxisX.LabelsFormat.Format = ChartFX.WinForms.AxisFormat.Number;
			this.chart.AxisX.Max = 1;
			this.chart.AxisX.Min = 1;
			this.chart.AxisX.Title.Text = "daily";
			this.chart.AxisY.Title.Text = "second";
			gradientbackground1.ColorFrom = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(243)));
			this.chart.Background = gradientbackground1;
			this.chart.Border = new ChartFX.WinForms.Adornments.SimpleBorder(ChartFX.WinForms.Adornments.SimpleBorderType.Bevel, System.Drawing.Color.FromArgb(((System.Byte)(109)), ((System.Byte)(125)), ((System.Byte)(138))));
			this.chart.Dock = System.Windows.Forms.DockStyle.Top;
			this.chart.Location = new System.Drawing.Point(0, 80);
			this.chart.Name = "chart";
			this.chart.Palette = "Nature.Adventure";
			this.chart.RandomData.Series = 1;
			seriesattributes1.BarShape = ChartFX.WinForms.BarShape.Rectangle;
			seriesattributes1.FillMode = ChartFX.WinForms.FillMode.Gradient;
			seriesattributes1.Line.Style = System.Drawing.Drawing2D.DashStyle.Solid;
			seriesattributes1.MarkerShape = ChartFX.WinForms.MarkerShape.Circle;
			seriesattributes1.PointLabels.Alignment = System.Drawing.StringAlignment.Center;
			seriesattributes1.PointLabels.BorderWidth = ((short)(1));
			seriesattributes1.PointLabels.LineAlignment = System.Drawing.StringAlignment.Near;
			seriesattributes1.PointLabels.Visible = false;
			seriesattributes1.Text = "Call Usage";
			this.chart.Series.AddRange(new ChartFX.WinForms.SeriesAttributes[] {
            seriesattributes1});
			this.chart.Size = new System.Drawing.Size(784, 222);
			this.chart.TabIndex = 1;
			titledockable1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			titledockable1.Text = "Call Usage Statistics";
			this.chart.Titles.AddRange(new ChartFX.WinForms.TitleDockable[] {
            titledockable1});
			this.chart.View3D.Depth = 40;
			this.chart.View3D.Enabled = true;
			// 
			// pnlStatistics
			// 
			this.pnlStatistics.BackColor = System.Drawing.SystemColors.Control;
			this.pnlStatistics.Controls.Add(this.btnNext);
			this.pnlStatistics.Controls.Add(this.btnPrev);
			this.pnlStatistics.Controls.Add(this.tTotal);
			this.pnlStatistics.Controls.Add(this.lbDateTime);
			this.pnlStatistics.Controls.Add(this.tStatistics);
			this.pnlStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlStatistics.Location = new System.Drawing.Point(0, 302);
			this.pnlStatistics.Name = "pnlStatistics";
			this.pnlStatistics.Size = new System.Drawing.Size(784, 272);
			this.pnlStatistics.TabIndex = 2;
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNext.DefaultImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.DefaultImage")));
			this.btnNext.FirstImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.FirstImage")));
			this.btnNext.Location = new System.Drawing.Point(716, 8);
			this.btnNext.MouseDownImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.MouseDownImage")));
			this.btnNext.MouseHoverImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.MouseHoverImage")));
			this.btnNext.Name = "btnNext";
			this.btnNext.SecondImage = ((System.Drawing.Bitmap)(resources.GetObject("btnNext.SecondImage")));
			this.btnNext.Size = new System.Drawing.Size(57, 27);
			this.btnNext.TabIndex = 7;
			this.btnNext.ToolTipText = "Next";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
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
			this.btnPrev.TabIndex = 6;
			this.btnPrev.ToolTipText = "Previous";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// tTotal
			// 
			this.tTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tTotal.ColumnModel = this.cmStatistics;
			this.tTotal.GridLines = XPTable.Models.GridLines.Both;
			this.tTotal.GridLineStyle = XPTable.Models.GridLineStyle.Dash;
			this.tTotal.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.tTotal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.tTotal.Location = new System.Drawing.Point(10, 239);
			this.tTotal.Name = "tTotal";
			this.tTotal.NoItemsText = "";
			this.tTotal.Scrollable = false;
			this.tTotal.SelectionBackColor = System.Drawing.Color.Gainsboro;
			this.tTotal.SelectionForeColor = System.Drawing.Color.Black;
			this.tTotal.Size = new System.Drawing.Size(763, 21);
			this.tTotal.TabIndex = 5;
			this.tTotal.TableModel = this.tmTotal;
			this.tTotal.Text = "table2";
			// 
			// cmStatistics
			// 
			this.cmStatistics.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcTime,
            this.tcDuration});
			// 
			// tcTime
			// 
			this.tcTime.Editable = false;
			this.tcTime.Sortable = false;
			this.tcTime.Text = "Time";
			this.tcTime.Width = 200;
			// 
			// tcDuration
			// 
			this.tcDuration.Editable = false;
			this.tcDuration.Sortable = false;
			this.tcDuration.Text = "Call Usage (sec)";
			this.tcDuration.Width = 500;
			// 
			// tmTotal
			// 
			this.tmTotal.RowHeight = 19;
			cell1.BackColor = System.Drawing.SystemColors.Control;
			cellstyle1.BackColor = System.Drawing.SystemColors.Control;
			cellstyle1.Font = null;
			cellstyle1.ForeColor = System.Drawing.Color.Empty;
			cellstyle1.Padding = new XPTable.Models.CellPadding(0, 0, 0, 0);
			cell1.CellStyle = cellstyle1;
			cell1.Editable = false;
			cell1.Text = "Total";
			cell2.Editable = false;
			row1.Cells.AddRange(new XPTable.Models.Cell[] {
            cell1,
            cell2});
			row1.Editable = false;
			this.tmTotal.Rows.AddRange(new XPTable.Models.Row[] {
            row1});
			// 
			// lbDateTime
			// 
			this.lbDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbDateTime.BackColor = System.Drawing.Color.Transparent;
			this.lbDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbDateTime.Location = new System.Drawing.Point(67, 8);
			this.lbDateTime.Name = "lbDateTime";
			this.lbDateTime.Size = new System.Drawing.Size(657, 27);
			this.lbDateTime.TabIndex = 4;
			this.lbDateTime.Text = "2007-05-16";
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
			this.tStatistics.GridLineStyle = XPTable.Models.GridLineStyle.Dash;
			this.tStatistics.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.tStatistics.Location = new System.Drawing.Point(10, 41);
			this.tStatistics.Name = "tStatistics";
			this.tStatistics.NoItemsText = "";
			this.tStatistics.Size = new System.Drawing.Size(763, 192);
			this.tStatistics.TabIndex = 0;
			this.tStatistics.TableModel = this.tmStatistics;
			this.tStatistics.Text = "table1";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 302);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(784, 3);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// CallUsageStatisticsFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 574);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlStatistics);
			this.Controls.Add(this.chart);
			this.Controls.Add(this.pnlTop);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "CallUsageStatisticsFrm";
			this.ShowInTaskbar = false;
			this.Text = "Call Usage Statistics";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CallUsageStatisticsFrm_FormClosed);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbTarget.ResumeLayout(false);
			this.gbTarget.PerformLayout();
			this.gbViewMode.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
			this.pnlStatistics.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tStatistics)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}

}
