/*
 * Subclasses SscpProvider; its sole constructor forwards host and port unchanged.
 */
using weltedex.sscp;

namespace weltedex.sscp.provider
{
    public class SscpMcuProvider : SscpProvider
    {
        public SscpMcuProvider(string sHost, int nPort) :
            base(sHost, nPort)
        {

        }
    }
}
