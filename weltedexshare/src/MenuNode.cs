/*
 * Extends a Windows Forms tree node with what a management tree needs: a numeric node type, a menu
 * type, an optional LDAP entry, an id, a description and two untyped slots for a data source and a
 * form. Both types are plain integers taken from the NT_ and MENU_ constants below, and nothing
 * here checks that a value passed in is one of them. Only the constructor that takes an LDAP entry
 * derives both types from that entry. Every other constructor sets the node type to NT_DEFAULT and
 * leaves the menu type at zero, which equals MENU_DEFAULT. The node only stores what it is given
 * and never acts on it, so callers read the types back to decide how to handle a node.
 */
using System;
using System.Windows.Forms;
using weltedex.ldap;

namespace weltedex.share
{
    public class MenuNode : TreeNode
    {
        // For ldap tree
        public const int NT_DEFAULT = 0;
        /// <summary>
        /// The constructor that takes an LDAP entry uses only NT_USERS_USER, NT_USERS_OU and
        /// NT_USERS_GROUP; callers assign all other values through SetNodeType.
        /// </summary>
        public const int NT_USERS = 1;
        public const int NT_USERS_USER = 2;
        public const int NT_USERS_OU = 3;
        public const int NT_USERS_GROUP = 4;
        public const int NT_DEVICES = 5;
        public const int NT_DEVICES_OU = 6;
        public const int NT_ADMINISTRATOR = 7;
        public const int NT_USER_MANAGEMENT = 8;
        public const int NT_DEVICE_MANAGEMENT = 9;
        public const int NT_LDAP_SERVERS = 10;
        public const int NT_LDAP_SERVER = 11;
        public const int NT_MEDIA_MANAGEMENT = 12;
        public const int NT_MEDIA_USERS_OU = 13;
        public const int NT_UMS_MANAGEMENT = 14;
        public const int NT_CONFERENCE_MANAGEMENT = 15;
        public const int NT_PRESENCE_MANAGEMENT = 16;
        public const int NT_SYSTEM_MANAGEMENT = 17;
        /// <summary>
        /// Item kinds start at 100, leaving a gap after the section values; every NT_ value must
        /// stay distinct because the node type is a single integer.
        /// </summary>
        public const int NT_PHONE_ADDRESS = 100;
        public const int NT_ROUTE_ADDRESS = 101;
        public const int NT_PARTITION = 102;
        public const int NT_CALL_CLASS = 103;
        public const int NT_TRANSLATION_RULE = 104;
        public const int NT_CENTREX_GROUP = 105;
        public const int NT_HUNT = 106;
        public const int NT_PICKUP_GROUP = 107;
        public const int NT_PARK = 108;
        public const int NT_SERVICE_ADDRESS = 109;
        public const int NT_CALLMANAGERS_LIST = 110;
        public const int NT_CONFERENCE_ROOMS = 111;
        public const int NT_MCUS = 112;
        public const int NT_EVENT_CONFIGURATION = 113;
        public const int NT_EVENT_MONITORING = 114;
        public const int NT_ACTIVE_CALL_MONITORING = 115;
        public const int NT_TRACE_MONITORING = 116;
        public const int NT_CALL_HISTORY = 117;
        public const int NT_ACTIVE_CONFERENCES = 118;
        public const int NT_COLOR_RING = 119;
        public const int NT_PREFERENCE_PROFILE = 120;
        /// <summary>
        /// No constant uses 121, so the sequence jumps from NT_PREFERENCE_PROFILE to NT_SYNC.
        /// </summary>
        public const int NT_SYNC = 122;
        public const int NT_PARK_GROUP = 123;
        public const int NT_MUSIC_N_ANNOUNCEMENT_SERVICE = 124;
        public const int NT_ATTENDANT_SERVICE = 125;
        public const int NT_VOICE_MAIL_SERVICE = 126;
        public const int NT_TERMINAL = 127;
        public const int NT_TRUNK = 128;
        public const int NT_ADD_TERMINAL = 129;
        public const int NT_ADD_TRUNK = 130;
        public const int NT_ADD_GATEKEEPER = 131;
        public const int NT_ADD_PROXY = 132;
        public const int NT_IVR_SERVICE = 133;
        public const int NT_ROUTING_FILTER = 134;
        public const int NT_MESSENGER_CONFIGURATION = 135;
        public const int NT_PRESENCE_GROUP = 136;
        public const int NT_PUBLIC_COMMON_DIRECTORY = 137;
        public const int NT_SERVER = 138;
        public const int NT_RTP_PROXYS = 139;
        public const int NT_NETWORK_DOMAIN = 140;
        public const int NT_DEVICE_POOL = 141;
        public const int NT_REGION = 142;
        public const int NT_SMART_DIRECTORY_CLUSTER = 143;
        public const int NT_SMART_DIRECTORY_PREFERENCE = 144;
        public const int NT_CALL_PATTERN = 145;
        public const int NT_FAULT_HISTORY = 146;
        public const int NT_LOCATION = 147;
        public const int NT_SYSTEM_MONITORING = 148;
        public const int NT_AUDIO_CODEC_CLASS = 149;
        public const int NT_VIDEO_CODEC_CLASS = 150;
        public const int NT_DEVICE_PROFILE = 151;
        public const int NT_TRANSLATION_PATTERN = 152;
        public const int NT_ROUTING_GROUP = 153;
        public const int NT_ROUTING_LIST = 154;
        public const int NT_SERVICE_CODE = 155;
        public const int NT_AAR_GROUP = 156;
        public const int NT_DEVICE_MONITORING = 157;
        public const int NT_CALL_USAGE_STATISTICS = 158;
        public const int NT_NUMBER_OF_CALL_STATISTICS = 159;
        public const int NT_INCOMPLETION_CALL_STATISTICS = 160;
        public const int NT_RANKING_STATISTICS = 161;
        public const int NT_LOCATION_GROUP = 162;
        public const int NT_PHONENUMBER_DIGITMAP = 163;
        public const int NT_PS_PREFERENCE = 164;
        public const int NT_SPEEDBUTTON_PROFILE = 165;
        public const int NT_PRESENCE = 166;
        public const int NT_MEDIA_CLASS = 167;
        public const int NT_CONFERENCE_SCHEDULE = 168;
        public const int NT_PRESENCE_SESSION_MONITORING = 169;
        public const int NT_CM_SYSTEM_MONITORING = 170;
        public const int NT_PRESENCE_SERVER = 171;
        public const int NT_MCU_SYSTEM_MONITORING = 172;
        public const int NT_PRES_SYSTEM_MONITORING = 173;
        public const int NT_MEDIA_SERVER = 174;
        public const int NT_MS_PREFERENCE = 175;
        public const int NT_MS_SERVICE_ADDRESS = 176;
        public const int NT_HOLIDAY = 177;
        public const int NT_PACKAGE_MANAGEMENT = 178;
        public const int NT_ANNOUNCEMENT_MANAGEMENT = 179;
        public const int NT_ANNOUNCEMENT_SETTING = 180;
        public const int NT_MS_SYSTEM_MONITORING = 181;
        public const int NT_MS_SESSION_MONITORING = 182;
        public const int NT_ADDRESS_POOL = 183;
        public const int NT_MEDIA_SYSTEM_MONITORING = 184;
        public const int NT_RBTMOH_CONFIG = 185;
        public const int NT_MS_PHONE_USERS = 186;

