/*
 * Wraps one alarm log entry as an XPTable row built from column strings, with the module and sub
 * identifiers fixed at construction and the host and port set by callers afterwards; it also
 * derives a numeric severity from the row's text.
 */
using System;

namespace weltedex.ui.alarm
{
    internal class LogItem : XPTable.Models.Row
    {
        private string m_sHost = "";
        private string m_sPort = "";
        private int m_nModuleId = 0;
        private int m_nSubId = 0;

        public LogItem(string[] sColumn, int nModuleId, int nSubId)
            : base(sColumn)
        {
            m_nModuleId = nModuleId;
            m_nSubId = nSubId;
        }

        public string Host
        {
            get { return m_sHost; }
            set { m_sHost = value; }
        }

        public string Port
        {
            get { return m_sPort; }
            set { m_sPort = value; }
        }

        public int ModuleId
        {
            get { return m_nModuleId; }
        }

        public int SubId
        {
            get { return m_nSubId; }
        }

        public int Level
        {
            get
            {
                // The third cell's text picks the level: Critical gives 1, Major gives 2, and any
                // other text gives 3. The row must have at least three cells for this to work.
                if (base.Cells[2].Text.CompareTo("Critical") == 0)
                {
                    return 1;
                }
                else if (base.Cells[2].Text.CompareTo("Major") == 0)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            }
        }
    }
}
