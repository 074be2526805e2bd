/*
 * Edits one cluster entry in the directory, with two lists: servers not in the cluster and the
 * ordered cluster members, where the first member is master and the rest are slaves. The
 * constructors fill both lists from directory searches and the stored '&'-joined member ids. OK
 * validates the input and writes the cluster entry. It then rewrites each server profile's
 * cmatUMSClusterId links and sends replication CLI commands to each member over its SSCP
 * connection. Sent and received command counts, the subscribed provider list and the disable flag
 * are shared between the sender and the asynchronous reply handler. That handler closes the dialog
 * once the counts match.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using weltedex.comm;
using weltedex.ldap;
using weltedex.sscp.provider;
using weltedex.sscp.manager;

using static weltedex.debug.DebugView;

namespace weltedex.ui.ums.system.prop
{
    /// <summary>
    /// The form is built by one of two constructors: without a path it adds a new cluster, and with
    /// a path it edits an existing one. Both lists hold MnmItem rows whose Id links them to server
    /// profiles.
    /// </summary>
    public class UMSClusterPropertiesFrm : System.Windows.Forms.Form
    {
        #region private member variables
        /// <summary>
        /// Add mode until the modify constructor runs or the first successful add saves the entry;
        /// the OK handler branches on it to create or update.
        /// </summary>
        private ContentType m_oContentType = ContentType.ctAdd;

        /// <summary>
        /// DN of the cluster entry being edited. It stays empty in add mode until the entry is
        /// created, and then holds the new entry's DN.
        /// </summary>
        String m_sCurrentPath = "";
        /// <summary>
        /// The cluster's umatTag value. It is the id written to, and stripped from, the
        /// cmatUMSClusterId attribute of server profiles.
        /// </summary>
        String m_sCurrentPreferenceId = "";
        
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private RibbonStyle.RibbonMenuButton btnAdd;
        private RibbonStyle.RibbonMenuButton btnDelete;
        private RibbonStyle.RibbonMenuButton btnDown;
        private RibbonStyle.RibbonMenuButton btnUp;
        /// <summary>
        /// Cluster members in saved order. The third column holds the role text, and row order
        /// decides which server is master.
        /// </summary>
        private weltedex.share.control.CListView m_lvPref;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        /// <summary>
        /// Servers not in this cluster. Its rows have only name and IP columns, and moving a row to
        /// the member list removes it here.
        /// </summary>
        private weltedex.share.control.CListView m_lvUMS;
        private System.Windows.Forms.ColumnHeader m_ColCmName;
        private System.Windows.Forms.ColumnHeader m_ColCmIP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CTextBox tbDescription;
        private System.Windows.Forms.Label label2;
        private weltedex.share.control.CTextBox tbName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenu cmUMS;
        private System.Windows.Forms.MenuItem miProperties;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Starts checked. It is unchecked when a status reply reports "disable" or when a member
        /// cannot be reached.
        /// </summary>
        private weltedex.share.control.CCheckBox ckbEnableReplication;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Raw stored member list as loaded in modify mode, before it is split into ids.
        /// </summary>
        String m_sOldMsList = "";
        /// <summary>
        /// Name loaded from the entry, or the name just saved. The duplicate-name check is skipped
        /// while the text box still equals it.
        /// </summary>
        String m_sOldName = "";

        /// <summary>
        /// Parent frame whose list view receives the new row on add and the updated name and
        /// description on modify.
        /// </summary>
        UMSClusterFrm m_oFrame;
        /// <summary>
        /// Its DS is cast to DServer to reach both the directory connection (Ldap) and the SSCP
        /// connector.
        /// </summary>
        weltedex.share.MenuNode m_oServerNode;
        String m_sCLI_Id;

        /// <summary>
        /// Number of counted commands sent in the current round: one per member for a status query,
        /// or one per enable or disable command.
        /// </summary>
        int m_nSendClusterCount = 0;
        /// <summary>
        /// Counted replies received in the current round. A round ends when this equals
        /// m_nSendClusterCount, and both counters are then reset to zero.
        /// </summary>
        int m_nRecvClusterCount = 0;

        /// <summary>
        /// Looked up by a reply's session IP to name a failing server in the warning text. It is
        /// cleared at the end of each set round.
        /// </summary>
        Hashtable m_oServerHash = new Hashtable();
        /// <summary>
        /// Every provider this dialog subscribed to, kept so that each of them can be unsubscribed
        /// when a round ends or fails.
        /// </summary>
        ArrayList m_oProviders = new ArrayList();
        /// <summary>
        /// Collects failure lines across replies in one set round. It is shown once and then
        /// emptied.
        /// </summary>
        StringBuilder oSbFailMessage = new StringBuilder();

        /// <summary>
        /// Command kinds passed to SendSscpUMSServer: a status query or a configuration push.
        /// </summary>
        private const int SSCP_GET_ENABLE_REPLICATION = 0;
        private const int SSCP_SET_REPLICATION_INFO = 1;

        /// <summary>
        /// Guards the checkbox change so that it happens only once per status round. It is reset
        /// whenever the counters are reset.
        /// </summary>
        bool m_bIsDisable = false;
        #endregion

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, and then lets the Form base
        /// release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAdd = new RibbonStyle.RibbonMenuButton();
            this.btnDelete = new RibbonStyle.RibbonMenuButton();
            this.btnDown = new RibbonStyle.RibbonMenuButton();
            this.btnUp = new RibbonStyle.RibbonMenuButton();
            this.cmUMS = new System.Windows.Forms.ContextMenu();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lvUMS = new weltedex.share.control.CListView();
            this.m_ColCmName = new System.Windows.Forms.ColumnHeader();
            this.m_ColCmIP = new System.Windows.Forms.ColumnHeader();
            this.m_lvPref = new weltedex.share.control.CListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.ckbEnableReplication = new weltedex.share.control.CCheckBox();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.tbName = new weltedex.share.control.CTextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(267, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 63;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(187, 287);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 62;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(258, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(194, 12);
            this.label3.TabIndex = 54;
            this.label3.Text = "Unified Messaging Server Cluster";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(157, 12);
            this.label4.TabIndex = 55;
            this.label4.Text = "Unified Messaging Servers";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 52;
            this.label2.Text = "Description";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 50;
            this.label1.Text = "Cluster Name";
            // 
            // btnAdd
            // 
            this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NO;
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.FadingSpeed = 20;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.RIGHT;
            this.btnAdd.Image = global::Properties.Resources.forward;
            this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.LEFT;
            this.btnAdd.ImageOffset = 2;
            this.btnAdd.IsPressed = false;
            this.btnAdd.KeepPress = false;
            this.btnAdd.Location = new System.Drawing.Point(227, 85);
            this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Radius = 8;
            this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NEVER;
            this.btnAdd.Size = new System.Drawing.Size(22, 22);
            this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NotSplit;
            this.btnAdd.SplitDistance = 0;
            this.btnAdd.TabIndex = 59;
            this.btnAdd.Title = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NO;
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete.FadingSpeed = 20;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.RIGHT;
            this.btnDelete.Image = global::Properties.Resources.back;
            this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.LEFT;
            this.btnDelete.ImageOffset = 2;
            this.btnDelete.IsPressed = false;
            this.btnDelete.KeepPress = false;
            this.btnDelete.Location = new System.Drawing.Point(227, 108);
            this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Radius = 8;
            this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NEVER;
            this.btnDelete.Size = new System.Drawing.Size(22, 22);
            this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NotSplit;
            this.btnDelete.SplitDistance = 0;
            this.btnDelete.TabIndex = 58;
            this.btnDelete.Title = "";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NO;
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnDown.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnDown.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDown.FadingSpeed = 20;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.RIGHT;
            this.btnDown.Image = global::Properties.Resources.down;
            this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.LEFT;
            this.btnDown.ImageOffset = 2;
            this.btnDown.IsPressed = false;
            this.btnDown.KeepPress = false;
            this.btnDown.Location = new System.Drawing.Point(498, 15);
            this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDown.Name = "btnDown";
            this.btnDown.Radius = 8;
            this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NEVER;
            this.btnDown.Size = new System.Drawing.Size(22, 22);
            this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NotSplit;
            this.btnDown.SplitDistance = 0;
            this.btnDown.TabIndex = 61;
            this.btnDown.Title = "";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NO;
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnUp.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnUp.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUp.FadingSpeed = 20;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.RIGHT;
            this.btnUp.Image = global::Properties.Resources.go_up;
            this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.LEFT;
            this.btnUp.ImageOffset = 2;
            this.btnUp.IsPressed = false;
            this.btnUp.KeepPress = false;
            this.btnUp.Location = new System.Drawing.Point(474, 15);
            this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Radius = 8;
            this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NEVER;
            this.btnUp.Size = new System.Drawing.Size(22, 22);
            this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NotSplit;
            this.btnUp.SplitDistance = 0;
            this.btnUp.TabIndex = 60;
            this.btnUp.Title = "";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // cmUMS
            // 
            this.cmUMS.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miProperties});
            // 
            // miProperties
            // 
            this.miProperties.Index = 0;
            this.miProperties.Text = "Properties";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnDown);
            this.groupBox1.Controls.Add(this.m_lvUMS);
            this.groupBox1.Controls.Add(this.btnUp);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.m_lvPref);
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Location = new System.Drawing.Point(13, 69);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(534, 183);
            this.groupBox1.TabIndex = 65;
            this.groupBox1.TabStop = false;
            // 
            // m_lvUMS
            // 
            this.m_lvUMS.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColCmName,
            this.m_ColCmIP});
            this.m_lvUMS.FullRowSelect = true;
            this.m_lvUMS.GridLines = true;
            this.m_lvUMS.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvUMS.IsSubItemNotChanged = false;
            this.m_lvUMS.Location = new System.Drawing.Point(18, 41);
            this.m_lvUMS.Name = "m_lvUMS";
            this.m_lvUMS.Size = new System.Drawing.Size(200, 128);
            this.m_lvUMS.TabIndex = 56;
            this.m_lvUMS.UseCompatibleStateImageBehavior = false;
            this.m_lvUMS.View = System.Windows.Forms.View.Details;
            this.m_lvUMS.DoubleClick += new System.EventHandler(this.btnAdd_Click);
            // 
            // m_ColCmName
            // 
            this.m_ColCmName.Text = "Name";
            this.m_ColCmName.Width = 80;
            // 
            // m_ColCmIP
            // 
            this.m_ColCmIP.Text = "IP";
            this.m_ColCmIP.Width = 115;
            // 
            // m_lvPref
            // 
            this.m_lvPref.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.m_lvPref.FullRowSelect = true;
            this.m_lvPref.GridLines = true;
            this.m_lvPref.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvPref.IsSubItemNotChanged = false;
            this.m_lvPref.Location = new System.Drawing.Point(258, 41);
            this.m_lvPref.Name = "m_lvPref";
            this.m_lvPref.Size = new System.Drawing.Size(263, 128);
            this.m_lvPref.TabIndex = 57;
            this.m_lvPref.UseCompatibleStateImageBehavior = false;
            this.m_lvPref.View = System.Windows.Forms.View.Details;
            this.m_lvPref.SelectedIndexChanged += new System.EventHandler(this.m_lvPref_SelectedIndexChanged);
            this.m_lvPref.DoubleClick += new System.EventHandler(this.btnDelete_Click);
            this.m_lvPref.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvPref_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "IP";
            this.columnHeader2.Width = 115;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "";
            // 
            // ckbEnableReplication
            // 
            this.ckbEnableReplication.AutoSize = true;
            this.ckbEnableReplication.Checked = true;
            this.ckbEnableReplication.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbEnableReplication.Location = new System.Drawing.Point(31, 262);
            this.ckbEnableReplication.Name = "ckbEnableReplication";
            this.ckbEnableReplication.Size = new System.Drawing.Size(129, 16);
            this.ckbEnableReplication.TabIndex = 67;
            this.ckbEnableReplication.Text = "Enable Replication";
            this.ckbEnableReplication.UseVisualStyleBackColor = true;
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(142, 39);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(392, 21);
            this.tbDescription.TabIndex = 53;
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(142, 11);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(392, 21);
            this.tbName.TabIndex = 51;
            // 
            // UMSClusterPropertiesFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(559, 328);
            this.Controls.Add(this.ckbEnableReplication);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label1);
            this.Name = "UMSClusterPropertiesFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unified Messaging Server Cluster Properties";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region Constructors
        /// <summary>
        /// Builds the dialog for a new cluster. The directory list is loaded before anything else
        /// because the modify constructor matches stored member ids against these rows.
        /// </summary>
        public UMSClusterPropertiesFrm(UMSClusterFrm oFrame, weltedex.share.MenuNode oServerNode)
        {
            try
            {
                m_oFrame = oFrame;
                m_oServerNode = oServerNode;

                // Controls must exist before LoadUMSList adds rows to m_lvUMS.
                InitializeComponent();
                LoadUMSList();

                m_lvPref.addedItems();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Opens an existing cluster entry at sPath. The chained constructor has already filled the
        /// server list, so stored members can be moved out of it in their saved order.
        /// </summary>
        public UMSClusterPropertiesFrm(UMSClusterFrm oFrame, weltedex.share.MenuNode oServerNode, String sPath):this(oFrame, oServerNode)
        {
            // Set after the chained constructor returns, so LoadUMSList has already run in add
            // mode, which does not depend on these fields.
            m_sCurrentPath = sPath;
            m_oContentType = ContentType.ctModify;
   
            try
            {
                // Each attribute is read only if present, so a missing attribute leaves its
                // default in place.
                Hashtable htServer = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);
                
                // key attribute
                if (htServer.ContainsKey("umatTag"))
                {
                    // Needed later by OK, which matches and writes this id in the server profiles'
                    // cmatUMSClusterId values.
                    m_sCurrentPreferenceId = ((CAttribute)htServer["umatTag"]).Value;
                } // if

                // naming
                if (htServer.ContainsKey("cn"))
                {
                    this.tbName.Text = ((CAttribute)htServer["cn"]).Value;
                    // Recorded so that saving under the unchanged name does not trip the
                    // duplicate-name check.
                    m_sOldName = this.tbName.Text;
                }

                if (htServer.ContainsKey("description"))
                {
                    this.tbDescription.Text = ((CAttribute)htServer["description"]).Value;
                }

                // server list - for member order
                if (htServer.ContainsKey("umatUMSList"))
                {
                    // The stored member list is a '&'-joined string of server ids; its order
                    // defines the roles. For example "7&3" makes server 7 master and server 3
                    // slave.
                    String sRules = ((CAttribute)htServer["umatUMSList"]).Value;
                    m_sOldMsList = sRules;

                    // Each element is compared against the Id of the directory rows loaded
                    // earlier.
                    String[] convert = m_sOldMsList.Split('&');

                    String listtype="";

                    // This walks the stored ids in order, not the directory rows, so the member
                    // list keeps the saved order. An id with no matching directory row is skipped
                    // silently.
                    for (int i = 0; i < convert.Length; i++)
                    {
                        for (int j = 0; j < this.m_lvUMS.Items.Count; j++)
                        {
                            weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.m_lvUMS.Items[j];
                            if (oItem.Id.CompareTo(convert[i]) == 0)
                            {
                                // Position in the stored list sets the role: index 0 is master and
                                // every later index is slave.
                                if (i == 0)
                                {
                                    listtype = "master";
                                }
                                else
                                {
                                    listtype = "slave";
                                }

                                // The member row copies name and IP and adds the role column. The
                                // Id is copied separately because the constructor takes only the
                                // column data and the entry.
                                String[] data = { oItem.SubItems[0].Text, oItem.SubItems[1].Text, listtype };
                                weltedex.share.MnmItem item = new weltedex.share.MnmItem(data, oItem.Entry);
                                item.Id = oItem.Id;

                                // 추가...
                                this.m_lvPref.Items.Add(item);
                                // List 에서 제거...
                                this.m_lvUMS.Items.Remove(oItem);

                                // Stops after the first match, because the row has just been
                                // removed from the collection being scanned.
                                break;
                            }
                        }
                    }
                } // if
                // A failed replication status query is only logged, so the dialog still opens when
                // a member cannot be reached.
                try
                {
                    // Sent after the member list is built, because SendSscpUMSServer walks
                    // m_lvPref to pick which servers to query.
                    SendSscpUMSServer(SSCP_GET_ENABLE_REPLICATION);
                }
                catch (Exception err) 
                {
                    Debug.println(err.ToString());
                }
                this.m_lvPref.addedItems();
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion

        #region User-defined methods
        /// <summary>
        /// Fills the left list with every directory device of model type 13. Each row carries its
        /// entry and an Id used to match cluster members.
        /// </summary>
        private void LoadUMSList()
        {
            try
            {
                // retrieve all ums list
                String sqlfilter = "(&(objectClass=apocDevice)(apatModelT=" + 13 + "))";
                // Searches under the devices base; each result is a CLdapEntry whose attributes
                // are keyed by name.
                ArrayList alList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sqlfilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));

                // Two columns only: rows in the available list carry no role.
                String[] data = new String[2];
                String id = "";
                String name = "";
                String ip = "";

                for (int i = 0; i < alList.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)alList[i];

                    // The Id starts as the device tag. It is replaced by the profile reference's
                    // RDN value when one exists, so member ids are profile ids rather than device
                    // tags.
                    id = ((CAttribute)entry.Attributes["apatTag"]).Value;
                    // apatTag and cn are read without a presence check, so every matched entry has
                    // to carry both.
                    name = ((CAttribute)entry.Attributes["cn"]).Value;

                    // if ipv4
                    if (entry.Attributes.ContainsKey("apatIpAddress"))
                    {
                        // When both address attributes exist, the IPv4 address wins because the
                        // IPv6 branch is an else.
                        ip = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
                    }
                    // else if ipv6
                    else if (entry.Attributes.ContainsKey("apatIp6Address"))
                    {
                        ip = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
                    }

                    if (entry.Attributes.ContainsKey("umatProfileRef"))
                    {
                        // The same Id is later used to build the profile DN "apatTag=<id>," under
                        // the profiles path, so it must equal that profile's tag.
                        id = Common.GetRdnValue(((CAttribute)entry.Attributes["umatProfileRef"]).Value);
                    }

                    // The same data array is reused for every row. This relies on MnmItem taking
                    // the strings at construction.
                    data[0] = name;
                    data[1] = ip;

                    weltedex.share.MnmItem newItem = new weltedex.share.MnmItem(data, entry);
                    // Id is set after construction because MnmItem takes only column data and the
                    // entry.
                    newItem.Id = id;

                    this.m_lvUMS.Items.Add(newItem);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which shows one warning: empty name,
        /// then special characters, then no members, then a duplicate name.
        /// </summary>
        private bool IsValidateInputField()
        {
            // name - required
            if (this.tbName.Text.Length == 0)
            { 
                // An empty name is rejected before the character check runs.
                MessageBox.Show(this, "Please enter to perference profile name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if(Common.IsSpecificChar(this.tbName.Text))
            {
                // Common.IsSpecificChar decides which characters count, and the message lists the
                // ones the user is told about.
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a cluster profile!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // At least one member is required; the upper limit of two is enforced later in the OK
            // handler.
            if (m_lvPref.Items.Count == 0)
            {
                MessageBox.Show(this, "Please enter to Unified Messaging Server groups.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // check name
            if (m_sOldName.CompareTo(this.tbName.Text) != 0 &&
                Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_UMS_PREFERENCE, "cn", this.tbName.Text))
            {
                // In add mode m_sOldName is empty, so any non-empty name is checked against the
                // existing cluster names.
                MessageBox.Show(this, "Already exist same name '" + this.tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }
        #endregion
        
        #region Event handlers
        /// <summary>
        /// Saves the cluster and then reconciles the member links. In order, it writes the cluster
        /// entry, removes this cluster's id from every non-member, adds the id to every member,
        /// touches the last-modified marker, and finally pushes replication settings to the
        /// servers.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Validation failures have already shown a warning, so nothing more happens here.
                if (IsValidateInputField())
                {
                    // If no control changed, the dialog closes with no directory or server
                    // traffic.
                    if (!Common.isChangedControl(this))
                    {
                        // Common.isChangedControl decides whether anything was edited. If nothing
                        // was, no validation result matters beyond this point.
                        Close();
                        return;
                    }

                    // At most two members are accepted. Replication further requires exactly two.
                    if (m_lvPref.Items.Count > 2)
                    {
                        // The member limit is checked before any attribute is built or written.
                        MessageBox.Show(this, "Can't register ums server in cluster more than 3.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Gathers only the attributes to send. In modify mode they go to
                    // setPropertyMultiValue, and in add mode they become the new entry's
                    // attributes.
                    Hashtable oAttributes = new Hashtable();

                    StringBuilder sUMSId = new StringBuilder();
                    // Member ids are joined with '&' in list order, matching the format parsed
                    // when the dialog opens. For example, ids 7 then 3 give "7&3".
                    for (int i = 0; i < m_lvPref.Items.Count; i++)
                    {
                        if (i > 0)
                            sUMSId.Append("&");
                        // Ids are the profile ids set in LoadUMSList, not row positions.
                        sUMSId.Append(((weltedex.share.MnmItem)this.m_lvPref.Items[i]).Id);
                    }

                    // ums list
                    if (Common.isUpdateAttribute(m_oContentType, this.m_lvPref))
                    {
                        // Whether the list counts as changed is left to Common.isUpdateAttribute,
                        // given the current mode.
                        oAttributes.Add("umatUMSList", new CAttribute("umatUMSList", sUMSId.ToString(), false));
                    }

                    // naming
                    if (Common.isUpdateAttribute(m_oContentType, this.tbName))
                    {
                        oAttributes.Add("cn", new CAttribute("cn", this.tbName.Text, true));
                    }

                    // description
                    if (Common.isUpdateAttribute(m_oContentType, this.tbDescription))
                    {
                        // On modify, an emptied description deletes the attribute instead of
                        // storing an empty value. On add, an empty description is simply left out.
                        if (this.tbDescription.Text.Length > 0)
                        {
                            oAttributes.Add("description", new CAttribute("description", this.tbDescription.Text, false));
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            // Built with a modification type instead of a value, so the directory
                            // removes the attribute.
                            oAttributes.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
                        }
                    }
                    StringBuilder sbSendItems = new StringBuilder();

                    // umatProps is built from each member row's list Index, joined with '&'. For
                    // two rows this gives "0&1".
                    for (int i = 0; i < this.m_lvPref.Items.Count; i++)
                    {
                        if (sbSendItems.Length == 0)
                        {
                            // Index is the row's position in m_lvPref, so for n members this is
                            // always 0 to n-1 in order, whatever servers are chosen.
                            sbSendItems.Append(((weltedex.share.MnmItem)this.m_lvPref.Items[i]).Index);
                        }
                        else
                        {
                            sbSendItems.Append("&" + ((weltedex.share.MnmItem)this.m_lvPref.Items[i]).Index);
                        }
                    }
                    if (sbSendItems.Length > 0)
                    {
                        // Always added when there is at least one member, unlike the attributes
                        // above, which depend on a change check.
                        oAttributes.Add("umatProps", new CAttribute("umatProps", sbSendItems.ToString()));
                    }
                    
                    // create or update.
                    if (m_oContentType == ContentType.ctAdd)
                    {
                        // add id 
                        String uid = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE), "(umatTag=*)", "umatTag");

                        // The new tag becomes this cluster's id for the profile link passes below
                        // and for later saves.
                        m_sCurrentPreferenceId = uid;
                        m_sCLI_Id = m_sCurrentPreferenceId;
                        oAttributes.Add("umatTag", new CAttribute("umatTag", uid, true));
                        // Creates the entry under the preference base with umatTag as the naming
                        // attribute and umocMailCluster as the object class.
                        CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE),
                            "umatTag", uid, "umocMailCluster", oAttributes);

                        // The first column of the new row in the parent list is a running number:
                        // with 4 rows already there, it shows "5".
                        String[] data = { (m_oFrame.GetLvControl().Items.Count + 1).ToString(), this.tbName.Text, this.tbDescription.Text };
                        weltedex.share.MnmItem oItem = new weltedex.share.MnmItem(data, entry);
                        // The parent list gets the new row at once, so it is visible without a
                        // reload.
                        m_oFrame.GetLvControl().Items.Add(oItem);

                        // The entry now exists, so a later OK press updates it instead of adding again.
                        m_oFrame.GetLvControl().SelectedItems.Clear();
                        oItem.Selected = true;
                        // Later saves in this dialog use this DN with setPropertyMultiValue.
                        m_sCurrentPath = entry.getDn();
                        m_sOldName = this.tbName.Text;
                        m_oContentType = ContentType.ctModify;
                    }
                    else if (m_oContentType == ContentType.ctModify)
                    {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oAttributes);

                        // This assumes the parent list still has the edited cluster selected. The
                        // tag read here becomes the id sent in replication setup.
                        weltedex.share.MnmItem item = (weltedex.share.MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
                        // The parent row is updated in place so its name and description columns
                        // match what was just saved.
                        if (item != null)
                        {
                            // The tag comes from the selected row's stored entry, not from the
                            // dialog's fields.
                            m_sCLI_Id = ((CAttribute)item.Entry.Attributes["umatTag"]).Value;
                            item.SubItems[1].Text = this.tbName.Text;
                            item.SubItems[2].Text = this.tbDescription.Text;
                        }
                    }
                    
                    // Servers left in the available list may have been members before. This
                    // cluster's id is stripped from their cmatUMSClusterId values, and any ids for
                    // other clusters are kept.
                    for (int i = 0; i < this.m_lvUMS.Items.Count; i++)
                    {
                        // Every row in the available list is visited, including servers that were
                        // never members, so each one costs a read and a remove.
                        String sID = ((weltedex.share.MnmItem)this.m_lvUMS.Items[i]).Id;
                        
                        // The relative DN is built from the profile id and then resolved against
                        // the search base by GetSearchBaseDnText.
                        String dn = "apatTag=" + sID + "," + Common.PATH_UMS_PROFILES;

                        // Reads all attributes of the profile; cmatUMSClusterId may hold ids of
                        // several clusters.
                        Hashtable oProps = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(dn));

                        ArrayList sListIds = new ArrayList();
                        if (oProps.ContainsKey("cmatUMSClusterId"))
                        {
                            sListIds = ((CAttribute)oProps["cmatUMSClusterId"]).getValues();
                        }

                        for (int j = 0; j < sListIds.Count; j++)
                        {
                            if (sListIds[j].ToString().CompareTo(m_sCurrentPreferenceId) == 0)
                            {
                                // Only values equal to this cluster's id are dropped.
                                sListIds.RemoveAt(j);
                            }
                        }

                        // The whole attribute is removed first and then rewritten with the
                        // remaining ids. When no ids remain, the attribute stays absent.
                        ArrayList oRemoveAttrs = new ArrayList();
                        // Removes the attribute name itself, so all its values go before the
                        // rewrite below.
                        oRemoveAttrs.Add("cmatUMSClusterId");
                        ((DServer)m_oServerNode.DS).Ldap.removeProperties(Common.GetSearchBaseDnText(dn), oRemoveAttrs);

                        // Writing an empty list is avoided; the attribute stays removed.
                        if (sListIds.Count > 0)
                        {
                            Hashtable attrps = new Hashtable();
                            attrps.Add("cmatUMSClusterId", new CAttribute("cmatUMSClusterId", sListIds, false));
                            ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(Common.GetSearchBaseDnText(dn), attrps);
                        }
                    }

                    // Runs after the removal pass. Each current member gets this cluster's id
                    // appended to its cmatUMSClusterId values.
                    for (int i = 0; i < this.m_lvPref.Items.Count; i++)
                    {
                        // Members are processed after non-members, so a server that appears in
                        // both passes ends up linked.
                        String sID = ((weltedex.share.MnmItem)this.m_lvPref.Items[i]).Id;
                        
                        String dn = "apatTag=" + sID + "," + Common.PATH_UMS_PROFILES;

                        Hashtable oProps = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(dn));

                        ArrayList sListIds = new ArrayList();
                        if (oProps.ContainsKey("cmatUMSClusterId"))
                        {
                            sListIds = ((CAttribute)oProps["cmatUMSClusterId"]).getValues();
                        }
                        // The Contains check keeps a profile from getting this cluster's id twice
                        // when it was already a member.
                        if (!sListIds.Contains(m_sCurrentPreferenceId))
                        {
                            sListIds.Add(m_sCurrentPreferenceId);
                        }
                        Hashtable attrps = new Hashtable();
                        // The full value list, with any other clusters' ids, is written back in
                        // one call.
                        attrps.Add("cmatUMSClusterId", new CAttribute("cmatUMSClusterId", sListIds, false));
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(Common.GetSearchBaseDnText(dn), attrps);
                    }
                    
                    

                    // Runs once, after all profile writes, on the preference base DN.
                    Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE));

                    // Server commands go out only after all directory writes. When replies arrive,
                    // the reply handler closes the dialog.
                    SendSscpUMSServer(SSCP_SET_REPLICATION_INFO);
                    
             
                }
            }
            catch (Exception err)
            {
                // Any exception from the directory writes or the send step lands here. The dialog
                // stays open, and Common.Main.TimeoutRestart gets the server node and message.
                MessageBox.Show(err.Message);
                Common.Main.TimeoutRestart(m_oServerNode, err.Message);
            }
        }

        /// <summary>
        /// Sends CLI commands to every member over its management connection: either a replication
        /// status query, or the replication config and on/off switch. m_nSendClusterCount counts
        /// the commands whose replies the handler must collect before it finishes.
        /// </summary>
        private void SendSscpUMSServer(int nSscpType)
        {
            // This check runs before any provider is touched, so no subscription is made when it
            // fails.
            if (nSscpType == SSCP_SET_REPLICATION_INFO)
            {
                if (ckbEnableReplication.Checked)
                {
                    // Enabling replication needs exactly two members. Otherwise the dialog closes
                    // without contacting any server.
                    if (!(m_lvPref.Items.Count == 2))
                    {
                        // By this point the directory writes in OK have already completed; only
                        // the server push is skipped.
                        MessageBox.Show(this, "Can't enable replication service.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                        return;
                    }
                }
            }
            // Rows are walked in list order, so i is both the member's position and its role: 0
            // for master.
            for (int i = 0; i < m_lvPref.Items.Count; i++)
            {
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)m_lvPref.Items[i];
                // The member's IP is taken from its second column and is also the key used to find
                // its SSCP connection.
                string ip = item.SubItems[1].Text;
                // The connector returns a provider for that IP, or null, which is handled like a
                // disconnected one below.
                SscpUmsProvider oSscpUmsProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(ip);
                if (oSscpUmsProvider != null)
                {
                    // The handler is subscribed even when the connection is down, so the failure
                    // branch below can unsubscribe every provider gathered so far.
                    oSscpUmsProvider.OnSscpReceived += new SscpReceivedHandler(oProvider_OnSscpReceived);
                    // The provider is recorded so that every exit path can remove the same
                    // handler.
                    m_oProviders.Add(oSscpUmsProvider);
                }
                // Commands go only to connected providers; a null or disconnected provider takes
                // the failure branch.
                if (oSscpUmsProvider != null && oSscpUmsProvider.isConnected())
                {
                    if (nSscpType == SSCP_SET_REPLICATION_INFO)
                    {
                        if (ckbEnableReplication.Checked && m_lvPref.Items.Count == 2)
                        {
                            string sIp = "";

                            // Each member is told its peer's IP: member 0 gets member 1's address
                            // and member 1 gets member 0's. Its own list index goes with it, so 0
                            // marks the master.
                            if (i == 0)
                            {
                                // With two members, member 0 is sent member 1's IP, and the
                                // reverse for member 1.
                                sIp = ((weltedex.share.MnmItem)this.m_lvPref.Items[1]).SubItems[1].Text;
                            }
                            else
                            {
                                sIp = ((weltedex.share.MnmItem)this.m_lvPref.Items[0]).SubItems[1].Text;
                            }                           

                            // Sent as "rep-cfg <peer ip> <index> xml". Its reply is not counted,
                            // so it cannot end the round.
                            oSscpUmsProvider.beginSendCli("rep-cfg " + sIp + " " + i + " xml");

                        }  
                        string sAble = "";
                        
                        if (ckbEnableReplication.Checked)
                        { 
                            if (m_lvPref.Items.Count == 2)
                            {
                                sAble = "enable";
                                // The enable command is followed by a "write" command on the same
                                // connection, for each member.
                                oSscpUmsProvider.beginSendCli("replication " + sAble + " xml");
                                oSscpUmsProvider.beginSendCli("write");

                                // Each enable or disable counts once. The "write" command that
                                // follows it is not counted, because the handler only counts
                                // replies whose command text contains "replication enable" or
                                // "replication disable".
                                m_nSendClusterCount++;
                            }
                        }
                        else
                        {                            
                            // Disable is sent to each connected member whatever the member count,
                            // since only enabling needs exactly two.
                            sAble = "disable";
                            oSscpUmsProvider.beginSendCli("replication " + sAble + " xml");
                            oSscpUmsProvider.beginSendCli("write");

                            m_nSendClusterCount++;
                        }
                    }
                    else if (nSscpType == SSCP_GET_ENABLE_REPLICATION)
                    {
                        // One counted command per reachable member; each reply is parsed for a
                        // replication status element.
                        oSscpUmsProvider.beginSendCli("replication status xml");
                        m_nSendClusterCount++;
                    }
                }
                else
                {
                    // The first unreachable member stops the loop. Replication is unchecked, all
                    // handlers are unsubscribed, and the counters are reset, so replies still in
                    // flight from earlier members are no longer handled here.
                    ckbEnableReplication.Checked = false;
                    // Members already sent a command keep their pending replies, but this dialog
                    // no longer receives them.
                    for (int j = 0; j < m_oProviders.Count; j++)
                    {
                        SscpUmsProvider oProvider = (SscpUmsProvider)m_oProviders[j];
                        oProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
                    }

                    m_bIsDisable = false;

                    m_nSendClusterCount = 0;
                    m_nRecvClusterCount = 0;
                    // The message names the first member that failed; later members are neither
                    // tried nor reported.
                    MessageBox.Show(this, "Can't connect ums server [" + ip + "]", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// Collects replies to the commands sent above. Replies are told apart by their command
        /// text. Once the received count equals the sent count, the handler unsubscribes itself and
        /// resets state. For set commands it also closes the dialog.
        /// </summary>
        private void oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                // Only CLI replies are handled; any other command id falls out of the switch with
                // no effect.
                switch (nCommandId)
                {                    
                    case (int)Cmds.SSCP_CLI:

                        // arg is cast without a check, so a non-SscpCliResult payload throws and
                        // only reaches the outer catch's log line.
                        SscpCliResult oResult = (SscpCliResult)arg;

                        // The cursor is reset on every CLI reply, whatever its content.
                        this.Cursor = Cursors.Default;

                        // Replies to the status query only update the checkbox and never close the
                        // dialog.
                        if (!(oResult.Cli.IndexOf("replication status xml") == -1))
                        {
                            // Counted before parsing, so a reply that fails to parse still
                            // completes the round.
                            m_nRecvClusterCount++;

                            try
                            {
                                XmlDocument document = new XmlDocument();
                                // The result text must be well-formed XML; otherwise the inner
                                // catch logs it and the count above still stands.
                                document.LoadXml(oResult.ResultText);

                                XmlNodeList nodeList = document.GetElementsByTagName("replication");
                               
                                for (int i = 0; i < nodeList.Count; i++)
                                {
                                    XmlNode node = nodeList.Item(i);
                                    // A replication element with no status attribute makes
                                    // attribute null, so reading Value throws into the inner
                                    // catch.
                                    XmlAttribute attribute = (XmlAttribute)node.Attributes.GetNamedItem("status");
                                    String sStatus = attribute.Value;

                                    // A single member reporting "disable" is enough to uncheck
                                    // replication. m_bIsDisable makes sure this happens only once
                                    // per round.
                                    if (!m_bIsDisable && sStatus.IndexOf("disable") != -1)
                                    {
                                        m_bIsDisable = true;
                                        ckbEnableReplication.Checked = false;
                                    }
                                }
                            }
                            catch (Exception err)
                            {
                                Debug.println(err.ToString());
                            }
                            
                            // All status replies are in. Unsubscribing here stops later set
                            // replies from being counted against a stale total.
                            if (m_nRecvClusterCount == m_nSendClusterCount)
                            {
                                // Round end for the status query: the dialog stays open with the
                                // checkbox as the replies left it.
                                for (int i = 0; i < m_oProviders.Count; i++)
                                {
                                    SscpUmsProvider oProvider = (SscpUmsProvider)m_oProviders[i];
                                    oProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
                                }

                                m_bIsDisable = false;

                                m_nSendClusterCount = 0;
                                m_nRecvClusterCount = 0;
                            }
                        }
                        else
                        {
                            // ResultId 0 is treated as success. Only enable or disable replies
                            // raise the count, so the rep-cfg and "write" replies never end the
                            // round.
                            if (oResult.ResultId == 0)
                            {
                                // Two enabled members give m_nSendClusterCount = 2. The first
                                // successful enable reply sets the received count to 1, and the
                                // second sets it to 2, which closes the dialog.
                                if (oResult.Cli.IndexOf("replication enable") != -1 || oResult.Cli.IndexOf("replication disable") != -1)
                                {
                                    m_nRecvClusterCount++;
                                }

                                // This is also checked for uncounted successful replies such as
                                // rep-cfg and write, but it only matches once the counted replies
                                // have arrived.
                                if (m_nRecvClusterCount == m_nSendClusterCount)
                                {
                                    for (int i = 0; i < m_oProviders.Count; i++)
                                    {
                                        SscpUmsProvider oProvider = (SscpUmsProvider)m_oProviders[i];
                                        oProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
                                    }
                                    // Both the failure map and the message buffer are reset so
                                    // that the next round starts empty.
                                    m_oServerHash.Clear();
                                    oSbFailMessage.Remove(0, oSbFailMessage.Length);

                                    m_nSendClusterCount = 0;
                                    m_nRecvClusterCount = 0;
                                    // A fully successful set round closes the dialog without a
                                    // message.
                                    Close();
                                }
                            }
                            else if (oResult.ResultId != 0)
                            {
                                // Failed rep-cfg and write replies are ignored; only a failed
                                // enable or disable counts and may be reported.
                                if (oResult.Cli.IndexOf("replication enable") != -1 || oResult.Cli.IndexOf("replication disable") != -1)
                                {
                                    m_nRecvClusterCount++;
                                    // The failing server is named only when its session IP is a
                                    // key in m_oServerHash. The first failure gets a heading and
                                    // later failures add a line each.
                                    string strSessionIP = Convert.ToString(m_oServerHash[sSessionIp]);

                                    // The heading is written only once per round, on the first
                                    // reported failure; later failures append a single line each.
                                    if (oSbFailMessage.Length != 0)
                                    {
                                        if (m_oServerHash.ContainsKey(sSessionIp))
                                        {
                                            oSbFailMessage.Append("\r\n[Replication Server : " + strSessionIP + "]");
                                        }
                                    }
                                    else
                                    {
                                        if (m_oServerHash.ContainsKey(sSessionIp))
                                        {
                                            oSbFailMessage.Append("Enable replication failed!!! \r\n[Replication Server : " + strSessionIP + "]");
                                        }
                                    }

                                    // After the last reply, any collected failures are shown once,
                                    // then state is cleared and the dialog closes.
                                    if (m_nRecvClusterCount == m_nSendClusterCount)
                                    {
                                        for (int i = 0; i < m_oProviders.Count; i++)
                                        {
                                            SscpUmsProvider oProvider = (SscpUmsProvider)m_oProviders[i];
                                            oProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
                                        }

                                        // Shown once per round when the last counted reply is a
                                        // failure; the text may be empty if no session IP matched.
                                        MessageBox.Show(this, oSbFailMessage.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                                        
                                        m_oServerHash.Clear();
                                        oSbFailMessage.Remove(0, oSbFailMessage.Length);
                                        m_nSendClusterCount = 0;
                                        m_nRecvClusterCount = 0;
                                        // The dialog closes after the warning, so a failed push
                                        // leaves the directory changes in place.
                                        Close();
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                Debug.println(err.ToString());
            }
        }

        /// <summary>
        /// The button also has DialogResult set to Cancel, and Close ends the dialog without
        /// writing anything.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Moves the selected member one place up. Roles are then relabelled from position, so
        /// moving a server to the top makes it master.
        /// </summary>
        private void btnUp_Click(object sender, System.EventArgs e)
        {
            if (m_lvPref.SelectedItems.Count > 0)
            {
                // Only the first selected row moves, even when several are selected.
                int index = m_lvPref.SelectedIndices[0];                

                // Index 0 cannot move up, but the relabel loop below still runs.
                if (index > 0)
                {
                    System.Windows.Forms.ListViewItem item = m_lvPref.SelectedItems[0];
                    // The row is detached and reinserted one place higher, which is how a ListView
                    // reorders its items.
                    item.Remove();
                    m_lvPref.Items.Insert(index - 1, item);
                    m_lvPref.Items[index - 1] = item;
                    // Reselecting the moved row lets repeated clicks keep moving the same server.
                    m_lvPref.Items[index - 1].Selected = true;
                }
            }
            // The role column is always recomputed from list position: row 0 is master and every
            // other row is slave.
            for (int i = 0; i < m_lvPref.Items.Count; i++)
            {
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_lvPref.Items[i];

                if (i == 0)
                {
                    item.SubItems[2].Text = "master";
                }
                else
                {
                    item.SubItems[2].Text = "slave";
                }
            }
        }

        /// <summary>
        /// Mirrors the Up handler: the first selected row moves one place down, then every role is
        /// relabelled from position, so moving the master down makes the row below it master.
        /// </summary>
        private void btnDown_Click(object sender, System.EventArgs e)
        {
            if (m_lvPref.SelectedItems.Count > 0)
            {
                int index = m_lvPref.SelectedIndices[0];

                // The last row cannot move down.
                if (m_lvPref.SelectedIndices[0] < m_lvPref.Items.Count - 1)
                {
                    System.Windows.Forms.ListViewItem item = m_lvPref.SelectedItems[0];
                    item.Remove();
                    // Inserting at index + 1 after the removal places the row right after its
                    // former successor.
                    m_lvPref.Items.Insert(index + 1, item);
                    m_lvPref.Items[index + 1] = item;
                    m_lvPref.Items[index + 1].Selected = true;
                }
            }
            // Moving the top row down hands the master role to the row that takes its place.
            for (int i = 0; i < m_lvPref.Items.Count; i++)
            {
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_lvPref.Items[i];

                if (i == 0)
                {
                    item.SubItems[2].Text = "master";
                }
                else
                {
                    item.SubItems[2].Text = "slave";
                }
            }
        }

        /// <summary>
        /// Moves the selected servers into the member list. A server whose name already appears
        /// there is reported and left where it is.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Also handles double-clicks on the available list, so a double-click moves the
            // clicked servers across.
            if (this.m_lvUMS.SelectedItems.Count >= 0)
            {
                // Three columns, so a moved row gains a role column that the available list lacks.
                String[] data = new String[3];

                for (int i = 0; i < this.m_lvUMS.SelectedItems.Count; i++)
                {
                    bool found = false;
                    // Rows are read through the selection, and each moved row is removed from the
                    // available list once it is copied.
                    weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_lvUMS.SelectedItems[i];

                    for (int j = 0; j < this.m_lvPref.Items.Count; j++)
                    {
                        // Duplicates are detected by display name, not by Id.
                        if (item.Text.CompareTo(this.m_lvPref.Items[j].Text) == 0)
                        {
                            found = true;
                            break;
                        }
                    }

                    // A server whose name is already a member is reported and left in the
                    // available list.
                    if (!found)
                    {
                        String listtype;
                        // This role is provisional. The loop after this block relabels every row
                        // by position.
                        if (i == 0)
                        {
                            listtype = "master";
                        }
                        else
                        {
                            listtype = "slave";
                        }
                        // The same data array is reused for each new row. This relies on MnmItem
                        // taking the strings at construction.
                        data[0] = item.Text;
                        // The IP column is carried over so that the SSCP code can find the
                        // connection by this text.
                        data[1] = item.SubItems[1].Text;
                        data[2] = listtype;

                        weltedex.share.MnmItem newItem = new weltedex.share.MnmItem(data, item.Entry);
                        // Carrying the Id keeps the link to the server profile used by OK.
                        newItem.Id = item.Id;

                        // 리스트에 없으면 추가...
                        this.m_lvPref.Items.Add(newItem);
                        // 현재 리스트에서 제거...
                        this.m_lvUMS.Items.Remove(item);
                    }
                    else
                    {
                        // One warning is shown for each duplicate selected server.
                        MessageBox.Show(this, "Already added Unified Messaging Server", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }



                // Relabelling after adding means an empty member list gets its first added server
                // as master.
                for (int i = 0; i < m_lvPref.Items.Count; i++)
                {
                    weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_lvPref.Items[i];

                    if (i == 0)
                    {
                        item.SubItems[2].Text = "master";
                    }
                    else
                    {
                        item.SubItems[2].Text = "slave";
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Select Unified Messaging Servers.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns every selected member to the available list without a role column, then relabels
        /// the remaining members so the new first row is master.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // Also handles double-clicks on the member list, so a double-click returns the
            // selected members.
            if (this.m_lvPref.SelectedItems.Count >= 0)
            {
                // Two columns only, so the returned rows match the rows LoadUMSList creates.
                String[] data = new String[2];

                // Selected items are taken from index 0 until none remain, because each removal
                // shifts the selection.
                while (this.m_lvPref.SelectedItems.Count != 0)
                {
                    // Always taking index 0 of the selection works because each pass removes that
                    // row from the member list.
                    weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_lvPref.SelectedItems[0];
                    if (item != null)
                    {
                        data[0] = item.SubItems[0].Text;
                        data[1] = item.SubItems[1].Text;

                        weltedex.share.MnmItem newItem = new weltedex.share.MnmItem(data, item.Entry);
                        // Id and entry travel with the row, so it can be added back later and
                        // still match its profile.
                        newItem.Id = item.Id;

                        // Returned servers are appended at the end of the available list, not at
                        // their original place.
                        this.m_lvUMS.Items.Add(newItem);
                        // 현재 리스트에서 제거...
                        this.m_lvPref.Items.Remove(item);
                    }
                }
                // After a delete, the first remaining row becomes master, whatever its old role.
                for (int i = 0; i < m_lvPref.Items.Count; i++)
                {
                    weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_lvPref.Items[i];

                    if (i == 0)
                    {
                        item.SubItems[2].Text = "master";
                    }
                    else
                    {
                        item.SubItems[2].Text = "slave";
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Select group list.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens server properties for the selected row of whichever list has focus. This assumes
        /// that list has a selection.
        /// </summary>
        private void miProperties_Click(object sender, System.EventArgs e)
        {            
            // The list with focus decides which row is opened; without focus on the available
            // list, the member list is used.
            weltedex.share.MnmItem oItem = null;
            if (m_lvUMS.Focused)
            {
                oItem = (weltedex.share.MnmItem)this.m_lvUMS.SelectedItems[0];
            }
            else
            {
                oItem = (weltedex.share.MnmItem)this.m_lvPref.SelectedItems[0];
            }

            try
            {
                Cursor = Cursors.WaitCursor;

                // Opens the device properties dialog for the row's entry DN as a UMS model and
                // blocks until it closes.
                weltedex.ui.device.prop.ServerPropertiesFrm frm = new weltedex.ui.device.prop.ServerPropertiesFrm(m_oServerNode, oItem.Entry.getDn(), ModelType.mtUms);
                frm.ShowDialog(this);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                Common.Main.TimeoutRestart(m_oServerNode, err.Message);
            }
            finally
            {
                // The cursor is restored even when opening the dialog throws.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The Properties menu is enabled only when the click lands on a row.
        /// </summary>
        private void m_lvPref_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // GetItemAt returns null when the click is on empty space, which disables the menu
                // item.
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)((System.Windows.Forms.ListView)sender).GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    this.miProperties.Enabled = true;

                }
                else
                {
                    this.miProperties.Enabled = false;
                }
            }
            catch (Exception) { }
        }
        private void m_lvPref_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
		#endregion
    }

}
