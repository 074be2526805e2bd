/*
 * Defines a contract whose implementers receive a parameterless, void ReceivedEndMessage
 * notification.
 */
namespace weltedex.syslog
{
	public interface IEndDataReceiver
	{
	  void ReceivedEndMessage();

	}

}
