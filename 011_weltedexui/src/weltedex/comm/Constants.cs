namespace weltedex.comm
{
    /// <summary>
    /// Members take implicit values from zero in declaration order, so inserting one shifts every
    /// later number.
    /// </summary>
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
        /// Differs from mtRtpProxy only by case, so the two are separate members with separate
        /// values.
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

    /// <summary>
    /// Values start at one, so a default zero matches no member.
    /// </summary>
    public enum SystemStorageType{
        stHdd = 1,
        stFlash = 2,
        stNandFlash = 3,
        stLinuxHdd = 4,
        stFlashAndUsb = 5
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
