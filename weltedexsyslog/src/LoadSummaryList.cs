/*
 * Declares a parameterless void callback signature; any matching method can be assigned.
 */
namespace weltedex.syslog
{
	public delegate void LoadSummaryList();
}
