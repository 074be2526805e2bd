/*
 * Declares a callback that delivers one CSyslog object from weltedex.syslog.
 */
using weltedex.syslog;

namespace weltedex.ui.events
{
    public delegate void ReceivedAsyncDelegate(CSyslog oSyslog);
}
