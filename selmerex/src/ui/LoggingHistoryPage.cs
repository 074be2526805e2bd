/*
 * Shows the device's logging history in a three-column list and reloads it on demand. A query goes
 * out through the provider when the page loads and again each time Refresh is clicked. The reply
 * arrives on the provider's receive event and is moved onto the UI thread. Only a CLI result whose
 * command text contains the history command clears and refills the list. The page subscribes in
 * its constructor and unsubscribes in Dispose, so the provider stops calling it once it is
 * disposed.
 */
using System;
using System.Windows.Forms;

using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace selmerex.ui
{
    /// <summary>
    /// The messages the device has logged, newest last, as "show logging history" lists them:
    /// one record per option tag, holding time, level and text.
    /// </summary>
    public class LoggingHistoryPage : ContentControl
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView lvHistory;
        private System.Windows.Forms.ColumnHeader chTime;
        private System.Windows.Forms.ColumnHeader chLevel;
        private System.Windows.Forms.ColumnHeader chMessage;
        private System.Windows.Forms.Button btnRefresh;

        /// <summary>
        /// Every handler subscribed to this provider sees every reply, which is why OnSscpReceived
        /// filters replies by their command text.
        /// </summary>
        private SscpCmProvider m_oProvider = null;
        private System.ComponentModel.IContainer components = null;

        public LoggingHistoryPage(SscpCmProvider oProvider)
        {
            InitializeComponent();
            m_oProvider = oProvider;

            this.Text = "Misc > Logging History";
            m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
        }

        /// <summary>
        /// The query goes out once the page has its window, so that the reply is handed to the UI
        /// thread.
        /// </summary>
        private void LoggingHistoryPage_Load(object sender, EventArgs e)
        {
            loadHistory();
        }

        private void loadHistory()
        {
            try
            {
                // Only starts the request; the list is filled later, when the reply reaches
                // OnSscpReceived.
                m_oProvider.beginSendCli("show logging history");
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            // The event may be raised off the UI thread, and controls may only be touched on their
            // own thread; BeginInvoke queues the call there without blocking the raiser.
            if (this.InvokeRequired == true)
            {
                SscpReceivedHandler d = new SscpReceivedHandler(OnSscpReceived);
                this.BeginInvoke(d, nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
            else
            {
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
        }

        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                switch (nCommandId)
                {
                    case (int)Cmds.SSCP_CLI:
                        SscpCliResult oResult = (SscpCliResult)arg;
                        // Replies to other commands are skipped before the cursor or the list is
                        // touched.
                        if (oResult.Cli.IndexOf("show logging history") == -1) break;
                        this.Cursor = Cursors.Default;
                        if (oResult.ResultId != 0)
                        {
                            MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Splits the reply into BodyMultiValue, one string array per row.
                        oResult.parseHtmlFormat();
                        // BeginUpdate and EndUpdate keep the list from repainting after every
                        // added row.
                        lvHistory.BeginUpdate();
                        lvHistory.Items.Clear();
                        for (int i = 0; i < oResult.BodyMultiValue.Count; i++)
                        {
                            string[] sRow = (string[])oResult.BodyMultiValue[i];
                            // Rows with fewer than three fields are dropped. Fields from the third
                            // on are joined with ';', so {"t", "lvl", "a", "b"} shows Time "t",
                            // Level "lvl" and Message "a;b".
                            if (sRow.Length >= 3) lvHistory.Items.Add(new ListViewItem(new string[] { sRow[0], sRow[1], String.Join(";", sRow, 2, sRow.Length - 2) }));
                        }
                        lvHistory.EndUpdate();
                        // Scrolls to the last row; an empty list is skipped, since index -1 would
                        // be invalid.
                        if (lvHistory.Items.Count > 0) lvHistory.EnsureVisible(lvHistory.Items.Count - 1);
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The cursor goes back to default when a matching reply arrives.
            this.Cursor = Cursors.WaitCursor;
            loadHistory();
        }

        protected override void Dispose(bool disposing)
        {
            // Removal matches the earlier subscription by target and method, so a new delegate
            // instance still detaches it.
            if (m_oProvider != null) m_oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lvHistory = new System.Windows.Forms.ListView();
            this.chTime = new System.Windows.Forms.ColumnHeader();
            this.chLevel = new System.Windows.Forms.ColumnHeader();
            this.chMessage = new System.Windows.Forms.ColumnHeader();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Logging History";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.SteelBlue;
            this.panel1.Location = new System.Drawing.Point(15, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(531, 2);
            this.panel1.TabIndex = 2;
            // 
            // lvHistory
            // 
            this.lvHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTime,
            this.chLevel,
            this.chMessage});
            this.lvHistory.FullRowSelect = true;
            this.lvHistory.GridLines = true;
            this.lvHistory.Location = new System.Drawing.Point(15, 80);
            this.lvHistory.Name = "lvHistory";
            this.lvHistory.Size = new System.Drawing.Size(531, 290);
            this.lvHistory.TabIndex = 3;
            this.lvHistory.UseCompatibleStateImageBehavior = false;
            this.lvHistory.View = System.Windows.Forms.View.Details;
            // 
            // chTime
            // 
            this.chTime.Text = "Time";
            this.chTime.Width = 130;
            // 
            // chLevel
            // 
            this.chLevel.Text = "Level";
            this.chLevel.Width = 60;
            // 
            // chMessage
            // 
            this.chMessage.Text = "Message";
            this.chMessage.Width = 330;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(471, 378);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 25);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // LoggingHistoryPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lvHistory);
            this.Controls.Add(this.btnRefresh);
            this.Name = "LoggingHistoryPage";
            this.Size = new System.Drawing.Size(564, 418);
            this.Load += new System.EventHandler(this.LoggingHistoryPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
