/*
 * Names three alarm history windows: one hour, twelve hours, and today.
 */
namespace weltedex.ui.alarm
{
    public enum AlarmHistoryRange
    {
        alarm1Hour,
        alarm12Hour,
        alarmToday
    }
}
