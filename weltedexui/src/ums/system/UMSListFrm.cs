/*
 * Lists the unified messaging servers found in the directory and offers per-server actions through
 * a context menu; the TRACE symbol keeps the Trace.WriteLine calls compiled in. loadUMSServerList
 * searches LDAP for device entries, derives each one's name, model, IP, status and signaling port,
 * and adds one row per entry through addUMS. Later code reads rows by subitem index: 3 is the IP,
 * 4 the status and 6 the port. The delete-replication-log action sends a CLI command over each
 * selected server's SSCP connection, and oProvider_OnSscpReceived counts the replies. Both share
 * the counters, the failure text and the provider list, which are reset once the replies are
 * complete.
 */
#define TRACE

using System;
using System.Windows.Forms;
using System.Windows;
using System.Collections;
using System.ComponentModel;

using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ui;
using weltedex.ldap;
using weltedex.sscp.provider;
using weltedex.sscp.manager;
using static weltedex.debug.DebugView;
using System.Text;
using System.Diagnostics;

namespace weltedex.ui.ums.system
{
	/// <summary>
	/// Summary description for UMSListFrm.
	/// </summary>
	public class UMSListFrm : ContentControl, IUserLevel
	{
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.Windows.Forms.ContextMenuStrip cmsServiceAddress;
		private weltedex.share.control.CListView m_lvUMS;
		private System.Windows.Forms.ColumnHeader m_ColNumber;
		private System.Windows.Forms.ColumnHeader m_ColName;
		private System.Windows.Forms.ColumnHeader m_ColType;
		private System.Windows.Forms.ColumnHeader m_ColIp;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader m_ColDesc;
		private System.Windows.Forms.ColumnHeader m_ColPort;
		private System.Windows.Forms.ToolStripMenuItem miDeleteRepLog;
		private System.Windows.Forms.ToolStripMenuItem miTelnet;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		#region private variables
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Number of servers the replication-log delete command was sent to in the current round;
		/// the round ends when m_nRecvClusterCount reaches this value.
		/// </summary>
		private int m_nSendClusterCount = 0;
		/// <summary>
		/// Number of delete-command replies received in the current round.
		/// </summary>
		private int m_nRecvClusterCount = 0;
		/// <summary>
		/// Cleared whenever a delete round ends or is abandoned.
		/// </summary>
		private Hashtable m_oServerHash = new Hashtable();
		/// <summary>
		/// Providers whose OnSscpReceived event was hooked in the current round, kept so the
		/// handler can be detached once the round ends.
		/// </summary>
		private System.Collections.ArrayList m_oProviders = new ArrayList();
		/// <summary>
		/// Collects one "[Replication Server : ip]" entry per failed Result element, separated by
		/// CRLF; if it is empty at the end of a round, every server succeeded.
		/// </summary>
		private StringBuilder oSbFailMessage = new StringBuilder();

		/// <summary>
		/// Last sort direction applied by a column click; it starts as None, which is handled like
		/// Ascending, so the first click sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;
		/// <summary>
		/// Node whose DS, cast to DServer, supplies the user level, the LDAP access and the SSCP
		/// connections used throughout.
		/// </summary>
		private MenuNode m_oServerNode;
		private bool m_bIsDisable = false;
		#endregion private variables

