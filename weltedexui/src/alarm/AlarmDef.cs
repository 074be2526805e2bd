/*
 * Holds the numeric codes that identify alarms. It turns raw severity strings and module codes
 * into display text and colors, and keeps a shared table that pairs an incoming alarm with the
 * earlier one it clears. Sub codes are numbered separately inside each module, so only a module
 * plus sub pair is unique. The pairing table is static and empty until initInstance fills it; the
 * current-alarm form reads it through AlarmAck after that call.
 */
using System.Collections;
using System.Drawing;

namespace weltedex.ui.alarm
{
    public class AlarmDef
    {
        /// <summary>
        /// The severity helpers below switch on raw strings, not on these level constants.
        /// </summary>
        public const int ALARM_LEVEL_NORMAL = 0;
        public const int ALARM_LEVEL_CRITICAL = 1;
        public const int ALARM_LEVEL_MAJOR = 2;
        public const int ALARM_LEVEL_MINOR = 3;

        /// <summary>
        /// Module codes: getModuleName turns each one into a display name, and each forms the first
        /// half of every pairing key.
        /// </summary>
        public const int ALARM_SYSTEM = 1;
        public const int ALARM_INF = 2;
        public const int ALARM_DISK = 3;
        public const int ALARM_CPU = 4;
        public const int ALARM_MEMORY = 5;

        public const int ALARM_IPADDRESS = 6;
        public const int ALARM_OS_UPGRADE = 7;
        public const int ALARM_LICENSE = 8;
        public const int ALARM_TRUNK = 9;
        public const int ALARM_CM = 10;

        /// <summary>
        /// Sub codes restart from 1 in each module, so 2 means DB_CONN under ALARM_SYSTEM but
        /// LINKUP under ALARM_INF.
        /// </summary>
        public const int ALARM_SYSTEM_STARTUP = 1;
        public const int ALARM_SYSTEM_DB_CONN = 2;
        public const int ALARM_SYSTEM_INSERVICE = 3;
        public const int ALARM_SYSTEM_OUTOFSERVICE = 4;
        
        public const int ALARM_INF_LINKDOWN = 1;
        public const int ALARM_INF_LINKUP = 2;

        public const int ALARM_DISK_HDDFAIL = 1;
        public const int ALARM_DISK_MAX_CAPACITY_REACHED_FALLING = 2;
        public const int ALARM_DISK_MAX_CAPACITY_REACHED_RISING = 3;

        public const int ALARM_CPU_FALLING_TRAP = 1;
        public const int ALARM_CPU_RISING_TRAP = 2;

        public const int ALARM_MEM_HEAP_FAULT_OCCURRED = 1;
        public const int ALARM_MEM_HEAP_UPPER_LIMIT_EXCEEDED_FALLING = 2;
        public const int ALARM_MEM_HEAP_UPPER_LIMIT_EXCEEDED_RISING = 3;
        public const int ALARM_MEM_APP_FAULT_OCCURRED = 4;
        public const int ALARM_MEM_APP_UPPER_LIMIT_EXCEEDED_FALLING = 5;
        public const int ALARM_MEM_APP_UPPER_LIMIT_EXCEEDED_RISING = 6;

        public const int ALARM_IP_VOIP_IPv4_TRAP = 1;
        public const int ALARM_IP_VOIP_IPv6_TRAP = 2;

        public const int ALARM_UPGRADE_DEVICE = 1;

        public const int ALARM_LICENSE_CONCURRENT_CALL_THRESHOLD_CROSSED = 1;
        public const int ALARM_LICENSE_REG_DEVICE_THRESHOLD_CROSSED = 2;
        public const int ALARM_LICENSE_REG_SOFTPHONE_THRESHOLD_CROSSED = 3;
        public const int ALARM_LICENSE_PS_SESS_LIMIT_EXCEEDED = 4;
        public const int ALARM_LICENSE_MEDIA_SESS_LIMIT_EXCEEDED = 5;
        public const int ALARM_LICENSE_UMS_SERVICE_LIMIT_EXCEEDED = 6;
        public const int ALARM_LICENSE_MAILBOX_UPPER_LIMIT_EXCEEDED = 7;
        public const int ALARM_LICENSE_MCU_SESS_LIMIT_EXCEEDED = 8;

        public const int ALARM_TRUNK_REGISTERED = 1;
        public const int ALARM_TRUNK_UNREGISTERED = 2;

        public const int ALARM_CM_PS_REGISTERED = 1;
        public const int ALARM_CM_PS_UNREGISTERED = 2;
        public const int ALARM_CM_RBT_REGISTERED = 3;
        public const int ALARM_CM_RBT_UNREGISTERED = 4;
        public const int ALARM_CM_UMS_REGISTERED = 5;
        public const int ALARM_CM_UMS_UNREGISTERED = 6;

        /// <summary>
        /// Maps the "module:sub" key of an incoming alarm to the sub code, stored as a string, of
        /// the alarm it clears in the same module.
        /// </summary>
        private static Hashtable m_oAlarmIdAckHash = new Hashtable();

