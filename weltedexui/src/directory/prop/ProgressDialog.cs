/*
 * A progress dialog that runs an InstallProcess on a background thread and shows its progress. It
 * runs either an LDIF export or import (first constructor) or a directory removal (second
 * constructor). Each constructor starts the work right after InitializeComponent, so the thread
 * can begin before the form is shown. Progress events from the worker are marshalled to the UI
 * thread and shown in a label and the progress bar. Cancel aborts a running thread, or closes the
 * dialog once no thread is running. Dispose aborts the thread and unregisters the progress
 * receiver. Public methods expose the cancel button, plus the parent form's directory list and
 * entry removal.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SmoothProgressBar;

using weltedex.share;
using static weltedex.debug.DebugView;

using System.Threading;

namespace weltedex.ui.directory.prop
{
	public class ProgressDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Process-type codes. The shown constructors start work only for 1, 2 and 3; any other
		/// value leaves the dialog idle.
		/// </summary>
		public const int PT_LDIF_EXPORT = 1;			
		public const int PT_LDIF_IMPORT = 2;			
		public const int PT_REMOVE_DIRECTORY= 3;		
		public const int PT_EXCEL_EXPORT = 4;		
		public const int PT_EXCEL_IMPORT = 5;
		public const int PT_EXCEL_UNIFY_IMPORT = 6;	
		public const int PT_EXCEL_UPDATE = 7;			

		private string m_sDirHost = "";
		private string m_sDirPort = "389";
		private string m_sDirId = "Manager";
		private string m_sDirPassword = "<dir-password>";
		private string m_sFilePath = "";
		private string m_sCtrlPort = "80";

		private string m_sHttpId = "root";
		private string m_sHttpPwd= "<http-password>";
		
		public int m_nProcessType = 0;
		/// <summary>
		/// Passed unchanged to InstallProcess for LDIF runs.
		/// </summary>
		private int m_nLdifImportType = 0;

		private InstallProcess oInstallProcess;
		private MenuNode m_oServerNode;

		private float m_fProgressCount = 0;

		private  Thread oThread = null;

		private SmartDirectoryClusterFrm m_oParent = null;

		private System.Windows.Forms.Button btnCancel;

		private DefeatProgressEvent m_oProgressEvent= null;

		private System.ComponentModel.Container components = null;

		public SmoothProgressBar.SmoothProgressBar pbProgress;
		
		private MainFrm m_oMainFrm;

		private System.Windows.Forms.Label lbCaption;
		private System.Windows.Forms.Label lbPrgressCaption;

		public ProgressDialog(SmartDirectoryClusterFrm oParent, MenuNode oServerNode, string sDirHost, string sDirPort, string sDirId, string sDirPassword, string sFilePath, int nProcessType, int nLdifImportType, string sHttpPort, string sHttpId, string sHttpPwd)
		{
			m_oServerNode = oServerNode;
			m_oParent = oParent;
			m_sDirHost = sDirHost;
			m_sDirPort = sDirPort;
			m_sDirId = sDirId;
			m_sDirPassword = sDirPassword;
			m_sFilePath = sFilePath;
			m_nProcessType = nProcessType;
			m_nLdifImportType = nLdifImportType;
			
			m_sCtrlPort = sHttpPort;

			m_sHttpId = sHttpId;
			m_sHttpPwd = sHttpPwd;

			InitializeComponent();

			// For any other type this constructor builds the form but starts no thread.
			if(m_nProcessType == PT_LDIF_EXPORT|| m_nProcessType == PT_LDIF_IMPORT)
			{
				LdifRun();
			}
		}
		
		/// <summary>
		/// The removal constructor takes no file path or directory credentials, only hosts, ports
		/// and HTTP credentials.
		/// </summary>
		public ProgressDialog(SmartDirectoryClusterFrm oParent, MenuNode oServerNode, string sDirHost, string sDirPort, string sDirCtrlPort, string sHttpId, string sHttpPwd, int nProcessType)
		{
			m_oParent = oParent;
			m_oServerNode = oServerNode;
			m_sDirHost = sDirHost;
			m_sDirPort = sDirPort;
			m_sCtrlPort = sDirCtrlPort;
			m_sHttpId = sHttpId;
			m_sHttpPwd = sHttpPwd;
			m_nProcessType = nProcessType;

			InitializeComponent();

			// Any type other than PT_REMOVE_DIRECTORY leaves this dialog without a worker.
			if(m_nProcessType == PT_REMOVE_DIRECTORY)
			{
				RemoveDirectory();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if(oThread!=null)
			{
				oThread.Abort();
				oThread=null;
			}

			// A non-null receiver implies oInstallProcess is set, because both are assigned in the
			// same try block with the process first.
			if(m_oProgressEvent!=null)
			{
				oInstallProcess.RemoveProgressReceiver(m_oProgressEvent);
				oInstallProcess=null;
				m_oProgressEvent=null;
			}

			if( disposing )
			{
				if (components != null) 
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.pbProgress = new SmoothProgressBar.SmoothProgressBar();
			this.lbCaption = new System.Windows.Forms.Label();
			this.lbPrgressCaption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(184, 53);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pbProgress
			// 
			this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pbProgress.Location = new System.Drawing.Point(16, 24);
			this.pbProgress.Maximum = 100;
			this.pbProgress.Minimum = 0;
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.ProgressBarColor = System.Drawing.SystemColors.ActiveCaption;
			this.pbProgress.Size = new System.Drawing.Size(418, 16);
			this.pbProgress.TabIndex = 24;
			this.pbProgress.Value = 0;
			// 
			// lbCaption
			// 
			this.lbCaption.AutoSize = true;
			this.lbCaption.Location = new System.Drawing.Point(16, 8);
			this.lbCaption.Name = "lbCaption";
			this.lbCaption.Size = new System.Drawing.Size(0, 17);
			this.lbCaption.TabIndex = 27;
			// 
			// lbPrgressCaption
			// 
			this.lbPrgressCaption.AutoSize = true;
			this.lbPrgressCaption.Location = new System.Drawing.Point(16, 8);
			this.lbPrgressCaption.Name = "lbPrgressCaption";
			this.lbPrgressCaption.Size = new System.Drawing.Size(49, 17);
			this.lbPrgressCaption.TabIndex = 28;
			this.lbPrgressCaption.Text = "Ready..";
			// 
			// ProgressDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(450, 88);
			this.Controls.Add(this.pbProgress);
			this.Controls.Add(this.lbCaption);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lbPrgressCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.ResumeLayout(false);

		}
		#endregion

		private void LdifRun()
		{
			try
			{	
				// nProcess selects the InstallProcess job: 2 for export, 3 for import, while
				// RemoveDirectory passes 4.
				int nProcess=0;
				string sProgressName="";
				if(m_nProcessType == PT_LDIF_EXPORT)
				{
					nProcess = 2;
					sProgressName = "LDIF Export Process";
					this.Text = "Ldif Exporting... ("+m_sDirHost+":"+m_sDirPort+")";
				}
				else if(m_nProcessType == PT_LDIF_IMPORT)
				{
					nProcess = 3;
					sProgressName = "LDIF Import Process";
					this.Text = "Ldif Importing... ("+m_sDirHost+":"+m_sDirPort+")";
				}

				oInstallProcess = new InstallProcess(this, m_oServerNode, nProcess, m_sFilePath, m_nLdifImportType);

				// The thread is created here but started only at the end, after the server info is
				// set and the receiver is registered.
				oThread = new Thread(new ThreadStart(oInstallProcess.Execute));
				oThread.Name = sProgressName;
				// As a background thread it does not keep the application alive at exit.
				oThread.IsBackground = true;

				// The default bind DN is used when the id is "manager" in any letter case. Any
				// other id is taken as a built-in user, for example "Admin" becomes
				// "cn=Admin,ou=_builtInUsers,ou=users,dc=minetor,dc=com".
				string sAdmin = "cn=Manager,dc=minetor,dc=com";
				if(m_sDirId.ToLower().CompareTo("manager") !=0)
				{
					sAdmin = "cn="+m_sDirId+",ou=_builtInUsers,ou=users,dc=minetor,dc=com";
				}
				// Int32.Parse throws on a non-numeric port. The catch below then shows the
				// message, and the thread never starts.
				oInstallProcess.SetSourceServerInfo(m_sDirHost, Int32.Parse(m_sDirPort), Int32.Parse(m_sCtrlPort),m_sHttpId, m_sHttpPwd, sAdmin, m_sDirPassword);

				m_oProgressEvent = new DefeatProgressEvent(OnProgressEvent);
				oInstallProcess.AddProgressReceiver(m_oProgressEvent);

				oThread.Start();
			}
			catch(Exception oException)
			{
				Debug.println(oException.ToString());
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void RemoveDirectory()
		{
			try
			{	
				oInstallProcess = new InstallProcess(this, m_oServerNode, 4, "", 0);

				oThread = new Thread(new ThreadStart(oInstallProcess.Execute));
				oThread.Name = "Remove Directory Process";
				oThread.IsBackground = true;

				// Removal sets destination info instead of source info, using the same host, ports
				// and HTTP credentials.
				oInstallProcess.SetDestinationServerInfo(m_sDirHost, Int32.Parse(m_sDirPort), "", "", Int32.Parse(m_sCtrlPort), 21, m_sHttpId, m_sHttpPwd, true, 0);

				m_oProgressEvent = new DefeatProgressEvent(OnProgressEvent);
				oInstallProcess.AddProgressReceiver(m_oProgressEvent);

				oThread.Start();
			}
			catch(Exception oException)
			{
				Debug.println(oException.ToString());
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Forwards to the parent form's RemoveDirectoryEntry.
		/// </summary>
		public void RemoveDirectoryEntry()
		{
			m_oParent.RemoveDirectoryEntry();
		}

		public Button GetButton()
		{
			return btnCancel;
		}

		/// <summary>
		/// Returns the parent form's list as-is.
		/// </summary>
		public ArrayList GetDirectoryList()
		{
			return m_oParent.GetSmartDirectoryList();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{				
				// A click while the worker runs aborts it and clears oThread but leaves the dialog
				// open. A later click finds no live thread and closes it.
				if(oThread != null && oThread.IsAlive)
				{
					oThread.Abort();
					oThread = null;
				}
				else
				{
					Close();
				}
			}
			catch(Exception oException)
			{
				Debug.println(oException.ToString());
			}	
		}

		private void OnProgressEvent(ProgressEvent oEvent) 
		{
			// Events come from the worker thread; the controls are changed on their own (Mono crashes otherwise).
			if (InvokeRequired) { BeginInvoke(new DefeatProgressEvent(OnProgressEvent), new object[] { oEvent }); return; }
			try
			{
				// An empty message keeps the previous caption, and a GaugeValue of -1 or below
				// leaves the bar unchanged.
				if(oEvent.Message.Length > 0) 
				{
					lbCaption.Text = oEvent.Message;
				}

				if(oEvent.GaugeValue >-1) 
				{
					pbProgress.Value = oEvent.GaugeValue;
				}
			}
			catch(Exception oException)
			{
				// Update errors are logged and swallowed, so one bad event does not reach the
				// worker's side.
				Debug.println(oException.ToString());
			}
		}
	}
}
