/*
 * Declares a CTable callback; messenger monitoring declares another delegate with this name.
 */
using weltedex.share.control;

namespace weltedex.ui.media.service
{
    public delegate void SessionInvokeHandler(CTable tSession);
}
