/*
 * Runs one of two long jobs against a call manager on a background thread and shows their progress
 * in a small top-most window. The backup job downloads selected remote folders over FTP into a
 * local folder. The restore job stops the directory server, uploads local data over FTP, then
 * restarts and re-syncs the server and reboots it. The constructors fix the job kind, local folder
 * and recovery options, and they derive the model family and remote roots from the global system
 * model; SetBackupType copies the backup selection, and startProgress stores the connection
 * settings and starts the worker, which closes the form when it ends. Model roots, the local
 * folder and the upgrade folder list are static, so every instance shares them and later calls
 * overwrite earlier values. The lower bar tracks one file or step, and the upper bar counts
 * finished steps against a total worked out before the transfers start.
 */
#region System
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
#endregion // System

#region library
using SmoothProgressBar;
#endregion // library

namespace weltedex.ui.util
{
	/// <summary>
	/// ProgressFrm에 대한 요약 설명입니다.
	/// </summary>
	public class ProgressFrm : System.Windows.Forms.Form
	{		
		/// <summary>
		/// Thread 구동 상황 표시
		/// </summary>
		private SmoothProgressBar.SmoothProgressBar prgProgressBar;
		private System.Windows.Forms.Panel pnlCenter;
		private System.Windows.Forms.Label lblCurStatus;
		/// <summary>
		/// Connection settings for the FTP session and the control channel. startProgress stores
		/// them before the worker starts, and only the worker's methods read them.
		/// </summary>
		private string m_sServerIp;
		private int m_nServerPort;
		private string m_sUserId;
		private string m_sPasswd;
		private bool m_bPassive;
		/// <summary>
		/// Local folder names. The same names are joined under DIR_ROOT to build remote paths for
		/// removal, and CheckLocalDirectory matches relative paths against them.
		/// </summary>
		private const string DIR_LOCAL_COMM = "comm";
		private const string DIR_LOCAL_VOICE = "voice";
		private const string DIR_LOCAL_LDAP_ROOT = "ldap";
		private const string DIR_LOCAL_MBOX = "mbox";
		private const string DIR_LOCAL_MUSIC = "music";
		private const string DIR_LOCAL_EN = "en";
		private const string DIR_LOCAL_KO = "ko";
		private const string DIR_LOCAL_TONE = "tone";
		private const string DIR_LOCAL_SCENARIO = "scenario";
		private const string DIR_LOCAL_LDAP_DATA = "ldap-data";
		private const string DIR_LOCAL_SCHEMA = "schema";
		private const string DIR_LOCAL_UCDATA = "ucdata";
		/// <summary>
		/// Folder under the executable's directory that holds the default data sets, with IPNEXT
		/// and MC subfolders that GetLocalPathModelType chooses between.
		/// </summary>
		private const string DEFAULT_DATA_DIR = "cm_defaults";
		/// <summary>
		/// Credentials for the directory login used to import the default LDIF after the restart;
		/// the bind DN is built as cn=&lt;id&gt;, followed by DN_BASE.
		/// </summary>
		private string m_sDirId;
		private string m_sDirPasswd;
		/// <summary>
		/// TCP port of the control channel that receives the CLI commands; it is separate from
		/// m_nServerPort, which is the FTP port.
		/// </summary>
		private int m_nCtrlPort;
		/// <summary>
		/// Static, so a new ProgressFrm replaces the folder of any other instance.
		/// GetLocalPathModelType also overwrites it with a defaults folder during restores, and
		/// later path comparisons use whatever it holds at that moment.
		/// </summary>
		private static string m_sInitDir;
		/// <summary>
		/// FTP reply codes compared with the text SendCmd returns: 550 means the directory is not
		/// available, and 250 means the change of directory succeeded.
		/// </summary>
		private const string FILE_CD_NOT_FOUND = "550";
		private const string FILE_CD_OK = "250";
		/// <summary>
		/// Model families. prvInitModelData picks one from the system model string, and
		/// putFtpDefault takes one explicitly, so a single restore can cover a second family.
		/// </summary>
		public const int MODEL_MC_SERIES = 0;
		public const int MODEL_IPNEXT_SERIES = 1;
		public const int MODEL_LINUX_SERIES = 2;
		/// <summary>
		/// Set by prvInitModelData for one model line. Such a model is classed as MODEL_MC_SERIES,
		/// yet with restore type 1 or 2 prvUpload uploads it as the IPNEXT family, and with type 1
		/// it skips the directory server stop and restart.
		/// </summary>
		private bool m_bIPNext100 = false;
		/// <summary>
		/// Static remote roots. prvInitModelData sets them first, and InitModelData sets them again
		/// at each putFtpDefault call, giving the Linux family a different DIR_ROOT. DIR_FLASH is
		/// set only for the IPNEXT family.
		/// </summary>
		private static string DIR_ROOT;
		private static string DIR_LDAP_ROOT;
		private static string DIR_FLASH;
		/// <summary>
		/// Stays -1 until a constructor that runs prvInitModelData sets it; the parameterless
		/// constructor leaves it at -1.
		/// </summary>
		private int m_nModelType = -1;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Worker that runs prvShowTotalProgress. startProgress, btnCancel_Click and the worker's
        /// own finally block each abort it when it is alive.
        /// </summary>
        private System.Threading.Thread m_oThread = null;
        /// <summary>
        /// A value of 0 runs the backup and 1 runs the restore upload; ShowProgress moves the step
        /// bar only for 1. Any other value makes the worker do nothing except close the form.
        /// </summary>
        private int m_nProcessType;
		/// <summary>
		/// Recovery options for the upload. m_nRecoveryType 1 or 2 decides what is removed on the
		/// server and which defaults folder is uploaded. m_nDBRecoveryType 1 together with recovery
		/// type 1 also selects the defaults. m_nCmRestoreType changes the flow for the m_bIPNext100
		/// model.
		/// </summary>
		private int m_nRecoveryType;
		private int m_nDBRecoveryType;
		private int m_nCmRestoreType;
		private int m_nEmergencyType;
		/// <summary>
		/// Held in a field while the LDIF import runs, so the form keeps a reference to the
		/// delegate passed to AddLdifReceiver.
		/// </summary>
		private weltedex.ldap.DefeatLdifEvent m_oLdifEvent = null;
        #region backup
        private int m_nBackupType = 0;
        /// <summary>
        /// Backup selection, all false until SetBackupType copies the global flags. prvGetData and
        /// MakeBackupInfoFile read these flags, so a backup started without SetBackupType downloads
        /// nothing but still writes backup.ini.
        /// </summary>
        private bool m_bBackup_SmartDirectory = false;
        private bool m_bBackup_SMM = false;
        private bool m_bBackup_CallManagerResource = false;
        private bool m_bBackup_RBT = false;
        private bool m_bBackup_UMS = false;
        private bool m_bBackup_IVR = false;
        private bool m_bBackup_Ment = false;
        private bool m_bBackup_CDR = false;
        /// <summary>
        /// Upgrade folder names, each stored as both key and value. prvCheckUpgradeServer fills it
        /// before prvGetData runs, and prvGetData counts and downloads DIR_ROOT/&lt;key&gt; for
        /// each entry. Because it is static and public, every instance shares its entries.
        /// </summary>
        public static System.Collections.Hashtable UPGRADE_SERVER_URL_LIST = new System.Collections.Hashtable();
        private bool m_bBackup_Upgrade = false;
        #endregion  // backup
        #region process_state
        private SmoothProgressBar.SmoothProgressBar prgTotalProgressBar;
        private System.Windows.Forms.Label lbTotalPercent;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Number of progress events received since the form was created. oFtp_OnProgressEvent
        /// redraws the file bar only after this passes 100, or on a file's last event. The counter
        /// is not reset per file.
        /// </summary>
        private int m_nProgressCount;
        /// <summary>
        /// Step counts behind the upper bar. m_nTotalCount is fixed before the transfers: the
        /// remote file count for a backup, or getUploadTotalCount for a restore. m_nCurrentCount
        /// grows after each file or step. ShowTotalProgress stops updating once the current count
        /// passes the total.
        /// </summary>
        private int m_nTotalCount;
        private int m_nCurrentCount;
        /// <summary>
        /// Size of the file being transferred; it is the divisor for the per-file percentage in
        /// oFtp_OnProgressEvent.
        /// </summary>
        private long m_lCurrentFileSize;
        #endregion // process_state
        private static string DIR_LOCAL_ROOT = "\\hd";
		#region 생성자, 소멸자
		/// <summary>
		/// Builds only the controls. The model type stays -1, and the static roots keep whatever an
		/// earlier instance set. The job constructors below chain through here first.
		/// </summary>
		public ProgressFrm()
		{			
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
		}

        #region constructor
        /// <summary>
        /// Grab point in the pressed control's coordinates, recorded on mouse-down and used by
        /// pnlCenter_MouseMove to drag the window.
        /// </summary>
        public System.Drawing.Point ptRect = new System.Drawing.Point(0, 0);

