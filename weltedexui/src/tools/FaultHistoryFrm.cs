/*
 * Shows past faults read from the event monitor's daily log files. LoadFaultHistory scans the log
 * folder and keeps the files whose date part falls within the start and end days. It splits each
 * file into records and passes them to addFault, which parses each one as syslog and keeps it only
 * if its severity and timestamp pass the filter. The filter state is exposed through the public
 * properties for FaultFilterFrm. The constructor sets it with InitFilter before the first load,
 * and the Filter button reloads after the dialog returns OK.
 */
namespace weltedex.ui.tools
{
	using System;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using weltedex.comm;
	using weltedex.share;
	using weltedex.syslog;
	using weltedex.ui.tools.prop;
	using static weltedex.debug.DebugView;

	/// <summary>
	/// Faults kept in the event monitor's log files (Common.EVENT_LOG_FOLDER, yyyy-MM-dd_N.log,
	/// one record per "\" as EventModel saves it): the records from StartTime to EndTime whose
	/// severity is at or above LevelFilter's, the rule FaultMonitoringFrm applies to live events.
	/// </summary>
	public class FaultHistoryFrm : weltedex.share.control.ContentControl
	{
		private MenuNode m_oServerNode;
		private DateTime m_oStartTime;
		private DateTime m_oEndTime;
		private int m_nLevelFilter;

		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Button btnFilter;
		private System.Windows.Forms.Label lbFilter;
		private System.Windows.Forms.ListView lvFault;
		private System.Windows.Forms.ColumnHeader chTime;
		private System.Windows.Forms.ColumnHeader chHost;
		private System.Windows.Forms.ColumnHeader chLevel;
		private System.Windows.Forms.ColumnHeader chTag;
		private System.Windows.Forms.ColumnHeader chMessage;

		public FaultHistoryFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.Text = "Fault History";
			InitFilter();
			LoadFaultHistory();
		}

		public DateTime StartTime
		{
			get { return m_oStartTime; }
			set { m_oStartTime = value; }
		}

		public DateTime EndTime
		{
			get { return m_oEndTime; }
			set { m_oEndTime = value; }
		}

		/// <summary>
		/// A PRI value such as "131" (local0 error); its severity is the lowest one shown.
		/// </summary>
		public string LevelFilter
		{
			// int.Parse throws on text that is not a number, so callers must pass a numeric PRI;
			// addFault reduces it to a severity with % 8.
			set { m_nLevelFilter = int.Parse(value); }
		}

		/// <summary>
		/// Today from midnight to now, at the fault level of smm.ini.
		/// </summary>
		public void InitFilter()
		{
			m_oEndTime = DateTime.Now;
			m_oStartTime = m_oEndTime.Date;
			m_nLevelFilter = Common.FAULT_LEVEL;
		}

