/*
 * Contract for objects that accept each received CSyslog message.
 */
namespace weltedex.syslog
{
    public interface ISysLogReceiver
    {
        void ReceivedLogMessage(CSyslog oSyslog);
    }
}
