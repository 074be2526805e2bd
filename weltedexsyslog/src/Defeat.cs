/*
 * Declares a void callback signature whose handlers receive a CSyslog instance.
 */
namespace weltedex.syslog
{
	public delegate void Defeat( CSyslog oSyslog );
}
