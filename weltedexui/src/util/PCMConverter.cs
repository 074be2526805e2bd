/*
 * Converts a chosen MP3 or WAV file into a .pcm file in the same folder through a native
 * conversion routine. It then uploads that file over FTP to a server directory and asks the
 * server's call manager over HTTP to reload its media service. The constructor first shows an FTP
 * settings dialog, which is given this form, and shows this form modally only if that dialog
 * returns OK. Pressing Upload locks the inputs, starts a 500 ms timer that animates the progress
 * bar, and runs conversion and upload on a background thread. That thread reaches the controls
 * through OnUi, and FTP progress events replace the animation with real byte counts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using weltedex.share;
using weltedex.comm;
using http;
using weltedex.share.control;

namespace weltedex.ui.util
{
    public class PCMConverter : System.Windows.Forms.Form
    {
        private const string APCM_DIR = "/apcm/";
        private MainFrm m_oFrame;
        private MenuNode m_oServerNode;

        /// <summary>
        /// FTP connection settings, read by FTPUpload on the worker thread when the upload begins,
        /// so they must hold their values before Upload is pressed.
        /// </summary>
        public String m_sFtpIp;
        public int m_nFtpPort;
        public String m_sFtpId;
        public String m_sFtpPwd;
        public Boolean m_bPassive;
        
        private Thread m_oFtpStart = null;
        private System.Timers.Timer m_oProgressTimer = null;
        /// <summary>
        /// Shared by two users: the timer cycles it through 0..100 as a bar position, and
        /// oFtp_OnProgressEvent counts events with it to throttle label updates.
        /// </summary>
        private int m_nProgressCount = 0;
        /// <summary>
        /// Byte length of the .pcm file, set just before the transfer and used as the divisor for
        /// the progress percentage.
        /// </summary>
        private long m_nCurrentFileSize = 0;

        private string m_sFileName;
        private string m_sLocalFilePath;
        /// <summary>
        /// Full local path of the converted .pcm file (folder, separator, base name, ".pcm"); the
        /// FTP upload sends this path.
        /// </summary>
        private string m_sG711FileName;
        private string m_sPcmFileName;
        private string m_sFileDuration;
        
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private CTextBox tbUploadFile;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Label lbRecvSize;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbSpeed;
        private System.Windows.Forms.ProgressBar pbUpload;
        private System.Windows.Forms.Label lbProgressText;
        private CTextBox tbUploadDirectory;
        private System.Windows.Forms.Label label3;		
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnExit;
        
        /// <summary>
        /// Native converter; its int result is 0 on success, and any other value is passed to
        /// Common.GetMediaConvertingErrorString to build the error message.
        /// </summary>
        [DllImport("C:\\MineTor\\www_smm\\lib\\audio2pma.dll")]
        public static extern int audio2pma(string inPath,string outPath,int inCodec,int outCodec,int pma,int sampleRate,int channel);

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Because ShowFTPDialog is called here, the constructor does not return until the FTP
        /// dialog, and this form if it was shown, have closed.
        /// </summary>
        public PCMConverter(MainFrm oFrame, MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_oFrame = oFrame;
            m_oServerNode = oServerNode;
			
            ShowFTPDialog();
		}

        private void ShowFTPDialog()
        {
			// Cancelling the FTP settings dialog leaves this form constructed but never shown.
			FTPConfig dlgFtpConfig = new FTPConfig(this, m_oServerNode);
			if (dlgFtpConfig.ShowDialog() == DialogResult.OK)
            {
				this.ShowDialog();
			}
        }

        private void btnOpenFile_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlgOpenFile = new OpenFileDialog();
            // The first filter entry lists only MP3 and WAV; "All Files" still allows other
            // extensions, which ConvertingToPCM does not convert.
            dlgOpenFile.Filter = "Audio Files(*.mp3;*.wav)|*.MP3;*.WAV|All Files(*.*)|*.*";
            dlgOpenFile.FilterIndex = 1;
            dlgOpenFile.RestoreDirectory = true;

            if (dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                tbUploadFile.Text = dlgOpenFile.FileName;
            }
        }

        /// <summary>
        /// Only checks that both text boxes are non-empty; it does not check whether the file or
        /// the directory exists.
        /// </summary>
        private bool IsValidate()
        {
            if (tbUploadFile.Text.Length == 0)
            {
                MessageBox.Show(this, "Select upload file.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                
                return false;
            }

            if (tbUploadDirectory.Text.Length == 0)
            {
                MessageBox.Show(this, "Select upload directory.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                
                return false;
            }

            return (true);
        }

        private void btnUpload_Click(object sender, System.EventArgs e)
        {
            if (IsValidate())
            {
                UploadStart();
            
                // SynchronizingObject = this makes Elapsed run on the UI thread, so
                // m_oProgressTimer_Elapsed can set pbUpload directly without OnUi.
                m_oProgressTimer = new System.Timers.Timer(500);
                m_oProgressTimer.SynchronizingObject = this;
                m_oProgressTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_oProgressTimer_Elapsed);
                m_oProgressTimer.Start();
                m_oProgressTimer.Start();

                // Start FTP File Upload
                m_oFtpStart = new Thread(new ThreadStart(FTPUpload));
                // A background thread does not keep the process alive if the application exits
                // during an upload.
                m_oFtpStart.IsBackground = true;
                m_oFtpStart.Name = "FTP " + this.Text;
                m_oFtpStart.Start();
            }
        }
        /// <summary>
        /// Derives the output name from the chosen path. For example, "C:\a\song.MP3" gives
        /// extension "mp3", folder "C:\a", name "song.MP3" and output "C:\a\song.pcm". MP3 and WAV
        /// call audio2pma with different input codec values. Any other extension skips conversion
        /// and returns 0.
        /// </summary>
        int ConvertingToPCM()
        {

            OnUi(delegate { lbProgressText.Text = "converting audio to pcm" ; });
            int i1 = tbUploadFile.Text.LastIndexOf(".");
            String strExpand = tbUploadFile.Text.Substring(i1 + 1).ToLowerInvariant();

            int i2 = tbUploadFile.Text.LastIndexOf(Path.DirectorySeparatorChar);
            // A path with no separator uses "." as its folder, so the output goes to the current
            // directory.
            m_sLocalFilePath = i2 < 0 ? "." : tbUploadFile.Text.Substring(0, i2);
            m_sFileName = tbUploadFile.Text.Substring(i2 + 1);

            int i3 = m_sFileName.LastIndexOf(".");
            // A name with no dot keeps its whole name as the base before ".pcm" is added.
            if (i3 < 0) i3 = m_sFileName.Length;
            m_sG711FileName = m_sLocalFilePath + Path.DirectorySeparatorChar + m_sFileName.Substring(0, i3) + ".pcm";
            m_sPcmFileName = m_sFileName.Substring(0, i3) + ".pcm";

            int iRet = 0;
            
            if (strExpand.CompareTo("mp3") == 0)
            {
                iRet = audio2pma(tbUploadFile.Text, m_sG711FileName, 7,1,0,0,0);
            }
            else if(strExpand.CompareTo("wav") == 0)
            {
                iRet = audio2pma(tbUploadFile.Text, m_sG711FileName, -2,1,0,0,0);
            }
            return iRet;
        }
        
        /// <summary>
        /// Runs on the worker thread and works in stages: convert, connect, change directory,
        /// upload. A failed stage calls UploadStop, shows a status or error, and returns. The
        /// finally block runs even after those returns.
        /// </summary>
        private void FTPUpload()
        {
            int iRet = ConvertingToPCM();

            if (iRet == 0)
            {
                #region uploading
                FtpClient ftp = null;
                try
                {
                    String ip = m_sFtpIp;
                    int port = m_nFtpPort;
                    String id = m_sFtpId;
                    String pwd = m_sFtpPwd;

                    // Connecting FTP Server.
                    try
                    {
                        OnUi(delegate { lbProgressText.Text = " ftp connecting..."; });
                        Thread.Sleep(1000);

                        ftp = new FtpClient();
                        ftp.Host = ip;
                        ftp.Port = port;
                        ftp.Username = id;
                        ftp.Password = pwd;
                        if (m_bPassive)
                        {
                            ftp.Passive = true;
                        }
                        else
                        {
                            ftp.Passive = false;
                        }
                        // The handler is attached before Connect, so any progress events raised
                        // during the session reach the labels.
                        ftp.OnProgressEvent += new FtpProgressHandler(oFtp_OnProgressEvent);
                        ftp.Connect();
					
                        // To indicate connecting completed on progress bar.
                        m_oProgressTimer.Stop();
                        OnUi(delegate { m_nProgressCount = 0; pbUpload.Value = 100; });
                    }
                    catch (Exception eConnect)
                    {
                        UploadStop();
                        OnUi(delegate { lbProgressText.Text = " exception..."; });
                        return;
                    }
                
                    OnUi(delegate { lbProgressText.Text = " uploading..."; });

                    // Change Directory
                    try
                    {
                        ftp.ChangeDir(tbUploadDirectory.Text);
                    }
                    catch (Exception eErrorChangeDir)
                    {
                        UploadStop();
                        OnUi(delegate { lbProgressText.Text = " exception..."; });
                        OnUi(delegate { MessageBox.Show(this, "Fail to move upload directory. please input correct directory path.", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error); });
                        return;
                    }

                    // Uploading file.
                    try
                    {
                        // The file is read whole only to learn its length for the percentage in
                        // oFtp_OnProgressEvent.
                        byte[] fileUpFile = File.ReadAllBytes(m_sG711FileName);
                        m_nCurrentFileSize = fileUpFile.Length;
                        ftp.Upload(m_sG711FileName);

                        OnUi(delegate { lbProgressText.Text = " completed..."; m_nProgressCount = 0; pbUpload.Value = 100; });
                    }
                    catch (Exception eErrorDirList)
                    {
                        UploadStop();
                        OnUi(delegate { MessageBox.Show(this, "Uploading canceled.", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error); });
                        return;
                    }
                     
                    // Finishing uploading.
                    MessageBox.Show("Uploading completed", "Message", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception)
                {
                    UploadStop();
                    return;
                }
                finally
                {
                    // Because finally runs after the inner catch blocks return, this cleanup and
                    // CmHttpNotifyReload run whether the upload succeeded or failed at any stage
                    // after conversion.
                    UploadStop();
                    if (ftp != null)
                    {
                        ftp.Disconnect(true);
                        ftp.cleanup();
                    }  
                    CmHttpNotifyReload();
                }
                #endregion
            }
            else
            {
                UploadStop();
                OnUi(delegate { lbProgressText.Text = " exception..."; });
                MessageBox.Show(Common.GetMediaConvertingErrorString(iRet), "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error); 
          
            }
        }

        /// <summary>
        /// Builds an HTTP client from the server node's DS, cast to DServer, using the call-manager
        /// host, port, auth mode and credentials. It sends one reload request. Any exception is
        /// shown to the user, prefixed with the host in brackets, rather than being rethrown.
        /// </summary>
        private void CmHttpNotifyReload()
        {
            try
            {
                CSocketMgr oSocketMgr = new CSocketMgr(
                    ((DServer)m_oServerNode.DS).CM.Host
                    , ((DServer)m_oServerNode.DS).CM.HttpPort
                    , ((DServer)m_oServerNode.DS).CM.HttpAuth
                    , ((DServer)m_oServerNode.DS).CM.HttpId
                    , ((DServer)m_oServerNode.DS).CM.HttpPassword);

                string sUrl = "/configure/call-manager/media-service/reload/";

                oSocketMgr.SendHttpCli(sUrl);
            }
            catch (Exception eHttp)
            {
                OnUi(delegate { MessageBox.Show(
                    this,
                    "[" + ((DServer)m_oServerNode.DS).CM.Host + "]" + eHttp.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    ); });
            }
        }

        /// <summary>
        /// When called from the worker thread, it re-posts itself to the UI thread with BeginInvoke
        /// and returns at once. The buttons are therefore re-enabled later, after the worker
        /// continues.
        /// </summary>
        private void UploadStop()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UploadStop));
                return;
            }
            btnCancel.Enabled = false;
            btnUpload.Enabled = true;
            tbUploadFile.Enabled = true;
            btnOpenFile.Enabled = true;
            btnExit.Enabled = true;

            m_oProgressTimer.Stop();
        }

        /// <summary>
        /// Restores the buttons first, then aborts the worker thread if it is still running.
        /// </summary>
        private void UploadCancel()
        {
            UploadStop();
            if (m_oFtpStart.IsAlive)
            {
                m_oFtpStart.Abort();
            }
        }
        
        private void UploadStart()
        {
            btnUpload.Enabled = false;
            btnCancel.Enabled = true;
            tbUploadFile.Enabled = false;
            btnOpenFile.Enabled = false;
            btnExit.Enabled = false;
        }
        
        /// <summary>
        /// BeginInvoke queues the delegate without waiting, so callers on the worker thread
        /// continue at once; queued delegates run on the UI thread in the order posted.
        /// </summary>
        private void OnUi(MethodInvoker m)
        {
            if (InvokeRequired) BeginInvoke(m); else m();
        }

        // FTP
        private void oFtp_OnProgressEvent(FtpProgressEvent e)
        {
            // The counter is not reset here. Once it passes 100, every later event updates the
            // labels, and before that only the last event does.
            m_nProgressCount++;

            if ((m_nProgressCount > 100) || e.IsLastEvent())
            {
                OnUi(delegate {
                lbSpeed.Text = "Speed: "	+ e.RecvKbps + " KB/s";
                lbRecvSize.Text = e.RecvTotalByte.ToString("#,###")
                    + " / " + m_nCurrentFileSize.ToString("#,###")
                    + " Bytes";
                
                try
                {
                    // Percentage is bytes sent times 100 over file size. For example, 512000 * 100
                    // / 1024000 gives 50. A zero size or a value above 100 throws, and the catch
                    // only traces it, leaving the bar unchanged.
                    pbUpload.Value = (int)(e.RecvTotalByte * 100 / m_nCurrentFileSize);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
                });
            }
        }
        
        // Progressbar Event Handler
        private void m_oProgressTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Wraps the counter so the bar sweeps 0..100 repeatedly while connecting.
            if (m_nProgressCount > 100) m_nProgressCount = 0;

            pbUpload.Value = m_nProgressCount;
            m_nProgressCount++;
        }
        
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The text is set on the UI thread before UploadCancel stops the worker.
            lbProgressText.Text = " canceled...";
            UploadCancel();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer-created components only on an explicit dispose, not on
			// finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PCMConverter));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUploadFile = new weltedex.share.control.CTextBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.lbRecvSize = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbSpeed = new System.Windows.Forms.Label();
            this.pbUpload = new System.Windows.Forms.ProgressBar();
            this.lbProgressText = new System.Windows.Forms.Label();
            this.tbUploadDirectory = new weltedex.share.control.CTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Input File";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "Upload Directory";
            // 
            // tbUploadFile
            // 
            this.tbUploadFile.Location = new System.Drawing.Point(125, 16);
            this.tbUploadFile.Name = "tbUploadFile";
            this.tbUploadFile.Size = new System.Drawing.Size(305, 21);
            this.tbUploadFile.TabIndex = 2;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenFile.ForeColor = System.Drawing.SystemColors.Control;
            this.btnOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.Image")));
            this.btnOpenFile.Location = new System.Drawing.Point(436, 11);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(29, 25);
            this.btnOpenFile.TabIndex = 50;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // lbRecvSize
            // 
            this.lbRecvSize.AutoSize = true;
            this.lbRecvSize.Location = new System.Drawing.Point(115, 60);
            this.lbRecvSize.Name = "lbRecvSize";
            this.lbRecvSize.Size = new System.Drawing.Size(46, 12);
            this.lbRecvSize.TabIndex = 48;
            this.lbRecvSize.Text = "0/0 MB";
            this.lbRecvSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 60);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(94, 12);
            this.label9.TabIndex = 47;
            this.label9.Text = "Received Size :";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSpeed
            // 
            this.lbSpeed.AutoSize = true;
            this.lbSpeed.Location = new System.Drawing.Point(309, 60);
            this.lbSpeed.Name = "lbSpeed";
            this.lbSpeed.Size = new System.Drawing.Size(88, 12);
            this.lbSpeed.TabIndex = 49;
            this.lbSpeed.Text = "Speed: 0 KB/s";
            this.lbSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbUpload
            // 
            this.pbUpload.Location = new System.Drawing.Point(9, 33);
            this.pbUpload.Name = "pbUpload";
            this.pbUpload.Size = new System.Drawing.Size(436, 18);
            this.pbUpload.TabIndex = 46;
            // 
            // lbProgressText
            // 
            this.lbProgressText.AutoSize = true;
            this.lbProgressText.Location = new System.Drawing.Point(12, 19);
            this.lbProgressText.Name = "lbProgressText";
            this.lbProgressText.Size = new System.Drawing.Size(0, 12);
            this.lbProgressText.TabIndex = 45;
            // 
            // tbUploadDirectory
            // 
            this.tbUploadDirectory.Location = new System.Drawing.Point(125, 45);
            this.tbUploadDirectory.Name = "tbUploadDirectory";
            this.tbUploadDirectory.Size = new System.Drawing.Size(305, 21);
            this.tbUploadDirectory.TabIndex = 51;
            this.tbUploadDirectory.Text = "/hd/tone/";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(128, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 12);
            this.label3.TabIndex = 52;
            this.label3.Text = "ex) /hd/tone/";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pbUpload);
            this.groupBox1.Controls.Add(this.lbProgressText);
            this.groupBox1.Controls.Add(this.lbSpeed);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.lbRecvSize);
            this.groupBox1.Location = new System.Drawing.Point(12, 94);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(453, 85);
            this.groupBox1.TabIndex = 53;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Upload";
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(225, 193);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.TabIndex = 54;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(306, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 55;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(387, 193);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 56;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // PCMConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(477, 231);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbUploadDirectory);
            this.Controls.Add(this.btnOpenFile);
            this.Controls.Add(this.tbUploadFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PCMConverter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PCM Converter";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
    }
}
