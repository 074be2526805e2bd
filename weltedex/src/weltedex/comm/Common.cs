/*
 * Holds directory distinguished names as static strings, plus helpers that take the leading
 * component of a dn and its value. Every field other than DN_BASE is DN_BASE with one or more
 * "ou=" parts prepended. Many are built on an earlier path such as PATH_COMMON, PATH_APCM,
 * PATH_ADDRESSES, PATH_TERMINALS, PATH_MESSENGER or PATH_PROFILES. The strings are computed once,
 * when the type is initialized. GetRdnValue chains GetRdnText and GetParsedRdnValue to turn a full
 * dn into the value of its first component.
 */
using System;
using weltedex.ldap;
using weltedex.share;

namespace weltedex.comm {
	public partial class Common
	{
		

		/// <summary>
		/// Each DN_ and PATH_ string below is concatenated from this value at type initialization.
		/// The fields are not readonly, and assigning a new DN_BASE later leaves the strings
		/// already built unchanged.
		/// </summary>
		public static string DN_BASE = "dc=minetor,dc=com";
		public static string DN_USERS = "ou=users," + DN_BASE;
		public static string DN_BUILT_IN_USER = "ou=_builtInUsers,ou=users," + DN_BASE;
		public static string DN_DEVICES = "ou=devices," + DN_BASE;
		public static string DN_BUILT_IN_GROUP = "ou=builtinGroups,ou=users," + DN_BASE;

		/// <summary>
		/// Holds the same text as DN_BUILT_IN_USER, as PATH_USERS and PATH_DEVICES do for DN_USERS
		/// and DN_DEVICES.
		/// </summary>
		public static string PATH_BUILTIN_USER = "ou=_builtInUsers,ou=users," + DN_BASE;
		public static string PATH_USERS = "ou=users," + DN_BASE;
		public static string PATH_DEVICES = "ou=devices," + DN_BASE;
		public static string PATH_COMMON = "ou=common," + DN_BASE;
		public static string PATH_APCM = "ou=APCM_C1," + DN_BASE;
		public static string PATH_EVENT = "ou=event," + DN_BASE;
		public static string PATH_GLOBAL = "ou=global," + DN_BASE;
		public static string PATH_MEDIA_SERVER = "ou=media_service," + DN_BASE;
		public static string PATH_MESSENGER = "ou=messenger," + DN_BASE;
		public static string PATH_TERMINALS = "ou=terminals,ou=domain,ou=APCM_C1," + DN_BASE;
		/// <summary>
		/// Static initializers in this file run in textual order, so PATH_TERMINALS must stay above
		/// this line. If it were declared below, it would still be null here, and the concatenation
		/// would yield only "ou=callmanager,".
		/// </summary>
		public static string PATH_CM_TERMINAL = "ou=callmanager," + PATH_TERMINALS;
		public static string PATH_TRUNK_TERMINAL = "ou=trunk," + PATH_TERMINALS;
		public static string PATH_TERMINAL = "ou=terminal," + PATH_TERMINALS;
		
