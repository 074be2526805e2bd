/*
 * Defines the call-control vocabulary of the manager namespace as enums: call states and reasons,
 * duration modes, buttons, forwarding kinds and actions, lamps, recent calls, voicemail, rejection
 * reasons, and conference, prompt, indicator, layout and tone options. Every type is a plain enum
 * with explicit values, most counted from 1. An integer outside a type's listed range still
 * converts without error, yielding an unnamed value.
 */
using System.Net.Sockets;
using System.Net.NetworkInformation;
using weltedex.sscp.provider;

namespace weltedex.sscp.manager
{
    /// <summary>
    /// States run 1 to 18 with no 0, so default(CallState) names no state. HoldState (8) and
    /// HoldedState (17) are separate members, as are ConnectedState (5) and
    /// ConnectedWithConferenceState (18).
    /// </summary>
    public enum CallState
    {
        OffHookState = 1,
        OnHookState = 2,
        RingBackState = 3,
        RingingState = 4,
        ConnectedState = 5,
        BusyState = 6,
        CongestionState = 7,
        HoldState = 8,
        CallWaitingState = 9,
        CallTransferState = 10,
        CallParkState = 11,
        ProceedState = 12,
        CallRemoteMultilineState = 13,
        InvalidNumberState = 14,
        TerminatedState = 15,
        CallPickUpState = 16,
        HoldedState = 17,
        ConnectedWithConferenceState = 18,
    }

    public enum CallReason
    {
        NormalCallReason = 1,
        ForwardCallReason = 2,
        PickupCallReason = 3,
        AbsenceCallReason = 4,
        TransferCallReason = 5,
        ConferenceCallReason = 6
    }

    public enum DurationType
    {
        DefaultDuration = 0,

        TimeDuration = 1,
        CounterDuration = 2,
        ContinuDuration = 3,
        StopDuration = 4,
    }

    public enum ButtonType
    {
        Line = 1,
        SpeedDial = 2
    }

    public enum ForwardType
    {
        ForwardAll = 1,
        ForwardBusy = 2,
        ForwardNoAnswer = 3,
        ForwardVoiceMail = 4,
        DoNotDisturb = 5
    }

    public enum ForwardSetAction
    {
        ForwardSetDefault = 1,
        ForwardSet = 2,
        ForwardSetDelete = 3
    }

    /// <summary>
    /// Undefined is 1, not 0, so a zero LampMode is neither Undefined nor Off.
    /// </summary>
    public enum LampMode
    {
        Undefined = 1,
        Off = 2,
        On = 3,
        Wink = 4,
        Flash = 5,
        Blink = 6
    }

    public enum RecentCallType
    {
        InBoundConnect = 1,
        InBoundNotConnect = 2,
        OutBoundConnect = 3,
        OutBoundNotConnect = 4,
        InBoundCallForward = 5
    }

    public enum VoiceMailAction
    {
        VoiceMailPlay = 1,
        VoiceMailDelete = 2,
        VoiceMailSave = 3
    }

    public enum RejectReason
    {
        RejectNormal = 1,
        RejectNoLine = 2,
        RejectNotExistTerminal = 3
    }

    /// <summary>
    /// Shares names with MailDirectoryType but not all of its numbers. Save and SaveBox are both 3,
    /// but Trash is 2 while RecycleBin is 4, so the two cannot be cast into each other.
    /// </summary>
    public enum MessageBoxType
    {
        Inbox = 1,
        Trash = 2,
        Save = 3
    }

    public enum LampButtonType
    {
        VoiceMailLampButton = 1,
        AbsenceLampButton = 2,
        RingLed = 3
    }

    public enum ConferenceType
    {
        DialOutConference = 1,
        DialInConference = 2,
        AdHocConference = 3,
        MeetMeConference = 4
    }

    public enum PromptReasonType
    {
        PromptReasonNone = 0,
        PromptReasonAddParty = 1,
        PromptReasonPartyAccept = 2
    }

    public enum PromptInputType
    {
        InputDigitType = 1
    }

    /// <summary>
    /// Ok is 0, so an unset confirm value reads as Ok, not as Cancel (5) or Reject (6).
    /// </summary>
    public enum PromptConfirmType
    {
        PromptConfirm_Ok = 0,
        PromptConfirm_Audio_Participant = 1,
        PromptConfirm_Audio_Audience = 2,
        PromptConfirm_Video_Participant = 3,
        PromptConfirm_Video_Audience = 4,
        PromptConfirm_Cancel = 5,
        PromptConfirm_Reject = 6
    }

    public enum IndicatorType
    {
        Indicator_Default = 0,
        Indicator_Mic = 1,
        Indicator_Camera = 2,
        Indicator_Floor = 3,
        Indicator_Audio_Participant_Count = 4,
        Indicator_Audience = 5,
        Indicator_Audience_Count = 6,
    }

    /// <summary>
    /// UserClass_Default is 0, so a fresh value is neither chair nor participant.
    /// </summary>
    public enum ConferenceUserClassType
    {
        UserClass_Default = 0,
        UserClass_Chair = 1,
        UserClass_Operator_Visible = 2,
        UserClass_Operator_Invisible = 3,
        UserClass_Partcipant = 4,
        UserClass_Audience = 5,
    }

    public enum LayoutMode
    {
        LayoutMode_Auto_Symmetric = 1,
        LayoutMode_Auto_Asymmetic = 2,
        LayoutMode_Manaul = 3
    }

    public enum PlayToneMode
    {
        startPlayTone = 1,
        addPartyPlayTone = 2,
        removePartyPlayTone = 3
    }
}
