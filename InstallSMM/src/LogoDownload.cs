/*
 * Downloads each named logo over HTTP from the server's smartclient image path into the logo
 * folder under the SMM directory, then starts the browser. The constructor does all the work
 * synchronously. A failure on one file is traced and the loop moves on to the next file.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace InstallSMM
{
    public class LogoDownload
    {
        private String m_sIpUrl = "";
        private String m_sIpAddr = "";
        private String m_sSmmDir = "";
        private String[] m_sGlobalFile;

        /// <summary>
        /// Construction blocks until every download has been tried and the browser has been
        /// started.
        /// </summary>
        public LogoDownload(String sIp, String sIpUrl, String sSMMDir, String[] sGlobalFile)
        {
            m_sIpAddr = sIp;
            m_sIpUrl = sIpUrl;
            m_sSmmDir = sSMMDir;
            m_sGlobalFile = sGlobalFile;
            run();
        }

        private void run()
        {
            for (int count = 0; count < m_sGlobalFile.Length; count++)
            {
                HttpWebResponse response = null;
                Stream dataStream = null;
                StreamReader sr = null;
                FileStream fs = null;
                try
                {
                    String l_sFile = m_sSmmDir + "/logo/" + m_sGlobalFile[count];
                    String l_sLogoDir = Path.GetFullPath(m_sSmmDir + "/logo/");
                    // The full resolved path must stay inside the logo folder. For example, the
                    // name "../x.png" resolves outside it, so that file is skipped.
                    if (!Path.GetFullPath(l_sFile).StartsWith(l_sLogoDir, StringComparison.OrdinalIgnoreCase))
                    {
                        Trace.WriteLine("Invalid logo file name: " + m_sGlobalFile[count]);
                        continue;
                    }

                    string l_url = "http://" + m_sIpUrl + "/smartclient/image/" + m_sGlobalFile[count];
                    Trace.WriteLine("GET -> " + l_url);

                    /// Create a WebRequest for the given URL.
                    WebRequest Request = WebRequest.Create(l_url);
                    // The request sends the current user's default credentials.
                    Request.Credentials = CredentialCache.DefaultCredentials;

                    /// Get response.
                    response = (HttpWebResponse)Request.GetResponse();

                    /// Get data stream.
                    dataStream = response.GetResponseStream();

                    // The file is opened only after a response has arrived, so a failed request
                    // leaves any existing file untouched. FileMode.Create overwrites it once the
                    // response is in.
                    fs = new FileStream(l_sFile, FileMode.Create, FileAccess.Write);

                    int l_nBufferSize = 1024;
                    Byte[] l_oBufferData = new Byte[l_nBufferSize];

                    // Chunks are copied until Read returns 0, which marks the end of the stream.
                    int l_nReadSize = dataStream.Read(l_oBufferData, 0, l_nBufferSize);
                    while (l_nReadSize > 0)
                    {
                        fs.Write(l_oBufferData, 0, l_nReadSize);
                        l_nReadSize = dataStream.Read(l_oBufferData, 0, l_nBufferSize);
                    }
                
                }
                catch (Exception e)
                {
                    // The exception is traced and the loop goes on with the next file.
                    Trace.WriteLine(e.ToString());
                }
                finally
                {
                    if (sr != null) sr.Close();
                    if (dataStream != null) dataStream.Close();
                    if (fs != null) fs.Close();
                    if (response != null) response.Close();
                }
            }
            // This call runs after the loop, whether or not any download succeeded.
            Program.prvExcuteBrowser();
        }
    }
}
