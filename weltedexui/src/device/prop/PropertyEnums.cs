using weltedex.comm;
using weltedex.ldap;

namespace weltedex.ui.device.prop
{
	// cmatCIDShowT
	public enum CIDSHOWTYPE { cstDefault = Common.CMAT_CID_SHOWT_DEFAULT, cstAllowed = Common.CMAT_CID_SHOWT_ALLOWED, cstRestricted = Common.CMAT_CID_SHOWT_RESTRICTED }
	public enum AccessType { Default = Common.CMAT_CID_SHOWT_DEFAULT, Display = Common.CMAT_CID_SHOWT_ALLOWED, Restriction = Common.CMAT_CID_SHOWT_RESTRICTED }

	// h323.start / h245.tunnel of a gatekeeper: the positions of the combo items
	public enum Gatekeeper { HURRY_UP = 0, WAIT_FOR_ANSWER = 1, PREFERRED_SLOW = 2, ENABLE = 0, DISABLE = 1 }

	// entry types of the gatekeeper rows (alias addresses, the device itself)
	public enum PATH_TYPE { PATH_ADDRESSES = CLdapEntry.TYPE_ADDRESS, PATH_ENDPOINTS = CLdapEntry.TYPE_DEVICE }

	// the gatekeeper's terminal and device entries, as the trunk list searches them
	public enum TerminalStates { ts_H323_Endpoint = Common.CMAT_NET_PROTOCOL_4 }
	public enum TERMINALTYPE { DT_H323_ENDPOINT = Common.CMAT_TERT_GATE_KEEPER }
	public enum TERMINALREGTTYPE { trHardware = Common.CMAT_REGT_STATIC_REGISTRATION }
	public enum SIGNALPROTOCOL { H323 = Common.CMAT_SIG_PROTOCOL_H323 }
	public enum DEVICETYPE { GATEWAY = Common.AP_MODEL_GATE_KEEPER }
	public enum TERMINALSTATE { Normal_Unlocked = Common.TERMINAL_STATE_UNKNOWN, Disable = Common.TERMINAL_STATE_DISABLE, Restricted_Locked = Common.TERMINAL_STATE_DISABLE }
	public enum TERMINALSTATUS { UNKNOWN = 0 }

	// columns of the trunk tab (DeviceIntegratedListFrm.getListView(2))
	public enum Column { coName, coModel, coState, coIpAddress, coStatus, coDevicePool, coProtocolId, coDescription }
}
