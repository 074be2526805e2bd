/*
 * Holds shared LDAP names and a lookup from numeric result codes to message text. A static
 * Hashtable, keyed by the decimal string of each code, is built by the constructor and read by
 * getErrorMsg. getErrorMsg builds the table itself while it is still null, so callers need not
 * create an instance first. The other members are compile-time constants: object class names,
 * attribute names, search filter strings in standard LDAP filter syntax, a relative DN and small
 * integer codes. Const values are copied into calling code when it is compiled, so changing one
 * means recompiling its callers.
 */
using System.Collections;

namespace weltedex.ldap
{
	/// <summary>
	/// Summary description for CConstant.
	/// </summary>
	public class CConstant
	{
		/// <summary>
		/// The message table is static but filled here; getErrorMsg constructs one CConstant
		/// itself when the table has not been filled yet.
		/// </summary>
		public CConstant()
		{
			prvInitErrorMsg();
		}

		/// <summary>
		/// Each call rebuilds the whole table. Keys are strings, so lookups must use the code's
		/// ToString() form; a boxed int key would never equal a string key.
		/// </summary>
		private void prvInitErrorMsg()
		{
			// A new Hashtable is made before the Adds because Hashtable.Add throws
			// ArgumentException on a key that is already present, so refilling the old table would
			// fail on a second construction. The new table replaces the static reference, and
			// every caller then reads the one built last.
			m_oErrorHash = new Hashtable();
			// Codes start at 0 and have gaps, for example 9, 15, 22 to 31, 37 to 47, 70, 89, 98
			// and 99. Any code not added here gets the fallback text from getErrorMsg.
			m_oErrorHash.Add("0", "SUCCESS");
			m_oErrorHash.Add("1", "OPERATIONS_ERROR");
			m_oErrorHash.Add("2", "PROTOCOL_ERROR");
			m_oErrorHash.Add("3", "TIME_LIMIT_EXCEEDED");
			m_oErrorHash.Add("4", "SIZE_LIMIT_EXCEEDED");
			m_oErrorHash.Add("5", "COMPARE_FALSE");
			m_oErrorHash.Add("6", "COMPARE_TRUE");
			m_oErrorHash.Add("7", "AUTH_METHOD_NOT_SUPPORTED");
			m_oErrorHash.Add("8", "STRONG_AUTH_REQUIRED");
			m_oErrorHash.Add("10", "REFERRAL");
			m_oErrorHash.Add("11", "ADMIN_LIMIT_EXCEEDED");
			m_oErrorHash.Add("12", "UNAVAILABLE_CRITICAL_EXTENSION");
			m_oErrorHash.Add("13", "CONFIDENTIALITY_REQUIRED");
			m_oErrorHash.Add("14", "SASL_BIND_IN_PROGRESS");
			m_oErrorHash.Add("16", "NO_SUCH_ATTRIBUTE");
			m_oErrorHash.Add("17", "UNDEFINED_ATTRIBUTE_TYPE");
			m_oErrorHash.Add("18", "INAPPROPRIATE_MATCHING");
			m_oErrorHash.Add("19", "CONSTRAINT_VIOLATION");
			m_oErrorHash.Add("20", "ATTRIBUTE_OR_VALUE_EXISTS");
			m_oErrorHash.Add("21", "INVALID_ATTRIBUTE_SYNTAX");
			m_oErrorHash.Add("32", "NO_SUCH_OBJECT");
			m_oErrorHash.Add("33", "ALIAS_PROBLEM");
			m_oErrorHash.Add("34", "INVALID_DN_SYNTAX");
			m_oErrorHash.Add("35", "IS_LEAF");
			m_oErrorHash.Add("36", "ALIAS_DEREFERENCING_PROBLEM");
			m_oErrorHash.Add("48", "INAPPROPRIATE_AUTHENTICATION");
			// Most values are upper-case constant names, but 49 and 85 hold readable sentences.
			// getErrorMsg returns every value verbatim after its prefix.
			m_oErrorHash.Add("49", "Invalid user id or password");
			m_oErrorHash.Add("50", "INSUFFICIENT_ACCESS_RIGHTS");
			m_oErrorHash.Add("51", "BUSY");
			m_oErrorHash.Add("52", "UNAVAILABLE");
			m_oErrorHash.Add("53", "UNWILLING_TO_PERFORM");
			m_oErrorHash.Add("54", "LOOP_DETECT");
			m_oErrorHash.Add("64", "NAMING_VIOLATION");
			m_oErrorHash.Add("65", "OBJECT_CLASS_VIOLATION");
			m_oErrorHash.Add("66", "NOT_ALLOWED_ON_NONLEAF");
			m_oErrorHash.Add("67", "NOT_ALLOWED_ON_RDN");
			m_oErrorHash.Add("68", "ENTRY_ALREADY_EXISTS");
			m_oErrorHash.Add("69", "OBJECT_CLASS_MODS_PROHIBITED");
			m_oErrorHash.Add("71", "AFFECTS_MULTIPLE_DSAS");
			m_oErrorHash.Add("80", "OTHER");
			m_oErrorHash.Add("81", "SERVER_DOWN");
			m_oErrorHash.Add("82", "LOCAL_ERROR");
			m_oErrorHash.Add("83", "ENCODING_ERROR");
			m_oErrorHash.Add("84", "DECODING_ERROR");
			m_oErrorHash.Add("85", "Request timeout occurred");
			m_oErrorHash.Add("86", "AUTH_UNKNOWN");
			m_oErrorHash.Add("87", "FILTER_ERROR");
			m_oErrorHash.Add("88", "USER_CANCELLED");
			m_oErrorHash.Add("90", "NO_MEMORY");
			m_oErrorHash.Add("91", "CONNECT_ERROR");
			m_oErrorHash.Add("92", "Ldap_NOT_SUPPORTED");
			m_oErrorHash.Add("93", "CONTROL_NOT_FOUND");
			m_oErrorHash.Add("94", "NO_RESULTS_RETURNED");
			m_oErrorHash.Add("95", "MORE_RESULTS_TO_RETURN");
			m_oErrorHash.Add("96", "CLIENT_LOOP");
			m_oErrorHash.Add("97", "REFERRAL_LIMIT_EXCEEDED");
			m_oErrorHash.Add("100", "INVALID_RESPONSE");
			m_oErrorHash.Add("101", "AMBIGUOUS_RESPONSE");
			m_oErrorHash.Add("112", "TLS_NOT_SUPPORTED");
		}

