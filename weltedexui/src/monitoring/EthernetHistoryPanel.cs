/*
 * Shows Ethernet transmit and receive rates as two side-by-side tracker graphs, each with labels
 * for the current, highest and lowest value seen. The caller pushes each new pair of samples
 * through SetEthernetValue, which updates running extremes held in fields, then rewrites the
 * trackers and labels. Nothing shown resets those extremes after construction.
 */
namespace weltedex.ui.monitoring
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WinControls;

    public class EthernetHistoryPanel : UserControl
    {
        private Label lbRxMax;
        private Label lbRxMin;
        private Label lbTxMax;
        private Label lbTxMin;
        private int m_nRxMax;
        private int m_nRxMin;
        private int m_nTxMax;
        private int m_nTxMin;
        private GroupBox gbHistory;
        private Label lbRxCurrent;
        private Label lbTxCurrent;
        private SplitContainer splitContainer2;
        private Tracker trRx;
        private Tracker trTx;

        public EthernetHistoryPanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The two trackers are disposed on every call, whether or not disposing is true, before
        /// the designer container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.trRx.Dispose();
            this.trTx.Dispose();
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbRxMin = new Label();
            this.lbTxMin = new Label();
            this.gbHistory = new GroupBox();
            this.splitContainer2 = new SplitContainer();
            this.trTx = new Tracker();
            this.lbTxMax = new Label();
            this.lbTxCurrent = new Label();
            this.trRx = new Tracker();
            this.lbRxMax = new Label();
            this.lbRxCurrent = new Label();
            this.gbHistory.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            base.SuspendLayout();
            this.lbRxMin.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbRxMin.AutoSize = true;
            this.lbRxMin.Location = new Point(0x1a, 0x59);
            this.lbRxMin.Name = "lbRxMin";
            this.lbRxMin.Size = new Size(0x3e, 13);
            this.lbRxMin.TabIndex = 5;
            this.lbRxMin.Text = "Min  : 0 bps";
            this.lbTxMin.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbTxMin.AutoSize = true;
            this.lbTxMin.Location = new Point(0x19, 0x58);
            this.lbTxMin.Name = "lbTxMin";
            this.lbTxMin.Size = new Size(0x3e, 13);
            this.lbTxMin.TabIndex = 6;
            this.lbTxMin.Text = "Min  : 0 bps";
            this.gbHistory.Controls.Add(this.splitContainer2);
            this.gbHistory.Dock = DockStyle.Fill;
            this.gbHistory.Location = new Point(0, 0);
            this.gbHistory.Name = "gbHistory";
            this.gbHistory.Size = new Size(0x10b, 0x7e);
            this.gbHistory.TabIndex = 7;
            this.gbHistory.TabStop = false;
            this.gbHistory.Text = "Traffic Usage History (Tx/Rx)";
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(3, 0x10);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.trTx);
            this.splitContainer2.Panel1.Controls.Add(this.lbTxMin);
            this.splitContainer2.Panel1.Controls.Add(this.lbTxMax);
            this.splitContainer2.Panel1.Controls.Add(this.lbTxCurrent);
            this.splitContainer2.Panel2.Controls.Add(this.lbRxMin);
            this.splitContainer2.Panel2.Controls.Add(this.trRx);
            this.splitContainer2.Panel2.Controls.Add(this.lbRxMax);
            this.splitContainer2.Panel2.Controls.Add(this.lbRxCurrent);
            this.splitContainer2.Size = new Size(0x105, 0x6b);
            this.splitContainer2.SplitterDistance = 0x80;
            this.splitContainer2.SplitterWidth = 3;
            this.splitContainer2.TabIndex = 0;
            this.trTx.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.trTx.BackColor = SystemColors.WindowText;
            this.trTx.Location = new Point(5, 7);
            this.trTx.LowerRange = 0;
            this.trTx.Maximum = 0x2710;
            this.trTx.Name = "trTx";
            this.trTx.RefreshingTime = Tracker.eRefresh.Refresh_1000ms;
            this.trTx.Size = new Size(0x7b, 0x34);
            this.trTx.TabIndex = 2;
            this.trTx.Text = "tracker1";
            this.trTx.UpperRange = 0;
            this.trTx.Value = 0;
            this.lbTxMax.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbTxMax.AutoSize = true;
            this.lbTxMax.Location = new Point(0x19, 0x4a);
            this.lbTxMax.Name = "lbTxMax";
            this.lbTxMax.Size = new Size(0x3e, 13);
            this.lbTxMax.TabIndex = 2;
            this.lbTxMax.Text = "Max : 0 bps";
            this.lbTxCurrent.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbTxCurrent.AutoSize = true;
            this.lbTxCurrent.Location = new Point(4, 0x3d);
            this.lbTxCurrent.Name = "lbTxCurrent";
            this.lbTxCurrent.Size = new Size(0x61, 13);
            this.lbTxCurrent.TabIndex = 3;
            this.lbTxCurrent.Text = "(Tx) Current : 0 bps";
            this.trRx.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.trRx.BackColor = SystemColors.WindowText;
            this.trRx.Location = new Point(2, 7);
            this.trRx.LowerRange = 0;
            this.trRx.Maximum = 0x2710;
            this.trRx.Name = "trRx";
            this.trRx.RefreshingTime = Tracker.eRefresh.Refresh_1000ms;
            this.trRx.Size = new Size(0x7c, 0x34);
            this.trRx.TabIndex = 2;
            this.trRx.Text = "tracker1";
            this.trRx.UpperRange = 0;
            this.trRx.Value = 0;
            this.lbRxMax.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbRxMax.AutoSize = true;
            this.lbRxMax.Location = new Point(0x1a, 0x4b);
            this.lbRxMax.Name = "lbRxMax";
            this.lbRxMax.Size = new Size(0x3e, 13);
            this.lbRxMax.TabIndex = 4;
            this.lbRxMax.Text = "Max : 0 bps";
            this.lbRxCurrent.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbRxCurrent.AutoSize = true;
            this.lbRxCurrent.Location = new Point(3, 0x3e);
            this.lbRxCurrent.Name = "lbRxCurrent";
            this.lbRxCurrent.Size = new Size(0x62, 13);
            this.lbRxCurrent.TabIndex = 1;
            this.lbRxCurrent.Text = "(Rx) Current : 0 bps";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.gbHistory);
            base.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Name = "EthernetHistoryPanel";
            base.Size = new Size(0x10b, 0x7e);
            this.gbHistory.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Each extreme starts at zero, and a minimum of zero counts as unset, so the next sample
        /// replaces it. For example, minimum 0 and sample 500 gives 500; sample 0 then gives 0;
        /// sample 300 after that gives 300.
        /// </summary>
        public void SetEthernetValue(int nEthTx, int nEthRx)
        {
            if (nEthTx > this.m_nTxMax)
            {
                this.m_nTxMax = nEthTx;
            }
            if (nEthTx < this.m_nTxMin)
            {
                this.m_nTxMin = nEthTx;
            }
            if ((this.m_nTxMin == 0) || (this.m_nTxMin > nEthTx))
            {
                this.m_nTxMin = nEthTx;
            }
            // The maximum only grows from zero, so negative samples never show as the maximum.
            if (nEthRx > this.m_nRxMax)
            {
                this.m_nRxMax = nEthRx;
            }
            if ((this.m_nRxMin == 0) || (this.m_nRxMin > nEthRx))
            {
                this.m_nRxMin = nEthRx;
            }
            this.trTx.Value = nEthTx;
            this.trRx.Value = nEthRx;
            this.lbTxCurrent.Text = "(Tx) Current : " + nEthTx + "bps";
            this.lbRxCurrent.Text = "(Rx) Current : " + nEthRx + "bps";
            this.lbTxMax.Text = "Max : " + this.m_nTxMax.ToString() + "bps";
            this.lbTxMin.Text = "Min : " + this.m_nTxMin.ToString() + "bps";
            this.lbRxMax.Text = "Max : " + this.m_nRxMax.ToString() + "bps";
            this.lbRxMin.Text = "Min : " + this.m_nRxMin.ToString() + "bps";
        }

        private IContainer components = null;
    }
}
