/*
 * Shows the location entries of one directory server as a sortable, filterable list and lets the
 * user add, edit and delete them and open call statistics for them. Rows come from LDAP searches
 * under Common.PATH_LOCATIONS through the server node's DServer connection, and each MnmItem row
 * keeps its CLdapEntry so handlers can reach its DN and attributes. Adding and editing open
 * LocationPropertiesFrm as a modal dialog, and deleting first detaches the location's tag from
 * devices that still reference it. Users at the monitor level lose the context menu. Directory
 * failures in the dialog and delete paths are passed to TimeoutRestart on the shared main object.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.share;
using weltedex.ldap;
using weltedex.ui.search;
using weltedex.ui.system.prop;

using weltedex.debug;

namespace weltedex.ui.system
{
	/// <summary>
	/// Summary description for LocationFrm.
	/// </summary>
	public class LocationFrm : weltedex.share.control.ContentControl, IUserLevel 
	{
		/// <summary>
		/// The fields must be set before InitializeComponent, because the filter setup and
		/// levelControl below read m_oServerNode.
		/// </summary>
		public LocationFrm(MainFrm oFrame, MenuNode oServerNode)
		{
			m_oFrame      = oFrame;
			m_oServerNode = oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			initComponent();
			
			m_oSorting = SortOrder.None;
			// m_oSorting starts at None, so the first column click sorts descending (see
			// lvLocation_ColumnClick).
			m_oFilterBox.InitFilter(m_oServerNode, FilterBox.SEARCH_LOCATION);

			// This call must come after InitializeComponent, which assigns the context menu that
			// levelControl may then remove.
			levelControl();
		}

		/// <summary>
		/// Clean up any resources being used.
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
			this.cmLocation = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.miCallStatistics = new System.Windows.Forms.MenuItem();
			this.miCallUsageInbound = new System.Windows.Forms.MenuItem();
			this.miCallUsageOutbound = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.miNumberOfCallInbound = new System.Windows.Forms.MenuItem();
			this.miNumberOfCallOutbound = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.miInCompletionCallInbound = new System.Windows.Forms.MenuItem();
			this.miInCompletionCallOutbound = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.slbTotal = new System.Windows.Forms.ToolStripStatusLabel();
			this.slbSearchResults = new System.Windows.Forms.ToolStripStatusLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.lvLocation = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.miSynchronizeCount = new System.Windows.Forms.MenuItem();
			this.statusStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmLocation
			// 
			this.cmLocation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem3,
            this.miSynchronizeCount,
            this.miRefresh,
            this.menuItem11,
            this.miCallStatistics,
            this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Location";
			this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
			// 
			// miRemove
			// 
			this.miRemove.Index = 1;
			this.miRemove.Text = "Delete";
			this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 4;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 5;
			this.menuItem11.Text = "-";
			// 
			// miCallStatistics
			// 
			this.miCallStatistics.Index = 6;
			this.miCallStatistics.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miCallUsageInbound,
            this.miCallUsageOutbound,
            this.menuItem5,
            this.miNumberOfCallInbound,
            this.miNumberOfCallOutbound,
            this.menuItem8,
            this.miInCompletionCallInbound,
            this.miInCompletionCallOutbound});
			this.miCallStatistics.Text = "Call Statistics";
			// 
			// miCallUsageInbound
			// 
			this.miCallUsageInbound.Index = 0;
			this.miCallUsageInbound.Text = "Call Usage - Inbound";
			this.miCallUsageInbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
			// 
			// miCallUsageOutbound
			// 
			this.miCallUsageOutbound.Index = 1;
			this.miCallUsageOutbound.Text = "Call Usage - Outbound";
			this.miCallUsageOutbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// miNumberOfCallInbound
			// 
			this.miNumberOfCallInbound.Index = 3;
			this.miNumberOfCallInbound.Text = "Number of Call - Inbound";
			this.miNumberOfCallInbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
			// 
			// miNumberOfCallOutbound
			// 
			this.miNumberOfCallOutbound.Index = 4;
			this.miNumberOfCallOutbound.Text = "Number of Call - Outbound";
			this.miNumberOfCallOutbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 5;
			this.menuItem8.Text = "-";
			// 
			// miInCompletionCallInbound
			// 
			this.miInCompletionCallInbound.Index = 6;
			this.miInCompletionCallInbound.Text = "InCompletion Call - Inbound";
			this.miInCompletionCallInbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
			// 
			// miInCompletionCallOutbound
			// 
			this.miInCompletionCallOutbound.Index = 7;
			this.miInCompletionCallOutbound.Text = "InCompletion Call - Ooutbound";
			this.miInCompletionCallOutbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
			// 
			// miProperties
			// 
			this.miProperties.Index = 7;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.lvLocation_DoubleClick);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slbTotal,
            this.slbSearchResults});
			this.statusStrip1.Location = new System.Drawing.Point(0, 429);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(704, 24);
			this.statusStrip1.TabIndex = 14;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// slbTotal
			// 
			this.slbTotal.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
						| System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
						| System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			this.slbTotal.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.slbTotal.Name = "slbTotal";
			this.slbTotal.Size = new System.Drawing.Size(103, 19);
			this.slbTotal.Text = "Total Locations : ";
			// 
			// slbSearchResults
			// 
			this.slbSearchResults.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
						| System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
						| System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			this.slbSearchResults.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.slbSearchResults.Name = "slbSearchResults";
			this.slbSearchResults.Size = new System.Drawing.Size(99, 19);
			this.slbSearchResults.Text = "Search Results : ";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_oFilterBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(704, 96);
			this.panel1.TabIndex = 15;
			// 
			// m_oFilterBox
			// 
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(676, 80);
			this.m_oFilterBox.TabIndex = 0;
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			// 
			// lvLocation
			// 
			this.lvLocation.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvLocation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
			this.lvLocation.ContextMenu = this.cmLocation;
			this.lvLocation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLocation.FullRowSelect = true;
			this.lvLocation.GridLines = true;
			this.lvLocation.Location = new System.Drawing.Point(0, 96);
			this.lvLocation.Name = "lvLocation";
			this.lvLocation.Size = new System.Drawing.Size(704, 333);
			this.lvLocation.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvLocation.TabIndex = 16;
			this.lvLocation.UseCompatibleStateImageBehavior = false;
			this.lvLocation.View = System.Windows.Forms.View.Details;
			this.lvLocation.DoubleClick += new System.EventHandler(this.lvLocation_DoubleClick);
			this.lvLocation.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLocation_ColumnClick);
			this.lvLocation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvLocation_MouseDown);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Location Name";
			this.chName.Width = 170;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 340;
			// 
			// miSynchronizeCount
			// 
			this.miSynchronizeCount.Index = 3;
			this.miSynchronizeCount.Text = "Synchronize Count..";
			this.miSynchronizeCount.Click += new System.EventHandler(this.miSynchronizeCount_Click);
			// 
			// LocationFrm
			// 
			this.ClientSize = new System.Drawing.Size(704, 453);
			this.Controls.Add(this.lvLocation);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.statusStrip1, 0);
			this.Controls.SetChildIndex(this.lvLocation, 0);
			this.Name = "LocationFrm";
			this.Text = "Location";
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region override
		private void initComponent()
		{
			this.Text    = "Location";
		}
		#endregion

		#region IUserLevel 멤버


		/// <summary>
		/// desc   : 사용자 레벨에 따른 컨트롤 제한
		/// param  : N/A
		/// return : N/A
		/// </summary>
		public void levelControl()
		{
			//
			// Monitor "모니터" 레벨은 조회만 가능하게한다.
			//
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				// Both menu properties are cleared so neither the old-style ContextMenu nor a
				// ContextMenuStrip can offer add, delete or statistics commands to a monitor-level
				// user.
				lvLocation.ContextMenu      = null;
				lvLocation.ContextMenuStrip = null;
			}
		}

		#endregion

		#region utilities

		/// <summary>
		/// desc   : Location 리스트 로딩
		/// param  : N/A
		/// return : N/A
		/// </summary>
		public void LoadLocationList()
		{
			// The unfiltered load matches every apocLocation entry, and the total label is then
			// filled from a separate count query, so Total can differ from Search Results after a
			// filtered load.
			LoadLocationList("(objectClass=apocLocation)");
			
            slbTotal.Text         = "Total Locations : " + Common.GetLocationTotalCount(((DServer)m_oServerNode.DS).Ldap).ToString();
		}

		/// <summary>
		/// desc   : Filtering 된 Location 리스트 로딩
		/// param  : sFilter - filtering 문자열
		/// return : N/A
		/// </summary>
		public void LoadLocationList(string sFilter)
		{
			try
			{
				string sID          = "";
				string sDescription = "";

				// The list is emptied before the search, so a failing search leaves it empty or
				// partly filled rather than showing the old rows.
				lvLocation.Items.Clear();

				ArrayList oDatas = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_LOCATIONS);

				for(int i=0; i<oDatas.Count; i++)
				{
					// Each row holds three columns: the running number, the cn value and the
					// description, which is empty when the attribute is absent.
					CLdapEntry oEntry = (CLdapEntry)oDatas[i];
					string[]   aValue = new string[3];
					
					sDescription = "";
					// cn is read without a presence check; an entry without it raises
					// NullReferenceException, which the first catch only logs, and the rows
					// already added stay in the list.
					sID          = ((CAttribute)oEntry.Attributes["cn"]).Value;

					
					if(oEntry.Attributes.ContainsKey("description"))
					{
						sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;
					}

					// Numbering restarts at 1 on each load and follows search order, not the
					// current sort order.
					aValue[0] = (i+1).ToString();
                    aValue[1] = sID;
					aValue[2] = sDescription;

					// Passing the entry into MnmItem lets the delete, properties and statistics
					// handlers reach its DN and attributes from the selected row.
					MnmItem oItem = new MnmItem(aValue, oEntry);

					lvLocation.Items.Add(oItem);
				}
			}
			catch(NullReferenceException nre)
			{
				DebugView.Debug.println(nre.ToString());
			}
			catch(Exception exp)
			{
				DebugView.Debug.println(exp.ToString());
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// This runs after both success and failure, so the label always matches the rows
			// actually in the list.
			slbSearchResults.Text = "Search Results : " + lvLocation.Items.Count;
		}			

		/// <summary>
		/// desc   : Location Frame closed handler
		/// param  : sender - source
		///          e      - event
		/// return : N/A
		/// </summary>
		private void LocationFrm_Closed(object sender, System.EventArgs e)
		{
			// Unregisters this window from the server node's form holder when it closes, and only
			// when a node is present.
			if(m_oServerNode != null)
				((DsForm)m_oServerNode.Forms).RemoveLocationFrm();
		}

		/// <summary>
		/// desc   : LDAP filter 값 escape
		/// param  : sValue - filter 에 넣을 값
		/// return : escape 된 값
		/// </summary>
		private static string EscapeFilterValue(string sValue)
		{
			// A null value is returned as null, and an empty string gives an empty result.
			if(sValue == null)
				return sValue;

			System.Text.StringBuilder oBuilder = new System.Text.StringBuilder();

			// Each character that is special in an LDAP search filter becomes a backslash and its
			// two-digit hex code, so a value of a*b becomes a\2ab and cannot widen or break the
			// filter it is put into.
			foreach(char c in sValue)
			{
				switch(c)
				{
					case '\\': oBuilder.Append("\\5c"); break;
					case '*':  oBuilder.Append("\\2a"); break;
					case '(':  oBuilder.Append("\\28"); break;
					case ')':  oBuilder.Append("\\29"); break;
					case '\0': oBuilder.Append("\\00"); break;
					default:   oBuilder.Append(c);      break;
				}
			}

			return oBuilder.ToString();
		}

		#endregion

		#region attribute
		private MainFrm      m_oFrame;
		/// <summary>
		/// Server node whose DS is cast to DServer for the LDAP connection and user level, and
		/// whose Forms holder tracks this window.
		/// </summary>
		private MenuNode     m_oServerNode;
		/// <summary>
		/// Direction of the most recent column sort, used to alternate the direction on each header
		/// click.
		/// </summary>
		private SortOrder    m_oSorting;	
		
		private System.Windows.Forms.ContextMenu cmLocation;
		private System.Windows.Forms.MenuItem miAdd; 
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.MenuItem miCallStatistics;
		private System.Windows.Forms.MenuItem miCallUsageInbound;
		private System.Windows.Forms.MenuItem miCallUsageOutbound;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem miNumberOfCallInbound;
		private System.Windows.Forms.MenuItem miNumberOfCallOutbound;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem miInCompletionCallInbound;
		private System.Windows.Forms.MenuItem miInCompletionCallOutbound;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel slbTotal;
		private System.Windows.Forms.ToolStripStatusLabel slbSearchResults;
		private System.Windows.Forms.Panel panel1;
        private FilterBox m_oFilterBox;
		private weltedex.share.control.CListView lvLocation;

		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.MenuItem miSynchronizeCount;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.ComponentModel.Container components = null;
		#endregion

		#region event handler
		/// <summary>
		/// desc   : Column 선택 이벤트 핸들러
		/// param  : sender - source
		///          e      - event
		/// return : N/A
		/// </summary>
		private void lvLocation_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{			
			// A new comparer is built on every click for the clicked column only, so the direction
			// toggles across all columns and is not tracked per column.
			ListViewItemComparer oSorter = new ListViewItemComparer(e.Column);
		
			// Column 0 holds the row numbers as text, so it is compared numerically; a text
			// comparison would place "10" before "2".
			if(e.Column == 0)
				oSorter.bNumeric = true;

			// From None or Ascending the next sort is Descending, and from Descending it is
			// Ascending: three clicks give descending, ascending, descending.
			switch(m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					oSorter.SortingType = SortOrder.Descending;
					lvLocation.ListViewItemSorter = oSorter;
					lvLocation.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oSorter.SortingType = SortOrder.Ascending;
					lvLocation.ListViewItemSorter = oSorter;
					lvLocation.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}									
		}
				
		/// <summary>
		/// desc   : 더블 클릭시 핸들러
		/// param  : sender - source
		///          e      - event
		/// return : N/A
		/// </summary>
		private void lvLocation_DoubleClick(object sender, System.EventArgs e)
		{
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // With no row selected, this index throws, and the catch below shows the message
                // and calls TimeoutRestart.
                MnmItem oItem = (MnmItem)lvLocation.SelectedItems[0];

                // The dialog gets the DN of the selected entry, and the Properties menu item
                // routes here too, so both edit the same first selected row.
                LocationPropertiesFrm oFrame = new LocationPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
                oFrame.ShowDialog(this);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }			
		}

		/// <summary>
		/// desc   : Mouse Down Event Handler
		/// param  : sender - source
		///          e      - event
		/// return : N/A
		/// </summary>
		private void lvLocation_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// A hit test at the click point decides which commands the context menu offers.
				MnmItem oItem = (MnmItem)lvLocation.GetItemAt(e.X, e.Y);

				if(oItem != null)
				{				
					// Over a row, every top-level item is turned back on, which undoes the
					// disabling done by an earlier click on empty space.
					for(int i=0; i<cmLocation.MenuItems.Count; i++)
					{
						cmLocation.MenuItems[i].Enabled = true;
					}						
				}
				else
				{
					// On empty space, only the commands that need a selected row are disabled, and
					// Add, Refresh and Synchronize stay usable.
					miRemove.Enabled = false;
					miProperties.Enabled = false;
					miCallStatistics.Enabled = false;
				}				
			}
		}

		/// <summary>
		/// desc   : Get List View Control
		/// param  : N/A
		/// return : CListView
		/// </summary>
		public System.Windows.Forms.ListView GetLvControl()
		{
			return lvLocation;
		}
		#endregion

		#region method
		public void AddLocation()
		{
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // This constructor takes no DN, so the dialog opens for a new entry rather than an
                // existing one.
                LocationPropertiesFrm oFrame = new LocationPropertiesFrm(this, m_oServerNode);
                oFrame.ShowDialog(this);
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
		}
		#endregion
		#region handler

		/// <summary>
		/// desc   : 추가 메뉴 핸들러 
		/// param  : sender - source
		///          e      - event
		/// return : N/A
		/// </summary>
		private void miAdd_Click(object sender, System.EventArgs e)
		{
			AddLocation();
		}
		
		/// <summary>
		/// desc   : 삭제 메뉴 핸들러
		/// param  : sender - source
		///          e      - event
		/// return : N/A
		/// </summary>
		private void miRemove_Click(object sender, System.EventArgs e)
		{
			// A No answer here leaves the directory and the list untouched.
			DialogResult oResult = MessageBox.Show(this, "Do you want to delete location?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (oResult == DialogResult.Yes)
            {
                OrganizationEntryCounter oOrg = null;
                int nTotalCount = 0;
                try
                {
                    // The counter is loaded before any delete so the finally block can write an
                    // updated total even if the loop stops early.
                    oOrg = new OrganizationEntryCounter(m_oServerNode, Function.fLocation, OperationMode.omDelete
                    , Common.PATH_LOCATIONS);
                    nTotalCount = oOrg.TotalCount;
                    bool bSubordinatesDelete = false;
                    int nCount = lvLocation.SelectedItems.Count;
                    // The loop runs once per item selected at the start but always takes
                    // SelectedItems[0]. Each pass either removes that row or deselects it, which
                    // moves the next selected row to position 0.
                    for (int i = (nCount - 1); i >= 0; i--)
                    {
                        MnmItem oItem = (MnmItem)lvLocation.SelectedItems[0];
                        // The apatTag value links a location to devices, and the in-use check and
                        // the detach step both search on it.
                        string sLocationTag = ((CAttribute)oItem.Entry.Attributes["apatTag"]).Value;
                        if (IsLocationInuse(sLocationTag))
                        {
                            // Once the user confirms with OK in the multi-select dialog,
                            // bSubordinatesDelete skips the question for the remaining in-use
                            // locations.
                            if (!bSubordinatesDelete)
                            {
                                // A multi-row delete asks through AddressRemoveFrm, and a single
                                // row uses a Yes/No box; only an OK result sets
                                // bSubordinatesDelete, so a single Yes confirms just that one
                                // location.
                                if (nCount > 1)
                                {
                                    weltedex.ui.services.AddressRemoveFrm oFrm = new weltedex.ui.services.AddressRemoveFrm();
                                    oFrm.Message = "Location already included. Do you want to delete location?";
                                    oResult = oFrm.ShowDialog(this);
                                }
                                else
                                {
                                    oResult = MessageBox.Show(this, "Location already included. Do you want to delete location?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                if (oResult == DialogResult.OK)
                                {
                                    bSubordinatesDelete = true;
                                    oResult = DialogResult.Yes;
                                }
                                else if (oResult == DialogResult.No)
                                {
                                    oItem.Selected = false;
                                    continue;
                                }
                                else if (oResult == DialogResult.Cancel)
                                {
                                    break;
                                }

                            }
                            else
                            {
                                oResult = DialogResult.Yes;
                            }
                            if (oResult == DialogResult.Yes)
                            {
                                if (oItem != null)
                                {
                                    // The tag is escaped before it goes into the filter, which
                                    // matches devices of either object class that still carry this
                                    // location id.
                                    string sFilter = "(&(|(objectClass=cmocDevice)(objectClass=apocDevice))(apatLocationId=" + EscapeFilterValue(sLocationTag) + "))";

                                    ArrayList oDatas = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);

                                    for (int j = 0; j < oDatas.Count; j++)
                                    {
                                        // For each device found, the apatLocationId value equal to
                                        // this tag is removed first, and then the same value is
                                        // removed from every entry named in cmatTerminalRef.
                                        CLdapEntry oEntry = (CLdapEntry)oDatas[j];

                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "apatLocationId", sLocationTag);

                                        if (oEntry.Attributes.ContainsKey("cmatTerminalRef"))
                                        {
                                            ArrayList oValues = ((CAttribute)oEntry.Attributes["cmatTerminalRef"]).getValues();
                                            for (int t = 0; t < oValues.Count; t++)
                                            {
                                                // Failures on referenced terminal entries are
                                                // ignored, so one missing terminal does not stop the
                                                // location from being deleted.
                                                try
                                                {
                                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oValues[t].ToString(), "apatLocationId", sLocationTag);
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                                                
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                                    // nTotalCount drops by one for each entry actually deleted,
                                    // and the finally block uses it.
                                    nTotalCount--;
                                }
                                else
                                    return;
                            }
                            else
                                return;
                        }
                        else
                        {
                            // A location no device references is deleted at once, with no second
                            // question.
                            if (oItem != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                                nTotalCount--;
                            }
                            else
                                return;
                        }
                        // The last-modified marker under PATH_LOCATIONS is updated after each
                        // delete, not once at the end.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_LOCATIONS);
                        // Removing the list row here keeps the view in step with the directory and
                        // moves the next selected row to index 0.
                        lvLocation.SelectedItems[0].Remove();
                    }                        
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
                }
                finally
                {
                    try
                    {
                        if (oOrg != null)
                        {
                            // The counter is saved even when the loop ended through an exception
                            // or Cancel, and any error in saving is only traced.
                            oOrg.TotalCount = nTotalCount + 1;
                            oOrg.UpdateCountInfo();
                        }
                    }
                    catch (Exception exp)
                    {
                        System.Diagnostics.Trace.WriteLine(exp.ToString());
                    }
                }
            }
		}
				
		/// <summary>
		/// desc   : 갱신 메뉴 핸들러 
		/// param  : sender - source
		///          e      - event
		/// return : N/A
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadLocationList();
		}

		private bool IsLocationInuse(string sId)
		{
			

			try
			{
				// This uses the same device filter as the detach step, so a location counts as in
				// use exactly when that step has devices to update.
				string sFilter  = "(&(|(objectClass=apocDevice)(objectClass=cmocDevice))(apatLocationId=" + EscapeFilterValue(sId) + "))";
				ArrayList oDatas = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);

				if(oDatas.Count > 0)
				{
					return true;
				}

				return false;
			}
			catch(Exception e)
			{
				// Errors reach the caller, where the delete handler's catch reports them.
				throw e;
			}
		} 
		#endregion

		#region call statistics
		/// <summary>
		/// One handler serves all six statistics menu items; the sender picks both the report type
		/// and the call direction.
		/// </summary>
		private void miCallUsageInbound_Click(object sender, System.EventArgs e)
		{			
			// The handler does nothing when no row is selected, so it cannot throw here.
			if(lvLocation.SelectedItems.Count == 0) return;

			MnmItem oItem = (MnmItem)lvLocation.SelectedItems[0];

			if(oItem != null)
			{
				// Without an apatTag attribute the location instance id is passed as "0", and
				// without cn the alias is empty.
				string sInst	= "0";
				string sAlias	= "";
				
				if(oItem.Entry.Attributes.ContainsKey("apatTag"))
				{
					sInst = ((CAttribute)oItem.Entry.Attributes["apatTag"]).Value;
				}

				if(oItem.Entry.Attributes.ContainsKey("cn"))
				{
					sAlias = ((CAttribute)oItem.Entry.Attributes["cn"]).Value;
				}

				MenuItem oMenu = (MenuItem)sender;
				cdr.ui.statistics.call.CallDirection oDirection = cdr.ui.statistics.call.CallDirection.cdInbound;

				// Inbound is the default, and only the three Outbound items switch it.
				if(oMenu == miCallUsageOutbound || oMenu == miNumberOfCallOutbound || oMenu == miInCompletionCallOutbound)
				{
					oDirection = cdr.ui.statistics.call.CallDirection.cdOutbound;
				}

				// PostgreSQL is the default database type unless the event source check below
				// selects SQLite.
				cdr.comm.DatabaseType oType = cdr.comm.DatabaseType.dtPostgres;

				// An event source type of 1 selects SQLite, and every other value selects
				// PostgreSQL.
				if(Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_EM)
				{
					oType = cdr.comm.DatabaseType.dtSQLite;
				}

				weltedex.io.ExecuteCdr oProc;

				// The menu pair clicked picks the report form, and every branch passes the same
				// connection settings, direction, alias and instance id.
				if(oMenu == miCallUsageInbound || oMenu == miCallUsageOutbound)
				{
					oProc = new weltedex.io.ExecuteCdr(m_oServerNode, cdr.comm.FormType.frmCallUsage, oType,
						Common.DB_HOST, Common.DB_PORT.ToString(), Common.DB_ID, Common.DB_PASSWORD,
						oDirection, sAlias, cdr.comm.ItemType.itLocation, sInst);	
					oProc.execute();
				}
				else if(oMenu == miNumberOfCallInbound || oMenu == miNumberOfCallOutbound)
				{
					oProc = new weltedex.io.ExecuteCdr(m_oServerNode, cdr.comm.FormType.frmNumberOfCall, oType,
						Common.DB_HOST, Common.DB_PORT.ToString(), Common.DB_ID, Common.DB_PASSWORD,
						oDirection, sAlias, cdr.comm.ItemType.itLocation, sInst);	
					oProc.execute();
				}
				else if(oMenu == miInCompletionCallInbound || oMenu == miInCompletionCallOutbound)
				{
					oProc = new weltedex.io.ExecuteCdr(m_oServerNode, cdr.comm.FormType.frmInCompletionCall, oType,
						Common.DB_HOST, Common.DB_PORT.ToString(), Common.DB_ID, Common.DB_PASSWORD,
						oDirection, sAlias, cdr.comm.ItemType.itLocation, sInst);	
					oProc.execute();
				}
			}
		}
		
		#endregion

		#region FilterBox Event Handler

		/// <summary>
		/// FilterBox Event Handler
		/// </summary>
		/// <param name="e"></param>
		private void m_oFilterBox_OnFilterEvent(weltedex.ui.search.FilterEvent e)
		{
			// The filter from the filter box goes straight to the search, and the Total label is
			// left unchanged.
			LoadLocationList(e.Filter);
		}

		#endregion

		private void miSynchronizeCount_Click(object sender, System.EventArgs e)
		{
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // This constructor takes only the node and function, unlike the delete path, and
                // SyncAll then recounts the location entries.
                OrganizationEntryCounter oOrg = new OrganizationEntryCounter(m_oServerNode, Function.fLocation);
                oOrg.SyncAll();

                // The success message appears only if SyncAll returns without an exception.
                MessageBox.Show(this, "Synchronize completed!", "Sync", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
		}	
	}
}
