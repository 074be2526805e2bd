/*
 * Shows the RTP proxy servers of one directory server in a list window, and lets the user add,
 * edit and delete them through a context menu. LoadRtpProxyList searches the server's LDAP
 * directory for devices of the RTP proxy model and keeps those whose profile holds a network
 * domain configuration. It stores each LDAP entry in its row so the Properties, double-click and
 * Delete handlers can reach it. The MenuNode given to the constructor is the shared state: its DS
 * supplies the LDAP connection, its Forms owner is told when the window closes, and its Text names
 * the window. Nothing here loads the list on its own; rows appear only when LoadRtpProxyList is
 * called, including through Refresh.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share.control;
using weltedex.share;
using weltedex.ui.services.rtpproxy.prop;

namespace weltedex.ui.services.rtpproxy
{
	public class RtpProxyListFrm : System.Windows.Forms.Form
	{
		private CListView lvRtpProxyList;
		private System.Windows.Forms.ColumnHeader chNo;
		
		
		
		private ColumnHeader chName;
		private ColumnHeader chModel;
		private ColumnHeader chIpAddress;
		private ColumnHeader chDescription;
		private MenuItem miAdd;
		private MenuItem miDelete;
		private MenuItem menuItem1;
		private MenuItem miRefresh;
		private MenuItem miProperties;
		private ContextMenu cmRtpProxy;
		
		/// <summary>
		/// Set once by the constructor; every directory call, the close notification and the window
		/// title go through this node.
		/// </summary>
		private MenuNode m_oServerNode = null;
		/// <summary>
		/// Last sort direction applied; it starts as SortOrder.None, which the column click handler
		/// treats like Ascending.
		/// </summary>
		private SortOrder m_oSorting;
		
		
		
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The title is set after InitializeComponent, which supplies the base text "RTP Proxy
		/// List". The node text is kept up to its last '(', so a node named "Alpha (3)" gives "RTP
		/// Proxy List - Alpha ". A node text with no '(' makes LastIndexOf return -1 and Substring
		/// throw, so the form cannot be built.
		/// </summary>
		public RtpProxyListFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();

			this.Text = this.Text + " - " + 
				m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvRtpProxyList = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chModel = new System.Windows.Forms.ColumnHeader();
			this.chIpAddress = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmRtpProxy = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			//
			// lvRtpProxyList
			//
			this.lvRtpProxyList.BackColor = System.Drawing.SystemColors.Window;
			this.lvRtpProxyList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvRtpProxyList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chNo,
																							  this.chName,
																							  this.chModel,
																							  this.chIpAddress,
																							  this.chDescription});
			this.lvRtpProxyList.ContextMenu = this.cmRtpProxy;
			this.lvRtpProxyList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRtpProxyList.FullRowSelect = true;
			this.lvRtpProxyList.GridLines = true;
			this.lvRtpProxyList.Location = new System.Drawing.Point(0, 0);
			this.lvRtpProxyList.Name = "lvRtpProxyList";
			this.lvRtpProxyList.Size = new System.Drawing.Size(672, 397);
			this.lvRtpProxyList.TabIndex = 1;
			this.lvRtpProxyList.View = System.Windows.Forms.View.Details;
			this.lvRtpProxyList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvRtpProxyList_MouseDown);
			this.lvRtpProxyList.DoubleClick += new System.EventHandler(this.lvRtpProxyList_DoubleClick);
			this.lvRtpProxyList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRtpProxyList_ColumnClick);
			//
			// chNo
			//
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			//
			// chName
			//
			this.chName.Text = "Server Name";
			this.chName.Width = 133;
			//
			// chModel
			//
			this.chModel.Text = "Model";
			this.chModel.Width = 122;
			//
			// chIpAddress
			//
			this.chIpAddress.Text = "IP Address";
			this.chIpAddress.Width =  164;
			//
			// chDescription
			//
			this.chDescription.Text = "Description";
			this.chDescription.Width = 190;

			//
			// cmRtpProxy
			//
			this.cmRtpProxy.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miAdd,
																					   this.miDelete,
																					   this.menuItem1,
																					   this.miRefresh,
																					   this.miProperties});
			//
			// miAdd
			//
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add RTP Proxy";
			this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
			//
			// miDelete
			//
			this.miDelete.Index = 1;
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			//
			// menuItem1
			//
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			//
			// miRefresh
			//
			this.miRefresh.Index = 3;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			//
			// miProperties
			//
			this.miProperties.Index = 4;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			//
			// RtpProxyListFrm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(672, 397);
			this.Controls.Add(this.lvRtpProxyList);
			this.Name = "RtpProxyListFrm";
			this.Text = "RTP Proxy List";
			this.Closed += new System.EventHandler(this.RtpProxyListFrm_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		public void LoadRtpProxyList()
		{
			try
			{
				// Rows are cleared before the search, so an exception leaves an empty or partial
				// list behind the error message.
				lvRtpProxyList.Items.Clear();
				ArrayList oServers = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(apatModelT=" + Common.AP_MODEL_RTP_PROXY + ")(objectClass=apocDevice))", Common.PATH_DEVICES);
				for(int i = 0; i < oServers.Count; i++)
				{
					// The list holds the RTP proxy servers whose profile carries a network domain configuration.
					CLdapEntry oEntry = (CLdapEntry)oServers[i];
					if(!oEntry.Attributes.ContainsKey(Common.RTPPROXY_PROFILEREF)
						|| !((DServer)m_oServerNode.DS).Ldap.getProperty(((CAttribute)oEntry.Attributes[Common.RTPPROXY_PROFILEREF]).Value).ContainsKey("rpatNetDomainConf"))
						continue;
					// The number is the count of rows already kept plus one, so skipped entries
					// leave no gaps: if the second of three entries is skipped, the rows are
					// numbered 1 and 2. Model, IP address and description stay empty when the
					// entry lacks them, while cn is read without a check.
					string[] sItems = new string[] { (lvRtpProxyList.Items.Count + 1).ToString(), ((CAttribute)oEntry.Attributes["cn"]).Value, "", "", "" };
					if(oEntry.Attributes.ContainsKey("apatModel"))
						sItems[2] = Common.GetParsedRdnValue(Common.GetRdnText(((CAttribute)oEntry.Attributes["apatModel"]).Value));
					if(oEntry.Attributes.ContainsKey("apatIpAddress"))
						sItems[3] = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
					if(oEntry.Attributes.ContainsKey("description"))
						sItems[4] = ((CAttribute)oEntry.Attributes["description"]).Value;
					// The row carries its LDAP entry, which the other handlers read back through
					// Entry.
					lvRtpProxyList.Items.Add(new MnmItem(sItems, oEntry));
				}
			}
			catch(Exception e)
			{
				// The error is shown first, then passed with the server node to TimeoutRestart.
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, e.Message);
			}
		}

		private void RtpProxyListFrm_Closed(object sender, EventArgs e)
		{
			// Forms is cast to DsForm, so the node must hold one; the window unregisters itself
			// when it closes.
			if(m_oServerNode != null)
			((DsForm)m_oServerNode.Forms).RemoveRtpProxyListFrm();
		}

		private void lvRtpProxyList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{		
			// Set the ListViewItemSorter property to a new ListViewItemComparer 
			// object.
			ListViewItemComparer oCompare = new ListViewItemComparer(e.Column);
			
			// One sort direction is kept for all columns, so clicking another column still flips
			// it; the first click sorts descending.
			switch(m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					oCompare.SortingType = SortOrder.Descending;
					lvRtpProxyList.ListViewItemSorter = oCompare;
					lvRtpProxyList.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oCompare.SortingType = SortOrder.Ascending;
					lvRtpProxyList.ListViewItemSorter = oCompare;
					lvRtpProxyList.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		private void lvRtpProxyList_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{				
				this.Cursor = Cursors.WaitCursor;

				// This needs a selected row; with none, the indexer throws and the catch below
				// shows the error.
				MnmItem oItem = (MnmItem)lvRtpProxyList.SelectedItems[0];				
				// Opens the properties dialog with 1 and the entry's full path, the same call
				// miProperties_Click makes; miAdd_Click passes 0 and no path.
				RtpProxyServerPropertiesFrm frmRtpProxyServerProperties = new RtpProxyServerPropertiesFrm(
					this, 
					1, 
					oItem.Entry.getFullPath()
					);

				frmRtpProxyServerProperties.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				// Restores the cursor even when the dialog or the lookup throws.
				this.Cursor = Cursors.Default;
			}			
		}

		private void lvRtpProxyList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				MnmItem oItem = (MnmItem)lvRtpProxyList.GetItemAt(e.X, e.Y); 
				// Right-click on a row enables every menu item; on empty space only Delete and
				// Properties are disabled. Items stay in whatever state the previous click left
				// them.
				if(oItem != null)
				{
					for(int i = 0; i < cmRtpProxy.MenuItems.Count; i++)
					{
						cmRtpProxy.MenuItems[i].Enabled = true;
					}
				}
				else
				{
					this.miDelete.Enabled = false;
					this.miProperties.Enabled = false;
				}
			}
		}

		private void miAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				RtpProxyServerPropertiesFrm frmRtpProxyServerProperties = 
					new RtpProxyServerPropertiesFrm(
					this, 
					0);

				frmRtpProxyServerProperties.ShowDialog(this);
			}
			catch(Exception oException)
			{
				// Unlike the edit handlers, a failure here is only shown and not passed to
				// TimeoutRestart.
				MessageBox.Show(this, oException.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		private void miDelete_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show(this, "Do you want to delete rtp proxy?", "Confirm", 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// Removing an item shrinks SelectedItems, so index 0 is taken each pass until
					// none remain.
					while(lvRtpProxyList.SelectedItems.Count > 0)
					{
						MnmItem oItem = (MnmItem)lvRtpProxyList.SelectedItems[0];
						((DServer)m_oServerNode.DS).Ldap.removeProperties(((CAttribute)oItem.Entry.Attributes[Common.RTPPROXY_PROFILEREF]).Value, new ArrayList(new string[] { "rpatNetDomainConf" }));
						lvRtpProxyList.Items.Remove(oItem);
					}
				}
				catch(Exception oException)
				{
					// The loop stops at the first failure: rows already removed stay removed and
					// the rest stay selected. The trace line is written only when DEBUG_EXCEPTION
					// is set.
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oException.ToString());
					MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the whole list from the directory; the menu item also carries F5 as its
			// shortcut.
			LoadRtpProxyList();
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Needs a selected row, like the double-click handler; MouseDown disables this
				// item when the right-click lands on empty space.
				MnmItem oItem = (MnmItem)lvRtpProxyList.SelectedItems[0];
				RtpProxyServerPropertiesFrm frmRtpProxyServerProperties = new RtpProxyServerPropertiesFrm(
					this, 
					1, 
					oItem.Entry.getFullPath());

				frmRtpProxyServerProperties.ShowDialog(this);
			}
			catch(Exception oException)
			{
				MessageBox.Show(this, oException.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Exposes the list view so other code can fill or read the rows.
		/// </summary>
		public CListView GetLvControl()
		{
			return lvRtpProxyList;
		}		

		/// <summary>
		/// Gives callers the node this window was built for.
		/// </summary>
		public MenuNode ServerNode
		{
			get { return m_oServerNode; }
		}
	}
}
