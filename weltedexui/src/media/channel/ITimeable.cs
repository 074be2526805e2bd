/*
 * Public contract for objects advanced through tick with an integer time value.
 */
namespace weltedex.ui.media.channel
{
    public interface ITimeable
    {
        void tick(int time);
    }
}
