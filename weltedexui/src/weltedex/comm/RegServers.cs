/*
 * Records which model types are registered, in two independent sets, remote servers and all
 * servers, so marking one leaves the other unchanged. Each set is a Hashtable keyed by the model
 * number's decimal string and holding true, so only key presence matters. The setters add a key
 * once, and the queries test membership.
 */
using System.Collections;

namespace weltedex.comm
{
    public class RegServers
    {

        public RegServers()
        {
        }

        private Hashtable m_oRemoteServerHash = new Hashtable();
        private Hashtable m_oServerHash = new Hashtable();

        public void setRegRemoteServer(int nModelT)
        {
            // Checking first avoids the ArgumentException Hashtable.Add throws on a duplicate key,
            // so repeat calls do nothing.
            if (!m_oRemoteServerHash.ContainsKey(nModelT.ToString()))
            {
                m_oRemoteServerHash.Add(nModelT.ToString(), true);
            }
        }

        public void setRegAllServer(int nModelT)
        {
            if (!m_oServerHash.ContainsKey(nModelT.ToString()))
            {
                m_oServerHash.Add(nModelT.ToString(), true);
            }
        }

        public bool isRegRemoteServer(int nModelT)
        {
            // Keys are strings, so 7 is stored and looked up as "7".
            if (m_oRemoteServerHash.ContainsKey(nModelT.ToString()))
            {
                return true;
            }
            return false;
        }

        public bool isRegServer(int nModelT)
        {
            if (m_oServerHash.ContainsKey(nModelT.ToString()))
            {
                return true;
            }
            return false;
        }
    }
}