        public const int NT_UMS_SERVER = 187;
        public const int NT_UMS_CLUSTER = 188;
        public const int NT_UMS_SERVICE_CONFIGURATION = 189;
        public const int NT_UMS_MAIL_BOXES = 190;
        public const int NT_UMS_SYSTEM_MONITORING = 191;
        public const int NT_UMS_SESSION_MONITORING = 192;

        public const int NT_UMS_CREATE_MAIL_BOXES = 193;

        public const int NT_SYSTEM_INFO = 194;
        public const int NT_SYSTEM_NETWORK = 195;
        public const int NT_SYSTEM_SERVICE = 196;
        public const int NT_SYSTEM_VOICE_LINE = 197;

        public const int NT_INBOUND_ACCESS_RULE = 198;

        public const int NT_DAY_TEMPLATE = 199;
        public const int NT_SCHEDULE_TEMPLATE = 200;
        public const int NT_DAY = 201;
        public const int NT_SCHEDULE = 202;
        public const int NT_SYNCH_MESSAGEBOX = 203;

        // Menu types
        public const int MENU_DEFAULT = 0;
        /// <summary>
        /// Menu types are numbered separately from node types and share values with them, for
        /// example MENU_USERS and NT_USERS are both 1, so the two must not be mixed.
        /// </summary>
        public const int MENU_USERS = 1;
        public const int MENU_DEVICES = 2;
        public const int MENU_CONFERENCE = 3;

        /// <summary>
        /// Set by every constructor and replaceable later through SetNodeType.
        /// </summary>
        private int m_iNodeType;
        /// <summary>
        /// Assigned only in the LDAP entry constructor, for user, OU and group entries; there is no
        /// setter, so in every other case it stays 0 (MENU_DEFAULT).
        /// </summary>
        private int m_iMenuType;

