/*
 * Edits one directory entry that holds the message-box settings as a single umatProps attribute of
 * '&'-joined key=value pairs. The constructor builds that entry's path and gathers the message
 * server connections. SetConfiguration parses the attribute into the controls, and until it runs
 * the controls show their designer defaults. On OK, the form validates the inputs, rebuilds the
 * whole string from every control, and writes it back when something changed. It then asks each
 * server connection to reload. The checkbox handlers enable or disable the dependent controls,
 * both while the user edits and while values load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using weltedex.comm;
using static weltedex.debug.DebugView;
using System.Security.Cryptography;
using weltedex.ldap;
using weltedex.share;
using weltedex.sscp.provider;

namespace weltedex.ui.ums.system {
    /// <summary>
    /// Summary description for UMSGlobalConfigurationFrm.
    /// </summary>
    public class UMSGlobalConfigurationFrm : Form {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Its two buttons, Delete Old Message and Block New Message, are saved as over_quota=0 and
        /// over_quota=1.
        /// </summary>
        private System.Windows.Forms.GroupBox gbOverQuota;
        private System.Windows.Forms.GroupBox gbHttpNotification;
        private weltedex.share.control.CTextBox tbHttpPassword;
        private weltedex.share.control.CTextBox tbHttpId;
        private weltedex.share.control.CTextBox tbServerURL;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbPasswordFailCount;
        /// <summary>
        /// rbVideo starts disabled in the designer, so the user cannot click it. Loading still
        /// selects it for any stored media type other than 1.
        /// </summary>
        private System.Windows.Forms.GroupBox gbMailMediaType;
        private weltedex.share.control.CCheckBox ckbEmailNotification;
        private weltedex.share.control.CRadioButton rbBlockNewMail;
        private weltedex.share.control.CRadioButton rbDeleteOldMail;
        private System.Windows.Forms.Label label5;
        private weltedex.share.control.CTextBox tbVideoLengthMax;
        private weltedex.share.control.CTextBox tbHDDQuota;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CTextBox tbVideoLengthMin;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CTextBox tbAudioLengthMax;
        private System.Windows.Forms.Label label2;
        private weltedex.share.control.CTextBox tbAudioLengthMin;
        private System.Windows.Forms.Label label1;
        private weltedex.share.control.CCheckBox ckbDeleteNotification;
        private weltedex.share.control.CCheckBox ckbAttackMediaFile;
        private weltedex.share.control.CRadioButton rbVideo;
        private weltedex.share.control.CRadioButton rbAudio;
        private weltedex.share.control.CCheckBox ckbAccountBlocking;
        /// <summary>
        /// This box is enabled only while account blocking is checked. Its text is saved as typed,
        /// with no numeric check in Validate.
        /// </summary>
        private weltedex.share.control.CTextBox tbPasswordFailCount;
        private weltedex.share.control.CCheckBox ckbHttpNotification;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Holds the URL, ID and password boxes and their labels, so one Enabled change on the
        /// panel switches them all.
        /// </summary>
        private System.Windows.Forms.Panel pnlHttpNotification; 
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Node for the server being configured. Its DS member gives the directory and the server
        /// connections, and its Forms member gives the owning form that is told when this dialog
        /// closes.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;
        /// <summary>
        /// Path of the single directory entry that SetConfiguration reads and btnOK_Click writes.
        /// </summary>
        private String m_sCurrentPath;
        /// <summary>
        /// Connections used by SSCPSetConfiguration. Stays null when the lookup returned none or
        /// threw.
        /// </summary>
        private SscpUmsProvider[] m_oProviders = null;
        private String m_sSessionIp;

        /// <summary>
        /// Builds the entry path and gathers the server connections. Nothing is read from the
        /// directory here; SetConfiguration does that.
        /// </summary>
        public UMSGlobalConfigurationFrm(weltedex.share.MenuNode oServerNode) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.m_oServerNode = oServerNode;
            // All settings live in one entry whose path is built from a fixed tag of 1 under the
            // global configuration base.
            m_sCurrentPath = Common.GetSearchBaseDnText(
                "umatTag=" +  "1" + ", " + Common.PATH_UMS_GLOBAL_CONFIG);

            try {
                // An empty array leaves m_oProviders null, and saving then skips the server
                // notification.
                SscpUmsProvider [] slp = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnections();
                if( slp.Length > 0 ) {
                    m_oProviders = slp;
                }
            }
            catch( Exception ex )  {
                // A failed lookup only warns and the form still opens. Saving then writes the
                // directory but notifies no server.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if( components != null ) {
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbHttpNotification = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbHttpPassword = new weltedex.share.control.CTextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tbHttpId = new weltedex.share.control.CTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tbServerURL = new weltedex.share.control.CTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.ckbHttpNotification = new weltedex.share.control.CCheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbPasswordFailCount = new weltedex.share.control.CTextBox();
            this.lbPasswordFailCount = new System.Windows.Forms.Label();
            this.ckbAccountBlocking = new weltedex.share.control.CCheckBox();
            this.gbMailMediaType = new System.Windows.Forms.GroupBox();
            this.rbVideo = new weltedex.share.control.CRadioButton();
            this.rbAudio = new weltedex.share.control.CRadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ckbDeleteNotification = new weltedex.share.control.CCheckBox();
            this.ckbAttackMediaFile = new weltedex.share.control.CCheckBox();
            this.ckbEmailNotification = new weltedex.share.control.CCheckBox();
            this.gbOverQuota = new System.Windows.Forms.GroupBox();
            this.rbBlockNewMail = new weltedex.share.control.CRadioButton();
            this.rbDeleteOldMail = new weltedex.share.control.CRadioButton();
            this.tbHDDQuota = new weltedex.share.control.CTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbVideoLengthMax = new weltedex.share.control.CTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbVideoLengthMin = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbAudioLengthMax = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbAudioLengthMin = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlHttpNotification = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.gbHttpNotification.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbMailMediaType.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbOverQuota.SuspendLayout();
            this.pnlHttpNotification.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbHttpNotification);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.gbMailMediaType);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.gbOverQuota);
            this.groupBox1.Controls.Add(this.tbHDDQuota);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbVideoLengthMax);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbVideoLengthMin);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbAudioLengthMax);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbAudioLengthMin);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 474);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Configuration";
            // 
            // gbHttpNotification
            // 
            this.gbHttpNotification.Controls.Add(this.pnlHttpNotification);
            this.gbHttpNotification.Controls.Add(this.ckbHttpNotification);
            this.gbHttpNotification.Location = new System.Drawing.Point(11, 260);
            this.gbHttpNotification.Name = "gbHttpNotification";
            this.gbHttpNotification.Size = new System.Drawing.Size(372, 134);
            this.gbHttpNotification.TabIndex = 41;
            this.gbHttpNotification.TabStop = false;
            this.gbHttpNotification.Text = "     Enable Http Notification";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(98, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(225, 13);
            this.label8.TabIndex = 39;
            this.label8.Text = "ex) http://172.16.1.10/UMS/notify&&";
            // 
            // tbHttpPassword
            // 
            this.tbHttpPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHttpPassword.Location = new System.Drawing.Point(100, 80);
            this.tbHttpPassword.Name = "tbHttpPassword";
            this.tbHttpPassword.PasswordChar = '*';
            this.tbHttpPassword.Size = new System.Drawing.Size(134, 21);
            this.tbHttpPassword.TabIndex = 37;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 83);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(84, 23);
            this.label19.TabIndex = 38;
            this.label19.Text = "Password";
            // 
            // tbHttpId
            // 
            this.tbHttpId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHttpId.Location = new System.Drawing.Point(100, 54);
            this.tbHttpId.Name = "tbHttpId";
            this.tbHttpId.Size = new System.Drawing.Size(134, 21);
            this.tbHttpId.TabIndex = 35;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(240, 84);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 36;
            this.label7.Text = "(optional)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(240, 58);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 12);
            this.label6.TabIndex = 36;
            this.label6.Text = "(optional)";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 57);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(84, 23);
            this.label17.TabIndex = 36;
            this.label17.Text = "ID";
            // 
            // tbServerURL
            // 
            this.tbServerURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServerURL.Location = new System.Drawing.Point(100, 6);
            this.tbServerURL.Name = "tbServerURL";
            this.tbServerURL.Size = new System.Drawing.Size(246, 21);
            this.tbServerURL.TabIndex = 33;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 9);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(84, 23);
            this.label16.TabIndex = 34;
            this.label16.Text = "Server URL";
            // 
            // ckbHttpNotification
            // 
            this.ckbHttpNotification.AutoSize = true;
            this.ckbHttpNotification.Checked = true;
            this.ckbHttpNotification.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbHttpNotification.Location = new System.Drawing.Point(9, 0);
            this.ckbHttpNotification.Name = "ckbHttpNotification";
            this.ckbHttpNotification.Size = new System.Drawing.Size(15, 14);
            this.ckbHttpNotification.TabIndex = 0;
            this.ckbHttpNotification.UseVisualStyleBackColor = true;
            this.ckbHttpNotification.CheckedChanged += new System.EventHandler(this.ckbHttpNotification_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbPasswordFailCount);
            this.groupBox2.Controls.Add(this.lbPasswordFailCount);
            this.groupBox2.Controls.Add(this.ckbAccountBlocking);
            this.groupBox2.Location = new System.Drawing.Point(10, 407);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(373, 51);
            this.groupBox2.TabIndex = 40;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "      Enable Account Blocking";
            // 
            // tbPasswordFailCount
            // 
            this.tbPasswordFailCount.Location = new System.Drawing.Point(161, 20);
            this.tbPasswordFailCount.Name = "tbPasswordFailCount";
            this.tbPasswordFailCount.Size = new System.Drawing.Size(81, 21);
            this.tbPasswordFailCount.TabIndex = 41;
            this.tbPasswordFailCount.Text = "10";
            // 
            // lbPasswordFailCount
            // 
            this.lbPasswordFailCount.AutoSize = true;
            this.lbPasswordFailCount.Location = new System.Drawing.Point(18, 26);
            this.lbPasswordFailCount.Name = "lbPasswordFailCount";
            this.lbPasswordFailCount.Size = new System.Drawing.Size(123, 12);
            this.lbPasswordFailCount.TabIndex = 40;
            this.lbPasswordFailCount.Text = "Password Fail Count";
            // 
            // ckbAccountBlocking
            // 
            this.ckbAccountBlocking.AutoSize = true;
            this.ckbAccountBlocking.Checked = true;
            this.ckbAccountBlocking.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbAccountBlocking.Location = new System.Drawing.Point(11, 0);
            this.ckbAccountBlocking.Name = "ckbAccountBlocking";
            this.ckbAccountBlocking.Size = new System.Drawing.Size(15, 14);
            this.ckbAccountBlocking.TabIndex = 39;
            this.ckbAccountBlocking.UseVisualStyleBackColor = true;
            this.ckbAccountBlocking.CheckedChanged += new System.EventHandler(this.ckbAccountBlocking_CheckedChanged);
            // 
            // gbMailMediaType
            // 
            this.gbMailMediaType.Controls.Add(this.rbVideo);
            this.gbMailMediaType.Controls.Add(this.rbAudio);
            this.gbMailMediaType.Location = new System.Drawing.Point(10, 110);
            this.gbMailMediaType.Name = "gbMailMediaType";
            this.gbMailMediaType.Size = new System.Drawing.Size(202, 61);
            this.gbMailMediaType.TabIndex = 38;
            this.gbMailMediaType.TabStop = false;
            this.gbMailMediaType.Text = "Received Message Media Type";
            // 
            // rbVideo
            // 
            this.rbVideo.AutoSize = true;
            this.rbVideo.Enabled = false;
            this.rbVideo.Location = new System.Drawing.Point(19, 39);
            this.rbVideo.Name = "rbVideo";
            this.rbVideo.Size = new System.Drawing.Size(101, 16);
            this.rbVideo.TabIndex = 1;
            this.rbVideo.TabStop = true;
            this.rbVideo.Text = "Audio + Video";
            this.rbVideo.UseVisualStyleBackColor = true;
            // 
            // rbAudio
            // 
            this.rbAudio.AutoSize = true;
            this.rbAudio.Checked = true;
            this.rbAudio.Location = new System.Drawing.Point(19, 17);
            this.rbAudio.Name = "rbAudio";
            this.rbAudio.Size = new System.Drawing.Size(55, 16);
            this.rbAudio.TabIndex = 0;
            this.rbAudio.TabStop = true;
            this.rbAudio.Text = "Audio";
            this.rbAudio.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ckbDeleteNotification);
            this.groupBox3.Controls.Add(this.ckbAttackMediaFile);
            this.groupBox3.Controls.Add(this.ckbEmailNotification);
            this.groupBox3.Location = new System.Drawing.Point(10, 182);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(373, 61);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "     Enable Email Notification";
            // 
            // ckbDeleteNotification
            // 
            this.ckbDeleteNotification.AutoSize = true;
            this.ckbDeleteNotification.Location = new System.Drawing.Point(19, 41);
            this.ckbDeleteNotification.Name = "ckbDeleteNotification";
            this.ckbDeleteNotification.Size = new System.Drawing.Size(214, 16);
            this.ckbDeleteNotification.TabIndex = 2;
            this.ckbDeleteNotification.Text = "Delete File After Email Notification";
            this.ckbDeleteNotification.UseVisualStyleBackColor = true;
            // 
            // ckbAttackMediaFile
            // 
            this.ckbAttackMediaFile.AutoSize = true;
            this.ckbAttackMediaFile.Checked = true;
            this.ckbAttackMediaFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbAttackMediaFile.Location = new System.Drawing.Point(19, 21);
            this.ckbAttackMediaFile.Name = "ckbAttackMediaFile";
            this.ckbAttackMediaFile.Size = new System.Drawing.Size(138, 16);
            this.ckbAttackMediaFile.TabIndex = 1;
            this.ckbAttackMediaFile.Text = "Attach File To Email";
            this.ckbAttackMediaFile.UseVisualStyleBackColor = true;
            this.ckbAttackMediaFile.CheckedChanged += new System.EventHandler(this.ckbAttackMediaFile_CheckedChanged);
            // 
            // ckbEmailNotification
            // 
            this.ckbEmailNotification.AutoSize = true;
            this.ckbEmailNotification.Checked = true;
            this.ckbEmailNotification.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEmailNotification.Location = new System.Drawing.Point(9, 0);
            this.ckbEmailNotification.Name = "ckbEmailNotification";
            this.ckbEmailNotification.Size = new System.Drawing.Size(15, 14);
            this.ckbEmailNotification.TabIndex = 0;
            this.ckbEmailNotification.UseVisualStyleBackColor = true;
            this.ckbEmailNotification.CheckedChanged += new System.EventHandler(this.ckbEmailNotification_CheckedChanged);
            // 
            // gbOverQuota
            // 
            this.gbOverQuota.Controls.Add(this.rbBlockNewMail);
            this.gbOverQuota.Controls.Add(this.rbDeleteOldMail);
            this.gbOverQuota.Location = new System.Drawing.Point(218, 110);
            this.gbOverQuota.Name = "gbOverQuota";
            this.gbOverQuota.Size = new System.Drawing.Size(165, 61);
            this.gbOverQuota.TabIndex = 10;
            this.gbOverQuota.TabStop = false;
            this.gbOverQuota.Text = "Over HDD Quota";
            // 
            // rbBlockNewMail
            // 
            this.rbBlockNewMail.AutoSize = true;
            this.rbBlockNewMail.Location = new System.Drawing.Point(17, 39);
            this.rbBlockNewMail.Name = "rbBlockNewMail";
            this.rbBlockNewMail.Size = new System.Drawing.Size(141, 16);
            this.rbBlockNewMail.TabIndex = 1;
            this.rbBlockNewMail.TabStop = true;
            this.rbBlockNewMail.Text = "Block New Message";
            this.rbBlockNewMail.UseVisualStyleBackColor = true;
            // 
            // rbDeleteOldMail
            // 
            this.rbDeleteOldMail.AutoSize = true;
            this.rbDeleteOldMail.Checked = true;
            this.rbDeleteOldMail.Location = new System.Drawing.Point(17, 17);
            this.rbDeleteOldMail.Name = "rbDeleteOldMail";
            this.rbDeleteOldMail.Size = new System.Drawing.Size(138, 16);
            this.rbDeleteOldMail.TabIndex = 0;
            this.rbDeleteOldMail.TabStop = true;
            this.rbDeleteOldMail.Text = "Delete Old Message";
            this.rbDeleteOldMail.UseVisualStyleBackColor = true;
            // 
            // tbHDDQuota
            // 
            this.tbHDDQuota.Location = new System.Drawing.Point(229, 72);
            this.tbHDDQuota.Name = "tbHDDQuota";
            this.tbHDDQuota.Size = new System.Drawing.Size(152, 21);
            this.tbHDDQuota.TabIndex = 9;
            this.tbHDDQuota.Text = "30";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "HDD Quota(MB)";
            // 
            // tbVideoLengthMax
            // 
            this.tbVideoLengthMax.Location = new System.Drawing.Point(314, 47);
            this.tbVideoLengthMax.Name = "tbVideoLengthMax";
            this.tbVideoLengthMax.Size = new System.Drawing.Size(67, 21);
            this.tbVideoLengthMax.TabIndex = 7;
            this.tbVideoLengthMax.Text = "60";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(299, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "~";
            // 
            // tbVideoLengthMin
            // 
            this.tbVideoLengthMin.Location = new System.Drawing.Point(229, 47);
            this.tbVideoLengthMin.Name = "tbVideoLengthMin";
            this.tbVideoLengthMin.Size = new System.Drawing.Size(67, 21);
            this.tbVideoLengthMin.TabIndex = 5;
            this.tbVideoLengthMin.Text = "3";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(195, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "Video Message Length(seconds)";
            // 
            // tbAudioLengthMax
            // 
            this.tbAudioLengthMax.Location = new System.Drawing.Point(314, 20);
            this.tbAudioLengthMax.Name = "tbAudioLengthMax";
            this.tbAudioLengthMax.Size = new System.Drawing.Size(67, 21);
            this.tbAudioLengthMax.TabIndex = 3;
            this.tbAudioLengthMax.Text = "60";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(299, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "~";
            // 
            // tbAudioLengthMin
            // 
            this.tbAudioLengthMin.Location = new System.Drawing.Point(229, 21);
            this.tbAudioLengthMin.Name = "tbAudioLengthMin";
            this.tbAudioLengthMin.Size = new System.Drawing.Size(67, 21);
            this.tbAudioLengthMin.TabIndex = 1;
            this.tbAudioLengthMin.Text = "3";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Audio Message Length(seconds)";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(241, 501);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(322, 501);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlHttpNotification
            // 
            this.pnlHttpNotification.Controls.Add(this.label8);
            this.pnlHttpNotification.Controls.Add(this.label16);
            this.pnlHttpNotification.Controls.Add(this.label6);
            this.pnlHttpNotification.Controls.Add(this.tbHttpId);
            this.pnlHttpNotification.Controls.Add(this.tbHttpPassword);
            this.pnlHttpNotification.Controls.Add(this.label7);
            this.pnlHttpNotification.Controls.Add(this.label17);
            this.pnlHttpNotification.Controls.Add(this.tbServerURL);
            this.pnlHttpNotification.Controls.Add(this.label19);
            this.pnlHttpNotification.Location = new System.Drawing.Point(9, 18);
            this.pnlHttpNotification.Name = "pnlHttpNotification";
            this.pnlHttpNotification.Size = new System.Drawing.Size(358, 108);
            this.pnlHttpNotification.TabIndex = 40;
            // 
            // UMSGlobalConfigurationFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 538);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UMSGlobalConfigurationFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Message Box Configuration";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UMSGlobalConfigurationFrm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbHttpNotification.ResumeLayout(false);
            this.gbHttpNotification.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbMailMediaType.ResumeLayout(false);
            this.gbMailMediaType.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gbOverQuota.ResumeLayout(false);
            this.gbOverQuota.PerformLayout();
            this.pnlHttpNotification.ResumeLayout(false);
            this.pnlHttpNotification.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Loads the stored settings into the controls, but only when the entry has a umatProps
        /// attribute. Otherwise the designer defaults stay: lengths 3 to 60, quota 30, fail count
        /// 10, email, attach, blocking and HTTP checked. Pressing OK would save those defaults.
        /// </summary>
        public void SetConfiguration() {
            try {
                // The result maps attribute names to CAttribute values. If it is null, ContainsKey
                // throws a NullReferenceException, which the first catch only logs.
                Hashtable lRetHashTable = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);
                
                if (lRetHashTable.ContainsKey("umatProps")) {                    
                    String sUMATProps = ((CAttribute)lRetHashTable["umatProps"]).Value;
                    
                    // The attribute holds key=value pairs joined by '&'. Saving builds the same
                    // layout, so key names must match between load and save.
                    CAttributeTokenizer mLdapValueTokenizer = new CAttributeTokenizer(sUMATProps, "&");

                    // Each value goes into its box as text with no numeric check here. Validate
                    // checks the four lengths when OK is pressed.
                    this.tbAudioLengthMin.Text = mLdapValueTokenizer.GetKeyByValue("audio_length_min", "=");
                    this.tbAudioLengthMax.Text = mLdapValueTokenizer.GetKeyByValue("audio_length_max", "=");
                    this.tbVideoLengthMin.Text = mLdapValueTokenizer.GetKeyByValue("video_length_min", "=");
                    this.tbVideoLengthMax.Text = mLdapValueTokenizer.GetKeyByValue("video_length_max", "=");

                    // The directory stores the quota in units 1024 times smaller than a megabyte,
                    // and the box shows megabytes. Integer division truncates, so 30720 shows as
                    // 30 and 30000 shows as 29.
                    int iQuota = int.Parse(mLdapValueTokenizer.GetKeyByValue("quota", "=")) / 1024;
                    this.tbHDDQuota.Text = iQuota.ToString();
                    // A stored 0 selects deleting old messages, and any other number selects
                    // blocking new ones. Saving writes only 0 or 1.
                    if (int.Parse(mLdapValueTokenizer.GetKeyByValue("over_quota", "=")) == 0) {
                        this.rbDeleteOldMail.Checked = true;
                    }
                    else {
                        this.rbBlockNewMail.Checked = true;
                    }
 
                    // Only a stored 1 checks the box; 0 or any other number clears it. Setting
                    // Checked raises CheckedChanged only when the value changes. Because the
                    // designer default is checked, a stored 1 raises no event and attach and
                    // delete stay enabled.
                    if (int.Parse(mLdapValueTokenizer.GetKeyByValue("is.notification", "=")) == 1) {
                        this.ckbEmailNotification.Checked = true;
                    }
                    else {
                        this.ckbEmailNotification.Checked = false;
                    }

                    // Same 1-only rule. Clearing this box runs its handler, which disables the
                    // delete option.
                    if (int.Parse(mLdapValueTokenizer.GetKeyByValue("is.attach", "=")) == 1) {
                        this.ckbAttackMediaFile.Checked = true;
                    }
                    else {
                        this.ckbAttackMediaFile.Checked = false;
                    }

                    // Same 1-only rule. Whether this box is enabled is decided by the two handlers
                    // above, not here.
                    if (int.Parse(mLdapValueTokenizer.GetKeyByValue("is.delete", "=")) == 1) {
                        this.ckbDeleteNotification.Checked = true;
                    }
                    else {
                        this.ckbDeleteNotification.Checked = false;
                    }

                    // A stored 1 selects audio only, and any other number selects audio plus
                    // video. Saving writes 2 for the second choice.
                    if (int.Parse(mLdapValueTokenizer.GetKeyByValue("mail_media_type", "=")) == 1) {
                        this.rbAudio.Checked = true;
                    }
                    else {
                        this.rbVideo.Checked = true;
                    }
                    
                    // The two fail-count controls are enabled here as well as in the checkbox
                    // handler. That way they match the loaded state even when Checked does not
                    // change.
                    if (int.Parse(mLdapValueTokenizer.GetKeyByValue("is.pwd.fail", "=")) == 1) {
                        this.ckbAccountBlocking.Checked = true;
                        this.lbPasswordFailCount.Enabled = true;
                        this.tbPasswordFailCount.Enabled = true;
                    }
                    else  {
                        this.ckbAccountBlocking.Checked = false;
                        this.lbPasswordFailCount.Enabled = false;
                        this.tbPasswordFailCount.Enabled = false;
                    }

                    // A stored "0" means no count was entered, because saving writes 0 for an
                    // empty box. In that case the box keeps its designer default of 10.
                    if (mLdapValueTokenizer.GetKeyByValue("pwd_fail_count", "=").CompareTo("0") != 0)
                        tbPasswordFailCount.Text = mLdapValueTokenizer.GetKeyByValue("pwd_fail_count", "=");
                        
                    // Each HTTP key is looked up only when its name appears in the raw attribute
                    // string. When a key is absent, its control keeps the designer default:
                    // notification checked and empty text.
                    if (sUMATProps.Contains("http_notification")) {
                        // Loading 0 clears the default check, and the handler then disables the
                        // HTTP panel.
                        if (int.Parse(mLdapValueTokenizer.GetKeyByValue("http_notification", "=")) == 1) {
                            this.ckbHttpNotification.Checked = true;
                        }
                        else {
                            this.ckbHttpNotification.Checked = false;
                        }
                    }

                    if (sUMATProps.Contains("http_url")) {
                        this.tbServerURL.Text = mLdapValueTokenizer.GetKeyByValue("http_url", "=");
                    }

                    if (sUMATProps.Contains("http_id")) {
                        this.tbHttpId.Text = mLdapValueTokenizer.GetKeyByValue("http_id", "=");
                    }

                    if (sUMATProps.Contains("http_pwd")) {
                        this.tbHttpPassword.Text = mLdapValueTokenizer.GetKeyByValue("http_pwd", "=");
                    }
                }           
            }
            catch( NullReferenceException ex ) {
                // A null reference anywhere in loading is only logged. Controls set before the
                // failure keep their loaded values, and the rest keep their defaults.
                Debug.println( ex.ToString() );
            }
            catch( Exception ex ) {
                // Any other failure shows the message and hands the node and the message to
                // TimeoutRestart. One example is int.Parse on a stored flag that is not a number.
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }    
        }

        /// <summary>
        /// Check field data
        /// </summary>
        /// <returns></returns>
        private bool Validate()  {
            // Checks run in order: empty lengths, non-numeric lengths, max below min, then the
            // URL. Each failure shows a single warning and returns false at once. The quota and
            // fail-count boxes are not checked here.
            if (this.tbAudioLengthMin.Text.Length == 0 || 
                this.tbAudioLengthMax.Text.Length == 0 ||
                this.tbVideoLengthMin.Text.Length == 0 ||
                this.tbVideoLengthMax.Text.Length == 0) {
                MessageBox.Show(this, "Please input message length", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return false;
            }

            if (Common.IsNumeric(this.tbAudioLengthMin.Text) == false ||
                  Common.IsNumeric(this.tbAudioLengthMax.Text) == false ||
                  Common.IsNumeric(this.tbVideoLengthMin.Text) == false ||
                  Common.IsNumeric(this.tbVideoLengthMax.Text) == false) {
                MessageBox.Show(this, "Please input message length number only.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return false;
            }

            // These parses follow the IsNumeric check, so they run only on text that check
            // accepted.
            int iAudioMin = int.Parse(this.tbAudioLengthMin.Text);
            int iAudioMax = int.Parse(this.tbAudioLengthMax.Text);
            int iVideoMin = int.Parse(this.tbVideoLengthMin.Text);
            int iVideoMax = int.Parse(this.tbVideoLengthMax.Text);

            // Equal values pass because only max < min is rejected. For example, 3 and 3 is
            // accepted, while a min of 60 with a max of 3 is refused.
            if (iAudioMax < iAudioMin) {
                MessageBox.Show(this, "Please input audio length max bigger than min.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (iVideoMax < iVideoMin) {
                MessageBox.Show(this, "Please input video length max bigger than min.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The server URL is required only while HTTP notification is on. The ID and password
            // stay optional, as the form labels say.
            if (this.ckbHttpNotification.Checked == true) {
                // Only Length is tested, so a URL made only of spaces passes.
                if (this.tbServerURL.Text.Length == 0) {
                    MessageBox.Show(this, "Please enter to http url.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
 
            return true;
        }

        /// <summary>
        /// Validates, leaves early when nothing changed, builds the full settings string, writes
        /// it, notifies the servers, and closes. Any exception is caught at the end and leaves the
        /// form open.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e) {
            try {
                if (Validate() == false) {
                    return;
                }
              
                // If no control changed, the form closes without writing to the directory or
                // notifying the servers.
                if (Common.isChangedControl(this) == false) {
                    this.Close();
                    return;
                }

                // Passed with lDataModel to isUpdateAttribute, which decides whether the attribute
                // is added to the write.
                ContentType nContentType = ContentType.ctModify;

                Hashtable lRetHashTable = new Hashtable();
                StringBuilder oConfiguration = new StringBuilder();

                // The first pair has no leading '&' and each later pair starts with one. This
                // gives a string such as audio_length_min=3&audio_length_max=60&..., which is the
                // layout SetConfiguration splits.
                oConfiguration.Append("audio_length_min=" + this.tbAudioLengthMin.Text);
                oConfiguration.Append("&audio_length_max=" + this.tbAudioLengthMax.Text);                
                oConfiguration.Append("&video_length_min=" + this.tbVideoLengthMin.Text);
                oConfiguration.Append("&video_length_max=" + this.tbVideoLengthMax.Text);

                // This reverses the load conversion. For example, 30 MB is written as quota=30720.
                int iQuota = int.Parse(this.tbHDDQuota.Text) * 1024;
                // Validate does not check tbHDDQuota, so non-numeric text makes the parse above
                // throw. The general catch then shows the message, and nothing is written.
                oConfiguration.Append("&quota=" + iQuota);                
                // If neither button is checked, no over_quota pair is written at all.
                if (this.rbDeleteOldMail.Checked == true) {
                    oConfiguration.Append("&over_quota=0");
                }
                else if (this.rbBlockNewMail.Checked == true) {
                    oConfiguration.Append("&over_quota=1");
                }
                
                if (this.ckbEmailNotification.Checked == true) {
                    oConfiguration.Append("&is.notification=1");
                }
                else {
                    oConfiguration.Append("&is.notification=0");
                }

                if (this.ckbAttackMediaFile.Checked == true) {
                    oConfiguration.Append("&is.attach=1");
                }
                else {
                    oConfiguration.Append("&is.attach=0");
                }

                if (this.ckbDeleteNotification.Checked == true) {
                    oConfiguration.Append("&is.delete=1");
                }
                else {
                    oConfiguration.Append("&is.delete=0");
                }
                
                // The values here are 1 and 2, not the 0 and 1 used by the other flags. Loading
                // depends on 1 meaning audio.
                if (this.rbAudio.Checked == true) {
                    oConfiguration.Append("&mail_media_type=1");
                }
                else {
                    oConfiguration.Append("&mail_media_type=2");
                }

                if (this.ckbAccountBlocking.Checked == true) {
                    oConfiguration.Append("&is.pwd.fail=1");
                }
                else {
                    oConfiguration.Append("&is.pwd.fail=0");
                }

                // An empty fail-count box is saved as 0, which loading treats as unset.
                if (this.tbPasswordFailCount.Text.Length > 0) {
                    // The text is appended exactly as entered, even while the box is disabled.
                    oConfiguration.Append("&pwd_fail_count=" + this.tbPasswordFailCount.Text);
                } else {
                    oConfiguration.Append("&pwd_fail_count=0");
                }

                if (this.ckbHttpNotification.Checked == true) {
                    oConfiguration.Append("&http_notification=1");
                }
                else {
                    oConfiguration.Append("&http_notification=0");
                }

                // The HTTP fields are written even when HTTP notification is off, so the entered
                // values are kept for later.
                oConfiguration.Append("&http_url=" + this.tbServerURL.Text);
                oConfiguration.Append("&http_id=" + this.tbHttpId.Text);
                oConfiguration.Append("&http_pwd=" + this.tbHttpPassword.Text);

                // This list decides whether the attribute counts as updated. Any control added to
                // the saved string must be added here too, or changing only that control writes
                // nothing.
                weltedex.share.control.IDataModel[] lDataModel = {this.tbAudioLengthMax,
                                                             this.tbAudioLengthMin,
                                                             this.tbVideoLengthMax,
                                                             this.tbVideoLengthMin,
                                                             this.tbHDDQuota,
                                                             this.rbDeleteOldMail,
                                                             this.rbBlockNewMail,
                                                             this.ckbEmailNotification,
                                                             this.ckbAttackMediaFile,
                                                             this.ckbDeleteNotification,
                                                             this.rbAudio,           
                                                             this.ckbAccountBlocking,
                                                             this.tbPasswordFailCount,
                                                             this.tbServerURL,
                                                             this.tbHttpId,
                                                             this.tbHttpPassword,
                                                             this.ckbHttpNotification};
                // When the check fails, the hashtable stays empty and setPropertyMultiValue still
                // receives it.
                if (Common.isUpdateAttribute(nContentType, lDataModel) == true && oConfiguration.Length > 0) {					
                    // The key must be umatProps, the same name SetConfiguration reads back.
                    lRetHashTable.Add("umatProps", new CAttribute("umatProps", oConfiguration.ToString(), false));
                }

                ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, lRetHashTable);
                // The servers are notified only after the directory write returns. If the write
                // throws, no server is notified and the form stays open.
                SSCPSetConfiguration();
                // Close raises FormClosed, whose handler tells the owning form to drop this
                // dialog.
                this.Close(); 
            }
            catch( NullReferenceException ex ) {
                // A null reference is only logged, with no message to the user, and the form stays
                // open.
                Debug.println( ex.ToString() );
            }
            catch( Exception ex ) {
                // The form stays open. If the exception came from SSCPSetConfiguration, the
                // directory write has already happened.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Sends SscpReqUpdateUMSNotify(0) to every connected message server so each one reloads
        /// the settings. When m_oProviders is null, nothing is sent.
        /// </summary>
        private void SSCPSetConfiguration() {
            if (this.m_oProviders != null) {
                // Providers are called in array order. An exception stops the remaining calls and
                // reaches the catch in btnOK_Click, after the directory has already been written,
                // and the form stays open.
                for(int nIndex = 0; nIndex < this.m_oProviders.Length; nIndex++) {
                    SscpUmsProvider    provider = this.m_oProviders[nIndex];   
                    provider.SscpReqUpdateUMSNotify (0);
                }
            }
        }

        /// <summary>
        /// Attaching and deleting only make sense when email notification is on, so both follow
        /// this checkbox.
        /// </summary>
        private void ckbEmailNotification_CheckedChanged(object sender, System.EventArgs e) {
            // Also runs during loading whenever SetConfiguration changes Checked. That keeps
            // attach and delete in step with the loaded email setting.
            if (this.ckbEmailNotification.Checked == true) {
                this.ckbAttackMediaFile.Enabled = true;
                this.ckbDeleteNotification.Enabled = true;
            }
            else {
                this.ckbAttackMediaFile.Enabled = false;
                this.ckbDeleteNotification.Enabled = false;
            }
        }
               
        /// <summary>
        /// Tells the owning form to drop its reference to this dialog when it closes. This runs for
        /// OK, Cancel and the window close button alike.
        /// </summary>
        private void UMSGlobalConfigurationFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            // Guards the cast below, since the dialog may not have a server node.
            if (this.m_oServerNode != null) {
                ((DsForm)this.m_oServerNode.Forms).RemoveUMSGlobalConfigurationFrm();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e) {
            // Closes without writing anything. FormClosed still runs and removes the dialog from
            // the owning form.
            this.Close();
        }

        /// <summary>
        /// Deleting the file after notification depends on the file being attached, so the delete
        /// option follows this checkbox.
        /// </summary>
        private void ckbAttackMediaFile_CheckedChanged(object sender, System.EventArgs e) {
            if (this.ckbAttackMediaFile.Checked == true) {
                this.ckbDeleteNotification.Enabled = true;
            }
            else {
                this.ckbDeleteNotification.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same enable rule that SetConfiguration sets directly while loading.
        /// </summary>
        private void ckbAccountBlocking_CheckedChanged(object sender, System.EventArgs e) {
            if (this.ckbAccountBlocking.Checked == true) {
                this.lbPasswordFailCount.Enabled = true;
                this.tbPasswordFailCount.Enabled = true;
            }
            else {
                this.lbPasswordFailCount.Enabled = false;
                this.tbPasswordFailCount.Enabled = false;
            }
        }

        /// <summary>
        /// Disabling the panel disables the URL, ID and password boxes together. The boxes keep
        /// their text, and it is still saved.
        /// </summary>
        private void ckbHttpNotification_CheckedChanged(object sender, EventArgs e) {
            // While loading, this runs only when the stored http_notification differs from the
            // designer default of checked.
            if (this.ckbHttpNotification.Checked == true) {
                this.pnlHttpNotification.Enabled = true;
            }
            else {
                this.pnlHttpNotification.Enabled = false;
            }
        }
    }
}
