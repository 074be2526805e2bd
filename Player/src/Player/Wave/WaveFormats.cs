namespace Player.Wave
{
    //
    // Summary:
    //     Audio sample formats.
    public enum WaveFormats
    {
        /// <summary>
        /// Numbered to match the standard WAVE format tags for PCM and IEEE float.
        /// </summary>
        Pcm = 1,
        Float = 3,
    }
}
