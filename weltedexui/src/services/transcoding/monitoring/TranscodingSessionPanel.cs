/*
 * Polls one transcoding server for its active sessions and shows them in a table. The constructor
 * starts a background thread. Every ten seconds that thread gets or renews a connection for the
 * given IP through the server node's SSCP connector, subscribes to replies and sends a CLI command
 * that asks for session monitoring as XML. Replies can arrive on another thread and are passed to
 * the UI thread. There, a successful reply clears the table and adds one row per session element.
 * Dispose stops the thread if it is running and unsubscribes from the provider.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.comm;
using weltedex.share;
using XPTable.Models;
using XPTable.Editors;
using XPTable.Renderers;
using XPTable.Sorting;
using XPTable.Events;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using System.Xml;

namespace weltedex.ui.services.transcoding.monitoring
{
    public class TranscodingSessionPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Keyed by row Id. removeNotUpdateToSession removes a row's key from it when it drops that
        /// row.
        /// </summary>
        private System.Collections.Hashtable m_oTranscodingSessionHash = new System.Collections.Hashtable();
        private weltedex.share.control.CTable tTranscodingSession;
        private TableModel tableModel1;
        private ColumnModel columnModel1;
        private TextColumn tcNo;
        private TextColumn tcRequestServer;
        private TextColumn tcStartTime;
        private TextColumn tcReqSvrIp;
        private TextColumn tcMyPort;
        private TextColumn tcDestIP;
        private TextColumn tcDestPort;
        private TextColumn tcSrcCodec;
        private TextColumn tcDestCodec;

        private MenuNode m_oServerNode;
        /// <summary>
        /// Current connection. Execute replaces it whenever it is null or disconnected, and Dispose
        /// reads it to unsubscribe.
        /// </summary>
        private SscpTranscodingProvider m_oProvider;
        private System.Threading.Thread m_oThread;
        /// <summary>
        /// IP of the transcoding server to monitor, passed to getTranscodingSscpConnection on every
        /// reconnect.
        /// </summary>
        private string m_sIpAddr = "";
        /// <summary>
        /// Prevents stacked error boxes: while one is open, further error replies are dropped
        /// without a message.
        /// </summary>
        private bool m_bErrorShowing = false;
        private System.ComponentModel.IContainer components = null;

        public TranscodingSessionPanel(MenuNode oServerNode, string sIpAddr)
        {
            m_oServerNode = oServerNode;

            InitializeComponent();

            // Assigned before the thread starts, because Execute reads it on its first pass.
            m_sIpAddr = sIpAddr;

            m_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Execute));
            // A background thread does not keep the process alive on exit. Polling starts as soon
            // as the panel is constructed.
            m_oThread.IsBackground = true;
            m_oThread.Name = "Transcoding session monitoring";
            m_oThread.Start();
        }

        /// <summary>
        /// The thread is aborted only while it is still alive. The handler is detached so replies
        /// no longer reach this panel. Removing with a new delegate works because delegates for the
        /// same method and target compare equal.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (m_oThread != null)
            {
                if (m_oThread.IsAlive)
                {
                    m_oThread.Abort();
                    m_oThread = null;
                }
            }

            if (m_oProvider != null)
            {
                m_oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
            }   

            if (disposing)
            {
                if (components != null)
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
            this.tTranscodingSession = new weltedex.share.control.CTable();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.tcNo = new XPTable.Models.TextColumn();
            this.tcRequestServer = new XPTable.Models.TextColumn();
            this.tcStartTime = new XPTable.Models.TextColumn();
            this.tcReqSvrIp = new XPTable.Models.TextColumn();
            this.tcMyPort = new XPTable.Models.TextColumn();
            this.tcSrcCodec = new XPTable.Models.TextColumn();
            this.tcDestIP = new XPTable.Models.TextColumn();
            this.tcDestPort = new XPTable.Models.TextColumn();
            this.tcDestCodec = new XPTable.Models.TextColumn();
            this.tableModel1 = new XPTable.Models.TableModel();
            ((System.ComponentModel.ISupportInitialize)(this.tTranscodingSession)).BeginInit();
            this.SuspendLayout();
            // 
            // tTranscodingSession
            // 
            this.tTranscodingSession.BorderColor = System.Drawing.Color.Black;
            this.tTranscodingSession.ColumnModel = this.columnModel1;
            this.tTranscodingSession.DataMember = null;
            this.tTranscodingSession.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tTranscodingSession.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tTranscodingSession.GridLines = XPTable.Models.GridLines.Both;
            this.tTranscodingSession.GridLineStyle = XPTable.Models.GridLineStyle.DashDot;
            this.tTranscodingSession.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tTranscodingSession.Location = new System.Drawing.Point(0, 0);
            this.tTranscodingSession.Name = "tTranscodingSession";
            this.tTranscodingSession.NoItemsText = "";
            this.tTranscodingSession.Size = new System.Drawing.Size(816, 382);
            this.tTranscodingSession.TabIndex = 0;
            this.tTranscodingSession.TableModel = this.tableModel1;
            this.tTranscodingSession.Text = "cTable1";
            this.tTranscodingSession.UnfocusedBorderColor = System.Drawing.Color.Black;
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.tcNo,
            this.tcStartTime,
            this.tcRequestServer,
            this.tcReqSvrIp,
            this.tcMyPort,
            this.tcSrcCodec,
            this.tcDestIP,
            this.tcDestPort,
            this.tcDestCodec});
            // 
            // tcNo
            // 
            this.tcNo.Editable = false;
            this.tcNo.Text = "No.";
            this.tcNo.Width = 30;
            // 
            // tcRequestServer
            // 
            this.tcRequestServer.Editable = false;
            this.tcRequestServer.Text = "Request Server";
            this.tcRequestServer.Width = 100;
            // 
            // tcStartTime
            // 
            this.tcStartTime.Editable = false;
            this.tcStartTime.Text = "Start Time";
            this.tcStartTime.Width = 130;
            // 
            // tcReqSvrIp
            // 
            this.tcReqSvrIp.Editable = false;
            this.tcReqSvrIp.Text = "Requst Server IP";
            this.tcReqSvrIp.Width = 100;
            // 
            // tcMyPort
            // 
            this.tcMyPort.Editable = false;
            this.tcMyPort.Text = "Transcoding Server Port";
            this.tcMyPort.Width = 140;
            // 
            // tcSrcCodec
            // 
            this.tcSrcCodec.Editable = false;
            this.tcSrcCodec.Text = "Source Codec";
            this.tcSrcCodec.Width = 80;
            // 
            // tcDestIP
            // 
            this.tcDestIP.Editable = false;
            this.tcDestIP.Text = "Destination IP";
            this.tcDestIP.Width = 90;
            // 
            // tcDestPort
            // 
            this.tcDestPort.Editable = false;
            this.tcDestPort.Text = "Destination Port";
            this.tcDestPort.Width = 90;
            // 
            // tcDestCodec
            // 
            this.tcDestCodec.Text = "Destination Codec";
            this.tcDestCodec.Width = 110;
            // 
            // TranscodingSessionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tTranscodingSession);
            this.Name = "TranscodingSessionPanel";
            this.Size = new System.Drawing.Size(816, 382);
            ((System.ComponentModel.ISupportInitialize)(this.tTranscodingSession)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Loops for the life of the thread. It sleeps 10000 ms after each pass and 5000 ms after
        /// any exception, so a failing connection attempt is retried every five seconds. If no
        /// connected provider is obtained, nothing is sent and the full ten-second wait follows.
        /// </summary>
        private void Execute()
        {
            while (true)
            {
                try
                {
                    if (m_oProvider == null || m_oProvider.isConnected() == false)
                    {
                        m_oProvider = ((DServer)m_oServerNode.DS).SscpConnector.getTranscodingSscpConnection(m_sIpAddr);
                    }
                    if (m_oProvider != null && m_oProvider.isConnected() == true)
                    {
                        // Removing the handler before adding it keeps it attached exactly once to
                        // whichever provider is current, including one just created.
                        m_oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
                        m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
                        // Marks every existing row "0" before the request is sent.
                        initFlag();
                        m_oProvider.beginSendCli("show transcoding session monitoring xml");
                    }

                    System.Threading.Thread.Sleep(10000);
                }
                catch (System.Exception E)
                {
                    DebugView.Debug.println("[transcoding] TranscodingSessionPanel.Execute() -> " + E.ToString());
                    System.Threading.Thread.Sleep(5000);
                }
            }
        }

        /// <summary>
        /// Passes provider callbacks to the UI thread with BeginInvoke, which returns without
        /// waiting, so the provider's thread is not blocked. Calls already on the UI thread run
        /// directly.
        /// </summary>
        private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            if (this.InvokeRequired)
            {
                weltedex.sscp.manager.SscpReceivedHandler d = new SscpReceivedHandler(OnSscpReceived);
                this.BeginInvoke(d, new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp });
            }
            else
            {
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
        }

        /// <summary>
        /// Handles only command id 1700, whose argument is an SscpCliResult, and ignores every
        /// other id. A nonzero ResultId shows ResultName in an error box and returns. A reply is
        /// used only if its Cli contains the monitoring command and its ResultText is non-empty, so
        /// an empty reply leaves the previous rows in place.
        /// </summary>
        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                switch (nCommandId)
                {
                    case 1700:	// cli
                        {
                            SscpCliResult result = (SscpCliResult)arg;

                            this.Cursor = Cursors.Default;

                            // process error
                            if (result.ResultId != 0)
                            {
                                if (!m_bErrorShowing)
                                {
                                    m_bErrorShowing = true;
                                    try
                                    {
                                        MessageBox.Show(this, result.ResultName, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    }
                                    finally
                                    {
                                        m_bErrorShowing = false;
                                    }
                                }
                                return;
                            }

                            if (result.Cli.IndexOf("show transcoding session monitoring xml") != -1)
                            {
                                if (result.ResultText.CompareTo("") != 0)
                                {
                                    try
                                    {
                                        // Rows are cleared before parsing. If parsing throws
                                        // partway, the table keeps only the sessions added before
                                        // the failure.
                                        tTranscodingSession.TableModel.Rows.Clear();
                                        XmlDocument xmlDoc = new XmlDocument();
                                        xmlDoc.LoadXml(result.ResultText);
                                        XmlNodeList xnl = xmlDoc.GetElementsByTagName("session");
                                        // Gives 1-based display numbers in document order,
                                        // starting again at 1 on each refresh.
                                        int orderNum = 0;
                                        for (int i = 0; i < xnl.Count; i++)
                                        {
                                            orderNum++;
                                            XmlNode trans = xnl.Item(i);
                                            // GetNamedItem returns null for a missing attribute.
                                            // Reading Value then throws, which ends the refill at
                                            // that session.
                                            XmlAttribute xa = (XmlAttribute)trans.Attributes.GetNamedItem("id");
                                            string sId = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("req_server");
                                            string sReqServer = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("reqsvr_ip");
                                            string sReqSvrIp = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("start_time");
                                            string sStartTime = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("my_port");
                                            string sMyPort = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("src_codec");
                                            string sSrcCodec = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("dst_ip");
                                            string sDstIp = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("dst_port");
                                            string sDstPort = xa.Value;
                                            xa = (XmlAttribute)trans.Attributes.GetNamedItem("dst_codec");
                                            string sDstCodec = xa.Value;

                                            // The cells follow the column model order (No, Start
                                            // Time, Request Server, and so on), not the order the
                                            // attributes were read in. Coded fields are converted
                                            // for display: req_server "2", for example, goes
                                            // through GetRequestServer and shows as "IVR", and
                                            // both codecs go through GetMediaAudioCodecString.
                                            String[] szData = new String[9] { orderNum.ToString(), weltedex.comm.Common.ConvertTime(sStartTime),
                                                                            GetRequestServer(Int32.Parse(sReqServer)), sReqSvrIp, sMyPort,
                                                                            weltedex.comm.Common.GetMediaAudioCodecString(Int32.Parse(sSrcCodec)), sDstIp, sDstPort,
                                                                            weltedex.comm.Common.GetMediaAudioCodecString(Int32.Parse(sDstCodec)) };

                                            RowItem r = new RowItem(szData);
                                            // The session id is kept on the row as Id, which
                                            // removeNotUpdateToSession uses as the hash key.
                                            r.Id = sId;
                                            tTranscodingSession.TableModel.Rows.Add(r);
                                        }
                                    }
                                    catch (System.Exception E)
                                    {
                                        DebugView.Debug.println(E.ToString());
                                    }
                                }
                            }
                            break;
                        }
                }
            }
            catch (System.Exception E)
            {
                DebugView.Debug.println(E.ToString());
            }
        }

        /// <summary>
        /// Sets Tag to "0" on each RowItem. Rows of any other type are skipped by the as-cast.
        /// </summary>
        private void initFlag()
        {
            for (int i = 0; i < this.tTranscodingSession.TableModel.Rows.Count; i++)
            {
                RowItem oRow = this.tTranscodingSession.TableModel.Rows[i] as RowItem;
                if (oRow != null)
                {
                    oRow.Tag = "0";
                }
            }
        }

        /// <summary>
        /// First collects the rows whose Tag is still "0", then removes them in a second pass,
        /// because removing while indexing forward would skip rows. Each removed row's Id is also
        /// dropped from m_oTranscodingSessionHash.
        /// </summary>
        private void removeNotUpdateToSession()
        {
            ArrayList itemList = new ArrayList();
            for (int i = 0; i < this.tTranscodingSession.TableModel.Rows.Count; i++)
            {
                RowItem oRow = (RowItem)this.tTranscodingSession.TableModel.Rows[i];
                if (oRow.Tag.ToString().CompareTo("0") == 0)
                {
                    itemList.Add(oRow);
                }
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                RowItem oRow = (RowItem)itemList[i];
                if (m_oTranscodingSessionHash.ContainsKey(oRow.Id))
                {
                    m_oTranscodingSessionHash.Remove(oRow.Id);
                }

                this.tTranscodingSession.TableModel.Rows.Remove(oRow);
            }
        }

        /// <summary>
        /// Maps the req_server code to a label. Codes 0 to 5 have fixed names, and any other value,
        /// including a negative one, falls back to "RBT", the same label as 0.
        /// </summary>
        private string GetRequestServer(int nServerType)
        {
            switch (nServerType)
            {
                case 0: return "RBT";
                case 1: return "UMS";
                case 2: return "IVR";
                case 3: return "NR500";
                case 4: return "NR700";
                case 5: return "NR2000L";
                default: return "RBT";
            }
        }
    }
}
