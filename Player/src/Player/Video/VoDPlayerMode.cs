namespace Player.Video
{
    //
    // Summary:
    //     Speed and frame-step modes for on-demand playback.
    public enum VoDPlayerMode
    {
        /// <summary>
        /// Values 0 to 5 run slowest to fastest with Normal centred; 6 to 9 step frames.
        /// </summary>
        SpeedSlow4 = 0,
        SpeedSlow2 = 1,
        Normal = 2,
        SpeedFast2 = 3,
        SpeedFast4 = 4,
        SpeedFast8 = 5,
        NextIFrame = 6,
        PastIFrame = 7,
        NextFrame = 8,
        PastFrame = 9,
    }
}
