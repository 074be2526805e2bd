/*
 * Polls a presence server over an HTTP command interface and shows the IP-phone sessions of one
 * presence group and category in a table. setPresenceSessionInfo stores the group and category and
 * starts a background thread. Each pass of that thread sends one request through http.CSocketMgr,
 * moves the reply onto the UI thread, updates or adds rows keyed by session ID, drops rows missing
 * from the reply and renumbers the rest. The context menu collects session IDs of rows whose
 * profile version reads "old" and opens PresenceUpdaterDlg with them. Disposing the form aborts
 * the polling thread and calls back into the parent panel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace weltedex.ui.services.messenger.monitoring
{
	/// <summary>
	/// PhoneSessionMonitoringFrm에 대한 요약 설명입니다.
	/// </summary>
	public class PhoneSessionMonitoringFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.StatusStrip statusStrip1;
        private XPTable.Models.ColumnModel cmPhone;
        private XPTable.Models.TableModel tmPhone;
        private XPTable.Models.TextColumn tcNo_p;
        private XPTable.Models.TextColumn tcOrg;
        private XPTable.Models.ImageColumn tcUserId_p;
        private XPTable.Models.TextColumn tcIp_p;
        private System.Windows.Forms.ContextMenuStrip cmsPhone;
        private System.Windows.Forms.ToolStripMenuItem miUpdateSpeedButton;
        private System.Windows.Forms.ToolStripMenuItem miAllUpdateSpeedButton;
        private MRG.Controls.UI.LoadingCircleToolStripMenuItem loadingCircleToolStripMenuItem1;
        private XPTable.Models.TextColumn tcGroupName;
        private System.Windows.Forms.ToolStripStatusLabel lbMessage;
        private XPTable.Models.TextColumn tcProfileName;
        private XPTable.Models.TextColumn tcProfileVersion;
        private XPTable.Models.TextColumn tcSessId;
        private System.Windows.Forms.Label label2;
        private weltedex.share.control.CTable tIpPhone;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Group ID and category name become path segments of the polling request; both stay empty
        /// until setPresenceSessionInfo is called.
        /// </summary>
        private string m_sGroupId = "";
        private string m_sCategoryName = "";
      	private ActiveSessionPanel m_oParent;
        /// <summary>
        /// The constructor overwrites these defaults. Port and auth are kept as strings and parsed
        /// with int.Parse and bool.Parse only when the polling thread builds its socket manager.
        /// </summary>
        private string m_sHttpHost = "127.0.0.1";
        private string m_sHttpPort = "80";
		private string m_sHttpId = "root";
		private string m_sHttpPwd = "router";
        private string m_sHttpAuth = "true";

		/// <summary>
		/// initProcess aborts any earlier thread before it starts a new one, so at most one polling
		/// thread runs at a time.
		/// </summary>
		private System.Threading.Thread            m_oIpPhoneSessThread         = null;
        /// <summary>
        /// Maps a session ID, the first field of each reply line, to its RowItem so repeated polls
        /// update rows in place rather than adding duplicates. Entries are removed together with
        /// their rows, and the map is cleared along with the table when a poll fails.
        /// </summary>
        private System.Collections.Hashtable       m_oIpPhoneRowHash            = new System.Collections.Hashtable();
        
        // Event Setting
        private SessionInvokeHandler OnSessionInvokeReceived;
		/// <summary>
		/// Only stores the connection settings and builds the UI; polling does not begin until
		/// setPresenceSessionInfo is called.
		/// </summary>
		public PhoneSessionMonitoringFrm(ActiveSessionPanel oParent, string sHttpHost, string sHttpPort, string sHttpId, string sHttpPwd, string sHttpAuth)
		{
			m_oParent    = oParent;
            m_sHttpHost  = sHttpHost;
            m_sHttpAuth  = sHttpAuth;
            m_sHttpId    = sHttpId;
            m_sHttpPort  = sHttpPort;
            m_sHttpPwd   = sHttpPwd;

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
            initComponent();

            // Regist an EventHandler
            this.OnSessionInvokeReceived += new SessionInvokeHandler(this.Session_OnSessionInvokeReceived);
		}
     
        /// <summary>
        /// Calling this again restarts polling with the new group and category, because initProcess
        /// replaces the running thread.
        /// </summary>
        public void setPresenceSessionInfo(string sGroupId, string sCategoryName)
        {
            m_sGroupId      = sGroupId;
            m_sCategoryName = sCategoryName;
            initProcess();
        }

        /// <summary>
        /// Runs on the UI thread after each poll and turns scrolling back on, which the row update
        /// switched off.
        /// </summary>
        private void Session_OnSessionInvokeReceived(weltedex.share.control.CTable tSession)
        {
            tSession.Scrollable = true;
        }

        protected override void Dispose( bool disposing )
		{
            // The polling loop keeps calling Invoke on this form, so it is stopped before the form
            // is torn down.
            if (m_oIpPhoneSessThread != null && m_oIpPhoneSessThread.IsAlive) {
                m_oIpPhoneSessThread.Abort();
            }

            if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
            // Runs after base disposal and dereferences m_oParent, so the parent passed to the
            // constructor must not be null.
            m_oParent.RemovePhoneFrm();
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.loadingCircleToolStripMenuItem1 = new MRG.Controls.UI.LoadingCircleToolStripMenuItem();
            this.lbMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmPhone = new XPTable.Models.ColumnModel();
            this.tcNo_p = new XPTable.Models.TextColumn();
            this.tcSessId = new XPTable.Models.TextColumn();
            this.tcUserId_p = new XPTable.Models.ImageColumn();
            this.tcOrg = new XPTable.Models.TextColumn();
            this.tcIp_p = new XPTable.Models.TextColumn();
            this.tcGroupName = new XPTable.Models.TextColumn();
            this.tcProfileName = new XPTable.Models.TextColumn();
            this.tcProfileVersion = new XPTable.Models.TextColumn();
            this.tmPhone = new XPTable.Models.TableModel();
            this.cmsPhone = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miUpdateSpeedButton = new System.Windows.Forms.ToolStripMenuItem();
            this.miAllUpdateSpeedButton = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.tIpPhone = new weltedex.share.control.CTable();
            this.statusStrip1.SuspendLayout();
            this.cmsPhone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tIpPhone)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadingCircleToolStripMenuItem1,
            this.lbMessage});
            this.statusStrip1.Location = new System.Drawing.Point(0, 417);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this.statusStrip1.Size = new System.Drawing.Size(595, 22);
            this.statusStrip1.TabIndex = 21;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // loadingCircleToolStripMenuItem1
            // 
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Active = true;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.AccessibleName = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Color = System.Drawing.Color.DarkGray;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.InnerCircleRadius = 6;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Location = new System.Drawing.Point(1, 2);
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Name = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.NumberSpoke = 9;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.OuterCircleRadius = 7;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.RotationSpeed = 200;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Size = new System.Drawing.Size(22, 20);
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.SpokeThickness = 4;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.IE7;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.TabIndex = 1;
            this.loadingCircleToolStripMenuItem1.LoadingCircleControl.Text = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.Name = "loadingCircleToolStripMenuItem1";
            this.loadingCircleToolStripMenuItem1.Size = new System.Drawing.Size(22, 20);
            this.loadingCircleToolStripMenuItem1.Text = "loadingCircleToolStripMenuItem1";
            // 
            // lbMessage
            // 
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(0, 17);
            // 
            // cmPhone
            // 
            this.cmPhone.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcNo_p,
            this.tcSessId,
            this.tcUserId_p,
            this.tcOrg,
            this.tcIp_p,
            this.tcGroupName,
            this.tcProfileName,
            this.tcProfileVersion});
            this.cmPhone.HeaderHeight = 19;
            // 
            // tcNo_p
            // 
            this.tcNo_p.Text = "No.";
            this.tcNo_p.Width = 50;
            // 
            // tcSessId
            // 
            this.tcSessId.Text = "Sess.ID";
            this.tcSessId.Visible = false;
            // 
            // tcUserId_p
            // 
            this.tcUserId_p.Text = "User.ID";
            this.tcUserId_p.Width = 100;
            // 
            // tcOrg
            // 
            this.tcOrg.Text = "Organization";
            this.tcOrg.Width = 120;
            // 
            // tcIp_p
            // 
            this.tcIp_p.Text = "IP Address";
            this.tcIp_p.Width = 100;
            // 
            // tcGroupName
            // 
            this.tcGroupName.Text = "Presence Group Name";
            this.tcGroupName.Width = 100;
            // 
            // tcProfileName
            // 
            this.tcProfileName.Text = "Profile Name";
            this.tcProfileName.Width = 100;
            // 
            // tcProfileVersion
            // 
            this.tcProfileVersion.Text = "Profile Version";
            this.tcProfileVersion.Width = 100;
            // 
            // tmPhone
            // 
            this.tmPhone.RowHeight = 16;
            // 
            // cmsPhone
            // 
            this.cmsPhone.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miUpdateSpeedButton,
            this.miAllUpdateSpeedButton});
            this.cmsPhone.Name = "cmsPhone";
            this.cmsPhone.Size = new System.Drawing.Size(208, 48);
            // 
            // miUpdateSpeedButton
            // 
            this.miUpdateSpeedButton.Enabled = false;
            this.miUpdateSpeedButton.Name = "miUpdateSpeedButton";
            this.miUpdateSpeedButton.Size = new System.Drawing.Size(207, 22);
            this.miUpdateSpeedButton.Text = "Update Speed Button";
            this.miUpdateSpeedButton.Click += new System.EventHandler(this.miUpdateSpeedButton_Click);
            // 
            // miAllUpdateSpeedButton
            // 
            this.miAllUpdateSpeedButton.Name = "miAllUpdateSpeedButton";
            this.miAllUpdateSpeedButton.Size = new System.Drawing.Size(207, 22);
            this.miAllUpdateSpeedButton.Text = "All Update Speed Button";
            this.miAllUpdateSpeedButton.Click += new System.EventHandler(this.miAllUpdateSpeedButton_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Silver;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(595, 18);
            this.label2.TabIndex = 24;
            this.label2.Text = "IP-Phone";
            // 
            // tIpPhone
            // 
            this.tIpPhone.BorderColor = System.Drawing.Color.Black;
            this.tIpPhone.ColumnModel = this.cmPhone;
            this.tIpPhone.ContextMenuStrip = this.cmsPhone;
            this.tIpPhone.DataMember = null;
            this.tIpPhone.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tIpPhone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tIpPhone.FullRowSelect = true;
            this.tIpPhone.GridLines = XPTable.Models.GridLines.Both;
            this.tIpPhone.GridLineStyle = XPTable.Models.GridLineStyle.Solid;
            this.tIpPhone.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tIpPhone.Location = new System.Drawing.Point(0, 18);
            this.tIpPhone.Name = "tIpPhone";
            this.tIpPhone.NoItemsText = "";
            this.tIpPhone.SelectionBackColor = System.Drawing.Color.SteelBlue;
            this.tIpPhone.SelectionForeColor = System.Drawing.Color.White;
            this.tIpPhone.SelectionStyle = XPTable.Models.SelectionStyle.ListView;
            this.tIpPhone.Size = new System.Drawing.Size(595, 399);
            this.tIpPhone.TabIndex = 25;
            this.tIpPhone.TableModel = this.tmPhone;
            this.tIpPhone.UnfocusedBorderColor = System.Drawing.Color.Black;
            this.tIpPhone.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.tIpPhone.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tIpPhone_MouseDown);
            // 
            // PhoneSessionMonitoringFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 439);
            this.Controls.Add(this.tIpPhone);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PhoneSessionMonitoringFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.cmsPhone.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tIpPhone)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Runs after InitializeComponent, so the title set here replaces any designer value.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Presence Session Monitoring";
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ShowInTaskbar = false;
        }

        private void initProcess()
        {
            if (m_oIpPhoneSessThread != null) { 
                m_oIpPhoneSessThread.Abort(); 
                m_oIpPhoneSessThread = null;
            }
            m_oIpPhoneSessThread = new System.Threading.Thread(new System.Threading.ThreadStart(processIpPhoneSession));
            // A background thread does not keep the process alive once the foreground threads have
            // exited.
            m_oIpPhoneSessThread.IsBackground = true;
            m_oIpPhoneSessThread.Name         = "Phone Session Monitoring";
            m_oIpPhoneSessThread.Start();
        }

        /// <summary>
        /// Endless polling loop that runs on the worker thread. Each pass either refreshes the
        /// table or, on any exception, clears it and shows the error, then sleeps.
        /// </summary>
        private void processIpPhoneSession()
        {
            http.CSocketMgr hSocketMgr = null;
            try {
                // A parse or connection failure is only logged here, and hSocketMgr then stays
                // null.
                hSocketMgr = new http.CSocketMgr(m_sHttpHost, int.Parse(m_sHttpPort), bool.Parse(m_sHttpAuth), m_sHttpId, m_sHttpPwd);
            } catch (Exception exp) {
                weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG_EXCEPTION, exp.ToString());
            }

            while (true) {
                try {
                        // With group "g1" and category "c1" the path is
                        // "/exec/show/presence-server/presencegroup/address-client/g1/c1/http".
                        // Each BodyMultiValue entry is a string array: 0 session ID, 1 user ID, 2
                        // IP, 3 group name, 4 profile name, 5 profile version, 6 user DN.
                        http.CliResult oCli = hSocketMgr.SendCli( "/exec/show/presence-server/presencegroup/address-client/"
                                                                 + m_sGroupId + "/" + m_sCategoryName + "/http");

                        // Invoke is synchronous, so the table and row map are changed on the UI
                        // thread while the worker waits.
                        this.Invoke((MethodInvoker)delegate {
                        // Mark and sweep: every flag is reset to 0, each row present in the reply
                        // is set to 1, and rows still at 0 are removed afterwards.
                        this.clearUpdatedToSession(this.tIpPhone);

                        this.tIpPhone.Scrollable = false;
                        for (int i = 0; i < oCli.BodyMultiValue.Count; i++) {
                            string[] lines = (string[])oCli.BodyMultiValue[i];
                            lock(this) {
                                try {
                                    // An existing row keeps its cell 1, the session ID, because
                                    // that value is the map key; every other cell is refreshed.
                                    if (m_oIpPhoneRowHash.ContainsKey(lines[0])) {
                                        weltedex.comm.RowItem oRowitem = (weltedex.comm.RowItem)this.m_oIpPhoneRowHash[lines[0]];
                                        oRowitem.Cells[0].Text  = (i+1).ToString();
                                        oRowitem.Cells[2].Text  = lines[1];
                                        oRowitem.Cells[3].Text  = weltedex.comm.Common.getUserDnToOrgPath(lines[6]);
                                        oRowitem.Cells[4].Text  = lines[2];
                                        oRowitem.Cells[5].Text  = lines[3];
                                        oRowitem.Cells[6].Text  = lines[4];
                                        oRowitem.Cells[7].Text  = lines[5];
                                        oRowitem.Id             = lines[0];
                                        oRowitem.Updated        = 1;
                                    } else {
                                        // The eight cells follow the column order of cmPhone. The
                                        // User.ID cell also carries the user icon for its
                                        // ImageColumn.
                                        XPTable.Models.Cell[] cell = new XPTable.Models.Cell[8];
                                        cell[0] = new XPTable.Models.Cell((i+1).ToString());
                                        cell[1] = new XPTable.Models.Cell(lines[0]);
                                        cell[2] = new XPTable.Models.Cell(lines[1], Properties.Resources.user);
                                        cell[3] = new XPTable.Models.Cell(weltedex.comm.Common.getUserDnToOrgPath(lines[6]));
                                        cell[4] = new XPTable.Models.Cell(lines[2]);
                                        cell[5] = new XPTable.Models.Cell(lines[3]);
                                        cell[6] = new XPTable.Models.Cell(lines[4]);
                                        cell[7] = new XPTable.Models.Cell(lines[5]);
                                        weltedex.comm.RowItem oRowitem = new weltedex.comm.RowItem(cell);
                                        oRowitem.Id            = lines[0];
                                        oRowitem.Updated       = 1;
                                        this.tIpPhone.TableModel.Rows.Add(oRowitem);
                                        this.m_oIpPhoneRowHash.Add(lines[0], oRowitem);
                                    }
                                } catch (Exception exp) {
                                    weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG_EXCEPTION, exp.ToString());
                                }
                            } // lock(this)
                        } // for

                        this.removeNotUpdateToSession(this.tIpPhone);
                        // Renumbering is needed because new rows are appended at the end. For
                        // example, with table A,B and reply C,B, row B gets "2" and C is added
                        // last with "1", giving 2,1. This call turns them into 1,2.
                        this.initRowsNumber(this.tIpPhone);
                        });
                    
                        // On the worker thread InvokeRequired is true, so the scroll handler is
                        // queued with BeginInvoke rather than called directly.
                        if (InvokeRequired) {
                            this.BeginInvoke(this.OnSessionInvokeReceived, new object[] { this.tIpPhone });
                        }
                        this.lbMessage.Text    = "  " + m_sHttpHost + ":" + m_sHttpPort + " ok!";
                } catch (Exception exp) {
                        // Any failure, including a failed request, empties both the table and the
                        // row map, so the next successful poll rebuilds every row from scratch.
                        this.tIpPhone.TableModel.Rows.Clear();
                        this.m_oIpPhoneRowHash.Clear();
                        this.lbMessage.Text   = "  " + m_sHttpHost + ":" + m_sHttpPort + " " + exp.Message;
                        weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG_EXCEPTION, exp.ToString());
                }
                // Waits PRES_SESS_INTERVAL seconds between polls.
                System.Threading.Thread.Sleep(weltedex.comm.Common.PRES_SESS_INTERVAL * 1000);
            }
        }

        private void initRowsNumber(weltedex.share.control.CTable tSession)
        {
            // BeginUpdate and EndUpdate wrap the loop so the table redraws once rather than once
            // per row.
            tSession.BeginUpdate();
            for (int i = 0; i < tSession.TableModel.Rows.Count; i++) {
                weltedex.comm.RowItem row = (weltedex.comm.RowItem)tSession.TableModel.Rows[i];
                row.Cells[0].Text = (i+1).ToString();
            }
            tSession.EndUpdate();
        }

        private void clearUpdatedToSession(weltedex.share.control.CTable tSession)
        {
            for (int i = 0; i < tSession.TableModel.Rows.Count; i++) {
                weltedex.comm.RowItem row = (weltedex.comm.RowItem)tSession.TableModel.Rows[i];
                row.Updated = 0;
            }
        }

        private void removeNotUpdateToSession(weltedex.share.control.CTable tSession)
        {
            // Rows are first collected and then removed, because removing inside the index loop
            // would shift later rows and skip them.
            ArrayList arrList = new ArrayList();
            for (int i = 0; i < tSession.TableModel.Rows.Count; i++) {
                weltedex.comm.RowItem row = (weltedex.comm.RowItem)tSession.TableModel.Rows[i];
                if (row.Updated == 0) {
                    arrList.Add(row);
                }
            }
            for (int i = 0; i < arrList.Count; i++) {
                weltedex.comm.RowItem row = (weltedex.comm.RowItem)arrList[i];
                if (m_oIpPhoneRowHash.ContainsKey(row.Id)) {
                    m_oIpPhoneRowHash.Remove(row.Id);
                }
                tSession.TableModel.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Only selected rows whose profile version equals "old", ignoring case, qualify. Their IDs
        /// are joined with "&amp;" and then split back into an array: "s1&amp;s2" becomes
        /// {"s1","s2"}. No dialog opens if nothing qualifies.
        /// </summary>
        private void miUpdateSpeedButton_Click(object sender, System.EventArgs e)
        {
            StringBuilder strTel = new StringBuilder();
            for (int i = 0; i < this.tIpPhone.SelectedItems.Length; i++) {
                weltedex.comm.RowItem rowItem = this.tIpPhone.SelectedItems[i] as weltedex.comm.RowItem;
                if (rowItem != null) {
                    if (rowItem.Cells[7].Text.ToLower().CompareTo("old") == 0) {
                        if (strTel.Length > 0) strTel.Append("&");
                        strTel.Append(rowItem.Id);
                    }
                }
            }
            if (strTel.Length > 0) {
                PresenceUpdaterDlg dlgUpdater = new PresenceUpdaterDlg(UpdateMode.umSpeedButton, strTel.ToString().Split('&'), m_sHttpHost, m_sHttpPort, m_sHttpId, m_sHttpPwd, m_sHttpAuth);
                dlgUpdater.Show(this);
            }
        }

        /// <summary>
        /// Same selection rule as miUpdateSpeedButton_Click, applied to every row in the table
        /// instead of only the selected ones.
        /// </summary>
        private void miAllUpdateSpeedButton_Click(object sender, System.EventArgs e)
        {
            StringBuilder strTel = new StringBuilder();
            for (int i = 0; i < this.tIpPhone.TableModel.Rows.Count; i++) {
                weltedex.comm.RowItem rowItem = this.tIpPhone.TableModel.Rows[i] as weltedex.comm.RowItem;
                if (rowItem != null) {
                    if (rowItem.Cells[7].Text.ToLower().CompareTo("old") == 0) {
                        if (strTel.Length > 0) strTel.Append("&");
                        strTel.Append(rowItem.Id);
                    }
                }
            }
            if (strTel.Length > 0) {
                PresenceUpdaterDlg dlgUpdater = new PresenceUpdaterDlg(UpdateMode.umSpeedButton, strTel.ToString().Split('&'), m_sHttpHost, m_sHttpPort, m_sHttpId, m_sHttpPwd, m_sHttpAuth);
                dlgUpdater.Show(this);
            }
        }

        /// <summary>
        /// The per-selection menu item is enabled only when at least one row is selected at the
        /// moment of the mouse press.
        /// </summary>
        private void tIpPhone_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.tIpPhone.SelectedItems.Length > 0) {
                this.miUpdateSpeedButton.Enabled = true;
            } else {
                this.miUpdateSpeedButton.Enabled = false;
            }
        }
    }
}
