/*
 * Holds one voice port as a list-view row, with its settings kept as strings next to the displayed
 * column texts. It is built either from a slot and port or from a tag id, and every other value is
 * set through properties. Fields start as empty strings, so the getters that read Length, ToUpper
 * or ToLower work on a new item. Two read-only values are derived from the stored ones: a
 * caller-ID flag and a combined port label.
 */
using System;
using System.Windows.Forms;

namespace weltedex.ui.system
{
    public class VPortItem : ListViewItem
    {
        #region variable
        private string m_sTagId = "";
        private string m_sSlot = "";
        private string m_sPort = "";
        private string m_sGroupNum = "";
        private string m_sType = "";
        private string m_sDestPattern = "";
        private string m_sCallerId = "";
        private string m_sCallerIdType = "";
        private string m_sInGain = "";
        private string m_sOutGain = "";
        private string m_sPlar = "";
        private string m_sUserName = "";
        private string m_sUserPassword = "";
        private string m_sPreference = "";
        private string m_sHuntStop = "";
        #endregion

        
        /// <summary>
        /// Used for rows identified by slot and port; the tag id stays empty.
        /// </summary>
        public VPortItem(string[] texts, string sSlot, string sPort) : base (texts)
        {
            m_sSlot = sSlot;
            m_sPort = sPort;
        }

        /// <summary>
        /// Used for rows identified by tag; slot and port stay empty.
        /// </summary>
        public VPortItem(string[] texts, string sTag) : base (texts)
        {
            m_sTagId = sTag;
        }

        public string TagId
        {
            get { return m_sTagId; }
            set { m_sTagId = value; }
        }

        public string Slot 
        {
            get { return m_sSlot; }
            set { m_sSlot = value; }
        }

        public string Port
        {
            get { return m_sPort; }
            set { m_sPort = value; }
        }

        public string GroupNum
        {
            get { return m_sGroupNum; }
            set { m_sGroupNum = value; }
        }

        public string Type
        {
            // Returns the stored type in upper case, so "fxs" reads back as "FXS" while the field
            // keeps what was set.
            get { return m_sType.ToUpper(); }
            set { m_sType = value; }
        }

        public string DestinationPattern
        {
            get { return m_sDestPattern; }
            set { m_sDestPattern = value; }
        }

        public string CallerId
        {
            get { return m_sCallerId; }
            set { m_sCallerId = value; }
        }

        public bool IsCallerId
        {
            get
            {
                // Case-insensitive exact match: "Enable" and "ENABLE" give true, while "Enabled"
                // or an empty value give false.
                if (m_sCallerId.ToLower().CompareTo("enable") == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                } 
            }
        }

        public string CallerIdType
        {
            get { return m_sCallerIdType; }
            set { m_sCallerIdType = value; }
        }

        public string InputGain
        {
            get { return m_sInGain; }
            set { m_sInGain = value; }
        }

        public string OutputGain
        {
            get { return m_sOutGain; }
            set { m_sOutGain = value; }
        }

        public string PlarDigit
        {
            get { return m_sPlar; }
            set { m_sPlar = value; }
        }

        public string UserName
        {
            get { return m_sUserName; }
            set { m_sUserName = value; }
        }

        public string UserPassword
        {
            get { return m_sUserPassword; }
            set { m_sUserPassword = value; }
        }

        public string Preference
        {
            get { return m_sPreference; }
            set { m_sPreference = value; }
        }

        public string HuntStop
        {
            get { return m_sHuntStop; }
            set { m_sHuntStop = value; }
        }

        /// <summary>
        /// Builds slot/port and adds the group number after a space when there is one, e.g. slot
        /// "1", port "3", group "2" gives "1/3 2", and with no group it gives "1/3".
        /// </summary>
        public string PortString
        {
            get 
            {
                if (m_sGroupNum.Length > 0)
                {
                    return m_sSlot + "/" + m_sPort + " " + m_sGroupNum;
                }
                else
                {
                    return m_sSlot + "/" + m_sPort;
                }
            }
        }
    }
}
