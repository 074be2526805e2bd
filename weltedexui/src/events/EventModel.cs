/*
 * Receives syslog records, optionally appends each one to a dated log file that rolls over by
 * size, and updates the USB state and menu of a known server node. It then filters the record by
 * source, category and severity, and queues the rows to display. ReceivedLogMessage moves each
 * record onto the frame's UI thread, where ReceivedAsyncLogMessage splits the content into list
 * view rows and places them in m_oLogQueue. A one-second WinForms timer drains that queue into the
 * frame's event list, trims the oldest rows beyond the configured maximum, and scrolls to the
 * bottom. The filter arrays and source hash are exposed directly, so the UI changes them in place
 * and the next received message sees the change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.syslog;
using weltedex.share;
using System.IO;
using System.Runtime.InteropServices;

namespace weltedex.ui.events
{
    //EventModel.cs
    public class EventModel : weltedex.syslog.ISysLogReceiver
    {
        /// <summary>
        /// Sending WM_VSCROLL with SB_BOTTOM to the list view's window handle scrolls it to its
        /// last row.
        /// </summary>
        public const int WM_VSCROLL = 0x115;
        public const int SB_BOTTOM = 7;
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Supplies the event list view and the pause checkbox, is the target for BeginInvoke, and
        /// is also the object locked while rows are built.
        /// </summary>
        EventMonitoringPanel m_oFrame = null;
        /// <summary>
        /// Nineteen display switches, one per known category code, all on at start. The mapping is
        /// set in ReceivedAsyncLogMessage, where "clog" uses slot 16 and "pres" uses slot 17.
        /// </summary>
        bool[] m_bCategory;                         //Category Filter Control Field
        /// <summary>
        /// Nine display switches filled from PRI and SubLevel by IsSeverity, all on at start.
        /// </summary>
        bool[] m_bSeverity;                         //Severity Filter Control Field
        /// <summary>
        /// Maps a source name to a bool. Only an explicit false hides that source; names not
        /// present are shown.
        /// </summary>
        Hashtable m_oSourceFilterHash;
        /// <summary>
        /// Server menu nodes keyed by source name, read once at construction and used for the USB
        /// registration updates.
        /// </summary>
        Hashtable m_oCmDsNodeHash;
        /// <summary>
        /// Counts calls to GetEventLogFileName since the last size check of the current log file.
        /// </summary>
        int m_nMessageIntervalCount = 0;
        string m_sDateTimeString = "";
        /// <summary>
        /// Sequence suffix of the current log file name. Zero means a new name must be chosen on
        /// the next call.
        /// </summary>
        int m_nFileNameCount = 0;
        string m_sCurrentLogFileName = "";
        ReceivedAsyncDelegate m_oReceivedAsyncDelegate = null;
        /// <summary>
        /// Rows built by ReceivedAsyncLogMessage wait here until the next timer tick adds them to
        /// the list view.
        /// </summary>
        Queue m_oLogQueue = new Queue();
        /// <summary>
        /// A WinForms timer raises Tick on the UI thread, so the list view can be changed directly
        /// in the handler.
        /// </summary>
        System.Windows.Forms.Timer m_oDisplayTimer = new System.Windows.Forms.Timer();
        
        public EventModel(EventMonitoringPanel oFrame)
        {
            m_oFrame = oFrame;

            m_bCategory = new bool[19];
            m_bSeverity = new bool[9];

            // initialize category
            for (int i = 0; i < m_bCategory.Length; i++)
            {
                m_bCategory[i] = true;
            }

            // initialize severity
            for (int i = 0; i < m_bSeverity.Length; i++)
            {
                m_bSeverity[i] = true;
            }

            m_oSourceFilterHash = new Hashtable();
            m_oCmDsNodeHash = weltedex.comm.Common.Main.getCmServerNodeHash();
            
            // Rows are added in one-second batches rather than one at a time as messages arrive.
            m_oDisplayTimer.Interval = 1000;
            m_oDisplayTimer.Tick += new EventHandler(m_oDisplayTimer_Tick);
            m_oDisplayTimer.Enabled = true;
        }

        #region Timer.Tick
        /// <summary>
        /// Moves every queued row into the list, then removes rows from index 0 until the count
        /// equals the maximum. For example, with a maximum of 1000 and 1003 rows after adding, the
        /// three oldest rows are removed. A null entry is skipped but still counts as an insert for
        /// scrolling.
        /// </summary>
        private void m_oDisplayTimer_Tick(object sender, EventArgs e)
        {
            bool bInsert = false;
            ListViewItem oListViewItem = null;

            lock (m_oLogQueue)
            {
                while (m_oLogQueue.Count > 0)
                {
                    oListViewItem = (ListViewItem)m_oLogQueue.Dequeue();
                    if (oListViewItem != null)
                    {
                        m_oFrame.GetLvEvent().Items.Add(oListViewItem);
                    }
                    bInsert = true;
                }
            }

            try
            {
                if (m_oFrame.GetLvEvent().Items.Count > Common.EVENT_MONITOR_MAX_LINE)
                {
                    int nRemoveCount = m_oFrame.GetLvEvent().Items.Count - Common.EVENT_MONITOR_MAX_LINE;
                    for (int i = 0; i < nRemoveCount; i++)
                    {
                        m_oFrame.GetLvEvent().Items.RemoveAt(0);
                    }
                }
            }
            catch (Exception oException)
            {
                Debug.println(oException.ToString());
            }
            try
            {
                // The list is scrolled only on ticks that dequeued something, so idle ticks leave
                // the user's scroll position alone.
                if (m_oFrame != null && m_oFrame.GetLvEvent() != null && bInsert)
                {
                    SendMessage(m_oFrame.GetLvEvent().Handle, WM_VSCROLL, (IntPtr)SB_BOTTOM, IntPtr.Zero);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Keeps m_sCurrentLogFileName pointing at the file to write. On the first use, the suffix
        /// starts at 1 and moves past existing files: if &lt;date&gt;_1.log and &lt;date&gt;_2.log
        /// exist, &lt;date&gt;_3.log is chosen. Errors are only logged, so the previous name stays
        /// in use.
        /// </summary>
        private void GetEventLogFileName(string sDirPath)
        {
            try
            {
                if (m_nFileNameCount == 0)
                {
                    m_sDateTimeString = DateTime.Now.ToString("yyyy-MM-dd");
                    m_nFileNameCount++;

                    m_sCurrentLogFileName = Path.Combine(sDirPath, m_sDateTimeString + "_" + m_nFileNameCount.ToString() + ".log");
                    while (File.Exists(m_sCurrentLogFileName))
                    {
                        m_nFileNameCount++;
                        m_sCurrentLogFileName = Path.Combine(sDirPath, m_sDateTimeString + "_" + m_nFileNameCount.ToString() + ".log");
                    }
                    Debug.println(weltedex.debug.DebugView.DEBUG_TEST, "시작 파일이름: " + m_sCurrentLogFileName);
                }

                // On a date change, the zero suffix makes the next call pick a new name with the
                // new date. Setting the counter to 501 forces a size check of the current path in
                // this call.
                if (m_sDateTimeString.CompareTo(DateTime.Now.ToString("yyyy-MM-dd")) != 0)
                {
                    m_sDateTimeString = DateTime.Now.ToString("yyyy-MM-dd");
                    m_nFileNameCount = 0;
                    m_nMessageIntervalCount = 501;
                }

                // The counter is zeroed on each check and incremented on every other call. A check
                // therefore happens once every 502 calls, and the first call never checks.
                if (m_nMessageIntervalCount > 500)
                {
                    m_nMessageIntervalCount = 0;

                    using (FileStream fs = File.OpenRead(m_sCurrentLogFileName))
                    {
                        try
                        {
                            // At 50,000,000 bytes or more, the suffix moves to the next number.
                            // The new file does not exist yet, so the caller creates it.
                            if (fs.Length >= 50000000)
                            {
                                m_nFileNameCount++;
                                m_sCurrentLogFileName = Path.Combine(sDirPath, m_sDateTimeString + "_" + m_nFileNameCount.ToString() + ".log");
                            }
                        }
                        catch (Exception oException)
                        {
                            Debug.println(oException.ToString());
                        }
                    }
                }
                else
                    m_nMessageIntervalCount++;
            }
            catch (Exception oException)
            {
                Debug.println(oException.ToString());
            }
        }

        #region 주요 속성
        /// <summary>
        /// Returns the live array rather than a copy; changing an entry changes filtering for every
        /// later message.
        /// </summary>
        public bool[] CategoryFilter
        {
            get { return m_bCategory; }
        }
        public bool[] SeverityFilter
        {
            get { return m_bSeverity; }
        }
        public Hashtable SourceFilter
        {
            get { return m_oSourceFilterHash; }
        }
        #endregion

        #region 메시지 수신
        /// <summary>
        /// Maps a PRI value to its severity switch. For example, 142 reads slot 5, and 135 reads
        /// slot 4, 7 or 8 for SubLevel 0, 1 or 2. PRI 135 with any other SubLevel returns false and
        /// is hidden. A PRI not listed is always shown.
        /// </summary>
        private bool IsSeverity(ref CSyslog oSyslog)
        {
            bool bFlag = false;

            switch (oSyslog.PRI)
            {
                case 128: bFlag = m_bSeverity[0]; break;
                case 131: bFlag = m_bSeverity[1]; break;
                case 132: bFlag = m_bSeverity[2]; break;
                case 134: bFlag = m_bSeverity[3]; break;
                case 135:
                    if (oSyslog.SubLevel == 0)
                        bFlag = m_bSeverity[4];
                    else if (oSyslog.SubLevel == 1)
                        bFlag = m_bSeverity[7];
                    else if (oSyslog.SubLevel == 2)
                        bFlag = m_bSeverity[8];
                    break;
                case 142: bFlag = m_bSeverity[5]; break;
                case 143: bFlag = m_bSeverity[6]; break;
                default: bFlag = true; break;
            }

            return bFlag;
        }

        /// <summary>
        /// From another thread, BeginInvoke posts the record to the frame's UI thread and returns
        /// without waiting. On the UI thread, it is handled immediately.
        /// </summary>
        public void ReceivedLogMessage(CSyslog oSyslog)
        {
            if (m_oFrame.InvokeRequired)
                m_oFrame.BeginInvoke(new ReceivedAsyncDelegate(ReceivedAsyncLogMessage), new object[] { oSyslog });
            else
            {
                ReceivedAsyncLogMessage(oSyslog);
            }
        }
        /// <summary>
        /// The file save and the USB update happen before the pause, visibility and filter checks,
        /// so they apply to every record. Only display depends on the filters.
        /// </summary>
        public void ReceivedAsyncLogMessage(CSyslog oSyslog)
        {
            if (m_oFrame == null || m_oFrame.GetLvEvent() == null)
                return;

            string sSource = "";
            // The chosen source name is the key for both the server node lookup and the source
            // filter.
            if (Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_CM)
            {
                sSource = oSyslog.ReceiveHost;
            }
            else
            {
                sSource = oSyslog.Hostname;
            }

            #region 파일에 로그 저장
            // Each record opens, writes one line to and closes the file. GetEventLogFileName must
            // run first so the path is current.
            if (Common.EVENT_MONITOR_SAVE)
            {
                try
                {
                    if (!Directory.Exists(Common.EVENT_LOG_FOLDER))
                    {
                        Directory.CreateDirectory(Common.EVENT_LOG_FOLDER);
                    }

                    GetEventLogFileName(Common.EVENT_LOG_FOLDER);

                    if (File.Exists(m_sCurrentLogFileName))
                    {
                        using (StreamWriter oWriter = File.AppendText(m_sCurrentLogFileName))
                        {
                            oWriter.WriteLine(GetSyslogParseString(oSyslog));
                            oWriter.Close();
                        }
                    }
                    else
                    {
                        using (StreamWriter oWriter = File.CreateText(m_sCurrentLogFileName))
                        {
                            oWriter.WriteLine(GetSyslogParseString(oSyslog));
                            oWriter.Close();
                        }
                    }

                }
                catch (Exception oException)
                {
                    Debug.println(oException.ToString());
                    // A failed save shows a modal error box for that record, and processing of the
                    // record then continues.
                    MessageBox.Show(m_oFrame, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            #endregion

            if (m_oCmDsNodeHash.ContainsKey(sSource))
            {
                MenuNode oNode = (MenuNode)m_oCmDsNodeHash[sSource];

                // For a flash-and-USB node, "hdd" tagged content is tested for "unregistered"
                // before "registered". The second contains the first, so testing in the other
                // order would record every disconnect as a connect.
                if (((DServer)oNode.DS).SystemStorage == SystemStorageType.stFlashAndUsb && oSyslog.Tag.CompareTo("hdd") == 0)
                {
                    bool bFlag = false;
                    if (oSyslog.Content.IndexOf("unregistered") != -1)
                    {
                        //연결해제
                        ((DServer)oNode.DS).UsbConnectCount = 0;
                        bFlag = true;
                    }
                    else if (oSyslog.Content.IndexOf("registered") != -1)
                    {
                        //연결
                        ((DServer)oNode.DS).UsbConnectCount = 1;
                        bFlag = true;
                    }

                    // The node's menu is rebuilt in whichever menu mode is current, so the new USB
                    // count is shown.
                    if (bFlag)
                    {
                        if (Common.SMM_CURRENT_MODE == Common.SMM_MODE_ADVANCED)
                        {
                            Common.Main.appendManagementAdvancedMenu(oNode);
                        }
                        else
                        {
                            Common.Main.appendEasyMenu(oNode);
                        }
                    }
                }
            }

            // Records are dropped when the panel is hidden, the record is flagged as logging, or
            // the pause box is checked. Dropped records are never queued, so unpausing does not
            // show them later.
            if (Common.Main.m_oEventMonitoringPanel.Visible && !oSyslog.IsLogging)
            {
                if (m_oFrame.ckPause.Checked)                       //일시정지이면 표시하지 않는다.
                    return;
            }
            else
                return;

            // Used as the split separator: content is cut at each carriage return.
            string sSyslogLine = "\r";
            
            bool bIsSourceDisplay = true;
            if (m_oSourceFilterHash.ContainsKey(sSource))
            {
                bIsSourceDisplay = (bool)m_oSourceFilterHash[sSource];

                if (!bIsSourceDisplay)
                    return;
            }
            bool bIsDisplay = false;

            // Each known four-letter category is gated by its slot and then by severity. A
            // category not listed skips the category filter and is judged by severity alone.
            if (oSyslog.Category.CompareTo("sscp") == 0)
            {
                if (m_bCategory[0])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("ldap") == 0)
            {
                if (m_bCategory[1])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("medi") == 0)
            {
                if (m_bCategory[2])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("xapp") == 0)
            {
                if (m_bCategory[3])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("apsr") == 0)
            {
                if (m_bCategory[4])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("cctl") == 0)
            {
                if (m_bCategory[5])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("comn") == 0)
            {
                if (m_bCategory[6])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("prot") == 0)
            {
                if (m_bCategory[7])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("sdpm") == 0)
            {
                if (m_bCategory[8])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("srvc") == 0)
            {
                if (m_bCategory[9])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("test") == 0)
            {
                if (m_bCategory[10])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("tefr") == 0)
            {
                if (m_bCategory[11])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }

            else if (oSyslog.Category.CompareTo("user") == 0)
            {
                if (m_bCategory[12])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("util") == 0)
            {
                if (m_bCategory[13])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("xmlp") == 0)
            {
                if (m_bCategory[14])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("xivr") == 0)
            {
                if (m_bCategory[15])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("pres") == 0)
            {
                if (m_bCategory[17])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("clog") == 0)
            {
                if (m_bCategory[16])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else if (oSyslog.Category.CompareTo("xcdr") == 0)
            {
                if (m_bCategory[18])
                {
                    bIsDisplay = IsSeverity(ref oSyslog);
                }
            }
            else
            {
                bIsDisplay = IsSeverity(ref oSyslog);
            }

            if (bIsDisplay)
            {
                string sSyslogLineCopy = "";
                // Removing one trailing CRLF keeps the split from producing an empty last row.
                if (oSyslog.Content.EndsWith("\r\n"))
                {
                    sSyslogLineCopy = oSyslog.Content.Substring(0, oSyslog.Content.Length - 2);
                }
                else
                {
                    sSyslogLineCopy = oSyslog.Content;
                }
                // Splitting at '\r' and then removing '\n' from each piece turns "a\r\nb" into the
                // rows "a" and "b".
                string[] sSplitStringArray = sSyslogLineCopy.Split(sSyslogLine.ToCharArray());
                lock (m_oFrame)
                {
                    string[] sLog = new string[6];
                    ListViewItem oListViewItem = null;
                    //1st Line Add
                    for (int j = 0; j < sSplitStringArray.Length; j++)
                    {
                        // Only the first row of a record gets the time, host, PRI text and tag.
                        // Continuation rows show a single space in those columns and carry only
                        // their text.
                        if (j == 0)
                        {
                            sLog[0] = "";
                            sLog[1] = oSyslog.TimeStamp;
                            sLog[2] = oSyslog.Hostname;
                            sLog[3] = weltedex.syslog.CSyslog.GetPRIString((int)oSyslog.PRI);
                            sLog[4] = oSyslog.Tag;
                            sLog[5] = sSplitStringArray[j].Replace("\n", "");
                        }
                        else
                        {
                            sLog[0] = " ";
                            sLog[1] = " ";
                            sLog[2] = " ";
                            sLog[3] = " ";
                            sLog[4] = " ";
                            sLog[5] = sSplitStringArray[j].Replace("\n", "");
                        }

                        oListViewItem = new ListViewItem(sLog);

                        // Tag 1 marks the first row of a record and 0 marks a continuation row.
                        if (j == 0)
                            oListViewItem.Tag = 1;
                        else
                            oListViewItem.Tag = 0;

                        if (Common.EVENT_COLOR_DISPLAY)
                        {
                            oListViewItem.ForeColor = getPRIColor(oSyslog.PRI);
                        }
                        m_oLogQueue.Enqueue(oListViewItem);
                    }
                    sSplitStringArray = null;
                }
            }
        }
        #endregion

        #region 부가 함수
        /// <summary>
        /// 134 and 142 share sky blue; every PRI not listed, including 135 and 143, is white.
        /// </summary>
        private Color getPRIColor(int nPRI)
        {
            switch (nPRI)
            {
                case 128: return Color.Red;
                case 131: return Color.Orange;
                case 132: return Color.Yellow;
                case 134: return Color.SkyBlue;
                case 142: return Color.SkyBlue;
                default: return Color.White;
            }
        }
        /// <summary>
        /// Syslog 메시지를 SM에서 받았을때 파일에 저장할때 문자열을 끊어서 저장한다.
        /// </summary>
        private string GetSyslogParseString(CSyslog oSyslog)
        {
            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("\\" ).Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            oStringBuilder.Append(" ").Append(oSyslog.Hostname).Append(" ");
            if (oSyslog.PRI == 142)
            {
                try
                {
                    oStringBuilder.Append(oSyslog.Header);
                    oStringBuilder.Append(oSyslog.ApcmContentHeader).Append(" ");

                    if (oSyslog.ContentValues != null)
                    {
                        string[] sTemp = oSyslog.ContentValues;
                        for (int i = 0; i < sTemp.Length; i++)
                        {
                            if (i == 0)
                            {
                                // Message Call ID
                                oStringBuilder.Append(sTemp[i]).Append("|");
                            }
                            else if (i == 1)
                            {
                                // Call Type
                                oStringBuilder.Append(CSyslog.GetCallTypeString(int.Parse(sTemp[i]))).Append("|");
                            }
                            else if (i == 2)
                            {
                                // Call State
                                oStringBuilder.Append(CSyslog.GetCallStateString(int.Parse(sTemp[i]))).Append("|");
                            }
                            else if (i == 3)
                            {
                                // Call State Cause
                                oStringBuilder.Append(CSyslog.GetCallStateCauseString(int.Parse(sTemp[i]))).Append("|");
                            }
                            else if (i == 5 || i == 12)
                            {
                                // From Remote Address Type & Remote Address Type
                                oStringBuilder.Append(CSyslog.GetAddressTypeString(int.Parse(sTemp[i]))).Append("|");
                            }
                            else if (i == 7 || i == 14)
                            {
                                // From Remote Terminal Type & Remote Terminal Type
                                oStringBuilder.Append(CSyslog.GetTerminalTypeString(int.Parse(sTemp[i]))).Append("|");
                            }
                            else
                            {
                                oStringBuilder.Append(sTemp[i].Replace("\r\n", " ")).Append("|");
                            }
                        }
                    }
                }
                catch (Exception oException)
                {
                    Debug.println(oException.StackTrace.ToString());
                    throw oException;
                }
                return oStringBuilder.ToString();
            }
            else if (oSyslog.PRI == 143)
            {
                try
                {
                    oStringBuilder.Append(oSyslog.Header);
                    oStringBuilder.Append(oSyslog.ApcmContentHeader).Append(" ");

                    if (oSyslog.ContentValues != null)
                    {
                        string[] sTemp = oSyslog.ContentValues;
                        for (int i = 0; i < sTemp.Length; i++)
                        {
                            if (i == 1)
                            {
                                oStringBuilder.Append(sTemp[i]).Append("|");
                            }
                            else if (i == 7)
                            {
                                oStringBuilder.Append(sTemp[i]);
                            }
                            else if (i == 0)
                            {
                                oStringBuilder.Append(sTemp[i].Replace("\r\n", " ")).Append("|");
                            }
                            else
                            {
                                oStringBuilder.Append(sTemp[i].Replace("\r\n", " ")).Append("|");
                            }
                        }
                    }
                }
                catch (Exception oException)
                {
                    Debug.println(oException.StackTrace.ToString());
                    throw oException;
                }
                return oStringBuilder.ToString();
            }
            else
            {
                // Any other PRI is written as the record's own ToString after the time and host
                // prefix.
                oStringBuilder.Append(oSyslog.ToString());
                return oStringBuilder.ToString();
            }
        }
        #endregion

    }
}
