/*
 * Shows the transcoding server devices found in an LDAP directory as a list with name, model,
 * status, IP address, device pool and description columns, and offers telnet, refresh and
 * properties actions from a context menu. The constructor stores the menu node, builds the
 * controls, sets the caption, applies the user-level restriction and then fills the list. The menu
 * node's DS object, cast to DServer, supplies both the LDAP connection and the user level. Refresh
 * reuses the same loader. A single sort-order field is shared across all columns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net;

using weltedex.comm;
using weltedex.share;
using weltedex.ldap;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.transcoding
{
	/// <summary>
	/// Summary description for TranscodingServerFrm.
	/// </summary>
	public class TranscodingServerFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{
        /// <summary>
        /// Columns are added in a fixed order: name, model, status, IP, pool, description. The
        /// right-click and telnet handlers read the IP from subitem index 3, so that order must be
        /// kept.
        /// </summary>
        private weltedex.share.control.CListView lvServer;
        private System.Windows.Forms.ColumnHeader chDeviceName;
        private System.Windows.Forms.ColumnHeader chModelName;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chIPAddress;
        private System.Windows.Forms.ColumnHeader chDevicePool;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.Windows.Forms.ImageList imgServer;
        private System.Windows.Forms.ContextMenuStrip cmsServer;
        private System.Windows.Forms.ToolStripMenuItem miTelnet;
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem miProperties;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
				if (components != null)
				{
					components.Dispose();
				}
            }
            base.Dispose( disposing );
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranscodingServerFrm));
            this.lvServer = new weltedex.share.control.CListView();
            this.chDeviceName = new System.Windows.Forms.ColumnHeader();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chIPAddress = new System.Windows.Forms.ColumnHeader();
			this.chDevicePool = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miTelnet = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.imgServer = new System.Windows.Forms.ImageList(this.components);
			this.cmsServer.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvServer
			// 
			this.lvServer.AllowDrop = true;
			this.lvServer.BackColor = System.Drawing.SystemColors.Window;
			this.lvServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDeviceName,
            this.chModelName,
            this.chStatus,
            this.chIPAddress,
			this.chDevicePool,
            this.chDescription});
			this.lvServer.ContextMenuStrip = this.cmsServer;
			this.lvServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvServer.FullRowSelect = true;
			this.lvServer.GridLines = true;
			this.lvServer.IsSubItemNotChanged = false;
			this.lvServer.LargeImageList = this.imgServer;
			this.lvServer.Location = new System.Drawing.Point(0, 26);
			this.lvServer.Name = "lvServer";
			this.lvServer.Size = new System.Drawing.Size(658, 441);
			this.lvServer.SmallImageList = this.imgServer;
			this.lvServer.TabIndex = 9;
			this.lvServer.UseCompatibleStateImageBehavior = false;
			this.lvServer.View = System.Windows.Forms.View.Details;
			this.lvServer.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvServer.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvServer_ColumnClick);
			this.lvServer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvServer_MouseDown);
			// 
			// chDeviceName
			// 
			this.chDeviceName.Text = "Device Name";
			this.chDeviceName.Width = 110;
			// 
			// chModelName
			// 
			this.chModelName.Text = "Model";
			this.chModelName.Width = 86;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 85;
			// 
			// chIPAddress
			// 
			this.chIPAddress.Text = "IP Address";
			this.chIPAddress.Width = 100;
			// 
			// chDevicePool
			// 
			this.chDevicePool.Text = "Device Pool";
			this.chDevicePool.Width = 90;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 200;
			// 
			// cmsServer
			// 
			this.cmsServer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTelnet,
            this.miRefresh,
            this.toolStripMenuItem2,
			this.miProperties});
			this.cmsServer.Name = "cmsServer";
			this.cmsServer.Size = new System.Drawing.Size(153, 98);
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
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(152, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// imgServer
			// 
			this.imgServer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgServer.ImageStream")));
			this.imgServer.TransparentColor = System.Drawing.Color.Transparent;
			this.imgServer.Images.SetKeyName(0, "");
			// 
			// TranscodingServerFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lvServer);
			this.Name = "TranscodingServerFrm";
			this.Controls.SetChildIndex(this.lvServer, 0);
			this.cmsServer.ResumeLayout(false);
			this.ResumeLayout(false);
        }
		#endregion

		#region 3.4.1 Init
		/// <summary>
		/// Sets only the caption; the constructor calls it after InitializeComponent has created
		/// the controls.
		/// </summary>
		public void initComponent()
		{
			this.Text = "Transcoding Server";
		}
		#endregion

		#region 객체    
		/// <summary>
		/// Node whose DS is cast to DServer for LDAP and user level, and whose Forms is cast to
		/// DsForm on close; levelControl and the loader dereference it without a null check.
		/// </summary>
		private MenuNode m_oServerNode = null;
        private System.ComponentModel.IContainer components = null;
		#endregion

		#region 생성자/소멸자
        /// <summary>
        /// The node is stored first because levelControl and loadTranscodingServerList dereference
        /// it, and InitializeComponent must run before anything touches lvServer.
        /// </summary>
        public TranscodingServerFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			// Required for Windows Form Designer support
			InitializeComponent();

			initComponent();
			levelControl();
			loadTranscodingServerList();
		}
		#endregion

		//////////////////////////////////////////////////////////////////////
		// 사용자가 속한 Level에 따른 제어
		/////=//////////////////////////////////////////////////////////////////
		#region 4.2.2 levelControl - 사용자 권한에 따른 UI 처리
		public void levelControl()
		{
			// Monitor-level users lose the context menu, so telnet, refresh and properties cannot
			// be reached by right-click; the double-click handler is wired separately and still
			// opens properties.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				this.lvServer.ContextMenu = null;
				this.lvServer.ContextMenuStrip = null;
			}
		}
		#endregion

		#region 폼이 닫힐 때 처리 함수
        /// <summary>
        /// Asks the owning DsForm to drop its reference to this form; nothing is done when there is
        /// no node.
        /// </summary>
        private void TranscodingServerFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_oServerNode != null)
                ((DsForm)m_oServerNode.Forms).RemoveTranscodingServerFrm();
		}
		#endregion
		
        #region 3.4.3 loadTranscodingServerList - Transcoding Server 목록 갱신
		/// <summary>
		/// Rebuilds the list from scratch: it clears the rows, loads a device-pool id-to-name
		/// table, searches the devices path for transcoding-server devices and adds one row per
		/// entry. A NullReferenceException is only logged and ends the loop, keeping the rows
		/// already added; any other exception is logged and also shown in a message box.
		/// </summary>
		private void loadTranscodingServerList()
		{                
            try
            {
                string filter = "";
                string model = "";
                string ip = "";
                string status = "";
                string devicePoolText = "";

				// List Clear
				lvServer.Items.Clear();

                // devicePool list
                Hashtable devicePoolList
					= Common.GetDevicePoolList(((DServer)m_oServerNode.DS).Ldap);

				// Transcoding Server
				filter = "(&(apatModelT=" + Common.AP_MODEL_TRANSCODING_SERVER
                                + ")(objectClass=apocDevice))";
				ArrayList list
					= ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICES);

				for (int i = 0; i < list.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry) list[i];
                    int imgIndex	= 0;
                    // ip, model and devicePoolText are reset for each entry, so an entry lacking
                    // apatModel or apatDevicePoolId shows an empty value.
                    ip				= "";
                    model			= "";
                    devicePoolText	= "";
					String description = "";

                    // Description is optional and stays blank when absent.
                    if (entry.Attributes.ContainsKey("description"))						
						description = ((CAttribute) entry.Attributes["description"]).Value;
                    
                    if (entry.Attributes.ContainsKey("apatModel"))
                    {
						model = ((CAttribute) entry.Attributes["apatModel"]).Value;						
                        // The stored model value is reduced to its display text through GetRdnText
                        // and then GetParsedRdnValue.
                        model = Common.GetParsedRdnValue(Common.GetRdnText(model));
                    }

					// Get ipAddress
					if (entry.Attributes.ContainsKey("apatIpAddress"))
						ip = ((CAttribute) entry.Attributes["apatIpAddress"]).Value;
					else if (entry.Attributes.ContainsKey("apatIp6Address"))
						ip = ((CAttribute) entry.Attributes["apatIp6Address"]).Value;

                    // A pool id missing from the table shows "default", while an entry with no
                    // pool attribute shows an empty cell.
                    if (entry.Attributes.ContainsKey("apatDevicePoolId"))
					{
						string strDevicePool = ((CAttribute) entry.Attributes["apatDevicePoolId"]).Value;
						if (devicePoolList.ContainsKey(strDevicePool))
							devicePoolText = devicePoolList[strDevicePool].ToString();
						else
							devicePoolText = "default";
					}
					
					// Status stays "Unknown" when the entry has no profile reference. The ip used
					// below is taken from apatIpAddress, or from apatIp6Address when there is no
					// IPv4 value.
					status = "Unknown";                    
					if (entry.Attributes.ContainsKey("transatProfileRef"))
					{
						String profileRef = ((CAttribute) entry.Attributes["transatProfileRef"]).Value;
						// This is one extra LDAP read per entry, to fetch the referenced profile.
						Hashtable profileProperty = ((DServer)m_oServerNode.DS).Ldap.getProperty(profileRef);
						if (profileProperty.ContainsKey("apatServiceEnable"))
						{
							// Only the exact text FALSE marks the server out of service; any other
							// value, or a missing attribute, leads to a live status query with the
							// entry's ip, which may be empty.
							if (((CAttribute)profileProperty["apatServiceEnable"]).Value.CompareTo("FALSE") == 0)
								status = Common.GetServerStateString((int)Common.SERVER_STATE.SS_OUT_OF_SERVICE);
							else	
                            {
                                // Server status 확인
                                status = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_TRANSCODING_SERVER, ip);
                            }
						}
						else	
                        {
                            // Server status 확인
                            status = Common.GetServerStatus(m_oServerNode, Common.AP_MODEL_TRANSCODING_SERVER, ip);
                        }
					}

					// The array order must match the column headers. The cn attribute is read
					// without a presence check.
					String[] args ={ ((CAttribute) entry.Attributes["cn"]).Value,
									 model,
									 status,
									 ip ,
									 devicePoolText,
									 description
								   };

					// The row keeps its LDAP entry so that miProperties_Click can pass the entry's
					// DN to the properties dialog.
					MnmItem item = new MnmItem(args, entry);
					item.Type	  = imgIndex;
					item.ImageIndex = imgIndex;
                    lvServer.Items.Add(item);
				}
            }
            catch(System.NullReferenceException ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
			catch (Exception ex)
			{
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

        #region lvServer Column Click
        /// <summary>
        /// One state serves every column, so switching columns keeps toggling. For example, the
        /// first click on Model sorts descending, and the next click on Status sorts ascending.
        /// </summary>
        private SortOrder m_oSorting = SortOrder.None;

        private void lvServer_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // A new comparer is made on each click, bound to the clicked column index.
            ListViewItemComparer lvwComparer = new ListViewItemComparer(e.Column);

            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    lvwComparer.SortingType = SortOrder.Descending;
                    lvServer.ListViewItemSorter = lvwComparer;
                    lvServer.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    lvwComparer.SortingType = SortOrder.Ascending;
                    lvServer.ListViewItemSorter = lvwComparer;
                    lvServer.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }
        }
        #endregion

        private void lvServer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem selected = (MnmItem) lvServer.GetItemAt(e.X, e.Y);

                //vaild한 press 인지 검사 한다.
                if (selected != null)
                {    
                    // All items are re-enabled first because an earlier click on empty space
                    // disabled Properties and Telnet; Refresh stays enabled on such a miss.
                    for(int i = 0 ; i < cmsServer.Items.Count ; i++)
                    {
                        cmsServer.Items[i].Enabled = true;
                    }
                    // telnet 메뉴 활성/비활성화
                    string ip = selected.SubItems[3].Text;
                    // Telnet is enabled only when the IP cell has non-blank text; whether it is a
                    // valid address is checked only when the item is clicked.
                    if (ip.Trim().Length > 0)
                        miTelnet.Enabled = true;
                    else
                        miTelnet.Enabled = false;
                }
                else
                {
                    miProperties.Enabled = false;
                    miTelnet.Enabled = false;
                }
            }
        }

        #region telnet
        private void miTelnet_Click(object sender, System.EventArgs e)
        {
            // Acts on the first selected row, which the right-click hit test normally selects.
            MnmItem item = (MnmItem) lvServer.SelectedItems[0];

            if (item != null)
            {
                // IP Address
                string ip = item.SubItems[3].Text;

                IPAddress address;
                if (!IPAddress.TryParse(ip.Trim(), out address))
                    return;

                try 
                {
                    // Starts telnet.exe through the shell with the address as its only argument;
                    // any exception from Process.Start is shown to the user.
                    ProcessStartInfo psi = new ProcessStartInfo("telnet.exe");
                    psi.UseShellExecute = true;
                    psi.Arguments = address.ToString();
                    Process.Start(psi); 
                } 
                catch (Exception er) 
                { 
                    MessageBox.Show(this, er.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region 새로고침
		/// <summary>
		/// Reloads the rows; the stored sort direction is not reset.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			loadTranscodingServerList();
		}
		#endregion

        #region Transcoding Server 속성보기
        /// <summary>
        /// Also handles double-click on the list. The wait cursor covers dialog creation and the
        /// modal dialog, and finally restores it even when nothing is selected and indexing
        /// SelectedItems throws.
        /// </summary>
        private void miProperties_Click(object sender, System.EventArgs e)
        {
			try
			{
                this.Cursor = Cursors.WaitCursor;

				MnmItem item = (MnmItem) lvServer.SelectedItems[0];

                // Device Type 조사
                int deviceModel = (int)ModelType.mtTranscoding;

				// The model type is fixed to transcoding because the list only holds devices of
				// that model.
				weltedex.ui.device.prop.ServerPropertiesFrm dlg = new weltedex.ui.device.prop.ServerPropertiesFrm(m_oServerNode, item.Entry.getDn(), (ModelType)deviceModel);
				dlg.ShowDialog(this);
			}
			catch(Exception ex)
			{
			    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
                this.Cursor = Cursors.Default;
			}
        }
        #endregion
    }
}
