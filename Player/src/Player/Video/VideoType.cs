namespace Player.Video
{
    //
    // Summary:
    //     Kinds of video sources.
    public enum VideoType
    {
        //
        // Summary:
        //     Live stream.
        Live = 0,

        //
        // Summary:
        //     Video on demand.
        VoD = 1,

        //
        // Summary:
        //     Local player.
        Player = 2,
    }
}
