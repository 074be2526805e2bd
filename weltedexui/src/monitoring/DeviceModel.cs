using weltedex.comm;

namespace weltedex.ui.monitoring
{
    /// <summary>
    /// apatModelT of the servers that SystemMonitoringFrm lists (the Common.AP_MODEL_* numbers).
    /// </summary>
    public enum DeviceModel
    {
        dmCallManager = Common.AP_MODEL_CM,
        dmMCU = Common.AP_MODEL_MCU,
        dmPrsnS = Common.AP_MODEL_PRESENCE_SERVER,
        dmMedaS = Common.AP_MODEL_MEDIA_SERVER,
        dmUMS = Common.AP_MODEL_UMS_SERVER,
        dmRtpPxy = Common.AP_MODEL_RTP_PROXY,
        dmRec = Common.AP_MODEL_RECORDING_SERVER,
        dmIvr = Common.AP_MODEL_IVR_SERVER,
        dmTranscod = Common.AP_MODEL_TRANSCODING_SERVER
    }
}
