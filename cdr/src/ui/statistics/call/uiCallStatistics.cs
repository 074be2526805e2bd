/*
 * Declares the call direction enumeration and OnUpdateEnded, a delegate type taking no arguments
 * and returning nothing.
 */
using System.Windows.Forms;
using cdr.ui.statistics.call;
using cdr.comm;

namespace cdr.ui.statistics.call
{
    public enum CallDirection { cdInbound, cdOutbound };
    public delegate void OnUpdateEnded();
}
