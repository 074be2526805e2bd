/*
 * Lists every phone number entry that has a mail path, with its address pool name, and opens the
 * mail list of a chosen number on the UMS session of its pool. Rows are loaded in the constructor
 * and again on Refresh or F5. Double-click and the Mail List menu item share one handler. That
 * handler finds the pool's UMS server address, takes that server's SSCP connection and shows the
 * mail list dialog modally.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.provider;

namespace weltedex.ui.ums.service
{
	public class UnifiedMessageBoxFrm : ContentControl
	{
		private System.ComponentModel.IContainer components = null;
		private CListView lvMailBox;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chAddress;
		private System.Windows.Forms.ColumnHeader chAddressPool;
		private System.Windows.Forms.ColumnHeader chMailPath;
		private System.Windows.Forms.ContextMenu cmMailBox;
		private System.Windows.Forms.MenuItem miMailList;
		private System.Windows.Forms.MenuItem miRefresh;
		private MenuNode m_oServerNode;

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
			this.lvMailBox = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chAddress = new System.Windows.Forms.ColumnHeader();
			this.chAddressPool = new System.Windows.Forms.ColumnHeader();
			this.chMailPath = new System.Windows.Forms.ColumnHeader();
			this.cmMailBox = new System.Windows.Forms.ContextMenu();
			this.miMailList = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			//
			// lvMailBox
			//
			this.lvMailBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvMailBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNo, this.chAddress, this.chAddressPool, this.chMailPath });
			this.lvMailBox.ContextMenu = this.cmMailBox;
			this.lvMailBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMailBox.FullRowSelect = true;
			this.lvMailBox.GridLines = true;
			this.lvMailBox.MultiSelect = false;
			this.lvMailBox.Name = "lvMailBox";
			this.lvMailBox.Size = new System.Drawing.Size(605, 334);
			this.lvMailBox.TabIndex = 6;
			this.lvMailBox.UseCompatibleStateImageBehavior = false;
			this.lvMailBox.View = System.Windows.Forms.View.Details;
			this.lvMailBox.DoubleClick += new System.EventHandler(this.miMailList_Click);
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
			this.cmMailBox.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miMailList, this.miRefresh });
			this.miMailList.Index = 0;
			this.miMailList.Text = "Mail List";
			this.miMailList.Click += new System.EventHandler(this.miMailList_Click);
			this.miRefresh.Index = 1;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			//
			// UnifiedMessageBoxFrm
			//
			this.Controls.Add(this.lvMailBox);
			this.Controls.SetChildIndex(this.lvMailBox, 0);
			this.Name = "UnifiedMessageBoxFrm";
			this.Size = new System.Drawing.Size(605, 334);
			this.ResumeLayout(false);
		}

		public UnifiedMessageBoxFrm(MenuNode oServerNode)
		{
			// InitializeComponent runs first so the monitor-level check can remove the context
			// menu it assigns, and so the list exists before it is loaded.
			InitializeComponent();
			m_oServerNode = oServerNode;
			this.Text = "Unified Message Boxes";
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
				this.lvMailBox.ContextMenu = null;
			LoadMailBoxList();
		}

		/// <summary>
		/// One row per number with a mail box; the address pool column names the pool whose UMS cluster keeps it.
		/// </summary>
		public void LoadMailBoxList()
		{
			this.lvMailBox.Items.Clear();
			try
			{
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
				Hashtable oPoolNames = Common.GetAddressPoolList(oLdap);

				// The filter requires umatMailPath, so the mail path column is read without a
				// check. cmatAddressString and cmatTag are read the same way, so an entry lacking
				// one throws and keeps the rows already added.
				ArrayList arrEntries = oLdap.searchAllDirectory("(&(umatMailPath=*)(objectClass=umocMailAddr))", Common.GetSearchBaseDnText(Common.PATH_PHONE_NUM));
				for (int i = 0; i < arrEntries.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrEntries[i];
					// A missing or unknown pool id leaves the pool column empty, and such a row
					// later finds no UMS server.
					string sPoolId = oEntry.Attributes.ContainsKey("cmatAddrPoolId") ? ((CAttribute)oEntry.Attributes["cmatAddrPoolId"]).Value : "";
					string[] subItems = new string[4];
					subItems[0] = (i + 1).ToString();
					subItems[1] = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					subItems[2] = oPoolNames.ContainsKey(sPoolId) ? oPoolNames[sPoolId].ToString() : "";
					subItems[3] = ((CAttribute)oEntry.Attributes["umatMailPath"]).Value;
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
		/// The mails are asked from the UMS server of the number's address pool (its UMS cluster's first server).
		/// </summary>
		private void miMailList_Click(object sender, System.EventArgs e)
		{
			if (this.lvMailBox.SelectedItems.Count == 0)
				return;
			// MultiSelect is off, so the first selected item is the only one.
			MnmItem oItem = (MnmItem)this.lvMailBox.SelectedItems[0];
			try
			{
				SscpKey oKey = Common.GetUMSIpForAddressPoolName(m_oServerNode, oItem.SubItems[2].Text);
				// Having no server for the pool and having no connection to that server both end
				// in the same error message.
				SscpUmsProvider oProvider = (oKey == null) ? null : ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(oKey.ServerIp);
				if (oProvider == null)
					throw new Exception("UMS session not found!");
				// Passes the provider, the address id (cmatTag) and the phone number; the modal
				// dialog blocks this form until it closes.
				new MailListFrm(m_oServerNode, oProvider, oItem.Id, oItem.SubItems[1].Text).ShowDialog(this);
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadMailBoxList();
		}
	}
}
