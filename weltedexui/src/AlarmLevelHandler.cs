/*
 * Declares a callback signature that receives a single integer alarm level.
 */
namespace weltedex.ui
{
    public delegate void AlarmLevelHandler(int nAlarmLevel);
}
