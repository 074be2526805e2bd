/*
 * Declares an empty class with only a parameterless constructor.
 */
using Novell.Directory.Ldap;
namespace weltedex.ldap
{
	public class CEntrySearch
	{
		public CEntrySearch()
		{
		}
	}
}
