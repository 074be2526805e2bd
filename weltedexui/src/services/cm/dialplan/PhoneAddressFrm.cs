/*
 * Lists the phone-number entries of one directory server, with filtering, sorting, adding,
 * editing, deleting and count synchronisation driven from a context menu. Construction loads the
 * address-pool and phone-number maps, sets up the filter box and limits the menu by user level.
 * LoadPhoneAddressList reads pickup groups, call classes, partitions, park groups and hunt groups
 * into lookup tables, then turns each matching number into a row. Deleting a number strips its
 * links from users, terminals, hunt groups and conference rooms before removing the entry, and
 * queues mailbox ids per address pool. After the delete loop those queues go to voice-mail
 * sessions, whose replies come back through SSCPSessionEvent and are counted in shared fields
 * until every session has answered.
 */
namespace weltedex.ui.services.cm.dialplan
{
    using weltedex.comm;
    using weltedex.share;
    using weltedex.ui.search;
    using weltedex.ui.services.cm.dialplan.prop;
    using weltedex.ui.ums.service;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text;
    using weltedex.ldap;
    using weltedex.debug;
    using weltedex.sscp.provider;
    using weltedex.sscp.manager;
    using weltedex.share.control;
    
    /// <summary>
    /// Hosted as a content control and implements the user-level interface through levelControl,
    /// which is also called from the constructor.
    /// </summary>
    public class PhoneAddressFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
    {
        /// <summary>
        /// Server node whose DS is cast to DServer for the directory connection and user level, and
        /// whose Forms is cast to DsForm when the form closes.
        /// </summary>
        private MenuNode m_oServerNode = null;
        /// <summary>
        /// Comparer shared by SortDefault and the column-click handler, so its sort direction
        /// carries over from whichever sorted last.
        /// </summary>
        private ListViewItemComparer m_oComparer = new weltedex.comm.ListViewItemComparer();
        /// <summary>
        /// Phone-number map read once at construction; it is passed only to the failure dialog.
        /// </summary>
        private Hashtable m_oAddressHash = null;
        public enum FormMode{frmSearch, frmNormal}
        /// <summary>
        /// Normal unless the two-argument constructor sets search mode.
        /// </summary>
        private FormMode m_oFormMode = FormMode.frmNormal;
		private weltedex.sscp.provider.SSCPPSProvider m_oPSProvider;
		private weltedex.sscp.provider.FTPInfo m_oFTPInfo;
		/// <summary>
		/// Number of UMS sessions that have finished answering the current mailbox batch; compared
		/// with m_oUMSSessionHash.Count and reset to zero when they match.
		/// </summary>
		private int m_nClusterSeq = 0;
		/// <summary>
		/// Failed mailbox ids keyed by the replying session's IP, each value an ArrayList of
		/// address-id strings, handed to the failure dialog.
		/// </summary>
		private Hashtable m_oMessageBoxHash = new Hashtable();
		/// <summary>
		/// Pool name to SscpUmsProvider, set by SSCPDeleteMessageBox; it is null until the first
		/// batch is sent, and the reply handler reads its Count.
		/// </summary>
		private Hashtable m_oUMSSessionHash = null;
		/// <summary>
		/// Address-pool id to pool name; the delete handler uses it to group mailbox ids by pool
		/// name.
		/// </summary>
		private Hashtable m_oAddressPoolHash;
		/// <summary>
		/// Counts every selected number the delete handler processes, including ones later skipped,
		/// until LoadFailMessageBox resets it.
		/// </summary>
		private int m_nOperateCount = 0;
		/// <summary>
		/// Pending mailbox removals: pool name to a StringBuilder of comma-joined tag ids, filled
		/// by the delete handler, trimmed by RemoveQueuedMailBoxId, sent by SSCPDeleteMessageBox
		/// and cleared once every session has answered.
		/// </summary>
		private Hashtable m_oAddressPoolList = new Hashtable();

