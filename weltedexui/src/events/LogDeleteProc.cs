/*
 * Runs a background thread that, once a minute for as long as the process lives, deletes event log
 * files older than Common.LOG_DELETE_DAYS_INTERVAL days. Each pass lists the top-level "*.log"
 * files in Common.EVENT_LOG_FOLDER and takes a date from each file name. It deletes the file when
 * the whole days since that date exceed the interval. A file whose name cannot be parsed, or that
 * cannot be deleted, is logged and skipped, and the next file is still checked.
 */
using System;
using weltedex.comm;

namespace weltedex.ui.events
{
	public class LogDeleteProc
	{
        System.Threading.Thread m_oThread = null;

        public LogDeleteProc()
        {
            m_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(run));
            m_oThread.Name = "EventLogDeleteProcess";
            m_oThread.IsBackground = true;
            m_oThread.Start();
        }

        ~LogDeleteProc()
        {
            if (m_oThread != null)
            {
                m_oThread.Abort();
            }
        }

        /// <summary>
        /// Checks once at start and then every 60 000 ms. The loop has no exit; only the process
        /// ending stops it, because the thread is a background thread.
        /// </summary>
        private void run()
        {
            while (true)
            {
                //check and delete old event log files
                deleteEventLog();

                //delay 1 minute;
                System.Threading.Thread.Sleep(60000);
            }
        }

        private void deleteEventLog()
        {
            // A missing folder is not created; passes do nothing until it exists.
            if (System.IO.Directory.Exists(Common.EVENT_LOG_FOLDER))
            {
                string[] strFiles = System.IO.Directory.GetFiles(Common.EVENT_LOG_FOLDER, "*.log", System.IO.SearchOption.TopDirectoryOnly);
                for (int i = 0; i < strFiles.Length; i++)
                {
                    try
                    {
                        DateTime objLogDate = getEventLogToDateTime(getDirFileName(strFiles[i]));
                        TimeSpan objSpan = DateTime.Now.Subtract(objLogDate);
                        // TimeSpan.Days counts whole days only. With an interval of 7, a file
                        // dated 7 days 23 hours ago (Days = 7) is kept, and it is deleted once 8
                        // full days have passed.
                        if (objSpan.Days > Common.LOG_DELETE_DAYS_INTERVAL)
                        {
                            weltedex.debug.DebugView.Debug.println("[delete:event] " + strFiles[i]);
                            System.IO.File.Delete(strFiles[i]);
                        }
                    }
                    catch (Exception ex)
                    {
                        weltedex.debug.DebugView.Debug.println(ex.ToString());
                    }
                }
            }
        }

        private void deleteDebugLog()
        {
            if (System.IO.Directory.Exists(Common.DEBUG_FOLDER))
            {
                string[] strFiles = System.IO.Directory.GetFiles(Common.DEBUG_FOLDER, "*.log", System.IO.SearchOption.TopDirectoryOnly);
                for (int i = 0; i < strFiles.Length; i++)
                {
                    try
                    {
                        DateTime objLogDate = getDebugLogToDateTime(getDirFileName(strFiles[i]));
                        TimeSpan objSpan = DateTime.Now.Subtract(objLogDate);
                        if (objSpan.Days > Common.LOG_DELETE_DAYS_INTERVAL)
                        {
                            weltedex.debug.DebugView.Debug.println("[delete:debug] " + strFiles[i]);
                            System.IO.File.Delete(strFiles[i]);
                        }
                    }
                    catch (Exception ex)
                    {
                        weltedex.debug.DebugView.Debug.println(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the part after the last slash or backslash: "logs\a_event.log" gives
        /// "a_event.log", and a name with no separator comes back unchanged.
        /// </summary>
        private string getDirFileName(string sPath)
        {
            string sFixReplacePath = sPath.Replace(@"\", "/");
            string[] strNames = sFixReplacePath.Split('/');
            if (strNames.Length > 0)
            {
                return strNames[strNames.Length - 1];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// The text before the first "_" of the file name is parsed with DateTime.Parse under the
        /// current culture. A name without "_" is parsed whole. A parse failure throws with that
        /// text in the message, and deleteEventLog logs it before moving to the next file.
        /// </summary>
        private DateTime getEventLogToDateTime(string sLogFileName)
        {
            //2008-11-12-13_event.log

            string[] sParams = sLogFileName.Split('_');
            if (sParams.Length > 0)
            {
                try
                {
                    return DateTime.Parse(sParams[0]);
                }
                catch (Exception)
                {
                    throw new Exception("DateTime parse format error! (" + sParams[0] + ")");
                }
            }
            else
            {
                throw new Exception("Invalid log file format! (" + sLogFileName + ")");
            }
        }

        private DateTime getDebugLogToDateTime(string sDebugFileName)
        {
            //2008-11-12-13.log

            string[] sParams = sDebugFileName.Split('.');
            if (sParams.Length > 0)
            {
                try
                {
                    return DateTime.Parse(sParams[0]);
                }
                catch (Exception)
                {
                    throw new Exception("DateTime parse format error! (" + sParams[0] + ")");
                }
            }
            else
            {
                throw new Exception("Invalid log file format! (" + sDebugFileName + ")");
            }
        }
    }
}