		/// <summary>
		/// Before any CConstant exists this fills the table first. An unknown code gives the
		/// fixed fallback text without the code, while a known one gives, for example, "Error code
		/// [32] -&gt; NO_SUCH_OBJECT".
		/// </summary>
		static public string getErrorMsg(int nErrorCode)
		{
			// The constructed instance is thrown away; only its side effect of assigning the
			// static table matters.
			if (m_oErrorHash == null)
				new CConstant();
			string strReturn = "No error message defined";
			// A negative code such as -1 becomes "-1", which has no entry, so it also gets the
			// fallback text.
			string strCode = nErrorCode.ToString();
			if (m_oErrorHash.ContainsKey(strCode))
			{
				// For 49 this yields "Error code [49] -> Invalid user id or password". The number
				// is written as passed, and the text comes from the table under the string key.
				strReturn = "Error code [" + nErrorCode + "] -> " + (string)m_oErrorHash[strCode];
				return strReturn;
			}
			else
				return strReturn;
		}

		/// <summary>
		/// Starts null until the first CConstant is built. Static field initializers run before any
		/// static member is used, so the null check in getErrorMsg is what detects a table that has
		/// not been built.
		/// </summary>
		static private Hashtable m_oErrorHash = null;

		/// <summary>
		/// Plain int values 0 and 1, as are CLUSTER_MASTER and CLUSTER_SLAVE at the end. None of
		/// these relate to the codes in the error table.
		/// </summary>
		public const int	KIND_NO_ROOT		= 0;
		public const int	KIND_ROOT			= 1;
		/// <summary>
		/// "NODATA" ends with "DATA", so these two markers can only be told apart by comparing
		/// whole strings.
		/// </summary>
		public const string NO_RESULT 		= "NODATA";
		public const string HAS_RESULT 		= "DATA";
		public const string INCOMPLETE_DATA_TEXT = "Incomplete Data";
		/// <summary>
		/// Attribute name paired with the class names that follow. A filter such as
		/// "(objectClass=person)" combines the two, and SS_PERSON spells out exactly that.
		/// </summary>
		public const string OBJECT_CLASS 	= "objectClass";
		/// <summary>
		/// person, organizationalPerson, inetOrgPerson, organizationalUnit and groupOfNames are
		/// standard LDAP schema classes; inetOrgPerson derives from organizationalPerson, which
		/// derives from person.
		/// </summary>
		public const string ORG_PERSON 		= "organizationalPerson";
		public const string INET_ORG_PERSON = "inetOrgPerson";
		public const string PERSON 			= "person";
		public const string OU 				= "organizationalUnit";
		public const string CMOC_UNIT		= "cmocUnit";
		public const string GROUP_SCHEMA_NAME = "groupOfNames";
		//for in-house IP PABX..
		public const string CMOC_USER 		= "cmocUser";
		/// <summary>
		/// Most class names here have an SS_ filter below containing the same string. The filters
		/// repeat the text instead of building it from these constants, so renaming a class means
		/// editing both places.
		/// </summary>
		public const string CMOC_TERMINAL 	= "cmocTerminal";
		public const string CMOC_DEVICE 	= "cmocDevice";
		public const string CMOC_DEVICE_POOL = "cmocDevicePool";
		public const string CMOC_RCODECPOLICY = "cmocRCodecPolicy";
		public const string CMOC_CCLASS 	= "cmocCClass";
		public const string CMOC_ROUTINGGROUP = "cmocRoutingGroup";
		public const string CMOC_ROUTINGLIST = "cmocRoutingList";
		public const string CMOC_AAR		= "cmocAAR";
		//for centrex IP PABX.
		public const string CMOC_ADDRESS	= "cmocAddress";
		//for Video conference.
		public const string CMOC_USER_PROFILE = "";
		public const string MSOC_USER_PROFILE = "";
		/// <summary>
		/// for APTA based product..
		/// </summary>
		public const string APOC_USER = "apocUser";
		public const string APOC_DEVICE = "apocDevice";
		public const string APOC_EVENT = "apocEvent";
		public const string APOC_DIRPREFPROFILE = "apocDirPrefProfile";
		public const string APOC_DIRECTORY	= "apocDirectory";
		public const string APOC_LOCATION	= "apocLocation";
		public const string APOC_REGION		= "apocRegion";
		public const string APOC_DEVPROFILE	= "apocDevProfile";
		public const string APOC_LOCATIONGROUP = "apocLocationGroup";


