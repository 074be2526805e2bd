using System;

namespace Player.Wave
{
    //
    // Summary:
    //     Called to fill an audio buffer.
    public delegate void BufferFillEventHandler(IntPtr data, int size, int timeStamp);
}
