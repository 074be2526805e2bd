/*
 * P/Invoke bindings to DDDll.dll: InitDD takes a window handle and size, back buffers are created
 * and released by integer id, and Draw renders into a target rectangle.
 */
using System;
using System.Runtime.InteropServices;


namespace Player.UI
{
    class DrawNative
    {
        [DllImport("DDDll.dll", EntryPoint="InitDD")]
        public static extern int InitDD(IntPtr hWnd, int width, int height);

        [DllImport("DDDll.dll", EntryPoint="Draw")]
        public static extern bool Draw(IntPtr result, ref DrawNative.Rect targetRect, int id);

        [DllImport("DDDll.dll", EntryPoint = "CreateBackBuffer")]
        public static extern bool CreateBackBuffer(int id, int width, int height);

        [DllImport("DDDll.dll", EntryPoint = "SafeRelease")]
        public static extern void SafeRelease(int id);

        /// <summary>
        /// C# structs default to sequential layout, so these four ints marshal in this order;
        /// reordering them changes what Draw receives.
        /// </summary>
        public struct Rect
        {
            public int Left ;
            public int Top ;
            public int Right ;
            public int Bottom ;
        }
    }
}
