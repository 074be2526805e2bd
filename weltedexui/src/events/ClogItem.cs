/*
 * A list view row that also carries the syslog record it was built from, an id and PRI value fixed
 * at construction, and an extra message string that callers may set at any time. Only the two
 * longest constructors set Id and PRI, so rows made through the other two report zero for both.
 * The parameterless constructor also leaves Syslog null.
 */
using System.Windows.Forms;

using weltedex.syslog;

namespace weltedex.ui.events
{
    public class ClogItem : ListViewItem
    {
        private int m_nPRI;
        private int m_nId;
        private CSyslog m_oSyslog;

        private string m_sEtcMessage;
        
        public ClogItem()
        {

        }

        public ClogItem(string[] sText, CSyslog oSyslog) : base( sText)
        {
            m_oSyslog = oSyslog;
        }

        public ClogItem(string[] sText, int nId, int nPRI, CSyslog oSyslog) : base(sText)
        {
            m_nId = nId;
            m_nPRI = nPRI;
            m_oSyslog = oSyslog;
		}
        public ClogItem(string[] sText, int nImageIndex, int nId, int nPRI, CSyslog oSyslog) : base(sText, nImageIndex)
        {
            m_oSyslog = oSyslog;
            m_nId = nId;
            m_nPRI = nPRI;
        }

        public int Id
        {
            get { return m_nId; }
        }

        public int PRI
        {
            get { return m_nPRI; }
        }

        public CSyslog Syslog
        {
            get { return m_oSyslog; }
        }

        public string EtcMessage
        {
            get { return m_sEtcMessage; }
            set { m_sEtcMessage = value; }
        }
    }
}
