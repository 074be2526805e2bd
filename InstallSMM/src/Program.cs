using System;
using System.IO;
using System.Diagnostics;

namespace InstallSMM
{
    /// <summary>
    /// Start of InstallSMM: downloads the device's logo files into the install folder, then opens the
    /// device's web page in the browser.
    /// </summary>
    public class Program
    {
        private static String m_sWebUrl = "";

        /// <summary>
        /// InstallSMM device-address[:port] install-folder logo-file...
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: InstallSMM device-address[:port] install-folder logo-file...");
                return;
            }
            String[] sGlobalFile = new String[args.Length - 2];
            Array.Copy(args, 2, sGlobalFile, 0, sGlobalFile.Length);

            m_sWebUrl = "http://" + args[0] + "/";
            Directory.CreateDirectory(Path.Combine(args[1], "logo"));
            new LogoDownload(args[0], args[0], args[1], sGlobalFile);
        }

        /// <summary>
        /// Opens the device's web page with the command the BROWSER environment variable names
        /// (xdg-open when it is unset). A failure is only traced, like the downloads.
        /// </summary>
        public static void prvExcuteBrowser()
        {
            String sBrowser = Environment.GetEnvironmentVariable("BROWSER");
            if (String.IsNullOrEmpty(sBrowser))
            {
                sBrowser = "xdg-open";
            }
            try
            {
                Process.Start(new ProcessStartInfo(sBrowser, m_sWebUrl) { UseShellExecute = false });
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }
    }
}
