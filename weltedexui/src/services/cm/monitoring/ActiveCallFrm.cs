/*
 * Shows the active calls of several call-manager hosts in one control. The constructor builds the
 * designer controls and reads the host list for the server node. It then adds one tab per host,
 * each holding an ActiveCallPanel that gets this form and that host's HTTP settings, and one
 * status-bar panel per host. The shared "All Active Call" table identifies a row by the host text
 * in cell 0 plus the numeric row Id. ClearUpdateActiveCall and RemoveNotUpdateActiveCall give a
 * mark-and-sweep refresh per host. A context menu drops the selected call over HTTP, and it is
 * removed for monitor-level users.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share;

using weltedex.comm;

namespace weltedex.ui.services.cm.monitoring
{
    public class ActiveCallFrm : weltedex.share.control.ContentControl, IUserLevel
	{
        private System.ComponentModel.IContainer components;
        private ImageList imageList1;
        private ContextMenu m_cmActiveCall;
        private MenuItem miDropActiveCall;
        public StatusBar sbActiveCall;
        private StatusBarPanel disconnect;
        private StatusBarPanel connect;
        private XPTable.Models.TableModel tModel;
        private XPTable.Models.ColumnModel cModel;
        private XPTable.Models.ImageColumn icHost;
        private XPTable.Models.TextColumn tcCallId;
        private XPTable.Models.TextColumn tcTime;
        private XPTable.Models.TextColumn tcDuration;
        private XPTable.Models.TextColumn tcCallingPartyName;
        private XPTable.Models.ImageColumn icCallingNumber;
        private XPTable.Models.ImageColumn icCalledNumber;
        private TabControl tcActiveCall;
        private TabPage tpAll;
        private weltedex.share.control.CTable taAllActiveCall;
        private XPTable.Models.TextColumn tcAudioCodec;
        private XPTable.Models.TextColumn tcVideoCodec;
        private XPTable.Models.ImageColumn tcRecording;
        private XPTable.Models.TextColumn tcCalledPartyName;

        private MenuNode m_oServerNode = null;
        /// <summary>
        /// Filled once in the constructor; the host lookups below scan it in order, so with
        /// duplicate hosts the first entry wins.
        /// </summary>
        private ConnectInfo[] m_oCmList = null;
        /// <summary>
        /// Reads this type's resources again at run time so the status-bar icons can be swapped
        /// after the designer has built the control.
        /// </summary>
        private System.Resources.ResourceManager m_oResources = new System.Resources.ResourceManager(typeof(ActiveCallFrm));
		
		public ActiveCallFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();

			initComponent();
            
            XPTable.Renderers.GradientHeaderRenderer renderer = new XPTable.Renderers.GradientHeaderRenderer();
            taAllActiveCall.HeaderRenderer = renderer;
            renderer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);
            taAllActiveCall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);
            
            // Must run before InitCmTabPanel and InitCmStatusBar, which both loop over this array
            // and would throw on null.
            m_oCmList = CmDataFactory.getDefCmConnectInfos(oServerNode);
            InitCmTabPanel();
            InitCmStatusBar();
        
            // Runs last because it may clear the context menu that InitializeComponent attached to
            // the table.
            levelControl();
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
		/// 디자이너 지원에 필요한 메소드입니다. 
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveCallFrm));
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.m_cmActiveCall = new System.Windows.Forms.ContextMenu();
            this.miDropActiveCall = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.sbActiveCall = new System.Windows.Forms.StatusBar();
            this.disconnect = new System.Windows.Forms.StatusBarPanel();
            this.connect = new System.Windows.Forms.StatusBarPanel();
            this.cModel = new XPTable.Models.ColumnModel();
            this.icHost = new XPTable.Models.ImageColumn();
            this.tcCallId = new XPTable.Models.TextColumn();
            this.tcTime = new XPTable.Models.TextColumn();
            this.tcDuration = new XPTable.Models.TextColumn();
            this.icCallingNumber = new XPTable.Models.ImageColumn();
            this.tcCallingPartyName = new XPTable.Models.TextColumn();
            this.icCalledNumber = new XPTable.Models.ImageColumn();
            this.tcCalledPartyName = new XPTable.Models.TextColumn();
            this.tcAudioCodec = new XPTable.Models.TextColumn();
            this.tcVideoCodec = new XPTable.Models.TextColumn();
            this.tModel = new XPTable.Models.TableModel();
            this.tcActiveCall = new System.Windows.Forms.TabControl();
            this.tpAll = new System.Windows.Forms.TabPage();
            this.taAllActiveCall = new weltedex.share.control.CTable();
            this.tcRecording = new XPTable.Models.ImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.disconnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connect)).BeginInit();
            this.tcActiveCall.SuspendLayout();
            this.tpAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.taAllActiveCall)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cmActiveCall
            // 
            this.m_cmActiveCall.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDropActiveCall});
            // 
            // miDropActiveCall
            // 
            this.miDropActiveCall.Index = 0;
            this.miDropActiveCall.Text = "Drop Active Call";
            this.miDropActiveCall.Click += new System.EventHandler(this.miDropActiveCall_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // sbActiveCall
            // 
            this.sbActiveCall.Location = new System.Drawing.Point(0, 349);
            this.sbActiveCall.Name = "sbActiveCall";
            this.sbActiveCall.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.disconnect,
            this.connect});
            this.sbActiveCall.ShowPanels = true;
            this.sbActiveCall.Size = new System.Drawing.Size(840, 24);
            this.sbActiveCall.TabIndex = 1;
            // 
            // disconnect
            // 
            this.disconnect.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.disconnect.Icon = ((System.Drawing.Icon)(resources.GetObject("disconnect.Icon")));
            this.disconnect.Name = "disconnect";
            this.disconnect.Text = "disconnect";
            this.disconnect.Width = 99;
            // 
            // connect
            // 
            this.connect.Icon = ((System.Drawing.Icon)(resources.GetObject("connect.Icon")));
            this.connect.Name = "connect";
            this.connect.Text = "connect";
            // 
            // cModel
            // 
            this.cModel.Columns.AddRange(new XPTable.Models.Column[] {
            this.icHost,
            this.tcCallId,
            this.tcTime,
            this.tcDuration,
            this.icCallingNumber,
            this.tcCallingPartyName,
            this.icCalledNumber,
            this.tcCalledPartyName,
            this.tcAudioCodec,
            this.tcVideoCodec,
            this.tcRecording});
            this.cModel.HeaderHeight = 18;
            // 
            // icHost
            // 
            this.icHost.Text = "Call Manager";
            this.icHost.Width = 120;
            // 
            // tcCallId
            // 
            this.tcCallId.Editable = false;
            this.tcCallId.Text = "Call ID";
            this.tcCallId.Width = 50;
            // 
            // tcTime
            // 
            this.tcTime.Editable = false;
            this.tcTime.Text = "Established Time";
            this.tcTime.Width = 100;
            // 
            // tcDuration
            // 
            this.tcDuration.Editable = false;
            this.tcDuration.Text = "Duration (sec)";
            this.tcDuration.Width = 80;
            // 
            // icCallingNumber
            // 
            this.icCallingNumber.Text = "Calling Party Number";
            this.icCallingNumber.Width = 100;
            // 
            // tcCallingPartyName
            // 
            this.tcCallingPartyName.Editable = false;
            this.tcCallingPartyName.Text = "Calling Party Name";
            this.tcCallingPartyName.Width = 120;
            // 
            // icCalledNumber
            // 
            this.icCalledNumber.Text = "Called Party Number";
            this.icCalledNumber.Width = 100;
            // 
            // tcCalledPartyName
            // 
            this.tcCalledPartyName.Editable = false;
            this.tcCalledPartyName.Text = "Called Party Name";
            this.tcCalledPartyName.Width = 120;
            // 
            // tcAudioCodec
            // 
            this.tcAudioCodec.Text = "Audio Codec";
            // 
            // tcVideoCodec
            // 
            this.tcVideoCodec.Text = "Video Codec";
            // 
            // tcActiveCall
            // 
            this.tcActiveCall.Controls.Add(this.tpAll);
            this.tcActiveCall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcActiveCall.ImageList = this.imageList1;
            this.tcActiveCall.Location = new System.Drawing.Point(0, 26);
            this.tcActiveCall.Name = "tcActiveCall";
            this.tcActiveCall.SelectedIndex = 0;
            this.tcActiveCall.Size = new System.Drawing.Size(840, 323);
            this.tcActiveCall.TabIndex = 3;
            // 
            // tpAll
            // 
            this.tpAll.Controls.Add(this.taAllActiveCall);
            this.tpAll.ImageIndex = 2;
            this.tpAll.Location = new System.Drawing.Point(4, 23);
            this.tpAll.Name = "tpAll";
            this.tpAll.Size = new System.Drawing.Size(832, 296);
            this.tpAll.TabIndex = 0;
            this.tpAll.Text = "All Active Call";
            // 
            // taAllActiveCall
            // 
            this.taAllActiveCall.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.taAllActiveCall.ColumnModel = this.cModel;
            this.taAllActiveCall.ContextMenu = this.m_cmActiveCall;
            this.taAllActiveCall.DataMember = null;
            this.taAllActiveCall.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.taAllActiveCall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taAllActiveCall.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.taAllActiveCall.FullRowSelect = true;
            this.taAllActiveCall.GridLines = ((XPTable.Models.GridLines)((XPTable.Models.GridLines.Both | XPTable.Models.GridLines.Columns)));
            this.taAllActiveCall.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.taAllActiveCall.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.taAllActiveCall.Location = new System.Drawing.Point(0, 0);
            this.taAllActiveCall.Name = "taAllActiveCall";
            this.taAllActiveCall.NoItemsText = "";
            this.taAllActiveCall.SelectionBackColor = System.Drawing.Color.LightYellow;
            this.taAllActiveCall.SelectionForeColor = System.Drawing.Color.Black;
            this.taAllActiveCall.SelectionStyle = XPTable.Models.SelectionStyle.SolidColor;
            this.taAllActiveCall.Size = new System.Drawing.Size(832, 296);
            this.taAllActiveCall.TabIndex = 4;
            this.taAllActiveCall.TableModel = this.tModel;
            this.taAllActiveCall.MouseMove += new System.Windows.Forms.MouseEventHandler(this.taAllActiveCall_MouseMove);
            this.taAllActiveCall.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.taAllActiveCall_SelectionChanged);
            this.taAllActiveCall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.taAllActiveCall_MouseDown);
            // 
            // tcRecording
            // 
            this.tcRecording.Text = "Recording";
            // 
            // ActiveCallFrm
            // 
            this.Controls.Add(this.tcActiveCall);
            this.Controls.Add(this.sbActiveCall);
            this.Name = "ActiveCallFrm";
            this.Size = new System.Drawing.Size(840, 373);
            this.Controls.SetChildIndex(this.sbActiveCall, 0);
            this.Controls.SetChildIndex(this.tcActiveCall, 0);
            ((System.ComponentModel.ISupportInitialize)(this.disconnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connect)).EndInit();
            this.tcActiveCall.ResumeLayout(false);
            this.tpAll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.taAllActiveCall)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		#region  UI Initialize  
		private void initComponent()
		{
            this.Text = "Active Call Monitoring";
		}

        public void levelControl()
        {
            // Casts the node's DS to DServer; a monitor-level user loses the drop-call menu, so
            // both the classic ContextMenu and any ContextMenuStrip are cleared.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                taAllActiveCall.ContextMenu = null;
                taAllActiveCall.ContextMenuStrip = null;
            }
        }
        #endregion

		#region  Form Event

        private void ActiveCallFrm_Closed(object sender, System.EventArgs e)
        {
            // Skips unregistering when no server node was given; otherwise tells the node's DsForm
            // to drop its reference to this control.
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveActiveCallFrm();
            }
        }
        #endregion

        #region  User Function

        private void InitCmTabPanel()
        {
            for (int i = 0; i < m_oCmList.Length; i++)
            {
				ConnectInfo oCm = m_oCmList[i];

                // The tab is titled with the host and appended after the designer's tpAll page, so
                // index 0 stays the combined view.
                System.Windows.Forms.TabPage oTabPage = new System.Windows.Forms.TabPage(oCm.Host);
                oTabPage.Location = new System.Drawing.Point(4, 21);
                oTabPage.Name = "oTab" + i;
                oTabPage.Size = new System.Drawing.Size(848, 348);
                oTabPage.TabIndex = i;
                oTabPage.ImageIndex = 0;

                // Each panel gets this form plus the host's port, id, password and auth string, so
                // it can report back into the shared table and status bar.
                ActiveCallPanel oPanel = new ActiveCallPanel(this, oCm.Host, oCm.HttpPort, oCm.HttpId, oCm.HttpPassword, oCm.HttpAuthString);
                oPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                oPanel.Location = new System.Drawing.Point(0, 0);
                oPanel.Name = "oPanel" + i;
                oPanel.Size = new System.Drawing.Size(848, 348);
                oPanel.TabIndex = 20 + i;
                oTabPage.Controls.Add(oPanel);
                  
                tcActiveCall.Controls.Add(oTabPage);
                oTabPage.ResumeLayout(false);
            }
        }

        private void InitCmStatusBar()
        {
            // Removes the designer's two sample panels; each host then gets one panel, in list
            // order, that starts with the connect icon and "(Ok)" whatever its real state is.
            sbActiveCall.Panels.Clear();
            for (int i = 0; i < m_oCmList.Length; i++)
            {
				ConnectInfo oCm = m_oCmList[i];

				StatusBarPanel oPanel = new StatusBarPanel();
                oPanel.AutoSize = StatusBarPanelAutoSize.Contents;
                oPanel.Icon = ((System.Drawing.Icon)(m_oResources.GetObject("connect.Icon")));
                oPanel.Text = oCm.Host + " (Ok)";

                sbActiveCall.Panels.Add(oPanel);
            }
        }

        /// <summary>
        /// Disposes the current icon before loading a fresh one from resources. If the panel has no
        /// icon, Dispose throws, the exception is logged and the panel keeps no icon.
        /// </summary>
        public void SetStatusBarIcon(StatusBarPanel oPanel, bool bStatus)
        {
            try
            {
                oPanel.Icon.Dispose();
                oPanel.Icon = null;

                if (bStatus)
                {
                    oPanel.Icon = ((System.Drawing.Icon)(m_oResources.GetObject("connect.Icon")));
                }
                else
                {
                    oPanel.Icon = ((System.Drawing.Icon)(m_oResources.GetObject("disconnect.Icon")));
                }
            }
			catch(Exception e)
			{
				debug.DebugView.Debug.println(e.ToString());
				return;
			}
        }

        /// <summary>
        /// Matches the host with CompareTo == 0 (culture-aware equality) and returns the first hit;
        /// an unknown host falls back to port 80.
        /// </summary>
        private int GetCmCtrlPort(string sHost)
        {
            for (int i = 0; i < m_oCmList.Length; i++)
            {
				ConnectInfo oCm = m_oCmList[i];

                if (oCm.Host.CompareTo(sHost) == 0)
                {
                    return oCm.HttpPort;
                }
            }
            return 80;
        }
        
        /// <summary>
        /// Same scan as GetCmCtrlPort; an unknown host falls back to a fixed default id.
        /// </summary>
        private string GetCmHttpId(string sHost)
        {
            for (int i = 0; i < m_oCmList.Length; i++)
            {
				ConnectInfo oCm = m_oCmList[i];

                if (oCm.Host.CompareTo(sHost) == 0)
                {
                    return oCm.HttpId;
                }
            }
            return "root";
        }
        
        /// <summary>
        /// Same scan; an unknown host falls back to a fixed default password.
        /// </summary>
        private string GetCmHttpPwd(string sHost)
        {
			for (int i = 0; i < m_oCmList.Length; i++)
			{
				ConnectInfo oCm = m_oCmList[i];

				if (oCm.Host.CompareTo(sHost) == 0)
				{
					return oCm.HttpPassword;
				}
			}
			return "<default-password>";

        }

        /// <summary>
        /// Same scan; an unknown host is treated as requiring authentication.
        /// </summary>
        private bool GetCmHttpAuth(string sHost)
        {
			for (int i = 0; i < m_oCmList.Length; i++)
			{
				ConnectInfo oCm = m_oCmList[i];

				if (oCm.Host.CompareTo(sHost) == 0)
				{
					return oCm.HttpAuth;
				}
			}
			return true;
        }
        
        public weltedex.share.control.CTable GetActiveCallLvControl()
        {
            return taAllActiveCall;
        }

        #endregion 

        #region Table Function

		/// <summary>
		/// Linear scan over all rows; int.Parse throws on a non-numeric Id, and the method returns
		/// null when no row matches both host and call id.
		/// </summary>
		public RowItem GetActiveCallItem(string sHost, int nCallId)
        {
            for (int i = 0; i < taAllActiveCall.RowCount; i++)
            {
                RowItem oItem = (RowItem)taAllActiveCall.TableModel.Rows[i];
                if (oItem != null && oItem.Cells[0].Text.CompareTo(sHost)==0 && int.Parse(oItem.Id)==nCallId)
                {
                    return (RowItem)taAllActiveCall.TableModel.Rows[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Mark step: every row of this host is reset to Updated 0, so rows not refreshed
        /// afterwards can be found by RemoveNotUpdateActiveCall.
        /// </summary>
        public void ClearUpdateActiveCall(string sHost)
		{
			for (int i = 0; i < taAllActiveCall.RowCount; i++)
			{
				RowItem oItem = (RowItem)taAllActiveCall.TableModel.Rows[i];		
				if (oItem.Cells[0].Text.CompareTo(sHost)==0)
				{
					oItem.Updated = 0;
				}
			}
        }

        /// <summary>
        /// Sweep step: deletes this host's rows that are still at Updated 0.
        /// </summary>
        public void RemoveNotUpdateActiveCall(string sHost)
        {
			for (int i = 0; i < taAllActiveCall.RowCount; i++)
			{
				RowItem oItem = (RowItem)taAllActiveCall.TableModel.Rows[i];
				if (oItem.Cells[0].Text.CompareTo(sHost)==0 && oItem.Updated == 0)
				{
					taAllActiveCall.TableModel.Rows.Remove(oItem);
					// Stepping back keeps the next row from being skipped after removal shifts it
					// down. With stale rows A and B at indexes 0 and 1, removing A makes i -1,
					// then 0, and B, now at 0, is checked and removed.
					i--;
				}
			}
        }
        
        /// <summary>
        /// Removes every row of the host regardless of Updated, using the same index step-back.
        /// </summary>
        public void RemoveActiveCall(string sHost)
        {
			for (int i = 0; i < taAllActiveCall.RowCount; i++)
			{
				RowItem oItem = (RowItem)taAllActiveCall.TableModel.Rows[i];
				if (oItem.Cells[0].Text.CompareTo(sHost)==0)
				{
					taAllActiveCall.TableModel.Rows.Remove(oItem);
					i--;
				}
			}
        }


        #endregion

        private void miDropActiveCall_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to drop active call?", "Conference",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // SelectedItems[0] throws when nothing is selected; the catch below logs it
                    // and shows the message.
                    RowItem oItem = (RowItem)taAllActiveCall.SelectedItems[0];
                    if (oItem != null)
                    {
                        // Connection settings come from the lookups above, keyed by the row's host
                        // cell, so a host missing from the list uses the fixed defaults.
                        http.CSocketMgr oHttp = new http.CSocketMgr(oItem.Cells[0].Text,
                            GetCmCtrlPort(oItem.Cells[0].Text), GetCmHttpAuth(oItem.Cells[0].Text), 
                            GetCmHttpId(oItem.Cells[0].Text), GetCmHttpPwd(oItem.Cells[0].Text));
                        string sError = null;

                        // A null result means success and the row is removed locally; any returned
                        // text is treated as the error reason.
                        sError = oHttp.DropActiveCall(oItem.Id.ToString());
                        if (sError == null)
                        {
                            taAllActiveCall.TableModel.Rows.Remove(oItem);
                        }
                        else
                        {
                            MessageBox.Show(this, "Active call drop failed! : " + sError, "Drop",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                        MessageBox.Show(this, "Selected item is null!", "Drop",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
					debug.DebugView.Debug.println(ex.ToString());
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void taAllActiveCall_MouseMove(object sender, MouseEventArgs e)
        {
            // Resets the cursor to the default whenever the table shows another one while the
            // mouse moves over it.
            if (taAllActiveCall.Cursor != System.Windows.Forms.Cursors.Default)
            {
                taAllActiveCall.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void taAllActiveCall_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            RowItem oItem = null;
            try
            {
                // An empty selection makes the index access throw; the empty catch leaves oItem
                // null, which disables the drop item.
                oItem = (RowItem)taAllActiveCall.TableModel.Rows[e.NewSelectedIndicies[0]];
            }
            catch (Exception) 
            {
            }

            if (oItem != null)
            {
                miDropActiveCall.Enabled = true;
            }
            else
            {
                miDropActiveCall.Enabled = false;
            }
        }

        private void taAllActiveCall_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click with no selected row disables the drop item, so the menu cannot
                // act on nothing.
                if (taAllActiveCall.SelectedItems.Length == 0)
                {
                    miDropActiveCall.Enabled = false;
                }
            }
        }
    }
}
