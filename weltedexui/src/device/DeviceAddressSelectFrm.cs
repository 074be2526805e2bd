/*
 * A dialog for one device port. A filter box searches phone-number entries under the directory's
 * phone-number path and shows them on the left. The user moves rows to the right-hand list, marks
 * one as the default and sets a terminal ID and password behind an authentication check box. The
 * three-argument constructor fills the dialog from a DevPortItem and is the only path that sets
 * m_oPortItem, which the Ok handler writes into. On Ok the handler validates the input, rebuilds
 * the port's parallel ID and number lists, picks a default and updates the parent form's
 * representative-number list from the right-hand list's RemoveItems and NewItems. Both lists share
 * the user and partition lookups and one sort comparer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Collections.Generic;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using RibbonStyle;

namespace weltedex.ui.device
{
	/// <summary>
	/// Dialog that edits one port's phone numbers, its default number and its terminal credentials,
	/// then writes the result into the DevPortItem and the parent's representative-number list.
	/// </summary>
	public class DeviceAddressSelectFrm : System.Windows.Forms.Form
	{
		private System.Collections.ArrayList	m_oBindedAddresses		= null;
		private string							m_sBindedAddressesText	= "";
		/// <summary>
		/// Parent properties form. Ok adds rows to and removes rows from its
		/// RepresentPhoneNumControl.
		/// </summary>
		private prop.DevicePropertiesFrm		m_frame					= null;
		/// <summary>
		/// The server node's DS is cast to DServer to reach the Ldap connection used by every
		/// lookup, search and read here.
		/// </summary>
		private MenuNode						m_oServerNode			= null;
		/// <summary>
		/// Terminal ID as loaded from the port. IsValidate skips the in-use lookup while the text
		/// still equals it. With the two-argument constructor it stays "", so any non-empty ID is
		/// checked.
		/// </summary>
		private string							m_sPrevTerminalUserId	= "";
		/// <summary>
		/// Port being edited. Only the three-argument constructor sets it, and m_btnOk_Click writes
		/// the result back into it.
		/// </summary>
		private prop.DevPortItem				m_oPortItem				= null;
		private System.Windows.Forms.Button		m_btnCancle;
		private System.Windows.Forms.Button		m_btnOk;
		private System.Windows.Forms.Label		m_lbUserName;
		private System.Windows.Forms.Label		m_lbPassword;
		private CTextBox						tbTerminalId;
		private CTextBox						tbTerminalPassword;
		private CCheckBox						ckUseAuth;
		private System.Windows.Forms.GroupBox	gbTerminal;
		private System.Windows.Forms.ContextMenu cmPhoneNumber;
		private System.Windows.Forms.MenuItem	miDefault;
		private System.Windows.Forms.MenuItem	miProperties;
		private System.Windows.Forms.ContextMenu cmLeft;
		private System.Windows.Forms.MenuItem	miPhoneProperties;
		private System.Windows.Forms.Panel		pnlTop;
		private System.Windows.Forms.Panel		pnlBottom;
		private System.Windows.Forms.Panel		pnlCenter;
		private System.Windows.Forms.Label		m_lbPortNumber;
		private System.Windows.Forms.Label		label5;
		private System.Windows.Forms.Label		label1;
		private System.Windows.Forms.Button		btnDefault;
		private CListView						m_lvSelectAddress;
		private CListView						m_lvAddress;
		private System.Windows.Forms.Label		m_lbPort;
		private ColumnHeader columnHeader1;
		private ColumnHeader Partition;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader2;
		private ColumnHeader chPhoneNumber;
		private ColumnHeader chPartition;
		private ColumnHeader chUser;
		private Panel panel1;
		private Panel panel2;
		private Splitter splitter1;
        private FilterBox m_oFilterBox;
        private RibbonMenuButton btnAdd;
        private RibbonMenuButton btnDelete;
        /// <summary>
        /// One comparer is shared by both lists, so a column click in either list flips the order
        /// the next click uses.
        /// </summary>
        ListViewItemComparer	m_oComparer					= new ListViewItemComparer();
        /// <summary>
        /// Maps cmatuid values to user display names for the User column.
        /// </summary>
        private Hashtable m_oUserList = null;
        /// <summary>
        /// Maps cmatPartitionId values to partition names for the Partition column.
        /// </summary>
        private Hashtable m_oPartitionList = null;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Builds the controls, loads both lookups from the server's directory and sets up the
        /// filter box. No port data is loaded here.
        /// </summary>
        public DeviceAddressSelectFrm(prop.DevicePropertiesFrm frame, MenuNode oServerNode)
        {
            m_frame = frame;
            m_oServerNode = oServerNode;

            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();
            // Both lookup tables are loaded once per dialog and map directory keys to display
            // names for the Partition and User columns.
            m_oUserList = Common.GetUserList(((DServer)m_oServerNode.DS).Ldap);
            m_oPartitionList = Common.GetPartitionList(((DServer)m_oServerNode.DS).Ldap);

            // The filter box is set up against the same server node, so its searches and the
            // lookups above use one directory.
            m_oFilterBox.InitFilter(m_oServerNode, 2);
            m_lvSelectAddress.addedItems();
        }
		/// <summary>
		/// Fills the dialog from an existing port. The base constructor runs first, so the user and
		/// partition lookups are ready before prvLoadPhoneAddressList needs them.
		/// </summary>
		public DeviceAddressSelectFrm(prop.DevicePropertiesFrm frame, MenuNode oServerNode, ref prop.DevPortItem oPortItem):this(frame,oServerNode)
		{
			try
			{
				m_oPortItem = oPortItem;
				tbTerminalId.Text = oPortItem.UserId;
				tbTerminalPassword.Text = oPortItem.UserPassword;
				m_sPrevTerminalUserId = tbTerminalId.Text;
				PortNumber = oPortItem.PortNum;
				// Only the exact text "TRUE" turns authentication on. Any other value, such as
				// "true" or "", leaves it off.
				if (oPortItem.IsUseAuth.CompareTo("TRUE") == 0 ) {
					ckUseAuth.Checked = true;
				}
				else {
					ckUseAuth.Checked = false;
				}
				// The group box starts disabled in the designer. Setting Checked to its current
				// value raises no CheckedChanged, so the enabled state is synced by hand here.
				SetEnableGroupBox(ckUseAuth.Checked);
				// Rows must exist before the loop below can find and mark the default.
				prvLoadPhoneAddressList();
				for (int i = 0;i < m_lvSelectAddress.Items.Count;i++) {
					MnmItem oItem = (MnmItem)m_lvSelectAddress.Items[i];
					// The default is matched by phone-number key against DefAddressString, not by
					// ID. Only the first matching row is marked.
					if (oItem.ObjectItem.GetKey().CompareTo(oPortItem.DefAddressString) == 0) {
						oItem.SubItems[3].Text = "Default";
						break;
					}
				}
				// Called again once the port's numbers are in the list, just as the base
				// constructor calls it on the empty list.
				m_lvSelectAddress.addedItems();
			}catch(Exception ex) {
				throw ex;
			}
		}
		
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmLeft = new System.Windows.Forms.ContextMenu();
			this.miPhoneProperties = new System.Windows.Forms.MenuItem();
			this.cmPhoneNumber = new System.Windows.Forms.ContextMenu();
			this.miDefault = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.m_btnCancle = new System.Windows.Forms.Button();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.tbTerminalId = new weltedex.share.control.CTextBox();
			this.m_lbUserName = new System.Windows.Forms.Label();
			this.m_lbPassword = new System.Windows.Forms.Label();
			this.tbTerminalPassword = new weltedex.share.control.CTextBox();
			this.ckUseAuth = new weltedex.share.control.CCheckBox();
			this.gbTerminal = new System.Windows.Forms.GroupBox();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.pnlCenter = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.m_lvSelectAddress = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.Partition = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.btnDefault = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_lbPort = new System.Windows.Forms.Label();
			this.m_lvAddress = new weltedex.share.control.CListView();
			this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.chPartition = new System.Windows.Forms.ColumnHeader();
			this.chUser = new System.Windows.Forms.ColumnHeader();
			this.label5 = new System.Windows.Forms.Label();
			this.m_lbPortNumber = new System.Windows.Forms.Label();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.gbTerminal.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.pnlCenter.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmLeft
			// 
			this.cmLeft.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPhoneProperties});
			// 
			// miPhoneProperties
			// 
			this.miPhoneProperties.Index = 0;
			this.miPhoneProperties.Text = "Properties";
			this.miPhoneProperties.Click += new System.EventHandler(this.miPhoneProperties_Click);
			// 
			// cmPhoneNumber
			// 
			this.cmPhoneNumber.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDefault,
            this.miProperties});
			// 
			// miDefault
			// 
			this.miDefault.Index = 0;
			this.miDefault.Text = "Set Default";
			this.miDefault.Click += new System.EventHandler(this.miDefault_Click);
			// 
			// miProperties
			// 
			this.miProperties.Index = 1;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// m_btnCancle
			// 
			this.m_btnCancle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnCancle.Location = new System.Drawing.Point(368, 8);
			this.m_btnCancle.Name = "m_btnCancle";
			this.m_btnCancle.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancle.TabIndex = 27;
			this.m_btnCancle.Text = "Cancel";
			this.m_btnCancle.Click += new System.EventHandler(this.m_btnCancle_Click);
			// 
			// m_btnOk
			// 
			this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnOk.Location = new System.Drawing.Point(288, 8);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.TabIndex = 28;
			this.m_btnOk.Text = "Ok";
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// tbTerminalId
			// 
			this.tbTerminalId.Location = new System.Drawing.Point(120, 16);
			this.tbTerminalId.Name = "tbTerminalId";
			this.tbTerminalId.Size = new System.Drawing.Size(96, 20);
			this.tbTerminalId.TabIndex = 30;
			// 
			// m_lbUserName
			// 
			this.m_lbUserName.Location = new System.Drawing.Point(16, 16);
			this.m_lbUserName.Name = "m_lbUserName";
			this.m_lbUserName.Size = new System.Drawing.Size(96, 18);
			this.m_lbUserName.TabIndex = 31;
			this.m_lbUserName.Text = "Terminal ID";
			// 
			// m_lbPassword
			// 
			this.m_lbPassword.Location = new System.Drawing.Point(16, 40);
			this.m_lbPassword.Name = "m_lbPassword";
			this.m_lbPassword.Size = new System.Drawing.Size(144, 18);
			this.m_lbPassword.TabIndex = 33;
			this.m_lbPassword.Text = "Terminal Password";
			// 
			// tbTerminalPassword
			// 
			this.tbTerminalPassword.Location = new System.Drawing.Point(120, 40);
			this.tbTerminalPassword.Name = "tbTerminalPassword";
			this.tbTerminalPassword.PasswordChar = '*';
			this.tbTerminalPassword.Size = new System.Drawing.Size(96, 20);
			this.tbTerminalPassword.TabIndex = 32;
			// 
			// ckUseAuth
			// 
			this.ckUseAuth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ckUseAuth.Location = new System.Drawing.Point(480, 8);
			this.ckUseAuth.Name = "ckUseAuth";
			this.ckUseAuth.Size = new System.Drawing.Size(264, 19);
			this.ckUseAuth.TabIndex = 36;
			this.ckUseAuth.Text = "Use only when authenticate by terminal ID";
			this.ckUseAuth.CheckedChanged += new System.EventHandler(this.ckUseAuth_CheckedChanged);
			// 
			// gbTerminal
			// 
			this.gbTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbTerminal.Controls.Add(this.tbTerminalId);
			this.gbTerminal.Controls.Add(this.tbTerminalPassword);
			this.gbTerminal.Controls.Add(this.m_lbUserName);
			this.gbTerminal.Controls.Add(this.m_lbPassword);
			this.gbTerminal.Enabled = false;
			this.gbTerminal.Location = new System.Drawing.Point(480, 24);
			this.gbTerminal.Name = "gbTerminal";
			this.gbTerminal.Size = new System.Drawing.Size(240, 72);
			this.gbTerminal.TabIndex = 37;
			this.gbTerminal.TabStop = false;
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.m_oFilterBox);
			this.pnlTop.Controls.Add(this.ckUseAuth);
			this.pnlTop.Controls.Add(this.gbTerminal);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(736, 96);
			this.pnlTop.TabIndex = 39;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.m_btnOk);
			this.pnlBottom.Controls.Add(this.m_btnCancle);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 337);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(736, 40);
			this.pnlBottom.TabIndex = 41;
			// 
			// pnlCenter
			// 
			this.pnlCenter.Controls.Add(this.splitter1);
			this.pnlCenter.Controls.Add(this.panel2);
			this.pnlCenter.Controls.Add(this.panel1);
			this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCenter.Location = new System.Drawing.Point(0, 96);
			this.pnlCenter.Name = "pnlCenter";
			this.pnlCenter.Size = new System.Drawing.Size(736, 241);
			this.pnlCenter.TabIndex = 42;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(272, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 241);
			this.splitter1.TabIndex = 41;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnAdd);
			this.panel2.Controls.Add(this.btnDelete);
			this.panel2.Controls.Add(this.m_lvSelectAddress);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.btnDefault);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(272, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(464, 241);
			this.panel2.TabIndex = 40;
			// 
			// btnAdd
			// 
			this.btnAdd.Arrow = ((RibbonStyle.RibbonMenuButton.e_arrow)(0));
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
			this.btnAdd.GroupPos = ((RibbonStyle.RibbonMenuButton.e_groupPos)(0));
			this.btnAdd.Image = global::Properties.Resources.forward;
			this.btnAdd.ImageLocation = ((RibbonStyle.RibbonMenuButton.e_imagelocation)(0));
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(6, 145);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = ((RibbonStyle.RibbonMenuButton.e_showbase)(0));
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = ((RibbonStyle.RibbonMenuButton.e_splitbutton)(0));
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 40;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = ((RibbonStyle.RibbonMenuButton.e_arrow)(0));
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
			this.btnDelete.GroupPos = ((RibbonStyle.RibbonMenuButton.e_groupPos)(0));
			this.btnDelete.Image = global::Properties.Resources.back;
			this.btnDelete.ImageLocation = ((RibbonStyle.RibbonMenuButton.e_imagelocation)(0));
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(6, 168);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = ((RibbonStyle.RibbonMenuButton.e_showbase)(0));
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = ((RibbonStyle.RibbonMenuButton.e_splitbutton)(0));
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 39;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.m_btnRemove_Click);
			// 
			// m_lvSelectAddress
			// 
			this.m_lvSelectAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lvSelectAddress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.Partition,
            this.columnHeader4,
            this.columnHeader2});
			this.m_lvSelectAddress.ContextMenu = this.cmPhoneNumber;
			this.m_lvSelectAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_lvSelectAddress.FullRowSelect = true;
			this.m_lvSelectAddress.GridLines = true;
			this.m_lvSelectAddress.Location = new System.Drawing.Point(31, 48);
			this.m_lvSelectAddress.Name = "m_lvSelectAddress";
			this.m_lvSelectAddress.Size = new System.Drawing.Size(417, 180);
			this.m_lvSelectAddress.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_lvSelectAddress.TabIndex = 1;
			this.m_lvSelectAddress.UseCompatibleStateImageBehavior = false;
			this.m_lvSelectAddress.View = System.Windows.Forms.View.Details;
			this.m_lvSelectAddress.DoubleClick += new System.EventHandler(this.m_btnRemove_Click);
			this.m_lvSelectAddress.SelectedIndexChanged += new System.EventHandler(this.m_lvSelectAddress_SelectedIndexChanged);
			this.m_lvSelectAddress.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvAddress_ColumnClick);
			this.m_lvSelectAddress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvSelectAddress_MouseDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Phone Number";
			this.columnHeader1.Width = 102;
			// 
			// Partition
			// 
			this.Partition.Text = "Partition";
			this.Partition.Width = 95;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "User";
			this.columnHeader4.Width = 111;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Default";
			this.columnHeader2.Width = 82;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(31, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(417, 16);
			this.label1.TabIndex = 35;
			this.label1.Text = "Selected Phone Number";
			// 
			// btnDefault
			// 
			this.btnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDefault.Location = new System.Drawing.Point(371, 8);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new System.Drawing.Size(75, 23);
			this.btnDefault.TabIndex = 38;
			this.btnDefault.Text = "Default";
			this.btnDefault.Click += new System.EventHandler(this.miDefault_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_lbPort);
			this.panel1.Controls.Add(this.m_lvAddress);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.m_lbPortNumber);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 241);
			this.panel1.TabIndex = 39;
			// 
			// m_lbPort
			// 
			this.m_lbPort.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.m_lbPort.Location = new System.Drawing.Point(16, 8);
			this.m_lbPort.Name = "m_lbPort";
			this.m_lbPort.Size = new System.Drawing.Size(48, 24);
			this.m_lbPort.TabIndex = 6;
			this.m_lbPort.Text = "Port  :";
			// 
			// m_lvAddress
			// 
			this.m_lvAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lvAddress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPhoneNumber,
            this.chPartition,
            this.chUser});
			this.m_lvAddress.ContextMenu = this.cmLeft;
			this.m_lvAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_lvAddress.FullRowSelect = true;
			this.m_lvAddress.GridLines = true;
			this.m_lvAddress.Location = new System.Drawing.Point(16, 48);
			this.m_lvAddress.Name = "m_lvAddress";
			this.m_lvAddress.Size = new System.Drawing.Size(256, 180);
			this.m_lvAddress.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_lvAddress.TabIndex = 0;
			this.m_lvAddress.UseCompatibleStateImageBehavior = false;
			this.m_lvAddress.View = System.Windows.Forms.View.Details;
			this.m_lvAddress.DoubleClick += new System.EventHandler(this.m_btnAdd_Click);
			this.m_lvAddress.SelectedIndexChanged += new System.EventHandler(this.m_lvAddress_SelectedIndexChanged);
			this.m_lvAddress.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvAddress_ColumnClick);
			this.m_lvAddress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvAddress_MouseDown);
			// 
			// chPhoneNumber
			// 
			this.chPhoneNumber.Text = "Phone Number";
			this.chPhoneNumber.Width = 91;
			// 
			// chPartition
			// 
			this.chPartition.Text = "Partition";
			this.chPartition.Width = 83;
			// 
			// chUser
			// 
			this.chUser.Text = "User";
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(16, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(256, 16);
			this.label5.TabIndex = 34;
			this.label5.Text = "Phone Number";
			// 
			// m_lbPortNumber
			// 
			this.m_lbPortNumber.AutoSize = true;
			this.m_lbPortNumber.BackColor = System.Drawing.SystemColors.ControlLight;
			this.m_lbPortNumber.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.m_lbPortNumber.Location = new System.Drawing.Point(64, 6);
			this.m_lbPortNumber.Name = "m_lbPortNumber";
			this.m_lbPortNumber.Size = new System.Drawing.Size(0, 13);
			this.m_lbPortNumber.TabIndex = 7;
			this.m_lbPortNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_oFilterBox
			// 
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(448, 88);
			this.m_oFilterBox.TabIndex = 0;
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			// 
			// DeviceAddressSelectFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(736, 377);
			this.Controls.Add(this.pnlCenter);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlTop);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeviceAddressSelectFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Assignment Phone Number";
			this.gbTerminal.ResumeLayout(false);
			this.gbTerminal.PerformLayout();
			this.pnlTop.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.pnlCenter.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes without writing anything to the port or to the parent's list.
		/// </summary>
		private void m_btnCancle_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The port number is kept only in the label text. Reading it returns whatever was last
		/// shown.
		/// </summary>
		public string PortNumber {
			get { return m_lbPortNumber.Text;}
			set { m_lbPortNumber.Text = value;}
		}

		/// <summary>
		/// Checks the credentials and stops at the first failure. It focuses the offending box,
		/// shows a warning and returns false. For example, ID "abc" with an empty password fails
		/// before any directory lookup runs.
		/// </summary>
		private bool IsValidate()
		{
			// Terminal ID and password must be given together. When authentication is checked,
			// both are required even if both are empty.
			if (tbTerminalId.Text.Length > 0) {
				if (tbTerminalPassword.Text.Length == 0) {
					tbTerminalPassword.Focus();
					MessageBox.Show(this, "Please enter teminal password","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			else if (tbTerminalPassword.Text.Length > 0 ) {
				if (tbTerminalId.Text.Length == 0) {
					tbTerminalId.Focus();
					MessageBox.Show(this, "Please enter teminal ID","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			else {
				// This branch is reached only when both boxes are empty. With authentication
				// unchecked, empty credentials pass.
				if (ckUseAuth.Checked == true && tbTerminalId.Text.Length == 0) {
					tbTerminalId.Focus();
					MessageBox.Show(this, "Please enter teminal ID","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
				if (ckUseAuth.Checked == true && tbTerminalPassword.Text.Length == 0) {
					tbTerminalPassword.Focus();
					MessageBox.Show(this, "Please enter teminal password","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			// The directory lookup runs only when the ID differs from the one loaded. An unchanged
			// ID is never reported as already in use by its own port.
			if (tbTerminalId.Text.CompareTo(m_sPrevTerminalUserId) != 0) {
				if (Common.IsInUseTerminalUserId(((DServer)m_oServerNode.DS).Ldap, tbTerminalId.Text)) {
					string sMessage = "Already existed terminal ID";
					MessageBox.Show(this, sMessage,"Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			return true;
		}
		private void prvLoadBindedAddress()
		{
			if (m_sBindedAddressesText.Length > 0) {
				string[] arrText = m_sBindedAddressesText.Split(',');
				for (int i =0;i < arrText.Length;i++) {
					m_oBindedAddresses.Add(arrText[i]);
				}
			}
		}

		/// <summary>
		/// Runs each time the filter box raises its event. It searches under PATH_PHONE_NUM with
		/// the box's filter and adds one row per entry to the left list.
		/// </summary>
		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			try {
				// Every filter run replaces the search results. The selected list on the right is
				// not affected.
				this.m_lvAddress.Items.Clear();

				string[] arrLabel = new string[3];
				string sPhoneNum = "";
				string sObjectId = "";
				ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(e.Filter, Common.PATH_PHONE_NUM);
				for (int i = 0;i < oList.Count;i++) {
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					// cmatTag and cmatAddressString are read without a presence check. Partition
					// and user fall back to "" when the attribute or its lookup entry is missing.
					sObjectId = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					sPhoneNum = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					arrLabel[0] = sPhoneNum;
					arrLabel[1] = "";
					if (oEntry.Attributes.ContainsKey("cmatPartitionId")) {
						string sKey = ((CAttribute)oEntry.Attributes["cmatPartitionId"]).Value;
						if (m_oPartitionList.ContainsKey(sKey)) {
							arrLabel[1] = (string)m_oPartitionList[sKey];
						}
					}
					arrLabel[2] = "";
					if (oEntry.Attributes.ContainsKey("cmatuid")) {
						string sKey = ((CAttribute)oEntry.Attributes["cmatuid"]).Value;
						if (m_oUserList.ContainsKey(sKey)) {
							arrLabel[2] = (string)m_oUserList[sKey];
						}
					}
					MnmItem oItem = new MnmItem(arrLabel, oEntry);
					// The phone number is the item's key. Save and default matching compare
					// against this key.
					oItem.ObjectItem = new ListObject(sPhoneNum, "");
					// The directory tag becomes the row ID used for duplicate checks and for
					// AddressIdList.
					oItem.Id = sObjectId;
					m_lvAddress.Items.Add(oItem);
				}
			}
			catch (Exception ex) {
				// An exception is logged and shown. Rows added before the failure stay in the
				// list.
				Debug.println(ex.ToString());
				System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		//전화번호를 로드한다.
		private void prvLoadPhoneAddressList()
		{
			try {
				// The right-hand list is rebuilt from m_oPortItem.AddressIdList. Earlier rows are
				// discarded.
				this.m_lvSelectAddress.Items.Clear();

				string sPath = "";
				string sPhoneNum = "";
				string[] arrLabel = new string[4];
				// One directory read per assigned ID, in the port's order. A read that fails is
				// logged and that number is left out, so the rest still load.
				for (int i = 0;i < m_oPortItem.AddressIdList.Count;i++) {
					// Builds the entry's DN from its tag under the phone-number path, for example
					// "cmatTag=42," followed by PATH_PHONE_NUM.
					sPath = "cmatTag=" + m_oPortItem.AddressIdList[i].ToString() + "," + Common.PATH_PHONE_NUM;
					try {
						Hashtable oProperty = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
						sPhoneNum = ((CAttribute)oProperty["cmatAddressString"]).Value;
						arrLabel[0] = sPhoneNum;
						arrLabel[1] = "";
						if (oProperty.ContainsKey("cmatPartitionId")) {
							string sKey = ((CAttribute)oProperty["cmatPartitionId"]).Value;
							if (m_oPartitionList.ContainsKey(sKey)) {
								arrLabel[1] = (string)m_oPartitionList[sKey];
							}
						}
						arrLabel[2] = "";
						if (oProperty.ContainsKey("cmatuid")) {
							string sKey = ((CAttribute)oProperty["cmatuid"]).Value;
							if (m_oUserList.ContainsKey(sKey)) {
								arrLabel[2] = (string)m_oUserList[sKey];
							}
						}
						// The row's entry is built from sPath, the same path read above.
						// miProperties_Click later opens the properties dialog with this entry's
						// getDn().
						CLdapEntry oEntry = new CLdapEntry("dc=directory,dc=example","cmatTag=" + m_oPortItem.AddressIdList[i].ToString(),sPath,3);
						MnmItem oItem = new MnmItem(arrLabel, oEntry);
						oItem.ObjectItem = new ListObject(sPhoneNum, "");
						// The Id is the tag from AddressIdList, the same kind of value search rows
						// take from cmatTag, so IsRegPhoneNumber can compare rows from both
						// sources.
						oItem.Id = m_oPortItem.AddressIdList[i].ToString();
						m_lvSelectAddress.Items.Add(oItem);
					}
					catch(Exception ex) {
						Debug.println(ex.ToString());
					}
				}
			}
			catch(Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// Scans the right-hand list and returns true at the first row whose Id equals sId. It
		/// returns false for an empty list.
		/// </summary>
		private bool IsRegPhoneNumber(string sId)
		{
			for (int i = 0;i < m_lvSelectAddress.Items.Count;i++) {
				MnmItem oItem = (MnmItem)m_lvSelectAddress.Items[i];
				if (oItem.Id.CompareTo(sId) == 0) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Also runs on a double-click in the left list. It copies each selected search row into
		/// the right-hand list.
		/// </summary>
		private void m_btnAdd_Click(object sender, System.EventArgs e)
		{
			if (m_lvAddress.SelectedItems.Count > 0) {
				// Duplicates are found by directory ID. A selected number already in the
				// right-hand list is reported and skipped, and the rest are still added.
				for (int i = 0;i < m_lvAddress.SelectedItems.Count;i++) {
					MnmItem oSelectItem = (MnmItem)m_lvAddress.SelectedItems[i];
					if (IsRegPhoneNumber(oSelectItem.Id)) {
						MessageBox.Show(this, "Already phone number(" + oSelectItem.Text + ") registered.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}
					else {
						// The Default cell is not filled, so an added row is not the default until
						// it is marked.
						string[] arrLabel = new string[4];
						arrLabel[0] = oSelectItem.Text;
						arrLabel[1] = oSelectItem.SubItems[1].Text;
						arrLabel[2] = oSelectItem.SubItems[2].Text;
						MnmItem oSaveItem = new MnmItem(arrLabel , oSelectItem.Entry);
						// ObjectItem carries the phone-number key that Ok joins into the port's
						// comma-separated number text.
						oSaveItem.ObjectItem = oSelectItem.ObjectItem;
						oSaveItem.Id =oSelectItem.Id;
						m_lvSelectAddress.Items.Add(oSaveItem);
					}
				}
			}
		}

		/// <summary>
		/// Also runs on a double-click in the right-hand list. It removes every selected row.
		/// </summary>
		private void m_btnRemove_Click(object sender, System.EventArgs e)
		{
			if (this.m_lvSelectAddress.SelectedItems.Count > 0) {
				// Every removal shrinks SelectedItems, so index 0 is read again until nothing is
				// selected.
				while( this.m_lvSelectAddress.SelectedItems.Count != 0) { 
					MnmItem oItem = (MnmItem)m_lvSelectAddress.SelectedItems[0];
					m_lvSelectAddress.Items.Remove(oItem);
				}
			}
		}

		/// <summary>
		/// The add button follows whether any search row is selected.
		/// </summary>
		private void m_lvAddress_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_lvAddress.SelectedItems.Count > 0) {
				btnAdd.Enabled = true;
			}
			else {
				btnAdd.Enabled = false;
			}
		}

		/// <summary>
		/// The delete button follows whether any right-hand row is selected.
		/// </summary>
		private void m_lvSelectAddress_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_lvSelectAddress.SelectedItems.Count > 0) {
				btnDelete.Enabled = true;
			}
			else {
				btnDelete.Enabled = false;
			}
		}
//save
		private void m_btnOk_Click(object sender, System.EventArgs e)
		{
			// Nothing is written unless validation passes. A failed check leaves the dialog open.
			if (IsValidate()) {
				// If no control changed, the dialog closes without touching the port or the
				// parent's list.
				if (Common.isChangedControl(this) == false) {
					this.Close();
					return;
				}
				// The loop below reads right-hand rows in display order, so a column sort changes
				// the order of the saved lists.
				string sTerminalId = this.tbTerminalId.Text;
				string sTerminalPassword = this.tbTerminalPassword.Text;
				System.Text.StringBuilder sbPhoneNum = new System.Text.StringBuilder();
				string sDefId = "";
				string sDefString = "";
				for (int i = 0;i < m_lvSelectAddress.Items.Count;i++) {
					MnmItem oItem = (MnmItem)m_lvSelectAddress.Items[i];
					if (i != 0) {
						sbPhoneNum.Append(",");
					}
					sbPhoneNum.Append(oItem.ObjectItem.GetKey());
					// Any non-empty Default cell counts. If several rows were marked, the last one
					// wins.
					if (oItem.SubItems[3].Text.CompareTo("") != 0) {
						sDefId = oItem.Id;
						sDefString = oItem.SubItems[0].Text;
					}
				}
				// With no marked row, the first row becomes the default. For example, rows 100 and
				// 101 with no mark give the default 100. An empty list leaves both default fields
				// as "".
				if (sDefId.CompareTo("") == 0 && m_lvSelectAddress.Items.Count > 0) {
					MnmItem oFirstItem = (MnmItem)m_lvSelectAddress.Items[0];
					sDefId = oFirstItem.Id;
					sDefString = oFirstItem.SubItems[0].Text;

				}
				// The credentials are written as typed even when authentication is unchecked. The
				// disabled boxes keep their text.
				m_oPortItem.UserId = sTerminalId;
				m_oPortItem.UserPassword = sTerminalPassword;
				if (ckUseAuth.Checked == true) {
					m_oPortItem.IsUseAuth = "TRUE";
				}else {
					m_oPortItem.IsUseAuth = "FALSE";
				}
				m_oPortItem.DefAddressId = sDefId;
				m_oPortItem.DefAddressString = sDefString;
				// Phone-number keys are joined in list order, for example "100,101". The first
				// entry has no leading comma.
				m_oPortItem.SubItems[1].Text = sbPhoneNum.ToString();
				// The ID and string lists are rebuilt together, so index i in AddressIdList
				// matches index i in AddressStringList.
				m_oPortItem.AddressIdList.Clear();
				m_oPortItem.AddressStringList.Clear();
				for (int i = 0;i < m_lvSelectAddress.Items.Count;i++) {
					MnmItem oItem= (MnmItem)m_lvSelectAddress.Items[i];
					m_oPortItem.AddressIdList.Add(oItem.Id);
					m_oPortItem.AddressStringList.Add(oItem.SubItems[0].Text);
				}

				//change 변경됨을 표시
				m_oPortItem.Tag = "1";

				//대표번호 세팅 삭제
				for (int i = 0;i < m_lvSelectAddress.RemoveItems.Count;i++) {
					// RemoveItems holds rows taken out of the right-hand list. Each is matched
					// against every entry in the parent's list, not only the first.
					MnmItem oItem = (MnmItem)m_lvSelectAddress.RemoveItems[i];
					for (int j = 0;j < m_frame.RepresentPhoneNumControl.Items.Count;j++) {
						ListObject oListObj = (ListObject)m_frame.RepresentPhoneNumControl.Items[j];
						// Rows are matched by their visible phone-number text against the list
						// key. After each removal the parent's selection moves back to the first
						// entry, if one is left.
						if (oItem.Text.CompareTo(oListObj.GetKey()) == 0) {
							m_frame.RepresentPhoneNumControl.Items.Remove(oListObj);
							if (m_frame.RepresentPhoneNumControl.Items.Count > 0) {
								m_frame.RepresentPhoneNumControl.SelectedIndex = 0;
							}
						}
					}
				}
				// Each new row is appended as both key and text. The parent's list is not checked
				// for an entry that is already there.
				for (int i = 0;i < m_lvSelectAddress.NewItems.Count;i++) {
					// NewItems holds rows added to the right-hand list. Each becomes a parent
					// entry whose key and text are both the phone number.
					MnmItem oItem = (MnmItem)m_lvSelectAddress.NewItems[i];
					ListObject oListObj = new ListObject(oItem.Text,oItem.Text);
					m_frame.RepresentPhoneNumControl.Items.Add(oListObj);
				}
				this.Close();
			}
		}
		/// <summary>
		/// Disabling the group box disables both credential boxes and their labels together.
		/// </summary>
		private void SetEnableGroupBox(bool bEnable)
		{
			this.gbTerminal.Enabled = bEnable;
		}
		private void ckUseAuth_CheckedChanged(object sender, System.EventArgs e)
		{
			SetEnableGroupBox(this.ckUseAuth.Checked);
		}

		/// <summary>
		/// Shared by the Set Default menu item and the Default button. It clears every mark first,
		/// so at most one row carries "Default" afterwards.
		/// </summary>
		private void miDefault_Click(object sender, System.EventArgs e)
		{
			try {
				//기존 기본 번호를 지운다
				for (int i = 0;i < m_lvSelectAddress.Items.Count;i++) {
					MnmItem oItem = (MnmItem)m_lvSelectAddress.Items[i];
					oItem.SubItems[3].Text = "";
				}
				// With nothing selected, this index throws after every mark is already cleared.
				// The exception is logged, the list ends with no default, and Ok then falls back
				// to the first row.
				MnmItem oDefItem = (MnmItem)this.m_lvSelectAddress.SelectedItems[0];
				if (oDefItem != null) {
					oDefItem.SubItems[3].Text = "Default";
				}
			}
			catch(Exception ex) {
				Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// This state is updated on mouse down, before the context menu opens, so the menu shows it
		/// for the row under the pointer.
		/// </summary>
		private void m_lvSelectAddress_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Default and Properties are enabled only when the press lands on a row. Pressing
			// empty space disables them until a row is pressed.
			MnmItem oItem = (MnmItem)m_lvSelectAddress.GetItemAt(e.X,e.Y);
			if (oItem != null) {
				miDefault.Enabled = true;
				btnDefault.Enabled = true;
				miProperties.Enabled = true;
			}
			else {
				miDefault.Enabled = false;
				btnDefault.Enabled = false;
				miProperties.Enabled = false;
			}
		}

		/// <summary>
		/// Opens the phone-number properties dialog modally for the selected right-hand row, with
		/// this form as owner. The row's cells are not re-read after it closes.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			MnmItem oItem = (MnmItem)this.m_lvSelectAddress.SelectedItems[0];
			if (oItem != null) {
				ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm oPhoneFrm = new weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm(null,m_oServerNode,oItem.Entry.getDn());
				oPhoneFrm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Does the same as miProperties_Click for the selected search row in the left list.
		/// </summary>
		private void miPhoneProperties_Click(object sender, System.EventArgs e)
		{
			MnmItem oItem = (MnmItem)this.m_lvAddress.SelectedItems[0];
			if (oItem != null) {
				ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm oPhoneFrm = new weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm(null,m_oServerNode,oItem.Entry.getDn());
				oPhoneFrm.ShowDialog(this);
			}
		}

		/// <summary>
		/// This state is updated on mouse down, before the left list's context menu opens.
		/// </summary>
		private void m_lvAddress_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Enables Properties only when the press lands on a search-result row.
			MnmItem oItem = (MnmItem)m_lvAddress.GetItemAt(e.X,e.Y);
			if (oItem != null) {
				miPhoneProperties.Enabled = true;
			}
			else {
				miPhoneProperties.Enabled = false;
			}
		}

		/// <summary>
		/// Handles column clicks for both lists, and the sender picks the list to re-sort. For
		/// example, clicking Partition after an ascending sort sets text comparison and Descending
		/// order.
		/// </summary>
		private void m_lvAddress_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			((ListViewItemComparer)m_oComparer).Column = e.Column;
			switch(e.Column) {
				case 0:
					// Only the phone-number column sorts numerically. Partition, user and default
					// sort as text.
					m_oComparer.bNumeric = true;
					break;
				default:
					m_oComparer.bNumeric = false;
					break;
			}
			// The order toggles on every click, even when a different column is clicked.
			if (m_oComparer.SortingType == SortOrder.Ascending) {
				m_oComparer.SortingType = SortOrder.Descending;
			}
			else {
				m_oComparer.SortingType = SortOrder.Ascending;
			}
			((CListView)sender).ListViewItemSorter = m_oComparer;
			((CListView)sender).Sort();
		}
	}
}
