/*
 * Declares the callback type FindHander, which takes one text string and returns nothing.
 */
namespace weltedex.ui.events.prop
{
    public delegate void FindHander(string sText);
}
