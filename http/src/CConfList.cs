/*
 * Describes one conference in a list. Name, id, state, kind, type, start time, member count,
 * number, duration and a secrecy code come in through the constructor, while layout values and a
 * call id are assigned afterwards through properties. The public fields can be changed freely, but
 * the duration and the secrecy code have only getters and so stay as constructed.
 */
namespace http
{
    public class CConfList
    {
        public string sConfName;
        public string sConfId;
        public int nConfState;
        public string sStartTime;
        public int nConfKind;
        public int nConfType;
        public int nNumOfMember;
        public string sConfNumber;
        string m_sDuration;

        int m_nIsSecret;    // 2 : Secret
        /// <summary>
        /// The constructor does not set these five values: the ints start at 0 and m_sVideoLayout
        /// stays null until their setters run.
        /// </summary>
        int m_nFloorToFullScreen=0;
        int m_nLayoutMode=0;
        int m_nArrangeMode=0;
        string m_sVideoLayout;
        int m_nCallId = 0;

        /// <summary>
        /// Parameter order differs from field order: kind comes before start time, and duration and
        /// secrecy code sit between member count and number, so positional calls must follow this
        /// list.
        /// </summary>
        public CConfList(string sConfName, string sConfId, int nConfState, int nConfKind,
                                string sStartTime, string sDuration, int nConfType, int nNumOfMember, int nIsSecret, string sConfNumber)
        {
            this.sConfName = sConfName;
            this.sConfId = sConfId;
            this.nConfState = nConfState;
            this.nConfKind = nConfKind;
            this.sStartTime = sStartTime;
            this.nConfType = nConfType;
            this.nNumOfMember = nNumOfMember;
            this.sConfNumber = sConfNumber;
            m_sDuration = sDuration;
            m_nIsSecret = nIsSecret;
        }
        public string Duration
        {
            get
            {
                return m_sDuration;
            }
        }

        /// <summary>
        /// Only code 2 counts as secret; every other value, 0 and 1 included, reads false.
        /// </summary>
        public bool IsSecret
        {
            get
            {
                if (m_nIsSecret == 2)
                    return true;
                else
                    return false;
            }
        }
        public int FloorToFullScreen
        {
            get
            {
                return m_nFloorToFullScreen;
            }
            set
            {
                m_nFloorToFullScreen = value;
            }
        }
        public int LayoutMode
        {
            get
            {
                return m_nLayoutMode;
            }
            set
            {
                m_nLayoutMode = value;
            }
        }
        public int ArrangeMode
        {
            get
            {
                return m_nArrangeMode;
            }
            set
            {
                m_nArrangeMode = value;
            }
        }
        public string VideoLayout
        {
            get
            {
                return m_sVideoLayout;
            }
            set
            {
                m_sVideoLayout = value;
            }
        }
        public int CallId
        {
            get
            {
                return m_nCallId;
            }
            set
            {
                m_nCallId = value;
            }
        }
    }
}
