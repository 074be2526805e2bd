/*
 * Empty class whose parameterless constructor is its only member, so it holds no state.
 */
namespace weltedex.ldap {
    public class CDomain {
	    public CDomain() {
	    }
    }
}
