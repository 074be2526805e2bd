/*
 * Holds shared background and corner images as static fields, each loaded by key from
 * ImageResource once when the class is first used, so every form draws from the same Image
 * objects.
 */
using System.Drawing;
using res;

namespace weltedex.ui
{
    public static class CGlobalResource
    {
        public static Image m_oSMM_bg = ImageResource.getImage("main_bg");
        public static Image m_oLogin_bg = ImageResource.getImage("login_bg");

        public static Image m_oAdvanced_top_left = ImageResource.getImage("advanced_top_left");
        public static Image m_oAdvanced_top_right = ImageResource.getImage("advanced_top_right");

        public static Image m_oEasy_top_right = ImageResource.getImage("easy_top_right");
    }
}