		/// <summary>
		/// mdocMediaAddr has no SS_ filter in this class.
		/// </summary>
		public const string MDOC_MEDIA_ADDRESS = "mdocMediaAddr";
		//for video conference service..
		public const string MDOC_DEVICE ="mdocDevice";

		public const string UMOC_MAIL_ADDRESS = "umocMailAddr";
		//for video conference service..
		public const string UMOC_DEVICE ="umocDevice";

		//for conference device service..
		public const string CONFOC_MCU_PROFILE = "confocMcuProfile";
		public const string CONFOC_DEVICE 	 = "confocDevice";

		public const string MSOC_USER = "msocUser";



		/// <summary>
		/// ou, cn, sn, uid and member are standard attribute types. ATTR_NAME_USER_CN and
		/// ATTR_NAME_CN both hold "cn", so they name the same attribute.
		/// </summary>
		public const string ATTR_NAME_OU 		= "ou";
		public const string ATTR_NAME_USER_CN	= "cn";
		public const string ATTR_NAME_USER_SN	= "sn";
		public const string ATTR_NAME_UID		= "uid";
		public const string ATTR_NAME_CN		= "cn";
		/// <summary>
		/// In a groupOfNames entry, member holds the full DN of each member, so its values must be
		/// DNs rather than bare names.
		/// </summary>
		public const string ATTR_NAME_MEMBER 	= "member";
		public const string ATTR_NAME_USER_PROF_REF = "cmatUserProfileRef";
		public const string ATTR_NAME_TAG 	= "cmatTag";

		/// <summary>
		/// These tag names match the presence filters SS_APATTAG, SS_MDATTAG and SS_UMATTAG below.
		/// No filter is defined for apatProps.
		/// </summary>
		public const string ATTR_NAME_AP_TAG = "apatTag";
		public const string ATTR_NAME_MD_TAG = "mdatTag";
		public const string ATTR_NAME_AP_PROPS = "apatProps";
		public const string ATTR_NAME_UM_TAG = "umatTag";

