using System;

namespace weltedex.ui.alarm.component
{
    /// <summary>
    /// One terminal of TerminalStatusPanel.Terms (keyed by its address): the address pinged and
    /// whether it answered in the current pass.
    /// </summary>
    public class TermItem
    {
        private String m_sIpAddress = "";
        private bool m_bPingRespond = false;

        public String IpAddress
        {
            get { return m_sIpAddress; }
            set { m_sIpAddress = value; }
        }

        public bool PingRespond
        {
            get { return m_bPingRespond; }
            set { m_bPingRespond = value; }
        }
    }
}
