/*
 * Searches the directory for addresses matching the filter box and shows them according to the
 * selected tab. The Data tab lists each number with its pool name and media files. The File tab
 * builds m_oFileHash of distinct media files, then asks every connected media server for its file
 * list. Replies arrive through an SSCP event, are posted to the UI thread and merged into the
 * hash, and the list is redrawn with the holding and missing servers for each file. Synchronize
 * sends per-server requests for the selected rows, and monitor-level users get no menu for it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.ui.search;

namespace weltedex.ui.media.service
{
	/// <summary>
	/// Data: the numbers holding ring-back media files; each media server is told to take a number's
	/// file list again. File: the media files of the numbers found, which media server holds each
	/// (its file list) and which lacks it; a lacking server is told to take the file.
	/// </summary>
	public class RBTSynchronizeFrm : ContentControl, IUserLevel
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private FilterBox m_oFilterBox;
		private System.Windows.Forms.TabControl tcSync;
		private System.Windows.Forms.TabPage tpData;
		private System.Windows.Forms.TabPage tpFile;
		private CListView lvData;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chAddress;
		private System.Windows.Forms.ColumnHeader chAddressPool;
		private System.Windows.Forms.ColumnHeader chMediaFile;
		private CListView lvFile;
		private System.Windows.Forms.ColumnHeader chFileNo;
		private System.Windows.Forms.ColumnHeader chFile;
		private System.Windows.Forms.ColumnHeader chPath;
		private System.Windows.Forms.ColumnHeader chServer;
		private System.Windows.Forms.ColumnHeader chMissing;
		private System.Windows.Forms.ContextMenu cmSync;
		private System.Windows.Forms.MenuItem miSynchronize;

		/// <summary>
		/// Its DS is cast to DServer to get the directory connection, the user level and the SSCP
		/// connector.
		/// </summary>
		private MenuNode m_oServerNode;
		/// <summary>
		/// Keyed by media file name and holding UniqueFileClass values; each File-tab search
		/// rebuilds it, server replies fill it, and ShowFileList and miSynchronize read it.
		/// </summary>
		private Hashtable m_oFileHash = new Hashtable();

		public RBTSynchronizeFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.Text = "RBT Synchronize";
			// InitFilter must follow InitializeComponent, which creates m_oFilterBox; it starts
			// with the Data search because tab 0 is selected first.
			m_oFilterBox.InitFilter(m_oServerNode, FilterBox.SEARCH_MEDIA_DATA_SYNC_SEARCH);
			levelControl();
		}

		public void levelControl()
		{
			// Synchronize is the only menu item, so removing both menus lets monitor users search
			// but never send requests.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				this.lvData.ContextMenu = null;
				this.lvFile.ContextMenu = null;
			}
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
			this.tcSync = new System.Windows.Forms.TabControl();
			this.tpData = new System.Windows.Forms.TabPage();
			this.tpFile = new System.Windows.Forms.TabPage();
			this.lvData = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chAddress = new System.Windows.Forms.ColumnHeader();
			this.chAddressPool = new System.Windows.Forms.ColumnHeader();
			this.chMediaFile = new System.Windows.Forms.ColumnHeader();
			this.lvFile = new CListView();
			this.chFileNo = new System.Windows.Forms.ColumnHeader();
			this.chFile = new System.Windows.Forms.ColumnHeader();
			this.chPath = new System.Windows.Forms.ColumnHeader();
			this.chServer = new System.Windows.Forms.ColumnHeader();
			this.chMissing = new System.Windows.Forms.ColumnHeader();
			this.cmSync = new System.Windows.Forms.ContextMenu();
			this.miSynchronize = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.tcSync.SuspendLayout();
			this.tpData.SuspendLayout();
			this.tpFile.SuspendLayout();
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
			// tcSync
			//
			this.tcSync.Controls.Add(this.tpData);
			this.tcSync.Controls.Add(this.tpFile);
			this.tcSync.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcSync.Name = "tcSync";
			this.tcSync.SelectedIndex = 0;
			this.tcSync.SelectedIndexChanged += new System.EventHandler(this.tcSync_SelectedIndexChanged);
			this.tpData.Controls.Add(this.lvData);
			this.tpData.Name = "tpData";
			this.tpData.Text = "Data";
			this.tpFile.Controls.Add(this.lvFile);
			this.tpFile.Name = "tpFile";
			this.tpFile.Text = "File";
			//
			// lvData
			//
			this.lvData.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNo, this.chAddress, this.chAddressPool, this.chMediaFile });
			this.lvData.ContextMenu = this.cmSync;
			this.lvData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvData.FullRowSelect = true;
			this.lvData.GridLines = true;
			this.lvData.Name = "lvData";
			this.lvData.UseCompatibleStateImageBehavior = false;
			this.lvData.View = System.Windows.Forms.View.Details;
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			this.chAddress.Text = "Phone Number";
			this.chAddress.Width = 130;
			this.chAddressPool.Text = "Address Pool";
			this.chAddressPool.Width = 130;
			this.chMediaFile.Text = "Media Files";
			this.chMediaFile.Width = 260;
			//
			// lvFile
			//
			this.lvFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chFileNo, this.chFile, this.chPath, this.chServer, this.chMissing });
			this.lvFile.ContextMenu = this.cmSync;
			this.lvFile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFile.FullRowSelect = true;
			this.lvFile.GridLines = true;
			this.lvFile.Name = "lvFile";
			this.lvFile.UseCompatibleStateImageBehavior = false;
			this.lvFile.View = System.Windows.Forms.View.Details;
			this.chFileNo.Text = "No.";
			this.chFileNo.Width = 40;
			this.chFile.Text = "Media File";
			this.chFile.Width = 140;
			this.chPath.Text = "Path";
			this.chPath.Width = 160;
			this.chServer.Text = "Media Servers";
			this.chServer.Width = 120;
			this.chMissing.Text = "Missing On";
			this.chMissing.Width = 120;
			//
			// cmSync
			//
			this.cmSync.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.miSynchronize });
			this.miSynchronize.Index = 0;
			this.miSynchronize.Text = "Synchronize";
			this.miSynchronize.Click += new System.EventHandler(this.miSynchronize_Click);
			//
			// RBTSynchronizeFrm
			//
			this.Controls.Add(this.tcSync);
			this.Controls.Add(this.panel1);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.tcSync, 0);
			this.Name = "RBTSynchronizeFrm";
			this.Size = new System.Drawing.Size(605, 334);
			this.panel1.ResumeLayout(false);
			this.tcSync.ResumeLayout(false);
			this.tpData.ResumeLayout(false);
			this.tpFile.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void tcSync_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is Data and any other index is File; the rows already shown are not cleared
			// here.
			m_oFilterBox.InitFilter(m_oServerNode, tcSync.SelectedIndex == 0 ? FilterBox.SEARCH_MEDIA_DATA_SYNC_SEARCH : FilterBox.SEARCH_MEDIA_FILE_SYNC);
		}

		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			try
			{
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
				// Both tabs run the same search; the selected tab only decides how the entries are
				// shown.
				ArrayList arrEntries = oLdap.searchAllDirectory(e.Filter, Common.PATH_ADDRESSES);
				if (tcSync.SelectedIndex == 0)
				{
					// Pool id to pool name map; an entry whose pool id is absent from it shows an
					// empty pool cell.
					Hashtable oPoolNames = Common.GetAddressPoolList(oLdap);
					lvData.Items.Clear();
					for (int i = 0; i < arrEntries.Count; i++)
					{
						CLdapEntry oEntry = (CLdapEntry)arrEntries[i];
						// Only the pool id is optional; cmatAddressString and mdatMediaFile are
						// read unchecked, so an entry lacking either one throws into the catch
						// below.
						string sPoolId = oEntry.Attributes.ContainsKey("cmatAddrPoolId") ? ((CAttribute)oEntry.Attributes["cmatAddrPoolId"]).Value : "";
						string[] subItems = new string[4];
						subItems[0] = (i + 1).ToString();
						subItems[1] = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
						subItems[2] = oPoolNames.ContainsKey(sPoolId) ? oPoolNames[sPoolId].ToString() : "";
						// All media file values are joined with commas, for example a.wav and
						// b.wav become "a.wav,b.wav".
						subItems[3] = String.Join(",", (string[])((CAttribute)oEntry.Attributes["mdatMediaFile"]).getValues().ToArray(typeof(string)));
						lvData.Items.Add(new MnmItem(subItems, oEntry));
					}
					// Returning here keeps the File-tab steps below from running.
					return;
				}

				// Clearing first drops the files and server lists gathered by an earlier search.
				m_oFileHash.Clear();
				for (int i = 0; i < arrEntries.Count; i++)
				{
					foreach (string sFile in ((CAttribute)((CLdapEntry)arrEntries[i]).Attributes["mdatMediaFile"]).getValues())
					{
						// A file used by several numbers gets one entry, so three numbers sharing
						// x.wav give a single row.
						if (!m_oFileHash.ContainsKey(sFile))
							m_oFileHash.Add(sFile, new UniqueFileClass(sFile, sFile, "", "", ""));
					}
				}
				// This draws the files before any reply, so each connected server shows under
				// Missing On until its list arrives.
				ShowFileList();
				// Every media server answers with its file list.
				foreach (SscpMediaProvider oProvider in ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnections())
				{
					if (!oProvider.isConnected())
						continue;
					// Removing before adding keeps repeated searches from attaching the handler
					// twice, which would process every reply twice.
					oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
					oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
					// The file list comes back later through SSCPSessionEvent, not as a return
					// value.
					oProvider.SscpReqOperateFile((int)FileOperateType.FILE_OPERATE_TYPE_GET_LIST, new ArrayList(), 0);
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// After reporting the error, the node is passed to TimeoutRestart with the
				// message.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
		{
			// Only OperateFile replies with target 0 are taken; BeginInvoke runs the merge on the
			// UI thread because it changes m_oFileHash and lvFile, and the session IP identifies
			// the server.
			if (target == 0 && cmd == (int)Cmds.SSCP_OperateFile)
				this.BeginInvoke(new SscpReceivedInvokeHandler(OperateFileReceived), new object[] { arg, sSessionIp });
		}

		private void OperateFileReceived(object arg, string sSessionIp)
		{
			SSCPOperateFile oResult = arg as SSCPOperateFile;
			// A failed or unexpected reply changes nothing, so that server still shows as missing.
			if (oResult == null || oResult.ResultId != 0)
				return;
			foreach (MediaFileClass oFile in oResult.FileList)
			{
				// Files the server holds that the search did not find are ignored.
				UniqueFileClass oUnique = (UniqueFileClass)m_oFileHash[oFile.FileName];
				if (oUnique != null)
				{
					// Each replying server overwrites the path, so the last reply wins.
					oUnique.Path = oFile.FilePath;
					// The server's IP is recorded with its file id; a second reply from the same
					// server overwrites its entry.
					oUnique.ServerList[sSessionIp] = oFile.FileId;
				}
			}
			ShowFileList();
		}

		/// <summary>
		/// One row per file: the media servers that listed it, and the connected ones that did not.
		/// </summary>
		private void ShowFileList()
		{
			lvFile.Items.Clear();
			SscpMediaProvider[] oProviders = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnections();
			foreach (UniqueFileClass oFile in m_oFileHash.Values)
			{
				ArrayList oMissing = new ArrayList();
				foreach (SscpMediaProvider oProvider in oProviders)
				{
					// Reply IPs are matched against provider Host; disconnected providers are
					// never listed as missing.
					if (oProvider.isConnected() && !oFile.ServerList.ContainsKey(oProvider.Host))
						oMissing.Add(oProvider.Host);
				}
				ArrayList oHolding = new ArrayList(oFile.ServerList.Keys);
				string[] subItems = new string[5];
				// Rows are numbered 1 to n in the hash's enumeration order, which is not sorted.
				subItems[0] = (lvFile.Items.Count + 1).ToString();
				subItems[1] = oFile.FileName;
				subItems[2] = oFile.Path;
				subItems[3] = String.Join(",", (string[])oHolding.ToArray(typeof(string)));
				subItems[4] = String.Join(",", (string[])oMissing.ToArray(typeof(string)));
				MnmItem oItem = new MnmItem(subItems);
				// miSynchronize uses this Id as the key into m_oFileHash.
				oItem.Id = oFile.FileId;
				lvFile.Items.Add(oItem);
			}
		}

		/// <summary>
		/// Data: every media server takes the selected numbers' file lists again. File: each server
		/// lacking a selected file takes it.
		/// </summary>
		private void miSynchronize_Click(object sender, System.EventArgs e)
		{
			// Counts requests across all servers; for example, two connected servers and three
			// selected numbers give 6.
			int nSent = 0;
			try
			{
				SscpMediaProvider[] oProviders = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnections();
				foreach (SscpMediaProvider oProvider in oProviders)
				{
					if (!oProvider.isConnected())
						continue;
					if (tcSync.SelectedIndex == 0)
					{
						foreach (MnmItem oItem in lvData.SelectedItems)
						{
							// Every connected server is told to reload the file list of each
							// selected number, taken from its phone number column.
							oProvider.SscpReqChangeMediaServiceNotify((int)MediaServiceFileType.MEDIA_SERVICE_FILE_SYNC_FILELIST, oItem.SubItems[1].Text, 0);
							nSent++;
						}
						// Skips the File branch for this server.
						continue;
					}
					foreach (MnmItem oItem in lvFile.SelectedItems)
					{
						// Only servers not holding the file are sent it; a file held by A but not
						// B sends one request, to B.
						if (!((UniqueFileClass)m_oFileHash[oItem.Id]).ServerList.ContainsKey(oProvider.Host))
						{
							oProvider.SscpReqChangeMediaServiceNotify((int)MediaServiceFileType.MEDIA_SERVICE_FILE_SYNC, oItem.Id, 0);
							nSent++;
						}
					}
				}
				// The count is shown even when it is 0.
				MessageBox.Show(this, "Synchronize requests sent : " + nSent, "Sync", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				// Unlike a search error, a failure here is only logged and shown.
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
