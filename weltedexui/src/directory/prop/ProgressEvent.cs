/*
 * Carries one progress message plus an optional gauge value.
 */
namespace weltedex.ui.directory.prop
{
    public class ProgressEvent
    {
        public ProgressEvent(string sEventMessage)
        {
            this.m_sMessage = sEventMessage;
        }

        public ProgressEvent(string sEventMessage, int nGaugeValue)
            : this(sEventMessage)
        {
            this.m_nGaugeValue = nGaugeValue;
        }

        public int GaugeValue
        {
            get
            {
                return m_nGaugeValue;
            }
            set
            {
                m_nGaugeValue = value;
            }
        }
        /// <summary>
        /// -1 means the one-argument constructor set no gauge value.
        /// </summary>
        private int m_nGaugeValue = -1;

        public string Message
        {
            get
            {
                return m_sMessage;
            }
            set
            {
                m_sMessage = value;
            }
        }
        private string m_sMessage = "";
    }
}
