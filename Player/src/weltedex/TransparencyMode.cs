namespace weltedex
{
    //
    // Summary:
    //     Transparency modes.
    public enum TransparencyMode
    {
        //
        // Summary:
        //     Color-key transparency.
        ColorKeyTransparent = 0,

        //
        // Summary:
        //     Color-key opaque.
        ColorKeyOpaque = 1,
    }
}
