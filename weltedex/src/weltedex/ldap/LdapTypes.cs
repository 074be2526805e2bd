namespace weltedex.ldap
{
	/// <summary>
	/// CLdapEntry.getEntryType() codes. DataUpgrade compares them to an int, so they are int constants.
	/// </summary>
	public class ENTRY_TYPE
	{
		public const int ENTRY_TYPE_LEAF = 0;	// CManager's code for user entries (CLdapEntry.TYPE_USER)
		public const int ENTRY_TYPE_OU = 1;		// CManager's code for units (CLdapEntry.TYPE_OU)
	}

	/// <summary>
	/// cmatTerminalT codes. The sets follow the code: prvAddAddress reads 3, 5, 11 and 12 under PATH_TERMINAL,
	/// The console reads 1, 9 and 10 under PATH_TRUNK_TERMINAL (9 trunk group, 10 trunk), 7 is the CM terminal
	/// (Common.CMAT_TERT_CM). Which name takes which value inside a set is not in the tree.
	/// </summary>
	public enum TERMINAL_TYPE
	{
		EC_TERMINAL_TYPE_TRUNK = 1,
		EC_TERMINAL_TYPE_SINGLETERM = 3,
		EC_TERMINAL_TYPE_IPSCTETERM = 5,
		EC_TERMINAL_TYPE_USER = 7,
		EC_TERMINAL_TYPE_GROUP_TERM = 9,
		EC_TERMINAL_TYPE_ROUTE_TERM = 10,
		EC_TERMINAL_TYPE_H323TERM = 11,
		EC_TERMINAL_TYPE_SIPTERM = 12
	}

	/// <summary>
	/// cmatAddressT codes, matched to Common.CMAT_ADDRT_* by the branch prvMoveDn moves each one to.
	/// </summary>
	public enum PHONE_NUM_TYPE
	{
		EC_PHONE_NUM_TYPE_HUNT_GROUP = 3,	// PILOT
		EC_PHONE_NUM_TYPE_IVR_SERVICE = 4,	// SERVICE
		EC_PHONE_NUM_TYPE_USER = 5,			// PHONE
		EC_PHONE_NUM_TYPE_SERVICE = 6,		// ROUTE (moved to ou=route_pattern)
		EC_PHONE_NUM_TYPE_PARK_POOL = 7,	// PARK
		EC_PHONE_NUM_TYPE_TRANSLATION = 8,	// TRANSLATION_PATTERN
		EC_PHONE_NUM_TYPE_DIGITMAP = 9		// PHONENUMBER_DIGITMAP
	}

	/// <summary>
	/// cmatRegT codes: "cmatRegT가 (CM = 1)" (DataUpgrade prvAddAddress).
	/// </summary>
	public enum REG_T
	{
		RegT_CmTerm = 1
	}

	/// <summary>
	/// apatUserLevel codes: the console gives 1 to Administrator (BuiltInUserPropertiesFrm, AdministratorFrm).
	/// </summary>
	public enum USER_LEVEL
	{
		NiceAdmin = 1
	}
}
