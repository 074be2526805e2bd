/*
 * Exports a directory server's configuration to an .xls workbook, or imports one back into the
 * directory, while this small form and an ExcelProgressFrm show progress. The entry methods
 * ldapExportToExcel and ldapImportFromExcel pick a file and show the progress dialog modally.
 * ExcelRun starts a background thread that runs excelExport or excelImport, chosen by
 * m_nProcessType. Each of those creates one exporter or importer per category and calls them in a
 * fixed order, handing each the shared workbook oWB and this instance, so they can report progress
 * and reach the public lookup tables. Import also moves the directory server to a separate port,
 * locks the call manager, restores the port, resynchronises counters and flash, then unlocks.
 * Excel processes are snapshotted before each run, so cleanup kills only the processes that
 * appeared afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;
using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using weltedex.ui.search;
using weltedex.ui.util.excel.system;
using weltedex.ui.util.excel.call;
using weltedex.ui.util.excel.user;
using weltedex.ui.util.excel.device;
using weltedex.ui.util.excel.eventmonitoring;
using weltedex.ui.util.excel.ums;
using weltedex.ui.util.excel.messenger;
using weltedex.ui.util.excel.mediaserver;
using weltedex.ui.util.excel.conference;

namespace weltedex.ui.util
{
	/// <summary>
	/// Holds all state for one export or import run: the Excel objects, the progress counters, the
	/// directory and FTP connection details, and the tables shared with the category classes; the
	/// form itself is only a caption, a bar and a Cancel button.
	/// </summary>
	public class ExcelExportImport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Process types compared against m_nProcessType; loadProgressFrm and ldapImportFromExcel
		/// assign the literals 4 and 5, which equal PT_EXCEL_EXPORT and PT_EXCEL_IMPORT.
		/// </summary>
		public const int PT_LDIF_EXPORT				= 1;
		public const int PT_LDIF_IMPORT				= 2;
		public const int PT_REMOVE_DIRECTORY		= 3;
		public const int PT_EXCEL_EXPORT			= 4;
		public const int PT_EXCEL_IMPORT			= 5;
		/// <summary>
		/// Divisors for the category bar in showPercent, which computes 100 * nCount / value, so
		/// each value is the number of steps that fills that category; for example the fifth export
		/// Call step gives 100 * 5 / 20 = 25 %.
		/// </summary>
		public const int CATEGORY_IMPORT_SYSTEM			= 11;
		public const int CATEGORY_IMPORT_CALL			= 31;
		public const int CATEGORY_IMPORT_USER				= 7;
		public const int CATEGORY_IMPORT_DEVICE				= 4;
		public const int CATEGORY_IMPORT_EVENT				= 5;
		public const int CATEGORY_IMPORT_MESSENGER			= 15;
		public const int CATEGORY_EXPORT_SYSTEM			= 10;
		public const int CATEGORY_EXPORT_CALL			= 20;
		public const int CATEGORY_EXPORT_USER				= 3;
		public const int CATEGORY_EXPORT_DEVICE			= 3;
		public const int CATEGORY_EXPORT_EVENT				= 13;
		public const int CATEGORY_EXPORT_MESSENGER			= 25;
		/// <summary>
		/// Category keys matched by the switch in updateCategoryProgress; only System, Call, User,
		/// Device, Event and Messenger have a case there, so the other three keys leave the bars
		/// unchanged.
		/// </summary>
		public const string STR_SYSTEM = "System"; 
		public const string STR_CALL = "Call";
		public const string STR_USER = "User";
		public const string STR_DEVICE = "Device";
		public const string STR_EVENT = "Event";
		public const string STR_MESSENGER = "Messenger";
		public const string STR_CONFERENCE = "Conference";
		public const string STR_MEDIASERVER = "MediaServer";
		public const string STR_UMSSERVER = "UMSServer";
		/// <summary>
		/// Divisor for updateThreeSheetProgress: each call adds 100 / 3 to the category bar, so the
		/// third call reaches 100.
		/// </summary>
		public const int THREE_SHEET			= 3;
		/// <summary>
		/// Model codes that prvInitModelData derives from the server's storage type; they decide
		/// which remote directory holds the LDAP schema.
		/// </summary>
		public const int MODEL_MC_SERIES				= 0;
		public const int MODEL_IPNEXT_SERIES			= 1;
		public const int MODEL_LINUX_SERIES			= 2;

		/// <summary>
		/// Excel application and workbook shared with every exporter and importer; export creates
		/// them in initExcel on the worker thread, import creates them in ldapImportFromExcel on
		/// the calling thread, and finishExcel or ExceptionMessageBox closes the workbook without
		/// saving further changes.
		/// </summary>
		public Excel.Application oXL;
		public Excel.Workbook oWB;
		private MainFrm m_oMain ;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Import result window, created once per instance in ldapImportFromExcel and shown after
		/// the progress dialog closes; resultFrmColorListItem sorts and colours its list.
		/// </summary>
		public ExcelImportResultFrm m_oExlRstFrm;
		private System.Windows.Forms.SortOrder m_oImportResultSorting;
		/// <summary>
		/// Process snapshot taken by getExcelId before an Excel instance is created; killExcel
		/// kills every EXCEL process whose id is not in arlProcessID.
		/// </summary>
		public Process[] excelProcess;
		public ArrayList arlProcessID;
		/// <summary>
		/// Filled by GetPhoneNumberList during import: phoneList holds every address entry, and
		/// htPhoneNum maps each address string to the first entry found with that string.
		/// </summary>
		public ArrayList phoneList;
		public Hashtable htPhoneNum;
		/// <summary>
		/// Path chosen in the file dialog; export saves to it in finishExcel, import opens it in
		/// ldapImportFromExcel.
		/// </summary>
		public string sPath = "";
		public excel.ExcelProgressFrm m_oExcelProgressFrm;
		/// <summary>
		/// Chooses which worker method ExcelRun starts and which message finishExcel shows; set by
		/// the constructor and overwritten by loadProgressFrm and ldapImportFromExcel.
		/// </summary>
		private int m_nProcessType;

		/// <summary>
		/// Public lookup tables that every exporter and importer can reach through the this
		/// argument; they are created with the form and nothing in this class clears them, so
		/// entries remain from one run to the next on the same instance.
		/// </summary>
		public Hashtable htPickup = new Hashtable();
		public Hashtable htPark = new Hashtable();
		public Hashtable htCallClass = new Hashtable();
		public Hashtable htPartition = new Hashtable();
		public Hashtable htAARGroup = new Hashtable();
		public Hashtable htTranslationRule = new Hashtable();
		public Hashtable htRoutingList = new Hashtable();
		public Hashtable htRoutingGroup = new Hashtable();
		public Hashtable htSDList = new Hashtable();
		public Hashtable htCMList = new Hashtable();
		public Hashtable htLocationGroup = new Hashtable();
		public Hashtable htPresenceServerPreference = new Hashtable();
		public Hashtable htPresenceServer = new Hashtable();
		public Hashtable htSpeedButton = new Hashtable();
		public Hashtable htBellList = new Hashtable();
		public Hashtable htPort = new Hashtable();
		public Hashtable htDevicePool = new Hashtable();
		public Hashtable htLocation = new Hashtable();
		public Hashtable htDeviceProfile = new Hashtable();
		public Hashtable htConferenceRoom = new Hashtable();
		public Hashtable htMediaClass = new Hashtable();
		public Hashtable htPresGroup = new Hashtable();
		public Hashtable htAddressPool = new Hashtable();
		public Hashtable htHuntGroup = new Hashtable();
		public Hashtable htInboundAccessRule = new Hashtable();

		/// <summary>
		/// Controls of this small form; the detailed bars and category rows live on
		/// m_oExcelProgressFrm.
		/// </summary>
		public TransparentLabel.TransparentLabel lbPrgressCaption;
		public TransparentLabel.TransparentLabel lbPercent;
		private System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.ProgressBar prgProgressBar;
		/// <summary>
		/// oExcelThread runs excelExport or excelImport; btnCancel_Click aborts whichever of the
		/// two threads is alive, and ExceptionMessageBox aborts oExcelThread when the user chooses
		/// to exit.
		/// </summary>
		private System.Threading.Thread oThread = null; 
		public System.Threading.Thread oExcelThread = null; 
		/// <summary>
		/// Delegates that let updateProgress and updateCategoryProgress call themselves again on
		/// the progress form's UI thread when the worker thread calls them.
		/// </summary>
		private delegate void showPercentDelegate(string type, string sCategory, int nCount, int i, string sText);
		private delegate void showPercentCategoryDelegate(string sType, string sCaategory);
		private showPercentDelegate m_oShowDelegate ;
		private showPercentCategoryDelegate m_oShowCategoryDelegate ;
		/// <summary>
		/// m_fProgressCount drives the per-sheet bar and m_fCategoryProgressCount the category bar;
		/// nCount is the step counter showPercent uses and clearPercent resets to 1, and nCatCount
		/// does the same for updateThreeSheetProgress.
		/// </summary>
		public string m_oCaptionText = "";
		public float m_fProgressCount = 0.0f;
		public float m_fCategoryProgressCount = 0.0f;
		public int nCount = 1;
		public int nCatCount = 1;

		/// <summary>
		/// Directory connection details taken from the constructor; the host and port appear in the
		/// window titles that ExcelRun sets.
		/// </summary>
		private string m_sDirHost = "";
		private string m_sDirPort = "389";
		private string m_sDirId = "Manager";
		private string m_sDirPassword = "secret";
		/// <summary>
		/// FTP settings that must be assigned before checkSchemaVersion, which uses them to fetch
		/// the schema files; m_bPassive selects passive mode.
		/// </summary>
		public string m_sFtpIp;
		public int m_nFtpPort;
		public string m_sFtpId;
		public string m_sFtpPwd;
		public bool m_bPassive = false;

		/// <summary>
		/// Local folder named "schema" beside the running assembly; prvGetLdapData downloads into
		/// it and openSchemaFile reads every file in it.
		/// </summary>
		private string m_sSchemaDir;
		private int m_nModelType = -1;
		/// <summary>
		/// DIR_ROOT, DIR_LDAP_ROOT and DIR_LDAP_SCHEMA are assigned by prvInitModelData; because
		/// they are static, the last call sets them for every instance.
		/// </summary>
		private static string DIR_ROOT;
		private static string DIR_COMM;
		private static string DIR_VOICE;
		private static string DIR_LDAP_ROOT;
		private static string DIR_LDAP_DATA;
		private static string DIR_LDAP_SCHEMA;
		private static string DIR_LDAP_UCDATA;
		/// <summary>
		/// Marker searched for in each schema line; the eight characters of "version " are skipped
		/// to reach the number, and the two file names are the only files that are downloaded and
		/// checked.
		/// </summary>
		private static string VERSION_STRING = "version ";
		private static string MINETOR_SCHEMA_FILENAME = "minetor.schema";
		private static string APCM_SCHEMA_FILENAME = "apcm.schema";

		/// <summary>
		/// Read by synchronizeAll to decide which entry counters to resynchronise after an import;
		/// nothing in this class sets them, so they start false.
		/// </summary>
		public bool m_bIsAddressImport = false;
		public bool m_bIsUserImport = false;
		public bool m_bIsDeviceImport = false;
		public bool m_bIsLocationImport = false;
		private bool m_bInvalidIDorPwd = false;

		/// <summary>
		/// Stores the connection details and binds the two progress delegates; no progress form
		/// exists until loadProgressFrm or ldapImportFromExcel creates one, and no work starts
		/// here.
		/// </summary>
		public ExcelExportImport(string sDirHost, string sDirPort, string sDirId, string sDirPassword, MainFrm main, MenuNode oServerNode, int type )
		{
			InitializeComponent();
			this.m_oServerNode = oServerNode;
			this.m_sDirHost = sDirHost;
			this.m_sDirPort = sDirPort;
			this.m_sDirId = sDirId;
			this.m_sDirPassword = sDirPassword;
			this.m_oMain		= main;
			m_nProcessType	= type;
			m_oShowDelegate = new showPercentDelegate(updateProgress);
			m_oShowCategoryDelegate = new showPercentCategoryDelegate(updateCategoryProgress);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbPrgressCaption = new TransparentLabel.TransparentLabel();
			this.lbPercent = new TransparentLabel.TransparentLabel();
			this.prgProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(188, 70);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbPrgressCaption
			// 
			this.lbPrgressCaption.BackColor = System.Drawing.Color.DeepPink;
			this.lbPrgressCaption.Location = new System.Drawing.Point(16, 11);
			this.lbPrgressCaption.Name = "lbPrgressCaption";
			this.lbPrgressCaption.Size = new System.Drawing.Size(53, 14);
			this.lbPrgressCaption.TabIndex = 25;
			this.lbPrgressCaption.Text = "Ready...";
			// 
			// lbPercent
			// 
			this.lbPercent.BackColor = System.Drawing.Color.DeepPink;
			this.lbPercent.Font = new System.Drawing.Font("굴림", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (129)));
			this.lbPercent.ForeColor = System.Drawing.Color.FromArgb(((System.Byte) (255)), ((System.Byte) (128)), ((System.Byte) (0)));
			this.lbPercent.Location = new System.Drawing.Point(212, 49);
			this.lbPercent.Name = "lbPercent";
			this.lbPercent.Size = new System.Drawing.Size(30, 16);
			this.lbPercent.TabIndex = 26;
			this.lbPercent.Text = "0 %";
			// 
			// prgProgressBar
			// 
			this.prgProgressBar.Location = new System.Drawing.Point(16, 31);
			this.prgProgressBar.Name = "prgProgressBar";
			this.prgProgressBar.Size = new System.Drawing.Size(416, 16);
			this.prgProgressBar.Step = 1;
			this.prgProgressBar.TabIndex = 28;
			// 
			// ExcelExportImport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(450, 104);
			this.Controls.Add(this.prgProgressBar);
			this.Controls.Add(this.lbPercent);
			this.Controls.Add(this.lbPrgressCaption);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ExcelExportImport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.Closed += new System.EventHandler(this.ExcelExportImport_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Starts the worker thread for the current process type; m_oExcelProgressFrm must already
		/// exist because its captions are set here, and any exception, including the one raised
		/// when the type is neither export nor import and no thread was created, is logged and
		/// shown.
		/// </summary>
		public void ExcelRun()
		{
			try
			{
				int nType = 0;
				string sThreadName = "";

				if(m_nProcessType == PT_EXCEL_EXPORT)
				{
					nType = 4;
					sThreadName = "Excel Export Process";
					this.Text = "Excel Exporting... (" + m_sDirHost + ":" + m_sDirPort + ")";
					m_oExcelProgressFrm.Text = "Export [" + m_sDirHost + ":" + m_sDirPort + "]";
					m_oExcelProgressFrm.lbText.Text		= "Export Status";
					m_oExcelProgressFrm.gbCategory.Text = "Export Category";
					oExcelThread = new Thread( new ThreadStart( this.excelExport ) );
				}
				else if( m_nProcessType == PT_EXCEL_IMPORT )
				{
					nType = 5;
					sThreadName = "Excel Import Process";
					this.Text = "Excel Importing... (" + m_sDirHost + ":" + m_sDirPort + ")";
					m_oExcelProgressFrm.Text = "Import [" + m_sDirHost + ":" + m_sDirPort + "]";
					m_oExcelProgressFrm.lbText.Text = "Import Status";
					m_oExcelProgressFrm.gbCategory.Text = "Import Category";
					oExcelThread = new Thread( new ThreadStart( this.excelImport ) );
				}
				oExcelThread.Name = sThreadName;
				// A background thread does not keep the application alive if the main window
				// closes during a run.
				oExcelThread.IsBackground = true;
				oExcelThread.Start();

			}
			catch(Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show( this, ex.Message, "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Decides whether a failed run should end. It returns true with no dialog for a
		/// ThreadAbortException, such as one caused by Cancel. It returns true after an OK-only
		/// warning for a directory request timeout. Otherwise it asks Yes or No: Yes aborts the
		/// worker, closes the workbook, kills the new Excel processes, closes the progress form and
		/// returns true, and No returns false.
		/// </summary>
		public bool ExceptionMessageBox( System.Exception ex )
		{
			Trace.WriteLine(ex.ToString());
			if( ex.GetType() == typeof(System.Threading.ThreadAbortException))
				return true;

			DialogResult oDialogResult;
			// Matched only when the exception text contains this exact request-timeout phrase; any
			// other wording falls through to the Yes or No question.
			if( ex.Message.IndexOf("Error code [85] -> Request timeout occurred") != -1 )
			{
				oDialogResult = MessageBox.Show(ex.ToString() + "\r\n" +
					"Fail to excel export/import.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				if(oDialogResult == DialogResult.OK)
				{
					// Excel 파일을 닫는다.
					oWB.Close(false, Type.Missing, Type.Missing);
					// Excel 프로세스들을 강제 종료시킨다.
					killExcel();
					if( m_oExcelProgressFrm != null)
					{
						m_oExcelProgressFrm.Close();
						m_oExcelProgressFrm = null;
					}
					return true;
				}
				else
					return false;
			}
			oDialogResult = MessageBox.Show(ex.ToString() + "\r\n" +
				"Exception exists. Exit to excel export/import?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if(oDialogResult == DialogResult.Yes)
			{
				// Excel 프로세스를 종료한다.
				if( oExcelThread.IsAlive )
				{
					try
					{
						oExcelThread.Abort();
					}
					catch( Exception exc )
					{
						System.Diagnostics.Debug.WriteLine(exc.ToString ());
					}
				}
				// Excel 파일을 닫는다.
				oWB.Close(false, Type.Missing, Type.Missing);
				// Excel 프로세스들을 강제 종료시킨다.
				killExcel();
				if( m_oExcelProgressFrm != null)
				{
					m_oExcelProgressFrm.Close();
					m_oExcelProgressFrm = null;
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// When Common.VERSION_CHECK is on, the export is refused with a warning unless
		/// VersionModel accepts the node's schema version; otherwise the save dialog and progress
		/// form follow.
		/// </summary>
		public void ldapExportToExcel(MenuNode oServerNode)
		{
			if(Common.VERSION_CHECK)
			{
				bool bVersion = VersionModel.isValidSchemaVersion(((DServer)oServerNode.DS).Ldap);
				if(!bVersion)
				{
					MessageBox.Show(this, oServerNode.Text + " SMM version is different from partial LDAP schema version, or version information does not exist. \r\n"
						+"As for this, a program running problem occurs.",
						"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			loadProgressFrm();
		}

		/// <summary>
		/// Asks for the target file (default SMMLDAP.xls in Common.SMM_FOLDER), marks the run as an
		/// export and shows the progress dialog modally, so this call blocks until finishExcel or
		/// an error path closes that dialog. Cancelling the dialog returns with sPath and the
		/// process type unchanged.
		/// </summary>
		private void loadProgressFrm()
		{
			SaveFileDialog fileDialog = new SaveFileDialog();
			fileDialog.InitialDirectory = Common.SMM_FOLDER;
			fileDialog.FileName = "SMMLDAP.xls";
			fileDialog.Filter = "Excel Files|*.xls|All files|*.*";
			fileDialog.FilterIndex = 1;
			fileDialog.RestoreDirectory = true;
			fileDialog.ShowHelp = false;
			if(fileDialog.ShowDialog() == DialogResult.OK)
			{
				this.sPath = fileDialog.FileName;
			}
			else
			{
				fileDialog.Dispose();
				fileDialog = null;
				return;
			}
			if(fileDialog != null)
			{
				fileDialog.Dispose();
				fileDialog = null;
			}
			m_nProcessType = 4;
			if(m_oExcelProgressFrm == null)
			{
				m_oExcelProgressFrm = new excel.ExcelProgressFrm(this);
			}
			m_oExcelProgressFrm.ShowDialog();
		}

		/// <summary>
		/// Import entry point: it shows the mode form, the file dialog and the progress dialog,
		/// then the result form, then the reboot question, each modal in turn. Cancelling the mode
		/// form or the file dialog returns before any Excel work starts.
		/// </summary>
		public void ldapImportFromExcel()
		{

			weltedex.ui.util.excel.ExcelModeFrm oFrm = new weltedex.ui.util.excel.ExcelModeFrm();
			DialogResult oModeRst = oFrm.ShowDialog(); 
			if (oModeRst == DialogResult.OK)
			{
				OpenFileDialog fileDialog = new OpenFileDialog();
				fileDialog.Filter = "Excel Files|*.xls|All files|*.*";
				fileDialog.Title = "Open Excel File";
				if(fileDialog.ShowDialog() == DialogResult.OK)
				{
					this.sPath = fileDialog.FileName;
				}
				else
				{
					fileDialog.Dispose();
					fileDialog = null;
					return;
				}
				if(fileDialog != null)
				{
					fileDialog.Dispose();
					fileDialog = null;
				}
				// Created only once, so a second import on the same instance reuses the first
				// result form and the file path it was given.
				if(m_oExlRstFrm == null)
				{
					m_oExlRstFrm = new ExcelImportResultFrm(this, sPath);
				}

				// Set before the progress dialog opens, because ExcelRun reads it to start
				// excelImport.
				m_nProcessType = 5;
				// The snapshot must come before ApplicationClass is created, so the new Excel
				// process is absent from arlProcessID and killExcel can remove it later.
				getExcelId();
				oXL = new Excel.ApplicationClass();
				// The workbook is opened on this UI thread, before the dialog; an exception from
				// Open is outside the try below and reaches the caller.
				oWB = oXL.Workbooks.Open(sPath, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing);
				
				try
				{
					if(m_oExcelProgressFrm == null)
					{
						m_oExcelProgressFrm = new excel.ExcelProgressFrm(this);
					}
					m_oExcelProgressFrm.ShowDialog();
				}
				catch(Exception exc)
				{
					MessageBox.Show(exc.ToString());
				}
				// Shown even when the progress dialog ended with an exception, because the catch
				// only displays it.
				m_oExlRstFrm.ShowDialog();
				// A Yes answer sends the reboot command over the call manager's HTTP settings to
				// the server host; a failure is only logged, the success message appears only when
				// SendTcpCli returns normally, and the socket manager is disposed in every case.
				if(MessageBox.Show(this, "Do you want to reboot call manager to apply the changes?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					http.CSocketMgr smgr=null;
					try{
						smgr=new http.CSocketMgr(((DServer)m_oServerNode.DS).Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 4096, 10000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
						smgr.SendTcpCli("/configure/reboot");
						MessageBox.Show(this,"Reboot system ok!","Reboot",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}catch(Exception e1){
						weltedex.debug.DebugView.Debug.println(e1.ToString());
					}finally{
						if(smgr!=null) smgr.Dispose();
					}
				}
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Excel 파일을 만들기 위해 필요한 초기화 작업
		/// </summary>
		private void initExcel()
		{
			// Excel Process ID 를 가져온다.
			getExcelId();
			// Excel 인스턴스를 만든다.
			oXL = new Excel.ApplicationClass();
			// 새로운 WokrBook 을 만든다.
			oWB = oXL.Workbooks.Add(Type.Missing);
		}
		/// <summary>
		/// Excel 파일을 만드는것이 완료된 경우 정리 작업
		/// </summary>
		private void finishExcel()
		{
			// When called from the worker, it re-invokes itself on the progress form's thread and
			// returns; if the form is null or has no handle, the body runs on the calling thread.
			if( m_oExcelProgressFrm != null && m_oExcelProgressFrm.InvokeRequired && m_oExcelProgressFrm.IsHandleCreated )
			{
				m_oExcelProgressFrm.Invoke( new closeHandler( finishExcel ) );
				return;
			}
			// Completes the bars, saves only when exporting, then closes the workbook without
			// saving and kills the new Excel processes; closing the progress form ends the
			// ShowDialog call that opened it.
			try
			{
				m_fProgressCount = 0.0f;
				m_oExcelProgressFrm.prgProgressBar.Value = 100;
				m_oExcelProgressFrm.lbPercent.Text = "100%";
				m_oExcelProgressFrm.prgCategoryProgressBar.Value = 100;
				m_oExcelProgressFrm.lbCategoryPercent.Text = "100%";
				if(m_nProcessType == PT_EXCEL_EXPORT)
				{
					oWB.SaveAs(sPath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
						Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
					m_oExcelProgressFrm.lblCurStatus.Text = "Finished! All successfully exported.";
					MessageBox.Show("Finished! All successfully exported.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					m_oExcelProgressFrm.lblCurStatus.Text = "Finished! All successfully imported.";
					MessageBox.Show("Finished! All successfully imported.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				// Excel 파일을 닫는다.
				oWB.Close(false, Type.Missing, Type.Missing);
				// Excel 프로세스들을 강제 종료시킨다.
				killExcel();
				if( m_oExcelProgressFrm != null)
				{
					m_oExcelProgressFrm.Close();
					m_oExcelProgressFrm = null;
				}
			}
			catch( Exception err )
			{
				// When the body ran through Invoke, the abort below targets the worker thread that
				// is waiting in Invoke, followed by the same workbook, Excel and form cleanup as
				// on success.
				System.Diagnostics.Debug.WriteLine( err.StackTrace + "/" + err.ToString() );

				// Excel 프로세스를 종료한다.
				if( oExcelThread.IsAlive )
				{
					try
					{
						oExcelThread.Abort();
					}
					catch( Exception exc )
					{
						System.Diagnostics.Debug.WriteLine(exc.ToString ());
					}
				}
				// Excel 파일을 닫는다.
				oWB.Close(false, Type.Missing, Type.Missing);
				// Excel 프로세스들을 강제 종료시킨다.
				killExcel();
				if( m_oExcelProgressFrm != null)
				{
					m_oExcelProgressFrm.Close();
					m_oExcelProgressFrm = null;
				}
			}
		}

		/// <summary>
		/// Worker-thread body of an export: the directory timeout is set to 0 for the duration, and
		/// the setTimeout(30) at the end runs only when every export call returns normally.
		/// </summary>
		public void excelExport()
		{
			try	
			{
				((DServer)m_oServerNode.DS).Ldap.setTimeout(0);
				// The workbook is created on this worker thread, after getExcelId records the
				// Excel processes that already exist.
				initExcel();	// excel 셋팅
				DateTime before;
				DateTime after;
				before = DateTime.Now;	

				// 카테고리 System

				ExportSystem systemExporter = new ExportSystem( m_oServerNode );
				ExportCall callExporter = new ExportCall( m_oServerNode );
				ExportUser userExporter = new ExportUser( m_oServerNode );
				ExportDevice deviceExporter = new ExportDevice( m_oServerNode );
				ExportEvent eventExporter = new ExportEvent( m_oServerNode );
				ExportMessenger messengerExporter = new ExportMessenger( m_oServerNode );
				ExportConference conferenceExporter = new ExportConference( m_oServerNode );
				ExportMediaServer mediaServerExporter = new ExportMediaServer( m_oServerNode );
				ExportUMS umsExporter = new ExportUMS( m_oServerNode );

				// The calls run one after another on this thread, and a failure in any of them
				// jumps to the catch block with the rest skipped.
				systemExporter.exportSmartDirectoryCluster(oWB, this);
				systemExporter.exportSmartDirectoryPreference(oWB, this);
				systemExporter.exportCallManagerPreference(oWB, this);
				systemExporter.exportLocation(oWB, this);
				systemExporter.exportDevicePool(oWB, this);
				systemExporter.exportRegion(oWB, this);
				systemExporter.exportDeviceProfile(oWB, this);

				// Resets nCount and the category value, so the next group's category bar starts
				// again from its first step.
				clearPercent();

				// 카테고리 Call
				callExporter.exportMusicAnnounce(oWB, this );
				callExporter.exportAutoAttendant(oWB, this );
				callExporter.exportVoiceMail(oWB, this );
				callExporter.exportIvrService(oWB, this );

				callExporter.exportPartition( oWB, this );
				conferenceExporter.exportConferenceRoom( oWB, this );
				callExporter.exportPickupGroup( oWB, this );
				callExporter.exportParkGroup( oWB, this );
				callExporter.exportTranslationRule( oWB, this );
				callExporter.exportPartitionAccessList( oWB, this );
				callExporter.exportTranslationPattern( oWB, this );
				// Trunk, gatekeeper and proxy exports sit in the call group before the routing
				// exports, so they run before the next clearPercent.
				deviceExporter.exportTrunkGateway( oWB, this );
				deviceExporter.exportGateKeeper( oWB, this );
				deviceExporter.exportSIPProxyServer( oWB, this );
				callExporter.exportRoutingGroup( oWB, this );
				callExporter.exportRoutingList( oWB, this );
				callExporter.exportRoutingPattern( oWB, this );
				callExporter.exportAddress( oWB, this );
				callExporter.exportParkAddressPool( oWB, this );
				callExporter.exportHuntGroup( oWB, this );
				clearPercent();

				// 카테고리 User
				userExporter.exportAdministrator( oWB, this );
				userExporter.exportUserGroup( oWB, this );
				userExporter.exportUser( oWB, this );
				clearPercent();
	
				// 카테고리 Device
				deviceExporter.exportDeviceGroup( oWB, this );
				deviceExporter.exportDevice( oWB, this );
				deviceExporter.exportUpgradeServer( oWB, this );
				clearPercent();


				// 카테고리 Event
				eventExporter.exportPattern( oWB, this );
				eventExporter.exportEventConfig( oWB, this );
				clearPercent();

				// 카테고리 Messenger
				messengerExporter.exportExteranlGroup( oWB, this );
				messengerExporter.exportExternalUser( oWB, this );
				messengerExporter.exportMessengerConfig( oWB, this );

				// These calls follow the messenger group and come before the next clearPercent, so
				// they share its step counter.
				callExporter.exportServiceCode( oWB, this );
				deviceExporter.exportBroadcastServer( oWB, this );
				callExporter.exportAARGroup( oWB, this );
				systemExporter.exportLocationGroup( oWB, this );
				messengerExporter.exportPresenceServerPreference( oWB, this );
				callExporter.exportPhoneNumberDigitMap( oWB, this );
				messengerExporter.exportSpeedButton( oWB, this );
				messengerExporter.exportPresenceGroup( oWB, this );
				clearPercent();

				// 카테고리 Conference
				conferenceExporter.exportMediaClass( oWB, this );
				conferenceExporter.exportSchedule( oWB, this );
				clearPercent();

				// 카테고리 MediaServer
				deviceExporter.exportMediaServerCluster( oWB, this );
				mediaServerExporter.exportPackage( oWB, this );
				mediaServerExporter.exportAnnouncement( oWB, this );
				mediaServerExporter.exportHoliday( oWB, this );
				// export시 추가(UMS 모듈 추가) 	
				callExporter.exportAddressPool( oWB, this );

				deviceExporter.exportUMSCluster( oWB, this );			
				umsExporter.exportUMSProfile( oWB, this );

				callExporter.exportInboundAccessRule( oWB, this );

				callExporter.exportDayTemplate( oWB, this );
				callExporter.exportScheduleTemplate( oWB, this );
				
				systemExporter.exportIPNEXTSOHODevice( oWB, this );
				systemExporter.exportIPNEXTSOHOCmTerminal( oWB, this );
				systemExporter.exportIPNEXTSOHOCmProfile( oWB, this );
				systemExporter.exportIPNEXTSOHOMcuProfile( oWB, this );
				systemExporter.exportIPNEXTSOHOPresenceProfile( oWB, this );
				systemExporter.exportIPNEXTSOHOMediaProfile( oWB, this );
				systemExporter.exportIPNEXTSOHOUMSProfile( oWB, this );
				systemExporter.exportIPNEXTSOHORTPProxyProfile( oWB, this );

				deviceExporter.exportIPNEXTSOHOMcuServer( oWB, this );
				deviceExporter.exportIPNEXTSOHOPresenceServer( oWB, this );
				deviceExporter.exportIPNEXTSOHOMediaServer( oWB, this );
				deviceExporter.exportIPNEXTSOHOUMSServer( oWB, this );
				deviceExporter.exportIPNEXTSOHORTPProxyServer( oWB, this );


				clearPercent();
				after = DateTime.Now;	
				TimeSpan span = after - before;
				Trace.WriteLine("######## Export StartTime : "+before.ToString()+" ###########");
				Trace.WriteLine("######## Export EndTime   : "+after.ToString()+" ###########");
				Trace.WriteLine("######## Export Duration  : "+span.ToString()+" ###########");
				// Passing false runs the full completion: the bars go to 100, the workbook is
				// saved to sPath and closed, Excel is killed and the progress form is closed.
				finishExcel(false);
				((DServer)m_oServerNode.DS).Ldap.setTimeout(30);
			}
			catch( Exception e )
			{
				System.Diagnostics.Debug.WriteLine( e.StackTrace.ToString() + ", " + e.Message.ToString() );
				// On true, finishExcel(true) does nothing beyond its thread switch; on the timeout
				// and Yes paths ExceptionMessageBox has already closed the workbook and the form.
				// On false, the method simply returns.
				bool bExit = ExceptionMessageBox(e);
				if( bExit )
				{
					finishExcel( bExit );
					return;
				}
			}
		}

		/// <summary>
		/// Loads every address entry under the address path with the search limit switched off,
		/// then indexes the entries by cmatAddressString. Entries without that attribute are
		/// skipped, and for a duplicate string such as two entries with "1000" only the first one
		/// is kept.
		/// </summary>
		private void GetPhoneNumberList()
		{
			DateTime start;
			DateTime end;
			Trace.WriteLine("###### SearchString :(objectClass=cmocAddress)");
			start = DateTime.Now;	
			//ldap 서버의 search 제한시간을 무제한으로 설정
			((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);
			// searchAllDirectory runs between the two SearchLimitEnable calls, so the limit is
			// switched back on only when the search returns without throwing.
			phoneList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocAddress)", Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
			((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
			
			htPhoneNum	=	new Hashtable();
			CLdapEntry entry;
			string strPhoneNum;
			for(int j = 0; j < phoneList.Count; j++)
			{
				entry		= (CLdapEntry)phoneList[j];
				if( entry.Attributes.ContainsKey("cmatAddressString") )
				{
					strPhoneNum  = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;					
					if( !htPhoneNum.ContainsKey(strPhoneNum) )
					{
						htPhoneNum.Add(strPhoneNum, entry);
					}
				}
			}
			end = DateTime.Now;	
			TimeSpan span = end - start;
			Trace.WriteLine("######################################");
			Trace.WriteLine("###### Address Search Time :" + span.ToString());
			Trace.WriteLine("######################################");
		}
		/// <summary>
		/// Excel 파일을 만드는것이 완료된 경우 정리 작업
		/// </summary>
		private void finishExcel(bool bExit)
		{
			if( m_oExcelProgressFrm != null && m_oExcelProgressFrm.InvokeRequired && m_oExcelProgressFrm.IsHandleCreated )
			{
				// Marshals to the progress form's thread, passing bExit through the finishHandler
				// delegate.
				m_oExcelProgressFrm.Invoke( new finishHandler( finishExcel ), new object[]{ bExit } );
				return;
			}
			try
			{
				if(bExit == true)
				{
				}
				else
				{
					m_fProgressCount = 0.0f;
					m_oExcelProgressFrm.prgProgressBar.Value = 100;
					m_oExcelProgressFrm.lbPercent.Text = "100%";
					m_oExcelProgressFrm.prgCategoryProgressBar.Value = 100;
					m_oExcelProgressFrm.lbCategoryPercent.Text = "100%";
					if(m_nProcessType == PT_EXCEL_EXPORT)
					{
						oWB.SaveAs(sPath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 
							Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
						m_oExcelProgressFrm.lblCurStatus.Text = "Finished! All successfully exported.";
						MessageBox.Show("Finished! All successfully exported.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						m_oExcelProgressFrm.lblCurStatus.Text = "Finished! All successfully imported.";
						MessageBox.Show("Finished! All successfully imported.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

					// Excel 파일을 닫는다.
					oWB.Close(false, Type.Missing, Type.Missing);
					// Excel 프로세스들을 강제 종료시킨다.
					killExcel();
					if( m_oExcelProgressFrm != null)
					{
						m_oExcelProgressFrm.Close();
						m_oExcelProgressFrm = null;
					}
				}
			}
			catch( Exception err )
			{
				System.Diagnostics.Debug.WriteLine( err.StackTrace + "/" + err.ToString() );
			}
		}

		/// <summary>
		/// Requires the FTP fields to be set. It derives the remote schema directory from the
		/// storage type, downloads the two schema files into m_sSchemaDir and checks their
		/// versions. Any exception is shown and yields false, and the FTP client is disconnected
		/// and cleaned up in finally on every path.
		/// </summary>
		public bool checkSchemaVersion()
		{
			FtpClient oFtpClient = null;
			
			try
			{
				prvInitModelData();

				oFtpClient = new FtpClient();
				oFtpClient.Host	= this.m_sFtpIp;
				oFtpClient.Username	= this.m_sFtpId;
				oFtpClient.Password	= this.m_sFtpPwd;
				if(this.m_bPassive)
				{
					oFtpClient.Passive	= true;
				}
				else
				{
					oFtpClient.Passive	= false;
				}
				oFtpClient.Connect();

				// The local target is fixed beside the executable, so each check overwrites the
				// files left by the previous one.
				this.m_sSchemaDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\schema";
				this.prvGetLdapData(oFtpClient, DIR_LDAP_SCHEMA, this.m_sSchemaDir);

				if(!openSchemaFile())
				{
					MessageBox.Show(this, "Schema version not supported.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				return true;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(oFtpClient != null)
				{
					oFtpClient.Disconnect(true);
					oFtpClient.cleanup();
				}
			}
		}

		/// <summary>
		/// Downloads only minetor.schema and apcm.schema from sRemoteDir. nDirCount counts the
		/// files in the listing, not directories, and a listing without files downloads nothing.
		/// </summary>
		private void prvGetLdapData(FtpClient oFtp, string sRemoteDir, string sLocalPath)
		{
			float fTotal = 0.0f;
			float fPercent = 0.0f;
			int nDirCount = 0;
			string sItemName = "";
			int nFileCount = 0;
			bool bNewDir = false;

			try
			{
				oFtp.BinaryMode = true;
				oFtp.ChangeDir(sRemoteDir);

				ArrayList arList = oFtp.GetDirInfoList();

				foreach(FTPListItem item in arList)
				{
					sItemName = item.Name;
					if(item.DirType == FTPListItemTypes.FLIT_FILE)
					{
						nDirCount++;
					}
				}

				if(sLocalPath.Length > 0)
				{
					if(! Directory.Exists(sLocalPath))
					{
						DirectoryInfo dinfo = Directory.CreateDirectory(sLocalPath);			
						bNewDir = true;
					}
					// oFtp.Get receives a bare file name, so the process-wide current directory
					// chosen here decides where the file is written; it stays changed after this
					// method returns.
					Directory.SetCurrentDirectory(sLocalPath);
				}

				if(nDirCount > 0)
				{
					fPercent = 100.0f / (float)nDirCount;
					
					for(int i = 0; i < arList.Count; i++)
					{
						FTPListItem item = (FTPListItem)arList[i];
						sItemName = item.Name;
						if(item.DirType == FTPListItemTypes.FLIT_FILE)
						{
							if(sItemName.Length > 0)
							{
								try
								{
									if(sItemName.CompareTo(MINETOR_SCHEMA_FILENAME) == 0
										 || sItemName.CompareTo(APCM_SCHEMA_FILENAME) == 0)
									{
										// Per-file FtpException and NotSupportedException are
										// logged and the loop moves on; any other exception ends
										// the download and reaches checkSchemaVersion.
										oFtp.Get(sItemName, sItemName, true, false);
									}
								}
								catch(weltedex.share.FtpException fe)
								{
									weltedex.debug.DebugView.Debug.println(fe.ToString());
								}
								catch(NotSupportedException ne)
								{
									weltedex.debug.DebugView.Debug.println(ne.ToString());
								}
								catch(Exception e)
								{
									throw e;
								}
							}
						}
					}
				}
				Thread.Sleep(100);
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Maps storage type to model and remote root: stFlash and stFlashAndUsb give MC and
		/// "/flash/secondary", stLinuxHdd gives Linux and "/home/run", and anything else gives
		/// IPNEXT and "/hd". For stLinuxHdd, for example, DIR_LDAP_SCHEMA becomes
		/// "/home/run/ldap/schema".
		/// </summary>
		private void prvInitModelData()
		{
			try
			{
				if( ((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlash
					|| ((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlashAndUsb)
				{
					m_nModelType	= MODEL_MC_SERIES;
				}
				else if(((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stLinuxHdd)	// VW는 리눅스
				{
					m_nModelType	= MODEL_LINUX_SERIES;
				}
				else
				{
					m_nModelType	= MODEL_IPNEXT_SERIES;
				}

				if(m_nModelType == MODEL_MC_SERIES)
				{
					DIR_ROOT		= "/flash/secondary";
					DIR_LDAP_ROOT	= DIR_ROOT + "/ldap";
					DIR_LDAP_SCHEMA	= DIR_ROOT + "/ldap/schema";
				}
				else if(m_nModelType == MODEL_IPNEXT_SERIES)
				{
					DIR_ROOT		= "/hd";
					DIR_LDAP_ROOT	= DIR_ROOT + "/ldap";
					DIR_LDAP_SCHEMA	= DIR_ROOT + "/ldap/schema";
				}
				else if(m_nModelType == MODEL_LINUX_SERIES)
				{
					DIR_ROOT		= "/home/run";
					DIR_LDAP_ROOT	= DIR_ROOT + "/ldap";
					DIR_LDAP_SCHEMA	= DIR_ROOT + "/ldap/schema";
				}
			}
			catch( Exception e )
			{
				throw e;
			}
		}

		/// <summary>
		/// Returns false when a schema file's version line is below its minimum: 61 for
		/// minetor.schema and 231 for apcm.schema. Files without a version line, and other files,
		/// pass.
		/// </summary>
		private bool openSchemaFile()
		{
			try
			{
				bool bRet = false;
				// A missing schema folder yields true, as does an empty one.
				if(Directory.Exists(this.m_sSchemaDir))
				{
					string[] arFile = Directory.GetFiles(this.m_sSchemaDir);
					foreach(string sFilePath in arFile)
					{
						// Open the file for reading
						FileStream fStream = File.OpenRead(sFilePath);
						StreamReader sReader = new StreamReader(fStream);
						while( sReader.Peek() != -1 )
						{
							string sLineText = sReader.ReadLine();
							// The test is "> 0", so a line that begins with "version " is not
							// treated as a version line; the marker must follow at least one
							// character.
							if(sLineText.IndexOf(VERSION_STRING, 0, sLineText.Length) > 0)
							{
								int nStartIndex = sLineText.IndexOf(VERSION_STRING, 0, sLineText.Length);
								// For example "# version 62" finds the marker at index 2, reads
								// from index 10 and parses "62"; trailing text after the number
								// makes int.Parse throw, which reaches checkSchemaVersion and is
								// shown as an error.
								int nVersion = int.Parse(sLineText.Substring(nStartIndex + 8));

								// The file name is cut at the last backslash, so the comparison
								// below matches exact, case-sensitive names only.
								int nLastIndex = sFilePath.LastIndexOf("\\");
								string sFileName = sFilePath.Substring(nLastIndex + 1);
								if(sFileName.CompareTo(MINETOR_SCHEMA_FILENAME) == 0)
								{
									if( nVersion < 61 )
									{
										sReader.Close();
										fStream.Close();
										// bRet is never set to true, so this returns false; the
										// break below stops reading the file after its first
										// recognised version line.
										return bRet;
									}
									break;
								}
								else if(sFileName.CompareTo(APCM_SCHEMA_FILENAME) == 0)
								{
									if( nVersion < 231)
									{
										sReader.Close();
										fStream.Close();
										return bRet;
									}
									break;
								}
							}
						}
						sReader.Close();
						fStream.Close();
					}
				}
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Stops the directory server (and, when switching to 3890, notification first), restarts
		/// it on the given port, then reconnects the node's LDAP manager to that port. "3890" is the
		/// import's own port; any other port is the node's own and turns notification back on.
		/// </summary>
		private void ModifySmartDirectoryPort(string m_sLdapPort)
		{
				// Each socket manager is built from the call manager's host and HTTP settings; the
				// stop sequence uses one connection and the start sequence a fresh one.
				http.CSocketMgr smgr=null;
				http.CliResult cResult =null;
			try
			{
				smgr=new http.CSocketMgr(((DServer)m_oServerNode.DS).CM.Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 4096, 15000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
				if(m_sLdapPort.CompareTo("3890") == 0)
				{
					// Notification is switched off before the server is stopped, but only when
					// moving to 3890.
					smgr.SendCli("/configure/ldap//no/notification/",false);
				}
				cResult=smgr.SendCli("/configure/ldap//no/slapd/", false);//slapd중지

				// A null reply skips the status checks; after a non-null reply the replication
				// daemon must report status "0" before the stop command is sent again.
				if(cResult != null)
				{
					if(!smgr.CheckSlurpdStatus("0"))
						throw new Exception("Directory replication demon stop failed");
				
					// 중지 명령이 효과가 있지 않으면, 명령을 한번 더 보낸다.
					cResult=smgr.SendCli("/configure/ldap//no/slapd/", false);
				}

				if(cResult != null)
				{
					// The directory server must report status "0" (stopped) before it is restarted
					// on the new port, or the move fails with an exception.
					if(!smgr.CheckSlapdStatus("0"))
						throw new Exception("Directory server stop failed");
				}
				if(smgr != null) smgr.Dispose();
				smgr=new http.CSocketMgr(((DServer)m_oServerNode.DS).CM.Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 4096, 15000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
				// Starts the directory server on the requested port, and status "1" must then be
				// reported.
				cResult=smgr.SendCli("/configure/ldap//slapd/" + m_sLdapPort, false);

				if(cResult != null)
				{
					if(!smgr.CheckSlapdStatus("1"))
						throw new Exception("Directory server start failed");
				}

				if(m_sLdapPort.CompareTo("3890") != 0)
				{
					// Notification is switched back on only when returning to a port other than
					// 3890.
					smgr.SendCli("/configure/ldap//notification/5389/",false);
				}
				// The node's LDAP manager is replaced so that later searches and writes use the
				// new port; its timeout argument is Timeout * 500, so a Timeout of 10 gives 5000.
				if(smgr != null) {smgr.Dispose();smgr=null;}
				((DServer)m_oServerNode.DS).Ldap = new CManager(((DServer)m_oServerNode.DS).Host, m_sLdapPort, Common.DN_BASE, "cn=" + ((DServer)m_oServerNode.DS).UserId + "," + Common.DN_BUILT_IN_USER,
					((DServer)m_oServerNode.DS).Password, ((DServer)m_oServerNode.DS).Timeout * 500);
				
				// Waits three seconds after reconnecting before the caller continues.
				Thread.Sleep(3000);
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Escapes the characters that are special in an LDAP filter value, with backslash first so
		/// that later escapes are not escaped again; for example "a*(b)" becomes "a\2a\28b\29". A
		/// null input is returned as null.
		/// </summary>
		private static string escapeLdapFilterValue(string sValue)
		{
			if(sValue == null)
				return sValue;
			return sValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}

		/// <summary>
		/// Worker-thread body of an import. An exception anywhere in the outer block is only
		/// written to debug output, and the steps after the failing call, including the port
		/// restore, the finish and the unlock, do not run.
		/// </summary>
		public void excelImport()
		{
			try
			{
				((DServer)m_oServerNode.DS).Ldap.setTimeout(0);

				try
				{
					// Called with false before the import and with true after it; a failure here
					// is reported through ExceptionMessageBox, but the import continues whatever
					// that returns.
					Common.CallManagerLock(((DServer)m_oServerNode.DS).CM.Host, ((DServer)m_oServerNode.DS).CM.HttpPort, ((DServer)m_oServerNode.DS).CM.HttpAuth,
						((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword, false);
				}
				catch(Exception e)
				{
					ExceptionMessageBox( e );
				}

				// 임시로 다시 port를 3890으로 바꾼다
				ModifySmartDirectoryPort("3890");

				// In upgrade mode, each terminal entry with a MAC and cmatTerminalT 3 is removed
				// before the sheets are read. When the terminal has an owner name, the first
				// device whose cn equals that name is deleted first; terminals without an owner
				// name are left in place.
				if(Common.EXCEL_MODE == Common.EXCEL_IMPORT_MODE_UPGRADE)
				{
					// 초기화 통화단말 중 IPEXT 임
					string strConDevicesSearchString = "(&(cmatMac=*)(cmatTerminalT=3))";
					ArrayList conDevicesArray = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strConDevicesSearchString, Common.GetSearchBaseDnText(Common.PATH_TERMINAL));

					string oTmpDn = "";
					CLdapEntry pEntry = null;
					string sTmpCN = "";
					for(int j = 0; j < conDevicesArray.Count; j++)
					{
						pEntry = (CLdapEntry)conDevicesArray[j];
						if( pEntry.Attributes.ContainsKey("cmatOwnerName") )
						{
							sTmpCN = ((CAttribute)pEntry.Attributes["cmatOwnerName"]).Value;
							// The owner name is escaped, so a name such as "Room (A)" searches for
							// "Room \28A\29" rather than breaking the filter.
							string sFilter = "(cn=" + escapeLdapFilterValue(sTmpCN) + ")";
							ArrayList devicesArray = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
							if(devicesArray.Count > 0)
							{
								CLdapEntry tmpEntry = (CLdapEntry)devicesArray[0];
								string oDeviceDn = tmpEntry.getDn();
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(oDeviceDn);
							}
							// 통화단말 삭제
							string oTermDn = pEntry.getDn();
							((DServer)m_oServerNode.DS).Ldap.deleteEntry(oTermDn);
						}
					}
				}


				DateTime before;
				DateTime after;
				before = DateTime.Now;	

				// 카테고리 System
				ImportSystem importer = new ImportSystem( m_oServerNode );
				ImportCall callImporter = new ImportCall( m_oServerNode );
				ImportUser userImporter = new ImportUser( m_oServerNode );
				ImportDevice deviceImporter = new ImportDevice( m_oServerNode );
				ImportEvent eventImporter = new ImportEvent( m_oServerNode );
				ImportMessenger messengerImporter = new ImportMessenger( m_oServerNode );
				ImportConference conferenceImporter = new ImportConference( m_oServerNode );
				ImportMediaServer mediaServerImporter = new ImportMediaServer( m_oServerNode );
				ImportUMS umsImporter = new ImportUMS( m_oServerNode );

				// The importers run strictly in the order written, on this thread; the first
				// exception skips everything after it.
				importer.ImportSmartDirectoryCluster( oWB, this );
				importer.ImportSmartDirectoryPreference( oWB, this );
				importer.ImportCallManagerPreference( oWB, this );
				importer.importLocationGroup( oWB, this );
				importer.importLocation( oWB, this );
				importer.importRegion( oWB, this );
				importer.importDevicePool( oWB, this );
				importer.ImportDeviceProfile( oWB, this );

				clearPercent();

				callImporter.ImportPartition( oWB, this );
				callImporter.importPhoneNumberDigitMap( oWB, this );
				callImporter.importMusicAnnounce( oWB, this );
				callImporter.importAutoAttendant( oWB, this );
				callImporter.importVoiceMail( oWB, this );
				callImporter.importIvrService( oWB, this );
				callImporter.importPickupGroup( oWB, this );
				callImporter.importParkGroup( oWB, this );
				callImporter.importTranslationRule( oWB, this );
				callImporter.ImportPartitionAccessList( oWB, this );
				callImporter.ImportTranslationPattern( oWB, this );
				callImporter.ImportAARGroup( oWB, this );
				callImporter.ImportInboundAccessRule( oWB, this );
				deviceImporter.ImportIPNEXTSOHOMediaServer( oWB, this );
				deviceImporter.ImportMediaServerCluster( oWB, this );
				deviceImporter.ImportIPNEXTSOHOUMSServer( oWB, this );
				deviceImporter.ImportUMSServerCluster( oWB, this );
				callImporter.ImportAddressPool( oWB, this );
				callImporter.ImportAddress( oWB, this );
				// Built after the address pool and address sheets are imported, and before the
				// device, routing, user and terminal sheets that follow.
				GetPhoneNumberList();
				deviceImporter.ImportBroadcastServer( oWB, this );
				deviceImporter.ImportTrunk( oWB, this );
				deviceImporter.ImportGateKeeper( oWB, this );
				deviceImporter.ImportSIPProxyServer( oWB, this );
				callImporter.ImportRoutingGroup( oWB, this );
				callImporter.ImportRoutingList( oWB, this );
				callImporter.ImportRoutingPattern( oWB, this );

				callImporter.importParkAddressPool( oWB, this );
				callImporter.importHuntGroup( oWB, this );
				conferenceImporter.importMediaClass( oWB, this );
				conferenceImporter.importConference( oWB, this );
				conferenceImporter.importSchedule( oWB, this );

				clearPercent();
				// 카테고리 User
				userImporter.ImportAdministrator( oWB, this );
				userImporter.ImportUserGroup( oWB, this );
				deviceImporter.ImportIPNEXTSOHOPresenceServer( oWB, this );
				messengerImporter.ImportPresenceServerPreference( oWB, this );
				messengerImporter.ImportSpeedButton( oWB, this );
				messengerImporter.ImportPresenceGroup( oWB, this );
				userImporter.ImportPhoneUser( oWB, this );

				clearPercent();

				// 카테고리 Device
				deviceImporter.ImportDeviceGroup( oWB, this );
				deviceImporter.ImportTerminal( oWB, this );
				deviceImporter.ImportIPNEXTSOHOMcuServer( oWB, this );
				deviceImporter.ImportUpgradeServer( oWB, this );
				clearPercent();


				// 카테고리 Event
				eventImporter.importCallPattern( oWB, this );
				eventImporter.importEventConfig( oWB, this );
				// 카테고리 Messenger
				messengerImporter.importMsgGroup( oWB, this );
				messengerImporter.importMsgUser( oWB, this );
				messengerImporter.importMessengerConfig( oWB, this );
				clearPercent();

				callImporter.ImportServiceCode( oWB, this );

				// 카테고리 MediaServer
				mediaServerImporter.importPackage( oWB, this );
				mediaServerImporter.importAnnouncement( oWB, this );
				mediaServerImporter.importHoliday( oWB, this );
				umsImporter.importUMSProfile( oWB, this );
								
				callImporter.ImportDayTemplate( oWB, this );
				callImporter.ImportScheduleTemplate( oWB, this );

				importer.ImportIPNEXTSOHOCmDevice( oWB, this );
				importer.ImportIPNEXTSOHOCmTerminal( oWB, this );
				importer.ImportIPNEXTSOHOCmProfile( oWB, this );
				importer.ImportIPNEXTSOHOMcuProfile( oWB, this );

				importer.ImportIPNEXTSOHOPresenceProfile( oWB, this );
				importer.ImportIPNEXTSOHOMediaProfile( oWB, this );
				importer.ImportIPNEXTSOHOUMSProfile( oWB, this );
				importer.ImportIPNEXTSOHORTPProxyProfile( oWB, this );

				clearPercent();
				// 원래 port로 원복한다.
				ModifySmartDirectoryPort(((DServer)m_oServerNode.DS).Port.ToString());

				after = DateTime.Now;	
				TimeSpan span = after - before;
				Trace.WriteLine("######################################");
				Trace.WriteLine("###### Import StartTime : " + before.ToString());
				Trace.WriteLine("###### Import EndTime   : " + after.ToString());
				Trace.WriteLine("###### Import Duration  : " + span.ToString());
				Trace.WriteLine("######################################");
				// Counters are resynchronised only for the categories whose import flags are set.
				synchronizeAll();

				// Runs while the progress form is still open, since finishExcel is what closes it.
				synchronizeMCUSystem();
				finishExcel();

				try
				{
					Common.CallManagerLock(((DServer)m_oServerNode.DS).CM.Host, ((DServer)m_oServerNode.DS).CM.HttpPort, ((DServer)m_oServerNode.DS).CM.HttpAuth,
						((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword, true);
				}
				catch(Exception e)
				{
					Trace.WriteLine(e.ToString());
					ExceptionMessageBox( e );
				}

				((DServer)m_oServerNode.DS).Ldap.setTimeout(30);
			}
			catch( Exception e )
			{
				System.Diagnostics.Debug.WriteLine(e.ToString() );
			}
		}

		/// <summary>
		/// For each import flag that is set, creates an OrganizationEntryCounter for that function
		/// and directory path and calls SyncAll, in the order location, address, user, device.
		/// </summary>
		private void synchronizeAll()
		{
			OrganizationEntryCounter counter = null;
			if(this.m_bIsLocationImport)
			{
				counter = new OrganizationEntryCounter(m_oServerNode, Function.fLocation, OperationMode.omAdd, Common.PATH_LOCATIONS);
				counter.SyncAll();
			}
			if(this.m_bIsAddressImport)
			{
				counter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES);
				counter.SyncAll();
			}
			if(this.m_bIsUserImport)
			{
				counter = new OrganizationEntryCounter(m_oServerNode, Function.fUser, OperationMode.omAdd, Common.PATH_USERS);
				counter.SyncAll();
			}
			if(this.m_bIsDeviceImport)
			{
				counter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
				counter.SyncAll();
			}
		}

		/// <summary>
		/// Runs only for flash-based storage: it starts a memory-to-flash sync, retrying once on a
		/// new connection if the first attempt throws, then polls the sync status every three
		/// seconds.
		/// </summary>
		private void synchronizeMCUSystem()
		{
			if(((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlash
				|| ((DServer)m_oServerNode.DS).SystemStorage == SystemStorageType.stFlashAndUsb)
			{
				m_oExcelProgressFrm.lblCurStatus.Text = "Is processing synchronization of flash data..";
				m_oExcelProgressFrm.lbPercent.Text = "50%";
				m_oExcelProgressFrm.prgProgressBar.Value = 50;
				http.CSocketMgr smgr=null;
				try
				{
					smgr=new http.CSocketMgr(((DServer)m_oServerNode.DS).Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 4096, 10000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
					smgr.memoryToFlashSync();
				}
				catch(Exception ex)
				{
					if(smgr!=null) smgr.Dispose();
					smgr=new http.CSocketMgr(((DServer)m_oServerNode.DS).Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 4096, 10000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
					smgr.memoryToFlashSync();
				}

				while(true)
				{
					Thread.Sleep(3000);
					try
					{
						// Polling continues while the reply is empty, reads "processing\r\n" or
						// throws; "done\r\n" ends with a success text, and any other first line is
						// shown as the status and ends the loop.
						ArrayList list=smgr.SendTcpCli("/exec/show/apfs/status/sync");
						if(list.Count>0)
						{
							if(((String)list[0]).CompareTo("done\r\n")==0) {
								m_oExcelProgressFrm.lblCurStatus.Text = "Successfully processed ... !";
								break;
							}else if(((String)list[0]).CompareTo("processing\r\n")!=0) {
								m_oExcelProgressFrm.lblCurStatus.Text = ((String)list[0]).ToString();
								break;
							}
						}
					}
					catch(Exception ex)
					{
						weltedex.debug.DebugView.Debug.println(ex.ToString());
						if(smgr!=null) smgr.Dispose();
						// After a failed poll, the connection is replaced and the next poll uses
						// the new one.
						smgr=new http.CSocketMgr(((DServer)m_oServerNode.DS).Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 4096, 10000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
					}

					m_oExcelProgressFrm.lbPercent.Text = "50%";
					m_oExcelProgressFrm.prgProgressBar.Value = 50;
				}
			}
		}

		
		/// <summary>
		/// Excel 프로세스 Id를 가져온다.
		/// </summary>
		public void getExcelId()
		{
			// Records the ids of every EXCEL process running now; killExcel treats these as
			// processes it must leave alone.
			excelProcess = Process.GetProcessesByName("EXCEL");
			arlProcessID = new ArrayList();
			for( int i = 0; i < excelProcess.Length ; i++)
			{
				arlProcessID.Add(excelProcess[i].Id);
			}
		}
		/// <summary>
		/// Excel Process 를 종료시킨다.
		/// </summary>
		public void killExcel()
		{
			// Kills each EXCEL process whose id was not recorded by the last getExcelId; for
			// example, with snapshot {100} and running {100, 240}, only 240 is killed, including
			// an Excel the user opened during the run. getExcelId must have run first, so
			// arlProcessID is set.
			excelProcess = Process.GetProcessesByName("EXCEL");
			for(int i = 0; i < excelProcess.Length ; i++)
			{
				if(!arlProcessID.Contains(excelProcess[i].Id))
					excelProcess[i].Kill();
			}
		}



		/// <summary>
		/// Progress 값을 갱신한다. 
		/// </summary>
		public void updateCategoryProgress( string sType, string sCategory )
		{
			// Marshals to the progress form's thread, then maps the category to its divisor and to
			// its row index 0 to 5; an unmatched category changes nothing.
			if( m_oExcelProgressFrm.InvokeRequired && m_oExcelProgressFrm.IsHandleCreated )
			{
				m_oExcelProgressFrm.Invoke( m_oShowCategoryDelegate, new object[]{ sType, sCategory } );
				return;
			}
			if(m_nProcessType == PT_EXCEL_EXPORT)
			{
				switch(sCategory)
				{
					case STR_SYSTEM :	showPercent( sType, CATEGORY_EXPORT_SYSTEM  , 0 );	break;
					case STR_CALL :		showPercent( sType, CATEGORY_EXPORT_CALL , 1 );	break;
					case STR_USER :		showPercent( sType, CATEGORY_EXPORT_USER , 2 );	break;

					case STR_DEVICE :	showPercent( sType, CATEGORY_EXPORT_DEVICE  , 3 );	break;
					case STR_EVENT :	showPercent( sType, CATEGORY_EXPORT_EVENT , 4 );	break;
					case STR_MESSENGER :showPercent( sType, CATEGORY_EXPORT_MESSENGER, 5 );	break;
				}
			}
			else
			{
				switch(sCategory)
				{
					case STR_SYSTEM :	showPercent( sType, CATEGORY_IMPORT_SYSTEM  , 0 );	break;
					case STR_CALL :		showPercent( sType, CATEGORY_IMPORT_CALL, 1 );	break;
					case STR_USER :		showPercent( sType, CATEGORY_IMPORT_USER, 2 );	break;

					case STR_DEVICE :	showPercent( sType, CATEGORY_IMPORT_DEVICE, 3 );	break;
					case STR_EVENT :	showPercent( sType, CATEGORY_IMPORT_EVENT, 4 );	break;
					case STR_MESSENGER :showPercent( sType, CATEGORY_IMPORT_MESSENGER, 5 );	break;
				}
			}
		}

		/// <summary>
		/// category 진행 부분 갱신
		/// </summary>
		private void showPercent( string sType, int nCategoryNum, int nIndex )
		{
			float fCategoryTotal = 0.0f;
			// For example, an import User step with nCount 3 gives 100 * 3 / 7 = 42.86, shown as
			// "43 %" with the bar at 42; nCount then advances for the next call.
			fCategoryTotal = 100.0f * nCount / (nCategoryNum );
			m_fCategoryProgressCount = fCategoryTotal;
			nCount++;
			
			m_oExcelProgressFrm.lbCategoryPercent.Text = Math.Ceiling(m_fCategoryProgressCount) + " %";
			m_oExcelProgressFrm.prgCategoryProgressBar.Value = (int)m_fCategoryProgressCount;
			
			// Highlights the category's row, and nothing in this method clears the highlight;
			// initPercent resets all six rows to white.
			m_oExcelProgressFrm.lvSetupStatus.Items[nIndex].BackColor = Color.Khaki;
		}
		
		/// <summary>
		/// Progress 값을 갱신한다. 
		/// </summary>
		public void updateProgress( string type, string sCategory, int nCount, int i, string sText )
		{
			// The parameter nCount hides the field of the same name; this method never touches the
			// category counter.
			if( m_oExcelProgressFrm.InvokeRequired && m_oExcelProgressFrm.IsHandleCreated )
			{
				m_oExcelProgressFrm.Invoke( m_oShowDelegate, new object[]{ type, sCategory, nCount, i, sText } );
				return;
			}
			float fTotal = 0.0f;
			
			// Each sheet step is 100 / nCount; for example nCount 8 and i 3 give 37.5, shown as
			// "38 %" with the bar at 37.
			fTotal = 100.0f/(float)nCount;

			m_fProgressCount = i * fTotal;
			m_oExcelProgressFrm.lbPercent.Text = Math.Ceiling(m_fProgressCount) + " %";
			m_oExcelProgressFrm.prgProgressBar.Value = (int)m_fProgressCount;
			// Resets the stored value only when it lands exactly on 100, that is, when i equals
			// nCount.
			if(m_fProgressCount == 100)
			{
				m_fProgressCount = 0.0f;
			}
		}

		/// <summary>
		/// Progress 값을 갱신한다. 
		/// </summary>
		public void updateThreeSheetProgress( string sType, string sCategory )
		{
			// Unlike the other two updaters, this one does not marshal to the UI thread.
			float fCategoryTotal = 0.0f;
			fCategoryTotal = 100.0f/(float)THREE_SHEET;
			m_fCategoryProgressCount = nCatCount * fCategoryTotal;
			nCatCount++;
			
			m_oExcelProgressFrm.lbCategoryPercent.Text = Math.Ceiling(m_fCategoryProgressCount) + " %";
			m_oExcelProgressFrm.prgCategoryProgressBar.Value = (int)m_fCategoryProgressCount;
			
			// nCatCount has already been incremented, so the first call after
			// clearThreeSheetPercent highlights row 1, the second row 2, and so on.
			m_oExcelProgressFrm.lvSetupStatus.Items[nCatCount - 1].BackColor = Color.Khaki;
		}

		/// <summary>
		/// Progress 값을 초기화한다.
		/// </summary>
		private void clearPercent()
		{
			// Called between category groups: it fills the sheet bar and resets the category value
			// and step counter, but leaves the category label as it was; an exception is only
			// traced.
			try
			{
				m_oExcelProgressFrm.prgProgressBar.Value = 100;
				m_fCategoryProgressCount = 0.0f;
				nCount = 1;
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Three Tables 에 대한 Category Progress 값들을 초기화한다.
		/// </summary>
		public void clearThreeSheetPercent()
		{
			m_fCategoryProgressCount = 0.0f;
			nCatCount = 1;
		}

		/// <summary>
		/// 상황창의 숫자 및 막대들 초기화
		/// </summary>
		public void initPercent()
		{
			// Resets both bars, their labels, the status text and the first six category rows;
			// lvSetupStatus must hold at least six items.
			m_fCategoryProgressCount = 0.0f;
			m_oExcelProgressFrm.lbCategoryPercent.Text = "0 %";
			m_oExcelProgressFrm.prgCategoryProgressBar.Value = 0;
			
			m_fProgressCount = 0.0f;	
			m_oExcelProgressFrm.lbPercent.Text = "0 %";
			m_oExcelProgressFrm.prgProgressBar.Value = 0;
			
			m_oExcelProgressFrm.lblCurStatus.Text = "";

			for(int i=0; i<6; i++)
			{
				m_oExcelProgressFrm.lvSetupStatus.Items[i].BackColor = Color.FromArgb(255, 255, 255);
			}
		}

		/// <summary>
		/// 결과창의 Category순으로 Sorting해서 보여준다.
		/// </summary>
		private void SortImportListByCategory()
		{
			// Sorts the result list on column 0 in the stored direction; a direction other than
			// Ascending or Descending leaves the order unchanged. BeginUpdate and EndUpdate keep
			// the list from repainting during the sort.
			m_oExlRstFrm.lvImportRst.BeginUpdate();

			ListViewItemComparer resultSorter = new ListViewItemComparer(0);

			switch(m_oImportResultSorting)
			{
				case SortOrder.Ascending:
					resultSorter.SortingType = SortOrder.Ascending;
					m_oExlRstFrm.lvImportRst.ListViewItemSorter = resultSorter;
					m_oExlRstFrm.lvImportRst.Sort();
					break;
		
				case SortOrder.Descending:
					resultSorter.SortingType = SortOrder.Descending;
					m_oExlRstFrm.lvImportRst.ListViewItemSorter = resultSorter;
					m_oExlRstFrm.lvImportRst.Sort();
					break;
			}
			
			m_oExlRstFrm.lvImportRst.EndUpdate();			
		}

		/// <summary>
		/// 결과창의 카테고리 별 색상 지정
		/// </summary>
		public void resultFrmColorListItem()
		{
			// Sorts ascending, then colours column 0 of each row by its text: "Address" green,
			// "Device" pink and anything else yellow; sub-item colours take effect only when an
			// item's UseItemStyleForSubItems is false.
			m_oImportResultSorting = SortOrder.Ascending;
			SortImportListByCategory();
			for(int i=0; i<m_oExlRstFrm.lvImportRst.Items.Count; i++)
			{
				if( m_oExlRstFrm.lvImportRst.Items[i].SubItems[0].Text == "Address" )
				{
					m_oExlRstFrm.lvImportRst.Items[i].SubItems[0].BackColor = Color.FromArgb(226, 254, 235);
				}
				else if( m_oExlRstFrm.lvImportRst.Items[i].SubItems[0].Text == "Device" )
				{
					m_oExlRstFrm.lvImportRst.Items[i].SubItems[0].BackColor = Color.FromArgb(255, 225, 254);
				}
				else
				{
					m_oExlRstFrm.lvImportRst.Items[i].SubItems[0].BackColor = Color.FromArgb(246, 251, 201);
				}
			}
		}

		/// <summary>
		/// closeHandler marshals the parameterless finishExcel and this.Close; finishHandler
		/// marshals finishExcel(bool).
		/// </summary>
		private delegate void closeHandler();
		private delegate void finishHandler(bool bExit);
		// *** the methords of ExcelExportImport class ***
		// private void event handler
		private void ExcelExportImport_Closed(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// 취소버튼을 누르면 스레드가 종료됨
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{			
			// Aborts whichever worker is alive, colours the import results if this is an import,
			// and queues Close with BeginInvoke, so the form closes after this handler returns.
			if(oThread != null && oThread.IsAlive == true )
			{
				oThread.Abort();
			}
			if(oExcelThread != null && oExcelThread.IsAlive == true )
			{
				oExcelThread.Abort();
			}
			if(m_nProcessType == PT_EXCEL_IMPORT)
				resultFrmColorListItem();
			this.BeginInvoke( new closeHandler( this.Close ));
		}
	}
}