        /// <summary>
        /// Stores the job kind, local folder and emergency type, then derives the model type and
        /// remote roots from the global system model. SYSTEM_MODEL therefore has to be set before
        /// construction.
        /// </summary>
        public ProgressFrm(int nKind, string sFolderName, int nEmergencyType) : this()
        {
            m_sInitDir = sFolderName;
            m_nProcessType = nKind;
            m_nEmergencyType = nEmergencyType;
            prvInitModelData();
        }

        
        /// <summary>
        /// The restore needs these three values, because getUploadTotalCount, prvUpload and
        /// putFtpDefault branch on them. They default to 0, in which case no removal is sent and
        /// the chosen folder stays the upload source.
        /// </summary>
        public ProgressFrm(int nKind, string sFolderName, int nRecoveryType, int nDBRecoveryType, int nCmRestoreType, int nEmergencyType) : this(nKind, sFolderName, nEmergencyType)
        {
            m_nRecoveryType = nRecoveryType;
            m_nDBRecoveryType = nDBRecoveryType;
            m_nCmRestoreType = nCmRestoreType;
        }
        #endregion
		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on explicit disposal; the worker thread is not
			// touched here.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.prgProgressBar = new SmoothProgressBar.SmoothProgressBar();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.lblCurStatus = new System.Windows.Forms.Label();
            this.prgTotalProgressBar = new SmoothProgressBar.SmoothProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbTotalPercent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // prgProgressBar
            // 
            this.prgProgressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.prgProgressBar.Location = new System.Drawing.Point(9, 51);
            this.prgProgressBar.Maximum = 100;
            this.prgProgressBar.Minimum = 0;
            this.prgProgressBar.Name = "prgProgressBar";
            this.prgProgressBar.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.prgProgressBar.Size = new System.Drawing.Size(474, 19);
            this.prgProgressBar.TabIndex = 2;
            this.prgProgressBar.Value = 0;
            this.prgProgressBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseMove);
            this.prgProgressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseDown);
            // 
            // pnlCenter
            // 
            this.pnlCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCenter.Location = new System.Drawing.Point(496, 9);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(450, 39);
            this.pnlCenter.TabIndex = 5;
            this.pnlCenter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseMove);
            this.pnlCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseDown);
            // 
            // lblCurStatus
            // 
            this.lblCurStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblCurStatus.Location = new System.Drawing.Point(9, 7);
            this.lblCurStatus.Name = "lblCurStatus";
            this.lblCurStatus.Size = new System.Drawing.Size(444, 20);
            this.lblCurStatus.TabIndex = 5;
            this.lblCurStatus.Text = ".";
            this.lblCurStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // prgTotalProgressBar
            // 
            this.prgTotalProgressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.prgTotalProgressBar.Location = new System.Drawing.Point(9, 29);
            this.prgTotalProgressBar.Maximum = 100;
            this.prgTotalProgressBar.Minimum = 0;
            this.prgTotalProgressBar.Name = "prgTotalProgressBar";
            this.prgTotalProgressBar.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.prgTotalProgressBar.Size = new System.Drawing.Size(474, 19);
            this.prgTotalProgressBar.TabIndex = 7;
            this.prgTotalProgressBar.Value = 0;
            this.prgTotalProgressBar.Load += new System.EventHandler(this.prgTotalProgressBar_Load);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(398, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbTotalPercent
            // 
            this.lbTotalPercent.AutoSize = true;
            this.lbTotalPercent.Location = new System.Drawing.Point(455, 12);
            this.lbTotalPercent.Name = "lbTotalPercent";
            this.lbTotalPercent.Size = new System.Drawing.Size(25, 12);
            this.lbTotalPercent.TabIndex = 9;
            this.lbTotalPercent.Text = "0 %";
            // 
            // ProgressFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(495, 108);
            this.Controls.Add(this.lbTotalPercent);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.prgTotalProgressBar);
            this.Controls.Add(this.lblCurStatus);
            this.Controls.Add(this.prgProgressBar);
            this.Controls.Add(this.pnlCenter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ProgressFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 처리 시작
		/// </summary>
		/// <param name="sIp"></param>
		/// <param name="nPort"></param>
		/// <param name="sUserId"></param>
		/// <param name="sPwd"></param>
		public void startProgress(string sIp, int nPort, string sUserId, string sPwd, string sDirId, string sDirPasswd, bool isPassive, int nCtrlPort)
		{
			// Works as a toggle. The first call stores the settings and starts the worker. A later
			// call while the worker is alive aborts it instead of restarting it, and a call after
			// the worker has ended only stores the settings.
			try 
			{
                m_sServerIp = sIp;
				m_nServerPort = nPort;
				m_sUserId = sUserId;
				m_sPasswd = sPwd;
				m_bPassive = isPassive;
				m_sDirId = sDirId;
				m_sDirPasswd = sDirPasswd;
				m_nCtrlPort = nCtrlPort;

                if (m_oThread == null)
                {
                    // A background thread, so it does not keep the process alive after the last
                    // foreground thread ends.
                    m_oThread = new System.Threading.Thread(new ThreadStart(prvShowTotalProgress));
                    m_oThread.Name = "StartProgressThread";
                    m_oThread.IsBackground = true;
                    m_oThread.Start();
                    lblCurStatus.Text = "startProgress !!! ... ";
                }
                else
                {
                    if (m_oThread.IsAlive)
                    {
                        m_oThread.Abort();
                        m_oThread = null;
                        lblCurStatus.Text = "thread terminating ...";
                    }
                }
			} 
			catch(Exception ex) 
			{
				throw ex;
			}
		}

        /// <summary>
        /// Copies the global custom-recovery selection into the form. It has to run before
        /// startProgress, because the worker reads only these copies.
        /// </summary>
        public void SetBackupType()
        {
            m_bBackup_SmartDirectory = weltedex.comm.Common.RECOVERY_CUSTOM_SMART_DIRECTORY_DATA;
            m_bBackup_SMM = weltedex.comm.Common.RECOVERY_CUSTOM_SMM;
            m_bBackup_CallManagerResource = weltedex.comm.Common.RECOVERY_CUSTOM_CALL_MANAGER_RESOURCE;
            m_bBackup_RBT = weltedex.comm.Common.RECOVERY_CUSTOM_RBT_FILES;
            m_bBackup_UMS = weltedex.comm.Common.RECOVERY_CUSTOM_UMS_FILES;
            m_bBackup_IVR = weltedex.comm.Common.RECOVERY_CUSTOM_IVR_FILES;
            m_bBackup_Ment = weltedex.comm.Common.RECOVERY_CUSTOM_MENT_FILES;
            m_bBackup_CDR = weltedex.comm.Common.RECOVERY_CUSTOM_CDR_FILES;
            m_bBackup_Upgrade = weltedex.comm.Common.RECOVERY_CUSTOM_UPGRADE_FILES;
        }

		#region processing
	    /// <summary>
        /// 실제로 백업과 업로드 처리를 한다.
        /// 문제가 발생 시 exception 이 발생되면 처리 도중 message box를 띄우며
        /// 강제로 끊어버린다.
	    /// </summary>
		private void prvShowTotalProgress() 
		{
            DateTime oDt = System.DateTime.Now;

			try 
			{
                // Exceptions from either job end in the catch blocks below, which report them. In
                // every case the finally block then closes the form.
                switch (m_nProcessType)
                {
                    // The upgrade list is filled before prvGetData because both of prvGetData's
                    // passes iterate UPGRADE_SERVER_URL_LIST.
                    case 0:
                        //Upgrade 파일 목록 가져오면서 업그레이드 파일 받기
                        prvCheckUpgradeServer();
                        prvGetData();
                        // Shown only when prvGetData returns without throwing. Invoke makes the
                        // worker wait until OK is pressed, so the form closes only after the user
                        // dismisses the box.
                        prvOnFormThread(delegate
                        {
                            System.Windows.Forms.MessageBox.Show(
                                this,
                                "Backup completed successfully!!!",
                                "Message",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Asterisk);
                        });
                        break;
                    case 1:
                        prvUpload();
                        break;
                }
			}
			catch(System.Threading.ThreadAbortException e) 
			{
				// An abort from Cancel or startProgress lands here. The runtime raises the abort
				// again at the end of this block, but the finally block still runs and closes the
				// form.
				weltedex.debug.DebugView.Debug.println(e.ToString());
				return;
			}
			catch(System.Net.Sockets.SocketException sEx) 
			{
                // A socket failure from any step gets a connection message naming the server
                // address; other exceptions show their own message.
                weltedex.debug.DebugView.Debug.println("Code: " + sEx.ErrorCode.ToString() + " " + sEx.StackTrace.ToString());
                prvOnFormThread(delegate
                {
                    System.Windows.Forms.MessageBox.Show(
                        this, 
                        "Can't connect to call manager on '" + m_sServerIp + ":80'" + "\r\n" + sEx.Message,
                        "Error", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                });
			}
			catch(Exception ex) 
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());                
                prvOnFormThread(delegate
                {
                    System.Windows.Forms.MessageBox.Show(
                        this,
                        ex.Message,
                        "Error",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                });
			}
			finally 
			{
                // The form is closed on its own thread before the thread reference is cleared. When
                // this runs on the worker itself, IsAlive is true, so Abort stops the current thread
                // at this point.
                prvOnFormThread(this.Close);
                if (m_oThread != null && m_oThread.IsAlive)
                {
                    m_oThread.Abort();
                    m_oThread = null;
                }
			}

            
		}

        // The worker's message boxes and its closing of the form run on the form's thread while
        // the form has a handle; a form closed by the user has none.
        private void prvOnFormThread(MethodInvoker oMethod)
        {
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                // Invoke is synchronous, so the worker blocks until the delegate returns; for a
                // message box, that means until the box is dismissed.
                this.Invoke(oMethod);
            }
            else
            {
                // Without a handle, or when the caller is already on the form's thread, the
                // delegate runs directly on the calling thread.
                oMethod();
            }
        }

        /// <summary>
        /// Runs the backup in two passes over the same folder selection. First
        /// prvRemoteGetFileCount adds each remote file to m_nTotalCount; then prvGetLdapData
        /// downloads the same folders into m_sInitDir; last, backup.ini is updated. The finally
        /// block disconnects the FTP session whether or not a step failed.
        /// </summary>
        private bool prvGetData()
        {
            weltedex.share.FtpClient oFtp = null;
            try
            {
	
			    lblCurStatus.Text = "Starting ...";
			    oFtp = new weltedex.share.FtpClient();
			    oFtp.Host = m_sServerIp;
			    oFtp.Username = m_sUserId;
			    oFtp.Password = m_sPasswd;
				oFtp.Passive = m_bPassive;
			    oFtp.Port = m_nServerPort;
			    oFtp.Connect();
                // The handler is attached after Connect, so only the transfers report file
                // progress.
                oFtp.OnProgressEvent += new weltedex.share.FtpProgressHandler(oFtp_OnProgressEvent);

			    lblCurStatus.Text = "login successful ... ";
			    string sCurrentDirectory = Directory.GetCurrentDirectory();

			    lblCurStatus.Text = "starting ... ";

                #region 서버 Directory(백업 대상) 파일 갯수 추출 
			    if (m_bBackup_CallManagerResource)    //Call Managaer Resource
			    {
				    // DIR_FLASH is set only for the IPNEXT family; the other roots come from
				    // prvInitModelData at construction.
				    prvRemoteGetFileCount (oFtp,DIR_FLASH);
			    }
			    if (m_bBackup_SmartDirectory)    // SmartDirectory data
			    {
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/ldap");
			    }
                if (m_bBackup_SMM)    // SMM
                {
                    prvRemoteGetFileCount(oFtp, DIR_ROOT + "/smartclient");
                }
                if (m_bBackup_Ment)    // Ment
                {
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/en");
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/ko");
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/music");
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/tone");
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/voice");
                }
                if (m_bBackup_RBT)    // RBT
                {
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/minetor");
				}
				if (m_bBackup_UMS)    // UMS
				{
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/storage");
                }
				if (m_bBackup_IVR)    // IVR
				{
				    prvRemoteGetFileCount (oFtp,DIR_ROOT+"/scenario");
                }
                if (m_bBackup_CDR)    // CDR
                {
                    prvRemoteGetFileCount(oFtp, DIR_ROOT + "/cdr");
                }
                if (m_bBackup_Upgrade)    // UPGRADE
                {
                    // Each key is a folder path relative to DIR_ROOT; in the download pass it
                    // lands locally under an 'upgrade' subfolder.
                    foreach (DictionaryEntry o in UPGRADE_SERVER_URL_LIST)
                    {
                        string sKey = o.Key.ToString();
                        prvRemoteGetFileCount(oFtp, DIR_ROOT + "/" + sKey);
                    }
                }

                #endregion 서버 Directory(백업 대상) 파일 갯수 추출 

                #region LDAP data download
                // The folder order matches the counting pass, so m_nCurrentCount climbs toward the
                // total counted above.
                if (m_bBackup_CallManagerResource)    //Call Managaer Resource
			    {
				    prvGetLdapData (oFtp, DIR_FLASH, m_sInitDir+"\\flash");
                }
			    if (m_bBackup_SmartDirectory)    // SmartDirectory data
			    {
                    prvGetLdapData (oFtp, DIR_ROOT+"/ldap", m_sInitDir+"\\ldap");
                }

                if (m_bBackup_SMM)    // SMM
                {
                    // SMM also brings DIR_ROOT itself into m_sInitDir. prvGetLdapData does not
                    // recurse when the local path equals m_sInitDir, so only the root's own files
                    // come down. Those files were not counted above, so the upper bar can reach
                    // the total early and then stop moving.
                    prvGetLdapData(oFtp, DIR_ROOT + "/smartclient", m_sInitDir + "\\smartclient");
                    prvGetLdapData(oFtp, DIR_ROOT, m_sInitDir);
                }
                
                if (m_bBackup_Ment)    // Ment
                {
				    prvGetLdapData (oFtp, DIR_ROOT+"/en", m_sInitDir+"\\en");
				    prvGetLdapData (oFtp, DIR_ROOT+"/ko", m_sInitDir+"\\ko");
				    prvGetLdapData (oFtp, DIR_ROOT+"/music", m_sInitDir+"\\music");
				    prvGetLdapData (oFtp, DIR_ROOT+"/tone", m_sInitDir+"\\tone");
				    prvGetLdapData (oFtp, DIR_ROOT+"/voice", m_sInitDir+"\\voice");
                }

                if (m_bBackup_RBT)    // RBT
                {
				    prvGetLdapData (oFtp, DIR_ROOT+"/minetor", m_sInitDir+"\\minetor");
				}
				if (m_bBackup_UMS)    // UMS
				{
				    prvGetLdapData (oFtp, DIR_ROOT+"/storage", m_sInitDir+"\\storage");
                }
				if (m_bBackup_IVR)    // IVR
				{
				    prvGetLdapData (oFtp, DIR_ROOT+"/scenario", m_sInitDir+"\\scenario");
                }
                if (m_bBackup_CDR)    // CDR
                {
                    prvGetLdapData(oFtp, DIR_ROOT + "/cdr", m_sInitDir + "\\cdr");
                }
                if (m_bBackup_Upgrade)    // UPGRADE
                {
                    foreach (DictionaryEntry o in UPGRADE_SERVER_URL_LIST)
                    {
                        string sKey = o.Key.ToString();
                        prvGetLdapData(oFtp, DIR_ROOT + "/" + sKey, m_sInitDir + "\\upgrade\\" + sKey);
                    }
                }
                #endregion LDAP data download

                // Written after all downloads, so its timestamps follow a finished transfer.
                MakeBackupInfoFile();

			    // Set directly, so the label reads 100% even when skipped or uncounted files left
			    // the count below or above the total.
			    lbTotalPercent.Text = "100%";
			    lblCurStatus.Text = "completed ...";
			    return (true);
            }
            catch(Exception ex) 
            {
                throw ex;
            }
            finally 
            {
                if (oFtp != null) 
                {
					oFtp.Disconnect(true);                	
                }
            }
        }
        
        /// <summary>
        /// Asks the directory of the server selected in the main window for its device entries, and
        /// turns each entry's server URL into a folder path for UPGRADE_SERVER_URL_LIST. Any
        /// failure is only traced, so a backup goes on with whatever the list already holds.
        /// </summary>
        public static void prvCheckUpgradeServer()
        {
            try
            {
                weltedex.ldap.CManager oLdap = null;

                weltedex.share.MenuNode oNode = weltedex.comm.Common.Main.getSelectedServerNode();
                //LDAP CManager를 ap.comm.DServer 객체와 연동하여 객체를 생성한다.
                oLdap = new weltedex.ldap.CManager(((weltedex.comm.DServer)oNode.DS).Host, ((weltedex.comm.DServer)oNode.DS).Port.ToString(),
                    weltedex.comm.Common.DN_BASE, "cn=" + ((weltedex.comm.DServer)oNode.DS).UserId + "," + weltedex.comm.Common.DN_BUILT_IN_USER, ((weltedex.comm.DServer)oNode.DS).Password, ((weltedex.comm.DServer)oNode.DS).Timeout * 500);
                ((weltedex.comm.DServer)oNode.DS).Ldap = oLdap;

                // The filter matches entries whose apatProps contains the selected host; the rest
                // of the filter is matched as written.
                string sSearchFilter = "(&(apatModelT=9)(apatProps=*" + ((weltedex.comm.DServer)oNode.DS).Host + "*))";

                //서버목록을 가져오는 searchlist
                ArrayList alSearchList = oLdap.searchDirectory(sSearchFilter, weltedex.comm.Common.PATH_DEVICES);

                for (int i = 0; i < alSearchList.Count; i++)
                {
                    weltedex.ldap.CLdapEntry o = (weltedex.ldap.CLdapEntry)alSearchList[i];

                    // Entries without apatProps add nothing to the list.
                    if (o.Attributes.ContainsKey("apatProps"))
                    {
                        string sServerVal = ((weltedex.ldap.CAttribute)o.Attributes["apatProps"]).Value;
                        weltedex.comm.CAttributeToken token = new weltedex.comm.CAttributeToken(sServerVal);
                        string sTmpUrl = "";
                        string sTmpUrl6 = "";

                        if (token.Name.ContainsKey("server.url"))
                        {
                            sTmpUrl = token.Name["server.url"].ToString();
                        }
                        if (token.Name.ContainsKey("server.url6"))
                        {
                            sTmpUrl6 = token.Name["server.url6"].ToString();
                        }

                        if (sTmpUrl.CompareTo("") == 0 || sTmpUrl.CompareTo("http://") == 0)
                        {
                            sTmpUrl6 = sTmpUrl6.Replace("http://", "");
                            sTmpUrl6 = sTmpUrl6.Substring(sTmpUrl6.IndexOf("/") + 1);
                            sTmpUrl6 = sTmpUrl6.TrimEnd('/');
                            // The duplicate check keeps Hashtable.Add from throwing when several
                            // devices point at the same folder, or when a folder is already in the
                            // list from an earlier backup.
                            if (!UPGRADE_SERVER_URL_LIST.ContainsKey(sTmpUrl6))
                            {
                                UPGRADE_SERVER_URL_LIST.Add(sTmpUrl6, sTmpUrl6);
                            }
                        }
                        else
                        {
                            sTmpUrl = sTmpUrl.Replace("http://", "");
                            sTmpUrl = sTmpUrl.Substring(sTmpUrl.IndexOf("/") + 1);
                            sTmpUrl = sTmpUrl.TrimEnd('/');
                            if (!UPGRADE_SERVER_URL_LIST.ContainsKey(sTmpUrl))
                            {
                                UPGRADE_SERVER_URL_LIST.Add(sTmpUrl, sTmpUrl);
                            }
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Records in backup.ini in m_sInitDir what was backed up and when. On first creation it
        /// writes a Backup section with the device and address. For each selected part it keeps a
        /// CreateTime from the first backup into this folder and refreshes UpdateTime every time.
        /// </summary>
        private void MakeBackupInfoFile()
        {
            string sFileName = Path.Combine(m_sInitDir, "backup.ini");
            weltedex.io.IniReader oReadIni = new weltedex.io.IniReader(sFileName);

            // Checked before the first Write, so it shows whether an earlier backup left the file.
            if (!File.Exists(sFileName))
            {
                oReadIni.Write("Backup", "TargetDevice", weltedex.comm.Common.SYSTEM_MODEL);
                oReadIni.Write("Backup", "TargetIP", m_sServerIp);
                oReadIni.Write("Backup", "CreateTime", DateTime.Now.ToString());
            }
            
            oReadIni.Write("Backup", "UpdateTime", DateTime.Now.ToString());
            // Type is written as Custom on every run.
            oReadIni.Write("Backup", "Type", "Custom");

            if (m_bBackup_CallManagerResource == true)
            {
                // CreateTime is written only when reading it gives an empty string, so repeating a
                // backup into the same folder keeps the first time. Sections of unselected parts
                // are left untouched.
                if (oReadIni.ReadString("CallManager", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("CallManager", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("CallManager", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_SmartDirectory == true)
            {
                if (oReadIni.ReadString("SmartDirectory", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("SmartDirectory", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("SmartDirectory", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_SMM == true)
            {
                if (oReadIni.ReadString("SMM", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("SMM", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("SMM", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_Ment == true)
            {
                if (oReadIni.ReadString("Ment", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("Ment", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("Ment", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_RBT == true)
            {
                if (oReadIni.ReadString("RBT", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("RBT", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("RBT", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_UMS == true)
            {
                if (oReadIni.ReadString("UMS", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("UMS", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("UMS", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_IVR == true)
            {
                if (oReadIni.ReadString("IVR", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("IVR", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("IVR", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_CDR == true)
            {
                if (oReadIni.ReadString("CDR", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("CDR", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("CDR", "UpdateTime", DateTime.Now.ToString());
            }
            if (m_bBackup_Upgrade == true)
            {
                if (oReadIni.ReadString("UPGRADE", "CreateTime").CompareTo("") == 0)
                {
                    oReadIni.Write("UPGRADE", "CreateTime", DateTime.Now.ToString());
                }
                oReadIni.Write("UPGRADE", "UpdateTime", DateTime.Now.ToString());
            }
        }

        /// <summary>
        /// Only events after the 100th, plus each file's last event, redraw the bar. Example: 512
        /// of 2048 bytes received gives 25. Any exception from the division or the bar setter is
        /// traced, and the event is ignored.
        /// </summary>
        void oFtp_OnProgressEvent(weltedex.share.FtpProgressEvent e)
        {
            m_nProgressCount++;
            if (m_nProgressCount > 100 || e.IsLastEvent())
            {
                try
                {
                    float fPercenet = e.RecvTotalByte * 100 / m_lCurrentFileSize;
                    prgProgressBar.Value = (int)fPercenet;
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Counts the files under sRemoteDir recursively, adding each one to m_nTotalCount. The
        /// returned count covers only this directory's own files. A directory that cannot be
        /// entered or listed is logged and adds nothing.
        /// </summary>
        private int prvRemoteGetFileCount (weltedex.share.FtpClient oFtp, string sRemoteDir)
        {
            string sName = "";
            ArrayList alList = null;

            int nCount = 0;

            try 
            {
                try
                {
                    oFtp.ChangeDir (sRemoteDir);
                    alList = oFtp.GetDirInfoList();
                }
                catch (Exception ee)
                {
                    weltedex.debug.DebugView.Debug.println(ee.ToString());
                }

                if (alList != null && alList.Count > 0)
                {
                    foreach (object o in alList)
                    {
                        weltedex.share.FTPListItem item = (weltedex.share.FTPListItem) o;

                        if (item.DirType  == weltedex.share.FTPListItemTypes.File) 
                        {
                            m_nTotalCount ++;
                            nCount ++;
                        }
                    }

                    // Subdirectories are walked after the file count; each recursive call changes
                    // the FTP current directory, but the listing here is already in memory.
                    foreach (object o in alList)
                    {
                        weltedex.share.FTPListItem item = (weltedex.share.FTPListItem) o;

                        if (item.DirType  == weltedex.share.FTPListItemTypes.Directory)
                        {
                            sName = item.Name;                        

                            // The child path built here always starts with sRemoteDir, so
                            // prvCheckRemoteDirectory passes, and only the name filter excludes
                            // entries such as '.' and '..'.
                            if (prvIsLocalEntryName(sName) && prvCheckRemoteDirectory (sRemoteDir+"/"+sName, sRemoteDir))
                            {
                                prvRemoteGetFileCount (oFtp, sRemoteDir+"/"+sName);
                            }
                        }
                    }
                }

                return (nCount);
            } 
            catch(Exception ex) 
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds the files of sLocalDir and all its subfolders to nCount; a missing folder adds
        /// nothing. Example: 3 files at the top and 2 in one subfolder add 5.
        /// </summary>
        private void prvLocalGetFileCount (string sLocalDir, ref int nCount)
        {
            string sName = "";

            if (!Directory.Exists(sLocalDir)) return;

            string[] sFiles = Directory.GetFiles(sLocalDir);

            if (sFiles.Length > 0)
                nCount = nCount + sFiles.Length;

            string[] sDirs = Directory.GetDirectories(sLocalDir);

            if (sDirs.Length > 0)
            {
                for (int i = 0; i < sDirs.Length; i++)
                {
                    string sPath = sDirs[i].ToString();

                    prvLocalGetFileCount(sPath, ref nCount);
                }
            }
        }

        /// <summary>
        /// Mirrors one remote folder into sLocalPath. It creates the local folder and makes it the
        /// process current directory, so each download lands there under its remote name. It then
        /// fetches the files that pass the filters and recurses into subfolders unless sLocalPath
        /// is m_sInitDir. A remote folder that cannot be entered is skipped without a message.
        /// </summary>
        private void prvGetLdapData(weltedex.share.FtpClient oFtp, string sRemoteDir, string sLocalPath)
        {
            float fTotalPercent = 0;
            string sName = "";
            bool bNewDir = false;

            // the callers join the local folders with '\'
            sLocalPath = sLocalPath.Replace('\\', Path.DirectorySeparatorChar);
            try
            {
                try
                {
                    oFtp.ChangeDir(sRemoteDir);
                }
                catch (Exception ee)
                {
                    return;
                }
                ArrayList itemList = oFtp.GetDirInfoList();
                // An empty local path keeps the current directory left by the previous call.
                if (sLocalPath.Length > 0)
                {
                    if (!Directory.Exists(sLocalPath))
                    {
                        DirectoryInfo oDir = System.IO.Directory.CreateDirectory(sLocalPath);
                        bNewDir = true;
                    }

                    // 지정 dir로 이동
                    Directory.SetCurrentDirectory(sLocalPath);
                }

                // Files come before any recursion, because recursive calls change both the FTP
                // current directory and the process current directory, and Get here relies on
                // both.
                for (int i = 0; i < itemList.Count; i++)
                {
                    weltedex.share.FTPListItem item = (weltedex.share.FTPListItem)itemList[i];
                    sName = item.Name;

                    if (item.DirType == weltedex.share.FTPListItemTypes.File)
                    {
                            // Skipped: names that fail prvIsLocalEntryName, names starting
                            // 'A1.log' or 'app.log', and names starting 'core.' other than exactly
                            // 'core.schema'. Example: 'core.1234' and 'core.schema.bak' are
                            // skipped, while 'core.schema' is kept.
                            if (prvIsLocalEntryName(sName) && !sName.StartsWith("A1.log")
                                && !(sName.StartsWith("core.") && sName.CompareTo("core.schema") != 0)
                                && !sName.StartsWith("app.log"))
                            {
                                m_lCurrentFileSize = oFtp.GetFileSize(sName);
                                try
                                {
                                    // A failed download is logged and the loop goes on. The file
                                    // still counts as done below, so the upper bar keeps moving.
                                    oFtp.Get(sName, sName, true, false);
                                }
                                catch (weltedex.share.FtpException fex)
                                {
                                    weltedex.debug.DebugView.Debug.println(sName + ": " + fex.Message);
                                }
                                catch (NotSupportedException nex)
                                {
                                    weltedex.debug.DebugView.Debug.println(sName + ": " + nex.Message);
                                }
                                catch (System.Exception ex)
                                {
                                    weltedex.debug.DebugView.Debug.println(ex.ToString());
                                }
                                ShowTotalProgress(sName);
                                m_nCurrentCount++;
                            }
                    }
                }

                // Recursion happens only below m_sInitDir, so calls aimed at the backup root (the
                // SMM case) take only that folder's own files.
                if (sLocalPath.CompareTo(m_sInitDir) != 0)
                {
                    foreach (object o in itemList)
                    {
                        weltedex.share.FTPListItem item = (weltedex.share.FTPListItem)o;

                        if (item.DirType == weltedex.share.FTPListItemTypes.Directory)
                        {
                            sName = item.Name;

                            if (prvIsLocalEntryName(sName))
                            {
                                if (prvCheckRemoteDirectory(sRemoteDir + "/" + sName, sRemoteDir))
                                {
                                    // The child local path is joined with '\', which the start of
                                    // the next call converts to the platform separator.
                                    prvGetLdapData(oFtp, sRemoteDir + "/" + sName, sLocalPath + "\\" + sName);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Accepts a name only when it is non-empty, is not '.' or '..', and contains none of the
        /// characters Path.GetInvalidFileNameChars lists, so the name works as a single local file
        /// or folder name.
        /// </summary>
        private static bool prvIsLocalEntryName(string sName)
        {
            return sName.Length > 0
                && sName.CompareTo(".") != 0
                && sName.CompareTo("..") != 0
                && sName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Uses integer division: 7 of 30 done gives 700 / 30 = 23, so Ceiling never rounds up
        /// here. Once the current count passes the total, the bar and label stay where they are,
        /// but a non-empty sStatus is still shown.
        /// </summary>
        private void ShowTotalProgress(string sStatus)
        {
            if (m_nTotalCount > 0 && m_nCurrentCount <= m_nTotalCount)
            {
                float fPercent = m_nCurrentCount * 100 / m_nTotalCount;
                lbTotalPercent.Text = Math.Ceiling(fPercent).ToString() + " %";
                prgTotalProgressBar.Value = (int)fPercent;
            }

            if (sStatus.CompareTo("") != 0)
            {       
                lblCurStatus.Text = sStatus;
            }
        }

        /// <summary>
        /// Moves the step bar only for the restore job, so in a backup the per-file bar is left to
        /// the FTP progress events.
        /// </summary>
        private void ShowProgress(int nValue)
        {
            if (m_nProcessType == 1)
            {
                prgProgressBar.Value = nValue;
            }
        }

        /// <summary>
        /// Estimates the number of progress steps for the restore: the local file count of the
        /// folders to be uploaded plus fixed steps. The fixed part is 1 for the m_bIPNext100 model
        /// with restore type 1, where the server is not stopped and restarted, and 8 otherwise.
        /// Each GetLocalPathModelType call can replace m_sInitDir, so the folder counted is the one
        /// the upload will use.
        /// </summary>
        private int getUploadTotalCount()
        {
            int nTotalCount = 0;
            if (m_bIPNext100 && m_nCmRestoreType == 1)
            {
                nTotalCount++;
                GetLocalPathModelType(m_nRecoveryType, m_nDBRecoveryType, 1);
                prvLocalGetFileCount(m_sInitDir, ref nTotalCount);
            }
            else if (m_bIPNext100 && m_nCmRestoreType != 1)
            {
                nTotalCount = nTotalCount + 8;
                if (m_nCmRestoreType == 2)
                {
                    GetLocalPathModelType(m_nRecoveryType, m_nDBRecoveryType, 1);
                    prvLocalGetFileCount(m_sInitDir, ref nTotalCount);
                    // The MC-family call comes last, so when a defaults folder applies, m_sInitDir
                    // ends on the MC one; putFtpDefault recomputes it for each model anyway.
                    GetLocalPathModelType(m_nRecoveryType, m_nDBRecoveryType, 0);
                    prvLocalGetFileCount(m_sInitDir, ref nTotalCount);
                }
            }
            else
            {
                nTotalCount = nTotalCount + 8;
                GetLocalPathModelType(m_nRecoveryType, m_nDBRecoveryType, m_nModelType);
                prvLocalGetFileCount(m_sInitDir, ref nTotalCount);
            }

            return nTotalCount;
        }
        #endregion // Main method (private) - 처리

        #region Main method (private)
        /// <summary>
        /// Local의 default Directory를 Upload한다.
        /// </summary>
        private bool prvUpload()
        {
            // Restore flow: count the steps, stop the directory server, remove and upload data per
            // model with putFtpDefault, restart the server and wait for its sync, import the
            // default LDIF when defaults were chosen, sync memory to flash, set the clock, write
            // the configuration and reboot. Any exception is logged and passed up to
            // prvShowTotalProgress, which reports it; the reboot runs only after every earlier
            // step has succeeded.
            http.CSocketMgr oCM = null;
            try
            {
                lblCurStatus.Text = "Starting ...";
                ArrayList list = null;

                m_nTotalCount = getUploadTotalCount();


                // Skipped only for the m_bIPNext100 model with restore type 1. Every other case
                // stops the server before the upload and restarts it afterwards.
                if (!m_bIPNext100 || (m_bIPNext100 && m_nCmRestoreType != 1))
                {
                    #region stop CM
                    try
                    {
                        oCM = new http.CSocketMgr(m_sServerIp, m_nCtrlPort, 4096, 10000, true, m_sUserId, m_sPasswd);
                        oCM.SendTcpCli("/configure/call-manager/ldap/disable");

                        this.ShowProgress(50);
                        // slapd 끄기에 노티피케이션 기능 추가
                        oCM.SendCli("/configure/ldap//no/notification/", false);

                        // When the stop is refused because the replication daemon has to stop
                        // first (the reply's first line contains 'first stop slurpd'), that daemon
                        // is stopped, its status must reach '0', and the stop is sent again.
                        list = oCM.SendTcpCli("/configure/ldap//no/slapd/");
                        if (list != null && list.Count > 0 && ((string)list[0]).IndexOf("first stop slurpd") != -1)
                        {
                            oCM.SendTcpCli("/configure/ldap//no/slurpd/");
                            if (!oCM.CheckSlurpdStatus("0"))
                            {
                                throw new Exception("Directory replication demon stop failed");
                            }

                            list = oCM.SendTcpCli("/configure/ldap//no/slapd/");
                        }

                        this.ShowProgress(100);
                        this.ShowTotalProgress("Directory server stop in progress...");
                        this.m_nCurrentCount++;

                        this.ShowProgress(50);
                        // Any status other than '0' ends the restore before any data is removed.
                        if (!oCM.CheckSlapdStatus("0"))
                        {
                            throw new Exception("Directory server stop failed");
                        }
                        this.ShowProgress(100);
                        this.ShowTotalProgress("Directory server successfully stopped");
                        this.m_nCurrentCount++;
                    }
                    finally
                    {
                        // The stop connection is closed here; the upload and the restart each open
                        // their own connection.
                        if (oCM != null)
                        {
                            oCM.Dispose();
                            oCM = null;
                        }
                    }
                    #endregion // stop CM
                }

                // True for recovery type 1 with DB recovery type 1, and for recovery type 2. These
                // are the cases where GetLocalPathModelType picks a defaults folder, and in them
                // the default LDIF is imported after the restart.
                bool bUcdataDefaultUpload = false;
                if (m_nRecoveryType == 1)
                {
                    if (m_nDBRecoveryType == 1)
                    {
                        bUcdataDefaultUpload = true;
                    }
                }
                else if (m_nRecoveryType == 2)
                {
                    bUcdataDefaultUpload = true;
                }


                if (m_bIPNext100 && m_nCmRestoreType == 1)
                {
                    // The last two arguments are null. Inside putFtpDefault this means no
                    // percent label or bar of the caller is updated; the upload counts in the
                    // total progress instead.
                    putFtpDefault(m_sServerIp, m_nServerPort, m_nCtrlPort, m_sUserId, m_sPasswd, m_bPassive, m_nRecoveryType, m_nDBRecoveryType, MODEL_IPNEXT_SERIES,
                                                    lblCurStatus, null, null);
                }
                else if (m_bIPNext100 && m_nCmRestoreType == 2)
                {
                    // Runs the removal and upload twice, first for the IPNEXT family and then for
                    // the MC family. InitModelData inside each call leaves the static roots set
                    // for the MC family afterwards.
                    putFtpDefault(m_sServerIp, m_nServerPort, m_nCtrlPort, m_sUserId, m_sPasswd, m_bPassive, m_nRecoveryType, m_nDBRecoveryType, MODEL_IPNEXT_SERIES,
                                                    lblCurStatus, null, null);
                    putFtpDefault(m_sServerIp, m_nServerPort, m_nCtrlPort, m_sUserId, m_sPasswd, m_bPassive, m_nRecoveryType, m_nDBRecoveryType, MODEL_MC_SERIES,
                                                    lblCurStatus, null, null);
                }
                else
                {
                    // All other cases use the family chosen at construction.
                    putFtpDefault(m_sServerIp, m_nServerPort, m_nCtrlPort, m_sUserId, m_sPasswd, m_bPassive, m_nRecoveryType, m_nDBRecoveryType, m_nModelType,
                                                    lblCurStatus, null, null);
                }

                this.ShowProgress(50);
                this.ShowTotalProgress("");
                this.m_nCurrentCount++;
                this.ShowProgress(100);

                if (!m_bIPNext100 || (m_bIPNext100 && m_nCmRestoreType != 1))
                {
                    #region start CM
                    this.ShowProgress(50);
                    oCM = new http.CSocketMgr(m_sServerIp, m_nCtrlPort, 4096, 15000, true, m_sUserId, m_sPasswd);

                    // Replication settings are cleared before the server is started again.
                    oCM.SendTcpCli("/configure/ldap//no/updatedn/");
                    oCM.SendTcpCli("/configure/ldap//no/updateref/");
                    oCM.SendTcpCli("/configure/ldap//no/replogfile/");
                    oCM.SendTcpCli("/configure/ldap//no/replica");

                    list = oCM.SendTcpCli("/configure/ldap//slapd/" + weltedex.comm.Common.LDAP_PORT);

                    // next 100 전에는 정해진 시간 간격으로 head tag를 주기적으로 업데이트 했으나,
                    // 이젠 그렇지 않으므로 SendCli ()의 bleResponse parameter를 false로 해서 응답 대기 안 함
                    oCM.SendCli("/configure/ldap//notification/5389/", false);

                    ShowTotalProgress("Directory server restart in progress...");
                    m_nCurrentCount++;
                    this.ShowProgress(100);
                    // Status '1' is required after the start; otherwise the restore stops before
                    // the sync wait, the clock command and the reboot.
                    if (!oCM.CheckSlapdStatus("1"))
                    {
                        throw new Exception("Directory server restart failed");
                    }

                    this.ShowProgress(50);

                    int i = 20;

                    // Uses the same model test as the first branch of prvInitModelData; the other
                    // families skip the sync wait.
                    if (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1000") != -1 ||
                        weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1500") != -1 ||
                        weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP350") != -1 ||
                        weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP500") != -1 ||
                        weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC2000") != -1 ||
                        weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC5000") != -1 ||
                        (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT1000") == -1 && weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT100") != -1)
                        ||
                        weltedex.comm.Common.SYSTEM_MODEL.IndexOf("AP2120CM") != -1||
                        weltedex.comm.Common.SYSTEM_MODEL.IndexOf("AP2650CM") !=-1)
                    {
                        // IPBX-100 B, C의 WEB 성능이 낮아서 전체적으로 WEB 처리 지연됨..
                        // apfs 처리시 웹 연결하면 twisted 문제 생김ㅜㅜ.;
                        // done 메시지 출력 후 웹 처리하도록 변경함..

                        while (true)
                        {
                            // Polls every 3 s. The loop ends on a reply of exactly 'done' followed
                            // by CR LF, or on any first line other than 'processing' followed by
                            // CR LF; such a line is shown and treated as finished. A failed query
                            // replaces the connection and polls again. Each round adds one step to
                            // the upper bar.
                            System.Threading.Thread.Sleep(3000);
                            
                            try
                            {
                                list = oCM.SendTcpCli("/exec/show/apfs/status/sync");

                                if (list.Count > 0)
                                {
                                    if (((string)list[0]).CompareTo("done\r\n") == 0)
                                    {
                                        break;
                                    }
                                    else if (((string)list[0]).CompareTo("processing\r\n") != 0)
                                    {
                                        this.lblCurStatus.Text = ((string)list[0]).ToString();
                                        break;
                                    }
                                }
                                
                            }
                            catch (Exception ex)
                            {
                                weltedex.debug.DebugView.Debug.println(ex.ToString());
                                if (oCM != null)
                                {
                                    oCM.Dispose();
                                }
                                // The new connection is the one later steps use, including the
                                // clock and configuration-write commands.
                                oCM = new http.CSocketMgr(m_sServerIp, m_nCtrlPort, 4096, 10000, true, m_sUserId, m_sPasswd);
                            }

                            i++;
                            this.ShowTotalProgress("");
                            this.m_nCurrentCount++;
                            this.ShowProgress(100);
                        }

                    }

                    this.lblCurStatus.Text = "Directory server successfully restarted";

                    // slapd가 inited 상태이면 ldif-data를 넣기 위해 로그인을 한다.
                    this.ShowProgress(50);
                    if (bUcdataDefaultUpload == true)
                    {
                        this.lblCurStatus.Text = "Directory server connecting..";
                        weltedex.ldap.CLDIF oLdif = null;
                        try
                        {
                            // int.Parse throws when LDAP_PORT is not numeric, and that ends the
                            // restore like any other failure here.
                            oLdif = new weltedex.ldap.CLDIF(m_sServerIp, int.Parse(weltedex.comm.Common.LDAP_PORT),
                                "cn=" + m_sDirId + "," + weltedex.comm.Common.DN_BASE,
                                m_sDirPasswd);

                            this.lblCurStatus.Text = "cm_default data importing..";

                            m_oLdifEvent = new weltedex.ldap.DefeatLdifEvent(OnLdifEvent);
                            oLdif.AddLdifReceiver(m_oLdifEvent);

                            // The file always comes from the IPNEXT defaults under SMM_FOLDER,
                            // whatever the model family.
                            oLdif.importLDIF(weltedex.comm.Common.SMM_FOLDER + "\\" + DEFAULT_DATA_DIR + "\\IPNEXT" + "\\" + DIR_LOCAL_LDAP_ROOT + "\\build_in.ldif",
                                weltedex.comm.Common.DN_BASE, weltedex.comm.Common.GetDomainName(weltedex.comm.Common.DN_BASE));

                            this.ShowTotalProgress("");
                            this.m_nCurrentCount++;
                            this.ShowProgress(100);
                            i = 60;
                        }
                        catch (Exception ex)
                        {
                            weltedex.debug.DebugView.Debug.println(ex.ToString());
                            // Import failures are passed up, so neither the flash sync, the clock,
                            // the configuration write nor the reboot runs; the finally block
                            // disconnects first.
                            throw ex;
                        }
                        finally
                        {
                            if (oLdif != null)
                            {
                                oLdif.Disconnect();
                            }
                        }

						this.ShowProgress(50);
						if (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1000") != -1 ||
							weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1500") != -1 ||
							weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP350") != -1 ||
							weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP500") != -1 ||
							weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC2000") != -1 ||
							weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC5000") != -1 ||
							(weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT1000") == -1 && weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT100") != -1)
							||
							weltedex.comm.Common.SYSTEM_MODEL.IndexOf("AP2120CM") != -1 ||
							weltedex.comm.Common.SYSTEM_MODEL.IndexOf("AP2650CM") != -1)
						{
							this.lblCurStatus.Text = "Is processing synchronization of flash data..";

							try
							{
								// Retries once with a fresh connection; a second failure leaves
								// this block and ends the restore.
								oCM = new http.CSocketMgr(m_sServerIp, m_nCtrlPort, 4096, 10000, true, m_sUserId, m_sPasswd);
								oCM.memoryToFlashSync();
							}
							catch (Exception ex)
							{
								if (oCM != null)
								{
									oCM.Dispose();
								}

								oCM = new http.CSocketMgr(m_sServerIp, m_nCtrlPort, 4096, 10000, true, m_sUserId, m_sPasswd);
								oCM.memoryToFlashSync();
							}

							// Follows the same polling rules as the wait after the restart.
							while (true)
							{
								System.Threading.Thread.Sleep(3000);

								try
								{
									list = oCM.SendTcpCli("/exec/show/apfs/status/sync");

									if (list.Count > 0)
									{
										if (((string)list[0]).CompareTo("done\r\n") == 0)
										{
											this.lblCurStatus.Text = "Successfully processed ... !";
											break;
										}
										else if (((string)list[0]).CompareTo("processing\r\n") != 0)
										{
											this.lblCurStatus.Text = ((string)list[0]).ToString();
											break;
										}
									}
								}
								catch (Exception ex)
								{
									weltedex.debug.DebugView.Debug.println(ex.ToString());
									if (oCM != null)
									{
										oCM.Dispose();
									}
									oCM = new http.CSocketMgr(m_sServerIp, m_nCtrlPort, 4096, 10000, true, m_sUserId, m_sPasswd);
								}

								i++;
								this.ShowTotalProgress("");
								this.m_nCurrentCount++;
								this.ShowProgress(100);
							}

							this.ShowProgress(50);
							this.ShowTotalProgress("");
							this.m_nCurrentCount++;
							this.ShowProgress(100);
						}
					}

                    // 시스템 시간 복원
                    oCM.SendHttpCli("/configure/clock/time/" + weltedex.comm.Common.GetCurrentTimeToCli());

#region 환경 설정 저장
                    // The configuration write follows the clock command on the same connection.
                    lblCurStatus.Text = "Writing Configuration...";
                    oCM.SendHttpCli("/configure/write/");
#endregion // 환경 설정 저장
                    #endregion // start CM
                }

                // For the m_bIPNext100 model with restore type 1, no control connection was
                // opened, so oCM is still null here.
                if (oCM != null)
                {
                    oCM.Dispose();
                }

#region reboot
                this.ShowProgress(50);
                // The reboot uses a fresh connection. Afterwards the bars are set to 100 whatever
                // the step count reached.
                oCM = new http.CSocketMgr(m_sServerIp, m_nCtrlPort, 4096, 10000, true, m_sUserId, m_sPasswd);
                oCM.SendHttpCli("/configure/reboot");

                ShowTotalProgress("System rebooting...");
                this.m_nCurrentCount++;
                this.ShowProgress(100);

                this.lbTotalPercent.Text = "100%";
                this.prgTotalProgressBar.Value = 100;
#endregion // reboot
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                throw ex;
            }
            finally
            {
                if (oCM != null)
                {
                    oCM.Dispose();
                }
            }

            // Reached only when every step succeeded, because all failures are passed up above;
            // the form closes after the user dismisses this box.
            prvOnFormThread(delegate
            {
                System.Windows.Forms.MessageBox.Show(
                    this,
                    "Call manager is now rebooting...",
                    "Rebooting..",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
            });
            return true;
        }


        /// <summary>
        /// Removes the directory database on the server for the given model and recovery type, then
        /// uploads the local data. Any exception is logged and rethrown, so a failed remove or
        /// upload stops prvUpload before it restarts the server.
        /// </summary>
        public void putFtpDefault(string sHost, int nFtpCtrlPort, int nHttpCtrlPort, string sUserId, string sPassword, bool isPassive
                                         , int nRecoveryType, int nDBRecoveryType, int nModelType, Label oLabel, TransparentLabel.TransparentLabel oPersentLabel, SmoothProgressBar.SmoothProgressBar oPrgress)
        {
            // Switches the static roots to nModelType before any path is built, so DIR_ROOT and
            // DIR_LDAP_ROOT below belong to that family.
            InitModelData(nModelType);
            http.CSocketMgr oCM = null;
            try
            {
                oCM = new http.CSocketMgr(sHost, nHttpCtrlPort, true, sUserId, sPassword);

                if (nRecoveryType == 1)
                {
                    string sDestRootPath = DIR_LDAP_ROOT + "/" + DIR_LOCAL_LDAP_DATA;

                    // Each '/' in the path gets a '%5c' prefix: '/hd/ldap/ldap-data' is sent as
                    // '%5c/hd%5c/ldap%5c/ldap-data'.
                    oCM.SendHttpCli("/configure/rm-rf/" + sDestRootPath.Replace("/", "%5c/"));
                    weltedex.debug.DebugView.Debug.println(">> /configure/rm-rf/" + sDestRootPath);

                    // The MC and Linux families also lose a second database folder; the IPNEXT
                    // family loses only the one above.
                    if (nModelType == MODEL_MC_SERIES)
                    {
                        sDestRootPath = "/apcm/" + DIR_LOCAL_LDAP_DATA;
                        oCM.SendHttpCli("/configure/rm-rf/" + sDestRootPath.Replace("/", "%5c/"));
                        weltedex.debug.DebugView.Debug.println(">> /configure/rm-rf/" + sDestRootPath);
                    }
                    else if (nModelType == MODEL_LINUX_SERIES)
                    {
                        sDestRootPath = "/home/run/ldap/bdb";
                        oCM.SendHttpCli("/configure/rm-rf/" + sDestRootPath.Replace("/", "%5c/"));
                        weltedex.debug.DebugView.Debug.println(">> /configure/rm-rf/" + sDestRootPath);
                    }
                }
                else if (nRecoveryType == 2)
                {
                    // For recovery type 2 on the IPNEXT series, the per-folder paths are built but
                    // only the ldap-data path is removed. A failure there is logged and rethrown.
                    if (nModelType == MODEL_IPNEXT_SERIES)
                    {
                        string sDestRootPath_en = DIR_ROOT + "/" + DIR_LOCAL_EN;
                        string sDestRootPath_ko = DIR_ROOT + "/" + DIR_LOCAL_KO;
                        string sDestRootPath_ldap = DIR_ROOT + "/" + DIR_LOCAL_LDAP_ROOT;
                        string sDestRootPath_music = DIR_ROOT + "/" + DIR_LOCAL_MUSIC;
                        string sDestRootPath_scenario = DIR_ROOT + "/" + DIR_LOCAL_SCENARIO;
                        string sDestRootPath_tone = DIR_ROOT + "/" + DIR_LOCAL_TONE;
                        string sDestRootPath_voice = DIR_ROOT + "/" + DIR_LOCAL_VOICE;
                        string sDestRootPath = sDestRootPath_ldap + "/" + DIR_LOCAL_LDAP_DATA;

                        try
                        {
                            oCM.SendHttpCli("/configure/rm-rf/" + sDestRootPath.Replace("/", "%5c/"));
                            weltedex.debug.DebugView.Debug.println(">> /configure/rm-rf/" + sDestRootPath);
                        }
                        catch (Exception ex)
                        {
                            weltedex.debug.DebugView.Debug.println(sDestRootPath + ": " + ex.Message);
                            throw ex;
                        }
                    }
                    else if (nModelType == MODEL_MC_SERIES)
                    {
                        string sDestRootPath = "/apcm/" + DIR_LOCAL_LDAP_DATA;
                        oCM.SendHttpCli("/configure/rm-rf/" + sDestRootPath.Replace("/", "%5c/"));
                        weltedex.debug.DebugView.Debug.println(">> /configure/rm-rf/" + sDestRootPath);

                        sDestRootPath = DIR_LDAP_ROOT + "/" + DIR_LOCAL_LDAP_DATA;
                        oCM.SendHttpCli("/configure/rm-rf/" + sDestRootPath.Replace("/", "%5c/"));
                        weltedex.debug.DebugView.Debug.println(">> /configure/rm-rf/" + sDestRootPath);
                    }
                    else if (nModelType == MODEL_LINUX_SERIES)
                    {
                        string sDestRootPath = "/home/run/ldap/bdb";
                        oCM.SendHttpCli("/configure/rm-rf/" + sDestRootPath.Replace("/", "%5c/"));
                        weltedex.debug.DebugView.Debug.println(">> /configure/rm-rf/" + sDestRootPath);
                    }
                }

                // then the local data goes up over FTP: the model's default folder, else the chosen folder
                GetLocalPathModelType(nRecoveryType, nDBRecoveryType, nModelType);
                // Connects with the caller's FTP port and passive setting. UploadData disconnects
                // the client itself when it fails, so only the success path disconnects here.
                weltedex.share.FtpClient oFtp = new weltedex.share.FtpClient(sHost, sUserId, sPassword, 3000, nFtpCtrlPort);
                oFtp.Passive = isPassive;
                oFtp.Connect();
                // Starts at DIR_ROOT with m_sInitDir, which GetLocalPathModelType has just pointed
                // at the defaults folder when the recovery types select one.
                UploadData(ref oFtp, DIR_ROOT, m_sInitDir, nRecoveryType, nModelType, oLabel, oPersentLabel, oPrgress);
                oFtp.Disconnect(true);
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                throw ex;
            }
            finally
            {
                if (oCM != null)
                {
                    oCM.Dispose();
                }
            }
        }

        /// <summary>
        /// cm_default의 정보를 Directory 서버로 이동하기 위해
        /// cm_default의 절대 경로를 구한다.
        /// </summary>
        /// <param name="nRecoveryType"></param>
        /// <param name="nDBRecoveryType"></param>
        /// <param name="nModelType"></param>
        private void GetLocalPathModelType(int nRecoveryType, int nDBRecoveryType, int nModelType)
        {
            // Example with the executable in <dir>: recovery 1 with DB 1 for IPNEXT gives
            // <dir>\cm_defaults\IPNEXT\ldap, and recovery 2 for MC or Linux gives
            // <dir>\cm_defaults\MC. Recovery 1 with another DB type, or any other recovery type,
            // leaves m_sInitDir as the caller chose it.
            string destRootPath;

            if (nRecoveryType == 1)
            {
                if (nDBRecoveryType == 1)
                {
                    destRootPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    if (nModelType == MODEL_IPNEXT_SERIES)
                    {
                        destRootPath += "\\" + DEFAULT_DATA_DIR
                                                        + "\\" + "IPNEXT"
                                                        + "\\" + DIR_LOCAL_LDAP_ROOT;

                    }
                    else if (nModelType == MODEL_MC_SERIES || nModelType == MODEL_LINUX_SERIES)
                    {
                        destRootPath += "\\" + DEFAULT_DATA_DIR
                                                        + "\\" + "MC"
                                                        + "\\" + DIR_LOCAL_LDAP_ROOT;
                    }
                    m_sInitDir = destRootPath;
                }
            }
            else if (nRecoveryType == 2)
            {
                destRootPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                if (nModelType == MODEL_IPNEXT_SERIES)
                {
                    destRootPath += "\\" + DEFAULT_DATA_DIR 
                                                    + "\\" + "IPNEXT";

                }
                else if (nModelType == MODEL_MC_SERIES || nModelType == MODEL_LINUX_SERIES)
                {
                    destRootPath += "\\" + DEFAULT_DATA_DIR 
                                                    + "\\" + "MC";
                }
                m_sInitDir = destRootPath;
            }
        }

        /// <summary>
        /// Uploads the files of sLocalPath into sRemoteDir, creating the remote path when CWD
        /// answers 550, then recurses into each local subfolder; an 'ldap' subfolder goes to
        /// DIR_LDAP_ROOT rather than below sRemoteDir. A missing local folder, a missing file or a
        /// CWD reply other than 250 or 550 throws. On any throw the client is disconnected and the
        /// exception passes up through every level.
        /// </summary>
        private void UploadData(ref weltedex.share.FtpClient oFtp, string sRemoteDir, string sLocalPath, int nRecoveryType, int nModelType, Label oLabel, TransparentLabel.TransparentLabel oPersentLabel, SmoothProgressBar.SmoothProgressBar oPrgress)
        {
            float fTotalPercent = 0;
            float fPercent = 0;
            string sSubDir = "";

            try
            {
                if (oLabel != null)
                {
                    oLabel.Text = "Starting ...";
                }

                // set current local directory
                if (Directory.Exists(sLocalPath) == true)
                {
                    Directory.SetCurrentDirectory(sLocalPath);
                }
                else
                {
                    throw new Exception("Local directory [" + sLocalPath + "] not exists ");
                }

                // get local files
                string[] sLocalFiles = Directory.GetFiles(sLocalPath, "*.*");

                if (sLocalFiles.Length > 0)
                {
                    // Example: 4 files give 25 per file, so after each upload the bar gets 25, 50,
                    // 75 and 100, and the label shows the rounded-up value.
                    fPercent = 100f / sLocalFiles.Length;

                    string cmd = "CWD " + sRemoteDir;
                    string sResult = oFtp.SendCmd(cmd, "");

                    if (sResult.CompareTo(FILE_CD_OK) == 0)
                    {
                        if (oLabel != null)
                        {
                            oLabel.Text = sRemoteDir + " directory exists !!";
                        }

                        oFtp.ChangeDir(sRemoteDir);

                        // 파일 내용을 읽어서 서버로 보냄
                        for (int i = 0; i < sLocalFiles.Length; i++)
                        {
                            string sFileName = sLocalFiles[i];

                            //최상위 디렉토리라면
                            if (sLocalPath.CompareTo(m_sInitDir) == 0)
                            {
                                // In the top folder, only files whose path contains 'index.html'
                                // are uploaded in this branch; the others are skipped without a
                                // progress step. The 550 branch below has no such filter.
                                if (!sFileName.Contains("index.html"))
                                {
                                    continue;
                                }
                            }

                            if (!File.Exists(sFileName))
                            {
                                throw new Exception("File [" + sFileName + "] does not exists !!");
                            }

                            // The file is read whole only to set m_lCurrentFileSize for the
                            // progress handler.
                            byte[] fileContent = File.ReadAllBytes(sFileName);
                            m_lCurrentFileSize = fileContent.Length;
                            try
                            {
                                // The Linux family skips the schema files isCoreSchema matches;
                                // continue also skips this file's progress step.
                                if (nModelType == MODEL_LINUX_SERIES
                                    && isCoreSchema(sFileName))
                                {
                                    continue;
                                }          
                                else
                                {
                                    oFtp.Put(sFileName, "", false);
                                }                     
                                                     

                                if (oLabel != null)
                                {
                                    oLabel.Text = Path.GetFileName(sFileName) + " uploaded ...";
                                }
                            }
                            catch (weltedex.share.FtpException fex)
                            {
                                // An FTP error for one file is shown and the next file follows;
                                // any other error stops the upload.
                                weltedex.debug.DebugView.Debug.println(sFileName + ": " + fex.Message);
                                if (oLabel != null)
                                {
                                    oLabel.Text = Path.GetFileName(sFileName) + " " + fex.Message;
                                }
                            }
                            catch (Exception ex)
                            {
                                weltedex.debug.DebugView.Debug.println("put: " + ex.ToString());
                                throw ex;
                            }

                            fTotalPercent = (i + 1) * fPercent;

                            // With a caller-supplied bar, progress is measured per folder. Without
                            // one, as prvUpload calls it, each file counts as one step on the
                            // upper bar.
                            if (oPrgress != null)
                            {
                                oPrgress.Value = (int)fTotalPercent;
                                if (oPersentLabel != null)
                                {
                                    oPersentLabel.Text = Math.Ceiling(fTotalPercent).ToString() + " %";
                                }
                            }
                            else
                            {
                                ShowTotalProgress(Path.GetFileName(sFileName));
                                this.m_nCurrentCount++;
                            }
                        }
                    }
                    else if (sResult.CompareTo(FILE_CD_NOT_FOUND) == 0)
                    {
                        if (oLabel != null)
                        {
                            oLabel.Text = sRemoteDir + " Not found !! ";
                        }

                        // MakeRecursiveDir creates each missing level from DIR_ROOT down before
                        // the directory is entered.
                        MakeRecursiveDir(oFtp, sRemoteDir, nModelType);
                        if (oLabel != null)
                        {
                            oLabel.Text = sRemoteDir + " directory created !!";
                        }

                        oFtp.ChangeDir(sRemoteDir);

                        // 파일 내용을 읽어서 서버로 보냄
                        for (int i = 0; i < sLocalFiles.Length; i++)
                        {
                            string sFileName = sLocalFiles[i];

                            if (!File.Exists(sFileName))
                            {
                                throw new Exception("File [" + sFileName + "] does not exists !!");
                            }

                            byte[] fileContent = File.ReadAllBytes(sFileName);
                            m_lCurrentFileSize = fileContent.Length;
                            try
                            {   
                                if(nModelType == MODEL_LINUX_SERIES
                                    && isCoreSchema (sFileName)) continue;
                                else
                                {
                                    oFtp.Put(sFileName, "", false);
                                }

                                if(oLabel != null) oLabel.Text = Path.GetFileName(sFileName) +" uploaded ...";
                            }
                            catch (weltedex.share.FtpException fex)
                            {
                                weltedex.debug.DebugView.Debug.println(sFileName + ": " + fex.Message);

                                if(oLabel != null) oLabel.Text = Path.GetFileName(sFileName) +" "+ fex.Message;
                            }
                            catch (Exception ex) 
                            {
                                throw ex;
                            }

                            fTotalPercent = (i + 1) * fPercent;

                            if (oPrgress != null)
                            {
                                oPrgress.Value = (int)fTotalPercent;
                                if(oPersentLabel != null) 
                                {
                                    oPersentLabel.Text = Math.Ceiling(fTotalPercent).ToString() +" %";
                                }
                            }
                            else
                            {
                                ShowTotalProgress(Path.GetFileName(sFileName));
                                this.m_nCurrentCount++;
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(sResult);
                    }
                }
                    // Subfolders are handled whether or not this folder had any files.
                    string[] sLocalDirs = Directory.GetDirectories(sLocalPath, "*.*");
                    sSubDir = "";

                    foreach (string sDir in sLocalDirs)
                    {
                        if (sDir.Length > 0
                            && sDir.CompareTo("..") != 0
                            && sDir.CompareTo(".") != 0)
                        {
                            sSubDir = Path.GetFileName(sDir);

                            if (nModelType == MODEL_LINUX_SERIES)
                            {
                                // For the Linux family, a 'layout' subfolder goes to
                                // /home/run/layout.
                                if (sSubDir.CompareTo("layout") == 0)
                                    sRemoteDir = "/home/run";
                            }

                            if (sSubDir.CompareTo(DIR_LOCAL_LDAP_ROOT) == 0)
                            {
                                UploadData(ref oFtp, DIR_LDAP_ROOT, sDir, nRecoveryType, nModelType, oLabel, oPersentLabel, oPrgress);
                            }
                            else
                            {
                                UploadData(ref oFtp, sRemoteDir + "/" + sSubDir, sDir, nRecoveryType, nModelType,
                                            oLabel, oPersentLabel, oPrgress);
                            }
                        }
                    }
                    // A short pause follows each folder's subtree.
                    System.Threading.Thread.Sleep(100);
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                oFtp.Disconnect(true);
                throw ex;
            }
        }

        /// <summary>
        /// Matches anywhere in the path, so both 'x\core.schema' and 'core.schema.bak' match.
        /// </summary>
        private static bool isCoreSchema(string sFileName)
        {
            if (sFileName.IndexOf("core.schema") != -1
                || sFileName.IndexOf("inetorgperson.schema") != -1
                || sFileName.IndexOf("cosine.schema") != -1)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 디렉토리를 생성한다.
        /// 처음에 /hd/ldap 가 존재하는지 파악하여 존재하지 안으면 디렉토리를 만든다.
        /// ldap가 존재하느냐로 파악하므로 그 아래에 ldap-data 가 존재하지 않더라도 ldap 한단계 만들고
        /// ldap-data 를 다시 루틴을 타서 만들게 된다.
        /// </summary>
        private static void MakeRecursiveDir(weltedex.share.FtpClient oFtp, string sDir, int nModelType)
        {
            int nDirLength = sDir.Length;
            string sBase = DIR_ROOT + "/";
            string result = "";

            // For Linux, the base moves to /home/run/ when sDir is the LDAP root, and to
            // /home/run/ldap/ for paths below it. The path '/home/run/layout' uses /home/run/ for
            // every family.
            if ((nModelType == MODEL_LINUX_SERIES
                    && sDir.CompareTo(DIR_LDAP_ROOT) == 0)
                    || sDir.CompareTo("/home/run/layout") == 0)
            {
                sBase = "/home/run/";
            }
            else if (nModelType == MODEL_LINUX_SERIES
                            && sDir.IndexOf(DIR_LDAP_ROOT) == 0)
            {
                sBase = "/home/run/ldap/";
            }
            
            weltedex.debug.DebugView.Debug.println ("sBase : " + sBase);
            weltedex.debug.DebugView.Debug.println ("sDir : " + sDir);

            try
            {
                //샤프는 디렉토리를 못만든다 (nested directory 를 재귀적으로 만듬)

                int i = sBase.Length;
                System.Text.StringBuilder subDir = new System.Text.StringBuilder();

                // Example for the IPNEXT family, with DIR_ROOT '/hd' and sDir
                // '/hd/ldap/ldap-data': the walk starts after '/hd/' and sends CWD /hd/ldap,
                // creating it on 550, then CWD /hd/ldap/ldap-data, creating that too. sDir is
                // expected to begin with sBase, since its first sBase.Length characters are
                // skipped unread.
                while (i < nDirLength)
                {
                    while (i < nDirLength)
                    {
                        if (sDir[i] == '/')
                        {
                            break;
                        }
                        subDir.Append(sDir[i]);
                        i++;
                    }

                    string DIR;

                    DIR = sBase + subDir.ToString();
                    result = oFtp.SendCmd("CWD " + DIR, "");
                    weltedex.debug.DebugView.Debug.println ("sResult :" + result);

                    if (result.CompareTo(FILE_CD_NOT_FOUND) == 0)
                    {   
                        // The MKD reply is not checked; a creation that did not happen shows up
                        // when the caller's ChangeDir fails.
                        result = oFtp.SendCmd("MKD " + DIR, "");

                        weltedex.debug.DebugView.Debug.println("디렉토리 생성");
                    }
                    subDir.Append ("/");
                    i++;
                }
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.StackTrace.ToString());
                throw e;
            }
        }

        /// <summary>
        /// 로컬 디렉토리 업로드시 
        /// CM 리소스 복원, 맨트 복원, etc. 인지 여부를 파악하기 위해
        /// 존재하는 디렉토리인지 체크하는 절대 경로 루틴
        /// </summary>
        /// <param name="sLocalDirName"></param>
        /// <param name="sDirName"></param>
        /// <returns></returns>
        private static bool CheckLocalDirectory(string sLocalDirName, string sDirName, int nRecoveryType, int nModelType)
        {
            // Example: m_sInitDir 'D:\b' and sDirName 'D:\b\en\x' give 'en\x', which starts with
            // 'en' and passes for recovery 2 on the IPNEXT family. The prefix tests also accept
            // longer names, such as 'ldap-data' for 'ldap'. Recovery type 1 accepts only
            // ldap-data, schema and ucdata.
            string sDirInfo = ExtractDirInfo(m_sInitDir, sDirName);

            if (nRecoveryType == 2)
            {
                if (nModelType == MODEL_IPNEXT_SERIES)
                {
                    if (sDirInfo.StartsWith(DIR_LOCAL_EN)
                        || sDirInfo.StartsWith(DIR_LOCAL_KO)
                        || sDirInfo.StartsWith(DIR_LOCAL_VOICE)
                        || sDirInfo.StartsWith(DIR_LOCAL_LDAP_ROOT)
                        || sDirInfo.StartsWith(DIR_LOCAL_TONE)
                        || sDirInfo.StartsWith(DIR_LOCAL_SCENARIO)
                        || sDirInfo.StartsWith(DIR_LOCAL_MUSIC))
                        return (true);
                    else return (false);
                }
                else if (nModelType == MODEL_MC_SERIES
                        || nModelType == MODEL_LINUX_SERIES)
                {
                    if (sDirInfo.StartsWith(DIR_LOCAL_LDAP_ROOT))
                        return (true);
                    else return (false);
                }
            }
            else if (nRecoveryType == 1)
            {
                if (sDirInfo.StartsWith(DIR_LOCAL_LDAP_DATA)
                    || sDirInfo.StartsWith(DIR_LOCAL_SCHEMA)
                    || sDirInfo.StartsWith(DIR_LOCAL_UCDATA))
                    return (true);
                else return (false);
            }

            return (false);
        }

        /// <summary>
        /// Returns the part after sCurDir and one separator. sFullDirName has to contain sCurDir
        /// and be at least one character longer; otherwise the start index passes the end and
        /// Substring throws.
        /// </summary>
        private static string ExtractDirInfo(string sCurDir, string sFullDirName)
        {
            int i = sCurDir.Length;
            int n = sFullDirName.IndexOf(sCurDir);

            return (sFullDirName.Substring(n + i + 1));
        }
        #endregion // Main method (private)

        /// <summary>
        /// Public and static, so callers outside the form can retarget the shared roots. The MC
        /// family leaves DIR_FLASH as it was, and the Linux family gets a DIR_ROOT different from
        /// the one prvInitModelData sets.
        /// </summary>
        public static void InitModelData(int nModelType)
        {
            if (nModelType == MODEL_MC_SERIES)
            {
                DIR_ROOT = "/flash/secondary";
                DIR_LDAP_ROOT = DIR_ROOT + "/" + DIR_LOCAL_LDAP_ROOT;
            }
            else if (nModelType == MODEL_IPNEXT_SERIES)
            {
                DIR_ROOT = "/hd";
                DIR_LDAP_ROOT = DIR_ROOT + "/" + DIR_LOCAL_LDAP_ROOT;
                DIR_FLASH = "/flash";
            }
            else if (nModelType == MODEL_LINUX_SERIES)
            {
                DIR_ROOT = "/home/run/apos/apcm/";
                DIR_LDAP_ROOT = "/home/run/ldap";            
            }
        }

        private bool prvExistDir(weltedex.share.FtpClient oFtp, string sDir)
        {
            // Returns true only on a 250 reply, so a 550 or any other reply counts as absent. A
            // successful CWD also changes the session's current directory.
            string sResult = oFtp.SendCmd("CWD " + sDir, "");

            if (sResult.CompareTo(FILE_CD_OK) == 0) return (true);
            else return (false);
        }


        private bool prvCheckRemoteDirectory(string sDirName, string sCompareDir)
        {
            // Equality is already covered by StartsWith, so the result is whether sDirName begins
            // with sCompareDir; 'abc' against 'ab' also passes.
            if (sDirName.CompareTo(sCompareDir) == 0 || sDirName.StartsWith(sCompareDir))
                return (true);
            else return (false);
        }
        /// <summary>
        /// Call Manager Model Type을 확인하고 설정해준다.       
        /// </summary>
        private void prvInitModelData()
        {
            // The first model group maps to the MC family, the next pair to Linux, and anything
            // else to IPNEXT. The m_bIPNext100 test excludes the longer model name first, because
            // every string that contains it also contains the shorter one; such a model is in the
            // MC family and has m_bIPNext100 set at the same time.
            if (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1000") != -1 ||
            weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1500") != -1 ||
            weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP350") != -1 ||
            weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP500") != -1 ||
            weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC2000") != -1 ||
            weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC5000") != -1 ||
            (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT1000") == -1 && weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT100") != -1) ||
            weltedex.comm.Common.SYSTEM_MODEL.IndexOf("AP2120CM") != -1 ||
            weltedex.comm.Common.SYSTEM_MODEL.IndexOf("AP2650CM") != -1)
		    {
			    m_nModelType = MODEL_MC_SERIES;
		    }
            else if (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC3000") != -1 || weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC5000") != -1)
            {
                m_nModelType = MODEL_LINUX_SERIES;
            }
		    else
		    {
                m_nModelType = MODEL_IPNEXT_SERIES;
		    }


            if (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT1000") == -1 
                && weltedex.comm.Common.SYSTEM_MODEL.IndexOf("IPNEXT100") != -1)
            {
                m_bIPNext100 = true;
            }

            // Sets the same roots as InitModelData, except for Linux, which gets /home/run and
            // /home/run/ldap here.
            if (m_nModelType == MODEL_MC_SERIES)
            {
                DIR_ROOT = "/flash/secondary";
                DIR_LDAP_ROOT = DIR_ROOT + "/" + DIR_LOCAL_LDAP_ROOT;
            }
            else if (m_nModelType == MODEL_IPNEXT_SERIES)
            {
                DIR_ROOT = "/hd";
                DIR_LDAP_ROOT = DIR_ROOT + "/" + DIR_LOCAL_LDAP_ROOT;
                DIR_FLASH = "/flash";
            }
            else if (m_nModelType == MODEL_LINUX_SERIES)
            {   
                DIR_ROOT = "/home/run";
                DIR_LDAP_ROOT = DIR_ROOT + "/" + DIR_LOCAL_LDAP_ROOT;
            }
        }
        #region pnlCenter_MouseDown
        private void pnlCenter_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {	
            // Pointer offset inside whichever control was pressed; both the panel and the file bar
            // report here.
            ptRect.X = e.X;
            ptRect.Y = e.Y;
        }
        #endregion

        #region pnlCenter_MouseMove
        private void pnlCenter_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {	
            if (e.Button == MouseButtons.Left)
            {
                // Example: pressed at (10,5), pointer now at (30,8) in the control, so the window
                // moves by (20,3). Only the left button drags.
                Point ptNewPanelPoint = new Point(this.Location.X + e.X - ptRect.X,
                                                  this.Location.Y + e.Y - ptRect.Y);
                this.Location = ptNewPanelPoint;
            }
        }
        #endregion


        private void OnLdifEvent(weltedex.ldap.LdifEvent oEvent)
        {
            // Called during the LDIF import. An empty message leaves the status text as it was,
            // and a gauge value of -1 leaves the file bar unchanged.
            if (oEvent.Message.Length > 0)
            {
                lblCurStatus.Text = oEvent.Message;
            }

            if (oEvent.GaugeValue > -1)
            {
                this.prgProgressBar.Value = oEvent.GaugeValue;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Aborts the worker, whose abort handling then closes the form; when no worker is
            // running, the click does nothing.
            if (this.m_oThread != null && this.m_oThread.IsAlive)
            {
                m_oThread.Abort();
                m_oThread = null;
                lblCurStatus.Text = "thread terminating ...";
            }
        }

        private void prgTotalProgressBar_Load(object sender, EventArgs e)
        {

        }
    }// end of class ProgressFrm
}// end of namespace ap.ui.util
