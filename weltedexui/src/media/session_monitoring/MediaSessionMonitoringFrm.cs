/*
 * Shows the live sessions of every media server found in the directory, one tab and list per
 * server address. The constructor builds the tabs from an LDAP search, then starts a background
 * thread that, every 10 seconds, makes sure each address has a connected SscpMediaProvider and
 * sends it a GetMediaSessionInfo request. Replies come back as provider events on another thread
 * and are moved to the UI thread before they refill the matching list. m_oListHash is written only
 * while the tabs are built; m_oProviderHash is filled by the polling thread and emptied of
 * listeners by Dispose.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using static weltedex.debug.DebugView;

namespace weltedex.ui.media.session_monitoring
{
	/// <summary>
	/// Sessions of the media servers (apatModelT 12): one tab per server, listing what its
	/// GetMediaSessionInfo reply reports (ring-back, music on hold, caller id, announcement and
	/// UMS sessions), asked again every 10 seconds.
	/// </summary>
	public class MediaSessionMonitoringFrm : weltedex.share.control.ContentControl
	{
		private MenuNode m_oServerNode;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.Label lbStatus;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Server address → its session list, and → the provider this form listens to.
		/// </summary>
		private Hashtable m_oListHash = new Hashtable();
		/// <summary>
		/// Filled only by Execute; an address has no entry here until a provider for it is first
		/// obtained.
		/// </summary>
		private Hashtable m_oProviderHash = new Hashtable();
		private Thread m_oThread;

		public MediaSessionMonitoringFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();

			this.Text = "Media Session Monitoring";
			// The tabs and m_oListHash are complete before the thread starts, so the first polling
			// round already covers every server.
			this.loadMediaServer();

			m_oThread = new Thread(new ThreadStart(Execute));
			// A background thread does not keep the process alive once the UI closes.
			m_oThread.IsBackground = true;
			m_oThread.Name = "Media session monitoring";
			m_oThread.Start();
		}

		private void loadMediaServer()
		{
			string filter = "(&(objectClass=apocDevice)(apatModelT=" + Common.AP_MODEL_MEDIA_SERVER + "))";
			ArrayList arrList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICES);

			for (int i = 0; i < arrList.Count; ++i)
			{
				CLdapEntry srcEntry = (CLdapEntry)arrList[i];
				string sIpAddress = "";
				// The IPv4 attribute wins when both are present; an entry with neither gets no
				// tab.
				if (srcEntry.Attributes.ContainsKey("apatIpAddress"))
					sIpAddress = ((CAttribute)srcEntry.Attributes["apatIpAddress"]).Value;
				else if (srcEntry.Attributes.ContainsKey("apatIp6Address"))
					sIpAddress = ((CAttribute)srcEntry.Attributes["apatIp6Address"]).Value;
				// A second entry with the same address is skipped, so each address has exactly one
				// tab and one key in m_oListHash.
				if (sIpAddress == "" || m_oListHash.ContainsKey(sIpAddress))
					continue;

				ListView lvSession = new ListView();
				lvSession.Dock = DockStyle.Fill;
				lvSession.FullRowSelect = true;
				lvSession.GridLines = true;
				lvSession.View = View.Details;
				lvSession.Columns.Add("Id", 60, HorizontalAlignment.Left);
				lvSession.Columns.Add("Type", 90, HorizontalAlignment.Left);
				lvSession.Columns.Add("Start Time", 130, HorizontalAlignment.Left);
				lvSession.Columns.Add("Duration", 60, HorizontalAlignment.Right);
				lvSession.Columns.Add("Source", 110, HorizontalAlignment.Left);
				lvSession.Columns.Add("Destination", 110, HorizontalAlignment.Left);
				lvSession.Columns.Add("Destination IP", 110, HorizontalAlignment.Left);
				lvSession.Columns.Add("File", 140, HorizontalAlignment.Left);

				TabPage oTabPage = new TabPage(sIpAddress);
				oTabPage.Controls.Add(lvSession);
				this.tabControl.TabPages.Add(oTabPage);
				m_oListHash.Add(sIpAddress, lvSession);
				// Hidden only once at least one tab exists; with no servers the label stays on top
				// of the empty tab control.
				lbStatus.Visible = false;
			}
		}

		/// <summary>
		/// Asks every server for its sessions; a server not connected yet is tried again on the
		/// next round.
		/// </summary>
		private void Execute()
		{
			while (true)
			{
				// Iterates a copy of the keys, so the loop never enumerates the live table.
				foreach (string sIpAddress in new ArrayList(m_oListHash.Keys))
				{
					try
					{
						SscpMediaProvider oProvider = m_oProviderHash[sIpAddress] as SscpMediaProvider;
						if (oProvider == null || !oProvider.isConnected())
						{
							oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnection(sIpAddress);
							if (oProvider == null)
								continue;
							// One provider object can come back for several addresses or on
							// reconnect; subscribing only when it is not already stored keeps each
							// reply from being handled twice.
							if (!m_oProviderHash.ContainsValue(oProvider))
								oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
							m_oProviderHash[sIpAddress] = oProvider;
						}
						// Checked again because a freshly fetched provider may still be
						// disconnected; it is then retried on the next round.
						if (oProvider.isConnected())
							oProvider.SscpReqGetMediaSessionInfo(1, 0);
					}
					catch (Exception e)
					{
						// One failing server is logged and the loop goes on to the next address.
						Debug.println("[media] MediaSessionMonitoringFrm.Execute() -> " + e.ToString());
					}
				}
				// 10000 ms, so each server is asked about every 10 seconds plus the time the round
				// took.
				Thread.Sleep(10000);
			}
		}

		void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			// Other commands from the same provider are ignored, and replies arriving after
			// disposal are dropped.
			if (nCommandId != (int)Cmds.SSCP_GetMediaSessionInfo || this.IsDisposed)
				return;
			// The event runs on a provider thread; BeginInvoke re-enters this handler on the UI
			// thread, where InvokeRequired is false and the list is updated.
			if (this.InvokeRequired)
				this.BeginInvoke(new SscpReceivedHandler(m_oProvider_OnSscpReceived), new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp });
			else
				updateSessionList(arg as SSCPGetMediaSessionInfo, sSessionIp);
		}

		/// <summary>
		/// The first page of a reply replaces the server's list, the later pages add to it.
		/// </summary>
		private void updateSessionList(SSCPGetMediaSessionInfo oResult, string sSessionIp)
		{
			ListView lvSession = m_oListHash[sSessionIp] as ListView;
			// The reply is matched to its tab by sSessionIp, which must equal the address used as
			// the tab key; failed replies (ResultId not 0) leave the list as it was.
			if (oResult == null || lvSession == null || oResult.ResultId != 0)
				return;

			lvSession.BeginUpdate();
			// Example: page 1 with 3 RBT and 2 MoH sessions gives 5 rows; a following page 2 with
			// 4 UMS sessions makes 9.
			if (oResult.CurrentPage <= 1)
				lvSession.Items.Clear();
			addSessions(lvSession, oResult.RBTList, "RBT");
			addSessions(lvSession, oResult.MoHList, "MoH");
			addSessions(lvSession, oResult.CIDList, "Caller ID");
			addSessions(lvSession, oResult.AnnoList, "Announcement");
			addSessions(lvSession, oResult.UMSList, "UMS");
			lvSession.EndUpdate();
		}

		private void addSessions(ListView lvSession, ArrayList oSessionList, string sType)
		{
			foreach (SessionClass oSession in oSessionList)
			{
				// Cell order follows the eight columns added in loadMediaServer; sType fills the
				// Type column.
				lvSession.Items.Add(new ListViewItem(new string[] { oSession.Id, sType, oSession.StartTime, oSession.Duration.ToString(),
					oSession.SrcAddress, oSession.DestAddress, oSession.DestIpAddress, oSession.FileName }));
			}
		}

		/// <summary>
		/// Stops asking and stops listening to the providers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_oThread != null && m_oThread.IsAlive)
			{
				// The polling thread is stopped first so it sends no further requests while the
				// listeners are removed.
				m_oThread.Abort();
				m_oThread = null;
			}
			foreach (SscpMediaProvider oProvider in m_oProviderHash.Values)
			{
				// A new delegate for the same method and target equals the subscribed one, so this
				// removes the listener the provider holds.
				oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.lbStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 28);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(621, 425);
			this.tabControl.TabIndex = 3;
			// 
			// lbStatus
			// 
			this.lbStatus.BackColor = System.Drawing.Color.Transparent;
			this.lbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbStatus.Location = new System.Drawing.Point(0, 28);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(621, 425);
			this.lbStatus.TabIndex = 4;
			this.lbStatus.Text = "Media server is not exist!";
			this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MediaSessionMonitoringFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lbStatus);
			this.Controls.Add(this.tabControl);
			this.Name = "MediaSessionMonitoringFrm";
			this.Size = new System.Drawing.Size(621, 453);
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.Controls.SetChildIndex(this.lbStatus, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
