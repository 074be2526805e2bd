/*
 * Chooses the password-change target, either local or LDAP, with ordinals 0 and 1.
 */
namespace weltedex.ui.login
{
    public enum ChangePasswordType
    {
        ptLocal,
        ptLdap
    }
}