		/// <summary>
		/// Filters use standard LDAP string syntax. "(attr=value)" is an equality match, "(attr=*)"
		/// matches any entry with at least one value of attr, and "(|f1f2...)" is an OR. Every
		/// entry carries objectClass, so this filter matches all entries in the searched scope.
		/// </summary>
		public const string SS_OBJECT_CLASS = "(objectClass=*)";

		//*** add property depend on cmoccc.cmocPartition ***
		public const string SS_CMOCPARTITION 		= "(objectClass=cmocPartition)";
		//*** add property depend on cmoccc.cmocCallClass ***
		public const string SS_CMOCCALLCLASS 		= "(objectClass=cmocCallClass)";
		public const string SS_CMOCADDRESSES 		= "(objectClass=cmocAddress)";
		public const string SS_CMOCPICKUPGROUP 		= "(objectClass=cmocPickupGroup)";
		public const string SS_CMOCUSER 			= "(objectClass=cmocUser)";
		public const string SS_CMOCTRANSLATIONRULE 	= "(objectClass=cmocTranslationRuleSet)";
		public const string SS_CMOCTERMINAL 		= "(objectClass=cmocTerminal)";
		public const string SS_CMOCCLUSTERADDRESS 	= "(objectClass=cmocClusterAddress)";
		public const string SS_CMOCCMPROFILE 		= "(objectClass=cmocCmProfile)";
		public const string SS_CMOCDEVICE 			= "(objectClass=cmocDevice)";
		public const string SS_CMOCPREFPROFILE 		= "(objectClass=cmocPrefProfile)";
		public const string SS_CMOCCLUSTERPROFILE 	= "(objectClass=cmocClusterProfile)";
		public const string SS_CMOCUNIT 			= "(objectClass=cmocUnit)";
		public const string SS_CMOCCONFERENCE 		= "(objectClass=cmocConference)";
		public const string SS_CMOCCONFADDRESS 		= "(objectClass=cmocConfAddress)";

		/// <summary>
		/// Match the classes named by GROUP_SCHEMA_NAME and OU respectively.
		/// </summary>
		public const string SS_USERGROUP 			= "(objectClass=groupOfNames)";
		public const string SS_OU 					= "(objectClass=organizationalUnit)";
		/// <summary>
		/// OR of four equality tests: an entry matches if it has any of the three device classes or
		/// is an organizationalUnit, so results can mix device entries with unit entries.
		/// </summary>
		public const string SS_DEVICELIST = "(|(objectClass=apocDevice)(objectClass=cmocDevice)(objectClass=confocDevice)(objectClass=organizationalUnit))";
		/// <summary>
		/// The same three device classes without the organizationalUnit branch, so only device
		/// entries match.
		/// </summary>
		public const string SS_DEVICETYPE = "(|(objectClass=apocDevice)(objectClass=cmocDevice)(objectClass=confocDevice))";
		public const string SS_CONFOC_DEVICE 			= "(objectClass=confocDevice)";
		public const string SS_CONFOC_MCUPROFILE 		= "(objectClass=confocMcuProfile)";

		public const string SS_PERSON 				= "(objectClass=person)";
		/// <summary>
		/// Matches entries with any cmatTag value, the attribute that ATTR_NAME_TAG names. The next
		/// three filters test for apatTag, mdatTag and umatTag in the same way.
		/// </summary>
		public const string SS_HAS_CMATTAG 				= "(cmatTag=*)";

		//to have object of objectclass apatTag
		public const string SS_APATTAG 				= "(apatTag=*)";
		//to have object of objectclass mdatTag
		public const string SS_MDATTAG 				= "(mdatTag=*)";
		//to have object of objectclass umatTag
		public const string SS_UMATTAG 				= "(umatTag=*)";

		/// These are introduced for IP/PABX
		public const string SS_APOCDEVICE			= "(objectClass=apocDevice)";
		public const string SS_APOCEVENT			= "(objectClass=apocEvent)";
		public const string SS_APOCMODEL			= "(objectClass=apocModel)";
		public const string SS_CMOCCENTREXGROUP 	= "(objectClass=cmocCentrexGroup)";
		public const string SS_DOMAIN_INFO			= "(objectClass=apocDomainInfo)";
		public const string SS_CMOCPARKGROUP 		= "(objectClass=cmocParkGroup)";
		public const string SS_CMOCNETWORKDOMAIN	= "(objectClass=cmocNetworkDomain)";
		public const string SS_CMOCRFILTER			= "(objectClass=cmocRFilter)";
		public const string SS_APOCBELL				= "(objectClass=apocBell)";
		public const string SS_CMOCMSGSERVER		= "(objectClass=cmocMSGServer)";

