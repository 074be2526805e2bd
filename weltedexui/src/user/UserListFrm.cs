/*
 * Shows one level of an LDAP directory as a list of organizations and users, and lets the operator
 * browse, add, edit, move, delete and filter those entries. updateUserList is the central path. It
 * records the current DN, queries organizational units and then users under it, and passes each
 * result set to DisplayUserList, which turns entries into rows that carry their CLdapEntry. The
 * menu, double-click, drag-and-drop and filter handlers read those row entries and act through the
 * server node's DServer connection. They then reload the list, patch rows in place, or drop rows.
 * Two SortOrder fields hold the sorting state that the column-click handler and SortListByName
 * share.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;

using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;

using static weltedex.debug.DebugView;
using weltedex.comm;

using weltedex.ldap;
using weltedex.sscp.provider;

namespace weltedex.ui.user
{
	/// <summary>
	/// Summary description for UserListFrm.
	/// </summary>
	public class UserListFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{

		/// <summary>
		/// DN whose children are listed. It starts empty, and updateUserList, the refresh handler
		/// and the parent navigation all read it.
		/// </summary>
		string            m_sCurrDn;	
        /// <summary>
        /// Direction of the last column-click sort. Each click flips it, and None counts as
        /// Ascending.
        /// </summary>
        SortOrder         m_oUserListSorting;
        /// <summary>
        /// Direction last applied to the Name column. SortListByName reuses it so that rows added
        /// later follow the user's chosen name order.
        /// </summary>
        SortOrder         m_oNameSorting;
		/// <summary>
		/// Owner window. It supplies the shared image list, the organization tree rebuild and the
		/// selected tree node.
		/// </summary>
		MainFrm			  m_mainFrm;
		/// <summary>
		/// Server node whose DS is cast to DServer for every LDAP call and for the user level
		/// check.
		/// </summary>
		MenuNode		  m_oServerNode;
        Hashtable         m_oAddressHash;
        SSCPPSProvider    m_oPSProvider;
        FTPInfo           m_oFTPInfo;

		/// <summary>
		/// Running count of address ids gathered during deletes. RemoveEntry raises it and also
		/// passes it by ref to the organization removal helper.
		/// </summary>
		int               m_nOperateCount = 0;

		private ContextMenu m_cmUser;
		private MenuItem m_cmiUserNew;
		private MenuItem m_cmiUserRemove;
		private MenuItem m_cmiUserProp;
		private ImageList m_oUserImageList;
		private MenuItem menuItem3;
		private MenuItem miAddOrg;
		private MenuItem m_cmiUserMove;
		private MenuItem menuItem1;
		private MenuItem miAddOrganization;
		private MenuItem menuItem5;
		private ToolBarButton toolBarButton1;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_lbCurrDn;
		private weltedex.share.control.CTextBox m_tbCurrDn;
		private System.Windows.Forms.MenuItem miRefresh;
		private MenuItem miAddUserGroup;
		private Panel pnlTop;
        private StatusBar sbUser;
        private StatusBarPanel pnlTotal;
		private StatusBarPanel pnlSearchCount;
		private FilterBox m_oFilterBox;
		private CListView m_lvUser;
        private ColumnHeader m_ColUserName;
        private ColumnHeader m_ColEntryType;
		private ColumnHeader m_ColAddress;
        private ColumnHeader m_ColDesc;
        private Button btnFullSearch;
        private ColumnHeader chUserId;
        private PictureBox m_btnToParents;
        private StatusBarPanel pnlResult;

		public UserListFrm( MainFrm mainFrm, MenuNode oServerNode)
			: base()
		{
			// These fields are assigned before InitializeComponent and the setup below, which read
			// m_mainFrm and m_oServerNode.
			m_mainFrm = mainFrm;
			m_oServerNode = oServerNode;
			m_sCurrDn = "";
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			initComponent();

			// Row image indexes such as 25, 3 and 22 refer to the main frame's image list, not to
			// m_oUserImageList.
			m_lvUser.SmallImageList = m_mainFrm.imageList1;
			m_lvUser.ContextMenu = m_cmUser;

			m_oUserListSorting = SortOrder.None;
			m_oNameSorting = SortOrder.None;

			// The filter box gets the same server node, and its OnFilterEvent comes back to
			// m_oFilterBox_OnFilterEvent.
			m_oFilterBox.InitFilter( m_oServerNode, 0);

			m_oAddressHash = weltedex.comm.Common.GetPhoneNumberHash( ((DServer)m_oServerNode.DS).Ldap);

			// Must run after the context menu is attached just above. Otherwise a monitor-level
			// user would keep the menu.
			levelControl();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserListFrm));
			this.pnlTop = new System.Windows.Forms.Panel();
			this.btnFullSearch = new System.Windows.Forms.Button();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.m_tbCurrDn = new weltedex.share.control.CTextBox();
			this.m_lbCurrDn = new System.Windows.Forms.Label();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.m_cmUser = new System.Windows.Forms.ContextMenu();
			this.m_cmiUserNew = new System.Windows.Forms.MenuItem();
			this.miAddOrganization = new System.Windows.Forms.MenuItem();
			this.miAddUserGroup = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.m_cmiUserMove = new System.Windows.Forms.MenuItem();
			this.m_cmiUserRemove = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.m_cmiUserProp = new System.Windows.Forms.MenuItem();
			this.sbUser = new System.Windows.Forms.StatusBar();
			this.pnlTotal = new System.Windows.Forms.StatusBarPanel();
			this.pnlSearchCount = new System.Windows.Forms.StatusBarPanel();
			this.pnlResult = new System.Windows.Forms.StatusBarPanel();
			this.m_oUserImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_lvUser = new weltedex.share.control.CListView();
			this.m_ColUserName = new System.Windows.Forms.ColumnHeader();
			this.chUserId = new System.Windows.Forms.ColumnHeader();
			this.m_ColEntryType = new System.Windows.Forms.ColumnHeader();
			this.m_ColAddress = new System.Windows.Forms.ColumnHeader();
			this.m_ColDesc = new System.Windows.Forms.ColumnHeader();
			this.miAddOrg = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.m_btnToParents = new System.Windows.Forms.PictureBox();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlResult)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_btnToParents)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.m_btnToParents);
			this.pnlTop.Controls.Add(this.btnFullSearch);
			this.pnlTop.Controls.Add(this.m_oFilterBox);
			this.pnlTop.Controls.Add(this.m_tbCurrDn);
			this.pnlTop.Controls.Add(this.m_lbCurrDn);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 25);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(774, 123);
			this.pnlTop.TabIndex = 0;
			// 
			// btnFullSearch
			// 
			this.btnFullSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFullSearch.Location = new System.Drawing.Point(682, 45);
			this.btnFullSearch.Name = "btnFullSearch";
			this.btnFullSearch.Size = new System.Drawing.Size(83, 70);
			this.btnFullSearch.TabIndex = 10;
			this.btnFullSearch.Text = "Full Search";
			this.btnFullSearch.UseVisualStyleBackColor = true;
			this.btnFullSearch.Click += new System.EventHandler(this.btnFullSearch_Click);
			// 
			// m_oFilterBox
			// 
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 36);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(660, 79);
			this.m_oFilterBox.TabIndex = 8;
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			// 
			// m_tbCurrDn
			// 
			this.m_tbCurrDn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_tbCurrDn.BackColor = System.Drawing.Color.White;
			this.m_tbCurrDn.Location = new System.Drawing.Point(82, 9);
			this.m_tbCurrDn.Name = "m_tbCurrDn";
			this.m_tbCurrDn.ReadOnly = true;
			this.m_tbCurrDn.Size = new System.Drawing.Size(652, 21);
			this.m_tbCurrDn.TabIndex = 5;
			// 
			// m_lbCurrDn
			// 
			this.m_lbCurrDn.AutoSize = true;
			this.m_lbCurrDn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lbCurrDn.Location = new System.Drawing.Point(13, 9);
			this.m_lbCurrDn.Name = "m_lbCurrDn";
			this.m_lbCurrDn.Size = new System.Drawing.Size(54, 15);
			this.m_lbCurrDn.TabIndex = 7;
			this.m_lbCurrDn.Text = "Location";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			// 
			// m_cmUser
			// 
			this.m_cmUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_cmiUserNew,
            this.miAddOrganization,
            this.miAddUserGroup,
            this.menuItem1,
            this.m_cmiUserMove,
            this.m_cmiUserRemove,
            this.menuItem5,
            this.miRefresh,
            this.m_cmiUserProp});
			// 
			// m_cmiUserNew
			// 
			this.m_cmiUserNew.Index = 0;
			this.m_cmiUserNew.Text = "Add User";
			this.m_cmiUserNew.Click += new System.EventHandler(this.m_cmiUserNew_Click);
			// 
			// miAddOrganization
			// 
			this.miAddOrganization.Index = 1;
			this.miAddOrganization.Text = "Add Organization";
			this.miAddOrganization.Click += new System.EventHandler(this.miAddOrg_Click);
			// 
			// miAddUserGroup
			// 
			this.miAddUserGroup.Index = 2;
			this.miAddUserGroup.Text = "Add User Group";
			this.miAddUserGroup.Visible = false;
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// m_cmiUserMove
			// 
			this.m_cmiUserMove.Index = 4;
			this.m_cmiUserMove.Text = "Move";
			this.m_cmiUserMove.Click += new System.EventHandler(this.m_cmiUserMove_Click);
			// 
			// m_cmiUserRemove
			// 
			this.m_cmiUserRemove.Index = 5;
			this.m_cmiUserRemove.Text = "Delete";
			this.m_cmiUserRemove.Click += new System.EventHandler(this.m_cmiUserRemove_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 6;
			this.menuItem5.Text = "-";
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 7;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// m_cmiUserProp
			// 
			this.m_cmiUserProp.Index = 8;
			this.m_cmiUserProp.Text = "Properties";
			this.m_cmiUserProp.Click += new System.EventHandler(this.m_cmiUserProp_Click);
			// 
			// sbUser
			// 
			this.sbUser.Location = new System.Drawing.Point(0, 476);
			this.sbUser.Name = "sbUser";
			this.sbUser.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.pnlTotal,
            this.pnlSearchCount,
            this.pnlResult});
			this.sbUser.ShowPanels = true;
			this.sbUser.Size = new System.Drawing.Size(774, 22);
			this.sbUser.TabIndex = 5;
			// 
			// pnlTotal
			// 
			this.pnlTotal.Name = "pnlTotal";
			this.pnlTotal.Text = "Total Users : 0";
			this.pnlTotal.Width = 150;
			// 
			// pnlSearchCount
			// 
			this.pnlSearchCount.Name = "pnlSearchCount";
			this.pnlSearchCount.Width = 150;
			// 
			// pnlResult
			// 
			this.pnlResult.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.pnlResult.Name = "pnlResult";
			this.pnlResult.Width = 457;
			// 
			// m_oUserImageList
			// 
			this.m_oUserImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_oUserImageList.ImageStream")));
			this.m_oUserImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_oUserImageList.Images.SetKeyName(0, "");
			this.m_oUserImageList.Images.SetKeyName(1, "");
			this.m_oUserImageList.Images.SetKeyName(2, "");
			this.m_oUserImageList.Images.SetKeyName(3, "");
			this.m_oUserImageList.Images.SetKeyName(4, "");
			// 
			// m_lvUser
			// 
			this.m_lvUser.AllowDrop = true;
			this.m_lvUser.BackColor = System.Drawing.SystemColors.Window;
			this.m_lvUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColUserName,
            this.chUserId,
            this.m_ColEntryType,
            this.m_ColAddress,
            this.m_ColDesc});
			this.m_lvUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvUser.FullRowSelect = true;
			this.m_lvUser.GridLines = true;
			this.m_lvUser.Location = new System.Drawing.Point(0, 148);
			this.m_lvUser.Name = "m_lvUser";
			this.m_lvUser.Size = new System.Drawing.Size(774, 328);
			this.m_lvUser.TabIndex = 6;
			this.m_lvUser.UseCompatibleStateImageBehavior = false;
			this.m_lvUser.View = System.Windows.Forms.View.Details;
			this.m_lvUser.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_lvUser_DragDrop);
			this.m_lvUser.DoubleClick += new System.EventHandler(this.m_lvUser_DoubleClick);
			this.m_lvUser.Resize += new System.EventHandler(this.m_lvUser_Resize);
			this.m_lvUser.DragOver += new System.Windows.Forms.DragEventHandler(this.m_lvUser_DragOver);
			this.m_lvUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_lvUser_KeyDown);
			this.m_lvUser.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvUser_ColumnClick);
			this.m_lvUser.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_lvUser_ItemDrag);
			this.m_lvUser.OnVScrollBottom += new ListViewEmbeddedControls.ScrollBottomEventHandler(this.m_lvUser_OnVScrollBottom);
			this.m_lvUser.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvUser_MouseDown);
			// 
			// m_ColUserName
			// 
			this.m_ColUserName.Text = "Name";
			this.m_ColUserName.Width = 160;
			// 
			// chUserId
			// 
			this.chUserId.Text = "User ID";
			this.chUserId.Width = 100;
			// 
			// m_ColEntryType
			// 
			this.m_ColEntryType.Text = "Type";
			this.m_ColEntryType.Width = 121;
			// 
			// m_ColAddress
			// 
			this.m_ColAddress.Text = "Phone Number";
			this.m_ColAddress.Width = 110;
			// 
			// m_ColDesc
			// 
			this.m_ColDesc.Text = "Description";
			this.m_ColDesc.Width = 200;
			// 
			// miAddOrg
			// 
			this.miAddOrg.Index = -1;
			this.miAddOrg.Text = "Add Organization";
			this.miAddOrg.Click += new System.EventHandler(this.miAddOrg_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = -1;
			this.menuItem3.Text = "-";
			// 
			// m_btnToParents
			// 
			this.m_btnToParents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnToParents.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_btnToParents.Image = global::Properties.Resources.go_up;
			this.m_btnToParents.Location = new System.Drawing.Point(740, 9);
			this.m_btnToParents.Name = "m_btnToParents";
			this.m_btnToParents.Size = new System.Drawing.Size(25, 20);
			this.m_btnToParents.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_btnToParents.TabIndex = 11;
			this.m_btnToParents.TabStop = false;
			this.m_btnToParents.Click += new System.EventHandler(this.m_btnToParents_Click);
			// 
			// UserListFrm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.Controls.Add(this.m_lvUser);
			this.Controls.Add(this.sbUser);
			this.Controls.Add(this.pnlTop);
			this.Name = "UserListFrm";
			this.Size = new System.Drawing.Size(774, 498);
			this.Controls.SetChildIndex(this.pnlTop, 0);
			this.Controls.SetChildIndex(this.sbUser, 0);
			this.Controls.SetChildIndex(this.m_lvUser, 0);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlResult)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_btnToParents)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets the control's title text outside the designer code.
		/// </summary>
		private void initComponent()
		{
			this.Text = "Phone Users";
		} 

		/// <summary>
		/// Restricts the list by the connection's user level. At monitor level, the right-click
		/// menu is detached, so its add, move, delete and properties items cannot be reached that
		/// way.
		/// </summary>
		public void levelControl()
		{
		
			if( ((DServer)m_oServerNode.DS).Level == weltedex.comm.UserLevel.ulMonitor)
			{
				// reset context menu
				m_lvUser.ContextMenu = null;
				m_lvUser.ContextMenuStrip = null;
			}

		}

		#region properties...

        /// <summary>
        /// Current DN. Setting it changes only the stored value. It does not reload the list or
        /// update the location box; updateUserList does both.
        /// </summary>
        public string CurrentDn
		{
			get
			{
				return m_sCurrDn;
			}
			set
			{ 
				m_sCurrDn = value; 
			}
		}

		/// <summary>
		/// Exposes the list view so that other code can read its rows.
		/// </summary>
		public ListView UserList
		{
			get
			{
				return m_lvUser;
			}
		}

		#endregion

		public MainFrm getMainFrm()
		{
			return m_mainFrm;
		}

		/// <summary>
		/// Re-sorts all rows in the name direction last chosen by column click. The comparers get
		/// column indexes, as in the column-click handler. The rows are sorted on column 0 first
		/// and then on column 1, both in m_oNameSorting's direction. With no column click yet, the
		/// direction is SortOrder.None and is passed to the comparers as is.
		/// </summary>
		public void SortListByName()
		{
            ListViewItemComparer comparer = new ListViewItemComparer( 0);
            ListViewItemComparer sorter = new ListViewItemComparer( 1);

            // Both branches run the same steps. The switch only separates the stored direction
            // cases.
            switch( m_oUserListSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    comparer.SortingType = m_oNameSorting; 
                    sorter.SortingType = m_oNameSorting;
                    m_lvUser.ListViewItemSorter = comparer;
                    m_lvUser.Sort();
                    m_lvUser.ListViewItemSorter = sorter;
                    m_lvUser.Sort();
                    break;
                case SortOrder.Descending:
                    comparer.SortingType = m_oNameSorting;
                    sorter.SortingType = m_oNameSorting;
                    m_lvUser.ListViewItemSorter = comparer;
                    m_lvUser.Sort();
                    m_lvUser.ListViewItemSorter = sorter;
                    m_lvUser.Sort();
                    break;
            }
        }

		/*
		 * updates the User list whenever the Dn is changed.
		 */
        public void updateUserList( string sBaseDn)
		{
			// Clears the rows before the DN changes, so a failed search leaves an empty list
			// rather than the old level.
			m_lvUser.Items.Clear();

			this.CurrentDn = sBaseDn;

			// The location box shows the DN converted to a tree path, not the raw DN.
			m_tbCurrDn.Text = weltedex.comm.Common.ConvertDnToTreePath( ((DServer)m_oServerNode.DS).Ldap, sBaseDn );

			// At the users root or an empty DN there is no parent to go to, so the up button and,
			// through its Enabled check, the Backspace key are disabled.
			if( sBaseDn == comm.Common.DN_USERS || sBaseDn == "") {
				m_btnToParents.Enabled = false;
			}
			else {
				m_btnToParents.Enabled = true;
			}
            
			try
            {
                this.Cursor = Cursors.WaitCursor;

                // Organizations are fetched first and users second. Each DisplayUserList call
                // appends its rows and then sorts the whole list.
                string sFilter = "(|(objectClass=organizationalUnit)(objectClass=cmocUnit))";
                
                ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( sFilter, sBaseDn);

                this.DisplayUserList(oList);

                ArrayList userList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocUser)", sBaseDn);
                this.DisplayUserList(userList);
            }
            catch( System.NullReferenceException e)
            {
                // A null reference is only logged, so the list stays as far as it was filled and
                // no restart is requested.
                Debug.println( e.ToString());
            }
            catch (System.Exception e)
            {
                // Any other failure is shown and handed to TimeoutRestart with the node and
                // message.
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                comm.Common.Main.TimeoutRestart( m_oServerNode, e.Message);
            }
            finally
            {                
                this.Cursor = Cursors.Default;                
            }

			// Runs after the try block whether the search worked or not. The total is a separate
			// directory-wide count, not the number of rows shown.
			pnlTotal.Text = "Total Users : " + comm.Common.GetUserTotalCount( ((DServer)m_oServerNode.DS).Ldap).ToString(); 

        }

		/*
		 * Display List into User list
		 */
		private void DisplayUserList(ArrayList oUserList)
		{
			// One value array is filled for each entry. Its columns are name, user id (cn), type
			// text, phone addresses and description.
			string[] sValue = new string[5];
			string   sName = "";
			string   sAddrss = "";
			string   sDescript = "";

			for (int i = 0; i < oUserList.Count; i++)
			{
				CLdapEntry entry = (CLdapEntry)oUserList[i];
				sName = "";
				sAddrss = "";
				sDescript = "";

				try
				{
				// Type 0 entries are users. The name is "sn givenName". With only givenName
				// present, the name is just that value.
				if ( entry.m_nEntryType == 0)		// user
                {
                    if (entry.Attributes.ContainsKey("sn"))
                    {
                        sName = ((CAttribute)entry.Attributes["sn"]).Value;
                        sName += " ";
                    }
                    if (entry.Attributes.ContainsKey("givenName"))
                    {
                        sName += ((CAttribute)entry.Attributes["givenName"]).Value;
                    }
                    if (entry.Attributes.ContainsKey("cmatAddressString"))
                    {
                        ArrayList oAddrList = ((CAttribute)entry.Attributes["cmatAddressString"]).getValues();
                        // Each address gets a leading comma, and the first character is cut
                        // afterwards. For ["100","200"] this gives ",100,200" and then "100,200".
                        // An empty list leaves "" untouched.
                        for (int j = 0; j < oAddrList.Count; j++)
                        {
                            sAddrss += "," + oAddrList[j];
                        }
                        if (sAddrss.Length > 0)
                        {
                            sAddrss = sAddrss.Substring(1, sAddrss.Length - 1);
                        }
                    }

                    if (entry.Attributes.ContainsKey("description"))
                    {
                        sDescript = ((CAttribute)entry.Attributes["description"]).Value;
                    }

					sValue[0] = sName;
					// cn is read without a ContainsKey check. A user without cn throws here, and
					// the catch below skips that row.
					sValue[1] = ((CAttribute)entry.Attributes["cn"]).Value;
					sValue[2] = weltedex.comm.Common.GetUserTypeString(entry.getEntryType());
					sValue[3] = sAddrss;
                    sValue[4] = sDescript;
					m_lvUser.Items.Add(new MnmItem( sValue, 25, entry));
				}
				else if ( entry.m_nEntryType == 1 )		// organization
				{
					// Type 1 entries are organizations. The shown name is st when present and ou
					// otherwise, and the phone and id columns stay blank.
					if (entry.Attributes.ContainsKey("description"))
					{
						sDescript = ((CAttribute)entry.Attributes["description"]).Value;
					}

					if (entry.Attributes.ContainsKey("st"))
					{
						sName = ((CAttribute)entry.Attributes["st"]).Value;
					}                    
                    else
                    {
                        sName = ((CAttribute)entry.Attributes["ou"]).Value;
					}                    

					string sEntryCount = "";
					if (entry.Attributes.ContainsKey("apatEntryCount"))
					{
						// An entry count is added to the name. For st "Sales" and a count of 12,
						// the row reads "Sales  [12]".
						sEntryCount = "  [" + ((CAttribute)entry.Attributes["apatEntryCount"]).Value + "]" ;
					}

					// The two builtin container names are never listed. The continue is inside the
					// try, so it just moves on to the next entry.
					if ( sName.CompareTo( "_builtInUsers") == 0 || sName.CompareTo( "builtinGroups") == 0 )
					{
						continue;
					}

					sValue[0] = sName + sEntryCount;
                    sValue[1] = "";
					sValue[2] = weltedex.comm.Common.GetUserTypeString(entry.getEntryType());
					sValue[3] = "";
					sValue[4] = sDescript;
					m_lvUser.Items.Add(new MnmItem( sValue, 3, entry));
				}

                }
                catch (Exception ex)
                {
                    // A failure on one entry is logged, and the loop goes on with the remaining
                    // entries.
                    Debug.println(ex.ToString());
                }
			}


			// An empty result skips sorting entirely.
			if( oUserList.Count > 0)
            {
                SortListByName();            
            }
        }
		
		/*
		 * Update List into parent list
		 */
        public void updateUserListToParent()
        {
            // Moves CurrentDn one level up and reloads. Any failure from the parent lookup reaches
            // the caller, such as GetPrevious.
            string sParentDn = comm.Common.GetParentsDnText( CurrentDn);
            CurrentDn = sParentDn;

            updateUserList( CurrentDn);
        }

		/*
		 * if user entry adds, Update User listview
		 */
		public void AddUser( string sUserName, 
			                 String sId, 
							 String sDescription, 
							 ArrayList oAddressList,
							 CLdapEntry oEntry)
		{
			try
			{
				// convert ArrayList to String for address
				string sAddressString = "";
				// A null address list yields an empty phone column. Items are joined with commas
				// the same way as in DisplayUserList.
				if( oAddressList != null)
				{
					for( int i = 0; i < oAddressList.Count; i++)
					{
						sAddressString += "," + oAddressList[i];
					}
					if( sAddressString.Length > 0)
					{
						sAddressString = sAddressString.Substring(1, sAddressString.Length -1);
					}
				}

				// Display User List
				string[] sValue = new string[5];
				sValue[0] = sUserName;
                sValue[1] = sId;
                sValue[2] = weltedex.comm.Common.GetUserTypeString(oEntry.getEntryType());
				sValue[3] = sAddressString;
				sValue[4] = sDescription;

				// Picks the row image from the entry type: 0 gives 25, 1 gives 3 and 2 gives 22.
				// Any other type keeps image 0.
				int nImage = 0;
				switch( oEntry.getEntryType())
				{
						// User
					case 0:
						nImage = 25;
						break;

						// Organization
					case 1:
						nImage = 3;
						break;
					
						// User group
					case 2:
						nImage = 22;
						break;
				}
				m_lvUser.Items.Add(new MnmItem( sValue, nImage, oEntry));
                // Re-sorts so that the new row takes its place in the current name order.
                SortListByName();
            }
			catch (Exception e)
            {
                // Failures reach the caller as a new Exception that carries only the original
                // message.
                throw new Exception(e.Message);
            }            
        }

		/*
		 * if user entry modifies, Update User listview
		 */
		public void UpdateUser( string sName,
			                    string sId,
			                    string sDescription,
			                    ArrayList oAddressList,
                                Hashtable oUserHash)
		{
			try
			{
				// convert ArrayList to String for address
				string sAddressString = "";
				if( oAddressList != null)
				{
					for( int i = 0; i < oAddressList.Count; i++)
					{
						sAddressString += "," + oAddressList[i];
					}
					if( sAddressString.Length > 0)
					{
						sAddressString = sAddressString.Substring(1, sAddressString.Length -1);
					}
				}

				// Only the first selected row is updated. With no selection, nothing changes
				// except the re-sort below. The type column is left as it was.
				if(m_lvUser.SelectedItems.Count > 0 )
				{
					MnmItem item = (MnmItem)m_lvUser.SelectedItems[0];
					item.Text = sName;
					item.SubItems[1].Text = sId;
					item.SubItems[3].Text = sAddressString;
					item.SubItems[4].Text = sDescription;
					// A null hash keeps the cached attributes. Otherwise the hash's attributes
					// replace those of the row's entry; the rest (cn, which a delete reads) stay.
					if( oUserHash != null) {
						foreach( DictionaryEntry oAttr in oUserHash) {
							item.Entry.m_oAttributes[oAttr.Key] = oAttr.Value;
						}
					}

					// Repaints so that the edited sub-item texts show at once.
					m_lvUser.Refresh();
				}

                SortListByName();
            }
			catch (Exception e)
            {
                throw e;
            }            
        }

		/*
		 * Remove Selected Entry
		 */
		public void RemoveEntry()
		{
			// BeginUpdate suspends painting while rows are removed one by one. EndUpdate in
			// finally resumes it on every path.
			m_lvUser.BeginUpdate();

			CLdapEntry oEntry = null;
			MnmItem oItem = null;

			StringBuilder oPhoneBuf = new StringBuilder();
			StringBuilder oNameBuf = new StringBuilder();

			ArrayList arrDn = new ArrayList();

			try
			{
				// Last-modified data under the current DN is updated once, before any entry is
				// removed.
				weltedex.comm.Common.UpdateLastModToUsers( ((DServer)m_oServerNode.DS).Ldap, CurrentDn);
			   				
				// Always takes the first selected row. Each branch must take that row out of the
				// selection, by removing it or deselecting it, or the loop would never end.
				while(m_lvUser.SelectedItems.Count != 0 )
				{
					oItem = (MnmItem)m_lvUser.SelectedItems[0];
					oEntry = oItem.Entry;

					if ( oEntry.getEntryType() == 0)		// user
					{
						if ( oItem.Entry.Attributes.ContainsKey( "cmatAddressId") )
						{
							ArrayList oAddrList = ((CAttribute)oItem.Entry.Attributes["cmatAddressId"]).getValues();
							for( int i = 0; i < oAddrList.Count; i++)
							{
								// The counter goes up once per address id of the user, and each id
								// is appended to a comma-separated buffer.
								this.m_nOperateCount++;
								if( oPhoneBuf.Length > 0) {
									oPhoneBuf.Append(",");
								}
								
								oPhoneBuf.Append( oAddrList[i].ToString());
							}
						}

						if ( oItem.Entry.Attributes.ContainsKey( "cn") )
						{
							string sName = ((CAttribute)oItem.Entry.Attributes["cn"]).Value;
							
							if( oNameBuf.Length > 0) {
								oNameBuf.Append(",");
							}
							
							oNameBuf.Append( sName);
						}


						// remove individual user entry
						comm.Common.RemoveUserEntry( m_oServerNode, oItem.Entry);
						m_lvUser.SelectedItems[0].Remove();
					}
					else if ( oEntry.getEntryType() == 1 )		// organization
					{
						// Any organization except the builtin user path is removed together with
						// its contents, and the organization tree is rebuilt after each one.
						if( oEntry.getDn() != comm.Common.PATH_BUILTIN_USER)
						{	
							arrDn.Add( oEntry.getDn());

							comm.Common.RemoveUmsUserOuEntrys( ref oPhoneBuf, ref m_nOperateCount, m_oServerNode, oItem.Entry.getDn());

						m_lvUser.SelectedItems[0].Remove();

						m_mainFrm.InitUserOrganizationTree();
						}
						else
						{
							MessageBox.Show("Can't remove builtin organization", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							// Meeting the builtin organization stops the whole loop. Selected rows
							// after it stay in the list, not removed.
							break;
						}
					}
					else
					{
						// Entries that are neither users nor organizations are only deselected, so
						// the loop can move on.
						oItem.Selected = false;
					}
                }
			}
			catch( Exception e)
			{
				// Matches the exact NO_SUCH_OBJECT message. The entry is already gone on the
				// server, so the warning is shown, the delete is tried again and the row is
				// dropped. The rest of the selection is left as it is.
				if( e.Message.CompareTo("Error code [32] -> NO_SUCH_OBJECT") == 0)
				{
					if( oEntry != null && oItem != null)
					{
						MessageBox.Show( e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

						// Remove deleted entry even if exception occured...
						((DServer)m_oServerNode.DS).Ldap.deleteEntry( oEntry.getDn());
						oItem.Remove();
					}
				}
				else
				{
					// Other errors go to the caller. The delete menu handler then shows them and
					// reloads the list.
					throw e;
				}
			}
			finally
			{
				m_lvUser.EndUpdate();
			}
		}

		/*
		 * remove selected item on User list
		 */
		public void removeUserListAfterMove()
		{
			// Drops every selected row after a move, because moved entries no longer belong under
			// the current DN.
			while(m_lvUser.SelectedItems.Count != 0 )
			{
				m_lvUser.SelectedItems[0].Remove();
			}
		}

		#region menu event handler

		/*
		 * Create new User Entry
		 */
		private void m_cmiUserNew_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// The two-argument constructor is used for adding. The properties paths pass the
				// entry DN as well.
				UserPropertiesFrm frm = new UserPropertiesFrm( this, m_oServerNode);
				frm.Text = "Add User";
				// The dialog is modal and owned by this control. The wait cursor stays until it
				// closes.
				frm.ShowDialog( this);
			}
			catch (Exception oe)
			{
				MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/*
		 * Create new Organization Entry
		 */
		private void miAddOrg_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				OrganizationPropertiesFrm frm = new OrganizationPropertiesFrm(this, m_oServerNode);
                frm.Text = "Add Organization";
				frm.ShowDialog(this);
			}
			catch (Exception oe)
			{
				MessageBox.Show( this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miAddUserGroup_Click(object sender, System.EventArgs e)
		{
		}

		/*
		 * Modify dn for selected Entry(one time one Entry)
		 */
		private void m_cmiUserMove_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Moves only the first selected entry. With nothing selected, the index throws and
				// the catch shows the message.
				string sDn = ((MnmItem)(m_lvUser.SelectedItems[0])).Entry.getDn();

				UserModifyFrm frm = new UserModifyFrm(this, m_oServerNode, sDn);
				frm.ShowDialog();
			}
			catch (Exception oe)
			{
				MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/*
		 * Remove Selected Entry with confirm
		 */
		private void m_cmiUserRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_lvUser.SelectedItems.Count > 0)
				{
					// One confirmation covers every selected row.
					string sMessage = "Are you sure you want to remove this entry?";
					DialogResult rs = MessageBox.Show(this, sMessage, "Delete Entry", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if( rs == DialogResult.Yes)
					{
						this.Cursor = Cursors.WaitCursor;
						
						RemoveEntry();
					}
				}
			}
			catch (Exception oe)
			{
				MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
                // After a failed delete, the list is reloaded from the directory so that the rows
                // match what was actually removed.
                updateUserList(m_sCurrDn);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/*
		 * Show Properties of selected Entry
		 */
		private void m_cmiUserProp_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				if (m_lvUser.SelectedItems.Count > 0)
				{
					MnmItem oItem = (MnmItem)m_lvUser.SelectedItems[0];
					// The dialog is chosen by entry type: 0 opens user properties and 1 opens
					// organization properties. Other types do nothing.
					if( oItem.Entry.getEntryType() == 0)		// user
					{
						UserPropertiesFrm frm = new UserPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
						frm.Text = "User Properties";
						frm.ShowDialog( this);
					}
					else if( oItem.Entry.getEntryType() == 1 )		// organization
					{
						OrganizationPropertiesFrm frm = new OrganizationPropertiesFrm(this, m_oServerNode, 2, oItem.Entry.getDn());
						frm.Text = "Organization Properties";
						frm.ShowDialog( this);
					}
				}
			}
			catch (Exception oe)
			{
				MessageBox.Show( this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

        /*
        * Sort list with column index
        */
        private void m_lvUser_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The clicked column is sorted first, and then the rows are sorted again on column 1
            // in the opposite direction. On the first click on Name, from the None state, column 0
            // is sorted Descending, column 1 Ascending, and the state becomes Descending. The next
            // click reverses both.
            ListViewItemComparer comparer = new ListViewItemComparer(e.Column);
            ListViewItemComparer sorter = new ListViewItemComparer(1);

            switch( m_oUserListSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    comparer.SortingType = SortOrder.Descending;
                    m_lvUser.ListViewItemSorter = comparer;
                    m_lvUser.Sort();
                    m_oUserListSorting = SortOrder.Descending;
                    sorter.SortingType = SortOrder.Ascending;
                    m_lvUser.ListViewItemSorter = sorter;
                    m_lvUser.Sort();
                    break;
                case SortOrder.Descending:
                    comparer.SortingType = SortOrder.Ascending;
                    m_lvUser.ListViewItemSorter = comparer;
                    m_lvUser.Sort();
                    m_oUserListSorting = SortOrder.Ascending;
                    sorter.SortingType = SortOrder.Descending;
                    m_lvUser.ListViewItemSorter = sorter;
                    m_lvUser.Sort();
                    break;
            }

            // Only clicks on the Name column update the direction that SortListByName reuses.
            if( e.Column == 0)
            {
                m_oNameSorting = m_oUserListSorting;
            }
        }

        /*
         * List double click event, change UserList depending on item Type(Organization/User)
         */
        private void m_lvUser_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                MnmItem item = (MnmItem)(m_lvUser.SelectedItems[0]);

                // Double-clicking an organization opens it as the new current level.
                // Double-clicking a user opens its properties.
                if ( item.Entry.getEntryType() == 1)		// organization
                {
                    updateUserList(item.Entry.getDn());
                }
                else if ( item.Entry.getEntryType() == 0)		// user
                {
                    this.Cursor = Cursors.WaitCursor;

                    UserPropertiesFrm frm = new UserPropertiesFrm(this, m_oServerNode, item.Entry.getDn());
                    frm.Text = "User Properties";
                    frm.ShowDialog( this);
                }

                // After either action, the node selected in the main frame's tree is expanded.
                MenuNode parentNode = m_mainFrm.GetSelectedNode();
                if( parentNode != null)
                {
                    parentNode.Expand();
                }
            }
            catch (Exception oe)
            {
                MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /*
         * Mouse down event
         */
        private void m_lvUser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right-clicking a row enables every context menu item. Right-clicking empty space
            // disables only the three items that need a selected entry. The state lasts until the
            // next right-click.
            if (e.Button == MouseButtons.Right)
            {
                MnmItem item = (MnmItem)m_lvUser.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    for (int i = 0; i < m_cmUser.MenuItems.Count; i++ )
                    {
                        m_cmUser.MenuItems[i].Enabled = true;
                    }
                }
                else
                {
                    m_cmiUserMove.Enabled = false;
					m_cmiUserRemove.Enabled = false;
					m_cmiUserProp.Enabled = false;
                }
            }
        }

        /*
         * Key down event
         */
		private void m_lvUser_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Backspace goes up one level only when the up button is enabled, so it does nothing
            // at the users root.
            if( e.KeyCode == Keys.Back && m_btnToParents.Enabled == true)
            {
                GetPrevious();
            }
        }

        /*
         * Drag Item event, starts moving the selected entries
         */
        private void m_lvUser_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (m_lvUser.SelectedItems.Count > 0)
            {
                ArrayList list = new ArrayList();
                for (int i = 0; i < m_lvUser.SelectedItems.Count; i++)
                {
                    DragDropData dragItem = new DragDropData();
                    MnmItem item = (MnmItem)m_lvUser.SelectedItems[i];
                    dragItem.SrcEntry = item.Entry;
                    // SrcType 2 marks the data as coming from this list. DragOver only accepts
                    // drops with that marker.
                    dragItem.SrcType = 2;
                    list.Add(dragItem);
                }

                // The payload is an ArrayList of DragDropData. DragOver and DragDrop read it back
                // by that type.
                DoDragDrop(list, DragDropEffects.Move);
            }
        }

        /*
         * Dragover event , if mouse pointer  is over ListViewItem, changes mouse pointer
         */
        private void m_lvUser_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            point = m_lvUser.PointToClient(point);
            MnmItem targetItem = (MnmItem)m_lvUser.GetItemAt(point.X, point.Y);
            ArrayList sourceItem = (ArrayList)(e.Data.GetData(typeof(ArrayList)));
            // A drop is refused unless the pointer is over an organization row whose DN differs
            // from the first dragged entry's DN. Only the first dragged entry is checked here.
            e.Effect = DragDropEffects.None;

            if (targetItem != null && sourceItem != null)
            {
                DragDropData sData = (DragDropData)sourceItem[0];
                if ( targetItem.Entry.getEntryType() == 1 && 
					 sData.SrcType == 2 && 
					 sData.SrcEntry.getDn() != targetItem.Entry.getDn())
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /*
         * Drag Drop event , moves Source Entry List into Destination Entry List
         */
        private void m_lvUser_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                bool bExistName = false;
                StringBuilder oUserList = new StringBuilder();

                ArrayList oDnList = new ArrayList();
                ArrayList sourceData = (ArrayList)e.Data.GetData(typeof(ArrayList));
                Point point = new Point(e.X, e.Y);
                point = m_lvUser.PointToClient(point);

                MnmItem targetItem = (MnmItem)m_lvUser.GetItemAt(point.X, point.Y);
                // The drop target is the organization row under the pointer, and its DN becomes
                // the new parent.
                string sTargetDn = targetItem.Entry.getDn();

				string sParentTarDn = targetItem.Entry.getDn();

                // check duplicate name
                for (int i = 0; i < sourceData.Count; i++)
                {
                    // If any dragged entry is the target itself, nothing is moved and a warning is
                    // shown instead.
                    if (((DragDropData)sourceData[i]).SrcEntry.getDn() == sTargetDn)
                    {
						bExistName = true;
						break;
                    }
                }

                if (bExistName == false)
                {
					// Used as a set of DNs whose presence groups get notified once the moves are
					// done. Two users from the same OU add that OU only once.
					Hashtable oUserParentHash = new Hashtable();
					
					DragDropData dragData;

					for (int i = 0; i < sourceData.Count; i++)
                    {
						dragData = (DragDropData)sourceData[i];
						string sDn = dragData.SrcEntry.getDn();
                        string sEntryDn = dragData.SrcEntry.getDn();
						string sOU = dragData.SrcEntry.getRdn();
						// New DN of the moved entry. RDN "cn=u1" dropped on "ou=HR,o=x" gives
						// "cn=u1,ou=HR,o=x".
						string sDestDn = sOU + "," + sParentTarDn;
						
						if( dragData.SrcEntry.getEntryType() == 1)		// organization
						{
							if( !oUserParentHash.ContainsKey( sEntryDn))
							{
								// For an organization, its own old DN is recorded, not its
								// parent's.
								oUserParentHash.Add(sEntryDn, sEntryDn);
							}

                            oDnList.Add(dragData.SrcEntry.getDn());
                            ((DServer)m_oServerNode.DS).Ldap.moveEntry(sDn, sTargetDn, 1);
                            
							// update User Entry Lastmod attribute
							weltedex.comm.Common.UpdateLastModToUsers( ((DServer)m_oServerNode.DS).Ldap, sDestDn);
							// Last-modified data is updated at both the new location and the old
							// DN.
							weltedex.comm.Common.UpdateLastModToUsers( ((DServer)m_oServerNode.DS).Ldap, sEntryDn);

                            try
                            {
                                weltedex.comm.Common.updatePresGroupId(m_oServerNode, sDestDn);

                            	weltedex.comm.Common.SendPsNotify( m_oServerNode, "/configure/presence//address-book/update/" + sDestDn);
                            }
                            catch( Exception oe)
                            {
                            	// Presence update failures only warn. The directory move has
                            	// already happened and the loop continues.
                            	MessageBox.Show( this, oe.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            m_mainFrm.InitUserOrganizationTree();
						}
						else if( dragData.SrcEntry.getEntryType() == 0 )		// user
						{
							// The old parent is everything after the first comma.
							// "cn=u1,ou=Sales,o=x" gives "ou=Sales,o=x".
							string sUserParDn = sEntryDn.Substring(sEntryDn.IndexOf(',') + 1);

							if( !oUserParentHash.ContainsKey( sUserParDn))
							{
								oUserParentHash.Add(sUserParDn, sUserParDn);
							}

							if ( dragData.SrcEntry.Attributes.ContainsKey("cn") )
							{
								string sName = ((CAttribute)dragData.SrcEntry.Attributes["cn"]).Value;
							
								if( oUserList.Length > 0) {
									oUserList.Append(",");
								}
							
								oUserList.Append( sName);
							}

                            ((DServer)m_oServerNode.DS).Ldap.moveEntry(sDn, sTargetDn, 0);

							// update User Entry Lastmod attribute
							weltedex.comm.Common.UpdateLastModToUsers( ((DServer)m_oServerNode.DS).Ldap, sParentTarDn);
							weltedex.comm.Common.UpdateLastModToUsers( ((DServer)m_oServerNode.DS).Ldap, sUserParDn);

							// set guardianship of source Entry to User moving to
							string sPresGroupId = weltedex.comm.Common.GetPresenceGroupId( m_oServerNode, sParentTarDn);
							
							try
							{
								// The moved user takes the target organization's presence group
								// id, which is written only when that id is non-empty.
								if( sPresGroupId.CompareTo("") != 0 )
								{
									Hashtable oHash = new Hashtable();
									oHash.Add("msatPresGroupId", sPresGroupId);
									((DServer)m_oServerNode.DS).Ldap.setProperty( sDestDn, oHash);
								}

                            	weltedex.comm.Common.SendPsNotify( m_oServerNode, "/configure/presence//address-book/update/" + sDestDn);
							}
                            catch (Exception oe)
                            {
                            	MessageBox.Show( this, oe.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
							// Entry counts are adjusted for the user's old DN and the target.
							weltedex.ui.search.OrganizationEntryCounter.UpdateEntryCountAfterMove(((DServer)m_oServerNode.DS).Ldap, dragData.SrcEntry.getDn(), sParentTarDn);
						}
					}

					
					// The target DN is added last, so its presence group is also notified even
					// when only organizations moved.
					if( !oUserParentHash.ContainsKey( sParentTarDn))
					{
						oUserParentHash.Add(sParentTarDn, sParentTarDn);
					}
					
					StringBuilder sFailList = new StringBuilder();
					IDictionaryEnumerator enu = oUserParentHash.GetEnumerator(); 
					while( enu.MoveNext()) 
					{ 
						string sParentDn = enu.Value.ToString();
						string sPresGroupId = weltedex.comm.Common.GetPresenceGroupId( m_oServerNode, sParentDn);
						if( sPresGroupId.CompareTo("") != 0 )
						{
							try
							{
								weltedex.comm.Common.SendPsNotify( m_oServerNode, "/configure/presence//presencegroup/update/" + sPresGroupId);
							}
							catch( Exception oe)
							{
								// Notification failures are collected and then shown together in a
								// single warning.
								sFailList.Append( oe.Message).Append("\r\n");
							}
						}
					}

					if( sFailList.Length > 0)
					{
						MessageBox.Show( this, sFailList.ToString(), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

                    // Reached only when the loop finished. If a move fails partway, earlier moves
                    // stay done and the rows are kept, and the outer catch reports the error.
                    removeUserListAfterMove();
                }
                else
                {
                    string sMessage = "The destination entry and the source entry have same Dn(Path) ";
                    MessageBox.Show(this, sMessage, "Move failure", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception oe)
            {
                Debug.println( oe.ToString());
                MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
            }
        }

		/*
		 * To previous Dn depending on current Dn
		 */
		private void m_btnToParents_Click(object sender, System.EventArgs e)
		{
			GetPrevious();
		}

		private void GetPrevious()
		{
			try
			{
				// Navigation errors are split: a null reference is only logged, and anything else
				// is shown and triggers TimeoutRestart.
				updateUserListToParent();
			}
			catch( System.NullReferenceException nullExcept)
			{
				Debug.println( nullExcept.ToString());
			}
			catch (System.Exception oe)
			{
				MessageBox.Show( oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
			}
		}

		/*
		 * Refreshes list
		 */
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Reloads the current DN. The F5 shortcut on this menu item leads here too.
				updateUserList( this.CurrentDn);
			}
			catch( System.NullReferenceException nullExcept)
			{
				Debug.println( nullExcept.ToString());
			}
			catch (System.Exception oe)
			{
				MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				comm.Common.Main.TimeoutRestart( m_oServerNode, oe.Message);
			}
		}

		/*
		 * Change Scrollbar
		 */
		private void m_lvUser_Resize(object sender, System.EventArgs e)
		{
			// Calls the list view's ClearBottomPos on every resize.
			m_lvUser.ClearBottomPos();
		}

        private void m_lvUser_OnVScrollBottom(object Sender)
		{
		}
		#endregion

		#region filter event
		/*
		 * Deletes all user items in UserList, keeping organizations
		 */
		private void ClearAllUser()
		{
			// Organization rows (type 1) are copied out, the list is cleared, and they are added
			// back. Rows of every other type are dropped.
			ArrayList saveItem = new ArrayList();
			for( int i = 0; i < m_lvUser.Items.Count; i++)
			{
				MnmItem tempItem = (MnmItem)(m_lvUser.Items[i]);
				if( tempItem.Entry.getEntryType() == 1 )		// organization
				{
					saveItem.Add(tempItem);
				}
			}

			m_lvUser.Items.Clear();

			for( int i = 0; i < saveItem.Count; i++)
			{
				m_lvUser.Items.Add((MnmItem)saveItem[i]);
			}
		}

		/*
		 * Filtering User List by Filterbox in Filterpanel
		 */
		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			pnlResult.Text = "";
			int nCount = 0;

			// Users already listed are removed before the search, so only this search's matches
			// appear alongside the organizations.
			ClearAllUser();

			this.Cursor = Cursors.WaitCursor;
			try
			{
				string[] sValue = new string[5];

				// The filter text comes from the filter box and is searched under CurrentDn.
				ArrayList schRes = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(e.Filter, this.CurrentDn);
				
				for (int i = 0; i < schRes.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)schRes[i];
					string sName = "";
					
					if (entry.Attributes.ContainsKey("sn"))
					{
						sName = ((CAttribute)entry.Attributes["sn"]).Value;
						sName += " ";
					}
					if (entry.Attributes.ContainsKey("givenName"))
					{
						sName += ((CAttribute)entry.Attributes["givenName"]).Value;
					}

					sValue[0] = sName;
					// cn is read without a check. A result without cn throws out of the loop, and
					// rows added so far stay in the list.
					sValue[1] = ((CAttribute)entry.Attributes["cn"]).Value;
					// Every result is labelled "User" and given image 25, whatever its entry type.
					// Rows are added in search order, without SortListByName.
					sValue[2] = "User";
                    if (entry.Attributes.ContainsKey("description"))
                    {
                        sValue[4] = ((CAttribute)entry.Attributes["description"]).Value;
                    }
                    else
                    {
                        sValue[4] = "";
                    }

					if (entry.Attributes.ContainsKey("cmatAddressString"))
					{
						ArrayList oAddrList = ((CAttribute)entry.Attributes["cmatAddressString"]).getValues();
 
						string sAddr = "";
						for (int j = 0; j < oAddrList.Count; j++)
						{
							// Commas go between addresses only. ["100","200"] gives "100,200".
							if(j > 0 ) {
								sAddr += ",";
							}
							sAddr += oAddrList[j];
						}

						sValue[3] = sAddr;
					}
					else
					{
						sValue[3] = "";
					}

					weltedex.share.MnmItem item = new MnmItem(sValue, entry);
					item.ImageIndex = 25;
					m_lvUser.Items.Add(item);

					nCount++;
				}				
			}
			catch( System.NullReferenceException e0)
			{
				Debug.println( e0.ToString());
			}
			catch (Exception oe)
			{
				Debug.println( oe.ToString());
				// Other search errors are shown in the status bar, not in a message box.
				pnlResult.Text = " " + oe.Message;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			// Set on every path. After an error it counts only the rows added before the failure.
			pnlSearchCount.Text = "Search Results : " + nCount.ToString();
		}
		#endregion

		private void miSyncCount_Click(object sender, System.EventArgs e)
		{
		}

        private void btnFullSearch_Click(object sender, EventArgs e)
        {
            // Opens the directory-wide user list for the same server node as a separate content
            // form.
            weltedex.ui.search.global.GlobalUserListFrm frm = new ui.search.global.GlobalUserListFrm(m_oServerNode);
			comm.Common.Main.showContent(frm);
			frm.Show();
        }

        private void UserListFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveUserListFrm();
            }
        }
    }
}
