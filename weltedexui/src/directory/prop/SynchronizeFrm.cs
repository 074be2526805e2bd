/*
 * A modal dialog that copies a chosen smart directory onto the destination server whose connection
 * details the constructor receives. The constructor stores those details, builds the controls and
 * fills the combo box with directory entries from an LDAP search, keeping only those whose stored
 * IP matches the server's IP version. Clicking Sync configures an InstallProcess with destination
 * and source details, subscribes OnProgressEvent, then runs the process on a background thread.
 * Progress callbacks are marshalled back to the UI thread to update the caption and bar, and
 * Dispose unsubscribes the handler.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.IO;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;

namespace weltedex.ui.directory.prop
{
    public class SynchronizeFrm : System.Windows.Forms.Form {

        /// <summary>
        /// Menu node of the destination server; its DS object is cast to DServer for the LDAP
        /// search and for the IP version used in filtering.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;

        private string m_sDirHost = "";
        private string m_sDirPort = "";
        private string m_sDirId = "";
        private string m_sDirPassword = "";

        /// <summary>
        /// These defaults are always replaced by the constructor arguments.
        /// </summary>
        private string m_sHttpPort = "80";
        private string m_sHttpId = "root";
        private string m_sHttpPwd = "router";

        private SmartDirectoryClusterFrm m_oParent = null;

        private Thread	oThread = null;
        private InstallProcess oInstallProcess;

        /// <summary>
        /// Set only after oInstallProcess is created in btnSync_Click, so Dispose uses it as the
        /// sign that a receiver is registered and the process reference is non-null.
        /// </summary>
        private DefeatProgressEvent m_oProgressEvent = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSync;
        private SmoothProgressBar.SmoothProgressBar pbProgress;
        private weltedex.share.control.CComboBox cbSmartDirectory;
        private System.Windows.Forms.Label lbPrgressCaption;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Fields must be assigned before LoadSmartDirectoryList runs, since it reads m_oServerNode
        /// and fills the combo box InitializeComponent creates.
        /// </summary>
        public SynchronizeFrm(SmartDirectoryClusterFrm oParent, weltedex.share.MenuNode oServerNode, string sDirHost, string sDirPort, string sDirId, string sDirPassword, string sHttpPort , string sHttpId , string sHttpPwd ) {

            m_oParent = oParent;
            m_sDirHost = sDirHost;
            m_sDirPort = sDirPort;
            m_sDirId = sDirId;
            m_sDirPassword = sDirPassword;

            m_sHttpId = sHttpId;
            m_sHttpPort = sHttpPort;
            m_sHttpPwd = sHttpPwd;

            m_oServerNode = oServerNode;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            LoadSmartDirectoryList();
        }

        protected override void Dispose( bool disposing ) {

            // Unregisters the form from the process so no progress callback reaches controls that
            // are being disposed.
            if( m_oProgressEvent != null) {
                oInstallProcess.RemoveProgressReceiver(m_oProgressEvent);
                oInstallProcess = null;

                m_oProgressEvent = null;
            }

            if( disposing ) {
                if(components != null) {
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
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.cbSmartDirectory = new weltedex.share.control.CComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSync = new System.Windows.Forms.Button();
            this.pbProgress = new SmoothProgressBar.SmoothProgressBar();
            this.lbPrgressCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Source Smart Directory";
            // 
            // cbSmartDirectory
            // 
            this.cbSmartDirectory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSmartDirectory.Location = new System.Drawing.Point(184, 24);
            this.cbSmartDirectory.Name = "cbSmartDirectory";
            this.cbSmartDirectory.Size = new System.Drawing.Size(168, 20);
            this.cbSmartDirectory.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(280, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSync
            // 
            this.btnSync.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSync.Location = new System.Drawing.Point(200, 120);
            this.btnSync.Name = "btnSync";
            this.btnSync.TabIndex = 20;
            this.btnSync.Text = "Sync";
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // pbProgress
            // 
            this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pbProgress.Location = new System.Drawing.Point(24, 80);
            this.pbProgress.Maximum = 100;
            this.pbProgress.Minimum = 0;
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.ProgressBarColor = System.Drawing.Color.Gray;
            this.pbProgress.Size = new System.Drawing.Size(328, 16);
            this.pbProgress.TabIndex = 22;
            this.pbProgress.Value = 0;
            // 
            // lbPrgressCaption
            // 
            this.lbPrgressCaption.AutoSize = true;
            this.lbPrgressCaption.Location = new System.Drawing.Point(24, 64);
            this.lbPrgressCaption.Name = "lbPrgressCaption";
            this.lbPrgressCaption.Size = new System.Drawing.Size(53, 17);
            this.lbPrgressCaption.TabIndex = 24;
            this.lbPrgressCaption.Text = "Ready...";
            // 
            // SynchronizeFrm
            // 
            this.AcceptButton = this.btnSync;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(376, 157);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSync);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbSmartDirectory);
            this.Controls.Add(this.lbPrgressCaption);
            this.Name = "SynchronizeFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronize";
            this.ResumeLayout(false);
        }
		#endregion
          
        /// <summary>
        /// Searches the global path for apocDirectory entries and adds one ListObject per entry;
        /// any exception propagates to the caller, which here is the constructor.
        /// </summary>
        private void LoadSmartDirectoryList() {
            try {

                cbSmartDirectory.Items.Clear();

                ArrayList SmartDirList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=apocDirectory)", weltedex.comm.Common.PATH_GLOBAL);
                for(int i=0; i<SmartDirList.Count ; i++ ) {
                    CLdapEntry oSmartDir = (CLdapEntry) SmartDirList[i];
                    string cur_ip_addr = "";
                    // Entries without apatProps keep an empty IP string, which is still passed to
                    // the version check below.
                    if( oSmartDir.Attributes.ContainsKey("apatProps") ) {
                        string apatProps = ((CAttribute) oSmartDir.Attributes["apatProps"]).Value;
                        CAttributeTokenizer oTokenizer = new CAttributeTokenizer(apatProps, "&");
                        cur_ip_addr = oTokenizer.GetKeyByValue("user.input.ip", "=");
                    }

                    // Skips entries whose IP version differs from the destination server's, so the
                    // user can only pick a compatible source.
                    if( Common.IsValidIPAddress(cur_ip_addr) != ((DServer) m_oServerNode.DS).IpVersion ) {
                        continue;
                    }

                    string sSmartDirName = ((CAttribute) oSmartDir.Attributes["cn"]).Value;
                    // The index stored is the position in the unfiltered search result, so with
                    // entries 0, 1 and 2 where 1 is skipped, the items carry 0 and 2.
                    ListObject Item = new ListObject(i, sSmartDirName, oSmartDir);
                    cbSmartDirectory.Items.Add(Item);
               }

                // Preselects the first entry; with no matches the list stays empty and Sync warns.
                if (cbSmartDirectory.Items.Count > 0)
                    cbSmartDirectory.SelectedIndex = 0;
            }catch(Exception e) {
                throw(e);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)	{
            // While a run is in progress the button aborts the worker and leaves the dialog open;
            // a later click, with no live thread, closes it.
            if(oThread != null && oThread.IsAlive) {
                oThread.Abort();
                oThread = null;
            }else {
                Close();
            }
        }

        private void btnSync_Click(object sender, System.EventArgs e) {
            try {
                if( cbSmartDirectory.SelectedIndex < 0) {
                    cbSmartDirectory.Focus();
                    MessageBox.Show(this, "Select source smart directory", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Disabled before any parsing; the catch below re-enables it if setup fails.
                btnSync.Enabled = false;
                btnCancel.Text = "Cancel";
                lbPrgressCaption.Text = "Ready..";

                // create install process
                oInstallProcess = new InstallProcess(this, m_oServerNode, 1);
                // The thread is created here but started only at the end, after both servers and
                // the progress receiver are set, so no early progress event is missed.
                oThread = new Thread(new ThreadStart(oInstallProcess.Execute));
                oThread.Name = "Smart Directory Synchronize Process";
                // Background so a running synchronization does not keep the application alive when
                // it exits.
                oThread.IsBackground = true;

                // set destination server information
                oInstallProcess.SetDestinationServerInfo(m_sDirHost, Int32.Parse(m_sDirPort), "cn=" + m_sDirId + "," + Common.DN_BASE,
                    m_sDirPassword, Int32.Parse(m_sHttpPort), 21, m_sHttpId, m_sHttpPwd, true, 0);

                // set source server info
                ListObject item = (ListObject) cbSmartDirectory.SelectedItem;
                if(item != null) {
                    string sSynchroHostIP = "";

                    // Fallback values used when the selected entry lacks the matching attribute or
                    // property key.
                    int    sSynchroDirPort = 389;

                    string sSynchroDirId = "Manager";
                    string sSynchroDirPw = "secret";

                    string sSynchroHttpId = "root";
                    string sSynchroHttpPw = "router";

                    int sSynchroHttpPort = 80;

                    if( item.Entry.Attributes.ContainsKey("apatDirPort")) {
                        sSynchroDirPort = Int32.Parse(((CAttribute) item.Entry.Attributes["apatDirPort"]).Value);
                    }

                    if( item.Entry.Attributes.ContainsKey("apatProps") ) {
                        string apatProps = ((CAttribute) item.Entry.Attributes["apatProps"]).Value;
                        // apatProps holds key=value pairs; each key found overrides the fallback
                        // above.
                        CAttributeToken token = new CAttributeToken(apatProps);

                        if( token.Name.ContainsKey("dir.id")) {
                            sSynchroDirId = token.Name["dir.id"].ToString();
                        }

                        if( token.Name.ContainsKey("dir.pwd")) {
                            sSynchroDirPw = token.Name["dir.pwd"].ToString();
                        }

                        if( token.Name.ContainsKey("user.input.ip")) {
                            sSynchroHostIP = token.Name["user.input.ip"].ToString();
                        }

                        if( token.Name.ContainsKey("ctrl.port")) {
                            // A non-numeric ctrl.port throws here and is reported by the catch.
                            sSynchroHttpPort = Int32.Parse(token.Name["ctrl.port"].ToString());
                        }
                        if( token.Name.ContainsKey("ftp.id")) {
                            sSynchroHttpId = token.Name["ftp.id"].ToString();
                        }
                        if( token.Name.ContainsKey("ftp.pwd")) {
                            sSynchroHttpPw = token.Name["ftp.pwd"].ToString();
                        }
                    }

                    // The source DN is built on a fixed base suffix rather than Common.DN_BASE.
                    oInstallProcess.SetSourceServerInfo(sSynchroHostIP, sSynchroDirPort, sSynchroHttpPort, sSynchroHttpId, sSynchroHttpPw,
                        "cn=" + sSynchroDirId + ",dc=minetor,dc=com", sSynchroDirPw );
                }

                m_oProgressEvent = new DefeatProgressEvent(OnProgressEvent);
                oInstallProcess.AddProgressReceiver(m_oProgressEvent);	

                oThread.Start();
            }catch(Exception ex) {
                // Logs the full exception, shows only its message to the user and re-enables Sync
                // so the user can retry.
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnSync.Enabled = true;
            }
        }

        /// <summary>
        /// Returns the dialog's button so code holding a reference to the form can reach it.
        /// </summary>
        public Button GetSyncButton() {
            return btnSync;
        }

        public Button GetCancelButton() {
            return btnCancel;
        }


        /// <summary>
        /// Delegates to the parent cluster form's list.
        /// </summary>
        public System.Collections.ArrayList GetDirectoryList() {
            return m_oParent.GetSmartDirectoryList();
        }

        /// <summary>
        /// Handles progress events raised by the install process and updates the caption and
        /// progress bar.
        /// </summary>
        private void OnProgressEvent(ProgressEvent oEvent) {
            // Events come from the worker thread; the controls are changed on their own (Mono crashes otherwise).
            if (InvokeRequired) { BeginInvoke(new DefeatProgressEvent(OnProgressEvent), new object[] { oEvent }); return; }
            // An empty message keeps the previous caption, so an event may move only the bar.
            if( oEvent.Message.Length > 0) {
                lbPrgressCaption.Text = oEvent.Message;
            }

            // A gauge of -1 means no change; for example 40 sets the bar to 40 within its 0 to 100
            // range.
            if( oEvent.GaugeValue > -1) {
                pbProgress.Value = oEvent.GaugeValue;
            }
        }
    }
}
