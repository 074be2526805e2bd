/*
 * Keeps one shared debug window and a log folder path as static state, with flags that switch
 * debug categories on or off; showDebug runs initDebug first so the window and folder exist before
 * the window is shown.
 */
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace weltedex.debug
{
    public class DebugView
    {
	    public static DebugFrm Debug;

	    public static string LOG_PATH = "";
        
        public static bool DEBUG = true;
        public static bool DEBUG_SSCP = true;
        public static bool DEBUG_EXCEPTION = true;
        public static bool DEBUG_TEST = false;
        public static bool DEBUG_QUERY = false;
        public static bool DEBUG_HTTP = false;
        public static bool DEBUG_PING = false;
        public static bool DEBUG_LDAP = false;

	    public static void initDebug()
	    {
		    // The default folder is "debug" under the application's startup directory.
		    initDebug(Application.StartupPath + Path.DirectorySeparatorChar + "debug");
	    }

	    public static void initDebug(string sDebugFolder)
	    {
		    // The window is created only once, but each later call still resets LOG_PATH and
		    // creates the folder if it is missing.
		    if (Debug == null) Debug = new DebugFrm();
		    
		    LOG_PATH = sDebugFolder;
		    if (!Directory.Exists(LOG_PATH)) { Directory.CreateDirectory(LOG_PATH); }
	    }

        public static void showDebug()
	    {
		    // This also resets LOG_PATH to the default folder, even if an earlier call set a
		    // custom one.
		    initDebug();
		
		    Debug.Show();
            Debug.Visible = true;
		    Debug.Activate();
	    }
    }
}
