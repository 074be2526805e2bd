/*
 * Groups an update-mode enum with callbacks for a CTable session, an exception message, and
 * progress text plus an ended flag.
 */
namespace weltedex.ui.services.messenger.monitoring
{
    public enum UpdateMode
    {
        umDirectory,
        umSpeedButton
    }

    public delegate void SessionInvokeHandler(weltedex.share.control.CTable tSession);

    public delegate void ExceptionHandler(string sMessage);

    public delegate void ProgressHandler(string sMessage, bool bEnded);
}
