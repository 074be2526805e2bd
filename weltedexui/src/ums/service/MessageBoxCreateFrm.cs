/*
 * Searches LDAP address entries through the filter box, lists each number with its address pool
 * name and mail path, and sends a mail box operation for the selected numbers to the UMS sessions
 * of their pools. The selection is grouped by pool into comma-joined id lists, and one request
 * goes to each UMS session, with the same reply handler subscribed on every session's provider.
 * Replies are marshalled to the UI thread and counted per session. When every session has sent its
 * last page, the handlers are removed, failures are shown and the last search runs again.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.ui.search;

namespace weltedex.ui.ums.service
{
	public class MessageBoxCreateFrm : ContentControl, IUserLevel
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private FilterBox m_oFilterBox;
		private CListView lvMailBox;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chAddress;
		private System.Windows.Forms.ColumnHeader chAddressPool;
		private System.Windows.Forms.ColumnHeader chMailPath;
		private System.Windows.Forms.ContextMenu cmMailBox;
		private System.Windows.Forms.MenuItem miOperate;

		private MenuNode m_oServerNode;
		private int m_nMessageType;
		private string m_sFilter;
		/// <summary>
		/// Pool name to a StringBuilder of comma-joined address ids (cmatTag), rebuilt on each
		/// operation.
		/// </summary>
		private Hashtable m_oAddressPoolList = new Hashtable();
		/// <summary>
		/// Address id to phone number, so failures can be shown by number.
		/// </summary>
		private Hashtable m_oAddressHash = new Hashtable();
		/// <summary>
		/// Session address to an ArrayList of failed address ids, filled from replies with a
		/// non-zero ResultId.
		/// </summary>
		private Hashtable m_oMessageBoxHash = new Hashtable();
		private Hashtable m_oUMSSessionHash = new Hashtable();
		/// <summary>
		/// Number of sessions that have sent their last page; the operation ends when it reaches
		/// the session count.
		/// </summary>
		private int m_nClusterSeq = 0;
		/// <summary>
		/// Selected numbers that had a pool and were sent; rows without a pool are not counted.
		/// </summary>
		private int m_nOperateCount = 0;

		public MessageBoxCreateFrm(MenuNode oServerNode)
			: this(oServerNode, FilterBox.SEARCH_UMS_LDAP_ADDRESS, (int)MailBoxOperateType.MAILBOX_OPERATE_TYPE_CREATE, "Create Message Boxes", "Create Message Box")
		{
		}

		/// <summary>
		/// Lets a caller reuse the same flow with another search item and message type.
		/// InitializeComponent must run first because the title, menu text and filter box belong to
		/// controls it creates.
		/// </summary>
		protected MessageBoxCreateFrm(MenuNode oServerNode, int nSearchItem, int nMessageType, string sTitle, string sOperation)
		{
			m_oServerNode = oServerNode;
			m_nMessageType = nMessageType;
			InitializeComponent();
			this.Text = sTitle;
			this.miOperate.Text = sOperation;
			m_oFilterBox.InitFilter(m_oServerNode, nSearchItem);
			levelControl();
		}

		/// <summary>
		/// Monitor-level users lose the context menu, so they can list numbers but cannot start the
		/// operation. It must run after InitializeComponent, which assigns the menu.
		/// </summary>
		public void levelControl()
		{
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
				this.lvMailBox.ContextMenu = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.lvMailBox = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chAddress = new System.Windows.Forms.ColumnHeader();
			this.chAddressPool = new System.Windows.Forms.ColumnHeader();
			this.chMailPath = new System.Windows.Forms.ColumnHeader();
			this.cmMailBox = new System.Windows.Forms.ContextMenu();
			this.miOperate = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.Controls.Add(this.m_oFilterBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(605, 96);
			//
			// m_oFilterBox
			//
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right));
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(577, 80);
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			//
			// lvMailBox
			//
			this.lvMailBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvMailBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNo, this.chAddress, this.chAddressPool, this.chMailPath });
			this.lvMailBox.ContextMenu = this.cmMailBox;
			this.lvMailBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMailBox.FullRowSelect = true;
			this.lvMailBox.GridLines = true;
			this.lvMailBox.Name = "lvMailBox";
			this.lvMailBox.Size = new System.Drawing.Size(605, 238);
			this.lvMailBox.UseCompatibleStateImageBehavior = false;
			this.lvMailBox.View = System.Windows.Forms.View.Details;
			//
			// columns
			//
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			this.chAddress.Text = "Phone Number";
			this.chAddress.Width = 150;
			this.chAddressPool.Text = "Address Pool";
			this.chAddressPool.Width = 150;
			this.chMailPath.Text = "Mail Path";
			this.chMailPath.Width = 240;
			//
			// cmMailBox
			//
			this.cmMailBox.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miOperate });
			this.miOperate.Index = 0;
			this.miOperate.Click += new System.EventHandler(this.miOperate_Click);
			//
			// MessageBoxCreateFrm
			//
			this.Controls.Add(this.lvMailBox);
			this.Controls.Add(this.panel1);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.lvMailBox, 0);
			this.Name = "MessageBoxCreateFrm";
			this.Size = new System.Drawing.Size(605, 334);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			LoadMailBoxList(e.Filter);
		}

		/// <summary>
		/// One row per number the search finds; the address pool column names the pool whose UMS cluster serves it.
		/// </summary>
		private void LoadMailBoxList(string sFilter)
		{
			// Kept so the list can be searched again with the same filter once an operation
			// finishes.
			m_sFilter = sFilter;
			this.lvMailBox.Items.Clear();
			try
			{
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
				Hashtable oPoolNames = Common.GetAddressPoolList(oLdap);

				ArrayList arrEntries = oLdap.searchAllDirectory(sFilter, Common.PATH_ADDRESSES);
				for (int i = 0; i < arrEntries.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrEntries[i];
					// A missing pool id becomes the empty string, which matches no pool name and
					// leaves the pool column empty; that empty column later keeps the row out of
					// the operation.
					string sPoolId = oEntry.Attributes.ContainsKey("cmatAddrPoolId") ? ((CAttribute)oEntry.Attributes["cmatAddrPoolId"]).Value : "";
					string[] subItems = new string[4];
					subItems[0] = (i + 1).ToString();
					// cmatAddressString and cmatTag are read without a check, so an entry lacking
					// either throws and ends the loop, keeping the rows already added.
					subItems[1] = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					subItems[2] = oPoolNames.ContainsKey(sPoolId) ? oPoolNames[sPoolId].ToString() : "";
					subItems[3] = oEntry.Attributes.ContainsKey("umatMailPath") ? ((CAttribute)oEntry.Attributes["umatMailPath"]).Value : "";
					MnmItem oItem = new MnmItem(subItems, oEntry);
					oItem.Id = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
					this.lvMailBox.Items.Add(oItem);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		/// <summary>
		/// The selected numbers go to the UMS server of their address pool, one request per pool
		/// with the pool's address ids joined by ','; numbers without a pool have no UMS server.
		/// </summary>
		private void miOperate_Click(object sender, System.EventArgs e)
		{
			if (this.lvMailBox.SelectedItems.Count == 0)
				return;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// All per-operation state is reset here, so a new click discards the counts and
				// failures of the previous run.
				m_oAddressPoolList.Clear();
				m_oAddressHash.Clear();
				m_oMessageBoxHash.Clear();
				m_nClusterSeq = 0;
				m_nOperateCount = 0;
				foreach (MnmItem oItem in this.lvMailBox.SelectedItems)
				{
					string sPool = oItem.SubItems[2].Text;
					if (sPool.Length == 0)
						continue;
					// Example: ids 11 and 12 in pool P1 and 13 in pool P2 give P1 -> "11,12" and
					// P2 -> "13", with m_nOperateCount 3.
					if (!m_oAddressPoolList.ContainsKey(sPool))
						m_oAddressPoolList.Add(sPool, new StringBuilder(oItem.Id));
					else
						((StringBuilder)m_oAddressPoolList[sPool]).Append(",").Append(oItem.Id);
					m_oAddressHash[oItem.Id] = oItem.SubItems[1].Text;
					m_nOperateCount++;
				}

				m_oUMSSessionHash = Common.GetUMSSessionForAddressPoolName(m_oServerNode, m_oAddressPoolList);
				// With no session, the throw reaches the catch, which restores the cursor and
				// reports the message.
				if (m_oUMSSessionHash.Count == 0)
					throw new Exception("UMS session not found!");
				foreach (DictionaryEntry oEntry in m_oUMSSessionHash)
				{
					SscpUmsProvider oProvider = (SscpUmsProvider)oEntry.Value;
					// Removing before adding keeps one subscription per provider, because removing
					// a delegate for the same method and target drops the earlier one. Without it,
					// repeated clicks would deliver each reply several times.
					oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
					oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
					// The session entry's key looks up its pool's joined id list, which is sent as
					// a single-element list.
					oProvider.SscpReqOperateMailBox(m_nMessageType, new ArrayList(new object[] { m_oAddressPoolList[oEntry.Key] }), 0);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				this.Cursor = Cursors.Default;
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
		{
			// Other commands and non-zero targets are ignored. BeginInvoke queues the reply on the
			// control's UI thread and returns at once.
			if (target == 0 && cmd == (int)Cmds.SSCP_OperateMailBox)
				this.BeginInvoke(new SscpReceivedInvokeHandler(OperateMailBoxReceived), new object[] { arg, sSessionIp });
		}

		/// <summary>
		/// Every UMS session answers once (on its last page); then the failures are shown and the list is searched again.
		/// </summary>
		private void OperateMailBoxReceived(object arg, string sSessionIp)
		{
			SSCPOperateMailBox oResult = arg as SSCPOperateMailBox;
			// Only the last page of a reply is counted, so a multi-page reply advances the session
			// count once.
			if (oResult == null || oResult.CurrentPage != oResult.TotalPage)
				return;
			if (oResult.ResultId != 0)
			{
				if (!m_oMessageBoxHash.ContainsKey(sSessionIp))
					m_oMessageBoxHash.Add(sSessionIp, new ArrayList());
				((ArrayList)m_oMessageBoxHash[sSessionIp]).Add("" + oResult.AddressId);
			}
			// Example: with two sessions, the first final page makes the count 1 and returns; the
			// second makes it 2 and finishes the operation.
			if (++m_nClusterSeq < m_oUMSSessionHash.Count)
				return;

			foreach (DictionaryEntry oEntry in m_oUMSSessionHash)
				((SscpUmsProvider)oEntry.Value).OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
			this.Cursor = Cursors.Default;
			// The dialog gets the last reply received, all collected failures and the number of
			// addresses sent.
			if (m_oMessageBoxHash.Count > 0)
				new FailMessageBoxFrm(m_oServerNode, m_oMessageBoxHash, m_oAddressHash, oResult, m_nOperateCount).ShowDialog(this);
			// Reruns the stored search, so the list shows the state after the operation.
			LoadMailBoxList(m_sFilter);
		}
	}
}
