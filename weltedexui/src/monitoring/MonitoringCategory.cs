/*
 * Ten monitoring categories, mcGlobal first and then nine more, with ordinals 0 through 9.
 */
namespace weltedex.ui.monitoring
{
    public enum MonitoringCategory
    {
        mcGlobal,
        mcCallManager, 
        mcMCU,
        mcPresence,
        mcMedia,
        mcUMS,
        mcRtpProxy,
        mcRecording,
        mcIvr,
        mcTranscoding
    }
}
