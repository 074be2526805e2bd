/*
 * Shows one server's health on a small panel: service state text, three alarm lamps, and CPU,
 * memory and disk bars. A caller sets the node, address and model type, then calls request().
 * request() picks or reuses an SSCP connection by model type, sends four CLI queries, reads the
 * alarm level from the current alarm list frame and shows the connection state. Replies come back
 * through the provider's event and are moved onto the UI thread. They are then routed by their CLI
 * text to parsers that fill the bars. The memory bar combines totals stored from the heap reply
 * with the memory reply, so those two replies share state between calls.
 */
#region

using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using res;

#endregion

namespace weltedex.ui.alarm.component
{
    /// <summary>
    /// SMAlarmListFrame에서 쓰이는 서버의 상태를 표시해주는 컴포넌트 클래스
    /// </summary>
    public class ServerStatusPanel : UserControl, IStatusPanel
    {
        private IContainer components = null;

        private PictureBox pbPic;
        private Label lbStatus;
        private Label lbName;
        private Label lbIpAddr;
        private Label lbModel;
        private SmoothProgressBar.SmoothProgressBar pbCpu;
        private Label label4;
        private Label label5;
        private SmoothProgressBar.SmoothProgressBar pbMem;
        private Label label6;
        private SmoothProgressBar.SmoothProgressBar pbDisk;
        private string m_sDn = "";
        private int m_nStatus = 2;
        private MenuNode m_oServerNode;
        /// <summary>
        /// Selects which connector lookup initSscp uses. The default 1 picks getCmSscpConnection,
        /// and values other than 1, 2 and 11 to 16 match no case there.
        /// </summary>
        private int m_nModelType = 1;
        private PictureBox pbCritical;
        private PictureBox pbMajor;
        private PictureBox pbNormal;
        /// <summary>
        /// Current SSCP connection that the reply handler is attached to. The handler is detached
        /// in initSscp when the connection is replaced and in Dispose.
        /// </summary>
        private SscpProvider m_oProvider = null;
        /// <summary>
        /// Total, used and free figures taken from the heap reply. request() zeroes all three, so a
        /// memory reply handled before a fresh heap reply works from zeros. m_nMemUsed is stored,
        /// but the memory bar uses only the total and free figures.
        /// </summary>
        private int m_nMemTot = 0;
        private int m_nMemUsed = 0;
        private int m_nMemFree = 0;

        /// <summary>
        /// 생성자
        /// </summary>
        public ServerStatusPanel()
        {
            InitializeComponent();

            // Set after InitializeComponent so the frame image lies behind the labels, whose
            // backgrounds are transparent.
            BackgroundImage = ImageResource.getImage("Frame");
        }

