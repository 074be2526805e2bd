namespace Player.Channel
{
    //
    // Summary:
    //     Types of channels that can be played.
    public enum ChannelType
    {
        //
        // Summary:
        //     Live stream type.
        TYPE_LIVE = 0,

        //
        // Summary:
        //     Video-on-demand type.
        TYPE_VOD = 1,

        //
        // Summary:
        //     Player type.
        TYPE_PLAYER = 2,
    }
}
