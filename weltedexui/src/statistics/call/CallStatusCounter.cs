/*
 * Defines a parameterless callback type that signals a finished update, and a two-value enum that
 * marks a call as inbound or outbound.
 */
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ui.tools;

namespace weltedex.ui.statistics.call
{
    public delegate void OnUpdateEnded();

    public enum CallDirection
    {
        /// <summary>
        /// "Inbound"
        /// </summary>
        cdInbound,

        /// <summary>
        /// "Outbound"
        /// </summary>
        cdOutbound
    }
}
