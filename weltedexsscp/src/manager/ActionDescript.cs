/*
 * Enumerates action descriptors numbered 1 to 15 with explicit values. None is 0, so a
 * default-initialized ActionDescript matches no named member.
 */
namespace weltedex.sscp.manager
{
    public enum ActionDescript
    {
        OffHookAct = 1,
        OnHookAct = 2,
        RedialAct = 3,
        CFwdAllAct = 4,
        ParkAct = 5,
        UpdateAct = 6,
        ParkGroupListViewAct = 7,
        ParkCallListViewAct = 8,
        DialAct = 9,
        ParticipantListViewAct = 10,
        DocumentShareViewAct = 11,
        CallStatusViewAct = 12,
        VoiceMailDialAct = 13,
        ConferenceLayoutViewAct = 14,
        ParticipantListViewUpdateAct = 15,
    }
}
