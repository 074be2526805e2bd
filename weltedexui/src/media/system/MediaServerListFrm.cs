/*
 * Shows the media server devices found in the LDAP directory as rows in a detail list view and
 * offers refresh, telnet and properties actions on the selected row. loadMediaServerList runs one
 * directory search, reads each entry's attributes and its referenced profile to work out the
 * status and port, and adds each row through addMediaServer, which keeps the LDAP entry on the
 * row. SSCP GetSystemInfo replies update the Status cell of every row whose IP cell matches the
 * session IP. The handlers find their data by fixed sub-item positions: 3 is IP, 4 is status and 6
 * is port. Monitor-level users get no context menu.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using weltedex.share;
using weltedex.comm;
using weltedex.ui;
using weltedex.ui.media.system;
using weltedex.ui.device.prop;
using weltedex.ldap;

using System.ComponentModel;

using static weltedex.debug.DebugView;
using weltedex.debug;

using weltedex.sscp;
using weltedex.sscp.manager;
using weltedex.sscp.provider;


namespace weltedex.ui.media.system
{
	/// <summary>
	/// Summary description for MediaServerListFrm.
	/// </summary>
	public class MediaServerListFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		/// <summary>
		/// Owns the context menu strip, which is created with this container, so Dispose releases
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ContextMenuStrip	cmsServiceAddress;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		/// <summary>
		/// Column order is fixed as No., Name, Model, IP, Status, Description, Port, and the code
		/// reads cells by these indices, so reordering the columns breaks the status update, telnet
		/// and device query.
		/// </summary>
		private weltedex.share.control.CListView m_lvMediaServer;
		private System.Windows.Forms.ColumnHeader	m_ColNumber;
		private System.Windows.Forms.ColumnHeader	m_ColName;
		private System.Windows.Forms.ColumnHeader	m_ColType;
		private System.Windows.Forms.ColumnHeader	m_ColIp;
		private System.Windows.Forms.ColumnHeader   chStatus;
		private System.Windows.Forms.ColumnHeader	m_ColDesc;
		private System.Windows.Forms.ColumnHeader	m_ColPort;
		private System.Windows.Forms.ToolStripMenuItem miTelnet;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miProperties;

		/// <summary>
		/// Sort direction of the last header click, shared by all columns; it starts at None so the
		/// first click sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder	m_oSorting;
		/// <summary>
		/// Server node whose DS, cast to DServer, supplies the user level, the LDAP connection and
		/// the SSCP connector used throughout.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;

		public MediaServerListFrm( weltedex.share.MenuNode oServerNode) : base()
		{			
			// Runs before levelControl so the context menu strip exists when levelControl removes
			// it; the node must also be assigned before levelControl reads its level.
			InitializeComponent();
			m_oServerNode = oServerNode;
			initComponent();

			m_oSorting = System.Windows.Forms.SortOrder.None;

			this.levelControl();
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region this.Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmsServiceAddress = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.m_lvMediaServer = new weltedex.share.control.CListView();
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
			// cmsServiceAddress
			// 
			this.cmsServiceAddress.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.cmsServiceAddress.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTelnet,
            this.miRefresh,
            this.toolStripSeparator1,
            this.miProperties});
			this.cmsServiceAddress.Name = "cmsDirectory";
			this.cmsServiceAddress.Size = new System.Drawing.Size(153, 98);
			// 
			// miTelnet
			// 
			this.miTelnet.Name = "miTelnet";
			this.miTelnet.Size = new System.Drawing.Size(152, 22);
			this.miTelnet.Text = "Telnet";
			this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.miRefresh.Size = new System.Drawing.Size(152, 22);
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(152, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// m_lvMediaServer
			// 
			this.m_lvMediaServer.BackColor = System.Drawing.SystemColors.Window;
			this.m_lvMediaServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvMediaServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColNumber,
            this.m_ColName,
            this.m_ColType,
            this.m_ColIp,
            this.chStatus,
            this.m_ColDesc,
            this.m_ColPort});
			this.m_lvMediaServer.ContextMenuStrip = this.cmsServiceAddress;
			this.m_lvMediaServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvMediaServer.FullRowSelect = true;
			this.m_lvMediaServer.GridLines = true;
			this.m_lvMediaServer.IsSubItemNotChanged = false;
			this.m_lvMediaServer.Location = new System.Drawing.Point(0, 26);
			this.m_lvMediaServer.MultiSelect = false;
			this.m_lvMediaServer.Name = "m_lvMediaServer";
			this.m_lvMediaServer.Size = new System.Drawing.Size(595, 413);
			this.m_lvMediaServer.TabIndex = 3;
			this.m_lvMediaServer.UseCompatibleStateImageBehavior = false;
			this.m_lvMediaServer.View = System.Windows.Forms.View.Details;
			this.m_lvMediaServer.DoubleClick += new System.EventHandler(this.m_lvMediaServer_DoubleClick);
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
			// MediaServerListFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_lvMediaServer);
			this.Name = "MediaServerListFrm";
			this.Size = new System.Drawing.Size(595, 439);
			this.Controls.SetChildIndex(this.m_lvMediaServer, 0);
			this.cmsServiceAddress.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Media Servers";
		}

		#region IUserLevel 멤버

		/// <summary>
		/// For ulMonitor users both menu properties are cleared, so right-clicking a row opens no
		/// Telnet, Refresh or Properties menu.
		/// </summary>
		public void levelControl()
		{
			//ulMonitor 사용자는 아무것도 바꾸지 못하게 한다

			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				m_lvMediaServer.ContextMenu = null;
				m_lvMediaServer.ContextMenuStrip = null;
			}

		}

		#endregion

        #region SSCP Session Event Handler

        /// <summary>
        /// sscp 명령에 대한 응답 이벤트
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="cmdType"></param>
        /// <param name="target"></param>
        /// <param name="requestMsg"></param>
        /// <param name="arg"></param>
        private void SSCPSessionEvent(int cmd, int cmdType, uint target, Object requestMsg, Object arg, string sSessionIp)
        {
            try
            {
                Cmds enumCmd = (Cmds)cmd;
                Trace.WriteLine("===========================================================================================");
                Trace.WriteLine("===== Session Event cmd[" + cmd + "][" + enumCmd.ToString() + "] cmdType[" + cmdType + "] target[" + target + "]");
                Trace.WriteLine("===========================================================================================");

                // Only messages with target 0 are handled here; any other target is traced and
                // dropped.
                if (target != 0)
                {
                    Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
                    return;
                }

                if (requestMsg == null)
                {
                    return;
                }

                // Command 1210 goes to the GetSystemInfo handler, and every other command is
                // ignored.
                switch (cmd)
                {
                    case 1210:
                        this.Event_SSCP_GetSystemInfo(arg, sSessionIp);
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception e)
            {
                // The stack trace is logged and the exception is thrown again, so the caller still
                // sees the failure.
                Trace.WriteLine(e.StackTrace);
                throw e;
            }
        }

        public void Event_SSCP_GetSystemInfo(Object argument, string sSessionIp)
        {
            SSCPGetSystemInfo oCmd = argument as SSCPGetSystemInfo;
            if (oCmd == null)
            {
                Trace.WriteLine("인자값없음! 이벤트 무시");
            }
            else
            {
                // ResultId 0 means success; any other result only logs and shows a message box.
                if (oCmd.ResultId == 0)
                {
                    //상태를 업데이트 한다.
                    for (int i = 0; i < m_lvMediaServer.Items.Count; i++)
                    {
                        MnmItem item = (MnmItem)m_lvMediaServer.Items[i];
                        // Every row whose IP cell equals the session IP text is updated, so
                        // duplicate IPs all change; status 1 shows "In Service", 2 shows "Out of
                        // Service", and any other value leaves the cell unchanged.
                        if (item.SubItems[3].Text.CompareTo(sSessionIp) == 0)
                        {
                            if (oCmd.Status == 1)
                                item.SubItems[4].Text = "In Service";
                            else if (oCmd.Status == 2)
                                item.SubItems[4].Text = "Out of Service";
                        }
                    }

                    Trace.WriteLine("SSCP GetSystemInfo 성공! resultCode[" + oCmd.ResultId + "]");

                }
                else
                {
                    Trace.WriteLine("SSCP GetSystemInfo 실패! resultCode[" + oCmd.ResultId + "]");
                    MessageBox.Show(this, "SSCP GetSystemInfo failed!", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #endregion

        /// <summary>
        /// 미디어 서버들을 셋팅한다.
        /// </summary>
        public void loadMediaServerList()
		{
			try
			{
				//List view에 아이템을 모두 제거한다.
				m_lvMediaServer.Items.Clear();
						
				// Builds the filter "(&(apatModelT=12)(objectClass=apocDevice))", which matches
				// device entries with that model value under the devices base DN.
				string sSearchFilter = "(&(apatModelT=" + 12 + ")(objectClass=apocDevice))";

				ArrayList listSearchResult = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sSearchFilter, Common.GetSearchBaseDnText(Common.PATH_DEVICES));

				// One array is refilled on each pass and handed to addMediaServer for the new row.
				string[] header = new string[7];

				int seq = 0;

				string sIp = "";
				string sName = "";
				int nModel = 0;
				string sModelString = "";
				string sDescription = "";
				string sIpAddress = "";
				string sPort = "";

				int nStatus = 100;
				string sTag = "";

				for(int i=0; i < listSearchResult.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)listSearchResult[i];

					sIp = "";
					sName = "";
					nModel = 0;
					sModelString = "";
					sDescription = "";
					sIpAddress = "";
					sPort = "";

					// Row numbers start at 1, so the third search result is shown as "3".
					seq = i+1;

					//Id(ldap Tag)
					if(oEntry.Attributes.ContainsKey("apatTag"))
					{
						sTag = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					}

					//Name
					if(oEntry.Attributes.ContainsKey("cn"))
					{
						sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					}

					//Model
					if(oEntry.Attributes.ContainsKey("apatModel"))
					{
						sModelString = Common.GetParsedRdnValue(Common.GetRdnText(((CAttribute)oEntry.Attributes["apatModel"]).Value));
					}

					//Description
					if(oEntry.Attributes.ContainsKey("description"))
					{
						sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;
					}

					//Ip
					if(oEntry.Attributes.ContainsKey("apatIpAddress"))
					{
						sIpAddress = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
					}
					// When an entry has both addresses, the IPv6 value overwrites the IPv4 one,
					// and that address is what the status lookup, telnet and SSCP matching use.
					if(oEntry.Attributes.ContainsKey("apatIp6Address"))
					{
						sIpAddress = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
					}


					//Status 정보
					string sStatus = "Unknown";
					// Without a profile reference the status stays "Unknown" and the port stays
					// empty.
					if(oEntry.Attributes.ContainsKey("mdatProfileRef"))
					{
						//profile정보 가져오기
						string sTag1 = ((CAttribute)oEntry.Attributes["mdatProfileRef"]).Value;
						Hashtable table1 = ((DServer)m_oServerNode.DS).Ldap.getProperty(sTag1);

						if( table1.ContainsKey("apatServiceEnable") )
						{
							//비활성화 일때
							if(((CAttribute)table1["apatServiceEnable"]).Value.CompareTo("FALSE") == 0 )
							{
								sStatus = Common.GetServerStateString(Common.SERVER_STATE_DISABLE);
							}
							else
							{
								sStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_MEDIA_SERVER, sIpAddress);
							}
						}
						else
						{
							sStatus = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_MEDIA_SERVER, sIpAddress);
						}

						// The port comes from the profile's apatSigPort and fills the hidden
						// zero-width Port column.
						if(table1.ContainsKey("apatSigPort"))
						{
							sPort = ((CAttribute)table1["apatSigPort"]).Value;
						}
					}
					
					oEntry.m_nEntryType = 4;

					//listview에 추가한다.
					header[0] = seq.ToString(); 
					header[1] = sName;
					header[2] = sModelString;
					header[3] = sIpAddress;
					header[4] = sStatus;
					header[5] = sDescription;
					header[6] = sPort;

					addMediaServer(header, oEntry, sTag);
				}
			}catch(NullReferenceException e)
			{
				DebugView.Debug.println(e.ToString());
			}catch (Exception e) 
			{
				DebugView.Debug.println(e.ToString());

				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, e.Message);
			}
		}

		/// <summary>
		/// 등록된 Device들의 상태를 질의한다. 
		/// </summary>
		private void GetDeviceStatus()
		{
			//서비스 주소 리스트에서 아이템을 가져와서 질의한다.
			for(int i=0; i < m_lvMediaServer.Items.Count; i++)
			{
				// Rows whose IP has no SSCP connection are skipped; connected ones get a system
				// info request sent with argument 2.
				MnmItem serviceAddressItem = (MnmItem)m_lvMediaServer.Items[i];

				//Ip주소와 Tag는 리스트 아이템 Sub Item에 존재한다.
				string sIp = serviceAddressItem.SubItems[3].Text;
				string sTag = serviceAddressItem.SubItems[6].Text;

				// 장비의 세션이 맺어져 있는지 확인한다.
				SscpMediaProvider oSscpAgent = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnection(sIp);

				//Session check
				if(oSscpAgent != null)
				{
					oSscpAgent.SscpReqSystemInfo(2);
				}
			}
		}

		public void addMediaServer(string[] aProp, CLdapEntry oEntry, string sTag)
		{
			// The row keeps the LDAP entry so that double-click and Properties can read its DN; Id
			// holds the entry's tag.
			MnmItem item = new MnmItem(aProp, oEntry);
			item.Id = sTag;
			m_lvMediaServer.Items.Add(item);
		}

		/// <summary>
		/// 컬럼 클릭했을 때;
		/// 각 컬럼 별로 Sorting
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_lvMediaServer_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Column 0 is compared numerically so "10" sorts after "9" instead of before it; the
			// other columns compare as text.
			ListViewItemComparer oLvComparer = new ListViewItemComparer(e.Column);

			if(e.Column == 0)
			{
				oLvComparer.bNumeric = true; // 숫자정렬이 필요하면 true
			}

			// Toggles the direction: from None or Ascending it sorts descending, and from
			// Descending it sorts ascending. Since one state is shared, clicking Name after a
			// descending No. sort gives an ascending Name sort.
			switch(m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					oLvComparer.SortingType = SortOrder.Descending;
					m_lvMediaServer.ListViewItemSorter = oLvComparer ;
					m_lvMediaServer.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oLvComparer.SortingType = SortOrder.Ascending;
					m_lvMediaServer.ListViewItemSorter = oLvComparer ;
					m_lvMediaServer.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		public ListView GetListControl()
		{
			return m_lvMediaServer;
		}


		private void MediaServerListFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Tells the node's form set to drop its reference to this list, if a node exists.
			if(m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveMediaServerListFrm();
			}
		}


		#region popup menu 이벤트

		private void m_lvMediaServer_DoubleClick(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so at most one row is selected and the first selected row is
			// that row.
			if(m_lvMediaServer.SelectedItems.Count > 0)
			{
                MnmItem item = (MnmItem)m_lvMediaServer.SelectedItems[0];
                // Opens the media server properties dialog modally for the row's LDAP DN.
                ServerPropertiesFrm oFrm = new ServerPropertiesFrm(m_oServerNode, item.Entry.getDn(), ModelType.mtMedia);

                oFrm.ShowDialog(this);
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			// Clears all rows and searches LDAP again, so status text set by SSCP replies is
			// replaced by freshly computed values.
			loadMediaServerList();
		}

		private void miTelnet_Click(object sender, System.EventArgs e)
		{
			if(m_lvMediaServer.SelectedItems.Count == 0)
			{
				return;
			}

			MnmItem item = (MnmItem)m_lvMediaServer.SelectedItems[0];

			if(item != null)
			{
				// The IP cell, which is IPv6 when the entry had one, becomes telnet's only
				// argument.
				string sIp = item.SubItems[3].Text;

				try
				{
					ProcessStartInfo psi = new ProcessStartInfo("telnet.exe");
					psi.UseShellExecute = true;
					psi.Arguments = sIp;
					// A launch failure is caught and shown in a message box instead of leaving the
					// handler.
					Process.Start(psi);
				}
				catch(Exception exc)
				{
                    MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			if(m_lvMediaServer.SelectedItems.Count == 0)
			{
				return;
			}

            try
            {
                // The wait cursor covers building the dialog; the finally block restores the
                // default cursor even when an error shows a message and calls TimeoutRestart.
                this.Cursor = Cursors.WaitCursor;


                MnmItem item = (MnmItem)m_lvMediaServer.SelectedItems[0];
                ServerPropertiesFrm oFrm = new ServerPropertiesFrm(m_oServerNode, item.Entry.getDn(), ModelType.mtMedia);

                oFrm.ShowDialog(this);
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
		}

		#endregion
	}
}
