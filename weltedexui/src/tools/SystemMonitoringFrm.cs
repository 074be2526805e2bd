/*
 * Polls a server for CPU and memory usage and shows the results as two gauges and two history
 * graphs. A background thread calls the server's utilisation command through CSocketMgr about once
 * a second, parses the reply and passes the numbers to UpdateMonitor. UpdateMonitor stores them in
 * public fields shared with the paint handlers, feeds the Tracker graphs, then has refreshMonitor
 * relabel and repaint on the UI thread. Closing the form runs clear, which stops the loop, aborts
 * the thread and disposes the socket, counter, font and graphs. SourceItem is a list view item
 * that also carries a key and an object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using WinControls;
using System.Threading;
using System.Collections;

using http;
using weltedex.share;
using weltedex.comm;

namespace weltedex.ui.tools
{
	/// <summary>
	/// Adds a string key and an object to the column texts; the key can be replaced later, but the
	/// object is only set through the three-argument constructor and is null otherwise.
	/// </summary>
	public class SourceItem: ListViewItem
	{
		private object m_oObject;
		private string m_sKey;
		public SourceItem(){}
		
		public SourceItem( string[] texts, string sKey, object oObject ): base( texts ) 
		{
			m_sKey = sKey;
			m_oObject = oObject;
		}
		public string Key
		{
			get { return m_sKey; }
			set { m_sKey = value; }
		}
		public object ObjectItem
		{
			get { return m_oObject; }	
		}	
	}

	public class SystemMonitoringFrm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Last polled values, written through UpdateMonitor and read by the paint handlers; the
        /// starting value 1 keeps totalRam nonzero for the memory gauge's division before the first
        /// reply arrives.
        /// </summary>
        public int usageCpu = 1;
        public int totalRam = 1;
        public int usageRam = 1;
        public double totalHdd = 1;
        public double usageHdd = 1;

		private CSocketMgr m_oSocketManager;		
		private System.Windows.Forms.Panel proBar;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.TabPage tpSystem;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Panel statusRAM;		
		private System.Windows.Forms.GroupBox gbMemory;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lbTotalRam;
		private System.Windows.Forms.Label lbUsedRam;
		private System.Windows.Forms.TabControl m_MainTab;
		private System.Windows.Forms.GroupBox groupRam;
		private System.Windows.Forms.Label lbMemoryValue;
		private WinControls.Tracker trackCPU;
		private WinControls.Tracker trackMemory;
		private System.Windows.Forms.GroupBox groupCpu; 


		/// <summary>
		/// Supplies the connection settings through its DS and the form owner that is told when
		/// this form closes.
		/// </summary>
		public MenuNode m_oServerNode = null;

		/// <summary>
		/// Stop flag for the polling loop, checked once per pass and set only by clear.
		/// </summary>
		private bool bExit = false;
		
		private bool isSystemTabActive = true;

		/// <summary>
		/// Disposed in clear together with the font.
		/// </summary>
		private PerformanceCounter oCPU = new PerformanceCounter ("Processor","% Processor Time","_Total");

		/// <summary>
		/// Shared by both paint handlers for the gauge captions; clear disposes it.
		/// </summary>
		private Font F = new System.Drawing.Font("MS Sans Serif", 9);
		
		/// <summary>
		/// Builds the controls, then opens the connection and starts polling; if InitSocket throws,
		/// the error is traced and no polling thread is started, so the gauges keep their starting
		/// values.
		/// </summary>
		public SystemMonitoringFrm( MenuNode oServerNode )
		{

			try
			{
				InitializeComponent(); // om te kunnen dispayen
			}
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.ToString());
			}

			m_oServerNode = oServerNode;

			try
			{
				InitSocket();

				// A background thread, so it does not keep the process alive after the main window
				// closes.
				checkThread = new Thread( new ThreadStart(getServer_info) );
				checkThread.Name = "System Monitor";
				checkThread.IsBackground = true;
				checkThread.Start();
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.ToString());
			}

			// Strips the node's trailing "(...)" from the title; a node text without '(' makes
			// LastIndexOf return -1 and Substring throw.
			this.Text = this.Text + " - " + ((TreeNode)(m_oServerNode)).Text.Substring(0, ((TreeNode)(m_oServerNode)).Text.LastIndexOf('(')); 
		}

		#region diposing, designer

		/// <summary>
		/// Only hides the form; resources are released in clear, which runs from the Closed
		/// handler.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			Hide();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SystemMonitoringFrm));
			this.proBar = new System.Windows.Forms.Panel();
			this.panelTop = new System.Windows.Forms.Panel();
			this.m_MainTab = new System.Windows.Forms.TabControl();
			this.tpSystem = new System.Windows.Forms.TabPage();
			this.gbMemory = new System.Windows.Forms.GroupBox();
			this.lbUsedRam = new System.Windows.Forms.Label();
			this.lbTotalRam = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupRam = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.statusRAM = new System.Windows.Forms.Panel();
			this.groupCpu = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbMemoryValue = new System.Windows.Forms.Label();
			this.trackCPU = new WinControls.Tracker();
			this.trackMemory = new WinControls.Tracker();
			this.m_MainTab.SuspendLayout();
			this.tpSystem.SuspendLayout();
			this.gbMemory.SuspendLayout();
			this.groupRam.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupCpu.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// proBar
			// 
			this.proBar.BackColor = System.Drawing.Color.Black;
			this.proBar.Location = new System.Drawing.Point(20, 24);
			this.proBar.Name = "proBar";
			this.proBar.Size = new System.Drawing.Size(88, 104);
			this.proBar.TabIndex = 0;
			this.proBar.Paint += new System.Windows.Forms.PaintEventHandler(this.proBar_Paint);
			// 
			// panelTop
			// 
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(776, 8);
			this.panelTop.TabIndex = 1;
			// 
			// m_MainTab
			// 
			this.m_MainTab.Controls.Add(this.tpSystem);
			this.m_MainTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_MainTab.Location = new System.Drawing.Point(0, 8);
			this.m_MainTab.Name = "m_MainTab";
			this.m_MainTab.SelectedIndex = 0;
			this.m_MainTab.Size = new System.Drawing.Size(776, 533);
			this.m_MainTab.TabIndex = 2;
			// 
			// tpSystem
			// 
			this.tpSystem.Controls.Add(this.gbMemory);
			this.tpSystem.Controls.Add(this.groupRam);
			this.tpSystem.Controls.Add(this.groupBox4);
			this.tpSystem.Controls.Add(this.groupCpu);
			this.tpSystem.Controls.Add(this.groupBox1);
			this.tpSystem.Location = new System.Drawing.Point(4, 21);
			this.tpSystem.Name = "tpSystem";
			this.tpSystem.Size = new System.Drawing.Size(768, 508);
			this.tpSystem.TabIndex = 0;
			this.tpSystem.Text = "Performance";
			this.tpSystem.Enter += new System.EventHandler(this.tpSystem_Enter);
			this.tpSystem.Leave += new System.EventHandler(this.tpSystem_Leave);
			// 
			// gbMemory
			// 
			this.gbMemory.Controls.Add(this.lbUsedRam);
			this.gbMemory.Controls.Add(this.lbTotalRam);
			this.gbMemory.Controls.Add(this.label2);
			this.gbMemory.Controls.Add(this.label1);
			this.gbMemory.Location = new System.Drawing.Point(19, 345);
			this.gbMemory.Name = "gbMemory";
			this.gbMemory.Size = new System.Drawing.Size(184, 72);
			this.gbMemory.TabIndex = 8;
			this.gbMemory.TabStop = false;
			this.gbMemory.Text = "Memory";
			// 
			// lbUsedRam
			// 
			this.lbUsedRam.Location = new System.Drawing.Point(72, 40);
			this.lbUsedRam.Name = "lbUsedRam";
			this.lbUsedRam.TabIndex = 3;
			this.lbUsedRam.Text = "0";
			this.lbUsedRam.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbTotalRam
			// 
			this.lbTotalRam.Location = new System.Drawing.Point(72, 16);
			this.lbTotalRam.Name = "lbTotalRam";
			this.lbTotalRam.TabIndex = 2;
			this.lbTotalRam.Text = "0";
			this.lbTotalRam.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "Used";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Total";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupRam
			// 
			this.groupRam.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupRam.Controls.Add(this.trackMemory);
			this.groupRam.Location = new System.Drawing.Point(171, 177);
			this.groupRam.Name = "groupRam";
			this.groupRam.Size = new System.Drawing.Size(573, 144);
			this.groupRam.TabIndex = 7;
			this.groupRam.TabStop = false;
			this.groupRam.Text = "Memory Usage History";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.statusRAM);
			this.groupBox4.Location = new System.Drawing.Point(19, 177);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(128, 144);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Memory Usage";
			// 
			// statusRAM
			// 
			this.statusRAM.BackColor = System.Drawing.Color.Black;
			this.statusRAM.Location = new System.Drawing.Point(19, 24);
			this.statusRAM.Name = "statusRAM";
			this.statusRAM.Size = new System.Drawing.Size(88, 104);
			this.statusRAM.TabIndex = 0;
			this.statusRAM.Paint += new System.Windows.Forms.PaintEventHandler(this.statusRAM_Paint);
			// 
			// groupCpu
			// 
			this.groupCpu.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupCpu.Controls.Add(this.trackCPU);
			this.groupCpu.Location = new System.Drawing.Point(171, 17);
			this.groupCpu.Name = "groupCpu";
			this.groupCpu.Size = new System.Drawing.Size(573, 144);
			this.groupCpu.TabIndex = 2;
			this.groupCpu.TabStop = false;
			this.groupCpu.Text = "CPU Usage History";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.proBar);
			this.groupBox1.Location = new System.Drawing.Point(21, 17);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(128, 144);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "CPU Usage";
			// 
			// lbMemoryValue
			// 
			this.lbMemoryValue.Location = new System.Drawing.Point(0, 0);
			this.lbMemoryValue.Name = "lbMemoryValue";
			this.lbMemoryValue.TabIndex = 0;
			// 
			// trackCPU
			// 
			this.trackCPU.BackColor = System.Drawing.SystemColors.WindowText;
			this.trackCPU.Grid = 10;
			this.trackCPU.Location = new System.Drawing.Point(0, 16);
			this.trackCPU.LowerRange = 0;
			this.trackCPU.Name = "trackCPU";
			this.trackCPU.RefreshingTime = WinControls.Tracker.eRefresh.OnEachSecond;
			this.trackCPU.Size = new System.Drawing.Size(400, 128);
			this.trackCPU.TabIndex = 0;
			this.trackCPU.Text = "tracker1";
			this.trackCPU.Value = 0;
			// 
			// trackMemory
			// 
			this.trackMemory.BackColor = System.Drawing.SystemColors.WindowText;
			this.trackMemory.Grid = 10;
			this.trackMemory.Location = new System.Drawing.Point(0, 14);
			this.trackMemory.LowerRange = 0;
			this.trackMemory.Name = "trackMemory";
			this.trackMemory.RefreshingTime = WinControls.Tracker.eRefresh.OnEachSecond;
			this.trackMemory.Size = new System.Drawing.Size(400, 128);
			this.trackMemory.TabIndex = 0;
			this.trackMemory.Text = "tracker2";
			this.trackMemory.Value = 0;
			// 
			// SystemMonitoringFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(776, 541);
			this.Controls.Add(this.m_MainTab);
			this.Controls.Add(this.panelTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SystemMonitoringFrm";
			this.Text = "System Monitoring";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StreamForm_Closing);
			this.Closed += new System.EventHandler(this.SystemMonitoringFrm_Closed);
			this.Activated += new System.EventHandler(this.StreamForm_Activated);
			this.Enter += new System.EventHandler(this.StreamForm_Enter);
			this.Deactivate += new System.EventHandler(this.StreamForm_Deactivate);
			this.m_MainTab.ResumeLayout(false);
			this.tpSystem.ResumeLayout(false);
			this.gbMemory.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		/// <summary>
		/// Exceptions reach the caller: the constructor traces them, while the polling loop ignores
		/// them and retries after its next failure.
		/// </summary>
		private void InitSocket()
		{
			try
			{
				if (m_oSocketManager != null)
				{
					m_oSocketManager.Dispose();
					m_oSocketManager = null;
				}
				
				// Any earlier manager is disposed first so each reconnect leaves one open
				// connection; the 4096 and 10000 arguments are passed as they stand.
				m_oSocketManager = new CSocketMgr (
					((DServer)m_oServerNode.DS).CM.Host,
					((DServer)m_oServerNode.DS).CM.HttpPort,
					4096,
					10000,
					((DServer)m_oServerNode.DS).CM.HttpAuth,
					((DServer)m_oServerNode.DS).CM.HttpId ,
					((DServer)m_oServerNode.DS).CM.HttpPassword);
			}
			catch ( Exception exp )
			{
				throw( exp );
			}
		}
		
		/// <summary>
		/// Runs on checkThread until bExit is set; each successful pass sleeps one second, so
		/// samples arrive about once per second plus the request time.
		/// </summary>
		private void getServer_info()
		{
			ArrayList rep = null;
			string sRC = null;
			string sUtilz = null;
			string sStandard = null;
			string[] arr = null;

			while (!bExit)
			{
				int length = 0;
			
				try 
				{
					// Expects "<cpu><SP><total> <used>", e.g. "37<SP>2097152 1048576" gives CPU
					// 37, total 2097152, used 1048576; a missing marker, bad number or short list
					// lands in the catch.
					rep = m_oSocketManager.SendTcpCli ("/exec/show/utilize/current/cpu-memory");
					sRC = rep[0] as string;
					length = sRC.IndexOf("<SP>");
					if (length < 0)
						throw new Exception();

					sStandard =  sRC.Substring (0, length);
					sUtilz = sRC.Substring (length+4);
					arr = sUtilz.Split(' ');
					
					// Arguments are CPU, used, total: arr[1] is used and arr[0] is total, so the
					// order here differs from the reply.
					UpdateMonitor(int.Parse(sStandard), int.Parse(arr[1]), int.Parse(arr[0]));
					System.Threading.Thread.Sleep(1000);
				} 
				catch ( Exception exp ) 
				{
					System.Diagnostics.Debug.WriteLine(exp.ToString());
					// After a failure it waits five seconds, then builds a new socket manager and
					// retries; a failed rebuild is swallowed and the loop tries again on the next
					// pass.
					System.Threading.Thread.Sleep(5000);
					try
					{
						InitSocket();
					}
					catch(Exception )
					{
					}
				}
			}	
		}

		/// <summary>
		/// The graphs get the CPU percent and the memory percent, while the fields keep the raw
		/// memory numbers that the gauges and labels use.
		/// </summary>
		public void UpdateMonitor(int nCPU, int lUsedMemory ,int lTotalMemory)
		{
			try
			{
				int nUsedMemory = 0;
				double nUsed = lUsedMemory;
				double nTotal = lTotalMemory;

				// Used share as a whole percent, e.g. 1048576 of 2097152 gives 50; a total of zero
				// yields infinity or NaN, and the int cast does not throw.
				nUsedMemory = (int)( ((nUsed) / (nTotal)) * 100);

				trackCPU.Value = nCPU;
				trackMemory.Value= nUsedMemory;
					
				usageCpu = nCPU;
				totalRam = lTotalMemory;
				usageRam = lUsedMemory;

				refreshMonitor();


			}
			catch (Exception e)
			{
				Trace.WriteLine("UpdateMonitor() : " + e.ToString());
			}
		}
		
		/// <summary>
		/// Set by the constructor and cleared by clear after the abort; while it is null, clear
		/// skips the thread, counter and font disposal.
		/// </summary>
		Thread checkThread = null;

		/// <summary>
		/// Runs from the Closed handler in this order: stop flag, thread abort, counter and font
		/// disposal, socket, then both graphs.
		/// </summary>
		public void clear()
		{
			// Ends the polling loop before the thread and socket are torn down.
			bExit = true;
				
			if (checkThread != null)
			{
				try
				{
					// Abort stops the thread even if it is sleeping or waiting on the socket.
					checkThread.Abort();
					checkThread = null;
					oCPU.Dispose();
					oCPU = null;
					F.Dispose();
					F = null;
				}
				catch (Exception e)
				{
					MessageBox.Show(e.StackTrace);
				}
			}

			if (m_oSocketManager != null)
			{
				m_oSocketManager.Dispose();
			}

			trackCPU.Dispose();
			trackMemory.Dispose();
		}

		/// <summary>
		/// On the polling thread it queues itself through BeginInvoke, and the queued call then
		/// takes the first branch on the UI thread. The bare numbers set here are replaced with "
		/// KB" text when statusRAM repaints.
		/// </summary>
		public void refreshMonitor()
		{
			if (!InvokeRequired)
			{
				lbTotalRam.Text = totalRam.ToString();
				lbUsedRam.Text = usageRam.ToString();
    			proBar.Invalidate();
				statusRAM.Invalidate();
			}
			else 
			{
				// Called from the polling thread, so label and panel updates are queued to the UI
				// thread instead.
				BeginInvoke( new UpdateHandler(refreshMonitor));
			}
		}

		/// <summary>
		/// Draws a 48 by 75 bright bar centred in the panel, then darkens the unused top part, with
		/// the percent printed 17 pixels above the bottom edge.
		/// </summary>
		private void proBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			if (g != null)
			{
				Brush brsBorder = new HatchBrush(HatchStyle.NarrowHorizontal, Color.Lime, Color.Black);
				Brush brsValue = new HatchBrush(HatchStyle.NarrowHorizontal, Color.DarkGreen, Color.Black);
    			g.FillRectangle (brsBorder, proBar.Width/2 -24, 10, 48, 75);
				// The dark fill covers the unused part from the top, leaving the bright hatch
				// showing the load; at 37% it is 75 - 27 = 48 pixels tall.
				g.FillRectangle (brsValue, proBar.Width/2 -24, 10, 48, 75 - 75 * (usageCpu)/ 100);
				g.DrawString(  usageCpu.ToString()  + " %", F , Brushes.LimeGreen, (float)(proBar.Width/2 - 12), (float)(proBar.Height -17) );
			}
		}

		/// <summary>
		/// Sets the labels with a " KB" suffix on every repaint, so they follow the same values as
		/// the gauge.
		/// </summary>
		private void statusRAM_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			lbTotalRam.Text = totalRam + " KB";
			lbUsedRam.Text = usageRam + " KB";
			// Scales usage to 0..75 to match the 75 pixel gauge; e.g. half used gives 37 and a
			// 38 pixel dark fill. The product is int and can
			// overflow once used memory passes about 28 million KB, and a zero total throws here.
			int iBarValue = Convert.ToInt32((((usageRam) *75) /(totalRam)));

			Graphics g = e.Graphics;

			if (g != null)
			{
				Brush brsBorder = new HatchBrush(HatchStyle.NarrowHorizontal, Color.Lime, Color.Black);
				Brush brsValue = new HatchBrush(HatchStyle.NarrowHorizontal, Color.DarkGreen, Color.Black);
    			g.FillRectangle (brsBorder, statusRAM.Width/2 -24, 10, 48, 75);
				g.FillRectangle (brsValue, statusRAM.Width/2 -24, 10, 48, 75 - iBarValue);
				// Values are in KB, so dividing by 1024 gives whole MB, rounded down.
				string strValue = (usageRam/1024).ToString() + " MB";
				// Centres the text using a rough width of 7 pixels per character.
				g.DrawString(  strValue, F, Brushes.LimeGreen, (float)(statusRAM.Width/2 - ((strValue.Length) * 7 )/2), (float)(statusRAM.Height -17) );
			}
		}

		/// <summary>
		/// Lets refreshMonitor hand itself to BeginInvoke.
		/// </summary>
		private delegate void UpdateHandler();
		#region Windows Form Utils

		/// <summary>
		/// Has no body, so closing is never cancelled and the Closed handler always follows.
		/// </summary>
		private void StreamForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
		}

		private void SystemMonitoringFrm_Closed(object sender, System.EventArgs e)
		{
			// Stops polling and frees resources before the server node forgets this form.
			clear();
			weltedex.comm.DsForm oDs = (weltedex.comm.DsForm)m_oServerNode.Forms;		
			// Lets the owning DsForm drop its reference to this form.
			oDs.RemoveSystemMonitoringFrm();
		}

		private void StreamForm_Deactivate(object sender, System.EventArgs e)
		{
			isSystemTabActive = false;
		}

		private void StreamForm_Enter(object sender, System.EventArgs e)
		{
			isSystemTabActive = true;
		}

		private void StreamForm_Activated(object sender, System.EventArgs e)
		{
			isSystemTabActive = true;
		}

		
		#endregion

        /// <summary>
        /// Repaints the whole form when the tab is entered so the gauges show the current values.
        /// </summary>
        private void tpSystem_Enter(object sender, System.EventArgs e)
        {
			isSystemTabActive = true;	
			this.Invalidate();		
        }

        private void tpSystem_Leave(object sender, System.EventArgs e)
        {
            isSystemTabActive = false;
        }
        
    
	}
}