		public static string PATH_ADDRESSES = "ou=addresses,ou=domain,ou=APCM_C1," + DN_BASE;
		public static string PATH_PICKUPGROUPS = "ou=pickup_groups," + PATH_ADDRESSES;
		public static string PATH_CONFERENCE_ADDRESS = "ou=conf," + PATH_ADDRESSES;
		public static string PATH_ROUTE_PATTERN = "ou=route_pattern," + PATH_ADDRESSES;
		public static string PATH_TRANSLATION_PATTERN = "ou=translation_pattern," + PATH_ADDRESSES;
		public static string PATH_HUNT_GROUP = "ou=hunt_group," + PATH_ADDRESSES;
		public static string PATH_SERVICE = "ou=service," + PATH_ADDRESSES;
		public static string PATH_PARK_POOL = "ou=park_pool," + PATH_ADDRESSES;
		public static string PATH_PHONE_NUM = "ou=phone_num," + PATH_ADDRESSES;
		public static string PATH_DIGIT_MAP = "ou=digit_map," + PATH_ADDRESSES;
		public static string PATH_DIAL_SERVICE = "ou=dial_service,ou=APCM_C1," + DN_BASE;
		public static string PATH_PARTITIONS = "ou=partitions,ou=APCM_C1," + DN_BASE;
		public static string PATH_CENTREXGROUPS = "ou=centrexgroups,ou=APCM_C1," + DN_BASE;
		public static string PATH_CALLCLASSES = "ou=callclasses,ou=APCM_C1," + DN_BASE;
		public static string PATH_CALLMANAGERS = "ou=callmanagers,ou=APCM_C1," + DN_BASE;
		public static string PATH_PARKGROUPS = "ou=park_groups,ou=APCM_C1," + DN_BASE;
		public static string PATH_TRANSLATION_RULES = "ou=translation_rules,ou=APCM_C1," + DN_BASE;
		public static string PATH_CLUSTER_ADDRESSES = "ou=cluster_addresses,ou=global," + DN_BASE;
		public static string PATH_PREFERENCE_PROFILES = "ou=pref_profiles,ou=APCM_C1," + DN_BASE;
		public static string PATH_CONFERENCE_ROOMS = "ou=rooms,ou=conference,ou=APCM_C1," + DN_BASE;
		public static string PATH_CONFERENCE_MEDIA_CLASS = "ou=media_class,ou=conference,ou=APCM_C1," + DN_BASE;
		/// <summary>
		/// Differs from PATH_SCHEDULE only by the space after its first comma; GetRdnText still
		/// returns "ou=schedule" for both.
		/// </summary>
		public static string PATH_CONFERENCE_SCHEDULE = "ou=schedule, ou=conference,ou=APCM_C1," + DN_BASE;
		public static string PATH_ROUTEFILTER = "ou=route_filter,ou=APCM_C1," + DN_BASE;

		/// <summary>
		/// Built on PATH_COMMON, so it depends on that field being initialized first, as the other
		/// entries built on PATH_APCM or PATH_MESSENGER do.
		/// </summary>
		public static string PATH_BELL = "ou=bell," + PATH_COMMON;
		public static string PATH_MESSAGE_SERVER = "ou=message_server," + PATH_APCM;
		public static string PATH_MESSENGER_ADDRESSES = "ou=addresses," + PATH_MESSENGER;
		public static string PATH_MESSENGER_OUT_COMMON = "ou=out_common," + PATH_MESSENGER_ADDRESSES;
		public static string PATH_DEVICE_POOL = "ou=devicepool," + PATH_COMMON;
		public static string PATH_GLOBAL_PREF_PROFILE = "ou=pref_profiles," + PATH_GLOBAL;
		public static string PATH_DEVICE_MODEL = "ou=device_model," + PATH_COMMON;
		public static string PATH_LOCATIONS = "ou=locations," + PATH_COMMON;
		public static string PATH_REGIONS = "ou=regions," + PATH_COMMON;
		public static string PATH_RCODEC_POLICY = "ou=r_codecpolicy," + PATH_APCM;
		public static string PATH_CALL_PATTERN = "ou=cpattern,ou=event," + DN_BASE;
		public static string PATH_AUDIO_CCLASS = "ou=a_codecclass," + PATH_APCM;
		public static string PATH_VIDEO_CCLASS = "ou=v_codecclass," + PATH_APCM;
		public static string PATH_DEVPROFILE = "ou=dev_profiles," + PATH_COMMON;
		public static string PATH_ROUTING_GROUP = "ou=routing_group," + PATH_APCM;
		public static string PATH_ROUTING_LIST = "ou=routing_list," + PATH_APCM;
		public static string PATH_FEATURE_CODES = "ou=feature_codes," + PATH_APCM;
		public static string PATH_AAR	= "ou=aar," + PATH_APCM;
		public static string PATH_LOCATION_GROUP	= "ou=location_groups," + PATH_COMMON;
		public static string PATH_PS_PREFERENCE = "ou=ps_preference," + PATH_MESSENGER;
		public static string PATH_BUTTON_PROFILE = "ou=button_profiles," + PATH_MESSENGER;
		public static string PATH_PRESENCE_GROUPS = "ou=presence_groups," + PATH_MESSENGER;

