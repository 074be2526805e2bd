/*
 * Lists the route-pattern address entries held in an LDAP directory, turning partition, trunk,
 * routing-list and route-mode ids into readable names. The user can add, edit, delete and re-sort
 * these entries. LoadRouteAddressList first rebuilds the terminal and routing-list lookup tables
 * and a partition map, then searches route patterns with either the default filter or one from the
 * filter box. Each row keeps its directory entry, and the delete, properties and double-click
 * handlers read it from there. Before a pattern is deleted, its id is stripped from any terminal
 * or routing filter that references it, and the remaining rows are renumbered afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using static weltedex.comm.Common;

using static weltedex.debug.DebugView;
using weltedex.debug;

using weltedex.ui.search;
using weltedex.ui.services.cm.dialplan.prop;

using weltedex.share.control;
using weltedex.share;

using weltedex.ldap;


namespace weltedex.ui.services.cm.dialplan
{
	/// <summary>
	/// Content pane for one server node; every directory call goes through that node's DServer Ldap
	/// connection.
	/// </summary>
	public class RouteAddressFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// Terminal cmatTag to owner name, with an empty string when the entry has no
		/// cmatOwnerName. Rebuilt on every load and exposed through Terminals.
		/// </summary>
		private System.Collections.Hashtable m_oTerminalList = new Hashtable();
		/// <summary>
		/// Routing-list cmatTag to its cn. Used only to fill the Routing List column when an entry
		/// has no trunk id.
		/// </summary>
		private System.Collections.Hashtable m_oRoutingList = new Hashtable();
		
		private MenuNode m_oServerNode;

		/// <summary>
		/// Direction of the last column-click sort, shared by all columns. Because it starts at
		/// None, the first click sorts descending.
		/// </summary>
		private SortOrder m_oRouteAddressSorting;
		private ContextMenu cmRoutePattern;
		private MenuItem miAddRoutePattern;
		private MenuItem miRemoveRoutePatten;
		private MenuItem menuItem4;
		private MenuItem miPropertiesRoutePattern;
	
		private MenuItem miRefresh;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel slbTotal;
        private ToolStripStatusLabel slbSearchResults;
        private Panel panel1;
        private FilterBox m_oFilterBox;
        private CListView m_lvRouteAddress;
        private ColumnHeader chNo;
        private ColumnHeader chRoutingPattern;
        private ColumnHeader chPartition;
        private ColumnHeader chRouteList;
        private ColumnHeader chRouteMode;
        private ColumnHeader chDescription;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The list is not filled here; LoadRouteAddressList must be called separately.
		/// InitializeComponent has to run first because InitFilter and levelControl use the
		/// controls it creates.
		/// </summary>
		public RouteAddressFrm(MenuNode oServerNode)
		{
			m_oServerNode		= oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			initComponent();

            m_oRouteAddressSorting = SortOrder.None;

            m_oFilterBox.InitFilter(m_oServerNode, 8);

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
            this.cmRoutePattern = new System.Windows.Forms.ContextMenu();
            this.miAddRoutePattern = new System.Windows.Forms.MenuItem();
            this.miRemoveRoutePatten = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miPropertiesRoutePattern = new System.Windows.Forms.MenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.slbTotal = new System.Windows.Forms.ToolStripStatusLabel();
            this.slbSearchResults = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_oFilterBox = new weltedex.ui.search.FilterBox();
            this.m_lvRouteAddress = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chRoutingPattern = new System.Windows.Forms.ColumnHeader();
            this.chPartition = new System.Windows.Forms.ColumnHeader();
            this.chRouteList = new System.Windows.Forms.ColumnHeader();
            this.chRouteMode = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmRoutePattern
            // 
            this.cmRoutePattern.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddRoutePattern,
            this.miRemoveRoutePatten,
            this.menuItem4,
            this.miRefresh,
            this.miPropertiesRoutePattern});
            // 
            // miAddRoutePattern
            // 
            this.miAddRoutePattern.Index = 0;
            this.miAddRoutePattern.Text = "Add Routing Pattern";
            this.miAddRoutePattern.Click += new System.EventHandler(this.miAddRoutePattern_Click);
            // 
            // miRemoveRoutePatten
            // 
            this.miRemoveRoutePatten.Index = 1;
            this.miRemoveRoutePatten.Text = "Delete";
            this.miRemoveRoutePatten.Click += new System.EventHandler(this.miRemoveRoutePatten_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 3;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miPropertiesRoutePattern
            // 
            this.miPropertiesRoutePattern.Index = 4;
            this.miPropertiesRoutePattern.Text = "Properties";
            this.miPropertiesRoutePattern.Click += new System.EventHandler(this.miPropertiesRoutePattern_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slbTotal,
            this.slbSearchResults});
            this.statusStrip1.Location = new System.Drawing.Point(0, 413);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(704, 24);
            this.statusStrip1.TabIndex = 15;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // slbTotal
            // 
            this.slbTotal.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.slbTotal.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.slbTotal.Name = "slbTotal";
            this.slbTotal.Size = new System.Drawing.Size(141, 19);
            this.slbTotal.Text = "Total Routing Patterns : ";
            // 
            // slbSearchResults
            // 
            this.slbSearchResults.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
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
            this.panel1.TabIndex = 16;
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
            // m_lvRouteAddress
            // 
            this.m_lvRouteAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_lvRouteAddress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chRoutingPattern,
            this.chPartition,
            this.chRouteList,
            this.chRouteMode,
            this.chDescription});
            this.m_lvRouteAddress.ContextMenu = this.cmRoutePattern;
            this.m_lvRouteAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvRouteAddress.FullRowSelect = true;
            this.m_lvRouteAddress.GridLines = true;
            this.m_lvRouteAddress.Location = new System.Drawing.Point(0, 96);
            this.m_lvRouteAddress.Name = "m_lvRouteAddress";
            this.m_lvRouteAddress.Size = new System.Drawing.Size(704, 317);
            this.m_lvRouteAddress.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_lvRouteAddress.TabIndex = 17;
            this.m_lvRouteAddress.UseCompatibleStateImageBehavior = false;
            this.m_lvRouteAddress.View = System.Windows.Forms.View.Details;
            this.m_lvRouteAddress.DoubleClick += new System.EventHandler(this.m_lvRouteAddress_DoubleClick);
            this.m_lvRouteAddress.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvRouteAddress_ColumnClick);
            this.m_lvRouteAddress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvRouteAddress_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chRoutingPattern
            // 
            this.chRoutingPattern.Text = "Routing Pattern";
            this.chRoutingPattern.Width = 150;
            // 
            // chPartition
            // 
            this.chPartition.Text = "Partition";
            this.chPartition.Width = 100;
            // 
            // chRouteList
            // 
            this.chRouteList.Text = "Routing List";
            this.chRouteList.Width = 150;
            // 
            // chRouteMode
            // 
            this.chRouteMode.Text = "Routing Mode";
            this.chRouteMode.Width = 100;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 200;
            // 
            // RouteAddressFrm
            // 
            this.ClientSize = new System.Drawing.Size(704, 437);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.m_lvRouteAddress);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.statusStrip1, 0);
            this.Controls.SetChildIndex(this.m_lvRouteAddress, 0);
            this.Name = "RouteAddressFrm";
            this.Text = "Routing Pattern";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region init components
		private void initComponent()
		{
			this.Text="Routing Pattern";
		}
		#endregion
		
		public void levelControl()
        {
            // Monitor-level users lose both menu types, so add, delete and refresh are no longer
            // reachable from the list. Double-click still opens properties. Nothing here restores
            // the menus if the level changes.
            if (( (DServer)m_oServerNode.DS ).Level == UserLevel.ulMonitor)
            {
                this.m_lvRouteAddress.ContextMenu = null;
			    this.m_lvRouteAddress.ContextMenuStrip = null;
            }
        }

        #region Load Data
		/// <summary>
		/// Rewrites the No. column with 1-based display positions from nIndex onward, following the
		/// current display order. Example: after one row of four is deleted, the three rows left
		/// read 1, 2, 3.
		/// </summary>
		void UpdateOrderNumber(int nIndex)
		{
			for (int i = nIndex; i < m_lvRouteAddress.Items.Count; i++)
			{
				int j = i+1;
				m_lvRouteAddress.Items[i].Text = ""+j;
			}
		}

		#endregion

		#region Routing Pattern operation
		
		/// <summary>
		/// Opens the properties dialog modally with no DN, so it starts empty. This method does not
		/// reload the list itself. Any exception is shown and passed to Main.TimeoutRestart, and
		/// the cursor is restored in finally.
		/// </summary>
		public void AddRoutePattern()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				RouteAddressPropertiesFrm frm = new RouteAddressPropertiesFrm(this, m_oServerNode);
				frm.Text = "Add Route Pattern";
                frm.ShowDialog(this);
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
				Main.TimeoutRestart(m_oServerNode, e1.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		#endregion

		#region Event Handler

		private void miAddRoutePattern_Click(object sender, System.EventArgs e)
		{
			AddRoutePattern();
		}

		/// <summary>
		/// Runs once per row selected at the start, but always works on SelectedItems[0]. That
		/// works because each pass either removes that row or deselects it, which moves the next
		/// selected row to index 0.
		/// </summary>
		private void miRemoveRoutePatten_Click(object sender, System.EventArgs e)
		{
			
			if (MessageBox.Show(this, "Are you sure you want to delete this route pattern?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes)
			{
            	try
				{
                    bool bFlag = false;
                    int nCount = this.m_lvRouteAddress.SelectedItems.Count;
                    int nIndex;
                    for (nIndex = nCount - 1; nIndex >= 0; nIndex--)
                    {
                        // A missing cmatTag or cmatAddressString makes the cast entry null and
                        // .Value throws. The outer catch handles it, and rows already deleted stay
                        // deleted.
                        MnmItem oItem = (MnmItem)this.m_lvRouteAddress.SelectedItems[0];
                        string sId = ((CAttribute)(oItem.Entry.Attributes["cmatTag"])).Value;
                        string sAddress = ((CAttribute)(oItem.Entry.Attributes["cmatAddressString"])).Value;
                        if (IsRouteAddressInuse(sId))
                        {

                            DialogResult ret;
                            // bFlag becomes true once the user answers OK in AddressRemoveFrm.
                            // Every later in-use pattern in the same batch is then deleted without
                            // asking.
                            if (bFlag == false)
                            {
                                // A multi-row delete uses AddressRemoveFrm, whose OK means yes for
                                // all the rest. A single row gets a plain Yes/No box.
                                if (nCount > 1)
                                {
                                    AddressRemoveFrm frmMsg = new AddressRemoveFrm();
                                    frmMsg.Message = "Route Pattern " + sAddress + " already included. Do you want to delete this route address?";
                                    ret = frmMsg.ShowDialog(this);
                                }
                                else
                                {
                                    ret = MessageBox.Show(this, "Route Pattern " + sAddress + " already included. Do you want to delete this route address?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }
                                if (ret == DialogResult.OK)
                                {
                                    bFlag = true;
                                    ret = DialogResult.Yes;
                                }
                                else if (ret == DialogResult.No)
                                {
                                    // Deselecting the row on No drops it from SelectedItems, so
                                    // the next pass sees the following row at index 0.
                                    oItem.Selected = false;
                                    continue;
                                }
                                else if (ret == DialogResult.Cancel)
                                {
                                    // Cancel stops the batch but still falls through to the
                                    // renumbering below.
                                    break;
                                }
                            }
                            else
                            {
                                ret = DialogResult.Yes;
                            }
                            
                            if (ret == DialogResult.Yes)
                            {
                                if (oItem != null)
                                {
                                    // Uses the same filter as IsRouteAddressInuse, searched across
                                    // the whole PATH_APCM tree.
                                    string sFilter = "(&(cmatAddressId=" + sId + ")(|(objectClass=cmocTerminal)(objectClass=cmocRFilter)))";

                                    ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_APCM);
                                    for (int i = 0; i < oList.Count; i++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)oList[i];
                                        string sObjectClass = ((CAttribute)(oEntry.Attributes["objectClass"])).Value;

                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatAddressId", sId);

                                        if (sObjectClass.CompareTo("cmocTerminal") == 0)
                                        {
                                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatAddressString", sAddress);
                                        }
                                    }

                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                                }
                                else
                                    return;
                            }
                            else return;
                        }
                        else
                        {
                            if (oItem != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                            }
                            else
                                return;
                        }

                        // The last-modified marker under PATH_ADDRESSES is updated after each
                        // single deletion, not once per batch.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

                        // Removing the row is what moves the next selected row to index 0 for the
                        // next pass.
                        this.m_lvRouteAddress.SelectedItems[0].Remove();
                    }

					// Skipped if an exception escapes the loop, so numbering can be left with gaps
					// after a partial failure.
					UpdateOrderNumber(0);
				}
				catch (Exception e1)
				{
					MessageBox.Show(e1.Message);
					Main.TimeoutRestart(m_oServerNode,e1.Message);
				}
			}
		}

		/// <summary>
		/// Opens the properties dialog for the first selected row. A right-click on empty space
		/// disables this item, and any exception is shown and passed to Main.TimeoutRestart.
		/// </summary>
		private void miPropertiesRoutePattern_Click(object sender, System.EventArgs e)
		{

			try
			{
				this.Cursor = Cursors.WaitCursor;
            
                MnmItem oItem = (MnmItem)this.m_lvRouteAddress.SelectedItems[0];

				RouteAddressPropertiesFrm frm = new RouteAddressPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
				frm.ShowDialog(this);
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message);
				Main.TimeoutRestart(m_oServerNode,e1.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Tells the server node's DsForm to drop its reference to this pane.
		/// </summary>
		private void RouteAddressFrm_Closed(object sender, System.EventArgs e)
		{
			if(m_oServerNode != null){
				((DsForm)m_oServerNode.Forms).RemoveRouteAddressFrm();
			}
		}

		private void m_lvRouteAddress_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Right-clicking a row enables every menu item. Right-clicking empty space disables
			// Delete and Properties, and they stay disabled until a later right-click lands on a
			// row.
			if( e.Button == System.Windows.Forms.MouseButtons.Right )
			{
                MnmItem item = (MnmItem)this.m_lvRouteAddress.GetItemAt(e.X, e.Y);
                if (item != null)
				{
					for (int i = 0 ; i < this.cmRoutePattern.MenuItems.Count; i++)
					{
						this.cmRoutePattern.MenuItems[i].Enabled = true;
					}	
				}
				else
				{
					this.miRemoveRoutePatten.Enabled = false;
					this.miPropertiesRoutePattern.Enabled = false;
				}
			}
		}
		#endregion

		#region public methods
		
		/// <summary>
		/// Gives other code direct access to the list view and its MnmItem rows.
		/// </summary>
		public ListView GetListControl()
		{
			return this.m_lvRouteAddress;
		}
		public Hashtable Terminals
		{
			get {return m_oTerminalList;}
		}
		/// <summary>
		/// Clears the table, then searches PATH_TRUNK_TERMINAL for terminals of trunk-group,
		/// H.323-user or trunk type. A duplicate or missing cmatTag throws, which is passed on to
		/// the caller.
		/// </summary>
		public void LoadTerminalList()
		{
			try
			{
				m_oTerminalList.Clear();
                string sFilter = "(&(|(cmatTerminalT=" + ((int)Common.CMAT.CMAT_TRUNK_GROUP) + ")(cmatTerminalT=" + ((int)Common.CMAT.CMAT_H323_USER) + ")(cmatTerminalT=" + ((int)Common.CMAT.CMAT_TRUNK) + "))(objectClass=cmocTerminal))";
				ArrayList listTerminal = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);
				
				for(int i = 0; i < listTerminal.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)listTerminal[i];
					string sOwnerName = "";
					string sTag;
					sTag = ((CAttribute)(oEntry.Attributes["cmatTag"])).Value;
					if (oEntry.Attributes.ContainsKey("cmatOwnerName"))
					{
						sOwnerName = ((CAttribute)(oEntry.Attributes["cmatOwnerName"])).Value;
					}
					m_oTerminalList.Add(sTag,sOwnerName);
				}	
			}
			catch (Exception e)
			{
				throw e;
			}
		}
        /// <summary>
        /// Every routing list must have both cmatTag and cn; a missing one, or a duplicate tag,
        /// throws to the caller.
        /// </summary>
        private void LoadTrunkAndRoutingList()
		{
			try
			{
				m_oRoutingList.Clear();
				ArrayList oResult = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocRoutingList)", Common.PATH_ROUTING_LIST);				
				for(int i = 0; i < oResult.Count; i++)
				{
                    CLdapEntry oEntry = (CLdapEntry)oResult[i];
					string sTag;
					string sName;
					sTag = ((CAttribute)(oEntry.Attributes["cmatTag"])).Value;
					sName = ((CAttribute)(oEntry.Attributes["cn"])).Value;
					m_oRoutingList.Add(sTag,sName);
				}
			}
			catch (Exception e)
			{
				throw e;
			}			
		}
		public void LoadRouteAddressList()
		{
			// Default filter: every address entry of route-pattern type.
			string filter = "(&(cmatAddressT=" + ((int)weltedex.comm.AddressType.atRoutePattern) + ")(objectClass=cmocAddress))";

			LoadRouteAddressList(filter);
			
            // Only this overload sets the total, so filtered searches leave the count from the
            // last full load.
            this.slbTotal.Text = "Total Routing Patterns : " + m_lvRouteAddress.Items.Count.ToString();
		}
		/// <summary>
		/// Lookup tables are rebuilt before the search so that names stay current. The list is
		/// cleared only after those lookups have succeeded.
		/// </summary>
		public void LoadRouteAddressList(string sFilter)
		{
			try
			{
                LoadTerminalList();

                LoadTrunkAndRoutingList();

				Hashtable map = new Hashtable();
				ArrayList listPartition = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);
				
				
				for(int i = 0; i < listPartition.Count; i++)
				{
										
					CLdapEntry oEntry = (CLdapEntry)listPartition[i];
					// An entry lacking cmatTag or cn is stored with an empty string. A duplicate
					// tag throws in map.Add, which is logged, and the first entry wins.
					string sTag = "";
					string sName = "";
					try
					{
						if (oEntry.Attributes.ContainsKey("cmatTag"))
						{
							sTag = ((CAttribute)(oEntry.Attributes["cmatTag"])).Value;
						}
						if (oEntry.Attributes.ContainsKey("cn"))
						{
							sName = ((CAttribute)(oEntry.Attributes["cn"])).Value;
						}
						map.Add(sTag, sName);
					} 
					catch (Exception e)
					{
						Debug.println(e.ToString());
					}
				}
                
				string sPartitionId="";
                
				
				m_lvRouteAddress.Items.Clear();
				
                ArrayList oResult = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_ROUTE_PATTERN);
                for (int i = 0; i < oResult.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oResult[i];
                    sPartitionId = "";
                    if (oEntry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        sPartitionId = ((CAttribute)(oEntry.Attributes["cmatPartitionId"])).Value;
                    }

                    string[] cols = new string[6];
                    // The number comes from search order, not sorted position.
                    cols[0] = (i + 1).ToString();
                    // An entry without cmatAddressString leaves this column null, which shows as
                    // blank.
                    if (oEntry.Attributes.ContainsKey("cmatAddressString"))
                    {
                        cols[1] = ((CAttribute)(oEntry.Attributes["cmatAddressString"])).Value;
                    }

                    if (sPartitionId.CompareTo("") != 0)
                    {
                        try
                        {
                            // An id missing from the map yields null, so ToString throws; that is
                            // logged and the Partition column stays blank.
                            cols[2] = map[sPartitionId].ToString();
                        }
                        catch (Exception e)
                        {
                            Debug.println(e.ToString());
                        }
                    }

                    // A trunk id takes precedence over a routing-list id when both are present. An
                    // id missing from its map leaves the column blank.
                    if (oEntry.Attributes.ContainsKey("cmatTrunkId"))
                    {
                        cols[3] = Convert.ToString(m_oTerminalList[((CAttribute)(oEntry.Attributes["cmatTrunkId"])).Value]);
                    }
                    else if (oEntry.Attributes.ContainsKey("cmatRoutingListId"))
                    {
                        cols[3] = Convert.ToString(m_oRoutingList[((CAttribute)(oEntry.Attributes["cmatRoutingListId"])).Value]);
                    }

                    int nRouteModeT;
                    if (oEntry.Attributes.ContainsKey("cmatRouteModeT"))
                    {
                        // A non-numeric value makes int.Parse throw to the outer catch. Only the
                        // rows added before it remain, and an error is shown.
                        nRouteModeT = int.Parse(((CAttribute)(oEntry.Attributes["cmatRouteModeT"])).Value);
                        cols[4] = GetRouteModeTypeString(nRouteModeT);
                    }

                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        cols[5] = ((CAttribute)(oEntry.Attributes["description"])).Value;
                    }
                    MnmItem li = new MnmItem(cols, oEntry);
                    this.m_lvRouteAddress.Items.Add(li);
                }
			}
			catch (NullReferenceException e)
			{
				Debug.println(e.ToString());
			}
			catch (Exception e)
			{
				Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Main.TimeoutRestart(m_oServerNode, e.Message);
			}
            // Runs on both success and failure, so it always reflects the rows actually shown.
            this.slbSearchResults.Text = "Search Results : " + m_lvRouteAddress.Items.Count.ToString();
		}
		
		/// <summary>
		/// Only CMAT_RM_PREFERENCE gives "Preference"; every other value, including unknown ones,
		/// shows as "Sequencial".
		/// </summary>
		public string GetRouteModeTypeString(int nMode)
		{
			if (nMode == Common.CMAT_RM_PREFERENCE)
			{
				return "Preference";
			}
			else
			{
				return "Sequencial";
			}
		}
        /// <summary>
        /// True when at least one terminal or routing filter anywhere under PATH_APCM carries this
        /// id in cmatAddressId. Search failures are passed on to the caller.
        /// </summary>
        private bool IsRouteAddressInuse(string sId)
        {
            try
            {
                string strFilter = "(&(cmatAddressId=" + sId + ")(|(objectClass=cmocTerminal)(objectClass=cmocRFilter)))";
                ArrayList oResult = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, Common.PATH_APCM);
                if (oResult.Count > 0)
                {
                    Debug.println(DebugView.DEBUG, "IsRouteAddressInuse(): terminal Inuse..");
                    return true;
                }

                return false;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

		private void m_lvRouteAddress_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
                // Same path as the Properties menu item. This stays available to monitor-level
                // users because it does not depend on the context menu.
                MnmItem oItem = (MnmItem)this.m_lvRouteAddress.SelectedItems[0];
				RouteAddressPropertiesFrm frm = new RouteAddressPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
				frm.ShowDialog(this);
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message);
				Main.TimeoutRestart(m_oServerNode,e1.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void m_lvRouteAddress_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			
			// Column 0 compares numerically, so row 10 sorts after row 9 instead of after row 1.
			ListViewItemComparer myListViewComparer = new ListViewItemComparer(e.Column);
			if(e.Column == 0)
			{
				myListViewComparer.bNumeric = true;
			}
			// The single stored direction flips on every click, whatever the column. Example:
			// clicking Partition sorts descending, then clicking Description sorts ascending.
			switch(m_oRouteAddressSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					myListViewComparer.SortingType = SortOrder.Descending;
					this.m_lvRouteAddress.ListViewItemSorter = myListViewComparer;
					this.m_lvRouteAddress.Sort();
					m_oRouteAddressSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					myListViewComparer.SortingType = SortOrder.Ascending;
					this.m_lvRouteAddress.ListViewItemSorter = myListViewComparer;
					this.m_lvRouteAddress.Sort();
					m_oRouteAddressSorting = SortOrder.Ascending;
					break;
			}
		}

		/// <summary>
		/// Reached from the context menu or F5. It reloads with the default filter and resets both
		/// counters.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadRouteAddressList();
		}

		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			// The filter box's LDAP filter is used as given in place of the default route-pattern
			// filter, and only the Search Results count changes.
			LoadRouteAddressList(e.Filter);
		}
		#endregion
	}
}
