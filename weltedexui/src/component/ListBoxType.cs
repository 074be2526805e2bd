/*
 * Tags list boxes by content: users, terminals or addresses, ordinals 0 to 2.
 */
namespace weltedex.ui.component
{
    public enum ListBoxType
    {
        lbtUser,
        lbtTerminal,
        lbtAddress

    }
}