		/// <summary>
		/// Same text as PATH_CONFERENCE_MEDIA_CLASS.
		/// </summary>
		public static string PATH_MEDIA_CLASS = "ou=media_class,ou=conference,ou=APCM_C1," + DN_BASE;
		public static string PATH_SCHEDULE = "ou=schedule,ou=conference,ou=APCM_C1," + DN_BASE;
		public static string PATH_MEDIA_PREFERENCE = "ou=media_cluster,ou=media_service," + DN_BASE;
		public static string PATH_MEDIA_ADDRESSPOOL = "ou=address_pool,ou=APCM_C1," + DN_BASE;
		public static string PATH_MEDIA_ANNOUNCEMENT = "ou=announcement,ou=media_service," + DN_BASE;
		public static string PATH_MEDIA_PACKAGE = "ou=package,ou=media_service," + DN_BASE;
		public static string PATH_MEDIA_HOLIDAY = "ou=holiday," + PATH_COMMON;
		public static string PATH_UMS_PREFERENCE = "ou=ums_cluster,ou=ums," + DN_BASE;
		public static string PATH_UMS_GLOBAL_CONFIG = "ou=ums_profiles, ou=ums, " + DN_BASE;
		public static string PATH_UPGRADE_SERVER = "ou=upgrade_server," + PATH_APCM;
		public static string PATH_INBOUND_ACCESS_RULES = "ou=inbound_access_rules," + PATH_APCM;

		public static string PATH_DAY_TEMPLATE = "ou=day_template, " + PATH_COMMON;
		public static string PATH_SCHEDULE_TEMPLATE = "ou=schedule_template, " + PATH_COMMON;

		/// <summary>
		/// Parent of the six profile paths that follow, each built as one more "ou=" part in front
		/// of it.
		/// </summary>
		public static string PATH_PROFILES = "ou=profiles," + PATH_COMMON;
		public static string PATH_CM_PROFILES = "ou=cm_profiles," + PATH_PROFILES;
		public static string PATH_CONFERENCE_RESOURCE = "ou=mcu_profiles," + PATH_PROFILES;
		public static string PATH_PS_PROFILES = "ou=presence_profiles," + PATH_PROFILES;
		public static string PATH_MEDIA_PROFILES = "ou=media_profiles," + PATH_PROFILES;
		public static string PATH_UMS_PROFILES = "ou=ums_profiles," + PATH_PROFILES;
		public static string PATH_RTPPROXY_PROFILES = "ou=rtpproxy_profiles," + PATH_PROFILES;

	




		/// <summary>
		/// Returns the text before the first comma, for example "ou=devices,dc=minetor,dc=com"
		/// gives "ou=devices". A dn with no comma comes back whole, and a null dn throws.
		/// </summary>
		public static string GetRdnText(string dn)
		{
			string[] parseData;

			// Splits at every comma but only the first piece is kept, so a component whose value
			// holds an escaped comma is cut at that comma.
			parseData = dn.Split(',');

			return parseData[0];
		}

		/// <summary>
		/// For "ou=devices," + DN_BASE, GetRdnText gives "ou=devices" and GetParsedRdnValue then
		/// gives "devices".
		/// </summary>
		public static string GetRdnValue(string sDn)
		{
			return GetParsedRdnValue(GetRdnText(sDn));
		}
		public static string GetParsedRdnValue(string sRDn)
		{
			// Takes the text after the last "=": "cn=a=b" gives "b", text without "=" comes back
			// whole, and "" gives "".
			string[] sValue = sRDn.Split('=');
			return sValue[sValue.Length -1];
		}

	}
}
