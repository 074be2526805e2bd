using System;
using System.Windows.Forms;
using System.Threading;
using ChartFX.WinForms;
using weltedex.share;

namespace weltedex.ui.statistics
{
    public partial class LoadingProgressDlg : Form
    {        
        private int m_nIndex = 0;
        private String[] m_sDisplay = new String[]{"Data Loading", "Data Loading.", "Data Loading..", "Data Loading...", "Data Loading....", "Data Loading....."};
        private Thread m_oProcess = null;

        /// <summary>
        /// Cleared on close to end the animation loop; the thread is a background thread, so it
        /// also ends when the process exits.
        /// </summary>
        private bool m_oFlag = true;

        public LoadingProgressDlg()
        {
            InitializeComponent();
            m_oProcess = new Thread(timer_Tick);
            m_oProcess.IsBackground = true;
            m_oProcess.Name = "Loading Progress Process";
            m_oProcess.Start();
        }
        /// <summary>
        /// Cycles through the six frames every 300 ms, wrapping to the first after "Data
        /// Loading.....". The label is updated on the UI thread.
        /// </summary>
        private void timer_Tick()
        {
            while (m_oFlag)
            {
                if (m_nIndex >= m_sDisplay.Length)
                {
                    m_nIndex = 0;
                }
                String sText = m_sDisplay[m_nIndex++];
                if (IsHandleCreated && !IsDisposed)
                {
                    try
                    {
                        BeginInvoke((MethodInvoker)delegate
                        {
                            if (!lbText.IsDisposed)
                            {
                                lbText.Text = sText;
                            }
                        });
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                Thread.Sleep(300);
            }
        }

        private void LoadingProgressDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_oFlag = false;
        }

        /// <summary>
        /// The text that the dots animate after, e.g. "Loading CDR log..." (its own dots are dropped).
        /// </summary>
        public string MainText
        {
            set
            {
                string sText = value.TrimEnd('.');
                String[] sDisplay = new String[m_sDisplay.Length];
                for (int i = 0; i < sDisplay.Length; i++)
                {
                    sDisplay[i] = sText + new String('.', i);
                }
                m_sDisplay = sDisplay;
            }
        }

        /// <summary>
        /// A second line under the animated text.
        /// </summary>
        public string SubText
        {
            set { lbSubText.Text = value; }
        }

        /// <summary>
        /// Back to "Data Loading" with no second line, for the next use of the same dialog.
        /// </summary>
        public void clear()
        {
            MainText = "Data Loading";
            SubText = "";
            m_nIndex = 0;
        }
    }
}
