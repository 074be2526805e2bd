/*
 * Pairs an integer type with a server IP string; both are set by the constructor and can be
 * changed later through the read-write properties.
 */
using System;
using weltedex.share;

namespace weltedex.ui
{
    public class SscpKey
    {
        private int m_nType;
        private String m_sServerIp;

        public SscpKey(int nType, String sServerIp)
        {
            this.m_nType = nType;
            this.m_sServerIp = sServerIp;
        }

        public int Type
        {
            get { return m_nType; }
            set { m_nType = value; }
        }

        public String ServerIp
        {
            get { return m_sServerIp; }
            set { m_sServerIp = value; }
        }
    }
}