		public const string SS_MSOCUSER = "(objectClass=msocUser)";

		public const string SS_CMOCDEVICEPOOL = "(objectClass=cmocDevicePool)";
		public const string SS_APOCDEVICEPOOL = "(objectClass=apocDevicePool)";
		public const string SS_APOCDIRPREFPROFILE = "(objectClass=apocDirPrefProfile)";
		public const string SS_APOCDIRECTORY = "(objectClass=apocDirectory)";
		public const string SS_APOCLOCATION = "(objectClass=apocLocation)";
		public const string SS_APOCREGION = "(objectClass=apocRegion)";
		public const string SS_CMOCRCODECPOLICY = "(objectClass=cmocRCodecPolicy)";
		public const string SS_APOCCPATTERN = "(objectClass=apocCPattern)";
		public const string SS_CMOCCCLASS = "(objectClass=cmocCClass)";
		public const string SS_APOCDEVPROFILE = "(objectClass=apocDevProfile)";
		public const string SS_CMOCROUTINGGROUP = "(objectClass=cmocRoutingGroup)";
		public const string SS_CMOCROUTINGLIST = "(objectClass=cmocRoutingList)";
		public const string SS_CMOCFEATURECODES = "(objectClass=cmocFeatureCodes)";
		public const string SS_CMOCAAR = "(objectClass=cmocAAR)";
		public const string SS_APOCLOCATIONGROUP = "(objectClass=apocLocationGroup)";

		public const string SS_MSOCPRESGROUP = "(objectClass=msocPresGroup)";
		public const string SS_MSOCPSPREPROFILE = "(objectClass=msocPsPrefProfile)";
		public const string SS_MSOCSPEEDBUTTON = "(objectClass=msocSpeedButtonProfile)";
		public const string SS_APOCUSER  = "(objectClass=apocUser)";
		public const string SS_CONFOCMEDIACLASS = "(objectClass=confocMediaClass)";
		public const string SS_CONFOCSCHEDULE = "(objectClass=confocSchedule)";
		/// <summary>
		/// Matches mdocMediaCluster entries; SS_UMOCPREFPROFILE likewise matches umocMailCluster.
		/// </summary>
		public const string SS_MDOCPREFPROFILE = "(objectClass=mdocMediaCluster)";
		public const string SS_CMOCADDRESSPOOL = "(objectClass=cmocAddressPool)";
		public const string SS_MDOCANNOUNCEMENT = "(objectClass=mdocAnnouncement)";
		public const string SS_MDOCPACKAGE = "(objectClass=mdocPackage)";
		public const string SS_MDOCHOLIDAY = "(objectClass=mdocHoliday)";
		public const string SS_UMOCPREFPROFILE = "(objectClass=umocMailCluster)";
		public const string SS_UMOCMAILADDRESS = "(objectClass=umocMailAddr)";
		public const string SS_UMOCDEVICE = "(objectClass=umocDevice)";
		public const string SS_MDOCDEVICE = "(objectClass=mdocDevice)";
		public const string SS_UMOCPROFILE = "(objectClass=umocProfiles)";
		public const string SS_CMOCACCESSRULE = "(objectClass=cmocAccessRule)";

		public const string SS_APOCDAYTEMPLATE    = "(objectClass=apocDayTemplate)";
		/// <summary>
		/// Matches apocSchedTemplate, which is spelled shorter than the constant name.
		/// </summary>
		public const string SS_APOCSCHEDULETEMPLATE    = "(objectClass=apocSchedTemplate)";

		/// <summary>
		/// A DN fragment with two ou components. Under DN ordering the leftmost, _builtInUsers,
		/// sits directly beneath users, and a base DN must follow it to form a full DN.
		/// </summary>
		public const string RDN_BUILTIN_USER = "ou=_builtInUsers,ou=users";

		public const int CLUSTER_MASTER = 0;
		public const int CLUSTER_SLAVE = 1;
	}
}
