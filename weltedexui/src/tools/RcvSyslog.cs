/*
 * Declares callback types that hand on an untyped list of active calls or a single received syslog
 * object.
 */
using System.Windows.Forms;
using System.Collections;

using weltedex.comm;
using weltedex.syslog;
using weltedex.ui.statistics.call;

namespace weltedex.ui.tools
{
	public delegate void ActiveCallDelegate(ArrayList oActiveCallList);
	public delegate void ReceivedAsyncDelegate(CSyslog oSyslog);
}
