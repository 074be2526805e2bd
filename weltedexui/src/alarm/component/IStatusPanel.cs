/*
 * Declares an internal contract with one parameterless request method returning nothing.
 */
namespace weltedex.ui.alarm.component
{
    interface IStatusPanel
    {
        void request();
    }
}
