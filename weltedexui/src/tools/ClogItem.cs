/*
 * A list view row that keeps the identifiers and syslog record it was built from, so code handling
 * a selected row can read the message's Id, PRI and full CSyslog without parsing the displayed
 * column text. An extra free-text message can be attached after the row is created.
 */
using System;
using System.Windows.Forms;
using weltedex.syslog;

namespace weltedex.ui.tools {
    public class ClogItem : ListViewItem {
        private int m_nPRI;
        private int m_nId;
        private CSyslog m_oSyslog;
        private String m_sEtcMessage;

        /// <summary>
        /// Leaves Id and PRI at 0 and both Syslog and EtcMessage null.
        /// </summary>
        public ClogItem() {
        }
        /// <summary>
        /// Keeps only the syslog; Id and PRI stay 0 with this overload.
        /// </summary>
        public ClogItem(string[] sText, CSyslog oSyslog) : base(sText) {
            this.m_oSyslog = oSyslog;
        }
        public ClogItem(string[] sText, int nId, int nPRI, CSyslog oSyslog) : base(sText) {
            m_nId = nId;
            m_nPRI = nPRI;
            this.m_oSyslog = oSyslog;
        }
        /// <summary>
        /// The image index goes to the base item, which draws that icon from the owning list view's
        /// image list.
        /// </summary>
        public ClogItem(String[] sText, int nImageIndex, int nId, int nPRI, CSyslog oSyslog) : base(sText, nImageIndex) {
            m_oSyslog = oSyslog;
            m_nId = nId;
            m_nPRI = nPRI;
        }
        public int Id {
            get {
                return m_nId;
            }
        }
        public int PRI {
            get {
                return m_nPRI;
            }
        }
        public CSyslog Syslog {
            get {
                return m_oSyslog;
            }
        }
        /// <summary>
        /// The only value that can change after construction; it is null until set.
        /// </summary>
        public String EtcMessage {
            get {
                return m_sEtcMessage;
            }
            set {
                m_sEtcMessage = value;
            }
        }
    }
}
