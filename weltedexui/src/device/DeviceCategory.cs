/*
 * Five device categories; dcServer (1) and dcServers (4) are separate members.
 */
namespace weltedex.ui.device
{
    public enum DeviceCategory
    {
        dcCm,
        dcServer,
        dcTrunk,
        dcTerminal,
        dcServers
    }
}
