/*
 * Spans two namespaces: the provider side declares a string-message debug delegate and a two-value
 * session mode, and the manager side declares DeviceType models numbered 1 to 13, with UNKNOWN at
 * 0.
 */
using weltedex.sscp.manager;

namespace weltedex.sscp.provider
{
    public delegate void SscpDebugHandler(string sMessage);

    public enum SscpSessionType
    {
        stSynchronous = 0x00,
        stAsynchronous = 0x01
    }
}

namespace weltedex.sscp.manager
{
    public enum DeviceType
    {
        UNKNOWN = 0x00000000,
        IP_300 = 0x00000001,
        VP_300 = 0x00000002,
        IP_200 = 0x00000003,
        IP_190 = 0x00000004,
        VP_200 = 0x00000005,
        VP350MCU = 0x00000006,
        IP_200S = 0x00000007,
        IP_100 = 0x00000008,
        VC_200 = 0x00000009,
        VC_2000 = 0x0000000A,
        VG_1000 = 0x0000000B,
        IP_150 = 0x0000000C,
        VP_150 = 0x0000000D,

        /// <summary>
        /// GenericSscpPhone1 is 500, well apart from the model run of 1 to 13.
        /// </summary>
        GenericSscpPhone1 = 500
    }
}
