/*
 * Derives from SscpProvider, adding no fields or methods of its own.
 */
using weltedex.sscp;

namespace weltedex.sscp.provider
{
    public class SscpPresenceProvider : SscpProvider
    {
        public SscpPresenceProvider(string sHost, int nPort) :
            base(sHost, nPort)
        {

        }
    }
}
