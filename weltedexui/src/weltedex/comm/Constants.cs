/*
 * Shared enums for the comm layer: model kinds, user levels, address-duplication results, storage
 * types, address types mapped onto Common constants and add or modify content, plus an internal
 * level-control interface.
 */
namespace weltedex.comm
{
    public enum ModelType
    {
        mtIpPhone,
        mtGateway,
        mtMcu,
        mtCallManager,
        mtPresence,
        mtMedia,
        mtUms,
        mtRtpProxy,
        mtRecording,
        mtIvr,
        mtTranscoding,
        /// <summary>
        /// mtRTPProxy differs from mtRtpProxy only by case, so they are separate members with
        /// ordinals 11 and 7.
        /// </summary>
        mtRTPProxy,
    }

    public enum UserLevel
    {
        ulAdmin,
        ulOperator,
        ulMonitor
    }

    public enum AddressResult
    {
        arNotDuplicate,
        arDuplicate,
        arDuplicateInPartition
    }

    public enum SystemStorageType{
        /// <summary>
        /// Numbering starts at 1, so default(SystemStorageType) is 0, which matches no named
        /// member.
        /// </summary>
        stHdd = 1,
        stFlash = 2,
        stNandFlash = 3,
        stLinuxHdd = 4,
        stFlashAndUsb = 5
    }

    /// <summary>
    /// cmatAddressT values (the Common.CMAT_ADDRT_* numbers) under the names the screens use.
    /// </summary>
    public enum AddressType
    {
        atHuntGroup = Common.CMAT_ADDRT_PILOT_ADDRESS,
        atService = Common.CMAT_ADDRT_SERVICE_ADDRESS,
        /// <summary>
        /// Several names share one value, such as atService, atIvrScript and atVoiceMessageR, so
        /// ToString on that value may give any of them, and a switch cannot use two aliases as
        /// separate case labels.
        /// </summary>
        atIvrScript = Common.CMAT_ADDRT_SERVICE_ADDRESS,
        atVoiceMessageR = Common.CMAT_ADDRT_SERVICE_ADDRESS,
        atPhone = Common.CMAT_ADDRT_PHONE_ADDRESS,
        atPhoneNumber = Common.CMAT_ADDRT_PHONE_ADDRESS,
        atRoute = Common.CMAT_ADDRT_ROUTE_ADDRESS,
        atRoutePattern = Common.CMAT_ADDRT_ROUTE_ADDRESS,
        atPARK = Common.CMAT_ADDRT_PARK_ADDRESS,
        atParkingGroup = Common.CMAT_ADDRT_PARK_ADDRESS,
        atTransformPattern = Common.CMAT_ADDRT_TRANSLATION_PATTERN_ADDRESS,
        atConference = Common.CONFERENCE_ADDRESS
    }

    public enum ContentType
    {
        ctAdd,
        ctModify
    }

    interface IUserLevel
    {
        void levelControl();
    }
}