        /// <summary>
        /// 제거자
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Detaches the reply handler whether or not disposing is true, so the provider stops
            // calling into a control that is being torn down.
            if (m_oProvider != null)
            {
                m_oProvider.OnSscpReceived -= ServerStatusPanel_OnSscpReceived;
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ignores the level it is passed and asks the current alarm list frame for the level of
        /// this panel's own host and SSCP port. A change anywhere therefore repaints each
        /// subscribed panel with its own level. Returns early until both the node and a provider
        /// exist, which happens only after initSscp has found a connection.
        /// </summary>
        private void Main_OnAlarmLevelChanged(int nAlarmLevel)
        {
            if (m_oServerNode == null || m_oProvider == null)
                    return;

            // Alarm Level Check
            var alfrm = ((DsForm) m_oServerNode.Forms).m_oCurrentAlarmListFrm;
            if (alfrm != null)
            {
                int nAlarmLevel2 = alfrm.getAlarmLevel(m_oProvider.Host,
                                                      m_oProvider.SscpPort.ToString());
                updateAlarmLevel(nAlarmLevel2);
            }
        }

        public MenuNode ServerNode
        {
            set
            {
                m_oServerNode = value;
                // Each assignment subscribes to the main alarm-level event. ServerNode must be set
                // before request(), which casts its DS and Forms members.
                Common.Main.OnAlarmLevelChanged += Main_OnAlarmLevelChanged;
            }
        }

        /// <summary>
        /// DN값
        /// </summary>
        public string Dn
        {
            get { return m_sDn; }
            set { m_sDn = value; }
        }

        /// <summary>
        /// 상태 값
        /// </summary>
        public int Status
        {
            get { return m_nStatus; }
            set { m_nStatus = value; }
        }

        /// <summary>
        /// 서버 이름
        /// </summary>
        public string ServerName
        {
            get { return lbName.Text; }
            set { lbName.Text = value; }
        }

        /// <summary>
        /// IP 주소
        /// </summary>
        public string IpAddr
        {
            get { return lbIpAddr.Text; }
            set { lbIpAddr.Text = value; }
        }

        /// <summary>
        /// 모델 명
        /// </summary>
        public string Model
        {
            get { return lbModel.Text; }
            set { lbModel.Text = value; }
        }

        /// <summary>
        /// 모델 타입
        /// </summary>
        public int ModelType
        {
            get { return m_nModelType; }
            set { m_nModelType = value; }
        }

        private void initSscp()
        {
            // Reuses a provider that is still connected. Otherwise the old provider's subscription
            // is removed, a new one is fetched and the handler is attached again.
            if (m_oProvider != null && m_oProvider.isConnected()) return;
            if (m_oProvider != null)
                m_oProvider.OnSscpReceived -= ServerStatusPanel_OnSscpReceived;
        
                // Picks the connector method by model type and passes lbIpAddr.Text as the
                // address; for example, type 12 calls getRbtSscpConnection. If the type matches no
                // case, m_oProvider is not reassigned: a disconnected old provider keeps its place
                // and is resubscribed, and a null one stays null.
                switch (m_nModelType)
                {
                    case 1:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getCmSscpConnection(lbIpAddr.Text);
                        break;
                    case 2:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getMcuSscpConnection(lbIpAddr.Text);
                        break;
                    case 12:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getRbtSscpConnection(lbIpAddr.Text);
                        break;
                    case 11:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getPsSscpConnection(lbIpAddr.Text);
                        break;
                    case 14:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getRtpProxySscpConnection(lbIpAddr.Text);
                        break;
                    case 13:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getUmsSscpConnection(lbIpAddr.Text);
                        break;
                    case 15:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getRecSscpConnection(lbIpAddr.Text);
                        break;
                    case 16:
                        m_oProvider = ((DServer) m_oServerNode.DS).SscpConnector.getIvrSscpConnection(lbIpAddr.Text);
                        break;
                }
                // Only a non-null provider gets the handler, and the removal above keeps the
                // handler from being attached twice.
                if (m_oProvider != null)
                    m_oProvider.OnSscpReceived += new SscpReceivedHandler(ServerStatusPanel_OnSscpReceived);
        }//end initSscp

        /// <summary>
        /// 해당 서버의 상태 값을 요청한다.
        /// </summary>
        public void request()
        {
            // Ensures a provider exists before sending. If none can be had, the commands are
            // skipped and the panel shows Out of Service.
            initSscp();

            if (m_oProvider != null)
            {
                //Current Status모니터링 모드로 확인하기 어려운 관계로 show memory로 확인(배포전)
                m_nMemFree = 0;
                m_nMemTot = 0;
                m_nMemUsed = 0;
                // The four CLI requests are sent one after another. Their replies arrive through
                // OnSscpReceived and are matched by command text, not by order. The memory handler
                // uses the heap totals, so heap is sent ahead of memory.
                try
                {
                    m_oProvider.beginSendCli("show nms system disk");
                    m_oProvider.beginSendCli("show nms system cpu");
                    m_oProvider.beginSendCli("show nms system heap");
                    m_oProvider.beginSendCli("show nms system memory");
                }
                catch (Exception e)
                {
                    // A send failure is only logged; the alarm check and status update below still
                    // run.
                    Debug.println("[server.monitor] request() -> " + e.Message);
                }

                // Alarm Level Check
                var alfrm = ((DsForm) m_oServerNode.Forms).m_oCurrentAlarmListFrm;
                // Null when no alarm list frame is open, in which case the lamps keep their last
                // images.
                if (alfrm != null)
                {
                    int nAlarmLevel = alfrm.getAlarmLevel(m_oProvider.Host,
                                                          m_oProvider.SscpPort.ToString());
                    updateAlarmLevel(nAlarmLevel);
                }
            }
            // The status shows the provider's connection state at this moment, not whether any
            // replies have come back.
            if (m_oProvider != null)
                updateStatus(m_oProvider.isConnected());
            else
                updateStatus(false);
        }//end request

        private void updateStatus(bool bStatus)
        {
            if (bStatus)
            {
                lbStatus.Text = "In Service";
                lbStatus.ForeColor = Color.Blue;
            }
            else
            {
                lbStatus.Text = "Out of Service";
                lbStatus.ForeColor = Color.Red;

                // -1 matches no alarm case, so all three lamps turn black while the server is out
                // of service.
                updateAlarmLevel(-1);
            }
        }

        private void updateAlarmLevel(int nLevel)
        {
            // Level 1 lights the red critical lamp, 2 and 3 both light the orange major lamp, and
            // 0 lights the blue normal lamp. Any other value, such as -1 from updateStatus, turns
            // all three black.
            switch (nLevel)
            {
                case 1:
                    pbCritical.Image = ImageResource.getImage("Alarm_Red");
                    pbMajor.Image = ImageResource.getImage("Alarm_Black");
                    pbNormal.Image = ImageResource.getImage("Alarm_Black");
                    break;
                case 2:
                case 3:
                    pbCritical.Image = ImageResource.getImage("Alarm_Black");
                    pbMajor.Image = ImageResource.getImage("Alarm_Orange");
                    pbNormal.Image = ImageResource.getImage("Alarm_Black");
                    break;
                case 0:
                    pbCritical.Image = ImageResource.getImage("Alarm_Black");
                    pbMajor.Image = ImageResource.getImage("Alarm_Black");
                    pbNormal.Image = ImageResource.getImage("Alarm_Blue");
                    break;
                default:
                    pbCritical.Image = ImageResource.getImage("Alarm_Black");
                    pbMajor.Image = ImageResource.getImage("Alarm_Black");
                    pbNormal.Image = ImageResource.getImage("Alarm_Black");
                    break;
            }
        }

        /// <summary>
        /// Designer layout for a 170x100 panel: alarm lamps across the top left, name, address and
        /// model labels to their right, and CPU, MEM and DISK bars below. The bars start at a range
        /// of 0 to 100; the disk and memory handlers later replace their Maximum with measured
        /// totals.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (ServerStatusPanel));
            lbStatus = new System.Windows.Forms.Label();
            lbName = new System.Windows.Forms.Label();
            lbIpAddr = new System.Windows.Forms.Label();
            lbModel = new System.Windows.Forms.Label();
            pbPic = new System.Windows.Forms.PictureBox();
            pbCpu = new SmoothProgressBar.SmoothProgressBar();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            pbMem = new SmoothProgressBar.SmoothProgressBar();
            label6 = new System.Windows.Forms.Label();
            pbDisk = new SmoothProgressBar.SmoothProgressBar();
            pbCritical = new System.Windows.Forms.PictureBox();
            pbMajor = new System.Windows.Forms.PictureBox();
            pbNormal = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize) (pbPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (pbCritical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (pbMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (pbNormal)).BeginInit();
            SuspendLayout();
            // 
            // lbStatus
            // 
            lbStatus.BackColor = System.Drawing.Color.Transparent;
            lbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F,
                                                    System.Drawing.FontStyle.Regular,
                                                    System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            lbStatus.ForeColor = System.Drawing.Color.Blue;
            lbStatus.Location = new System.Drawing.Point(2, 56);
            lbStatus.Name = "lbStatus";
            lbStatus.Size = new System.Drawing.Size(65, 12);
            lbStatus.TabIndex = 1;
            lbStatus.Text = "In Service";
            lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbName
            // 
            lbName.BackColor = System.Drawing.Color.Transparent;
            lbName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular,
                                                  System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            lbName.Location = new System.Drawing.Point(68, 8);
            lbName.Name = "lbName";
            lbName.Size = new System.Drawing.Size(95, 13);
            lbName.TabIndex = 1;
            lbName.Text = "IPNext50_19.50";
            // 
            // lbIpAddr
            // 
            lbIpAddr.BackColor = System.Drawing.Color.Transparent;
            lbIpAddr.Location = new System.Drawing.Point(68, 23);
            lbIpAddr.Name = "lbIpAddr";
            lbIpAddr.Size = new System.Drawing.Size(95, 13);
            lbIpAddr.TabIndex = 1;
            lbIpAddr.Text = "(172.16.19.50)";
            // 
            // lbModel
            // 
            lbModel.BackColor = System.Drawing.Color.Transparent;
            lbModel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold,
                                                   System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            lbModel.Location = new System.Drawing.Point(68, 36);
            lbModel.Name = "lbModel";
            lbModel.Size = new System.Drawing.Size(95, 13);
            lbModel.TabIndex = 1;
            lbModel.Text = "IPNext50";
            // 
            // pbPic
            // 
            pbPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            pbPic.Image = ((System.Drawing.Image) (resources.GetObject("pbPic.Image")));
            pbPic.InitialImage = null;
            pbPic.Location = new System.Drawing.Point(3, 32);
            pbPic.Name = "pbPic";
            pbPic.Size = new System.Drawing.Size(60, 43);
            pbPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pbPic.TabIndex = 0;
            pbPic.TabStop = false;
            // 
            // pbCpu
            // 
            pbCpu.BackColor = System.Drawing.Color.White;
            pbCpu.Enabled = false;
            pbCpu.Location = new System.Drawing.Point(105, 58);
            pbCpu.Maximum = 100;
            pbCpu.Minimum = 0;
            pbCpu.Name = "pbCpu";
            pbCpu.ProgressBarColor = System.Drawing.Color.SteelBlue;
            pbCpu.Size = new System.Drawing.Size(51, 8);
            pbCpu.TabIndex = 8;
            pbCpu.Value = 0;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular,
                                                  System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            label4.Location = new System.Drawing.Point(69, 57);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(28, 11);
            label4.TabIndex = 1;
            label4.Text = "CPU ";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular,
                                                  System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            label5.Location = new System.Drawing.Point(69, 67);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(27, 11);
            label5.TabIndex = 1;
            label5.Text = "MEM";
            // 
            // pbMem
            // 
            pbMem.BackColor = System.Drawing.Color.White;
            pbMem.Enabled = false;
            pbMem.Location = new System.Drawing.Point(105, 69);
            pbMem.Maximum = 100;
            pbMem.Minimum = 0;
            pbMem.Name = "pbMem";
            pbMem.Size = new System.Drawing.Size(51, 8);
            pbMem.TabIndex = 8;
            pbMem.ProgressBarColor = System.Drawing.Color.SteelBlue;
            pbMem.Value = 0;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = System.Drawing.Color.Transparent;
            label6.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular,
                                                  System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            label6.Location = new System.Drawing.Point(69, 77);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(28, 11);
            label6.TabIndex = 1;
            label6.Text = "DISK";
            // 
            // pbDisk
            // 
            pbDisk.BackColor = System.Drawing.Color.White;
            pbDisk.Enabled = false;
            pbDisk.Location = new System.Drawing.Point(105, 80);
            pbDisk.Maximum = 100;
            pbDisk.Minimum = 0;
            pbDisk.Name = "pbDisk";
            pbDisk.Size = new System.Drawing.Size(51, 8);
            pbDisk.TabIndex = 8;
            pbDisk.ProgressBarColor = System.Drawing.Color.SteelBlue;
            pbDisk.Value = 0;
            // 
            // pbCritical
            // 
            pbCritical.Image = ((System.Drawing.Image) (resources.GetObject("pbCritical.Image")));
            pbCritical.Location = new System.Drawing.Point(5, 8);
            pbCritical.Name = "pbCritical";
            pbCritical.Size = new System.Drawing.Size(18, 18);
            pbCritical.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pbCritical.TabIndex = 9;
            pbCritical.TabStop = false;
            // 
            // pbMajor
            // 
            pbMajor.Image = ((System.Drawing.Image) (resources.GetObject("pbMajor.Image")));
            pbMajor.Location = new System.Drawing.Point(25, 8);
            pbMajor.Name = "pbMajor";
            pbMajor.Size = new System.Drawing.Size(18, 18);
            pbMajor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pbMajor.TabIndex = 9;
            pbMajor.TabStop = false;
            // 
            // pbNormal
            // 
            pbNormal.Image = ((System.Drawing.Image) (resources.GetObject("pbNormal.Image")));
            pbNormal.Location = new System.Drawing.Point(45, 8);
            pbNormal.Name = "pbNormal";
            pbNormal.Size = new System.Drawing.Size(18, 18);
            pbNormal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pbNormal.TabIndex = 9;
            pbNormal.TabStop = false;
            // 
            // ServerStatusPanel
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(pbNormal);
            Controls.Add(pbMajor);
            Controls.Add(pbCritical);
            Controls.Add(pbDisk);
            Controls.Add(pbMem);
            Controls.Add(label6);
            Controls.Add(pbCpu);
            Controls.Add(label5);
            Controls.Add(lbModel);
            Controls.Add(label4);
            Controls.Add(lbIpAddr);
            Controls.Add(lbName);
            Controls.Add(lbStatus);
            Controls.Add(pbPic);
            Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular,
                                           System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            Name = "ServerStatusPanel";
            Size = new System.Drawing.Size(170, 100);
            ((System.ComponentModel.ISupportInitialize) (pbPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (pbCritical)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (pbMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (pbNormal)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The InvokeRequired check shows the event can arrive off the UI thread. BeginInvoke then
        /// posts the call to the control's thread without waiting, because OnSscpReceived changes
        /// labels, bars and the cursor.
        /// </summary>
        private void ServerStatusPanel_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg,
                                                      string sSessionIp)
        {
            if (InvokeRequired)
                BeginInvoke(new SscpReceivedHandler(OnSscpReceived), new object[] {nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp});
            else
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg,
                               arg, sSessionIp);
        }

        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg,
                                    string sSessionIp)
        {
            try
            {
                // Only command id 1700 is handled, and its arg is read as an SscpCliResult; other
                // ids do nothing. Any exception below, including a failed int.Parse on the heap
                // reply, ends in the outer catch and is logged.
                switch (nCommandId)
                {
                    case 1700:

                        // 리플라이 맞는 것인지 확인한다.
                        SscpCliResult oResult = (SscpCliResult) arg;

                        // 화면에 메시지 출력(LOADING.. 화면 제거)
                        Cursor = Cursors.Default;

                        // A nonzero ResultId shows the result name in an error dialog and skips
                        // parsing for that reply.
                        if (oResult.ResultId != 0)
                        {
                            MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // 처리
                        if (oResult.Cli.IndexOf("show nms system disk") != -1)
                        {
                            parseDiskInfo(oResult.ResultText);
                        }
                        else if (oResult.Cli.IndexOf("show nms system cpu") != -1)
                        {
                            if (oResult.ResultText.Length > 0)
                            {
                                try
                                {
                                    // The whole reply text must be a bare integer such as "37".
                                    // Any exception from parsing or from setting the value is
                                    // swallowed, leaving the bar as it was.
                                    pbCpu.Value = int.Parse(oResult.ResultText);

                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                        else if (oResult.Cli.IndexOf("show nms system heap") != -1)
                        {
                            if (oResult.ResultText.Length > 0)
                            {
                                // Expects at least three space-separated numbers (total, used,
                                // free), such as "1000 600 400". With fewer tokens the fields keep
                                // their current values, which are zero after request().
                                var split = oResult.ResultText.Split(' ');
                                if (split.Length >= 3)
                                {
                                    m_nMemTot = int.Parse(split[0]);
                                    m_nMemUsed = int.Parse(split[1]);
                                    m_nMemFree = int.Parse(split[2]);
                                }
                            }
                        }
                        else if (oResult.Cli.IndexOf("show nms system memory") != -1)
                        {
                            if (oResult.ResultText.Length > 0)
                            {
                                var val = oResult.ResultText.Replace("\r", "");
                                // Carriage returns are stripped first so CRLF text splits into
                                // clean lines. Each line with at least three space-separated
                                // columns is read as length, used and allow, and free accumulates
                                // length times allow. Lines with fewer columns, such as an empty
                                // trailing line, are skipped.
                                var lines = val.Split('\n');
                                int free = 0;
                                foreach (var line in lines)
                                {
                                    var columns = line.Split(' ');
                                    if (columns.Length >= 3)
                                    {

                                        int length = int.Parse(columns[0]);
                                        int used = int.Parse(columns[1]);
                                        int allow = int.Parse(columns[2]);

                                        free += length*allow;
                                    }
                                }
                                try
                                {
                                    pbMem.Minimum = 0;
                                    pbMem.Maximum = m_nMemTot;
                                    // The used figure is the heap total minus the sum of heap free
                                    // and the accumulated free divided by 1024. Example: total
                                    // 1000, heap free 200 and one line "4096 0 10" give free =
                                    // 40960 and 40960/1024 = 40, so the bar shows 1000 - (200 +
                                    // 40) = 760 of 1000.
                                    pbMem.Value = m_nMemTot - ((m_nMemFree) + free/1024);
                                }
                                catch (Exception e)
                                {
                                    Debug.println(e.ToString());
                                }

                            }
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
            }
        }

        private void parseDiskInfo(string sResult)
        {
            /*
            <disk>
            <partition mounted="/"> 
            <total>3.8G</total>
            <used>2.8G</used>
            <avail>1.0G</avail>
            <use%>74%</use%>
            </partition>
            <partition mounted="/dev"> 
            <total>123M</total>
            <used>0</used>
            <avail>123M</avail>
            <use%>0%</use%>
            </partition>
            <partition mounted="/dev/pts"> 
            <total>0</total>
            <used>0</used>
            <avail>0</avail>
            <use%>0%</use%>
            </partition>
            <partition mounted="/proc/bus/usb"> 
            <total>0</total>
            <used>0</used>
            <avail>0</avail>
            <use%>-</use%>
            </partition>
            <partition mounted="/initrd"> 
            <total>123M</total>
            <used>0</used>
            <avail>123M</avail>
            <use%>0%</use%>
            </partition>
            <partition mounted="/cdrom"> 
            <total>0</total>
            <used>0</used>
            <avail>0</avail>
            <use%>100%</use%>
            </partition>
            <partition mounted="/data"> 
            <total>9.5G</total>
            <used>3.7G</used>
            <avail>5.3G</avail>
            <use%>42%</use%>
            </partition>
            </disk>    
            */
            try
            {
                // Sums total and used over every partition in megabytes through getMegaByte, then
                // shows used against total on the disk bar. For the sample above, total = 3891 +
                // 123 + 123 + 9728 = 13865, with each "0" giving 0, and used = 2867 + 3788 = 6655.
                int nTotal = 0;
                int nUsed = 0;

                var xmlDoc = new XmlDocument();
                // Turns off resolution of external resources such as DTDs while the reply text is
                // loaded.
                xmlDoc.XmlResolver = null;
                // "use%" is no XML name: renamed so the reply loads
                xmlDoc.LoadXml(sResult.Replace("use%>", "use>"));
                XmlNodeList nlPartitions = xmlDoc.GetElementsByTagName("partition");

                for (int i = 0; i < nlPartitions.Count; i++)
                {
                    XmlNode xn = nlPartitions.Item(i);
                    // 디스크 이름
                    XmlAttribute xaMounted = (XmlAttribute) xn.Attributes.GetNamedItem("mounted");
                    for (int j = 0; j < xn.ChildNodes.Count; j++)
                    {
                        // 서브 노드(여기서는 어차피 total, used, avail, use% 네가지 노드 뿐)
                        XmlNode cxn = xn.ChildNodes.Item(j);
                        // Only total and used are counted. avail is skipped explicitly, and the
                        // renamed use element and any other child match no case.
                        switch (cxn.Name)
                        {
                            case "total":
                                nTotal += getMegaByte(cxn.InnerText);
                                break;
                            case "used":
                                nUsed += getMegaByte(cxn.InnerText);
                                break;
                            case "avail":
                                break;
                        }
                    }
                }

                // A reply with no partition elements leaves both sums at 0, so Maximum and Value
                // are both set to 0.
                pbDisk.Minimum = 0;
                pbDisk.Maximum = nTotal;
                pbDisk.Value = nUsed;
            }
            catch (Exception e)
            {
                // Malformed XML lands here and is logged before any bar property has been set.
                Debug.println(e.ToString());
            }
        }

        private int getMegaByte(string sSizeText)
        {
            int nRet = 0;
            try
            {
                // Drops the last character as the unit suffix and parses the rest as a number.
                // "123M" gives 123 MB, "512K" gives 0 after truncation, "3.8G" gives 3891 MB,
                // and "0" fails to parse and returns 0 after logging.
                double n = double.Parse(sSizeText.Substring(0, sSizeText.Length - 1), CultureInfo.InvariantCulture);
                // B, K and G suffixes are converted to megabytes, and any other final character,
                // including M, is taken as megabytes already. The checks are case-sensitive, so a
                // lowercase "g" is also read as MB.
                if (sSizeText.EndsWith("B"))
                {
                    nRet = (int) (n/(1024*1024)); // B
                }
                else if (sSizeText.EndsWith("K"))
                {
                    nRet = (int) (n/1024); // KB
                }
                else if (sSizeText.EndsWith("G"))
                {
                    nRet = (int) (n*1024); // GB
                }
                else
                {
                    nRet = (int) n; // MB
                }
            }
            catch (Exception e)
            {
                Debug.println(e.ToString());
            }
            return nRet;
        }

        /// <summary>
        /// Returns the address label text, which is the same string initSscp passes to the
        /// connector lookups.
        /// </summary>
        public override string ToString()
        {
            return lbIpAddr.Text;
        }
    }
}
