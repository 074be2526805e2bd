/*
 * Declares the filter Function kinds, an add or delete OperationMode, and a handler for one
 * FilterEvent.
 */
using weltedex.share;

namespace weltedex.ui.search
{
    public enum Function{
        fUser,
        fTerminal,
        fAddress,
        fLocation,
        fMalicious
    }

    public enum OperationMode
    {
        omAdd, omDelete
    }

    public delegate void FilterEventHandler(FilterEvent  e);
}
