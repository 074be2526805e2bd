/*
 * Shows the live IVR media sessions of one server in a table that refreshes itself by polling. A
 * background thread started in the constructor runs a loop. Each pass reconnects an IVR SSCP
 * provider for the given address if needed, marks every row "0" and asks for session info. Replies
 * come in through the provider's event, are passed to the UI thread, and are merged into the table
 * through a hash keyed by session id. After the last page of a reply, rows still marked "0" are
 * removed from both the table and the hash, so the two stay in step.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using weltedex.share;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using XPTable.Models;
using weltedex.share.control;

namespace weltedex.ui.services.ivr.monitoring
{
	public class IvrSessionPanel : UserControl
	{
        private MenuNode m_oServerNode;
        private SscpIvrProvider m_oProvider;
	
        private Thread m_oThread;
        private CTable tIvrSession;
        private ColumnModel columnModel1;
        private TextColumn tcCallId;
        private TextColumn tcIvrScenario;
        private TextColumn tcScenarioNumber;
        private TextColumn tcStartTime;
        private TextColumn tcCodec;
        private TextColumn tcDuration;
        private TextColumn tcCallingNum;
        private TextColumn tcCallingUser;
        private TableModel tableModel1;
      
        /// <summary>
        /// Maps a session id to its RowItem, so a session seen again updates its row in place
        /// instead of adding a duplicate. Entries are added and removed together with the table
        /// rows.
        /// </summary>
        private Hashtable m_oIvrSessionHash = new Hashtable();
        private string m_sIpAddr = "";

		private System.ComponentModel.IContainer components = null;

        public IvrSessionPanel(MenuNode oServerNode, string sIpAddr)
		{
            m_oServerNode = oServerNode;
			
            InitializeComponent();

            m_sIpAddr = sIpAddr;

            // The thread starts after InitializeComponent, so the table already exists when the
            // loop first walks its rows.
            m_oThread = new Thread(new ThreadStart(Execute));
            m_oThread.IsBackground = true;
            m_oThread.Name = "IVR session monitoring";
            m_oThread.Start();
		}

		protected override void Dispose( bool disposing )
		{
            // The polling loop is stopped before the handler is detached, so the loop can no
            // longer reach the provider while the panel is torn down.
            if (m_oThread != null && m_oThread.IsAlive)
            {
                m_oThread.Abort();
                m_oThread = null;
            }

            if (m_oProvider != null)
            {
                // Detaching the handler keeps later provider events from calling into this
                // disposed control.
                m_oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
            }

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.tIvrSession = new weltedex.share.control.CTable();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.tcCallId = new XPTable.Models.TextColumn();
            this.tcIvrScenario = new XPTable.Models.TextColumn();
            this.tcScenarioNumber = new XPTable.Models.TextColumn();
            this.tcStartTime = new XPTable.Models.TextColumn();
            this.tcCodec = new XPTable.Models.TextColumn();
            this.tcDuration = new XPTable.Models.TextColumn();
            this.tcCallingNum = new XPTable.Models.TextColumn();
            this.tcCallingUser = new XPTable.Models.TextColumn();
            this.tableModel1 = new XPTable.Models.TableModel();
            ((System.ComponentModel.ISupportInitialize)(this.tIvrSession)).BeginInit();
            this.SuspendLayout();
            // 
            // tIvrSession
            // 
            this.tIvrSession.BorderColor = System.Drawing.Color.Black;
            this.tIvrSession.ColumnModel = this.columnModel1;
            this.tIvrSession.DataMember = null;
            this.tIvrSession.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tIvrSession.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tIvrSession.GridLines = XPTable.Models.GridLines.Both;
            this.tIvrSession.GridLineStyle = XPTable.Models.GridLineStyle.Both;
            this.tIvrSession.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tIvrSession.Location = new System.Drawing.Point(0, 0);
            this.tIvrSession.Name = "tIvrSession";
            this.tIvrSession.NoItemsText = "";
            this.tIvrSession.Size = new System.Drawing.Size(729, 293);
            this.tIvrSession.TabIndex = 0;
            this.tIvrSession.TableModel = this.tableModel1;
            this.tIvrSession.Text = "cTable1";
            this.tIvrSession.UnfocusedBorderColor = System.Drawing.Color.Black;
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcCallId,
            this.tcIvrScenario,
            this.tcScenarioNumber,
            this.tcStartTime,
            this.tcCodec,
            this.tcDuration,
            this.tcCallingNum,
            this.tcCallingUser});
            // 
            // tcCallId
            // 
            this.tcCallId.Editable = false;
            this.tcCallId.Text = "Call ID";
            this.tcCallId.Width = 50;
            // 
            // tcIvrScenario
            // 
            this.tcIvrScenario.Editable = false;
            this.tcIvrScenario.Text = "IVR Scenario";
            this.tcIvrScenario.Width = 120;
            // 
            // tcScenarioNumber
            // 
            this.tcScenarioNumber.Editable = false;
            this.tcScenarioNumber.Text = "Scenario Number";
            this.tcScenarioNumber.Width = 100;
            // 
            // tcStartTime
            // 
            this.tcStartTime.Editable = false;
            this.tcStartTime.Text = "Start Time";
            this.tcStartTime.Width = 120;
            // 
            // tcCodec
            // 
            this.tcCodec.Editable = false;
            this.tcCodec.Text = "Codec";
            // 
            // tcDuration
            // 
            this.tcDuration.Editable = false;
            this.tcDuration.Text = "Duration (sec)";
            this.tcDuration.Width = 80;
            // 
            // tcCallingNum
            // 
            this.tcCallingNum.Editable = false;
            this.tcCallingNum.Text = "Calling Number";
            this.tcCallingNum.Width = 100;
            // 
            // tcCallingUser
            // 
            this.tcCallingUser.Editable = false;
            this.tcCallingUser.Text = "Calling User";
            this.tcCallingUser.Width = 100;
            // 
            // IvrSessionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tIvrSession);
            this.Name = "IvrSessionPanel";
            this.Size = new System.Drawing.Size(729, 293);
            ((System.ComponentModel.ISupportInitialize)(this.tIvrSession)).EndInit();
            this.ResumeLayout(false);

        }		
		#endregion

        private void Execute()
        {
            // Runs until the thread is aborted in Dispose. Each pass reconnects if needed and then
            // sends one poll request.
            while (true)
            {
                try
                {
                    // A missing or disconnected provider is replaced by a fresh connection for
                    // m_sIpAddr, and the handler is attached to that new connection.
                    if (m_oProvider == null || !m_oProvider.isConnected())
                    {
                        m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getIvrSscpConnection(m_sIpAddr);
                        m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
                    }

                    if (m_oProvider != null && m_oProvider.isConnected())
                    {
                        // Each row is reset to "0" before the request. Rows the reply refreshes
                        // become "1", and the rest are recognised as ended sessions after the
                        // final page.
                        initFlag();
                        m_oProvider.sendGetMediaSessionInfo();
                    }

                    // The poll interval is ten seconds. After an exception the loop waits five
                    // seconds instead and tries again.
                    Thread.Sleep(10000);
                }
                catch (Exception e)
                {
                    Debug.println("[ivr] IvrSessionPanel.Execute() -> " + e.ToString());
                    Thread.Sleep(5 * 1000);
                }
            }
        }

        #region SSCP message received
        void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            // Provider events may arrive on another thread. BeginInvoke posts the call to the UI
            // thread without blocking the sender, because the handler touches the table, the
            // cursor and message boxes.
            if (this.InvokeRequired)
            {
                SscpReceivedHandler oHandler = new SscpReceivedHandler(OnSscpReceived);
                this.BeginInvoke(oHandler, new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp });
            }
            else
            {
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
        }

        void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                switch (nCommandId)
                {
                    case (int)Cmds.SSCP_GetMediaSessionInfo://1206
                        Debug.println("#1 GetMediaSessionSize...");

                        SSCPGetMediaSessionInfo oSessionInfo = arg as SSCPGetMediaSessionInfo;
                        
                        // Only a reply with ResultId 0 is merged. A null or failed reply is only
                        // logged, and the rows keep their "0" marks until the next poll resets
                        // them.
                        if (oSessionInfo != null && oSessionInfo.ResultId == 0)
                        {
                            bool isLastRecv = false;
                                                        
                            // Replies can be split into pages. Stale rows are removed only on the
                            // last page, for example page 3 of 3. On page 1 of 3, sessions that
                            // arrive on later pages would still read "0" and be removed too early.
                            if (oSessionInfo.CurrentPage == oSessionInfo.TotalPage)
                                isLastRecv = true;
                            
                            updateSessionList(oSessionInfo.UMSList, isLastRecv);
                        }
                        else
                        {
                            Debug.println("[ivr] <sscp:GetMediaSessionInfo> message error! ");
                        }

                        break;

                    case (int)Cmds.SSCP_CLI://1700
                        SscpCliResult cli = (SscpCliResult)arg;
                        // The cursor is restored whatever the result. A nonzero ResultId shows the
                        // result name in an error box.
                        Cursor = Cursors.Default;

                        if (cli.ResultId != 0)
                        {
                            MessageBox.Show(this, cli.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (cli.Cli.IndexOf("show ivr scenario http") != -1)
                        {
                        }
                        break;

                }
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
            }
        }

        private void initFlag()
        {
            // Rows that are not RowItem instances are skipped and keep their current mark.
            for (int i = 0; i < this.tIvrSession.TableModel.Rows.Count; i++)
            {
                RowItem oItem = tIvrSession.TableModel.Rows[i] as RowItem;

                if (oItem != null)
                    oItem.Tag = "0";
            }
        }

        private void updateSessionList(ArrayList oSessionList, bool isLastRecv)
        {
            try
            {
                Debug.println("updateSessionList >> " + oSessionList.Count);

                for (int i = 0; i < oSessionList.Count; i++)
                {
                    SessionClass oSession = oSessionList[i] as SessionClass;

                    if (oSession != null)
                    {
                        RowItem oItem;

                        // For a known session, cells 1 to 7 are overwritten in column order and
                        // the row is marked "1". Cell 0, the id, never changes.
                        if (m_oIvrSessionHash.ContainsKey(oSession.Id))
                        {
                            oItem = m_oIvrSessionHash[oSession.Id] as RowItem;

                            if (oItem != null)
                            {
                                oItem.Cells[1].Text = oSession.ScenarioName;
                                oItem.Cells[2].Text = oSession.DestAddress;
                                oItem.Cells[3].Text = Common.ConvertIntegerToDateTime(oSession.StartTime);
                                oItem.Cells[4].Text = Common.GetAudioCodecString(oSession.AudioCodec);
                                oItem.Cells[5].Text = oSession.Duration.ToString();
                                oItem.Cells[6].Text = oSession.SrcAddress;
                                oItem.Cells[7].Text = oSession.SrcUser;

                                oItem.Tag = "1";
                            }
                        }
                        else
                        {
                            // For a new session, the eight cell texts follow the column order: id,
                            // scenario, destination, start time, codec, duration, source address
                            // and source user.
                            string[] sBuffer = new string[8];
                            sBuffer[0] = oSession.Id;
                            sBuffer[1] = oSession.ScenarioName;
                            sBuffer[2] = oSession.DestAddress;
                            sBuffer[3] = Common.ConvertIntegerToDateTime(oSession.StartTime);
                            sBuffer[4] = Common.GetAudioCodecString(oSession.AudioCodec);
                            sBuffer[5] = oSession.Duration.ToString();
                            sBuffer[6] = oSession.SrcAddress;
                            sBuffer[7] = oSession.SrcUser;

                            oItem = new RowItem(sBuffer);
                            oItem.Id = oSession.Id;
                            oItem.Tag = "1";

                            this.tIvrSession.TableModel.Rows.Add(oItem);
                            // The id becomes the hash key. Hashtable.Add throws on a duplicate
                            // key, but the ContainsKey check above rules that out.
                            m_oIvrSessionHash.Add(oSession.Id, oItem);
                        }
                    }
                }

                // Cleanup runs only after the final page, once every current session has had its
                // chance to be marked "1".
                if (isLastRecv)
                {
                    removeNotUpdateToSession();
                }
            }
            catch (Exception e)
            {
                Debug.println("[ivr] IvrSessionPanel.updateSessionList() : " + e.ToString());
            }
        }

        private void removeNotUpdateToSession()
        {
            // Stale rows are first collected and then removed in a second pass. Removing from Rows
            // while indexing it would shift later rows down and skip some of them.
            ArrayList aNotUpdateToSession = new ArrayList();

            for (int i = 0; i < tIvrSession.TableModel.Rows.Count; i++)
            {
                RowItem oItem = (RowItem)tIvrSession.TableModel.Rows[i];

                // A row counts as stale when its Tag is still "0", meaning no page of this poll
                // refreshed it.
                if (oItem.Tag.ToString().CompareTo("0") == 0)
                {
                    aNotUpdateToSession.Add(oItem);
                }
            }

            for (int i = 0; i < aNotUpdateToSession.Count; i++)
            {
                RowItem oItem = (RowItem)aNotUpdateToSession[i];

                // The hash entry is dropped along with the row, so a later session with the same
                // id gets a fresh row instead of a reference to a removed one.
                if (m_oIvrSessionHash.ContainsKey(oItem.Id))
                {
                    m_oIvrSessionHash.Remove(oItem.Id);
                }

                tIvrSession.TableModel.Rows.Remove(oItem);
            }
        }
        #endregion
    }
}
