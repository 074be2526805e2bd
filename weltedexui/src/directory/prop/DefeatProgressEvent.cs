/*
 * Declares a callback that takes one ProgressEvent from this same namespace.
 */
using weltedex.ui.directory.prop;

namespace weltedex.ui.directory.prop
{
    public delegate void DefeatProgressEvent(ProgressEvent oEvent);
}