        public static void initInstance()
        {
            // Clearing first lets every new form call this without Add throwing ArgumentException
            // on duplicate keys; the table is shared by all instances.
            m_oAlarmIdAckHash.Clear();
            m_oAlarmIdAckHash.Add(ALARM_SYSTEM + ":" + ALARM_SYSTEM_INSERVICE, ALARM_SYSTEM_OUTOFSERVICE.ToString());  // system inservice alarm 들어오는 경우 -> system outofservice alram ack
            m_oAlarmIdAckHash.Add(ALARM_INF + ":" + ALARM_INF_LINKUP, ALARM_INF_LINKDOWN.ToString());                 // interface linkup alarm 들어오는 경우 -> interface linkdown alram ack

            m_oAlarmIdAckHash.Add(ALARM_DISK + ":" + ALARM_DISK_MAX_CAPACITY_REACHED_RISING, ALARM_DISK_MAX_CAPACITY_REACHED_FALLING.ToString());      // disk rising alarm 들어오는 경우 -> disk falling alarm ack

            // Keys come from int + string concatenation: ALARM_CPU + ":" + ALARM_CPU_RISING_TRAP
            // gives "4:2", whose value is "1" (ALARM_CPU_FALLING_TRAP). Readers must build keys
            // the same way.
            m_oAlarmIdAckHash.Add(ALARM_CPU + ":" + ALARM_CPU_RISING_TRAP, ALARM_CPU_FALLING_TRAP.ToString());                     // cpu rising alarm 들어오는 경우 -> cpu falling alarm ack

            m_oAlarmIdAckHash.Add(ALARM_MEMORY + ":" + ALARM_MEM_APP_UPPER_LIMIT_EXCEEDED_RISING, ALARM_MEM_APP_UPPER_LIMIT_EXCEEDED_FALLING.ToString());  // app rising alaram 들어오는 경우 -> app falling alarm ack
            m_oAlarmIdAckHash.Add(ALARM_MEMORY + ":" + ALARM_MEM_HEAP_UPPER_LIMIT_EXCEEDED_RISING, ALARM_MEM_HEAP_UPPER_LIMIT_EXCEEDED_FALLING.ToString());      // mem rising alaram 들어오는 경우 -> mem falling alarm ack

            // A REGISTERED alarm clears the UNREGISTERED alarm of the same module; the reverse
            // direction has no entry, so an UNREGISTERED alarm clears nothing.
            m_oAlarmIdAckHash.Add(ALARM_TRUNK + ":" + ALARM_TRUNK_REGISTERED, ALARM_TRUNK_UNREGISTERED.ToString());

            m_oAlarmIdAckHash.Add(ALARM_CM + ":" + ALARM_CM_PS_REGISTERED, ALARM_CM_PS_UNREGISTERED.ToString());
            m_oAlarmIdAckHash.Add(ALARM_CM + ":" + ALARM_CM_RBT_REGISTERED, ALARM_CM_RBT_UNREGISTERED.ToString());
            m_oAlarmIdAckHash.Add(ALARM_CM + ":" + ALARM_CM_UMS_REGISTERED, ALARM_CM_UMS_UNREGISTERED.ToString());

        }

        /// <summary>
        /// Returns the live table itself, not a copy, so callers see and can change the shared
        /// entries.
        /// </summary>
        public static Hashtable AlarmAck
        {
            get
            {
                return m_oAlarmIdAckHash;
            }
        }

        /// <summary>
        /// "0", "1" or "2" gives Critical, "3" or "4" gives Major, and any other string, null
        /// included, falls to Minor.
        /// </summary>
        public static string getAlarmLevel(string sSeverity)
        {
            switch (sSeverity)
            {
                case "0":
                case "1":
                case "2":
                    return "Critical";

                case "3":
                case "4":
                    return "Major";

                default:
                    return "Minor";
            }
        }

        /// <summary>
        /// Uses the same grouping as getAlarmLevel (Red, Orange, Yellow), so a row's severity text
        /// and its color agree when both come from the same string.
        /// </summary>
        public static Color getAlarmColor(string sSeverity)
        {
            switch (sSeverity)
            {
                case "0":
                case "1":
                case "2":
                    return Color.Red;

                case "3":
                case "4":
                    return Color.Orange;

                default:
                    return Color.Yellow;
            }
        }

        /// <summary>
        /// Any code outside 1 to 10 yields "unknown" rather than throwing.
        /// </summary>
        public static string getModuleName(int nModuleId)
        {
            switch (nModuleId)
            {
                case AlarmDef.ALARM_SYSTEM: return "system";
                case AlarmDef.ALARM_INF: return "interface";
                case AlarmDef.ALARM_DISK: return "storage";
                case AlarmDef.ALARM_CPU: return "cpu";
                case AlarmDef.ALARM_MEMORY: return "memory";
                case AlarmDef.ALARM_IPADDRESS: return "ipaddr";
                case AlarmDef.ALARM_OS_UPGRADE: return "upgrade";
                case AlarmDef.ALARM_LICENSE: return "license";
                case AlarmDef.ALARM_TRUNK: return "trunk";
                case AlarmDef.ALARM_CM: return "callmanager";
            }

            return "unknown";
        }
    }
}
