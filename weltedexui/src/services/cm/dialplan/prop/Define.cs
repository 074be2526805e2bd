using weltedex.comm;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// Names the call class dialog uses for device model numbers (apatModelT, the Common.AP_MODEL_*
	/// ids) and address types (cmatAddressT); "?" marks a name no other code ties to a number.
	/// </summary>
	public class Define
	{
		public const int MT_PHONE = Common.AP_MODEL_IPPHONE;
		public const int MT_GATEWAY = Common.AP_MODEL_GATEWAY;
		public const int MT_GATEKEEPER = Common.AP_MODEL_GATE_KEEPER;
		public const int MT_GATEWAY_PROXY = Common.AP_MODEL_PROXY_SERVER;
		public const int MT_CTI_PORT = Common.AP_MODEL_GENERAL_IPPHONE;	// ?
		public const int MT_ATA = Common.AP_MODEL_GENERAL_GATEWAY;		// ?
		public const int MT_H323_TRUNK = Common.AP_MODEL_TRUNK;			// ?
		public const int EM_TERMINAL = Common.CMAT_ADDRT_PHONE_ADDRESS;
		public const int EM_TRANSLATION_PATTERN = Common.CMAT_ADDRT_TRANSLATION_PATTERN_ADDRESS;
	}
}