        /// <summary>
        /// Starts false and changes only through IsSerched; the node itself never reads it.
        /// </summary>
        private Boolean m_bIsSearched = false;
        /// <summary>
        /// Untyped holders exposed as DS and Forms, so callers must cast what they read back.
        /// </summary>
        private Object m_oDS = null;
        private Object m_oForm = null;
        /// <summary>
        /// Id and Description start as empty strings rather than null.
        /// </summary>
        private String m_sId = "";
        private String m_sDesc = "";

        /// <summary>
        /// Public field that SetLdapEntry and getLdapEntry also reach; it stays null unless the
        /// LDAP constructor or SetLdapEntry assigns it.
        /// </summary>
        public CLdapEntry m_oEntry;

        public bool IsSerched 
        { 
            get 
            {
                return m_bIsSearched;
            }
            set 
            {
                m_bIsSearched = value;
            }
        }

        /// <summary>
        /// Creates an unlabeled node of type NT_DEFAULT with no LDAP entry.
        /// </summary>
        public MenuNode()
        {
            m_iNodeType = NT_DEFAULT;
        }

        public MenuNode(String Text)
            : base(Text)
        {
            m_iNodeType = NT_DEFAULT;
        }

        public MenuNode(String Text, int ImageIndex, int SelectedImageIndex)
            : base(Text, ImageIndex, SelectedImageIndex)
        {
            m_iNodeType = NT_DEFAULT;
        }

        public MenuNode(String Text, int ImageIndex, int SelectedImageIndex, TreeNode[] children)
            : base(Text, ImageIndex, SelectedImageIndex, children)
        {
            m_iNodeType = NT_DEFAULT;
        }
        
        /// <summary>
        /// Maps the entry's type to node and menu types: a user becomes NT_USERS_USER, an OU
        /// becomes NT_USERS_OU and a group becomes NT_USERS_GROUP, each with MENU_USERS. Any other
        /// entry type falls back to NT_DEFAULT and leaves the menu type at 0. The entry is read
        /// with no null check, so oEntry must not be null.
        /// </summary>
        public MenuNode(String Text, CLdapEntry oEntry)
            : base(Text)
        {
            m_oEntry = oEntry;

            if (oEntry.getEntryType() == CLdapEntry.TYPE_USER)
            {
                m_iNodeType = NT_USERS_USER;
                m_iMenuType = MenuNode.MENU_USERS;
            }
            else if (oEntry.getEntryType() == CLdapEntry.TYPE_OU)
            {
                m_iNodeType = NT_USERS_OU;
                m_iMenuType = MenuNode.MENU_USERS;
            }
            else if (oEntry.getEntryType() == CLdapEntry.TYPE_GROUP)
            {
                m_iNodeType = NT_USERS_GROUP;
                m_iMenuType = MenuNode.MENU_USERS;
            }
            else
            {
                m_iNodeType = NT_DEFAULT;
            }
        }

        /// <summary>
        /// Changes only the node type; the menu type and stored entry are not updated to match.
        /// </summary>
        public void SetNodeType(int NodeType)
        {
            m_iNodeType = NodeType;
        }

        public int GetNodeType()
        {
            return m_iNodeType;
        }

        public int GetMenuType()
        {
            return m_iMenuType;
        }
        
        /// <summary>
        /// Replaces the entry without recomputing the node or menu type, unlike the constructor
        /// that takes an entry.
        /// </summary>
        public void SetLdapEntry(CLdapEntry entry)
        {
            m_oEntry = entry;
        }

        public CLdapEntry getLdapEntry()
        {
            return m_oEntry;
        }

        public String Id
        {
            set
            {
                m_sId = value;
            }
            get
            {
                return m_sId;
            }
        }

        public String Description
        {
            set
            {
                m_sDesc = value;
            }
            get
            {
                return m_sDesc;
            }
        }

        /// <summary>
        /// Alias for the base TreeNode Text, so setting it changes the label shown in the tree.
        /// </summary>
        public String NodeText
        {
            set
            {
                this.Text = value;
            }
            get
            {
                return Text;
            }
        }
        public Object DS
        {
            get
            {
                return m_oDS;
            }
            set
            {
                m_oDS = value;
            }
        }

        public Object Forms
        {
            get
            {
                return m_oForm;
            }
            set
            {
                m_oForm = value;
            }
        }

        /// <summary>
        /// Returns only the label, so list controls and string formatting show the node's text
        /// instead of the base TreeNode form.
        /// </summary>
        public override String ToString()
        {
            return this.Text;
        }
    } 
}
