/*
 * Shows how many phones or trunks are registered, as counts, a percentage and a three-lamp alarm.
 * request() makes sure the connections from the server node's SSCP connector are live, clears the
 * counts and sends one XML registration query per connection. Each reply arrives through the
 * OnSscpReceived event, is moved onto the UI thread, parsed into the counters and turned into a
 * percentage that picks the lamp. Separately, IcmpExecute loops over the terminal table and pings
 * every address, marking matching entries when a reply comes back. The panel type and server node
 * must be set before request(), since the command text and the connection lookup depend on them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Net.NetworkInformation;

using weltedex.share;
using weltedex.comm;
using weltedex.debug;
using weltedex.sscp.provider;
using weltedex.sscp.manager;

namespace weltedex.ui.alarm.component
{
	public class TerminalStatusPanel : System.Windows.Forms.UserControl, IStatusPanel
	{
        private MenuNode m_oServerNode;
        private System.Threading.Thread m_oIcmpProcess = null;
        /// <summary>
        /// This panel subscribes its reply handler to each connection here, and must unsubscribe
        /// before the set is replaced or the panel is disposed.
        /// </summary>
        private SscpCmProvider[] m_oProviders;

        /// <summary>
        /// Terminal entries keyed by IP address string with TermItem values; the ping loop walks it
        /// and received() looks replies up in it.
        /// </summary>
        private Hashtable m_oTerminalHash;
        private PanelType m_oPanelType = PanelType.ptTrunks;

        /// <summary>
        /// Sum of in-service counts from every reply since the last request(), which zeroes it.
        /// </summary>
        private int m_nRegCount = 0;
        private int m_nUnRegCount = 0;
        /// <summary>
        /// Overwritten rather than summed by each parsed reply, so it holds the total from the last
        /// reply.
        /// </summary>
        private int m_nTotalCount = 0;
        /// <summary>
        /// Ping replies matched to a known terminal in the current sweep; reset when each sweep
        /// starts.
        /// </summary>
        private int m_nPingOkCount = 0;
        
		private System.Windows.Forms.Label lbTotal;
		private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.PictureBox pbPic;
		private System.Windows.Forms.Label lbReg;
		private System.Windows.Forms.Label lbUnReg;
		private System.Windows.Forms.PictureBox pbNormal;
		private System.Windows.Forms.PictureBox pbMajor;
		private System.Windows.Forms.PictureBox pbCritical;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        public TerminalStatusPanel()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

            // Replaces the designer's background with the shared Frame image, so it must run after
            // InitializeComponent.
            this.BackgroundImage = res.ImageResource.getImage("Frame");
           
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Handlers come off before base disposal so connections that outlive the panel stop
            // calling into it; a new delegate on the same method and instance matches and removes
            // the one added in initSscp.
            if (m_oProviders != null)
            {
                for (int i = 0; i < m_oProviders.Length; i++)
                {
                    m_oProviders[i].OnSscpReceived -= new SscpReceivedHandler(TerminalStatusPanel_OnSscpReceived);
                }
            }

            if (m_oIcmpProcess != null)
            {
                // Stops the ping loop, which otherwise never returns because IcmpExecute has no
                // exit from its while loop.
                m_oIcmpProcess.Abort();
                m_oIcmpProcess = null;
            }


            if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Write-only; initSscp reads its DS to find connections, so it must be set before the
        /// first request().
        /// </summary>
        public MenuNode ServerNode
        {
            set
            {
                m_oServerNode = value;
            }
        }

        #region IStatusPanel 멤버

        public weltedex.ui.alarm.component.PanelType Type
        {
            set
            {
                m_oPanelType = value;

                // Resets the label to 0% and swaps the icon; the type also decides which command
                // request() sends and which replies OnSscpReceived accepts.
                if (m_oPanelType == PanelType.ptPhones)
                {
                    lbName.Text = "Phones (0%)";

                    this.pbPic.Image = res.ImageResource.getImage("Phone");
                }
                else
                {
                    lbName.Text = "Trunks (0%)";

                    this.pbPic.Image = res.ImageResource.getImage("Trunk");
                }

            }
            get {
                return m_oPanelType;
            }
        }

        public System.Collections.Hashtable Terms
        {
            get
            {
                return m_oTerminalHash;
            }
            set
            {
                m_oTerminalHash = value;
            }
        }

        #endregion

        /// <summary>
        /// Reuses the current providers only when every one is present and connected; if any is
        /// missing or dropped, the handlers leave the old set, the whole set is fetched again and
        /// handlers are attached to the new set.
        /// </summary>
        private void initSscp()
        {
            // 연결돼 있는지 확인한다.
            bool bConcurrent = false;
            int i;
            if (m_oProviders != null)
            {
                for (i = 0; i < m_oProviders.Length; i++)
                {
                    // A single null slot or dropped connection is enough to refresh the whole set;
                    // the flag records that need.
                    if (m_oProviders[i] == null || (m_oProviders[i] != null && !m_oProviders[i].isConnected()))
                    {
                        bConcurrent = true;
                        break;
                    }
                }

                if (!bConcurrent)
                {
                    DebugView.Debug.println("initSscp() -> all connected...");
                    return;
                }

                for (i = 0; i < m_oProviders.Length; i++)
                {
                    if (m_oProviders[i] != null)
                        m_oProviders[i].OnSscpReceived -= new SscpReceivedHandler(TerminalStatusPanel_OnSscpReceived);
                }
            }

            // Throws if ServerNode was never set or its DS is not a DServer.
            m_oProviders = ((DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnections();
            if (m_oProviders == null) return;
            for (i = 0; i < m_oProviders.Length; i++)
            {
                m_oProviders[i].OnSscpReceived += new SscpReceivedHandler(TerminalStatusPanel_OnSscpReceived);
            }
        }

        public void request()
        {
            // Replies add their in-service numbers to m_nRegCount, so without this reset each
            // request would keep growing the registered figure.
            m_nTotalCount = 0;
            m_nRegCount = 0;

            // m_oProviders stays null when the connector returns none; then nothing is sent and
            // the labels keep their old text.
            initSscp();
            if (m_oProviders == null) return;

            for (int i = 0; i < m_oProviders.Length; i++)
            {
                if (m_oProviders[i] != null)
                {
                    try
                    {
                        // Sends are asynchronous; results come back later through OnSscpReceived,
                        // one reply per connection.
                        if (m_oPanelType == PanelType.ptPhones)
                            m_oProviders[i].beginSendCli("show call-manager statistics registration terminal xml");
                        else
                            m_oProviders[i].beginSendCli("show call-manager statistics registration trunk xml");

                    }
                    catch (Exception ex)
                    {
                        DebugView.Debug.println("[terminal.monitor] request() -> " + ex.ToString());
                        // Called only to refresh the alarm lamps from the current counts; its text
                        // is dropped and the name label is left as it was.
                        getRatio();
                    }
                }
            }

        }

        /// <summary>
        /// Lights one lamp and blacks out the others: 1 red critical, 2 or 3 orange major, 0 blue
        /// normal, and any other value (getRatio passes -1 for no data) leaves all three black.
        /// </summary>
        private void updateAlarmLevel(int nLevel)
        {
            switch (nLevel)
            {
                case 1:
                    pbCritical.Image = res.ImageResource.getImage("Alarm_Red");
                    pbMajor.Image = res.ImageResource.getImage("Alarm_Black");
                    pbNormal.Image = res.ImageResource.getImage("Alarm_Black");
                    break;
                case 2:
                case 3:
                    pbCritical.Image = res.ImageResource.getImage("Alarm_Black");
                    pbMajor.Image = res.ImageResource.getImage("Alarm_Orange");
                    pbNormal.Image = res.ImageResource.getImage("Alarm_Black");
                    break;
                case 0:
                    pbCritical.Image = res.ImageResource.getImage("Alarm_Black");
                    pbMajor.Image = res.ImageResource.getImage("Alarm_Black");
                    pbNormal.Image = res.ImageResource.getImage("Alarm_Blue");
                    break;
                default:
                    pbCritical.Image = res.ImageResource.getImage("Alarm_Black");
                    pbMajor.Image = res.ImageResource.getImage("Alarm_Black");
                    pbNormal.Image = res.ImageResource.getImage("Alarm_Black"); 
                    break;
            }
        }

        private void TerminalStatusPanel_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            // Provider events can arrive off the UI thread, so the work is queued onto it with
            // BeginInvoke before any control is touched; the caller does not wait.
            if (this.InvokeRequired)
            {
                SscpReceivedHandler h = new SscpReceivedHandler(OnSscpReceived);
                this.BeginInvoke(h, new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp });
            }
            else
            {
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
        }

        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try {
                switch (nCommandId)
                {
                // Only command id 1700 is handled; replies with any other id are ignored.
                case 1700:

                    SscpCliResult oResult = (SscpCliResult)arg;
                    this.Cursor = Cursors.Default;
                    // A non-zero result shows its name in an error box and skips parsing, leaving
                    // counts and labels unchanged.
                    if (oResult.ResultId != 0)
                    {
                        MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The reply's CLI text must contain the query for the current panel type, so a
                    // trunk reply reaching a phones panel, or the reverse, is ignored.
                    if (oResult.Cli.IndexOf("show call-manager statistics registration terminal xml") != -1 && m_oPanelType == PanelType.ptPhones)
                    {
                        parseRegInfo(oResult.ResultText);
                        lbName.Text = "Phones (" + getRatio() + ")";
                    }
                        
                    else if (oResult.Cli.IndexOf("show call-manager statistics registration trunk xml") != -1 && m_oPanelType == PanelType.ptTrunks)
                    {
                        parseRegInfo(oResult.ResultText);
                        lbName.Text = "Trunks (" + getRatio() + ")";
                    }

                    break;
                }
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Reads the first total and first in-service element anywhere in the document; a missing
        /// element leaves its counter unchanged. Example: after a fresh request(), a reply with
        /// total 40 and in-service 30 shows Total 40, Registered 30, Unregistered 10. Malformed XML
        /// or a non-numeric value throws, and OnSscpReceived catches and logs it.
        /// </summary>
        private void parseRegInfo(string sDocText)
        {
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(sDocText);

            XmlNodeList totalNodes = doc.GetElementsByTagName("total");
            if (totalNodes.Count > 0)
            {
                m_nTotalCount = int.Parse(totalNodes[0].InnerText);
            }

            XmlNodeList inServiceNodes = doc.GetElementsByTagName("in-service");
            if (inServiceNodes.Count > 0)
            {
                // Added so that replies from several connections combine into one registered
                // count.
                m_nRegCount += int.Parse(inServiceNodes[0].InnerText);
            }

            lbTotal.Text = "Total : " + m_nTotalCount.ToString();
            lbReg.Text = "Registered : " + m_nRegCount.ToString();
            lbUnReg.Text = "Unregistered : " + (m_nTotalCount - m_nRegCount);
        }

        /// <summary>
        /// Turns registered over total into a percent and picks the alarm level: 80 or more normal,
        /// 50 or more major, below that critical. Example: 30 of 40 gives 75.0, level 2 and the
        /// text 75%; 37 of 40 gives 92.5, level 0 and 92% because the cast truncates.
        /// </summary>
        private String getRatio()
        {
            double nPercent = 0;
            try
            {
                if (m_nTotalCount != 0)
                    nPercent = (double)(m_nRegCount * 100) / m_nTotalCount;
            }
            catch (Exception)
            {
            }

            // A zero total wins over the percent tests, giving all-black lamps and the text 0%.
            if (m_nTotalCount == 0)
            {
                updateAlarmLevel(-1);
            }
            else if (nPercent >= 80)
            {
                updateAlarmLevel(0);
            }
            else if (nPercent >= 50)
            {
                updateAlarmLevel(2);
            }
            else
            {
                updateAlarmLevel(1);
            }

            return ((int)nPercent).ToString() + "%";
        }

        /// <summary>
        /// Each sweep clears every entry's PingRespond flag and fires one asynchronous ping per
        /// address; replies set the flag again through received(). Exceptions are logged and the
        /// loop starts over, so only aborting the thread ends it.
        /// </summary>
        private void IcmpExecute()
        {
            while (true)
            {
                try
                {
                    m_nPingOkCount = 0;
                    int nCnt = 0;

                    int nSize = m_oTerminalHash.Count;
                    IDictionaryEnumerator en = m_oTerminalHash.GetEnumerator();
                    while (en.MoveNext())
                    {
                        TermItem oItem = (TermItem)en.Value;
                        oItem.PingRespond = false;

                        // Pauses 100 ms before the 1st, 21st, 41st and later addresses, so pings
                        // go out in bursts of 20.
                        if (nCnt % 20 == 0)
                        {
                            Thread.Sleep(100);
                        }

                        ping(oItem.IpAddress);
                        
                        nCnt++;
                    }

                    // Together the two sleeps wait 60 seconds before the next sweep, well past the
                    // 3000 ms ping timeout.
                    Thread.Sleep(5000);

                    Thread.Sleep(55000);
                }
                catch (Exception ex)
                {
                    DebugView.Debug.println("[monitor] TerminalStatusPanel.Execute() -> " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Starts one ping and returns at once; PingCompletedCallback disposes the Ping and closes
        /// the event passed as user token. An address that does not parse is logged and skipped.
        /// </summary>
        private void ping(String sIpAddr)
        {
            AutoResetEvent waiter = null;
            Ping pingSender = null;

            try
            {
                pingSender = new Ping();
                pingSender.PingCompleted += new PingCompletedEventHandler(PingCompletedCallback);

                waiter = new AutoResetEvent(false);

                System.Net.IPAddress address = System.Net.IPAddress.Parse(sIpAddr);
                String data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);

                int timeout = 3000;
                // TTL of 64 with the don't-fragment flag set.
                PingOptions options = new PingOptions(64, true);

                DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING Send to " + sIpAddr);
                // Send the ping asynchronously.
                // Use the waiter as the user token.
                pingSender.SendAsync(address, timeout, buffer, options, waiter);
                waiter.Set();
            }
            catch (Exception ex)
            {
                DebugView.Debug.println("(" + sIpAddr + ") " + ex.ToString());
            }

        }

        /// <summary>
        /// Only a Success reply marks a terminal; the finally block releases the Ping and its token
        /// event whatever the outcome.
        /// </summary>
        private void PingCompletedCallback(object sender, PingCompletedEventArgs e)
        {
            try
            { // If the operation was canceled, log it.
                if (e.Cancelled)
                {
                    DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] Ping canceled.");
                }

                // If an error occurred, log the exception.
                if (e.Error != null)
                {
                    DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] Ping failed: \r\n" + e.Error.ToString());
                }

                PingReply reply = e.Reply;
                if (reply.Status == IPStatus.Success)
                {
                    DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] Reply from " + e.Reply.Address.ToString() + " time=" + e.Reply.RoundtripTime + "ms");
                    // The reply address as text is the lookup key into the terminal table.
                    received(e.Reply.Address.ToString());
                }

            }
            catch (Exception ex)
            {
                DebugView.Debug.println(ex.ToString());
            }
            finally
            {
                try
                {
                    Ping pingSender = (Ping)sender;
                    // Dispose the ping
                    pingSender.Dispose();

                    if ((AutoResetEvent)e.UserState != null)
                        ((AutoResetEvent)e.UserState).Close();
                }
                catch (Exception ex)
                {
                    DebugView.Debug.println(ex.ToString());
                }
            }
        }

        /// <summary>
        /// An address missing from the table is only logged, so stray replies do not raise the ok
        /// count.
        /// </summary>
        private void received(String sIpAddress)
        {
            if (this.m_oTerminalHash.ContainsKey(sIpAddress))
            {
                TermItem oItem = (TermItem)m_oTerminalHash[sIpAddress];
                oItem.PingRespond = true;
                m_nPingOkCount++;
            }
            else
            {
                DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] (" + sIpAddress + ") Device is not found!");
            }
        }

        /// <summary>
        /// Returns the name label text, for example Phones (75%).
        /// </summary>
        override public String ToString()
        {
            return this.lbName.Text;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalStatusPanel));
            this.lbTotal = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.pbPic = new System.Windows.Forms.PictureBox();
            this.lbReg = new System.Windows.Forms.Label();
            this.lbUnReg = new System.Windows.Forms.Label();
            this.pbNormal = new System.Windows.Forms.PictureBox();
            this.pbMajor = new System.Windows.Forms.PictureBox();
            this.pbCritical = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNormal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCritical)).BeginInit();
            this.SuspendLayout();
            // 
            // lbTotal
            // 
            this.lbTotal.AutoSize = true;
            this.lbTotal.BackColor = System.Drawing.Color.Transparent;
            this.lbTotal.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTotal.Location = new System.Drawing.Point(66, 34);
            this.lbTotal.Name = "lbTotal";
            this.lbTotal.Size = new System.Drawing.Size(32, 11);
            this.lbTotal.TabIndex = 14;
            this.lbTotal.Text = "Total :";
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.BackColor = System.Drawing.Color.Transparent;
            this.lbName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbName.Location = new System.Drawing.Point(66, 10);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(84, 14);
            this.lbName.TabIndex = 13;
            this.lbName.Text = "Trunks (0%)";
            // 
            // pbPic
            // 
            this.pbPic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbPic.Image = ((System.Drawing.Image)(resources.GetObject("pbPic.Image")));
            this.pbPic.InitialImage = null;
            this.pbPic.Location = new System.Drawing.Point(3, 33);
            this.pbPic.Name = "pbPic";
            this.pbPic.Size = new System.Drawing.Size(60, 43);
            this.pbPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPic.TabIndex = 9;
            this.pbPic.TabStop = false;
            // 
            // lbReg
            // 
            this.lbReg.AutoSize = true;
            this.lbReg.BackColor = System.Drawing.Color.Transparent;
            this.lbReg.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbReg.Location = new System.Drawing.Point(66, 47);
            this.lbReg.Name = "lbReg";
            this.lbReg.Size = new System.Drawing.Size(57, 11);
            this.lbReg.TabIndex = 14;
            this.lbReg.Text = "Registered : ";
            // 
            // lbUnReg
            // 
            this.lbUnReg.AutoSize = true;
            this.lbUnReg.BackColor = System.Drawing.Color.Transparent;
            this.lbUnReg.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbUnReg.Location = new System.Drawing.Point(66, 60);
            this.lbUnReg.Name = "lbUnReg";
            this.lbUnReg.Size = new System.Drawing.Size(66, 11);
            this.lbUnReg.TabIndex = 14;
            this.lbUnReg.Text = "Unregistered : ";
            // 
            // pbNormal
            // 
            this.pbNormal.Image = ((System.Drawing.Image)(resources.GetObject("pbNormal.Image")));
            this.pbNormal.Location = new System.Drawing.Point(45, 9);
            this.pbNormal.Name = "pbNormal";
            this.pbNormal.Size = new System.Drawing.Size(18, 18);
            this.pbNormal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbNormal.TabIndex = 17;
            this.pbNormal.TabStop = false;
            // 
            // pbMajor
            // 
            this.pbMajor.Image = ((System.Drawing.Image)(resources.GetObject("pbMajor.Image")));
            this.pbMajor.Location = new System.Drawing.Point(25, 9);
            this.pbMajor.Name = "pbMajor";
            this.pbMajor.Size = new System.Drawing.Size(18, 18);
            this.pbMajor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbMajor.TabIndex = 16;
            this.pbMajor.TabStop = false;
            // 
            // pbCritical
            // 
            this.pbCritical.Image = ((System.Drawing.Image)(resources.GetObject("pbCritical.Image")));
            this.pbCritical.Location = new System.Drawing.Point(5, 9);
            this.pbCritical.Name = "pbCritical";
            this.pbCritical.Size = new System.Drawing.Size(18, 18);
            this.pbCritical.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbCritical.TabIndex = 15;
            this.pbCritical.TabStop = false;
            // 
            // TerminalStatusPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.pbNormal);
            this.Controls.Add(this.pbMajor);
            this.Controls.Add(this.pbCritical);
            this.Controls.Add(this.lbUnReg);
            this.Controls.Add(this.lbReg);
            this.Controls.Add(this.lbTotal);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.pbPic);
            this.Name = "TerminalStatusPanel";
            this.Size = new System.Drawing.Size(170, 100);
            ((System.ComponentModel.ISupportInitialize)(this.pbPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNormal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCritical)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