		public void LoadFaultHistory()
		{
			lbFilter.Text = m_oStartTime.ToString("yyyy-MM-dd HH:mm:ss") + " ~ " + m_oEndTime.ToString("yyyy-MM-dd HH:mm:ss");
			// Redrawing is held while the list is rebuilt; EndUpdate sits after the catch so it
			// runs even when reading fails.
			lvFault.BeginUpdate();
			lvFault.Items.Clear();
			try
			{
				if (Directory.Exists(Common.EVENT_LOG_FOLDER))
				{
					string[] asFiles = Directory.GetFiles(Common.EVENT_LOG_FOLDER, "*.log");
					// Sorting by name puts the date-prefixed files in day order, so rows are added
					// oldest day first.
					Array.Sort(asFiles);
					foreach (string sFile in asFiles)
					{
						DateTime oDay;
						string sName = Path.GetFileNameWithoutExtension(sFile);
						int nIndex = sName.LastIndexOf('_');
						// A name "yyyy-MM-dd_N" is cut at the last '_' to leave the date, and a
						// name that is not a date is skipped. Files are kept by whole day here;
						// addFault then compares each record's own time.
						if (!DateTime.TryParse(nIndex > 0 ? sName.Substring(0, nIndex) : sName, out oDay)
							|| oDay < m_oStartTime.Date || oDay > m_oEndTime.Date)
							continue;
						string sText = File.ReadAllText(sFile, Encoding.UTF8);
						foreach (string sRecord in sText.Split('\\'))
						{
							addFault(sRecord.Trim());
						}
					}
				}
			}
			catch (Exception e)
			{
				Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			lvFault.EndUpdate();
		}

		private void addFault(string sRecord)
		{
			if (sRecord.Length == 0)
				return;
			CSyslog oSyslog;
			DateTime oTime;
			try
			{
				// CSyslog is given the record with "LOG " prepended; a record it cannot parse is
				// dropped silently.
				oSyslog = new CSyslog("LOG " + sRecord);
			}
			catch (Exception)
			{
				return;
			}
			// A lower severity number is more severe. With filter 131, 131 % 8 = 3, so a record
			// with PRI 134 (6) is dropped and one with PRI 130 (2) is kept. Records without a
			// parsable timestamp or outside the start and end times are dropped too.
			if (oSyslog.PRI < 0 || m_nLevelFilter % 8 < oSyslog.PRI % 8
				|| !DateTime.TryParse(oSyslog.SystemTimeStamp, out oTime) || oTime < m_oStartTime || oTime > m_oEndTime)
				return;
			lvFault.Items.Add(new ListViewItem(new string[] {
				oSyslog.SystemTimeStamp, oSyslog.Hostname, getLevelText(oSyslog.PRI % 8), oSyslog.Tag, oSyslog.Content.Trim() }));
		}

		private static string getLevelText(int nSeverity)
		{
			// Indexed by severity 0..7; addFault passes PRI % 8 of a non-negative PRI, so the
			// index stays in range.
			string[] asLevels = { "Emergency", "Alert", "Critical", "Error", "Warning", "Notice", "Informational", "Debug" };
			return asLevels[nSeverity];
		}

		private void btnFilter_Click(object sender, System.EventArgs e)
		{
			FaultFilterFrm oFilterFrm = new FaultFilterFrm(this);
			// Cancel leaves the list as it was; only OK reloads it with the changed filter.
			if (oFilterFrm.ShowDialog(this) == DialogResult.OK)
			{
				LoadFaultHistory();
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.pnlTop = new System.Windows.Forms.Panel();
			this.btnFilter = new System.Windows.Forms.Button();
			this.lbFilter = new System.Windows.Forms.Label();
			this.lvFault = new System.Windows.Forms.ListView();
			this.chTime = new System.Windows.Forms.ColumnHeader();
			this.chHost = new System.Windows.Forms.ColumnHeader();
			this.chLevel = new System.Windows.Forms.ColumnHeader();
			this.chTag = new System.Windows.Forms.ColumnHeader();
			this.chMessage = new System.Windows.Forms.ColumnHeader();
			this.pnlTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.btnFilter);
			this.pnlTop.Controls.Add(this.lbFilter);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(621, 32);
			this.pnlTop.TabIndex = 1;
			// 
			// btnFilter
			// 
			this.btnFilter.Location = new System.Drawing.Point(4, 4);
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.TabIndex = 0;
			this.btnFilter.Text = "Filter";
			this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
			// 
			// lbFilter
			// 
			this.lbFilter.Location = new System.Drawing.Point(88, 8);
			this.lbFilter.Name = "lbFilter";
			this.lbFilter.Size = new System.Drawing.Size(400, 18);
			this.lbFilter.TabIndex = 1;
			// 
			// lvFault
			// 
			this.lvFault.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.chTime,
																					  this.chHost,
																					  this.chLevel,
																					  this.chTag,
																					  this.chMessage});
			this.lvFault.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFault.FullRowSelect = true;
			this.lvFault.Name = "lvFault";
			this.lvFault.TabIndex = 2;
			this.lvFault.View = System.Windows.Forms.View.Details;
			this.chTime.Text = "Time";
			this.chTime.Width = 130;
			this.chHost.Text = "Host";
			this.chHost.Width = 100;
			this.chLevel.Text = "Level";
			this.chLevel.Width = 80;
			this.chTag.Text = "Tag";
			this.chTag.Width = 60;
			this.chMessage.Text = "Message";
			this.chMessage.Width = 400;
			// 
			// FaultHistoryFrm
			// 
			this.Controls.Add(this.lvFault);
			this.Controls.Add(this.pnlTop);
			this.Name = "FaultHistoryFrm";
			this.Size = new System.Drawing.Size(621, 453);
			this.Controls.SetChildIndex(this.pnlTop, 0);
			this.Controls.SetChildIndex(this.lvFault, 0);
			this.pnlTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