		/// <summary>
		/// Disposes the designer container, and with it the context menu, before base cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support. Do not change the
		/// contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsServiceAddress = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.miDeleteRepLog = new System.Windows.Forms.ToolStripMenuItem();
			this.m_lvUMS = new weltedex.share.control.CListView();
			this.m_ColNumber = new System.Windows.Forms.ColumnHeader();
			this.m_ColName = new System.Windows.Forms.ColumnHeader();
			this.m_ColType = new System.Windows.Forms.ColumnHeader();
			this.m_ColIp = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.m_ColDesc = new System.Windows.Forms.ColumnHeader();
			this.m_ColPort = new System.Windows.Forms.ColumnHeader();
			this.cmsServiceAddress.SuspendLayout();
			this.SuspendLayout();
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.miRefresh.Size = new System.Drawing.Size(202, 22);
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// cmsServiceAddress
			// 
			this.cmsServiceAddress.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.cmsServiceAddress.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTelnet,
            this.miRefresh,
            this.toolStripSeparator1,
            this.miProperties,
            this.miDeleteRepLog});
			this.cmsServiceAddress.Name = "cmsDirectory";
			this.cmsServiceAddress.Size = new System.Drawing.Size(203, 120);
			// 
			// miTelnet
			// 
			this.miTelnet.Name = "miTelnet";
			this.miTelnet.Size = new System.Drawing.Size(202, 22);
			this.miTelnet.Text = "Telnet";
			this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(199, 6);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(202, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// miDeleteRepLog
			// 
			this.miDeleteRepLog.Name = "miDeleteRepLog";
			this.miDeleteRepLog.Size = new System.Drawing.Size(202, 22);
			this.miDeleteRepLog.Text = "Delete Replication Log";
			this.miDeleteRepLog.Click += new System.EventHandler(this.miDeleteRepLog_Click);
			this.miDeleteRepLog.Visible = false;
			// 
			// m_lvUMS
			// 
			this.m_lvUMS.BackColor = System.Drawing.SystemColors.Window;
			this.m_lvUMS.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvUMS.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColNumber,
            this.m_ColName,
            this.m_ColType,
            this.m_ColIp,
            this.chStatus,
            this.m_ColDesc,
            this.m_ColPort});
			this.m_lvUMS.ContextMenuStrip = this.cmsServiceAddress;
			this.m_lvUMS.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvUMS.FullRowSelect = true;
			this.m_lvUMS.GridLines = true;
			this.m_lvUMS.IsSubItemNotChanged = false;
			this.m_lvUMS.Location = new System.Drawing.Point(0, 26);
			this.m_lvUMS.MultiSelect = false;
			this.m_lvUMS.Name = "m_lvUMS";
			this.m_lvUMS.Size = new System.Drawing.Size(595, 413);
			this.m_lvUMS.TabIndex = 3;
			this.m_lvUMS.UseCompatibleStateImageBehavior = false;
			this.m_lvUMS.View = System.Windows.Forms.View.Details;
			this.m_lvUMS.DoubleClick += new System.EventHandler(this.m_lvUMS_DoubleClick);
			// 
			// m_ColNumber
			// 
			this.m_ColNumber.Text = "No.";
			this.m_ColNumber.Width = 40;
			// 
			// m_ColName
			// 
			this.m_ColName.Text = "Name";
			this.m_ColName.Width = 133;
			// 
			// m_ColType
			// 
			this.m_ColType.Text = "Model";
			this.m_ColType.Width = 90;
			// 
			// m_ColIp
			// 
			this.m_ColIp.Text = "IP";
			this.m_ColIp.Width = 150;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 80;
			// 
			// m_ColDesc
			// 
			this.m_ColDesc.Text = "Description";
			this.m_ColDesc.Width = 190;
			// 
			// m_ColPort
			// 
			this.m_ColPort.Text = "Port";
			this.m_ColPort.Width = 0;
			// 
			// UMSListFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lvUMS);
			this.Name = "UMSListFrm";
			this.Size = new System.Drawing.Size(595, 439);
			this.Controls.SetChildIndex(this.m_lvUMS, 0);
			this.cmsServiceAddress.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Unified Messaging Servers"; 
		}

		#region public methods
		/// <summary>
		/// The designer layout must run before levelControl, because levelControl removes the
		/// context menu that InitializeComponent attaches; the node must be stored first because
		/// levelControl reads its user level.
		/// </summary>
		public UMSListFrm(MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_oServerNode = oServerNode;
			
			initComponent();

			m_oSorting = SortOrder.None;

			levelControl();
		}

		public void levelControl()
		{
			// Monitor-level users lose every right-click action (telnet, refresh, properties,
			// delete log); the double-click properties dialog still works.
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				m_lvUMS.ContextMenu = null;
				m_lvUMS.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Filters SSCP session events: an event is handled only when target is 0 and the request
		/// message is non-null, and only GetSystemInfo is dispatched. Any exception is logged and
		/// then rethrown to the caller.
		/// </summary>
		private void SSCPSessionEvent(int cmd, int cmdType, UInt32 target, object requestMsg, object arg, string sSessionIp)
		{
			try
			{
				Cmds eRecvCmd = (Cmds)cmd;

				Trace.WriteLine("===========================================================================================");
				Trace.WriteLine(string.Format("===== Session Event cmd[{0}][{1}] cmdType[{2}] target[{3}]", cmd, eRecvCmd.ToString(), cmdType, target));
				Trace.WriteLine("===========================================================================================");
						
				// For example, an event with target 5 is logged as unmatched and dropped.
				if(target != 0)
				{
					Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
					return;
				}

				//로직 시작!
				if(requestMsg == null)	//요청메시지가 null이면 이벤트 처리하지 않음
				{
					return;
				}

				switch(cmd)
				{
					case (int)Cmds.SSCP_GetSystemInfo :
						Event_SSCP_GetSystemInfo(arg, sSessionIp);
						break;
				}
			}
			catch(Exception oException)
			{
				Trace.WriteLine(oException.StackTrace);
				throw oException;
			}
		}

		/// <summary>
		/// Updates the Status column of every row whose IP text equals the session IP. Status 1
		/// becomes "In Service", status 2 becomes "Out of Service", and any other value leaves the
		/// cell unchanged. A non-zero ResultId shows a warning instead, and an argument that is not
		/// an SSCPGetSystemInfo is ignored.
		/// </summary>
		public void Event_SSCP_GetSystemInfo(object argument, string sSessionIp)
		{
			SSCPGetSystemInfo oInfoArg = argument as SSCPGetSystemInfo;
			if(oInfoArg == null)
			{
				Trace.WriteLine("인자값없음! 이벤트 무시");
				return;
			}

			if(oInfoArg.ResultId == 0)
			{
				for(int nIndex = 0; nIndex < m_lvUMS.Items.Count; nIndex++)
				{
					MnmItem xItem = (MnmItem)m_lvUMS.Items[nIndex];
					if(xItem.SubItems[3].Text.CompareTo(sSessionIp) == 0)
					{
						if(oInfoArg.Status == 1)
						{
							xItem.SubItems[4].Text = "In Service";
						}
						else if(oInfoArg.Status == 2)
						{
							xItem.SubItems[4].Text = "Out of Service";
						}
					}	// if(xItem.SubItems[3].Text.CompareTo(sSessionIp) == 0)
				}	// for

				Trace.WriteLine("SSCP GetSystemInfo 성공! resultCode[" + oInfoArg.ResultId + "]");
			}
			else
			{
				Trace.WriteLine("SSCP GetSystemInfo 실패! resultCode[" + oInfoArg.ResultId + "]");
				MessageBox.Show("SSCP GetSystemInfo failed!", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}	// if(oInfoArg.ResultId == 0)
		}	//Event_SSCP_GetSystemInfo()

		/// <summary>
		/// Rebuilds the list from scratch. A NullReferenceException is only logged, leaving
		/// whatever rows were added so far. Any other failure is shown to the user and passed to
		/// TimeoutRestart.
		/// </summary>
		public void loadUMSServerList()
		{
			try
			{
				m_lvUMS.Items.Clear();
				StringBuilder oFilter = new StringBuilder();
				// Produces the filter "(&(apatModelT=13)(objectClass=apocDevice))", searched under
				// the devices base DN.
				oFilter.AppendFormat("(&(apatModelT={0})(objectClass=apocDevice))", 13);
				ArrayList oServers = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(oFilter.ToString(), Common.GetSearchBaseDnText(Common.PATH_DEVICES));

				oFilter = null;

				// One array is refilled for every entry and handed to addUMS; its slot order
				// matches the column order No., Name, Model, IP, Status, Description, Port.
				string[] aDeviceProp = new string[7];
				int nNum;
				string sName, sModel;
				int nStatus;
				string sDescription;
				string sIp;
				string sTag = "";
				string sPort;
				int nPort = 100;

				for (int nCount = 0; nCount < oServers.Count; nCount++)
				{
					CLdapEntry oEntry = (CLdapEntry)oServers[nCount];

					sName = ""; 
					sModel = "";
					nStatus = 0;
					sDescription = ""; 
					sIp = "";
					sPort = "";
					// Row numbers are 1-based, so the third entry is shown as "3".
					nNum = nCount + 1;
					if(oEntry.Attributes.ContainsKey("apatTag"))
					{
						sTag = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("cn"))
					{
						sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("apatModel"))
					{
						sModel = Common.GetParsedRdnValue(Common.GetRdnText(((CAttribute)oEntry.Attributes["apatModel"]).Value));
					}

					if(oEntry.Attributes.ContainsKey("description"))
					{
						sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;
					}

					// The IPv4 attribute wins; the IPv6 attribute is used only when no IPv4
					// attribute exists, and with neither the IP stays empty.
					if(oEntry.Attributes.ContainsKey("apatIpAddress"))
					{
						sIp = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
					}
					else if(oEntry.Attributes.ContainsKey("apatIp6Address"))
					{
						sIp = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
					}

					// Without a profile reference the status stays "Unknown". If the referenced
					// profile sets apatServiceEnable to "FALSE", the row shows the disabled-state
					// string; otherwise the live status is looked up by IP.
					string sStatus = "Unknown";
					if(oEntry.Attributes.ContainsKey("umatProfileRef"))
					{
						string sPerformance = ((CAttribute)oEntry.Attributes["umatProfileRef"]).Value;
						Hashtable htTemp = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPerformance);
						if(htTemp.ContainsKey("apatServiceEnable"))
						{
							if(((CAttribute)htTemp["apatServiceEnable"]).Value.CompareTo("FALSE") == 0)
							{
								sStatus = Common.GetServerStateString(Common.SERVER_STATE_DISABLE);
							}
							else
							{
								sStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_UMS_SERVER, sIp);
							}
						}
						else
						{
							sStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_UMS_SERVER, sIp);
						}

						// The port comes only from the profile's apatSigPort, so entries without a
						// profile get an empty Port cell.
						if(htTemp.ContainsKey("apatSigPort"))
						{
							sPort = ((CAttribute)htTemp["apatSigPort"]).Value;
						}
					}	//	if(oEntry.Attributes.ContainsKey("umatProfileRef"))

					oEntry.m_nEntryType = 4;
					aDeviceProp[0] = nNum.ToString(); 
					aDeviceProp[1] = sName; 
					aDeviceProp[2] = sModel;
					aDeviceProp[3] = sIp;
					aDeviceProp[4] = sStatus; 
					aDeviceProp[5] = sDescription; 
					aDeviceProp[6] = sPort;
					addUMS(aDeviceProp, oEntry, sTag);
				}	//for(int nCount = 0; nCount < oServers.Count; nCount++)
			}
			catch(System.NullReferenceException oNullEx)
			{
				weltedex.debug.DebugView.Debug.println(oNullEx.ToString());
			}
			catch(Exception oEx)
			{
				weltedex.debug.DebugView.Debug.println(oEx.ToString());
				MessageBox.Show(this, oEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, oEx.Message);
			}
		}

		/// <summary>
		/// Requests system info from each listed server over its SSCP connection, looked up by the
		/// IP column; rows with no connection are skipped.
		/// </summary>
		private void GetDeviceStatus()
		{
			for(int nIndex = 0; nIndex < m_lvUMS.Items.Count; nIndex++)
			{
				MnmItem xItem = (MnmItem)m_lvUMS.Items[nIndex];
				string sIp = xItem.SubItems[3].Text;				
				string sPort = xItem.SubItems[6].Text;

				SscpUmsProvider xTempProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(sIp);
				if(xTempProvider != null)
				{
					SscpProvider xProvider = xTempProvider;
					xProvider.SscpReqSystemInfo(2);
				}
			}	// for i
		}	// GetDeviceStatus()

		/// <summary>
		/// Wraps the values and the LDAP entry in an MnmItem tagged with the entry's apatTag value,
		/// so later handlers can reach the entry's DN.
		/// </summary>
		public void addUMS(string[] aProp, CLdapEntry oEntry, string sTag)
		{
			MnmItem lvi = new MnmItem(aProp, oEntry);
			lvi.Id = sTag;
			m_lvUMS.Items.Add(lvi);
		}

		/// <summary>
		/// Each click flips the direction between descending and ascending for the clicked column.
		/// Column 0 is compared numerically, so row "10" sorts after "9" rather than after "1".
		/// </summary>
		private void m_lvUMS_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer lvComparer = new ListViewItemComparer(e.Column);
			if(e.Column == 0)
				lvComparer.bNumeric = true;
			switch(m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					lvComparer.SortingType = SortOrder.Descending;
					m_lvUMS.ListViewItemSorter = lvComparer;
					m_lvUMS.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				
				case SortOrder.Descending:
					lvComparer.SortingType = SortOrder.Ascending;
					m_lvUMS.ListViewItemSorter = lvComparer;
					m_lvUMS.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		public ListView GetListControl()
		{
			return m_lvUMS;
		}

		#endregion public methods

		#region events
		/// <summary>
		/// Unregisters this list from the node's form registry so the form is no longer tracked
		/// after closing.
		/// </summary>
		private void UMSListFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveUMSListFrm();
			}
		}

		/// <summary>
		/// Opens the UMS properties dialog modally for the first selected row, identified by its
		/// LDAP entry DN; errors are shown as a warning and logged.
		/// </summary>
		private void m_lvUMS_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				if(m_lvUMS.SelectedItems.Count > 0)
				{
					MnmItem selItem = (MnmItem)m_lvUMS.SelectedItems[0];
					string sTag = "";
					string sSrvId = "";
					weltedex.ui.device.prop.ServerPropertiesFrm propFrm = new weltedex.ui.device.prop.ServerPropertiesFrm(m_oServerNode, selItem.Entry.getDn(), ModelType.mtUms);
					propFrm.ShowDialog(this);
				}
			}
			catch(Exception oException)
			{
				MessageBox.Show(oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.debug.DebugView.Debug.println(oException.ToString());
			}
		}

		/// <summary>
		/// Also reached with F5; re-reads every server from the directory.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			loadUMSServerList();
		}

		/// <summary>
		/// 2008.04.07 로그삭제
		/// </summary>
		private void miDeleteRepLog_Click(object sender, EventArgs e)
		{
			// The list does not allow multi-select, so at most one server is processed. If a
			// server has no live connection, the round is abandoned: the counters and provider
			// list are reset, a message is shown, and the loop stops.
			if(m_lvUMS.SelectedItems.Count > 0)
			{
				for(int nIndex = 0; nIndex < m_lvUMS.SelectedItems.Count; nIndex++)
				{
					MnmItem oUMS = (MnmItem)m_lvUMS.SelectedItems[nIndex];
					string sIp = oUMS.SubItems[3].Text;				

					SscpUmsProvider xProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(sIp);
					if(xProvider != null)
					{
						// The handler is attached before the command is sent so that the reply has
						// a receiver when it arrives.
						xProvider.OnSscpReceived += new SscpReceivedHandler(oProvider_OnSscpReceived);
					}
					m_oProviders.Add(xProvider);

					if(xProvider != null && xProvider.isConnected())
					{
						m_nSendClusterCount++;
						xProvider.beginSendCli("replication del logfile xml");
					}
					else
					{
						m_nSendClusterCount = 0;
						m_oProviders.Clear();
						MessageBox.Show(this, "Can't connect ums server.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Handles only CLI replies whose command text contains the delete command. Each such reply
		/// increments the receive count. An "Unknown command" reply ends the round at once.
		/// Otherwise the reply is parsed as XML, and each Result element whose name attribute is
		/// not "success" adds the session IP to the failure text. When the received count equals
		/// the sent count, one summary message is shown, the shared state is reset and the handlers
		/// are detached. For example, with two servers, the first reply gives counts 1 of 2 and the
		/// round waits; the second gives 2 of 2 and the summary appears.
		/// </summary>
		private void oProvider_OnSscpReceived(int nCommandId, int nCommandType, UInt32 nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			try
			{
				switch(nCommandId)
				{
					case (int)Cmds.SSCP_CLI :
						SscpCliResult result = (SscpCliResult)arg;
						// Restores the normal cursor whenever a CLI reply arrives.
						this.Cursor = Cursors.Default;
							
						if( result.Cli.IndexOf("replication del logfile xml") != -1)
						{
							m_nRecvClusterCount++;

							if(result.ResultText.Contains("Unknown command"))
							{
								MessageBox.Show(this, "Not exist replication function in internal server.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
								m_oServerHash.Clear();
								oSbFailMessage.Remove(0, oSbFailMessage.Length);
								m_nSendClusterCount = 0;
								m_nRecvClusterCount = 0;
								
								//이벤트 연결해제
								for(int nIndex = 0; nIndex < m_oProviders.Count; nIndex++)
								{
									SscpUmsProvider xProvider = (SscpUmsProvider)m_oProviders[nIndex];
									xProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
								}

								m_oProviders.Clear();
								break;
							}

							// A reply that is not valid XML throws here; the outer catch only logs
							// it, so that reply is counted but contributes no success or failure
							// entry.
							System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
							xmlDoc.LoadXml(result.ResultText);
							System.Xml.XmlNodeList xnl = xmlDoc.GetElementsByTagName("Result");

							for(int i=0; i<xnl.Count; i++)
							{
								System.Xml.XmlNode node = xnl.Item(i);
								System.Xml.XmlAttribute prop = (System.Xml.XmlAttribute)node.Attributes.GetNamedItem("name");
								string sAttr = prop.Value;
								if(sAttr.CompareTo("success") != 0)
								{
									if(oSbFailMessage.Length == 0)
									{
										oSbFailMessage.Append("[Replication Server : " + sSessionIp + "]");
									}
									else
									{
										oSbFailMessage.Append("\r\n[Replication Server : " + sSessionIp + "]");
									}
								}

								// The summary and reset happen only after the last expected reply
								// has been counted.
								if(m_nSendClusterCount == m_nRecvClusterCount)
								{
									if(oSbFailMessage.Length == 0)
									{
										MessageBox.Show(this, "Delete replication log successfully.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
									}
									else
									{
										MessageBox.Show(this, "Failed delete replication log.\r\n" + oSbFailMessage.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}

									m_oServerHash.Clear();
									oSbFailMessage.Remove(0, oSbFailMessage.Length);
									m_nSendClusterCount = 0;
									m_nRecvClusterCount = 0;

									//이벤트 연결해제
									for(int nIndex = 0; nIndex < m_oProviders.Count; nIndex++)
									{
										SscpUmsProvider xProvider = (SscpUmsProvider)m_oProviders[nIndex];
										xProvider.OnSscpReceived -= new SscpReceivedHandler(oProvider_OnSscpReceived);
									}

									m_oProviders.Clear();
								}
							}
						}
						break;
				}
			}
			catch(Exception oException)
			{
				weltedex.debug.DebugView.Debug.println(oException.ToString());
			}
		}

		/// <summary>
		/// 2008.10.08
		/// ums프로파일 Telnet
		/// </summary>
		private void miTelnet_Click(object sender, System.EventArgs e)
		{
			// Launches the system telnet client through the shell with the selected row's IP as
			// its argument; launch failures are shown in an error box.
			if(m_lvUMS.SelectedItems.Count == 0)
			{
				return;
			}
			MnmItem itemUMS = (MnmItem)m_lvUMS.SelectedItems[0];
			if(itemUMS != null)
			{
				string sIp = itemUMS.SubItems[3].Text;
				
				try
				{
					ProcessStartInfo psi = new ProcessStartInfo("telnet.exe");
					psi.UseShellExecute = true;
					psi.Arguments = sIp;
					System.Diagnostics.Process.Start(psi);
				}
				catch(Exception exception)
				{
					MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// 2009.07.25
		/// ums의 properties
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The wait cursor covers construction of the properties dialog, and the finally
				// block restores the default cursor even when the dialog fails to open.
				this.Cursor = Cursors.WaitCursor;

				MnmItem itemMailSrv = (MnmItem)m_lvUMS.SelectedItems[0];
				weltedex.ui.device.prop.ServerPropertiesFrm propFrm = new weltedex.ui.device.prop.ServerPropertiesFrm(m_oServerNode, itemMailSrv.Entry.getDn(), ModelType.mtUms);
				propFrm.ShowDialog(this);
			}
			catch(Exception oException)
			{
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion events
	}
}
