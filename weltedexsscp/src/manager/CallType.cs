/*
 * Lists five call kinds numbered 1 to 5; zero stays unnamed.
 */
namespace weltedex.sscp.manager
{
    public enum CallType
    {
        InBound = 1,
        OutBound = 2,
        Forward = 3,
        Pickup = 4,
        Absence = 5
    }
}
