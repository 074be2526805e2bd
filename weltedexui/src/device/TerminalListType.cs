/*
 * Four terminal list kinds, from tGlobal (0) to tTrunk (3), by ordinal.
 */
namespace weltedex.ui.device
{
    public enum TerminalListType
    {
        tGlobal,
        tDevice,
        tEasyTerminal,
        tTrunk
    }
}
