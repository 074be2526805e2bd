/*
 * Distinguishes two panel kinds, trunks and phones, with ordinal values 0 and 1.
 */
namespace weltedex.ui.alarm.component
{
    public enum PanelType
    { 
        ptTrunks,
        ptPhones
    }

}
