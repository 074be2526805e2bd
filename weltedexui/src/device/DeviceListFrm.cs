/*
 * Shows the organizational units and devices stored under one LDAP location of a server node as
 * rows in a list, and lets the user browse, filter, move, delete, edit, reset and inspect them.
 * updateDeviceList clears the list and starts a background thread, loadTerminalList, which reads
 * the directory, builds one ten-column MnmItem row per unit or device, and hands each row to the
 * UI thread through BeginInvoke. PostTerminalRow drops rows that arrive from a loader that has
 * since been replaced. CurrentDn is the state shared by navigation, refresh, loading, the add
 * dialogs and filtering. The filter box event runs its search on the UI thread and rebuilds the
 * device rows while keeping the unit rows. Context-menu handlers act on the selected MnmItem rows,
 * and each row's Entry kind and model Type decide which dialog or removal routine applies.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.share.ldap.server;
using weltedex.ui.search;
using weltedex.ui.statistics.call;
using weltedex.ui.search.global;

#endregion

namespace weltedex.ui.device
{
	/// <summary>
	/// Summary description for DeviceListFrm.
	/// </summary>
	public class DeviceListFrm : System.Windows.Forms.Form
	{
#region Constructors
		/// <summary>
		/// Stores the main window and the server node first, because the filter box setup and the
		/// title below both read m_oServerNode. Both sort orders start as None. The list starts
		/// empty, and a caller must call updateDeviceList to fill it. Worked title example: a node
		/// text of "Srv1 (x)" appends " - Srv1 " to "Terminals", keeping the space before the '('.
		/// </summary>
		public DeviceListFrm(MainFrm mainFrm, MenuNode oServerNode)
		{
			m_mainFrm = mainFrm;
			m_oServerNode = oServerNode;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_oNameSorting = SortOrder.None;
			m_oDeviceListSorting = SortOrder.None;

			// Binds the filter box to this server node with the current-base option. Searches the
			// user starts in it come back through m_oFilterBox_OnFilterEvent, which is wired in
			// InitializeComponent.
			m_oFilterBox.InitFilter(m_oServerNode, FilterStateOption.IS_CURR_BASEDN);

			// The server node text must contain '('. Only the part before the last '(' is added to
			// the title. With no '(', LastIndexOf returns -1 and Substring throws.
			this.Text += " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
		}
#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds the image list created in InitializeComponent. It is released only
			// on an explicit dispose, because on the finalizer path other managed objects may
			// already be gone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposes the child controls, including the list view and the filter
			// box.
			base.Dispose( disposing );
		}

#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceListFrm));
			this.m_DeviceImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_cmDevice = new System.Windows.Forms.ContextMenu();
			this.m_cmiDeviceNew = new System.Windows.Forms.MenuItem();
			this.m_cmiGatekeeperNew = new System.Windows.Forms.MenuItem();
			this.miAddProxyServer = new System.Windows.Forms.MenuItem();
			this.m_cmiAddOrganization = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.m_cmiDeviceMove = new System.Windows.Forms.MenuItem();
			this.m_cmiDeviceRemove = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miTelnet = new System.Windows.Forms.MenuItem();
			this.miReset = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miRegSync = new System.Windows.Forms.MenuItem();
			this.miSyncCount = new System.Windows.Forms.MenuItem();
			this.miEnableRtpProxy = new System.Windows.Forms.MenuItem();
			this.miDisableRtpProxy = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miCallStatistics = new System.Windows.Forms.MenuItem();
			this.miCallUsageInbound = new System.Windows.Forms.MenuItem();
			this.miCallUsageOutbound = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.miNumberOfCallInbound = new System.Windows.Forms.MenuItem();
			this.miNumberOfCallOutbound = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.miInCompletionCallInbound = new System.Windows.Forms.MenuItem();
			this.miInCompletionCallOutbound = new System.Windows.Forms.MenuItem();
			this.m_cmiDeviceProp = new System.Windows.Forms.MenuItem();
			this.m_oDeviceListPanel = new System.Windows.Forms.Panel();
			this.btnFullSearch = new System.Windows.Forms.Button();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.m_btnToParents = new System.Windows.Forms.Button();
			this.m_tbCurrDn = new weltedex.share.control.CTextBox();
			this.m_lbCurrDn = new System.Windows.Forms.Label();
			this.sbTerminal = new System.Windows.Forms.StatusBar();
			this.pnlTotal = new System.Windows.Forms.StatusBarPanel();
			this.pnlSearchCount = new System.Windows.Forms.StatusBarPanel();
			this.pnlResult = new System.Windows.Forms.StatusBarPanel();
			this.m_lvDevice = new weltedex.share.control.CListView();
			this.m_ColDeviceName = new System.Windows.Forms.ColumnHeader();
			this.m_ColType = new System.Windows.Forms.ColumnHeader();
			this.m_ColModelName = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.m_ColStatus = new System.Windows.Forms.ColumnHeader();
			this.m_ColIPAddress = new System.Windows.Forms.ColumnHeader();
			this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.m_ColPrefProfile = new System.Windows.Forms.ColumnHeader();
			this.chDevicePool = new System.Windows.Forms.ColumnHeader();
			this.m_ColDeviceDesc = new System.Windows.Forms.ColumnHeader();
			this.m_oDeviceListPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlResult)).BeginInit();
			this.SuspendLayout();
			// 
			// m_DeviceImageList
			// 
			this.m_DeviceImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_DeviceImageList.ImageStream")));
			this.m_DeviceImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_DeviceImageList.Images.SetKeyName(0, "");
			this.m_DeviceImageList.Images.SetKeyName(1, "");
			this.m_DeviceImageList.Images.SetKeyName(2, "");
			this.m_DeviceImageList.Images.SetKeyName(3, "");
			this.m_DeviceImageList.Images.SetKeyName(4, "");
			// 
			// m_cmDevice
			// 
			this.m_cmDevice.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.m_cmiDeviceNew,
																					   this.m_cmiGatekeeperNew,
																					   this.miAddProxyServer,
																					   this.m_cmiAddOrganization,
																					   this.menuItem1,
																					   this.m_cmiDeviceMove,
																					   this.m_cmiDeviceRemove,
																					   this.menuItem2,
																					   this.miTelnet,
																					   this.miReset,
																					   this.miRefresh,
																					   this.miRegSync,
																					   this.miSyncCount,
																					   this.miEnableRtpProxy,
																					   this.miDisableRtpProxy,
																					   this.menuItem3,
																					   this.miCallStatistics,
																					   this.m_cmiDeviceProp});
			// 
			// m_cmiDeviceNew
			// 
			this.m_cmiDeviceNew.Index = 0;
			this.m_cmiDeviceNew.Text = "Add Terminal";
			this.m_cmiDeviceNew.Click += new System.EventHandler(this.m_cmiDeviceNew_Click);
			// 
			// m_cmiGatekeeperNew
			// 
			this.m_cmiGatekeeperNew.Index = 1;
			this.m_cmiGatekeeperNew.Text = "Add H.323 Gatekeeper";
			this.m_cmiGatekeeperNew.Visible = false;
			this.m_cmiGatekeeperNew.Click += new System.EventHandler(this.m_cmiGatekeeperNew_Click);
			// 
			// miAddProxyServer
			// 
			this.miAddProxyServer.Index = 2;
			this.miAddProxyServer.Text = "Add SIP Proxy Server";
			this.miAddProxyServer.Visible = false;
			this.miAddProxyServer.Click += new System.EventHandler(this.miAddProxyServer_Click);
			// 
			// m_cmiAddOrganization
			// 
			this.m_cmiAddOrganization.Index = 3;
			this.m_cmiAddOrganization.Text = "Add Organization";
			this.m_cmiAddOrganization.Click += new System.EventHandler(this.m_cmiAddOrganization_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Text = "-";
			// 
			// m_cmiDeviceMove
			// 
			this.m_cmiDeviceMove.Index = 5;
			this.m_cmiDeviceMove.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.m_cmiDeviceMove.Text = "Move";
			this.m_cmiDeviceMove.Click += new System.EventHandler(this.m_cmiDeviceMove_Click);
			// 
			// m_cmiDeviceRemove
			// 
			this.m_cmiDeviceRemove.Index = 6;
			this.m_cmiDeviceRemove.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.m_cmiDeviceRemove.Text = "Delete";
			this.m_cmiDeviceRemove.Click += new System.EventHandler(this.m_cmiDeviceRemove_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 7;
			this.menuItem2.Text = "-";
			// 
			// miTelnet
			// 
			this.miTelnet.Index = 8;
			this.miTelnet.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.miTelnet.Text = "Telnet";
			this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
			// 
			// miReset
			// 
			this.miReset.Index = 9;
			this.miReset.Text = "Reset";
			this.miReset.Click += new System.EventHandler(this.miReset_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 10;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miRegSync
			// 
			this.miRegSync.Index = 11;
			this.miRegSync.Text = "Synchronize Registration";
			this.miRegSync.Visible = false;
			this.miRegSync.Click += new System.EventHandler(this.miRegSync_Click);
			// 
			// miSyncCount
			// 
			this.miSyncCount.Index = 12;
			this.miSyncCount.Text = "Synchronize Count";
			this.miSyncCount.Click += new System.EventHandler(this.miSyncCount_Click);
			// 
			// miEnableRtpProxy
			// 
			this.miEnableRtpProxy.Index = 13;
			this.miEnableRtpProxy.Text = "Enable RTP Proxy";
			this.miEnableRtpProxy.Visible = false;
			this.miEnableRtpProxy.Click += new System.EventHandler(this.miEnableRtpProxy_Click);
			// 
			// miDisableRtpProxy
			// 
			this.miDisableRtpProxy.Index = 14;
			this.miDisableRtpProxy.Text = "Disable RTP Proxy";
			this.miDisableRtpProxy.Visible = false;
			this.miDisableRtpProxy.Click += new System.EventHandler(this.miDisableRtpProxy_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 15;
			this.menuItem3.Text = "-";
			// 
			// miCallStatistics
			// 
			this.miCallStatistics.Index = 16;
			this.miCallStatistics.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.miCallUsageInbound,
																							  this.miCallUsageOutbound,
																							  this.menuItem7,
																							  this.miNumberOfCallInbound,
																							  this.miNumberOfCallOutbound,
																							  this.menuItem10,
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
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "-";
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
			// menuItem10
			// 
			this.menuItem10.Index = 5;
			this.menuItem10.Text = "-";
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
			this.miInCompletionCallOutbound.Text = "InCompletion Call - Outbound";
			this.miInCompletionCallOutbound.Click += new System.EventHandler(this.miCallUsageInbound_Click);
			// 
			// m_cmiDeviceProp
			// 
			this.m_cmiDeviceProp.Index = 17;
			this.m_cmiDeviceProp.Text = "Properties";
			this.m_cmiDeviceProp.Click += new System.EventHandler(this.m_cmDeviceProp_Click);
			// 
			// m_oDeviceListPanel
			// 
			this.m_oDeviceListPanel.Controls.Add(this.btnFullSearch);
			this.m_oDeviceListPanel.Controls.Add(this.m_oFilterBox);
			this.m_oDeviceListPanel.Controls.Add(this.m_btnToParents);
			this.m_oDeviceListPanel.Controls.Add(this.m_tbCurrDn);
			this.m_oDeviceListPanel.Controls.Add(this.m_lbCurrDn);
			this.m_oDeviceListPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_oDeviceListPanel.Location = new System.Drawing.Point(0, 0);
			this.m_oDeviceListPanel.Name = "m_oDeviceListPanel";
			this.m_oDeviceListPanel.Size = new System.Drawing.Size(832, 96);
			this.m_oDeviceListPanel.TabIndex = 0;
			// 
			// btnFullSearch
			// 
			this.btnFullSearch.Location = new System.Drawing.Point(528, 65);
			this.btnFullSearch.Name = "btnFullSearch";
			this.btnFullSearch.Size = new System.Drawing.Size(100, 23);
			this.btnFullSearch.TabIndex = 9;
			this.btnFullSearch.Text = "Full Search";
			this.btnFullSearch.UseVisualStyleBackColor = true;
			this.btnFullSearch.Click += new System.EventHandler(this.btnFullSearch_Click);
			// 
			// m_oFilterBox
			// 
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(496, 80);
			this.m_oFilterBox.TabIndex = 8;
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			// 
			// m_btnToParents
			// 
			this.m_btnToParents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.m_btnToParents.BackColor = System.Drawing.Color.Transparent;
			this.m_btnToParents.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_btnToParents.Enabled = false;
			this.m_btnToParents.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnToParents.ForeColor = System.Drawing.Color.Transparent;
			this.m_btnToParents.Image = ((System.Drawing.Image)(resources.GetObject("m_btnToParents.Image")));
			this.m_btnToParents.Location = new System.Drawing.Point(785, 36);
			this.m_btnToParents.Name = "m_btnToParents";
			this.m_btnToParents.Size = new System.Drawing.Size(24, 24);
			this.m_btnToParents.TabIndex = 7;
			this.m_btnToParents.UseVisualStyleBackColor = false;
			this.m_btnToParents.Click += new System.EventHandler(this.m_btnToParents_Click);
			// 
			// m_tbCurrDn
			// 
			this.m_tbCurrDn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tbCurrDn.BackColor = System.Drawing.Color.White;
			this.m_tbCurrDn.Location = new System.Drawing.Point(528, 41);
			this.m_tbCurrDn.Name = "m_tbCurrDn";
			this.m_tbCurrDn.ReadOnly = true;
			this.m_tbCurrDn.Size = new System.Drawing.Size(256, 21);
			this.m_tbCurrDn.TabIndex = 3;
			// 
			// m_lbCurrDn
			// 
			this.m_lbCurrDn.AutoSize = true;
			this.m_lbCurrDn.Location = new System.Drawing.Point(528, 25);
			this.m_lbCurrDn.Name = "m_lbCurrDn";
			this.m_lbCurrDn.Size = new System.Drawing.Size(102, 12);
			this.m_lbCurrDn.TabIndex = 4;
			this.m_lbCurrDn.Text = "Current  Location";
			// 
			// sbTerminal
			// 
			this.sbTerminal.Location = new System.Drawing.Point(0, 288);
			this.sbTerminal.Name = "sbTerminal";
			this.sbTerminal.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.pnlTotal,
																						  this.pnlSearchCount,
																						  this.pnlResult});
			this.sbTerminal.ShowPanels = true;
			this.sbTerminal.Size = new System.Drawing.Size(832, 22);
			this.sbTerminal.TabIndex = 9;
			// 
			// pnlTotal
			// 
			this.pnlTotal.Name = "pnlTotal";
			this.pnlTotal.Text = "Total Terminals : 0";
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
			this.pnlResult.Width = 516;
			// 
			// m_lvDevice
			// 
			this.m_lvDevice.AllowDrop = true;
			this.m_lvDevice.BackColor = System.Drawing.SystemColors.Window;
			this.m_lvDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvDevice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.m_ColDeviceName,
																						  this.m_ColType,
																						  this.m_ColModelName,
																						  this.chVersion,
																						  this.m_ColStatus,
																						  this.m_ColIPAddress,
																						  this.chPhoneNumber,
																						  this.m_ColPrefProfile,
																						  this.chDevicePool,
																						  this.m_ColDeviceDesc});
			this.m_lvDevice.ContextMenu = this.m_cmDevice;
			this.m_lvDevice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvDevice.FullRowSelect = true;
			this.m_lvDevice.GridLines = true;
			this.m_lvDevice.Location = new System.Drawing.Point(0, 96);
			this.m_lvDevice.Name = "m_lvDevice";
			this.m_lvDevice.Size = new System.Drawing.Size(832, 192);
			this.m_lvDevice.SmallImageList = this.m_DeviceImageList;
			this.m_lvDevice.TabIndex = 10;
			this.m_lvDevice.UseCompatibleStateImageBehavior = false;
			this.m_lvDevice.View = System.Windows.Forms.View.Details;
			this.m_lvDevice.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_lvDevice_DragDrop);
			this.m_lvDevice.DoubleClick += new System.EventHandler(this.m_lvDevice_DoubleClick);
			this.m_lvDevice.DragOver += new System.Windows.Forms.DragEventHandler(this.m_lvDevice_DragOver);
			this.m_lvDevice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_lvDevice_KeyDown);
			this.m_lvDevice.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvDevice_ColumnClick);
			this.m_lvDevice.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_lvDevice_ItemDrag);
			this.m_lvDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvDevice_MouseDown);
			// 
			// m_ColDeviceName
			// 
			this.m_ColDeviceName.Text = "Terminal Name";
			this.m_ColDeviceName.Width = 110;
			// 
			// m_ColType
			// 
			this.m_ColType.Text = "Type";
			this.m_ColType.Width = 80;
			// 
			// m_ColModelName
			// 
			this.m_ColModelName.Text = "Model";
			this.m_ColModelName.Width = 86;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			// 
			// m_ColStatus
			// 
			this.m_ColStatus.Text = "Status";
			this.m_ColStatus.Width = 85;
			// 
			// m_ColIPAddress
			// 
			this.m_ColIPAddress.Text = "IP Address";
			this.m_ColIPAddress.Width = 100;
			// 
			// chPhoneNumber
			// 
			this.chPhoneNumber.Text = "Phone Number";
			this.chPhoneNumber.Width = 100;
			// 
			// m_ColPrefProfile
			// 
			this.m_ColPrefProfile.Text = "Call Manager";
			this.m_ColPrefProfile.Width = 100;
			// 
			// chDevicePool
			// 
			this.chDevicePool.Text = "Device Pool";
			this.chDevicePool.Width = 80;
			// 
			// m_ColDeviceDesc
			// 
			this.m_ColDeviceDesc.Text = "Description";
			this.m_ColDeviceDesc.Width = 87;
			// 
			// DeviceListFrm
			// 
			this.ClientSize = new System.Drawing.Size(832, 310);
			this.Controls.Add(this.m_lvDevice);
			this.Controls.Add(this.sbTerminal);
			this.Controls.Add(this.m_oDeviceListPanel);
			this.Name = "DeviceListFrm";
			this.Text = "Terminals";
			this.Closed += new System.EventHandler(this.DeviceListFrm_Closed);
			this.m_oDeviceListPanel.ResumeLayout(false);
			this.m_oDeviceListPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlResult)).EndInit();
			this.ResumeLayout(false);

		}
#endregion


#region Properties
		/// <summary>
		/// The DN of the location the list shows. The loader, refresh, the add-device dialog,
		/// double-click navigation, the parent button and the normal filter search all read it.
		/// Setting it alone reloads nothing, and updateDeviceList must be called to show the new
		/// location.
		/// </summary>
		public string CurrentDn
		{
			get { return m_sCurrDn;  }
			set { m_sCurrDn = value; }
		}
		/// <summary>
		/// An empty DN is treated as the root by the parent button check.
		/// </summary>
		string m_sCurrDn = "";

		/// <summary>
		/// Exposes the same control that GetList returns, typed as a plain ListView for callers
		/// that need only the base API.
		/// </summary>
		public ListView DeviceList
		{
			get { return m_lvDevice; }
		}
#endregion

		/// <summary>
		/// Returns the owner window that was passed to the constructor. Dialogs opened from this
		/// form can reach the tree through it.
		/// </summary>
		public MainFrm getMainFrm()
		{
			return m_mainFrm;
		}

		/// <summary>
		/// Deletes the directory entry of every selected row and removes the matching rows from the
		/// view. It is called on the UI thread from the Delete menu. BeginUpdate and EndUpdate in
		/// try/finally stop the list from redrawing after each row, and painting is restored even
		/// when a removal throws. An exception reaches the caller, and m_cmiDeviceRemove_Click
		/// shows it.
		/// </summary>
		public void RemoveEntry()
		{
			m_lvDevice.BeginUpdate();

			CLdapEntry oEntry = null;
			MnmItem    oItem  = null;
			bool       bRemove = false;

			try
			{
				int count = m_lvDevice.SelectedItems.Count;
				// The count is taken once, and each pass works on SelectedItems[0]. A successful
				// removal shifts the next selected item to index 0.
				for(int j=count-1; j>=0; j--)
				{
					oItem = (MnmItem)m_lvDevice.SelectedItems[0];
					oEntry = oItem.Entry;
					// Device and proxy entries need a removal routine chosen by the row's model
					// type. Units and pools are handled by the branches below.
					if(oEntry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_DEV ||
						oEntry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_PROXY)
					{						
						// The unknown, MCU and auto-upgrade-server routines take the LDAP
						// connection directly. The gatekeeper and BICS routines take the whole
						// server node. Every other model type goes through RemoveDevice with the
						// entry DN.
						switch(oItem.Type)
						{
							case (int)MODEL_TYPES.MODEL_TYPE_UNKNOWN:
								bRemove = weltedex.comm.Common.RemoveUnknownDevice(((DServer)m_oServerNode.DS).Ldap, oEntry.getDn());
								break;
							case (int)MODEL_TYPES.MODEL_TYPE_MCU:
								bRemove = weltedex.comm.Common.RemoveMCUDevice(((DServer)m_oServerNode.DS).Ldap, oEntry);
								break;
							case (int)MODEL_TYPES.MODEL_TYPE_GATEKEEPER:
								bRemove = weltedex.comm.Common.RemoveGatekeeper(m_oServerNode, oEntry);
								break;
							case (int)MODEL_TYPES.MODEL_TYPE_BICS:
								bRemove = weltedex.comm.Common.RemoveProxyServer(m_oServerNode, oEntry);
								break;
							case (int)MODEL_TYPES.MODEL_TYPE_AUTO_UPGRADE_SERVER:
								bRemove = weltedex.comm.Common.RemoveAutoUpgradeServer(((DServer)m_oServerNode.DS).Ldap, oEntry.getDn());
								break;
							default:
								bRemove = weltedex.comm.Common.RemoveDevice(m_oServerNode, oEntry.getDn());
								break;
						}

						// A device row is dropped only when its routine returned true. A row whose
						// removal reported false stays in the list.
						if(bRemove) 
							m_lvDevice.SelectedItems[0].Remove();
					}
					else if(oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_OU)
					{
						// A unit is removed by its full path, and its whole group goes through
						// RemoveOuGroupEntrys. No return value is checked, so the row is removed
						// as soon as the call returns without throwing.
						weltedex.comm.Common.RemoveOuGroupEntrys(m_oServerNode, oEntry.getFullPath());
						m_lvDevice.SelectedItems[0].Remove();
					}
					else if(oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_OUPOOL)
					{
						// Pool units are removed the same way as plain units.
						weltedex.comm.Common.RemoveOuGroupEntrys(m_oServerNode, oEntry.getFullPath());
						m_lvDevice.SelectedItems[0].Remove();
					}
				}	
			}
			catch(Exception exp)
			{
				// The exception is passed up to the caller. The finally block still ends the
				// update block first, so the list repaints before any error dialog appears.
				throw(exp);
			}
			finally
			{
				// Pairs with the BeginUpdate at the top and runs on every path out of the method.
				m_lvDevice.EndUpdate();
			}
		}

		/// <summary>
		/// Called on the UI thread through BeginInvoke after each background load. It puts back the
		/// order the user last chose with the column headers, because new rows arrive in directory
		/// order. Worked example: after one click on the name column, m_nSortColumn is 0 and both
		/// orders are Descending. The first pass then sorts column 0 descending, and the second
		/// pass sorts column 1 ascending.
		/// </summary>
		public void SortListByName()
		{
			// This is a two-pass sort: first by the remembered column in name order, then by
			// column 1 in the direction opposite to the last list order.
			ListViewItemComparer oSortCompByLevel = new ListViewItemComparer(m_nSortColumn);
			// Column 1 is the type column, and this second sort decides the final grouping by
			// type.
			ListViewItemComparer oSortCompByName  = new ListViewItemComparer(1);
		
			switch(m_oDeviceListSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					// Ascending and None share this branch, so a list that was never sorted sorts
					// column 1 descending.
					oSortCompByLevel.SortingType = m_oNameSorting;
					oSortCompByName.SortingType  = SortOrder.Descending;

					// Sorting on Level
					m_lvDevice.ListViewItemSorter = oSortCompByLevel; 
					// The sorter must be assigned before Sort(), so each pass uses its own
					// comparer.
					m_lvDevice.Sort();

					// Sorting on Name
					m_lvDevice.ListViewItemSorter = oSortCompByName; 
					m_lvDevice.Sort();
					break;
				// After an ascending header sort, the type pass runs ascending. This mirrors the
				// branch above.
				case SortOrder.Descending:
					oSortCompByLevel.SortingType = m_oNameSorting;
					oSortCompByName.SortingType  = SortOrder.Ascending;

					// Sorting on Level
					m_lvDevice.ListViewItemSorter = oSortCompByLevel; 
					m_lvDevice.Sort();

					// Sorting on Name
					m_lvDevice.ListViewItemSorter = oSortCompByName; 
					m_lvDevice.Sort();
					break;
				default:
					break;
			}
		}

						
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sDeviceName"></param>
		/// <param name="sDescription"></param>
		/// <param name="sPreference"></param>
		public void UpdateDevice(string sDeviceName, string sDescription, string sPreference)
		{
			// Ten slots match the ten columns. Index 0 is the name and index 9 is the description.
			string[] aDeviceList = {"", "", "", "", "", "", "", "", "", ""};

			// The array overload copies slots 2, 4, 5, 6 and 8 as well. Calling this therefore
			// blanks the model, status, IP, phone number and pool columns of the selected row and
			// keeps only the new name and description.
			aDeviceList[0] = sDeviceName;
			aDeviceList[9] = sDescription;
			UpdateDevice(aDeviceList);
		}

		/// <summary>
		/// Writes the array into the first selected row. The array needs at least ten entries,
		/// because indexes up to 9 are read. The row's SubItems must also exist up to index 9,
		/// which holds for rows built with the full ten-slot arrays used throughout this form.
		/// </summary>
		public void UpdateDevice(string[] aDeviceList)
		{
			try
			{
				if(m_lvDevice.SelectedItems.Count > 0)
				{
					// Only the first selected row is updated. With no selection nothing happens.
					MnmItem oItem = (MnmItem) m_lvDevice.SelectedItems[0];

					// Item.Text is column 0, the terminal name.
					oItem.Text                 = aDeviceList[0];	
					// Columns 1, 3 and 7 (type, version and one unused slot) are left unchanged on
					// update.
					oItem.SubItems[2].Text = aDeviceList[2];
					oItem.SubItems[4].Text = aDeviceList[4];	
					oItem.SubItems[5].Text = aDeviceList[5];
					oItem.SubItems[6].Text = aDeviceList[6];
					oItem.SubItems[8].Text = aDeviceList[8];	
					oItem.SubItems[9].Text = aDeviceList[9];
					// Refresh repaints the list right away instead of waiting for the next paint
					// message.
					m_lvDevice.Refresh();
				}
			}
			catch(Exception exp)
			{
				// Any failure, for example a too-short array, is thrown again as a new Exception
				// that carries only the original message.
				throw(new Exception(exp.Message));
			}
		}

		public void AddDevice(string sDeviceName, string sDescription, string sPreference, CLdapEntry oEntry)
		{
			
			// These ten slots follow the column order. The array overload fills slot 1 with the
			// type name taken from the entry.
			string[] aDeviceList = {"", "", "", "", "", "", "", "",	"", ""};

			aDeviceList[0] = sDeviceName;
			aDeviceList[9] = sDescription;

			// Model type 0 is passed, so the icon depends on how 0 compares to the model constants
			// in the branch below.
			AddDevice(aDeviceList, 0, oEntry);
		}

		/// <summary>
		/// Fills slot 1 with the terminal type name of the entry. It picks an icon from the entry
		/// kind and the model type, then appends the row at the end. Rows added here are not sorted
		/// again. The call runs on the calling thread, so it must run on the UI thread like any
		/// other change to a WinForms control.
		/// </summary>
		public void AddDevice(string[] aDeviceList, int nModelType, CLdapEntry oEntry)
		{
			try
			{
				// The type column always comes from the entry, so any value the caller put in slot
				// 1 is overwritten.
				aDeviceList[1]             = weltedex.comm.Common.GetTerminalTypeName(oEntry);				
				int nImageIndex = 0;

				switch(oEntry.getEntryType())
				{
					case (int)ENTRY_KIND.LDAP_ENTRY_DEV:
					case (int)ENTRY_KIND.LDAP_ENTRY_PROXY:
						// Icon indexes: 3 for gatekeeper, 4 for BICS, 1 for phone, 2 for any other
						// device, and 0 for folders. Any other entry kind keeps 0.
						if(nModelType == (int)MODEL_TYPES.MODEL_TYPE_GATEKEEPER)
							nImageIndex = 3;
						else if (nModelType == (int)MODEL_TYPES.MODEL_TYPE_BICS)
							nImageIndex = 4;
						else if (nModelType == (int)MODEL_TYPES.MODEL_TYPE_PHONE)
							nImageIndex = 1;
						else
							nImageIndex = 2;
						break;
					case (int)ENTRY_KIND.LDAP_ENTRY_OU:
						nImageIndex = 0;
						break;
				}

				// MnmItem takes the image index in its constructor. Type is set afterwards so the
				// reset, properties and removal code can branch on the model.
				MnmItem oItem = new MnmItem(aDeviceList, nImageIndex, oEntry);
				oItem.Type    = nModelType;
				
				m_lvDevice.Items.Add(oItem);
			}
			catch(Exception exp)
			{
				// Failures are thrown again with the message only, the same way as in
				// UpdateDevice.
				throw(new Exception(exp.Message));
			}
		}
								
		/// <summary>
		/// Starts an asynchronous reload of sCurrentBaseDn. It returns at once, and the rows appear
		/// as the loader posts them. It must be called on the UI thread, because it clears the list
		/// and changes the cursor directly.
		/// </summary>
		public void updateDeviceList(string sCurrentBaseDn)
		{
			// A running load is aborted before a new one starts, so two loaders never fill the
			// list at the same time.
			if((m_oLoadingProcess != null) && (m_oLoadingProcess.IsAlive))
			{
				// Thread.Abort runs the old loader's finally block. That block still queues its
				// EndUpdate and status update, and these reach the UI thread along with the new
				// load's work.
				m_oLoadingProcess.Abort();
			}
			
			// CurrentDn is set before the thread starts because loadTerminalList reads it for the
			// search base.
			CurrentDn = sCurrentBaseDn;
			// The old rows are cleared on the UI thread before the new thread exists. Rows the old
			// loader queued but has not yet added are rejected later by PostTerminalRow.
			m_lvDevice.Items.Clear();
			// The matching EndUpdate is queued by the loader's finally block, so each call here is
			// followed by one EndUpdate even when the load fails.
			m_lvDevice.BeginUpdate();
			// The wait cursor is reset by the last delegate the loader queues.
			this.Cursor = Cursors.WaitCursor;
			m_oLoadingProcess = new Thread(new ThreadStart(loadTerminalList));
			// A background thread does not keep the process alive, so the application can exit
			// while a load is still running.
			m_oLoadingProcess.IsBackground = true;
			m_oLoadingProcess.Name = "LoadTerminalList..";
			
			m_oLoadingProcess.Start();
		}
	
		/// <summary>
		/// The newest loader thread. updateDeviceList replaces it on each call, and PostTerminalRow
		/// compares against it to find rows from older loaders.
		/// </summary>
		private Thread m_oLoadingProcess;

		/// <summary>
		/// Runs on the background thread. It reads the device pool map and every terminal entry
		/// once. It then searches the current location for units and the four listed device types,
		/// builds a ten-column row for each result in directory order, and queues the rows, the
		/// sort, EndUpdate and the status-bar update to the UI thread with BeginInvoke. Controls
		/// are touched only inside the queued delegates.
		/// </summary>
		private void loadTerminalList()
		{

			
			// These locals are reused for every result. The device branch resets them at the start
			// of each device, while a unit sets only the name, count and description.
			string[] aDeviceList = {"", "", "", "", "", "", "", "", "", ""};
			string sName         = "", sCount="", sDescription="", sModel="", sVersion="", sIP="", sPhone = "", sTerminals = "", sPool = "";
			int nType = (int)MODEL_TYPES.MODEL_TYPE_PHONE;
			int nState = (int)TERMINAL_STATES.STATE_OFFLINE;					
			
			try 
			{
				// Maps a pool DN to an object whose text is shown in the Device Pool column. It is
				// read once per load.
				Hashtable devPoolList = weltedex.comm.Common.GetDevicePoolList(((DServer)m_oServerNode.DS).Ldap);
				Hashtable entryList = new Hashtable();
				
				// All terminals are indexed by DN once, so each device row can read its terminal
				// without another directory call. On a duplicate DN the first entry is kept.
				ArrayList listTerminal = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocTerminal)", weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_TERMINAL));
				// Directory order is kept, so the first entry for a DN wins.
				for(int i = 0; i < listTerminal.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)listTerminal[i];
					
					if(!entryList.ContainsKey(oEntry.getDn()))
						entryList.Add(oEntry.getDn(), oEntry);
				}
				
				// The filter returns organizational units plus devices of the four listed model
				// types only. Other device types stay out of the folder view.
				string sFilter = "(|(objectClass=organizationalUnit)(&(|(objectClass=cmocDevice)(objectClass=apocDevice))(|(apatModelT="+(int)MODEL_TYPES.MODEL_TYPE_SOFTPHONE+")(apatModelT="+(int)MODEL_TYPES.MODEL_TYPE_VIDEOPHONE+")(apatModelT="+(int)MODEL_TYPES.MODEL_TYPE_YEALINK+")(apatModelT="+(int)MODEL_TYPES.MODEL_TYPE_PHONE+"))))";
				// Searched under the current location. The results drive the order of the rows
				// before SortListByName runs.
				ArrayList objectList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, weltedex.comm.Common.GetSearchBaseDnText(CurrentDn));

				//Print Current Location
				string sTreePath = weltedex.comm.Common.ConvertDnToTreePath(((DServer)m_oServerNode.DS).Ldap, CurrentDn);
				// The path text is computed on this thread and captured by the delegate. The
				// delegate reads CurrentDn when it runs on the UI thread, so a navigation that
				// happened in between decides the button state.
				this.BeginInvoke(new MethodInvoker(delegate
				{
					this.m_tbCurrDn.Text = sTreePath;
					// The parent button is disabled at the devices root or when no DN is set, so Back
					// cannot climb above it.
					if(CurrentDn == Common.DN_DEVICES || CurrentDn == "")
						this.m_btnToParents.Enabled = false;
					else
						this.m_btnToParents.Enabled = true;
				}));

				// Each result is either a unit, which becomes a folder row, or a device or proxy,
				// which becomes a device row. Other entry kinds produce nothing.
				for(int i = 0; i < objectList.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)objectList[i];
					
					if(entry.m_nEntryType == Common.LDAP_ENTRY_OU)
					{
						// Count and description are cleared for each unit, because these variables
						// keep their values from earlier iterations.
						sCount = ""; sDescription = "";
						// The OU attribute is read without a check, so every unit result must
						// carry it.
						sName = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_OU]).Value;
						// Units named "bell" (case-sensitive) or "devicepool" (any case) are
						// hidden from the list.
						if(sName.CompareTo("bell") == 0 || sName.ToLower().CompareTo("devicepool") == 0)
						{
						}
						else
						{
							// The display name prefers the ST attribute and falls back to OU.
							if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_ST))
								sName = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_ST]).Value;
							else
								sName = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_OU]).Value;
						
							// The stored entry count is appended with two spaces, e.g. "Sales"
							// with 12 entries becomes "Sales  [12]".
							if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_ENTRY_COUNT))
								sCount = "  [" + ((CAttribute)entry.Attributes[Common.LDAP_ATTR_ENTRY_COUNT]).Value + "]";

							if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_DESC))
								sDescription = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_DESC]).Value;
							
							aDeviceList[0]             = sName + sCount;
							// The type text for units also comes from GetTerminalTypeName, so
							// units and devices share one type column.
							aDeviceList[1]             = weltedex.comm.Common.GetTerminalTypeName(entry);
							aDeviceList[2]             = "";
							aDeviceList[3]             = "";
							aDeviceList[4]             = "";
							aDeviceList[5]             = "";
							aDeviceList[6]             = "";
							aDeviceList[7]             = "";
							aDeviceList[8]             = "";
							aDeviceList[9]             = sDescription;

							// Unit rows always get icon 0 through the constructor. They are always
							// posted through PostTerminalRow, which queues them with BeginInvoke.
							PostTerminalRow(new MnmItem(aDeviceList, 0, entry));
						}
					}
					else if(entry.m_nEntryType == (int)weltedex.comm.Common.LDAP_ENTRY_DEV || entry.m_nEntryType == (int)weltedex.comm.Common.LDAP_ENTRY_PROXY)
					{
						// Per-row values are reset here because the variables are shared across
						// loop iterations.
						sName = ""; sDescription=""; sModel=""; sVersion=""; sIP=""; sPhone=""; sTerminals=""; sPool="";
						// Model type defaults to phone, so a device without a model attribute gets
						// the phone icon and the phone handling below.
						nType = (int)MODEL_TYPES.MODEL_TYPE_PHONE;
						nState = (int)TERMINAL_STATES.STATE_OFFLINE;
						// The device name is its CN. Without one the name column is empty.
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_CN))
							sName = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_CN]).Value;
											
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_DESC))
							sDescription = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_DESC]).Value;

						//device type
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_MODEL_TYPE))
							nType = int.Parse(((CAttribute)entry.Attributes[Common.LDAP_ATTR_MODEL_TYPE]).Value);
																			
						//model name
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_VENDOR_MODEL))
						{							
							// For these model types the model column shows the type name. For all
							// other types it shows the RDN value of the vendor model DN.
							switch(nType)
							{
								case (int)MODEL_TYPES.MODEL_TYPE_GATEKEEPER:
								case (int)MODEL_TYPES.MODEL_TYPE_BICS:
								case (int)MODEL_TYPES.MODEL_TYPE_UNKNOWN:
								case (int)MODEL_TYPES.MODEL_TYPE_YEALINK:
								case (int)MODEL_TYPES.MODEL_TYPE_VIDEOPHONE:
								case (int)MODEL_TYPES.MODEL_TYPE_AUTO_UPGRADE_SERVER:
									sModel = weltedex.comm.Common.GetModelTypeString(nType);											
									break;
								default:
									string sModelDn    = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_VENDOR_MODEL]).Value;
									sModel = weltedex.comm.Common.GetParsedRdnValue(weltedex.comm.Common.GetRdnText(sModelDn));
									break;
							}												
						}
						
						//device pool
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_DEVICE_POOL))
						{
							// The raw pool DN is the key into devPoolList.
							string sDevicePoolDn = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_DEVICE_POOL]).Value;
									
							// A pool DN that is not in the pool list shows as "default". With no
							// pool attribute at all, the column stays empty.
							if(devPoolList.ContainsKey(sDevicePoolDn))
								sPool = devPoolList[sDevicePoolDn].ToString();
							else
								sPool = "default";
						}

						//device status
						if(nType == (int)MODEL_TYPES.MODEL_TYPE_MCU)
						{
							//IP Address
							if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_USER_INPUT_IP))
								sIP = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_USER_INPUT_IP]).Value;

							// An MCU always shows "Static" in the phone column, and its IP comes
							// from the device entry itself.
							sPhone = "Static";
							
						}
						else if (nType == (int)MODEL_TYPES.MODEL_TYPE_AUTO_UPGRADE_SERVER)
						{
							//IP Address
							if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_IPADDRESS))
								sIP = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_IPADDRESS]).Value;
						}
						else
						{													
							//Terminals
							ArrayList listTerminals = entry.Attributes.ContainsKey(Common.LDAP_ATTR_TERMINAL_REFERENCE) ? ((CAttribute)entry.Attributes[Common.LDAP_ATTR_TERMINAL_REFERENCE]).getValues() : new ArrayList();
							// Only the first terminal reference is read. A device's other
							// references add nothing to the version, status, IP or phone number.
							StringBuilder oStrBuilder = new StringBuilder();
							if(listTerminals.Count > 0)
							{
								// The terminal is looked up first in the map built at the start. A
								// DN not in that map is read with getProperty instead, which costs
								// one directory call for each such device.
								string sTerminal = listTerminals[0].ToString();
								try 
								{
								if(entryList.ContainsKey(sTerminal))
								{
									
									// Version, status, registration, IP and addresses for this row
									// all come from this cached terminal entry.
									CLdapEntry oEntry = (CLdapEntry)entryList[sTerminal];
									
									if(oEntry.Attributes.ContainsKey(Common.LDAP_ATTR_VERSION))
										sVersion = ((CAttribute)oEntry.Attributes[Common.LDAP_ATTR_VERSION]).Value;
									
									int nTerminalState = (int)TERMINAL_STATES.STATE_OFFLINE;
									if(oEntry.Attributes.ContainsKey(Common.LDAP_ATTR_TERMINAL_STATUS))
									{	
										// A status that is not a number throws. The inner catch
										// below traces it, and the row keeps the offline default.
										nTerminalState = int.Parse(((CAttribute)oEntry.Attributes[Common.LDAP_ATTR_TERMINAL_STATUS]).Value);
									}
									// State precedence is registered over online over offline.
									// Online never overwrites registered. A disabled flag below
									// overrides all of them.
									if(nTerminalState == (int)TERMINAL_STATES.STATE_REGISTERED)
										nState = nTerminalState;
									else if(nTerminalState == (int)TERMINAL_STATES.STATE_ONLINE)
									{
										if(nState != (int)TERMINAL_STATES.STATE_REGISTERED && nState != (int)TERMINAL_STATES.STATE_ONLINE)
											nState = nTerminalState;
									}

									// When no registration type is stored, the terminal is treated
									// as dynamic, but the phone column stays empty because sPhone
									// is set only when the attribute exists.
									int nRegistrationType = (int)REGISTRATION_TYPES.REGISTRATION_DYNAMIC;
									if(oEntry.Attributes.ContainsKey(Common.LDAP_ATTR_REGISTRATION_TYPE))
									{
										nRegistrationType = int.Parse(((CAttribute)oEntry.Attributes[Common.LDAP_ATTR_REGISTRATION_TYPE]).Value);
										if(nRegistrationType == (int)REGISTRATION_TYPES.REGISTRATION_DYNAMIC)
										{
											sPhone = "Dynamic";
										}
										else
										{
											sPhone = "Static";
										}
									}

									// Dynamic registration, including the default used when the
									// attribute is missing, takes the IP from the terminal. With
									// static registration sIP stays empty here and is filled only
									// by the phone and softphone step below.
									if(nRegistrationType == (int)REGISTRATION_TYPES.REGISTRATION_DYNAMIC)
									{
										//IP Address
										if(oEntry.Attributes.ContainsKey(Common.LDAP_ATTR_USER_INPUT_IP))
											sIP = ((CAttribute)oEntry.Attributes[Common.LDAP_ATTR_USER_INPUT_IP]).Value;
										else
											sIP = "";
									}

									//disabled terminal
									if(oEntry.Attributes.ContainsKey("cmatIsEnable"))
									{
										// The disable check runs after the state precedence, so a
										// terminal with "FALSE" shows as disabled whatever its
										// status attribute says.
										string sIsEnable = ((CAttribute)oEntry.Attributes["cmatIsEnable"]).Value;
										if(sIsEnable.CompareTo("FALSE") == 0)
										{
											// "cmatIsEnable" is compared case-sensitively, so only
											// "FALSE" marks the terminal disabled.
											nState = (int)TERMINAL_STATES.STATE_DISABLED;
										}
									}

									// Only phones and softphones get a Phone Number column, built
									// from the terminal's address strings. Every other model
									// leaves it empty. Worked example: a static phone whose
									// terminal has a user-input IP gets that IP here, because sIP
									// is still empty.
									if(nType == (int)MODEL_TYPES.MODEL_TYPE_PHONE || nType == (int)MODEL_TYPES.MODEL_TYPE_SOFTPHONE) 
									{
										if(oStrBuilder.Length > 0)
											oStrBuilder.Append(" / ");

										// Fills the IP only when the registration step left it
										// empty, so a dynamic terminal's IP is not replaced.
										if(sIP.CompareTo("") == 0 && oEntry.Attributes.ContainsKey(Common.LDAP_ATTR_USER_INPUT_IP))
											sIP = ((CAttribute)oEntry.Attributes[Common.LDAP_ATTR_USER_INPUT_IP]).Value;
										
										if(oEntry.Attributes.ContainsKey(Common.LDAP_ATTR_ADDRESS_STRING))
										{
											ArrayList list = ((CAttribute)oEntry.Attributes[Common.LDAP_ATTR_ADDRESS_STRING]).getValues();
											for(int j=0; j < list.Count; j++)
											{
												oStrBuilder.Append(list[j].ToString());
												if(j != list.Count-1)
													oStrBuilder.Append(", ");
											}
											// Address strings are joined with ", " and followed by
											// " ...", e.g. values 1001 and 1002 give "1001, 1002
											// ...".
											oStrBuilder.Append(" ...");
										}
									}
								}
								else
								{
									//not contain
									Hashtable oDeviceProp = (Hashtable) ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText(sTerminal));
									// The fallback branch reads from getProperty's hashtable. Here
									// the version and IP are reset to empty when missing, and
									// addresses are collected for every model type, not only
									// phones.
									if(oDeviceProp.ContainsKey(Common.LDAP_ATTR_VERSION))
										sVersion = ((CAttribute)oDeviceProp[Common.LDAP_ATTR_VERSION]).Value;
									else
										sVersion = "";

									int nTerminalState = (int)TERMINAL_STATES.STATE_OFFLINE;
									if(oDeviceProp.ContainsKey(Common.LDAP_ATTR_TERMINAL_STATUS))
									{
										nTerminalState = int.Parse(((CAttribute)oDeviceProp[Common.LDAP_ATTR_TERMINAL_STATUS]).Value);
									}

									if(oDeviceProp.ContainsKey(Common.LDAP_ATTR_USER_INPUT_IP))
										sIP = ((CAttribute)oDeviceProp[Common.LDAP_ATTR_USER_INPUT_IP]).Value;
									else
										sIP = "";

									if(oStrBuilder.Length > 0)
										oStrBuilder.Append(" / ");

									if(oDeviceProp.ContainsKey(Common.LDAP_ATTR_ADDRESS_STRING)) 
									{
										ArrayList list = ((CAttribute)oDeviceProp[Common.LDAP_ATTR_ADDRESS_STRING]).getValues();
										for(int j=0; j < list.Count; j++)
										{
											// The separator goes only between values (j > 0), so
											// the first value is never preceded by ", ".
											if(oStrBuilder.Length > 0 && j>0) 
												oStrBuilder.Append(", ");
											oStrBuilder.Append(list[j].ToString());
										}
										// This is the same joined form as the cached branch, e.g.
										// "1001, 1002 ...".
										oStrBuilder.Append(" ...");
									}
								}
								}
								catch(Exception e)
								{
									// A failure while reading one terminal is only traced. The row
									// is still added with whatever values were set before the
									// failure.
									System.Diagnostics.Trace.WriteLine("[Exception Terminal] ip=" + sIP + ", dn=" + sTerminal);
									System.Diagnostics.Trace.WriteLine(e.ToString());
								}
							}
							// For an MCU or an auto-upgrade server this stays the empty string set
							// at the top of the device.
							sTerminals = oStrBuilder.ToString();
						}

						// The slot layout follows the column headers: 0 name, 1 type, 2 model, 3
						// version, 4 status, 5 IP, 6 phone number, 7 call manager (always empty
						// here), 8 device pool, 9 description.
						aDeviceList[0]             = sName;
						aDeviceList[1]             = weltedex.comm.Common.GetTerminalTypeName(entry);
						aDeviceList[2]             = sModel;
						aDeviceList[3]             = sVersion;
						// The numeric state that the precedence and disable rules chose becomes
						// the display text here.
						aDeviceList[4]             = weltedex.comm.Common.GetTerminalStateString(nState);
						aDeviceList[5]             = sIP;
						aDeviceList[6]             = sTerminals;
						aDeviceList[7]             = "";
						aDeviceList[8]             = sPool;
						aDeviceList[9]             = sDescription;

						// This constructor takes no image index, so the icon is set just below.
						MnmItem oItem = new MnmItem(aDeviceList, entry);
						
						// This uses the same icon choice as AddDevice: 3 gatekeeper, 4 BICS, 1
						// phone, and 2 for any other device model.
						if(nType == (int)MODEL_TYPES.MODEL_TYPE_GATEKEEPER)
							oItem.ImageIndex = 3;
						else if(nType == (int)MODEL_TYPES.MODEL_TYPE_BICS)
							oItem.ImageIndex = 4;
						else if(nType == (int)MODEL_TYPES.MODEL_TYPE_PHONE)
							oItem.ImageIndex = 1;
						else
							oItem.ImageIndex = 2;
						// Type is stored on the row so the context menu and the dialogs can branch
						// on the model later.
						oItem.Type = nType;

						// A finished row is added through BeginInvoke only when the load runs off
						// the UI thread, so rows appear in the order the directory returned them.
						if (this.InvokeRequired) 
						{
							// It's on a different thread, so use Invoke.
							PostTerminalRow(oItem);
						}
					}
				}	
				// Sorting runs after all rows are queued, using the remembered column and order.
				this.BeginInvoke(new MethodInvoker(SortListByName));
			}			
			catch(Exception exp)
			{
				// Any directory or parsing failure outside the per-terminal catch ends the load
				// early. It is traced only when DEBUG_EXCEPTION is set, and the rows already
				// queued remain.
				Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, exp.ToString());
			}
			finally 
			{
				// EndUpdate is queued after every row and after the sort. BeginInvoke delegates
				// run in the order they were posted, so the list repaints once with everything in
				// place.
				this.BeginInvoke(new MethodInvoker(m_lvDevice.EndUpdate));
				// The total count is fetched here, off the UI thread. Only the finished text is
				// captured by the delegate.
				string sTotal = "Total Terminals : " + Common.GetTerminalTotalCount(((DServer)m_oServerNode.DS).Ldap);
				// This is the last delegate of a load. It logs the row count, shows the total,
				// creates a status request for the list and restores the cursor that
				// updateDeviceList set.
				this.BeginInvoke(new MethodInvoker(delegate
				{
					Trace.WriteLine("검색 종료됨 : " +  m_lvDevice.Items.Count.ToString()  );
					pnlTotal.Text = sTotal;
					// A status request is created after every load, including a failed one, with the
					// list passed by reference.
					TerminalStatusRequest oTerminalStatu = new TerminalStatusRequest(ref m_lvDevice, m_oServerNode);
					this.Cursor = Cursors.Default;
				}));
			}
		}

		/// <summary>
		/// Called only from loadTerminalList, so Thread.CurrentThread is the loader that built the
		/// row. Worked example: loader A posts 50 rows, the user refreshes after 20 have been
		/// added, and loader B replaces A. The 30 delegates from A that are still queued then find
		/// that m_oLoadingProcess is B and add nothing.
		/// </summary>
		private void PostTerminalRow(MnmItem oItem)
		{
			Thread oLoader = Thread.CurrentThread;
			// Rows from a loader that has since been replaced are dropped on arrival.
			this.BeginInvoke(new MethodInvoker(delegate
			{
				if(oLoader == m_oLoadingProcess)
					OnInvokeTerminalUpdate(oItem);
			}));
		}

		private delegate void InvokeTerminalUpdateHandler(MnmItem oItem);
		/// <summary>
		/// Adds one finished row on the UI thread. A failing add is traced and swallowed, so one
		/// bad row does not stop the remaining queued rows.
		/// </summary>
		private void OnInvokeTerminalUpdate(MnmItem oItem) 
		{
			try
			{
				m_lvDevice.Items.Add(oItem);
			}
			catch (Exception exp)
			{
				Trace.WriteLine(exp.ToString());
			}
		}

		/// <summary>
		/// Moves CurrentDn to the parent DN computed by GetParentsDnText and starts a reload there.
		/// Errors are shown in a dialog and passed to Common.Main.TimeoutRestart together with the
		/// server node.
		/// </summary>
		public void updateDeviceListToParent()
		{
			try
			{
				string sCurrentDn = weltedex.comm.Common.GetParentsDnText(CurrentDn);

				CurrentDn = sCurrentDn;
				updateDeviceList(sCurrentDn);
			}
			catch(Exception exp)
			{	
				Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, exp.ToString());
				MessageBox.Show(this, exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Error);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
		}

		/// <summary>
		/// Changes only the view. The callers have already moved the entries in the directory.
		/// </summary>
		public void removeDeviceListAfterMove()
		{
			// Removes SelectedItems[0] until no selected rows remain.
			while(m_lvDevice.SelectedItems.Count != 0)
				m_lvDevice.SelectedItems[0].Remove();
		}

		#region Event Handlers - ListView

		/// <summary>
		/// Packs every selected row, not only the one under the mouse, into a DragDropData marked
		/// as coming from the device list. DragOver uses that mark to refuse drags from anywhere
		/// else. DoDragDrop blocks until the drop finishes or is cancelled.
		/// </summary>
		private void m_lvDevice_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			ArrayList listItem = new ArrayList();

			for(int i=0; i < m_lvDevice.SelectedItems.Count; i++)
			{
				DragDropData oDropItem = new DragDropData();
				MnmItem oItem = (MnmItem) m_lvDevice.SelectedItems[i];

				oDropItem.SrcEntry = oItem.Entry;
				oDropItem.SrcType  = (int)TREE_ITEMS.TREE_ITEM_DEVICE_LIST;
				
				listItem.Add(oDropItem);
			}
		
			// The drag payload is an ArrayList of DragDropData, which the drop handlers read back
			// by type.
			this.DoDragDrop(listItem, DragDropEffects.Move);
		}

		/// <summary>
		/// Moves every dragged entry under the unit that the cursor is over. The self-drop check
		/// runs across all dragged entries first, so no entry moves when any of them is the target.
		/// Each entry is then moved in the directory by its kind, and the dragged rows are removed
		/// from the view.
		/// </summary>
		private void m_lvDevice_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				bool isDropMyself = false;

				// 드래그 된 항목 정보
				ArrayList listDragData = (ArrayList)e.Data.GetData(typeof(ArrayList));

				// 드롭 된 위치 설정
				Point pt = new Point(e.X, e.Y);
				// The event gives screen coordinates, which must be converted to list coordinates
				// before GetItemAt can hit-test them.
				pt = m_lvDevice.PointToClient(pt);

				// 선택된 노드 정보
				MnmItem oItem = (MnmItem) m_lvDevice.GetItemAt(pt.X, pt.Y);

				// 선택된 노드의 CLdapEntry 정보
				string sDstPath = oItem.Entry.getFullPath();
				// The target's full path is the destination for moveEntry. Its DN is the parent
				// for the new DN and for the count update.
				string sDstDn   = oItem.Entry.getDn();
				string sDropDn;
				
				int i = 0;
				for(i = 0; i < listDragData.Count; i++)
				{
					// If any dragged entry is the drop target, the whole move is refused.
					if(((DragDropData)listDragData[i]).SrcEntry.getFullPath() == sDstPath)
					{
						isDropMyself = true;
						break;
					}
				}

				if(false == isDropMyself)
				{		
					for(i= 0; i < listDragData.Count; i++)
					{
						DragDropData oData = (DragDropData)listDragData[i];
					
						// 선택된 노드의 CLdapEntry 정보
						string sSrcPath = oData.SrcEntry.getFullPath();
						// Only the RDN of the source is kept, and the rest of its old DN is
						// replaced by the target DN.
						string sSrcRdn  = oData.SrcEntry.getRdn();
						// The moved entry's new DN is its RDN under the target, e.g. "cn=p1"
						// dropped on "ou=B,dc=x" gives "cn=p1,ou=B,dc=x".
						sDropDn  = sSrcRdn + "," + sDstDn;
						
						// Every kind is moved by full path. Units and proxies then get the profile
						// update on their new DN. Any other entry kind in the drag is skipped, but
						// its row is still removed below.
						if(oData.SrcEntry.getEntryType() == weltedex.comm.Common.LDAP_ENTRY_OU)
						{					
							((DServer)m_oServerNode.DS).Ldap.moveEntry(sSrcPath, sDstPath, weltedex.comm.Common.LDAP_ENTRY_OU);

							// Organization에는 Count를 가지고 있지 않아 Count를 업데이트 할 필요없다.
							((DServer)m_oServerNode.DS).Ldap.updateMcuProfileAfterMove(sDropDn, weltedex.comm.Common.LDAP_ENTRY_OU);
							// Moving a unit changes the folder tree, so the tree is rebuilt.
							m_mainFrm.InitTerminalOrganizationTree();
							
						}
						else if(oData.SrcEntry.getEntryType() == weltedex.comm.Common.LDAP_ENTRY_PROXY)
						{					
							((DServer)m_oServerNode.DS).Ldap.moveEntry(sSrcPath, sDstPath, weltedex.comm.Common.LDAP_ENTRY_PROXY);

							((DServer)m_oServerNode.DS).Ldap.updateMcuProfileAfterMove(sDropDn, weltedex.comm.Common.LDAP_ENTRY_PROXY);
							
						} 
						else if(oData.SrcEntry.getEntryType() == weltedex.comm.Common.LDAP_ENTRY_DEV)
						{						
							((DServer)m_oServerNode.DS).Ldap.moveEntry(sSrcPath, sDstPath, weltedex.comm.Common.LDAP_ENTRY_DEV);
							// Only device moves adjust the organization counts.
							weltedex.ui.search.OrganizationEntryCounter.UpdateEntryCountAfterMove(((DServer)m_oServerNode.DS).Ldap, oData.SrcEntry.getDn(), sDstDn);
						}
					}

					// This assumes the current selection is exactly the dragged set, and removes
					// it from the view.
					removeDeviceListAfterMove();
				}
				else
				{
					// Nothing is moved in this case, and the list keeps its rows.
					String sMsg = "The destination entry and the source entry have same Dn(Path) ";
					MessageBox.Show(this, sMsg, "Move failure", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception exp)
			{		
				MessageBox.Show(this, exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// After a failure, the tree node and the list are reloaded so the view matches the
				// directory again.
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
				// refresh
				ArrayList listInfo = m_mainFrm.updateMenuNode(m_oServerNode, CurrentDn);
				// CurrentDn was not changed by the drop, so the reload shows the same location
				// again with its state read from the directory.
				updateDeviceList(CurrentDn);
			}
		}

		private void m_lvDevice_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// 드롭 된 위치 설정
			Point pt = new Point(e.X, e.Y);
			pt = m_lvDevice.PointToClient(pt);

			MnmItem oItem = (MnmItem) m_lvDevice.GetItemAt(pt.X, pt.Y);
			// GetData returns null when the drag carries no ArrayList, for example data dragged
			// from another program. The null check below then refuses the drop.
			ArrayList listDragData = (ArrayList)e.Data.GetData(typeof(ArrayList));

			// The effect starts as None, so any failed check below leaves the drop refused. This
			// handler runs again each time the mouse moves during the drag.
			e.Effect = DragDropEffects.None;

			if(oItem != null && listDragData != null && listDragData.Count > 0)
			{
				string sDropPath = oItem.Entry.getFullPath();
 				// Only the first dragged entry is compared here. The drop handler checks all of
 				// them before moving anything.
 				DragDropData drag = (DragDropData)listDragData[0];
				
				// A drop is allowed only onto a unit, only for items dragged from this list, and
				// only when the first dragged entry is not the target.
				if(oItem.Entry.getEntryType() == Common.LDAP_ENTRY_OU && drag.SrcType == (int)weltedex.share.TREE_ITEMS.TREE_ITEM_DEVICE_LIST &&
					((DragDropData)listDragData[0]).SrcEntry.getFullPath() != sDropPath)
				{
					e.Effect = DragDropEffects.Move;
				}
			}
		}

		private void DeviceListFrm_Closed(object sender, System.EventArgs e)
		{
			// Deregisters this form from the server node so a new list form can be opened later.
			if(m_oServerNode != null)
				((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveDeviceListFrm();
		}

		/// <summary>
		/// Starts the system telnet client through the shell, with the IP column (slot 5) of the
		/// first selected row as its argument. It returns quietly when nothing is selected.
		/// </summary>
		private void miTelnet_Click(object sender, System.EventArgs e)
		{
			if(m_lvDevice.SelectedItems.Count == 0) return;

			MnmItem item = (MnmItem) m_lvDevice.SelectedItems[0];
			
			if(item != null)
			{
				// Slot 5 is the IP Address column that the loader and the filter search fill.
				string sIP = item.SubItems[5].Text;
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("telnet.exe");
				startInfo.UseShellExecute = true;
				// Quotes are stripped and the address is wrapped in one pair, so it reaches telnet
				// as a single argument.
				startInfo.Arguments = "\"" + sIP.Replace("\"", "") + "\"";
				System.Diagnostics.Process.Start(startInfo);
			}
		}

		/// <summary>
		/// Prepares the context menu on a right click, before the menu opens. It enables and
		/// disables items for the row under the mouse. That row is not selected here, so the menu
		/// handlers still act on the current selection.
		/// </summary>
		private void m_lvDevice_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right) 
			{
				// GetItemAt returns null over empty space, which leads to the second branch.
				MnmItem item = (MnmItem) m_lvDevice.GetItemAt(e.X, e.Y);

				// Call statistics are offered only when the event source type is 1.
				if (weltedex.comm.Common.EVENT_SOURCE_TYPE == weltedex.comm.Common.EVENT_SOURCE_T_EM)
				{
					this.miCallStatistics.Visible = true;
				}
				else
				{
					this.miCallStatistics.Visible = false;
				}
				if(item != null)
				{
					// Every item is enabled first, and the checks below then narrow the set for
					// this row.
					for(int i=0; i < this.m_cmDevice.MenuItems.Count; i++)
						this.m_cmDevice.MenuItems[i].Enabled = true;

					// Telnet needs an IP that is not blank, and an IP made only of spaces counts
					// as blank.
					string sTelnetTarget = item.SubItems[5].Text;
					if(sTelnetTarget.Trim().Length > 0)
					{
						this.miTelnet.Enabled = true;
					}
					else
					{
						this.miTelnet.Enabled = false;
					}
					
					// Reset needs a device entry of phone type that shows an IP address.
					if(item.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_DEV && item.Type == (int)MODEL_TYPES.MODEL_TYPE_PHONE && item.SubItems[5].Text.CompareTo("") != 0)
						this.miReset.Enabled = true;
					else
						this.miReset.Enabled = false;

					// RTP proxy items are visible only when DEBUG_TEST is set.
					this.miEnableRtpProxy.Visible = weltedex.comm.Common.DEBUG_TEST;
					this.miDisableRtpProxy.Visible = weltedex.comm.Common.DEBUG_TEST;
				}
				else
				{
					// Clicking on empty space leaves only the add, refresh and sync actions
					// enabled.
					this.m_cmiDeviceMove.Enabled = false;
					this.m_cmiDeviceRemove.Enabled = false;
					this.m_cmiDeviceProp.Enabled = false;
					this.miTelnet.Enabled = false;
					this.miReset.Enabled = false;
					this.miCallStatistics.Enabled = false;
				}
			}
		}

		#endregion

		#region Event Handlers - Menu

		/// <summary>
		/// Opens the device dialog in add mode for CurrentDn. ShowDialog blocks until the dialog
		/// closes. The dialog is kept in m_DevicePropertiesFrm. Errors are shown and passed to
		/// TimeoutRestart, and the finally block restores the cursor.
		/// </summary>
		private void m_cmiDeviceNew_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				m_DevicePropertiesFrm = new weltedex.ui.device.prop.DevicePropertiesFrm(this, m_oServerNode, (int)APOC_TREE.APOC_ADD, CurrentDn);
				m_DevicePropertiesFrm.ShowDialog();
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the gatekeeper dialog in add mode with an empty path, then handles errors and the
		/// cursor the same way as adding a terminal. The designer creates this menu item hidden.
		/// </summary>
		private void m_cmiGatekeeperNew_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				weltedex.ui.device.prop.GatekeeperPropertiesFrm oFrm = new weltedex.ui.device.prop.GatekeeperPropertiesFrm(this, m_oServerNode, (int)APOC_TREE.APOC_ADD, "");
				oFrm.Text = "Add a New H.323 Gatekeeper";
				oFrm.ShowDialog();
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the SIP proxy dialog in add mode, owned by this form, with the same error and
		/// cursor handling as the other add actions.
		/// </summary>
		private void miAddProxyServer_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				weltedex.ui.device.prop.ProxyServerPropertiesFrm oFrm = new weltedex.ui.device.prop.ProxyServerPropertiesFrm(this, m_oServerNode, (int)APOC_TREE.APOC_ADD);
				oFrm.ShowDialog(this);
			}
			catch(Exception exp)
			{
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Reloads the current location on the background loader (F5). Only starting the thread can
		/// throw here. Errors during the load are traced inside the loader and are not shown.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				updateDeviceList(CurrentDn);		
			}
			catch(Exception exp)
			{
				Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, exp.ToString());
				MessageBox.Show(this, exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Error);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
		}
	
		/// <summary>
		/// Asks for confirmation once for the whole selection. It removes through RemoveEntry and
		/// then refreshes the main window's tree node for CurrentDn. A failure partway through
		/// leaves the earlier removals in place, and the error is shown.
		/// </summary>
		private void m_cmiDeviceRemove_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if(m_lvDevice.SelectedItems.Count > 0)
				{
					string sMsg = "Are you sure you want to delete this entry?";
					DialogResult result = MessageBox.Show(this, sMsg, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				
					if(result == DialogResult.Yes)
					{
						this.Cursor = Cursors.WaitCursor;
						RemoveEntry();
						m_mainFrm.updateMenuNode(m_oServerNode, CurrentDn);
					}
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the properties dialog that fits the first selected row. For device and proxy
		/// entries this is the gatekeeper, BICS proxy or general device dialog, chosen by model
		/// type. For units it is the organization dialog. Other entry kinds, such as pools, open
		/// nothing. The dispatch matches the double-click handler.
		/// </summary>
		private void m_cmDeviceProp_Click(object sender, System.EventArgs e)
		{
			try
			{	
				this.Cursor = Cursors.WaitCursor;
				if(m_lvDevice.SelectedItems.Count > 0)
				{
					MnmItem oItem = (MnmItem) m_lvDevice.SelectedItems[0];
					
					if(oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_DEV ||
						oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_PROXY)
					{	
						if(oItem.Type == (int)MODEL_TYPES.MODEL_TYPE_GATEKEEPER)
						{
							weltedex.ui.device.prop.GatekeeperPropertiesFrm oFrm = new weltedex.ui.device.prop.GatekeeperPropertiesFrm(this, m_oServerNode, 
								(int)APOC_TREE.APOC_PROPERTY, oItem.Entry.getFullPath());
							oFrm.Text = "H.323 Gatekeeper Properties";
							oFrm.ShowDialog(this);
						}
						else if(oItem.Type == (int)MODEL_TYPES.MODEL_TYPE_BICS)
						{
							weltedex.ui.device.prop.ProxyServerPropertiesFrm oFrm = new weltedex.ui.device.prop.ProxyServerPropertiesFrm(this, m_oServerNode, 
								(int)APOC_TREE.APOC_PROPERTY, oItem.Entry.getFullPath());
							oFrm.ShowDialog(this);
						}
						else
						{
							weltedex.ui.device.prop.DevicePropertiesFrm oFrm = new weltedex.ui.device.prop.DevicePropertiesFrm(this, m_oServerNode, 
								(int)APOC_TREE.APOC_PROPERTY, oItem.Entry.getFullPath(), CurrentDn);
							oFrm.ShowDialog(this);
						}
					}
					else if(oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_OU)
					{
						DeviceOrganizationPropertiesFrm oFrm = new DeviceOrganizationPropertiesFrm(this,m_oServerNode, 
							(int)APOC_TREE.APOC_PROPERTY, (int)APOC_TREE.APOC_TREE_TYPE_DEVICE, oItem.Entry.getFullPath());
						oFrm.Text = "Organization Properties";
						oFrm.ShowDialog(this);
					}
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the organization dialog in add mode. Unlike the device dialog it is given no
		/// location.
		/// </summary>
		private void m_cmiAddOrganization_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				DeviceOrganizationPropertiesFrm oFrm = new DeviceOrganizationPropertiesFrm(this, m_oServerNode, 
					(int)APOC_TREE.APOC_ADD);
				oFrm.Text = "Add Organization";
				oFrm.ShowDialog(this);
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Passes the first selected entry's full path to DeviceModifyFrm, which chooses the
		/// destination. The Ctrl+M shortcut reaches this handler as well.
		/// </summary>
		private void m_cmiDeviceMove_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				// Only the first selected entry is moved. With no selection this throws, and the
				// error is shown.
				string sEntryToMove = ((MnmItem) m_lvDevice.SelectedItems[0]).Entry.getFullPath();					
			
				DeviceModifyFrm oFrm = new DeviceModifyFrm(this, m_oServerNode, sEntryToMove);
				oFrm.ShowDialog(this);
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Sorts by the clicked column with a fresh comparer. Worked example: starting from None,
		/// the first click on any column sorts it descending. A click on a different column then
		/// sorts that column ascending, because the toggle is shared by all columns.
		/// </summary>
		private void m_lvDevice_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Name 정렬위한 변수를 위해 컬럼 인덱스 저장.
			m_nSortColumn = e.Column;
			
			// Each click toggles the order, starting with descending, whatever column was clicked
			// before.
			ListViewItemComparer oSortComp = new ListViewItemComparer(e.Column);

			switch(m_oDeviceListSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					oSortComp.SortingType = SortOrder.Descending;
					m_lvDevice.ListViewItemSorter = oSortComp; 
					m_lvDevice.Sort();

					m_oDeviceListSorting = SortOrder.Descending; 
					break;

				case SortOrder.Descending:
					oSortComp.SortingType = SortOrder.Ascending;
					m_lvDevice.ListViewItemSorter = oSortComp; 
					m_lvDevice.Sort();

					m_oDeviceListSorting = SortOrder.Ascending; 
					break;

				default:
					break;
			}

			// 이름 정렬시 순서 저장
			if(e.Column == 0)
			{
				// The name column's order is remembered for the next SortListByName.
				m_oNameSorting = m_oDeviceListSorting;
			}
		}

		/// <summary>
		/// A double-click on a unit opens it as the new location. A double-click on a device or
		/// proxy opens the matching properties dialog. In every case the selected tree node in the
		/// main window is expanded afterwards.
		/// </summary>
		private void m_lvDevice_DoubleClick(object sender, System.EventArgs e)
		{						
			try
			{
				// With no selection this throws and the error path shows a message.
				MnmItem oItem = (MnmItem) m_lvDevice.SelectedItems[0];

				if(oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_OU)
				{
					// Opening a unit makes it the current location and reloads both the list and
					// the tree node.
					CurrentDn = oItem.Entry.getDn();
					m_lvDevice.Items.Clear();
					updateDeviceList(CurrentDn);
					m_mainFrm.updateMenuNode(m_oServerNode, CurrentDn);
				}
				else if(oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_DEV ||
					oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_PROXY)
				{	
					this.Cursor = Cursors.WaitCursor;
					if(oItem.Type == (int)MODEL_TYPES.MODEL_TYPE_GATEKEEPER)
					{
						weltedex.ui.device.prop.GatekeeperPropertiesFrm oFrm = new weltedex.ui.device.prop.GatekeeperPropertiesFrm(this, m_oServerNode, 
							(int)APOC_TREE.APOC_PROPERTY, oItem.Entry.getFullPath());
						oFrm.Text = "H.323 Gatekeeper Properties";
						oFrm.ShowDialog(this);
					}
					else if(oItem.Type == (int)MODEL_TYPES.MODEL_TYPE_BICS)
					{
						weltedex.ui.device.prop.ProxyServerPropertiesFrm oFrm = new weltedex.ui.device.prop.ProxyServerPropertiesFrm(this, m_oServerNode, 
							(int)APOC_TREE.APOC_PROPERTY, oItem.Entry.getFullPath());
						oFrm.ShowDialog(this);
					}
					else
					{
						weltedex.ui.device.prop.DevicePropertiesFrm oFrm = new weltedex.ui.device.prop.DevicePropertiesFrm(this, m_oServerNode, 
							(int)APOC_TREE.APOC_PROPERTY, oItem.Entry.getFullPath(), CurrentDn);
						oFrm.ShowDialog(this);
					}
					
				}	
				
				// Runs after either branch. When the main window has no selected node, nothing is
				// expanded.
				MenuNode oNode =m_mainFrm.GetSelectedNode();
				if (oNode != null)
				{
					oNode.Expand();
				}
			}							   
			catch(Exception exp)
			{
				Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, exp.ToString());
				MessageBox.Show(this, exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Error);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Shared by the parent button and the Back key. updateDeviceListToParent already catches
		/// its own errors, so this catch sees only what escapes from that catch block.
		/// </summary>
		private void GetPrevious()
		{
			try
			{
				updateDeviceListToParent();
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
		}

		private void m_btnToParents_Click(object sender, System.EventArgs e)
		{
			GetPrevious();
		}

		/// <summary>
		/// Back goes up one level only while the parent button is enabled, so the key follows the
		/// same root limit as the button.
		/// </summary>
		private void m_lvDevice_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Back:
					if(this.m_btnToParents.Enabled)
						GetPrevious();
					break;
			}
		}
		#endregion
			
		#region Member Variables

		/// <summary>
		/// The direction of the last header sort. m_lvDevice_ColumnClick toggles it, and
		/// SortListByName reads it to choose the direction of the type-column pass.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oDeviceListSorting;
		/// <summary>
		/// The direction last used on the name column (column 0). It stays None until the name
		/// column is clicked, and SortListByName uses it for the first pass.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oNameSorting;

		/// <summary>
		/// The owner window. It is used to refresh and expand tree nodes, to rebuild the
		/// organization tree and as the MDI parent of the statistics and full-search forms.
		/// </summary>
		private MainFrm					m_mainFrm;
		/// <summary>
		/// The server node. Its DS supplies the LDAP connection for every directory call in this
		/// form. Its Forms registry holds this form and the shared statistics forms.
		/// </summary>
		private MenuNode				m_oServerNode;	
		
		/// <summary>
		/// Holds the last device dialog opened in add mode.
		/// </summary>
		private weltedex.ui.device.prop.DevicePropertiesFrm	m_DevicePropertiesFrm;

		/// <summary>
		/// The column of the last header click, used by SortListByName as its first sort key. It is
		/// 0, the name column, until a header is clicked.
		/// </summary>
		private int m_nSortColumn = 0;
		#endregion

		/// <summary>
		/// Returns the same control as DeviceList, typed as CListView.
		/// </summary>
		public weltedex.share.control.CListView GetList()
		{
			return m_lvDevice;
		}

		private System.Windows.Forms.ContextMenu m_cmDevice;
		private System.Windows.Forms.MenuItem m_cmiDeviceNew;
		private System.Windows.Forms.ImageList m_DeviceImageList;
		private System.Windows.Forms.Panel m_oDeviceListPanel;
		private System.Windows.Forms.Label m_lbCurrDn;
		private weltedex.share.control.CTextBox m_tbCurrDn;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem m_cmiAddOrganization;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem m_cmiDeviceRemove;
		private System.Windows.Forms.MenuItem m_cmiDeviceMove;
		private System.Windows.Forms.MenuItem miTelnet;
		private System.Windows.Forms.MenuItem m_cmiDeviceProp;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem m_cmiGatekeeperNew;
		private System.Windows.Forms.MenuItem miAddProxyServer;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miReset;
		private System.Windows.Forms.MenuItem miRegSync;
        private FilterBox m_oFilterBox;
		private System.Windows.Forms.StatusBar sbTerminal;
		private System.Windows.Forms.StatusBarPanel pnlTotal;
		private System.Windows.Forms.StatusBarPanel pnlSearchCount;
		private System.Windows.Forms.StatusBarPanel pnlResult;

		/// <summary>
		/// The device list. Its rows are MnmItem objects, and every handler casts them back to read
		/// Entry and Type.
		/// </summary>
		private weltedex.share.control.CListView m_lvDevice;
		private System.Windows.Forms.ColumnHeader m_ColDeviceName;
		private System.Windows.Forms.ColumnHeader m_ColType;
		private System.Windows.Forms.ColumnHeader m_ColModelName;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader m_ColStatus;
		private System.Windows.Forms.ColumnHeader m_ColIPAddress;
		private System.Windows.Forms.ColumnHeader chPhoneNumber;
		private System.Windows.Forms.ColumnHeader m_ColPrefProfile;
		private System.Windows.Forms.ColumnHeader chDevicePool;
		private System.Windows.Forms.ColumnHeader m_ColDeviceDesc;
		private System.Windows.Forms.MenuItem miEnableRtpProxy;
		private System.Windows.Forms.MenuItem miDisableRtpProxy;
		private System.Windows.Forms.MenuItem miSyncCount;
		private System.Windows.Forms.MenuItem miCallStatistics;
		private System.Windows.Forms.MenuItem miCallUsageInbound;
		private System.Windows.Forms.MenuItem miCallUsageOutbound;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem miNumberOfCallInbound;
		private System.Windows.Forms.MenuItem miNumberOfCallOutbound;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem miInCompletionCallInbound;
		private System.Windows.Forms.MenuItem miInCompletionCallOutbound;
		private System.Windows.Forms.Button btnFullSearch;
		private Button m_btnToParents;

		/// <summary>
		/// Sends one reset notify for each selected phone device whose first terminal reference has
		/// a cmatIp attribute. Rows of other kinds or models in the selection are skipped without a
		/// message. A thrown error stops the loop and shows one failure message. Notifies already
		/// sent before the error are not taken back.
		/// </summary>
		private void miReset_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sResetTag = "";
				string sPoolCallFlow = "";
				bool isReset = false;
				for(int i=0; i < m_lvDevice.SelectedItems.Count; i++)
				{
					MnmItem oItem = (MnmItem) m_lvDevice.SelectedItems[i];

					if(oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_DEV && oItem.Type == (int)MODEL_TYPES.MODEL_TYPE_PHONE)
					{
						// Both values default to "0" when the attributes are missing.
						sResetTag = "0";
						sPoolCallFlow = "0";

						if(oItem.Entry.Attributes.ContainsKey(weltedex.comm.Common.LDAP_ATTR_DEVICE_POOL))
						{
							sPoolCallFlow = ((CAttribute)oItem.Entry.Attributes[weltedex.comm.Common.LDAP_ATTR_DEVICE_POOL]).Value;
						}

						if(oItem.Entry.Attributes.ContainsKey(weltedex.comm.Common.LDAP_ATTR_TERMINAL_REFERENCE))
						{
							string sTerminal = ((CAttribute)oItem.Entry.Attributes[weltedex.comm.Common.LDAP_ATTR_TERMINAL_REFERENCE]).Value;
							// The tag is read from the first terminal reference only.
							Hashtable htReference = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText(sTerminal));
							if(htReference.ContainsKey("cmatTag"))
							{
								sResetTag = ((CAttribute)htReference["cmatTag"]).Value;
							}
                            // A notify is sent only when the terminal has "cmatIp". The success
                            // message appears if at least one was sent.
                            if (htReference.ContainsKey("cmatIp"))
							{
                                // sPoolCallFlow is the raw pool DN from the device, not the
                                // display name shown in the pool column.
                                weltedex.comm.Common.IpPhoneResetNotify(m_oServerNode, sResetTag, sPoolCallFlow);
								isReset = true;
							}
						}
					}
				}
				if(isReset) 
					MessageBox.Show(this, "Phone reset OK!", "Reset", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exp)
			{
					MessageBox.Show(this, "Phone reset fail! : " + exp.Message, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// After confirmation it sends the call-manager notify for the registration state and then
		/// reloads the current location, so the list shows the states again. The designer creates
		/// this menu item hidden.
		/// </summary>
		private void miRegSync_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show(this, "Do you want Synchronize Registration Info?", "Synchronize", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				try 
				{
					weltedex.comm.Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/domain/update/regstate");
					updateDeviceList(CurrentDn);
				}
				catch(Exception exp)
				{
					Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, exp.ToString());
					MessageBox.Show(this, exp.Message, "Error",	MessageBoxButtons.OK, MessageBoxIcon.Error);
					weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
				}
			}
		}

		/// <summary>
		/// Called at the start of each filter search, so search results replace only the device
		/// rows.
		/// </summary>
		private void ClearTerminalList()
		{
			ArrayList organizationList = new ArrayList();

			// Unit rows are kept, and only device rows are cleared before a filter search.
			for (int i = 0; i < m_lvDevice.Items.Count; i++)
			{
				MnmItem oItem = (MnmItem) m_lvDevice.Items[i];
				if (oItem.Entry.getEntryType() == (int)ENTRY_KIND.LDAP_ENTRY_OU)
				{
					organizationList.Add(oItem);
				}
			}

			m_lvDevice.Items.Clear();

			// The kept unit rows are added back in their old order, ahead of any rows the search
			// adds.
			for (int i = 0; i < organizationList.Count; i ++)
			{
				m_lvDevice.Items.Add((MnmItem)organizationList[i]);
			}
		}

		/// <summary>
		/// Handles a search from the filter box on the UI thread. An extended search runs the
		/// user's filter over the whole terminal tree and maps each matching terminal back to its
		/// device, keeping only devices directly under CurrentDn. A normal search runs the filter
		/// over devices under CurrentDn and reads each device's first terminal. nCount counts the
		/// rows added and is shown in the status bar.
		/// </summary>
		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			string sBaseDn = "";
			Hashtable reference = null;
			pnlResult.Text = "";
			int nCount=0;

			this.Cursor = Cursors.WaitCursor;

			// Cleared before the search runs, so a failing search leaves only the unit rows.
			ClearTerminalList();

			try 
			{
				if(e.IsExtendedSearch())
				{
					// An extended search covers the whole terminal tree. A normal search covers only
					// the current location.
					sBaseDn = weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_TERMINAL);
					// For an extended search this map is looked up by terminal DN and returns a
					// device entry. For a normal search it is looked up by the device's terminal
					// reference and returns the terminal entry.
					reference = weltedex.comm.Common.GetDeviceEntryList(((DServer)m_oServerNode.DS).Ldap);
				}
				else
				{
					sBaseDn = weltedex.comm.Common.GetSearchBaseDnText(CurrentDn);
					reference = weltedex.comm.Common.GetTerminalEntryList(((DServer)m_oServerNode.DS).Ldap);
				}
				// The pool DN to display name map, used for the pool column in both search modes.
				Hashtable devicePoolList = weltedex.comm.Common.GetDevicePoolList(((DServer)m_oServerNode.DS).Ldap);

				System.Diagnostics.Trace.WriteLine(" filter= " + e.Filter);
			
				// One array is reused for every row of both modes.
				string[] aDevice = {"", "", "", "", "", "", "", "", "", ""};

				// lockout 사용자의 검색 가능을 위해 search limit 체크를 우회한다.
				((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);
				// The limit is enabled again right after the search and once more in the finally
				// block, so a search that throws still restores it.
				ArrayList entryList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(e.Filter, sBaseDn);
				((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);

				if(e.IsExtendedSearch())
				{
					// Holds the owner names that are done. The check below uses it to skip later
					// terminals of the same owner.
					Hashtable owners = new Hashtable();
					for(int i = 0; i < entryList.Count; i++)
					{
						CLdapEntry entry = (CLdapEntry)entryList[i];
						
						// Every extended-search entry must have an owner name, or the search stops
						// in the outer catch.
						string sOwnerDn = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_OWNERNAME]).Value;
						string sTerminalDn = "";
						
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_OWNER))
							sTerminalDn = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_OWNER]).Value;

						// Rows are unique per owner name, so the first entry seen for an owner
						// wins.
						if(owners.ContainsKey(sOwnerDn))
							continue;

						aDevice[0] = sOwnerDn;
						
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_VERSION))
							aDevice[3] = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_VERSION]).Value;
						else
							aDevice[3] = "";

						// Extended-search rows take version, status, IP and addresses from the
						// terminal result itself. The device found below supplies only type,
						// model, pool and description.
						int nState = (int)TERMINAL_STATES.STATE_OFFLINE;
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_TERMINAL_STATUS))
						{	
							nState = int.Parse(((CAttribute)entry.Attributes[Common.LDAP_ATTR_TERMINAL_STATUS]).Value);
						}
						aDevice[4] = weltedex.comm.Common.GetTerminalStateString(nState);

						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_USER_INPUT_IP))
							aDevice[5] = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_USER_INPUT_IP]).Value;
						else
							aDevice[5] = "";

						// Addresses are joined with "," and no space in this mode. For example,
						// 1001 and 1002 give "1001,1002", while the list load and the normal
						// search give "1001, 1002".
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_ADDRESS_STRING)) 
						{
							ArrayList list = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_ADDRESS_STRING]).getValues();
							StringBuilder buff = new StringBuilder();
							for(int j=0; j < list.Count; j ++)
							{
								if(buff.Length > 0) 
									buff.Append(",");
								buff.Append(list[j].ToString());
							}
							aDevice[6] = buff.ToString();
						}
						else
						{
							aDevice[6] = "";
						}

						aDevice[7] = "";

						// The device is found in one of three ways: the device map keyed by
						// terminal DN, the terminal's owner attribute read with getProperty, or a
						// directory search for a device that references this terminal.
						if(reference.ContainsKey(entry.getDn()))
						{
							CLdapEntry referenceEntry = (CLdapEntry)reference[entry.getDn()];
							// Only entries whose parent DN equals CurrentDn are kept. The parent
							// is everything after the first comma, e.g. "cn=p1,ou=A,dc=x" gives
							// "ou=A,dc=x". Entries in any other location are skipped and not
							// counted.
							if(referenceEntry.getDn().Substring(referenceEntry.getDn().IndexOf(',')+1).CompareTo(CurrentDn) != 0)
								continue;
							int nModel = int.Parse(((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_MODEL_TYPE]).Value);
							aDevice[1] = weltedex.comm.Common.GetModelTypeString(nModel);
							string sModel = ((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_VENDOR_MODEL]).Value;
							// This takes the value of the first RDN of the vendor model DN, e.g.
							// "cn=X100,ou=models" becomes "cn=X100" and then "X100". The DN must
							// contain a comma, or Substring throws and the search stops in the
							// outer catch.
							sModel = sModel.Substring(0, sModel.IndexOf(','));
							sModel = sModel.Substring(sModel.IndexOf('=')+1);

							aDevice[2] = sModel;

							if(referenceEntry.Attributes.ContainsKey(Common.LDAP_ATTR_DESC))
								aDevice[9] = ((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_DESC]).Value;
							else
								aDevice[9] = "";

							// The pool column defaults to "default" and takes the pool's display
							// name only when the device's pool DN is in the map.
							aDevice[8] = "default";						
							if(referenceEntry.Attributes.ContainsKey(Common.LDAP_ATTR_DEVICE_POOL))
							{
								string sPoolDn = ((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_DEVICE_POOL]).Value;
								if(devicePoolList.ContainsKey(sPoolDn))
								{
									aDevice[8] = devicePoolList[sPoolDn].ToString();
								}
							}
							MnmItem oItem = new MnmItem(aDevice, referenceEntry);
							
							// Search rows get icon 1 for phones and 2 for every other model. The
							// gatekeeper and BICS icons are not used here.
							if(nModel == (int)MODEL_TYPES.MODEL_TYPE_PHONE)
								oItem.ImageIndex = 1;
							else
								oItem.ImageIndex = 2;
							oItem.Type = nModel;

							m_lvDevice.Items.Add(oItem);
							// Counted only when a row is actually added, so skipped and failed
							// terminals do not raise the search count.
							nCount++;
						}
						else if(sTerminalDn.CompareTo("") != 0)
						{
							try
							{
								Hashtable oDeviceProp =(Hashtable) ((DServer)m_oServerNode.DS).Ldap.getProperty(sTerminalDn);
                                // The parent check runs after the terminal read, so the read still
                                // happens for entries later skipped.
                                if (sTerminalDn.Substring(sTerminalDn.IndexOf(',') + 1).CompareTo(CurrentDn) != 0)
                                    continue;
								int nModel = int.Parse(((CAttribute)oDeviceProp[Common.LDAP_ATTR_MODEL_TYPE]).Value);
								aDevice[1] = weltedex.comm.Common.GetModelTypeString(nModel);
								string sModel = ((CAttribute)oDeviceProp[Common.LDAP_ATTR_VENDOR_MODEL]).Value;
								sModel = sModel.Substring(0, sModel.IndexOf(','));
								sModel = sModel.Substring(sModel.IndexOf('=')+1);
								aDevice[2] = sModel;
								
								if(oDeviceProp.ContainsKey(Common.LDAP_ATTR_DESC))
									aDevice[9] = ((CAttribute)oDeviceProp[Common.LDAP_ATTR_DESC]).Value;
								else
									aDevice[9] = "";

								aDevice[8] = "default";						
								if(oDeviceProp.ContainsKey(Common.LDAP_ATTR_DEVICE_POOL))
								{
									string sPoolDn = ((CAttribute)oDeviceProp[Common.LDAP_ATTR_DEVICE_POOL]).Value;
									if(devicePoolList.ContainsKey(sPoolDn))
									{
										aDevice[8] = devicePoolList[sPoolDn].ToString();
									}
								}

								// This entry is built only for display, from the terminal DN, and
								// is marked as a device.
								CLdapEntry ldapEntry = new weltedex.share.CLdapEntry(Common.GetSearchBaseDnText(sTerminalDn), "dc=minetor,dc=com", Common.GetRdnText(sTerminalDn), sTerminalDn, (int)ENTRY_KIND.LDAP_ENTRY_DEV);
								MnmItem oItem = new MnmItem(aDevice, ldapEntry);
							
								if(nModel == (int)MODEL_TYPES.MODEL_TYPE_PHONE)
									oItem.ImageIndex = 1;
								else
									oItem.ImageIndex = 2;
								oItem.Type = nModel;
							
								m_lvDevice.Items.Add(oItem);
								nCount++;
							}
							catch(Exception exp)
							{
								// A failed read of the owner entry is traced, and no row is added.
								// The owner is still recorded below, so other terminals with the
								// same owner name are skipped.
								System.Diagnostics.Trace.WriteLine("[Exception Device] dn="+sTerminalDn);
								System.Diagnostics.Trace.WriteLine(exp.ToString());								
							}
						}
						else
						{
							// The DN is escaped as an LDAP filter value before it goes into the
							// filter. The backslash is replaced first so the escapes added after
							// it are not escaped again, e.g. "a(b" becomes "a\28b".
							string sEscapedDn = entry.getDn().Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
							string sFilter = "(&(objectClass=cmocDevice)(cmatTerminalRef=" + sEscapedDn + "))";
							try 
							{
								// The reverse lookup searches all devices, not only CurrentDn, and
								// takes the first match. The parent check below drops that match
								// unless it sits directly under CurrentDn.
								ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));
								if(list.Count > 0)
								{
									CLdapEntry referenceEntry = (CLdapEntry)list[0];
									if(referenceEntry.getDn().Substring(referenceEntry.getDn().IndexOf(',')+1).CompareTo(CurrentDn) != 0)
										continue;
									int nModel = int.Parse(((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_MODEL_TYPE]).Value);
									aDevice[1] = weltedex.comm.Common.GetModelTypeString(nModel);
									string sModel = ((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_VENDOR_MODEL]).Value;
									sModel = sModel.Substring(0, sModel.IndexOf(','));
									sModel = sModel.Substring(sModel.IndexOf('=')+1);

									aDevice[2] = sModel;

									if(referenceEntry.Attributes.ContainsKey(Common.LDAP_ATTR_DESC))
										aDevice[9] = ((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_DESC]).Value;
									else
										aDevice[9] = "";

									aDevice[8] = "default";						
									if(referenceEntry.Attributes.ContainsKey(Common.LDAP_ATTR_DEVICE_POOL))
									{
										string sPoolDn = ((CAttribute)referenceEntry.Attributes[Common.LDAP_ATTR_DEVICE_POOL]).Value;
										if(devicePoolList.ContainsKey(sPoolDn))
										{
											aDevice[8] = devicePoolList[sPoolDn].ToString();
										}
									}
									MnmItem oItem = new MnmItem(aDevice, referenceEntry);
							
									if(nModel == (int)MODEL_TYPES.MODEL_TYPE_PHONE)
										oItem.ImageIndex = 1;
									else
										oItem.ImageIndex = 2;
									oItem.Type = nModel;

									m_lvDevice.Items.Add(oItem);
									nCount++;
								}
							}
							catch(Exception exp)
							{
								// A failed reverse lookup produces no row.
								exp.ToString();
							}
						}
						// An owner is recorded only after its entry has been fully processed. The
						// "continue" paths above skip this line, so a later entry for the same
						// owner can still produce a row.
						owners.Add(sOwnerDn, "");
					}
				}
				else
				{
					// Every normal-search result must have a CN, a model type and a vendor model
					// DN containing a comma. If one is missing, the outer catch ends the search
					// and its message appears in the result panel.
					for(int i = 0; i < entryList.Count; i++)
					{
						CLdapEntry entry = (CLdapEntry)entryList[i];

						aDevice[0] = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_CN]).Value;
						int nModel = int.Parse(((CAttribute)entry.Attributes[Common.LDAP_ATTR_MODEL_TYPE]).Value);
						aDevice[1] = weltedex.comm.Common.GetModelTypeString(nModel);
						string sModel = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_VENDOR_MODEL]).Value;
						sModel = sModel.Substring(0, sModel.IndexOf(','));
						sModel = sModel.Substring(sModel.IndexOf('=')+1);

						aDevice[2] = sModel;

						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_DESC))
							aDevice[9] = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_DESC]).Value;
						else
							aDevice[9] = "";

						aDevice[8] = "default";						
						if(entry.Attributes.ContainsKey(Common.LDAP_ATTR_DEVICE_POOL))
						{
							string sPoolDn = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_DEVICE_POOL]).Value;
							if(devicePoolList.ContainsKey(sPoolDn))
							{
								aDevice[8] = devicePoolList[sPoolDn].ToString();
							}
						}

						// These slots are cleared for each device, so a device whose terminal has
						// no version or IP shows them empty and not the previous row's values.
						aDevice[3] = "";
						aDevice[5] = "";
						aDevice[6] = "";
						aDevice[7] = "";
						StringBuilder builder = new StringBuilder();

						// A normal search needs the terminal reference attribute on each device.
						ArrayList listInfo = ((CAttribute)entry.Attributes[Common.LDAP_ATTR_TERMINAL_REFERENCE]).getValues();
						if(listInfo.Count > 0) 
						{
							string sTerminal = listInfo[0].ToString();
							// The cached terminal map avoids a directory call. A terminal that is
							// not in it is read with getProperty below.
							if(reference.ContainsKey(sTerminal))
							{
								CLdapEntry terminal = (CLdapEntry)reference[sTerminal];
							
								if(terminal.Attributes.ContainsKey(Common.LDAP_ATTR_VERSION))
									aDevice[3] = ((CAttribute)terminal.Attributes[Common.LDAP_ATTR_VERSION]).Value;
							
								int nTerminalState = (int)TERMINAL_STATES.STATE_OFFLINE;
								if(terminal.Attributes.ContainsKey(Common.LDAP_ATTR_TERMINAL_STATUS))
								{	
									nTerminalState = int.Parse(((CAttribute)terminal.Attributes[Common.LDAP_ATTR_TERMINAL_STATUS]).Value);
								}
								aDevice[4] = weltedex.comm.Common.GetTerminalStateString(nTerminalState);

								if(terminal.Attributes.ContainsKey(Common.LDAP_ATTR_USER_INPUT_IP))
									aDevice[5] = ((CAttribute)terminal.Attributes[Common.LDAP_ATTR_USER_INPUT_IP]).Value;

								if(terminal.Attributes.ContainsKey(Common.LDAP_ATTR_ADDRESS_STRING))
								{
									if(builder.Length > 0) 
										builder.Append("/");
									ArrayList list = ((CAttribute)terminal.Attributes[Common.LDAP_ATTR_ADDRESS_STRING]).getValues();
									StringBuilder buff = new StringBuilder();
									for(int j=0; j < list.Count; j ++)
									{
										if(buff.Length > 0) 
											buff.Append(", ");
										buff.Append(list[j].ToString());
									}
									builder.Append(buff.ToString());
								}
							}
							else
							{
								try 
								{
									Hashtable terminal = (Hashtable) ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(sTerminal));
									if(terminal.ContainsKey(Common.LDAP_ATTR_VERSION))
										aDevice[3] = ((CAttribute)terminal[Common.LDAP_ATTR_VERSION]).Value;

									int nTerminalState = (int)TERMINAL_STATES.STATE_OFFLINE;
									if(terminal.ContainsKey(Common.LDAP_ATTR_TERMINAL_STATUS))
									{	
										nTerminalState = int.Parse(((CAttribute)terminal[Common.LDAP_ATTR_TERMINAL_STATUS]).Value);
									}
									aDevice[4] = weltedex.comm.Common.GetTerminalStateString(nTerminalState);

									if(terminal.ContainsKey(Common.LDAP_ATTR_USER_INPUT_IP))
										aDevice[5] = ((CAttribute)terminal[Common.LDAP_ATTR_USER_INPUT_IP]).Value;

								
									if(terminal.ContainsKey(Common.LDAP_ATTR_ADDRESS_STRING))
									{
										if(builder.Length > 0)
											builder.Append("/");
										ArrayList list = ((CAttribute)terminal[Common.LDAP_ATTR_ADDRESS_STRING]).getValues();
										StringBuilder buff = new StringBuilder();
										for(int j=0; j < list.Count; j ++)
										{
											if(buff.Length > 0) 
												buff.Append(", ");
											buff.Append(list[j].ToString());
										}
										builder.Append(buff.ToString());
									}
								}
								catch(Exception exp)
								{
									System.Diagnostics.Trace.WriteLine("[Exception Terminal] dn="+sTerminal);
									System.Diagnostics.Trace.WriteLine(exp.ToString());
									// On a failed terminal read the device row is left out and not
									// counted.
									continue;
								}
							}
						}
					
						// Address groups are separated by "/" and values by ", ", e.g. "1001,
						// 1002".
						aDevice[6] = builder.ToString();

						// The row keeps the device entry from the search, so the properties, move
						// and delete actions work on the device itself.
						MnmItem oItem = new MnmItem(aDevice, entry);
						
						if(nModel == (int)MODEL_TYPES.MODEL_TYPE_PHONE)
							oItem.ImageIndex = 1;
						else
							oItem.ImageIndex = 2;
						oItem.Type = nModel;

						m_lvDevice.Items.Add(oItem);
						nCount++;
					}
				}
			}
			catch (Exception exp)
			{
				// Rows added before a failure stay. The message goes to the result panel and not
				// to a dialog.
				Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, exp.ToString());
				pnlResult.Text = " " + exp.Message;
			}
			finally 
			{
				((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
				this.Cursor = Cursors.Default;
			}
			
			// Totals and the search count are updated even after a failed search.
			pnlTotal.Text = "Total Terminals : " + Common.GetTerminalTotalCount(((DServer)m_oServerNode.DS).Ldap);
			// Shows how many rows this search added. Unit rows kept from before are not counted.
			pnlSearchCount.Text = "Search Results : " + nCount;
			// Created after every search with the list and the server node, just like after each
			// load. The object is not kept.
			TerminalStatusRequest oStatus = new TerminalStatusRequest(ref m_lvDevice, m_oServerNode);
		}

		/// <summary>
		/// Writes cmatIsUseRtpProxy=TRUE to every terminal referenced by each selected row. The
		/// item is visible only when DEBUG_TEST is set. The final OK message appears even if some
		/// DNs failed and were reported one by one.
		/// </summary>
		private void miEnableRtpProxy_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				if(MessageBox.Show(this, "Do you want to enable RTP proxy setting?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Hashtable htRtpProxySetting = new Hashtable();
					// One attribute map is shared by all the setProperty calls below.
					htRtpProxySetting.Add("cmatIsUseRtpProxy", "TRUE");
					for(int i=0; i < m_lvDevice.SelectedItems.Count; i++)
					{
						MnmItem oItem = (MnmItem) m_lvDevice.SelectedItems[i];
						if(oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
						{
							ArrayList htTerminalRef = ((CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
							// Every terminal reference of each selected row is updated. A failing
							// DN is reported and the loop continues.
							for(int tRef=0; tRef<htTerminalRef.Count; tRef++)
							{
								try 
								{
									((DServer)m_oServerNode.DS).Ldap.setProperty(weltedex.comm.Common.GetSearchBaseDnText(htTerminalRef[tRef].ToString()), htRtpProxySetting);
								}
								catch(Exception exp)
								{
									MessageBox.Show("dn : " + htTerminalRef[tRef].ToString() + "\r\nError : " + exp.Message);
								}
							}
						}
					}
					MessageBox.Show(this, "Enabled OK!");
				}
			}
			catch(Exception exp)
			{
				// Errors outside the per-DN loop are only traced, and no dialog is shown.
				System.Diagnostics.Trace.WriteLine(exp.ToString());
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Works the same way as miEnableRtpProxy_Click but writes FALSE, including the per-DN
		/// error dialogs and the final message.
		/// </summary>
		private void miDisableRtpProxy_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				if(MessageBox.Show(this, "Do you want to disable RTP proxy setting?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Hashtable htRtpProxySetting = new Hashtable();
					htRtpProxySetting.Add("cmatIsUseRtpProxy", "FALSE");
					for(int i=0; i < m_lvDevice.SelectedItems.Count; i++)
					{
						MnmItem oItem = (MnmItem) m_lvDevice.SelectedItems[i];
						if(oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
						{
							ArrayList htTerminalRef = ((CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
							for(int tRef=0; tRef<htTerminalRef.Count; tRef++)
							{
								try 
								{
									((DServer)m_oServerNode.DS).Ldap.setProperty(weltedex.comm.Common.GetSearchBaseDnText(htTerminalRef[tRef].ToString()), htRtpProxySetting);
								}
								catch(Exception exp)
								{
									MessageBox.Show("dn : " + htTerminalRef[tRef].ToString() + "\r\nError : " + exp.Message);
								}
							}
						}
					}
					MessageBox.Show(this, "Disabled OK!");
				}
			}
			catch(Exception exp)
			{
				System.Diagnostics.Trace.WriteLine(exp.ToString());
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Recounts the unit entry counts for the terminal tree through
		/// OrganizationEntryCounter.SyncAll. The list is not reloaded, so the counts shown in unit
		/// names such as "Sales  [12]" change only on the next load.
		/// </summary>
		private void miSyncCount_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				OrganizationEntryCounter oEntryCounter = new OrganizationEntryCounter(m_oServerNode, OrganizationEntryCounter.Function.fTerminal);
				oEntryCounter.SyncAll();
				MessageBox.Show(this, "Synchronize completed!", "Sync", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception exp)
			{
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miCallUsageInbound_Click(object sender, System.EventArgs e)
		{
			if(m_lvDevice.SelectedItems.Count == 0) return;
		
			MnmItem oItem = (MnmItem)m_lvDevice.SelectedItems[0];
			
			if(oItem != null)
			{
				//get terminal id
				ArrayList terminalID = new ArrayList();
				if(oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
				{
					ArrayList refs = ((CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
					for(int i=0; i < refs.Count; i++)
					{
						// The terminal id is the RDN value of each reference. Empty values are
						// skipped.
						string terminalDn = Common.GetParsedRdnValue(Common.GetRdnText(refs[i].ToString()));
						if(terminalDn.CompareTo("") != 0)
						{
							terminalID.Add(terminalDn);
						}
					}
				}

				// One handler serves all six statistics items, and the sender decides which form
				// and direction apply.
				MenuItem mnu = (MenuItem)sender;
				if(mnu == this.miCallUsageInbound || mnu == this.miCallUsageOutbound)
				{
					// One statistics form per server node is created on first use, then reused and
					// activated.
					if(((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics == null)
					{
						((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics = new CallUsageStatisticsFrm(m_mainFrm, m_oServerNode);
						((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics.MdiParent = m_mainFrm;
						((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics.WindowState = FormWindowState.Maximized;
						((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics.Show();
					}
					((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics.Activate();
				}
				else if(mnu == this.miNumberOfCallInbound || mnu == this.miNumberOfCallOutbound)
				{
					if(((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics == null)
					{
						((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics = new NumberOfCallStatisticsFrm(m_mainFrm, m_oServerNode);
						((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics.MdiParent = m_mainFrm;
						((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics.WindowState = FormWindowState.Maximized;
						((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics.Show();
					}
					((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics.Activate();
				}
				else if(mnu == this.miInCompletionCallInbound || mnu == this.miInCompletionCallOutbound)
				{
					if(((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics == null)
					{
						((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics = new InCompletionCallStatisticsFrm(m_mainFrm, m_oServerNode);
						((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics.MdiParent = m_mainFrm;
						((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics.WindowState = FormWindowState.Maximized;
						((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics.Show();
					}
					((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics.Activate();
				}

				// The row's name column and the collected terminal ids are passed on, with the
				// direction given by the menu item that was clicked.
				if(mnu == this.miCallUsageInbound)
				{
					((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics.LoadStatistics(CallDirection.cdInbound, oItem.SubItems[0].Text, terminalID);
				}
				else if(mnu == this.miCallUsageOutbound)
				{
					((weltedex.comm.DsForm)m_oServerNode.Forms).CallUsageStatistics.LoadStatistics(CallDirection.cdOutbound, oItem.SubItems[0].Text, terminalID);
				}
				else if(mnu == this.miNumberOfCallInbound)
				{
					((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics.LoadStatistics(CallDirection.cdInbound, oItem.SubItems[0].Text, terminalID);
				}
				else if(mnu == this.miNumberOfCallOutbound)
				{
					((weltedex.comm.DsForm)m_oServerNode.Forms).NumberOfCallStatistics.LoadStatistics(CallDirection.cdOutbound, oItem.SubItems[0].Text, terminalID);
				}
				else if(mnu == this.miInCompletionCallInbound)
				{
					((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics.LoadStatistics(CallDirection.cdInbound, oItem.SubItems[0].Text, terminalID);
				}
				else if(mnu == this.miInCompletionCallOutbound)
				{
					((weltedex.comm.DsForm)m_oServerNode.Forms).InCompletionCallStatistics.LoadStatistics(CallDirection.cdOutbound, oItem.SubItems[0].Text, terminalID);
				}
			}
		}

		/// <summary>
		/// Opens a new GlobalTerminalListFrm under the main window on each click. Unlike the
		/// statistics forms, an existing one is not reused.
		/// </summary>
		private void btnFullSearch_Click(object sender, System.EventArgs e)
		{
			GlobalTerminalListFrm frm = new GlobalTerminalListFrm(m_oServerNode);
			frm.MdiParent = this.m_mainFrm;
			frm.Show();
		}
	}
}