		private System.Windows.Forms.ContextMenu cmPhoneAddress;
		private System.Windows.Forms.MenuItem miRemovePhoneAddress;
		private System.Windows.Forms.MenuItem miPhoneAddressProperties;
		private System.Windows.Forms.MenuItem miAddPhoneNumber;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.StatusBar sbAddress;
		private System.Windows.Forms.StatusBarPanel pnlTotal;
		private System.Windows.Forms.StatusBarPanel pnlSearchCount;
		private System.Windows.Forms.StatusBarPanel pnlResult;
		private System.Windows.Forms.Panel panel1;
		private weltedex.ui.search.FilterBox m_oFilterBox;
		private System.Windows.Forms.MenuItem miSplite;
		private System.Windows.Forms.MenuItem miSyncCount;
		private weltedex.share.control.CListView m_lvPhoneAddress;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chPhoneNumber;
		private System.Windows.Forms.ColumnHeader chPartition;
		private System.Windows.Forms.ColumnHeader chPickupGroup;
		private System.Windows.Forms.ColumnHeader chPartitionAccessList;
		private System.Windows.Forms.ColumnHeader chParkGroup;
		private System.Windows.Forms.ColumnHeader chHuntGroup;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Controls must exist before the filter box is initialised and before levelControl runs,
        /// because levelControl removes the context menu that InitializeComponent assigns.
        /// </summary>
        public PhoneAddressFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
            InitializeComponent();
            initComponent();
			// The pool map is loaded once per form; pools added later are not seen until the form
			// is recreated.
			m_oAddressPoolHash = weltedex.comm.Common.GetAddressPoolList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);
            // Ties the filter box to this server; its OnFilterEvent, wired in InitializeComponent,
            // reloads the list with the filter it produces.
            m_oFilterBox.InitFilter(m_oServerNode, 2);
            // Loaded before levelControl, so it exists even for monitor-level users who cannot
            // delete.
            m_oAddressHash = weltedex.comm.Common.GetPhoneNumberHash(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);
            levelControl();
        }

		/// <summary>
		/// The chained constructor finishes the full setup, including levelControl, before the mode
		/// is applied.
		/// </summary>
		public PhoneAddressFrm(MenuNode oServerNode, FormMode oMode)
			: this(oServerNode)
		{
			m_oFormMode = oMode;
			// Search mode hides adding and refreshing, leaving delete, sync and properties.
			if(m_oFormMode == FormMode.frmSearch)
			{
				this.miAddPhoneNumber.Visible = false;
				this.miRefresh.Visible = false;
				this.miSplite.Visible = false;
				// Replaces the caption set by initComponent.
				this.Text = "Search - Phone Number";
			}
		}

		/// <summary>
		/// Only the designer container is disposed here; the base class handles the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region Component Designer generated code
		/// <summary>
		/// Builds the context menu, status bar, filter panel and list. The eight columns follow the
		/// order of the items array LoadPhoneAddressList fills, so index 0 is the row number and
		/// index 1 is the phone number, the two columns sorted numerically.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.cmPhoneAddress = new System.Windows.Forms.ContextMenu();
			this.miAddPhoneNumber = new System.Windows.Forms.MenuItem();
			this.miRemovePhoneAddress = new System.Windows.Forms.MenuItem();
			this.miSplite = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miSyncCount = new System.Windows.Forms.MenuItem();
			this.miPhoneAddressProperties = new System.Windows.Forms.MenuItem();
			sbAddress = new System.Windows.Forms.StatusBar();
			pnlTotal = new System.Windows.Forms.StatusBarPanel();
			pnlSearchCount = new System.Windows.Forms.StatusBarPanel();
			pnlResult = new System.Windows.Forms.StatusBarPanel();
			panel1 = new System.Windows.Forms.Panel();
			this.m_lvPhoneAddress = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.chPartition = new System.Windows.Forms.ColumnHeader();
			this.chPickupGroup = new System.Windows.Forms.ColumnHeader();
			this.chPartitionAccessList = new System.Windows.Forms.ColumnHeader();
			this.chParkGroup = new System.Windows.Forms.ColumnHeader();
			this.chHuntGroup = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			m_oFilterBox = new FilterBox();
			((System.ComponentModel.ISupportInitialize)(pnlTotal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pnlSearchCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pnlResult)).BeginInit();
			panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmPhoneAddress
			// 
			this.cmPhoneAddress.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.miAddPhoneNumber,
																							this.miRemovePhoneAddress,
																							this.miSplite,
																							this.miRefresh,
																							this.miSyncCount,
																							this.miPhoneAddressProperties});
			// 
			// miAddPhoneNumber
			// 
			this.miAddPhoneNumber.Index = 0;
			this.miAddPhoneNumber.Text = "Add Phone Number";
			this.miAddPhoneNumber.Click += new System.EventHandler(this.miAddPhoneAddress_Click);
			// 
			// miRemovePhoneAddress
			// 
			this.miRemovePhoneAddress.Index = 1;
			this.miRemovePhoneAddress.Text = "Delete";
			this.miRemovePhoneAddress.Click += new System.EventHandler(this.miRemovePhoneAddress_Click);
			// 
			// miSplite
			// 
			this.miSplite.Index = 2;
			this.miSplite.Text = "-";
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 3;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miSyncCount
			// 
			this.miSyncCount.Index = 4;
			this.miSyncCount.Text = "Synchronize Count";
			this.miSyncCount.Click += new System.EventHandler(this.miSyncCount_Click);
			// 
			// miPhoneAddressProperties
			// 
			this.miPhoneAddressProperties.Index = 5;
			this.miPhoneAddressProperties.Text = "Properties";
			this.miPhoneAddressProperties.Click += new System.EventHandler(this.miPhoneAddressProperties_Click);
			// 
			// sbAddress
			// 
			this.sbAddress.Location = new System.Drawing.Point(0, 268);
			this.sbAddress.Name = "sbAddress";
			this.sbAddress.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 pnlTotal,
																						 pnlSearchCount,
																						 pnlResult});
			this.sbAddress.ShowPanels = true;
			this.sbAddress.Size = new System.Drawing.Size(864, 22);
			this.sbAddress.TabIndex = 9;
			// 
			// pnlTotal
			// 
			pnlTotal.Name = "pnlTotal";
			pnlTotal.Text = "Total Numbers : 0";
			pnlTotal.Width = 150;
			// 
			// pnlSearchCount
			// 
			pnlSearchCount.Name = "pnlSearchCount";
			pnlSearchCount.Text = "Search Results : 0";
			pnlSearchCount.Width = 150;
			// 
			// pnlResult
			// 
			pnlResult.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			pnlResult.Name = "pnlResult";
			pnlResult.Width = 547;
			// 
			// panel1
			// 
			panel1.Controls.Add(m_oFilterBox);
			panel1.Dock = System.Windows.Forms.DockStyle.Top;
			panel1.Location = new System.Drawing.Point(0, 26);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(864, 96);
			panel1.TabIndex = 10;
			// 
			// m_lvPhoneAddress
			// 
			this.m_lvPhoneAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvPhoneAddress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.chNo,
																							   this.chPhoneNumber,
																							   this.chPartition,
																							   this.chPickupGroup,
																							   this.chPartitionAccessList,
																							   this.chParkGroup,
																							   this.chHuntGroup,
																							   this.chDescription});
			this.m_lvPhoneAddress.ContextMenu = this.cmPhoneAddress;
			this.m_lvPhoneAddress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvPhoneAddress.FullRowSelect = true;
			this.m_lvPhoneAddress.GridLines = true;
			this.m_lvPhoneAddress.IsSubItemNotChanged = false;
			this.m_lvPhoneAddress.Location = new System.Drawing.Point(0, 122);
			this.m_lvPhoneAddress.Name = "m_lvPhoneAddress";
			this.m_lvPhoneAddress.Size = new System.Drawing.Size(864, 146);
			this.m_lvPhoneAddress.TabIndex = 12;
			this.m_lvPhoneAddress.UseCompatibleStateImageBehavior = false;
			this.m_lvPhoneAddress.View = System.Windows.Forms.View.Details;
			this.m_lvPhoneAddress.DoubleClick += new System.EventHandler(this.m_lvPhoneAddress_DoubleClick);
			this.m_lvPhoneAddress.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvPhoneAddress_ColumnClick);
			this.m_lvPhoneAddress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvPhoneAddress_MouseDown);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chPhoneNumber
			// 
			this.chPhoneNumber.Text = "Phone Number";
			this.chPhoneNumber.Width = 114;
			// 
			// chPartition
			// 
			this.chPartition.Text = "Partition";
			this.chPartition.Width = 100;
			// 
			// chPickupGroup
			// 
			this.chPickupGroup.Text = "Pickup Group";
			this.chPickupGroup.Width = 100;
			// 
			// chPartitionAccessList
			// 
			this.chPartitionAccessList.Text = "Partition Access List";
			this.chPartitionAccessList.Width = 120;
			// 
			// chParkGroup
			// 
			this.chParkGroup.Text = "Park Group";
			this.chParkGroup.Width = 100;
			// 
			// chHuntGroup
			// 
			this.chHuntGroup.Text = "Hunt Group";
			this.chHuntGroup.Width = 100;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 150;
			// 
			// m_oFilterBox
			// 
			m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			m_oFilterBox.Name = "m_oFilterBox";
			m_oFilterBox.Size = new System.Drawing.Size(836, 80);
			m_oFilterBox.TabIndex = 0;
			m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			// 
			// PhoneAddressFrm
			// 
			this.Controls.Add(this.m_lvPhoneAddress);
			this.Controls.Add(this.sbAddress);
			this.Controls.Add(panel1);
			this.Name = "PhoneAddressFrm";
			this.Size = new System.Drawing.Size(864, 290);
			this.Controls.SetChildIndex(panel1, 0);
			this.Controls.SetChildIndex(this.sbAddress, 0);
			this.Controls.SetChildIndex(this.m_lvPhoneAddress, 0);
			((System.ComponentModel.ISupportInitialize)(pnlTotal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pnlSearchCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pnlResult)).EndInit();
			panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion

        /// <summary>
        /// Default caption; the search-mode constructor overwrites it.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Phone Number";
        }

		/// <summary>
		/// Public, so other code can apply the level again after construction.
		/// </summary>
		public void levelControl()
		{
			// Monitor-level users get no context menu, so they can only view and filter.
			if (((weltedex.comm.DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				m_lvPhoneAddress.ContextMenu = null;
				// Both menu kinds are cleared, although only the classic ContextMenu is assigned
				// in InitializeComponent.
				m_lvPhoneAddress.ContextMenuStrip = null;
			}
		}

        /// <summary>
        /// 이벤트핸들러
        /// </summary>
        /// <param name="target"></param>
        /// <param name="cmdType"></param>
        /// <param name="cmd"></param>
        public void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
        {
            // Any exception is traced and rethrown to the provider that raised the event.
            try
            {
                // The enum cast only gives the command a readable name in the trace; the switch
                // below tests the raw int.
                weltedex.sscp.manager.Cmds eCmd = (weltedex.sscp.manager.Cmds)cmd;

                Trace.WriteLine("===========================================================================================");
                Trace.WriteLine("===== Session Event cmd["+cmd+"]["+eCmd.ToString()+"] cmdType["+cmdType+"] target["+target+"]");
                Trace.WriteLine("===========================================================================================");
				
                // Only replies addressed to target 0 are processed; anything else belongs to
                // another request and is dropped.
                if(target != 0)
                {
                    Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
                    return;
                }

                // Without the original request the reply cannot be matched, so it is ignored.
                if(requestMsg == null)
                    return;
                
                // Other command numbers reach this point but are ignored.
                switch(cmd) 
                {
                    // Command 1501 is the only one handled here; it carries the result of a
                    // mailbox operation requested in SSCPDeleteMessageBox.
                    case 1501:
                        Event_SSCP_OperateMailBox(arg, sSessionIp);
                        break;
                    default:
                        break;
                }
            }
            catch(System.Exception e)
            {
                // The stack trace is written before rethrowing, because the rethrow replaces it.
                Trace.WriteLine(e.StackTrace);
                throw e;
            }
        }

		/// <summary>
		/// Counts replies from UMS sessions until all have answered. For three sessions where two
		/// succeed and one fails over two pages, the failing session's first page only stores its
		/// id, its last page stores an id and counts, and whichever reply brings the count to three
		/// unsubscribes the handlers. The failure dialog is only opened from the failure branch,
		/// when such a last page completes the count.
		/// </summary>
		public void Event_SSCP_OperateMailBox(object argument, string sSessionIp)
		{
			weltedex.sscp.manager.SSCPOperateMailBox oSSCPOperateMailBox = argument as weltedex.sscp.manager.SSCPOperateMailBox;
			// A reply of another type gives null here; it is only traced, and the cursor is left
			// unchanged.
			if (oSSCPOperateMailBox == null)
			{
				Trace.WriteLine("인자값없음! 이벤트 무시");
			}
			else
			{
				// ResultId 0 is treated as success; any other value goes to the failure branch.
				if (oSSCPOperateMailBox.ResultId == 0)
				{
                    //ums sscp session 에 message를 보낸후 
                    //Counter 값을 증가 시킨다.
					m_nClusterSeq++;
                    // Each UMS session answers once per batch; when successes reach the session
                    // count, every provider is unsubscribed and the counter and pool list reset so
                    // the next delete starts a fresh batch.
                    if(m_nClusterSeq == m_oUMSSessionHash.Count)
                    {
                        foreach(DictionaryEntry entry in m_oUMSSessionHash)
                        {
                            SscpUmsProvider oSSCPUmsProvider = (SscpUmsProvider)entry.Value;
                            // Removing a new delegate for the same method and target detaches the
                            // one added in SSCPDeleteMessageBox, since delegates compare by target
                            // and method.
                            oSSCPUmsProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
                        }
                        m_nClusterSeq = 0;
						// Clearing the queue here means a later delete batch begins with no
						// leftover ids.
						m_oAddressPoolList.Clear();
                    }
					Trace.WriteLine("SSCP Operate MessageBox 성공! resultCode[" + oSSCPOperateMailBox.ResultId + "]");
				}
				else
				{
					// A failing session may answer over several pages; address ids are collected
					// per session IP on every page, but the session is only counted as finished on
					// its last page.
					if(oSSCPOperateMailBox.CurrentPage == oSSCPOperateMailBox.TotalPage)
					{
						// First failure from this IP creates its list; later ones append.
						if(!m_oMessageBoxHash.ContainsKey(sSessionIp))
						{
							ArrayList alList = new ArrayList();
							alList.Add(oSSCPOperateMailBox.AddressId.ToString());
							m_oMessageBoxHash.Add(sSessionIp, alList);
						}
						else
						{
							ArrayList alList = (ArrayList)m_oMessageBoxHash[sSessionIp];
							alList.Add(oSSCPOperateMailBox.AddressId.ToString());
						}
						// Counted only here on the last page, so a multi-page failure adds one to
						// the counter, not one per page.
						m_nClusterSeq++;
						// Once every session has reported its last page, the collected failures
						// are shown together and the counter restarts at zero.
						if(m_nClusterSeq == m_oUMSSessionHash.Count)
						{
							foreach(DictionaryEntry entry in m_oUMSSessionHash)
							{
								SscpUmsProvider oSSCPUmsProvider = (SscpUmsProvider)entry.Value;
								oSSCPUmsProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
							}
							m_nClusterSeq = 0;
							m_oAddressPoolList.Clear();
							// The dialog opens after the counter and queue are reset, so they are
							// already clean while it is shown.
							LoadFailMessageBox(oSSCPOperateMailBox);
						}
					}
					else
					{
						// Earlier pages add their ids without counting the session as finished.
						if(!m_oMessageBoxHash.ContainsKey(sSessionIp))
						{
							ArrayList alList = new ArrayList();
                            alList.Add(oSSCPOperateMailBox.AddressId.ToString());
							m_oMessageBoxHash.Add(sSessionIp, alList);
						}
						else
						{
							ArrayList alList = (ArrayList)m_oMessageBoxHash[sSessionIp];
                            alList.Add(oSSCPOperateMailBox.AddressId.ToString());
						}
					}
					Trace.WriteLine("SSCP Operate MessageBox 실패! resultCode[" + oSSCPOperateMailBox.ResultId + "]");
				}

				// Runs after every reply with an argument, so the wait cursor clears even before
				// all sessions have answered.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Modal; the form waits here until the dialog closes.
		/// </summary>
		private void LoadFailMessageBox(weltedex.sscp.manager.SSCPOperateMailBox oSSCPOperateMailBox)
		{
			FailMessageBoxFrm oFailMsgBox = new FailMessageBoxFrm(m_oServerNode, m_oMessageBoxHash, m_oAddressHash, oSSCPOperateMailBox, m_nOperateCount);
			oFailMsgBox.ShowDialog();
			// The operation count covers every number deleted since the last report, so it is
			// reset only after the dialog closes.
			m_nOperateCount = 0;
		}

		/// <summary>
		/// Takes one tag id out of every pool's queued list. For a list "12,15,31", removing "15"
		/// leaves "12,31"; for a list holding only "15" the builder ends up empty and that pool is
		/// dropped, so no request is sent for it.
		/// </summary>
		private void RemoveQueuedMailBoxId(string sId)
		{
			// Keys are collected first and removed after the loop because a Hashtable cannot
			// change while it is being enumerated.
			ArrayList alEmptyPools = new ArrayList();
			foreach (DictionaryEntry entry in m_oAddressPoolList)
			{
				StringBuilder oSbAddrId = (StringBuilder)entry.Value;
				ArrayList alIds = new ArrayList(oSbAddrId.ToString().Split(','));
				if (!alIds.Contains(sId))
					continue;
				// ArrayList.Remove drops only the first occurrence of the id.
				alIds.Remove(sId);
				oSbAddrId.Length = 0;
				oSbAddrId.Append(String.Join(",", (string[])alIds.ToArray(typeof(string))));
				if (oSbAddrId.Length == 0)
					alEmptyPools.Add(entry.Key);
			}
			foreach (object oKey in alEmptyPools)
				m_oAddressPoolList.Remove(oKey);
		}

        /// <summary>
        /// Used by Refresh; the total panel is also set inside the overload, so the count is read
        /// from the directory twice.
        /// </summary>
        public void LoadPhoneAddressList()
        {
			// Default listing: address type 5 entries that are either plain addresses or mail
			// addresses.
			string sFilter = "(&(cmatAddressT=5)(|(objectClass=cmocAddress)(objectClass=umocMailAddr)))";
			LoadPhoneAddressList(sFilter);
			pnlTotal.Text = "Total Numbers : " + weltedex.comm.Common.GetPhoneNumberTotalCount(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);

		}

		/// <summary>
		/// Rebuilds the whole list for one directory filter. The reference tables are read on every
		/// call, so renamed groups show up on the next load. Each table maps a cmatTag to a cn,
		/// except the hunt table, which maps a member tag to a comma-separated list of group
		/// address strings.
		/// </summary>
		private void LoadPhoneAddressList(string sFilter)
		{
			this.Cursor = Cursors.WaitCursor;
		
			Hashtable _Mgrps = new Hashtable();
			Hashtable _Group = new Hashtable();
			Hashtable _Pgps = new Hashtable();
			Hashtable _Subnets = new Hashtable();
            Hashtable _htHunt = new Hashtable();
			// The start time is used only for the elapsed-time debug line at the end.
			DateTime dtStartTime=System.DateTime.Now;
			DebugView.Debug.println(debug.DebugView.DEBUG_TEST,"Start==> "+dtStartTime.ToString("mm:ss.ffff"));
			try
			{
				ArrayList alEntries;
				int i;
				weltedex.ldap.CLdapEntry oBaseEntry;
				string sBaseId, sBaseName;
				Exception e;
				
				// Clearing happens under the form lock; the rest of the rebuild runs without it.
				lock (this)
				{
					m_lvPhoneAddress.Items.Clear();
				}

				// Pickup groups fill _Pgps, shown in column 3.
				alEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPickupGroup)", weltedex.comm.Common.PATH_PICKUPGROUPS);
				for (i = 0;i<alEntries.Count;i++)
				{
					oBaseEntry = (weltedex.ldap.CLdapEntry)alEntries[i];
					sBaseId = "";
					sBaseName = "";
					try
					{
						if (oBaseEntry.Attributes.ContainsKey("cmatTag"))
						{
							sBaseId = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cmatTag"]).Value;
						}
 
						if (oBaseEntry.Attributes.ContainsKey("cn"))
						{
							sBaseName = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cn"]).Value;
						}
						// Tag-to-name maps for each group kind; an entry without a tag is stored
						// under an empty key, and a second one with the same key throws and is
						// only logged.
						_Pgps.Add(sBaseId, sBaseName);
					}
					catch(Exception ex)
					{
						e = ex;
						DebugView.Debug.println(e.ToString());
					}
				}
				// The list is reset before each new search so a stale result is not reused.
				alEntries=null;

				// Call classes fill _Group, shown in column 4 under the Partition Access List
				// header.
				alEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCallClass)", weltedex.comm.Common.PATH_CALLCLASSES);
				for (i = 0;i<alEntries.Count;i++)
				{
					oBaseEntry = (weltedex.ldap.CLdapEntry)alEntries[i];
					sBaseId = "";
					sBaseName = "";
					try
					{
						if (oBaseEntry.Attributes.ContainsKey("cmatTag"))
						{
							sBaseId = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cmatTag"]).Value;
						}

						if (oBaseEntry.Attributes.ContainsKey("cn"))
						{
							sBaseName = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cn"]).Value;
						}
						_Group.Add(sBaseId, sBaseName);
					}
					catch(Exception ex)
					{
						e = ex;
						DebugView.Debug.println(e.ToString());
					}
				}
				alEntries=null;

				// Partitions fill _Mgrps, shown in column 2.
				alEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", weltedex.comm.Common.PATH_PARTITIONS);
				for (i = 0;i<alEntries.Count;i++)
				{
					oBaseEntry = (weltedex.ldap.CLdapEntry)alEntries[i];
					sBaseId = "";
					sBaseName = "";
					try
					{
						if (oBaseEntry.Attributes.ContainsKey("cmatTag"))
						{
							sBaseId = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cmatTag"]).Value;
						}

						if (oBaseEntry.Attributes.ContainsKey("cn"))
						{
							sBaseName = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cn"]).Value;
						}
						_Mgrps.Add(sBaseId, sBaseName);
					}
					catch(Exception ex)
					{
						e = ex;
						DebugView.Debug.println(e.ToString());
					}
				}
				alEntries=null;

                // Park groups fill _Subnets, shown in column 5.
                alEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocParkGroup)", weltedex.comm.Common.PATH_PARKGROUPS);
                for (i = 0; i < alEntries.Count; i++)
                {
                    oBaseEntry = (weltedex.ldap.CLdapEntry)alEntries[i];
                    sBaseId = "";
                    sBaseName = "";
                    try
                    {
                        if (oBaseEntry.Attributes.ContainsKey("cmatTag"))
                        {
                            sBaseId = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cmatTag"]).Value;
                        }

                        if (oBaseEntry.Attributes.ContainsKey("cn"))
                        {
                            sBaseName = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cn"]).Value;
                        }
                        _Subnets.Add(sBaseId, sBaseName);
                    }
                    catch (Exception ex)
                    {
                        e = ex;
                        DebugView.Debug.println(e.ToString());
                    }
                }
                alEntries=null;


                // Hunt groups are address entries of type 3 under the hunt-group path; their
                // cmatAddressString is the group name collected per member.
                string szBaseFilter = "(&(cmatAddressT=3)(objectClass=cmocAddress))";
				alEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(szBaseFilter, weltedex.comm.Common.PATH_HUNT_GROUP);
				for (i = 0; i < alEntries.Count; i++)
				{
					oBaseEntry = (weltedex.ldap.CLdapEntry)alEntries[i];
                    string extraValue = "";
					sBaseName = "";
					try
					{
						if (oBaseEntry.Attributes.ContainsKey("cmatAddressString"))
						{
							sBaseName = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cmatAddressString"]).Value;
						}
						if (oBaseEntry.Attributes.ContainsKey("cmatHuntGroups"))
						{
							extraValue = ((weltedex.ldap.CAttribute)oBaseEntry.Attributes["cmatHuntGroups"]).Value;
							// Hunt-group members are stored as key=value pairs joined by
							// ampersands; each member key collects every group name it belongs to,
							// e.g. "HG1, HG2".
							CAttributeTokenizer oNeElementAttrToken = new CAttributeTokenizer(extraValue, "&");
							ArrayList oArrayList = oNeElementAttrToken.GetArrayTokens("=");
							// The index advances at the end of the body, so each token is visited
							// once.
							for (int ii = 0; ii < oArrayList.Count; )
							{
								ListObject item = (ListObject)oArrayList[ii];
                                if (_htHunt.ContainsKey(item.GetKey()))
                                {
                                    string beforeValue = (string)_htHunt[item.GetKey()];
                                    _htHunt[item.GetKey()] = beforeValue + ", " + sBaseName;
                                }
                                else
                                {
                                    _htHunt.Add(item.GetKey(), sBaseName);
                                }
                                ii++;
							}
						}
					}
					catch(Exception ex)
					{
						e = ex;
						DebugView.Debug.println(e.ToString());
					}
				}

				// The number search uses the caller's filter, either the default or the one from
				// the filter box.
				alEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, weltedex.comm.Common.PATH_PHONE_NUM);
				for (i = 0;i<alEntries.Count;i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)alEntries[i];
					// Eight cells, one per column; cells left unset stay null and show as empty.
					string[] items = new string[8];
                    string sTerminalId="";
                    string sPartitionId="";
                    string sPickupGroupId="";
                    string sCallClassId="";
                    string sParkGroupId="";
                    string addressPoolId = "";
				    try
				    {
                        // The row number is provisional; SortDefault renumbers after sorting.
                        items[0] = (i + 1).ToString();
						// sTerminalId receives the number's own cmatTag, the key used against
						// _htHunt below.
						if (entry.Attributes.ContainsKey("cmatTag"))
							sTerminalId = ((weltedex.ldap.CAttribute)entry.Attributes["cmatTag"]).Value;

						if (entry.Attributes.ContainsKey("cmatAddressString"))
							items[1] = ((weltedex.ldap.CAttribute)entry.Attributes["cmatAddressString"]).Value;

						if (entry.Attributes.ContainsKey("cmatPartitionId"))
						{
                            sPartitionId = ((weltedex.ldap.CAttribute)entry.Attributes["cmatPartitionId"]).Value;
							// A partition id with no matching partition leaves the column empty;
							// the same applies to the group lookups below.
							items[2] = Convert.ToString(_Mgrps[sPartitionId]);
						}

						if (entry.Attributes.ContainsKey("cmatPickupGroupId"))
						{
							sPickupGroupId = ((weltedex.ldap.CAttribute)entry.Attributes["cmatPickupGroupId"]).Value;
							items[3] = Convert.ToString(_Pgps[sPickupGroupId]);
						}

						if (entry.Attributes.ContainsKey("cmatCallClassId"))
						{
							sCallClassId = ((weltedex.ldap.CAttribute)entry.Attributes["cmatCallClassId"]).Value;
							items[4] = Convert.ToString(_Group[sCallClassId]);
						}
                        
						if (entry.Attributes.ContainsKey("cmatParkGroupId"))
						{
                            sParkGroupId = ((weltedex.ldap.CAttribute)entry.Attributes["cmatParkGroupId"]).Value;
							items[5] = Convert.ToString(_Subnets[sParkGroupId]);
						}
                        if (_htHunt.ContainsKey(sTerminalId))
                        {
                            items[6] = _htHunt[sTerminalId].ToString();
                        }
                        else
                        {
                            // The hunt-group column is keyed by the number's own tag, not by its
                            // address string.
                            items[6] = "";
                        }

						if (entry.Attributes.ContainsKey("description"))
							items[7] = ((weltedex.ldap.CAttribute)entry.Attributes["description"]).Value;
						// The pool id is kept on the row item; a number without one gets an empty
						// string.
						if (entry.Attributes.ContainsKey("cmatAddrPoolId"))
						{
							addressPoolId = ((weltedex.ldap.CAttribute)entry.Attributes["cmatAddrPoolId"]).Value;
						}

                        // The item keeps the directory entry; delete and properties read Entry
                        // back from the selected row.
                        weltedex.share.MnmItem mi = new weltedex.share.MnmItem(items, entry);
                        mi.AddressPoolId = addressPoolId;
						m_lvPhoneAddress.Items.Add( mi );
					}
					catch(Exception ex)
					{
						e = ex;
						// A failing entry is logged and skipped, and the loop goes on with the
						// next one.
						DebugView.Debug.println(e.ToString());
					}
				}
				// Sorting happens once, after all rows are added, rather than on every insert.
				SortDefault();

				TimeSpan t = System.DateTime.Now.Subtract(dtStartTime);
				DebugView.Debug.println(debug.DebugView.DEBUG_TEST,"진행된 시간==> " + t.Minutes+":"+t.Seconds+"."+t.Milliseconds);
			}
			catch(NullReferenceException e)
			{
                DebugView.Debug.println(e.ToString());
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
				pnlResult.Text = " " + e.Message;
				System.Windows.Forms.MessageBox.Show(this,  e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Other load failures are treated as a possibly lost directory session and trigger
                // a restart.
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, e.Message);
			}
			finally
			{
				// The cursor is reset even on error, and the status panels below are still
				// updated.
				this.Cursor = Cursors.Default;
			}
 
			// The total comes from the directory, while the search count is the number of rows
			// actually shown.
			pnlTotal.Text = "Total Numbers : " + weltedex.comm.Common.GetPhoneNumberTotalCount(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);
            // Counts rows actually added, so entries skipped by exceptions are not included.
            pnlSearchCount.Text = "Search Results : " + m_lvPhoneAddress.Items.Count;
        }

        /// <summary>
        /// Also leaves the comparer ascending, so the next column click sorts descending.
        /// </summary>
        public void SortDefault()
        {
            // The default order is by phone number compared numerically, ascending.
            m_oComparer.Column = 1;
            m_oComparer.bNumeric = true;
            m_oComparer.SortingType = SortOrder.Ascending;
            m_lvPhoneAddress.ListViewItemSorter = m_oComparer;
            m_lvPhoneAddress.Sort();
            // Sorting moves rows, so the number column is rewritten to match the new order.
            UpdateOrderNumber(0);
        }

        /// <summary>
        /// Rewrites column 0 from nIndex to the end; with six rows and rows 2 and 5 deleted, the
        /// remaining four read 1 to 4.
        /// </summary>
        private void UpdateOrderNumber(int nIndex)
        {
            for (int ii = nIndex; ii < this.m_lvPhoneAddress.Items.Count; ii++)
            {
                int nValue = ii + 1;
                // An item's Text is its first column, the No. column.
                m_lvPhoneAddress.Items[ii].Text = nValue.ToString();
            }
        }

        /// <summary>
        /// The dialog receives this form; the list is not reloaded here after it closes.
        /// </summary>
        public void AddPhoneAddress()
        {
            try
            {

                this.Cursor = Cursors.WaitCursor;

                PhoneAddressPropertiesFrm oPhoneAddressNumberFrm = new PhoneAddressPropertiesFrm(this, m_oServerNode);
                oPhoneAddressNumberFrm.Text = "Add Phone Number";
                oPhoneAddressNumberFrm.ShowDialog(this);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                // Any failure while opening the dialog is handled like a lost directory session.
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

		private void miAddPhoneAddress_Click(object sender, System.EventArgs e)
		{
            AddPhoneAddress();	
		}

        /// <summary>
        /// Builds a terminal DN from a tag; tag 7 gives "cmatTag=7," followed by PATH_TERMINAL.
        /// </summary>
        private string getTerminalPath(string sTerminalId)
        {
            return "cmatTag=" + sTerminalId + "," + weltedex.comm.Common.PATH_TERMINAL;
        }

		/// <summary>
		/// After one confirmation, each selected number is checked for use, its links cleared if
		/// needed, its entry deleted and its row removed. Mailbox ids are queued per pool along the
		/// way and sent in one go after the loop, then the rows are renumbered.
		/// </summary>
		private void miRemovePhoneAddress_Click(object sender, System.EventArgs e)
		{
			if ((System.Windows.Forms.MessageBox.Show(this,  "Are you sure you want to delete this phone number? If you delete phone number, it will be deleted message box.", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == System.Windows.Forms.DialogResult.Yes)
			{
                OrganizationEntryCounter oEntryCounter = null;
                int nTotalCount = 0;
                Exception oException = null;
				try
				{
					// The counter for address entries in delete mode; nTotalCount starts from its
					// total and drops by one per deleted entry.
					oEntryCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omDelete, weltedex.comm.Common.PATH_ADDRESSES);
                    nTotalCount = oEntryCounter.TotalCount;
					this.Cursor = Cursors.WaitCursor;
					weltedex.share.MnmItem oMnmItem;
					bool bForceCheck = false;
					// Taken before the loop, because removing rows shrinks SelectedItems while it
					// runs.
					int nItemCount = m_lvPhoneAddress.SelectedItems.Count;
					// Selected items are walked from the end because each processed item is
					// removed from the list at the bottom of the loop.
					for (int i = nItemCount - 1; i >= 0; i--)
					{
						oMnmItem = (weltedex.share.MnmItem)m_lvPhoneAddress.SelectedItems[i];
                        m_nOperateCount++;
						// A missing cmatTag or cmatAddressString yields null, and reading Value
						// then throws into the outer catch, which restarts the session.
						string sId = ((weltedex.ldap.CAttribute)oMnmItem.Entry.Attributes["cmatTag"]).Value;
						string sAddressString = ((weltedex.ldap.CAttribute)oMnmItem.Entry.Attributes["cmatAddressString"]).Value;
						// The mail-path test uses a fresh read of the entry, not the attributes
						// cached on the row.
						Hashtable htProperties = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(oMnmItem.Entry.getDn());
						#region SSCP 로 IpPhone 인경우 MessageBox/MessageMail 삭제
						// Only numbers that have a mail path get their mailboxes removed; their
						// ids are grouped by address pool name so one request per voice-mail
						// server can be sent after the loop.
						if (htProperties.ContainsKey("umatMailPath"))
						{
							// The pool id comes from the attributes cached on the row.
							string sAddrPoolId = ((weltedex.ldap.CAttribute)oMnmItem.Entry.Attributes["cmatAddrPoolId"]).Value;
							// A pool id missing from the pool map is skipped, so that number's
							// mailbox is never requested for removal.
							if (m_oAddressPoolHash.ContainsKey(sAddrPoolId))
							{
                                string sAddressPollName = m_oAddressPoolHash[sAddrPoolId].ToString();
								// A new pool starts its list with this id alone; an existing one
								// gets ",id" appended, so two numbers 12 then 15 of one pool give
								// "12,15".
								if (!m_oAddressPoolList.ContainsKey(sAddressPollName))
								{
									StringBuilder oSbAddrId = new StringBuilder();
									if (oSbAddrId.Length == 0)
									{
										oSbAddrId.Append(sId);
									}
									else
									{
										oSbAddrId.Append("," + sId);
									}
									m_oAddressPoolList.Add(sAddressPollName, oSbAddrId);
								}
								else
								{
									StringBuilder oSbAddrId = (StringBuilder)m_oAddressPoolList[sAddressPollName];
									if (oSbAddrId.Length == 0)
									{
										oSbAddrId.Append(sId);
									}
									else
									{
										oSbAddrId.Append("," + sId);
									}
								}
							}
						}
						#endregion

						// A number still linked to users, terminals, hunt groups, conferences or
						// devices needs confirmation and its links are cleared before the entry
						// itself is deleted.
						if (IsPhoneAddressInuse(sId, sAddressString, oMnmItem.Entry.getDn()))
						{
							// Starts as Yes so that, once bForceCheck is set, later in-use numbers
							// are deleted without asking.
							System.Windows.Forms.DialogResult dlgResult = DialogResult.Yes;
							if (!bForceCheck)
							{
								// With several selected numbers the three-button dialog is used:
								// OK applies to all remaining in-use numbers, No skips this one
								// and Cancel stops the loop.
								if (nItemCount > 1)
								{
									AddressRemoveFrm oAddressRemove = new AddressRemoveFrm();
									oAddressRemove.Message = "Address " + sAddressString + " already included. Do you want to delete this phone number?";
									dlgResult = oAddressRemove.ShowDialog(this);
								}
								else
								{
									dlgResult = System.Windows.Forms.MessageBox.Show(this, "Address " + sAddressString + " already included. Do you want to delete this phone number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								// OK both confirms this number and sets bForceCheck, so later
								// in-use numbers skip the dialog.
								if (dlgResult == System.Windows.Forms.DialogResult.OK)
								{
									bForceCheck = true;
									dlgResult = DialogResult.Yes;
								}
								else if (dlgResult == DialogResult.No)
								{
									// A skipped number keeps its entry and its id is taken back
									// out of the mailbox removal queue.
									RemoveQueuedMailBoxId(sId);
									continue;
								}
								else if (dlgResult == DialogResult.Cancel)
								{
									// Breaking out still runs the mailbox request and renumbering
									// below for numbers already deleted.
									RemoveQueuedMailBoxId(sId);
									break;
								}
							}
							else
							{
								dlgResult = DialogResult.Yes;
							}

							// Any result other than Yes here, No or Cancel returns at once,
							// skipping the mailbox request and the renumbering; the finally still
							// resets the cursor.
							if (dlgResult == DialogResult.Yes)
							{
								if (oMnmItem != null)
								{
									// Set when at least one user entry was changed, so the users
									// branch is marked modified only then.
									bool bIsUserAddressDeleted = false;
									// 유저 SR 삭제
									try
									{
										// apatUserRef gives user DNs directly; without it, users
										// are found by searching for this address id.
										if (oMnmItem.Entry.Attributes.ContainsKey("apatUserRef"))
										{
											ArrayList alUserRefs = ((weltedex.ldap.CAttribute)oMnmItem.Entry.Attributes["apatUserRef"]).getValues();
											for (int x = 0; x < alUserRefs.Count; x++)
											{
												try
												{
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(alUserRefs[x].ToString(), "cmatAddressId", sId);
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(alUserRefs[x].ToString(), "cmatAddressString", sAddressString);
													bIsUserAddressDeleted = true;
												}
												catch (System.Exception ex)
												{
													// A failure on one user is recorded and the loop
													// moves on to the next user.
													oException = ex;
												}
											}
										}
										else
										{
											string szUserFilter = "(&(cmatAddressId=" + sId + ")(objectClass=cmocUser))";
											ArrayList alUserEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(szUserFilter, weltedex.comm.Common.PATH_USERS);
											for (int x = 0; x < alUserEntries.Count; x++)
											{
												try
												{
													weltedex.ldap.CLdapEntry oUserEntry = (weltedex.ldap.CLdapEntry)alUserEntries[x];
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oUserEntry.getDn(), "cmatAddressId", sId);
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oUserEntry.getDn(), "cmatAddressString", sAddressString);
													bIsUserAddressDeleted = true;
												}
												catch (System.Exception ex)
												{
													oException = ex;
												}
											}
										}
									}
									catch (Exception ex)
									{
										oException = ex;
										DebugView.Debug.println(oException.ToString());
									}
									if (bIsUserAddressDeleted)
									{
										weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_USERS);
									}

									// AddressString.......... 을 사용하는 모든 터미널에서 제거
									try
									{
										// cmatTerminalId holds terminal tags, turned into DNs with
										// getTerminalPath.
										if (oMnmItem.Entry.Attributes.ContainsKey("cmatTerminalId"))
										{
											ArrayList alTerminalIds = ((weltedex.ldap.CAttribute)oMnmItem.Entry.Attributes["cmatTerminalId"]).getValues();
											for (int x = 0; x < alTerminalIds.Count; x++)
											{
												try
												{
                                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(this.getTerminalPath(alTerminalIds[x].ToString()), "cmatAddressId", sId);
                                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(this.getTerminalPath(alTerminalIds[x].ToString()), "cmatAddressString", sAddressString);
												}
												catch (System.Exception ex)
												{
													oException = ex;
												}
												// Default address attributes are removed in their
												// own try, so a failure on the plain pair does not
												// stop this one.
												try
												{
                                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(this.getTerminalPath(alTerminalIds[x].ToString()), "cmatDefAddressId", sId);
                                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(this.getTerminalPath(alTerminalIds[x].ToString()), "cmatDefAddressString", sAddressString);
												}
												catch (System.Exception ex)
												{
													oException = ex;
												}
                                                // Terminal properties are read after the removals
                                                // above, so cmatProps reflects the current state.
                                                Hashtable htTerminalProperties = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(this.getTerminalPath(alTerminalIds[x].ToString()));
                                                if (htTerminalProperties.ContainsKey("cmatProps"))
                                                {
                                                    string sProps = ((weltedex.ldap.CAttribute)htTerminalProperties["cmatProps"]).Value;
                                                    string sOwnerValue = "";
                                                    CAttributeTokenizer oNeElementAttrToken = new CAttributeTokenizer(sProps, "&");
                                                    string sRepresent = oNeElementAttrToken.GetKeyByValue("use.represent", "=");
                                                    // sRepAddrName is the value compared with this
                                                    // number's address string below.
                                                    string sRepAddrName = oNeElementAttrToken.GetKeyByValue("represent.addr.name", "=");
                                                    // The representative-number properties are stripped
                                                    // only when they name this number; an empty name
                                                    // never matches.
                                                    if (sRepAddrName.CompareTo("") != 0 && sRepAddrName.CompareTo(sAddressString) == 0)
                                                    {
                                                        // Both keys are cut out of the ampersand-joined
                                                        // string; if nothing remains the attribute is
                                                        // removed instead of written back empty.
                                                        sOwnerValue = sProps.Replace("use.represent=" + sRepresent, "");
                                                        sOwnerValue = sOwnerValue.Replace("&represent.addr.name=" + sRepAddrName, "");
                                                        // With number 2001 and props
                                                        // "use.represent=1&represent.addr.name=2001", both
                                                        // replacements leave an empty string, so the
                                                        // attribute is removed.
                                                        if (sOwnerValue.CompareTo("") == 0)
                                                        {
                                                            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(this.getTerminalPath(alTerminalIds[x].ToString()), "cmatProps", sProps);

                                                        }
                                                        else
                                                        {
                                                            Hashtable htModifyAttrs = new Hashtable();
                                                            htModifyAttrs.Add("cmatProps", new weltedex.ldap.CAttribute("cmatProps", sOwnerValue, false));
                                                            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(this.getTerminalPath(alTerminalIds[x].ToString()), htModifyAttrs);
                                                        }
                                                    }
                                                }

                                                // The terminal's owner gets the same address and
                                                // representative-number cleanup as the terminal
                                                // itself.
                                                try
                                                {
                                                    if (htTerminalProperties.ContainsKey("cmatOwner"))
                                                    {
                                                        string sOwnerDn = ((weltedex.ldap.CAttribute)htTerminalProperties["cmatOwner"]).Value;
                                                        ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(sOwnerDn, "cmatAddressId", sId);
                                                        ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(sOwnerDn, "cmatAddressString", sAddressString);
                                                        Hashtable htOwnerProperties = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sOwnerDn);
                                                        if (htOwnerProperties.ContainsKey("cmatProps"))
                                                        {
                                                            string sProps = ((weltedex.ldap.CAttribute)htOwnerProperties["cmatProps"]).Value;
                                                            string sOwnerValue = "";
                                                            CAttributeTokenizer oNeElementAttrToken = new CAttributeTokenizer(sProps, "&");
                                                            string sRepresent = oNeElementAttrToken.GetKeyByValue("use.represent", "=");
                                                            string sRepAddrName = oNeElementAttrToken.GetKeyByValue("represent.addr.name", "=");
                                                            if (sRepAddrName.CompareTo("") != 0 && sRepAddrName.CompareTo(sAddressString) == 0)
                                                            {
                                                                sOwnerValue = sProps.Replace("use.represent=" + sRepresent, "");
                                                                sOwnerValue = sOwnerValue.Replace("&represent.addr.name=" + sRepAddrName, "");
                                                                if (sOwnerValue.CompareTo("") == 0)
                                                                {
                                                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(sOwnerDn, "cmatProps", sProps);

                                                                }
                                                                else
                                                                {
                                                                    Hashtable htModifyAttrs = new Hashtable();
                                                                    htModifyAttrs.Add("cmatProps", new weltedex.ldap.CAttribute("cmatProps", sOwnerValue, false));
                                                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sOwnerDn, htModifyAttrs);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    oException = ex;
                                                }
                                            }
										}
										// cmatTerminalRef holds terminal DNs; their registration
										// reference and H.323 alias for this number are removed.
										if (oMnmItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
										{
											ArrayList alTerminalRefs = ((weltedex.ldap.CAttribute)oMnmItem.Entry.Attributes["cmatTerminalRef"]).getValues();
											for (int x = 0; x < alTerminalRefs.Count; x++)
											{
												try
												{
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(alTerminalRefs[x].ToString(), "cmatRegAddressRef", oMnmItem.Entry.getDn());
												}
												catch (System.Exception ex)
												{
													oException = ex;
												}
												try
												{
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(alTerminalRefs[x].ToString(), "cmatH323Alias", sAddressString);
												}
												catch (System.Exception ex)
												{
													oException = ex;
												}
											}
										}
										// The terminals branch is marked modified whenever this
										// block finishes, even if the number had no terminal
										// attributes.
										weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_TERMINALS);
									}
									catch(Exception ex)
									{
										oException = ex;
										Trace.WriteLine(oException.ToString());
									}

									// 사용하는 모든 헌트그룹에서 제거
                                    string szFilter = "(&(cmatAddressT=3)(cmatHuntGroups=*" + sId + "=*)(objectClass=cmocAddress))";
                                    ArrayList alHuntEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(szFilter, weltedex.comm.Common.PATH_HUNT_GROUP);
									if (alHuntEntries.Count > 0)
									{
										for (int x = 0; x < alHuntEntries.Count; x++)
										{
											weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)alHuntEntries[x];
											string sExtraProps = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cmatHuntGroups"]).Value;
											CAttributeToken oNeElementAttrToken = new CAttributeToken(sExtraProps);
											if (oNeElementAttrToken.Name.ContainsKey(sId))
											{
												// Rebuilds the member text without this tag.
												string sValue = oNeElementAttrToken.GetExcludePropsText(sId);
												// When this number was the group's last member the
												// whole attribute value is removed.
												if (sValue.Length == 0)
												{
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oLdapEntry.getDn(), "cmatHuntGroups", sExtraProps);
												}
												else
												{
													// The updated attribute is written back together
													// with every other attribute of the hunt entry.
													oLdapEntry.Attributes["cmatHuntGroups"] = new weltedex.ldap.CAttribute("cmatHuntGroups", sValue, false);
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oLdapEntry.getDn(), oLdapEntry.Attributes);
												}
											}
										}
										weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_ADDRESSES);
									}

									// 회의실 RR 삭제
									ArrayList confRoomList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocConference)", weltedex.comm.Common.PATH_CONFERENCE_ROOMS);
									for (int c = 0; c < confRoomList.Count; c++)
									{
										weltedex.ldap.CLdapEntry pEntry = (weltedex.ldap.CLdapEntry)confRoomList[c];
										if (pEntry.Attributes.ContainsKey("confatParticipantInfo"))
										{
											ArrayList aliParticipants = ((weltedex.ldap.CAttribute)pEntry.Attributes["confatParticipantInfo"]).getValues();
											for (int j = 0; j < aliParticipants.Count; j++)
											{
												// Participants are matched on the whole addrNum
												// field; only the first match per room is
												// removed.
												if (Array.IndexOf(aliParticipants[j].ToString().Split('&', ','), "addrNum=" + sAddressString) != -1)
												{
													// confatParticipantInfo: terType=phoneIp,addrNum=1
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(pEntry.getDn(), "confatParticipantInfo", aliParticipants[j].ToString());
													break;
												}
											}
										}
									}

									((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());
									nTotalCount--;
								}
								else
								{
									return;
								}
							}
							else
							{
								return;
							}
						}
						else
						{
							// A number not in use is deleted straight away with no further
							// confirmation.
							if (oMnmItem != null)
							{
								((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());
							    nTotalCount--;
							}
							else
							{
								return;
							}
						}
						// The address branch is marked modified after every deletion, whether or
						// not the number was in use.
						weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_ADDRESSES);
                        try
                        {
                            if (oEntryCounter != null)
                            {
                                // The counter is given one more than the running total, so after
                                // the first deletion of, say, 10 entries it is set to 10.
                                oEntryCounter.TotalCount = nTotalCount + 1;
                                // Counter failures are recorded and do not stop the deletion loop.
                                oEntryCounter.UpdateCountInfo();
                            }
                        }
                        catch (Exception ex)
                        {
                            oException = ex;
                            DebugView.Debug.println(oException.ToString());
                        }
						// Removing the row also drops it from SelectedItems, so index i - 1 is
						// still valid on the next pass.
						oMnmItem.Remove();
					}

					#region  SSCP 로 MessageBox 처리
					try
					{
						// Nothing is sent when no deleted number had a mail path in a known pool.
						if (m_oAddressPoolList.Count > 0)
						{
							SSCPDeleteMessageBox(4);
						}
					}
					catch(Exception ex)
					{
						oException = ex;
						// A failed mailbox request only warns; the deleted numbers stay deleted
						// and renumbering still runs.
						MessageBox.Show(this,  oException.Message,
						"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					#endregion
					// Rows are renumbered once, after all deletions.
					UpdateOrderNumber(0);
				}
				catch (Exception ex)
				{
                    oException = ex;
	                System.Windows.Forms.MessageBox.Show(oException.Message);
                    // Deletions done before the exception remain, and the handler restarts the
                    // session.
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}

		#region UMS SSCP-Send Service
		/// <summary>
		/// Sends one mailbox request per pool in the queue to its UMS session; only message type 4
		/// is handled.
		/// </summary>
		private void SSCPDeleteMessageBox(int nMsgType)
		{
			try
			{
				if (nMsgType == 4)
				{
					// Sessions are looked up by pool name; pools with no session in the result get
					// no request and their ids stay in the list.
					m_oUMSSessionHash = weltedex.comm.Common.GetUMSSessionForAddressPoolName(this.m_oServerNode, m_oAddressPoolList);
					// With no sessions found, no handler is attached and the queue keeps its ids
					// until the next batch adds to it.
					if (m_oUMSSessionHash.Count > 0)
					{
						foreach (DictionaryEntry entry in m_oUMSSessionHash)
						{
							string sPoolName = entry.Key.ToString();
							SscpUmsProvider oSSCPUmsProvider = (SscpUmsProvider)entry.Value;
							if (m_oAddressPoolList.ContainsKey(sPoolName))
							{
                                System.Collections.ArrayList alTargetAddrId = new System.Collections.ArrayList();
								// The request list holds a single StringBuilder carrying the whole
								// comma-joined id string for the pool.
								alTargetAddrId.Add((StringBuilder)m_oAddressPoolList[sPoolName]);
								// The handler is attached per provider and removed again in
								// Event_SSCP_OperateMailBox once all sessions have answered.
								oSSCPUmsProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(SSCPSessionEvent);
								// Each request carries one comma-separated id string per pool, for
								// example "12,15,31" when three numbers of that pool were deleted.
								oSSCPUmsProvider.SscpReqOperateMailBox(4, alTargetAddrId, 0);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Rethrown to the delete handler, which shows it as a warning.
				throw ex;
			}
		}
		#endregion

        /// <summary>
        /// Opens the properties dialog for the first selected row.
        /// </summary>
        private void miPhoneAddressProperties_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Throws when nothing is selected; the catch shows the message and restarts the
                // session.
                weltedex.share.MnmItem oMnmItem = (weltedex.share.MnmItem)m_lvPhoneAddress.SelectedItems[0];
                PhoneAddressPropertiesFrm oPhoneAddressNumberFrm = new PhoneAddressPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn());
                oPhoneAddressNumberFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Gives other code direct access to the list view, for example for printing or export.
        /// </summary>
        public ListView GetListControl()
        {
            return m_lvPhoneAddress;
        }
 
        private void m_lvPhoneAddress_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
				// Right-clicking a row enables every menu item; right-clicking empty space
				// disables only delete and properties, leaving the others as they were.
				weltedex.share.MnmItem oMnmItem = (weltedex.share.MnmItem)m_lvPhoneAddress.GetItemAt(e.X, e.Y);
				if (oMnmItem != null)
                {
					// Only Enabled changes here, so items hidden in search mode stay hidden.
					for (int i = 0;i<this.cmPhoneAddress.MenuItems.Count;i++)
					{
						cmPhoneAddress.MenuItems[i].Enabled = true;
					}
                }
                else
                {
                    this.miRemovePhoneAddress.Enabled = false;
                    this.miPhoneAddressProperties.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns true at the first kind of link found: terminals, users, hunt groups, conference
        /// participants, then devices using the number as their representative address. The
        /// attribute checks come before the directory searches. Returns false only when no link of
        /// any kind is found.
        /// </summary>
        private bool IsPhoneAddressInuse(string sId, string sAddressString, string sDn)
        {
            try
            {
                // A fresh read from the directory, not the attributes cached on the row.
                Hashtable htProperties = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sDn);
				#region Terminal
				// 사용하는 터미널이 있는 경우
				if (htProperties.ContainsKey("cmatTerminalId") || htProperties.ContainsKey("cmatTerminalRef"))
				{
					Trace.WriteLine("IsPhoneAddressInuse(): terminal Inuse..");
					return true;
				}
				#endregion
				#region User
				// 사용하는 유저가 있는 경우
				if (htProperties.ContainsKey("apatUserRef") || htProperties.ContainsKey("cmatuid"))
				{
					DebugView.Debug.println(debug.DebugView.DEBUG,"IsPhoneAddressInuse(): user Inuse..");
					return true;
				}
				#endregion
				#region Huntgroup
				// 사용하는 헌트그룹이 있는 경우
                string szFilter = "(&(cmatAddressT=3)(cmatHuntGroups=*" + sId + "=*)(objectClass=cmocAddress))";
					ArrayList alEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(szFilter, weltedex.comm.Common.PATH_HUNT_GROUP);
					if (alEntries.Count > 0)
					{
						DebugView.Debug.println(debug.DebugView.DEBUG,"IsPhoneAddressInuse(): hunt Inuse..");
						return true;
					}
				#endregion
				#region Conference
				// Every conference room is read and scanned.
				ArrayList confRoomList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocConference)", weltedex.comm.Common.PATH_CONFERENCE_ROOMS);
				for (int i = 0; i < confRoomList.Count; i++)
				{
					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)confRoomList[i];
					if (entry.Attributes.ContainsKey("confatParticipantInfo"))
					{
						ArrayList aliParticipants = ((weltedex.ldap.CAttribute)entry.Attributes["confatParticipantInfo"]).getValues();
						for (int j = 0; j < aliParticipants.Count; j++)
						{
							// Splitting "terType=phoneIp,addrNum=1" on both separators gives
							// "terType=phoneIp" and "addrNum=1", so number 1 matches but number 10
							// does not.
							if (Array.IndexOf(aliParticipants[j].ToString().Split('&', ','), "addrNum=" + sAddressString) != -1)
							{
								// confatParticipantInfo: terType=phoneIp,addrNum=1
								return true;
							}
						}
					}
				}
				#endregion
				#region IpPhone
					// Devices are first narrowed by address string; the representative-number
					// check below decides.
					string szDeviceFilter = "(&(objectClass=cmocDevice)(cmatAddressString=" + sAddressString + "))";
					ArrayList deviceList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(szDeviceFilter, weltedex.comm.Common.PATH_DEVICES);
					for (int i = 0; i < deviceList.Count; i++)
					{
						weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)deviceList[i];
						if (entry.Attributes.ContainsKey("cmatProps"))
						{
							string sProps = ((weltedex.ldap.CAttribute)entry.Attributes["cmatProps"]).Value;
							CAttributeTokenizer oNeElementAttrToken = new CAttributeTokenizer(sProps, "&");
							string sRepAddrName = oNeElementAttrToken.GetKeyByValue("represent.addr.name", "=");
							// A device is counted only when it uses this number as its
							// representative address.
							if (sRepAddrName.CompareTo("") != 0 && sRepAddrName.CompareTo(sAddressString) == 0)
							{
								return true;
							}
						}
					}
				return false;
				#endregion
			}
			catch(Exception e)
			{
				// Rethrown to the delete handler's outer catch, which shows the message and
				// restarts the session.
				throw e;
			}
		}

		/// <summary>
		/// Does the same as the Properties menu item, including the session restart on failure.
		/// </summary>
		private void m_lvPhoneAddress_DoubleClick(object sender, System.EventArgs e)
		{
				try
				{
					this.Cursor = Cursors.WaitCursor;
					weltedex.share.MnmItem oMnmItem = (weltedex.share.MnmItem)m_lvPhoneAddress.SelectedItems[0];
					PhoneAddressPropertiesFrm oPhoneAddressNumberFrm = new PhoneAddressPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn());
					oPhoneAddressNumberFrm.ShowDialog(this);
				}
				catch(Exception ex)
				{
					MessageBox.Show(this,  ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
		}

		/// <summary>
		/// Sorting here does not renumber, so the No. column moves along with its rows. After
		/// SortDefault (ascending), a click on Partition sorts that column descending as text, and
		/// a second click sorts it ascending.
		/// </summary>
		private void m_lvPhoneAddress_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Columns 0 and 1 hold numbers; every other column sorts as text. Each click flips
			// direction regardless of which column was clicked before.
			m_oComparer.Column = e.Column;

			switch (e.Column) 
			{
				case 0 :
				case 1 :
					m_oComparer.bNumeric = true;
					break;
				default :
					m_oComparer.bNumeric = false;
					break;
			}

			if(m_oComparer.SortingType == SortOrder.Ascending) 
			{
				m_oComparer.SortingType = SortOrder.Descending;
			}
			else
			{
				m_oComparer.SortingType = SortOrder.Ascending;
			}

			((weltedex.share.control.CListView)sender).ListViewItemSorter = m_oComparer;
			((weltedex.share.control.CListView)sender).Sort();
		}

		/// <summary>
		/// Also bound to F5 through the menu shortcut.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadPhoneAddressList();	
		}

		/// <summary>
		/// Reloads with the filter built by the filter box; the total panel is refreshed as well.
		/// </summary>
		private void m_oFilterBox_OnFilterEvent(weltedex.ui.search.FilterEvent e)
		{
            LoadPhoneAddressList(e.Filter);
		}

		/// <summary>
		/// Recounts all address entries through the counter; a failure shows the message but does
		/// not restart the session.
		/// </summary>
		private void miSyncCount_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
                // Built without a mode or path, unlike the counter in the delete handler.
                OrganizationEntryCounter oEntryCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress);
				oEntryCounter.SyncAll();
				MessageBox.Show(this,  "Synchronize completed!", "Sync", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this,  ex.Message,  "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Tells the server's form registry to drop its reference to this form.
		/// </summary>
		private void PhoneAddressFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (m_oServerNode != null)
			{
                ((weltedex.comm.DsForm)m_oServerNode.Forms).RemovePhoneAddressFrm();
			}
		}
	}

}
