/*
 * Takes each syslog message from a receiver thread and handles it on the UI thread. There it
 * appends the message to a daily, size-numbered log file, updates a device's USB count from
 * storage messages, and filters it by source host, category and severity before adding rows to the
 * event list view. ReceivedLogMessage marshals through BeginInvoke to ReceivedAsyncLogMessage, and
 * GetEventLogFileName and GetSyslogParseString serve only the file-saving step. The filter arrays
 * and host table are handed out by reference, so edits made through the properties decide which
 * later messages appear.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using weltedex.syslog;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ui.monitoring;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace weltedex.ui.tools {
    public class EventModel :ISysLogReceiver {
        /// <summary>
        /// Win32 scroll message and its bottom code, sent through SendMessage so the event list
        /// shows its newest row after each message.
        /// </summary>
        public const int WM_VSCROLL = 0x115;
        public const int SB_BOTTOM = 7;

        /// <summary>
        /// One show flag per category, indexed by the category string in ReceivedAsyncLogMessage.
        /// All flags start true.
        /// </summary>
        private bool[] m_bCategory;
        /// <summary>
        /// Indexed by IsSeverity's PRI mapping. Indices 4, 7 and 8 all belong to PRI 135 and are
        /// split by SubLevel.
        /// </summary>
        private bool[] m_bSeverity;

        /// <summary>
        /// Maps a host name to a bool. A host not in the table is shown; a host stored with false
        /// is dropped before category and severity are checked.
        /// </summary>
        private Hashtable m_oSourceFilterHash;

        //data server node Hash
        private Hashtable m_oCmDsNodeHash;
        /// <summary>
        /// Called with the list view's window handle to scroll it. Its return value is ignored.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
        private MainFrm m_oFrame = null;
        
        /// <summary>
        /// file 이름을 생성하는데 사용되는 카운트
        /// </summary>
        private int m_nMessageIntervalCount = 0;

        /// <summary>
        /// file 이름을 생성하는데 사용되는 날짜
        /// </summary>
        private string m_sDateTimeString = "";

        /// <summary>
        /// file 이름을 생성하는데 사용되는 카운트
        /// </summary>
        private int m_nFileNameCount = 0;

        /// <summary>
        /// 현재 파일이름
        /// </summary>
        private string m_sCurrentLogFileName = "";

        /// <summary>
        /// Built once in the constructor so each BeginInvoke reuses the same delegate.
        /// </summary>
        private ReceivedAsyncDelegate m_oReceivedAsyncDelegate = null;

        public EventModel(MainFrm oFrame) {
            m_oFrame = oFrame;

            // The sizes cover the highest indices used: category 18 (xcdr) and severity 8 (PRI
            // 135, SubLevel 2).
            m_bCategory = new bool[19];
            m_bSeverity = new bool[9];

            for (int i = 0; i < m_bCategory.Length; i++) {
                m_bCategory[i] = true;
            }

            for (int i = 0; i < m_bSeverity.Length; i++) {
                m_bSeverity[i] = true;
            }

            m_oSourceFilterHash = new Hashtable();

            m_oReceivedAsyncDelegate = new ReceivedAsyncDelegate(ReceivedAsyncLogMessage);

            // The reference is read once here, and every USB lookup below uses it.
            m_oCmDsNodeHash = m_oFrame.getCmServerNodeHash();
        }//end EventModel(MainFrm)

        /// <summary>
        /// 로그 파일이름을 생성하는 메소드.
        /// 매 1일마다 새로 파일을 생성하는데 파일의 이름은 현재의 날짜가 들어간다.
        /// 하지만 1일이내에 파일의 크기가 50MB가 넘어갈 경우
        /// 파일번호를 증가시키도록 한다. 예를 들어
        /// (2004-07-29_1.log,2004-07-29_2.log, ..., 2004-07-30_1.log)
        /// </summary>
        private void GetEventLogFileName(string sDirPath)
        {
            try {
                //현재 파일번호가 구해지지 않았다면
                if (m_nFileNameCount == 0) {
                    m_sDateTimeString = DateTime.Now.ToString("yyyy-MM-dd");
                    m_nFileNameCount++;
                    m_sCurrentLogFileName = sDirPath + "\\" + this.m_sDateTimeString +"_"+ m_nFileNameCount.ToString() + ".log";

                    // Skips names already on disk, e.g. with _1.log and _2.log present the loop
                    // stops at _3, so a restart starts a new file for the day instead of appending
                    // to an earlier one.
                    while (File.Exists(m_sCurrentLogFileName)) {
                        m_nFileNameCount++;
                        m_sCurrentLogFileName = sDirPath + "\\" + this.m_sDateTimeString + "_" + m_nFileNameCount.ToString()+".log";
                    }//while()

                    Trace.WriteLineIf(Common.DEBUG_TEST, "시작 파일이름: " + m_sCurrentLogFileName);
                }//if(파일번호가 구해지지 않았을 때)

                //현재 날짜가 구해진 날짜와 다르다면
                if (m_sDateTimeString.CompareTo(DateTime.Now.ToString("yyyy-MM-dd")) != 0) {
                    // On a new day the count goes back to 0, so the next call probes again with
                    // the new date. The interval is forced past 500 so the size check below runs
                    // in this same call.
                    this.m_sDateTimeString = DateTime.Now.ToString("yyyy-MM-dd");
                    m_nFileNameCount = 0;
                    this.m_nMessageIntervalCount = 501;
                }

                //파일카운트를 구하는 구간안에 있을 경우
                if (this.m_nMessageIntervalCount > 500) {
                    // The file is opened only when the counter has passed 500, i.e. after 501
                    // calls that skipped the check, so a file can grow past the limit between
                    // checks.
                    this.m_nMessageIntervalCount = 0;

                    using (FileStream fsRead = File.OpenRead(this.m_sCurrentLogFileName)) {
                        try {
                            // At 50,000,000 bytes or more, the next number is used directly,
                            // without the existence probe done on the first call.
                            if (fsRead.Length >= 50000000L) {
                                m_nFileNameCount++;
                                m_sCurrentLogFileName = sDirPath + "\\" + this.m_sDateTimeString+ "_" + m_nFileNameCount.ToString()+".log";
                            }
                        }//try
                        catch (Exception e) {
                            Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
                        }
                    }//using(file open)
                }//if(파일카운트를 구할 때)
                else this.m_nMessageIntervalCount++;
            }//try
            catch (Exception e) {
                // Any failure is only traced, and the file name stays as it was.
                Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
            }
        }

        /// <summary>
        /// Returns the field array itself, so setting an element changes filtering from the next
        /// message on.
        /// </summary>
        public bool[] CategoryFilter {
            get {
                return m_bCategory;
            }
        }

        public bool[] SeverityFilter {
            get {
                return m_bSeverity;
            }
        }

        /// <summary>
        /// The live table: entries added or changed through this property take effect on the next
        /// message.
        /// </summary>
        public Hashtable SourceFilter {
            get {
                return m_oSourceFilterHash;
            }
        }

        /// <summary>
        /// check the severity of syslog.
        /// </summary>
        /// <param name="oSyslog">synslog object</param>
        /// <returns>return the result of checking severity of syslog.
        /// if true, the severity is configured by user, otherwise false.</returns>
        private bool IsSeverity(ref CSyslog oSyslog) {
            // PRI values not listed in the switch pass (true). For PRI 135, a SubLevel other than
            // 0, 1 or 2 leaves the result false, so such messages are hidden. The ref argument is
            // only read.
            bool vbValue = false;

            switch (oSyslog.PRI) {
                case 128:
                    vbValue = m_bSeverity[0];
                    break;
                case 131:
                    vbValue = m_bSeverity[1];
                    break;
                case 132:
                    vbValue = m_bSeverity[2];
                    break;
                case 134:
                    vbValue = m_bSeverity[3];
                    break;
                case 135:
                    if (oSyslog.SubLevel == 0) {
                        vbValue = m_bSeverity[4];    // DEBUG_0
                    } else if (oSyslog.SubLevel == 1) {
                        vbValue = m_bSeverity[7];    // DEBUG_1
                    } else if (oSyslog.SubLevel == 2) {
                        vbValue = m_bSeverity[8];    // DEBUG_2
                    }
                    break;
                case 142:
                    vbValue = m_bSeverity[5];
                    break;
                case 143:
                    vbValue = m_bSeverity[6];
                    break;
                default:
                    vbValue = true;
                    break;
            }
            return vbValue;
        }//end IsSeveriry(CSyslog)

        /// <summary>
        /// 데이타를 수신한 이벤트를 처리하는 메소드
        /// </summary>
        /// <param name="oSyslog"></param>
        public void ReceivedLogMessage(CSyslog oSyslog) {
            // Runs on the receiving thread. With no frame or no list view the message is dropped.
            if (m_oFrame == null || m_oFrame.getEventPanel().GetLvEvent() == null) {
            }else {
                try {
                    // The message is queued only when InvokeRequired is true. A call made on the
                    // UI thread itself does nothing. BeginInvoke returns at once, so the receiver
                    // thread does not wait for file or UI work.
                    if (m_oFrame.getEventPanel().GetLvEvent().InvokeRequired) {
                        m_oFrame.getEventPanel().GetLvEvent().BeginInvoke(m_oReceivedAsyncDelegate, new object[] { oSyslog });
                    }
                }//try
                catch (Exception e) {
                    Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
                }//catch
            }
        }//end ReceivedLogMessage(CSyslog)

        /// <summary>
        /// Runs on the UI thread through BeginInvoke; order is file save, USB state, then display
        /// filtering.
        /// </summary>
        public void ReceivedAsyncLogMessage(CSyslog oSyslog) {
            // Checked again because the UI may have changed between queueing and running.
            if (m_oFrame == null || m_oFrame.getEventPanel().GetLvEvent() == null) {
            }
            else {

                string sReceiveHost = "";
                // The event source type picks the host key for both the source filter and the node
                // table: ReceiveHost for the CM type, otherwise the message's own Hostname.
                if (Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_CM) {
                    sReceiveHost = oSyslog.ReceiveHost;
                }else {
                    sReceiveHost = oSyslog.Hostname;
                }
                
                string sPath;

                // Saving comes before all filters, so the file also gets messages that are hidden,
                // paused, or flagged IsLogging.
                if (Common.EVENT_MONITOR_SAVE)// log를 쌓냐
                {
                    try {
                        sPath = Application.StartupPath + @"\log";

                        if (!Directory.Exists(sPath)) {
                            Directory.CreateDirectory(sPath);
                        }//if

                        // Must run before the Exists test, because it may move
                        // m_sCurrentLogFileName to a new date or number.
                        GetEventLogFileName(sPath);

                        // Appends to an existing file and creates a missing one. Each message
                        // opens and closes the file once.
                        if (File.Exists(m_sCurrentLogFileName)) {
                            using (StreamWriter sw = File.AppendText(m_sCurrentLogFileName)) {
                                sw.WriteLine(GetSyslogParseString(oSyslog));
                                sw.Close();
                            }

                        }
                        else {
                            using (StreamWriter sw = File.CreateText(m_sCurrentLogFileName)) {
                                sw.WriteLine(GetSyslogParseString(oSyslog));
                                sw.Close();
                            }
                        }
                    }
                    catch (Exception e) {
                        Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
                        // Any failure here, including a parse exception rethrown by
                        // GetSyslogParseString, shows a modal error box for that message.
                        MessageBox.Show(m_oFrame, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }//if askEventSaveCheck여부 체크 
                if (m_oCmDsNodeHash.ContainsKey(sReceiveHost)) {
                    MenuNode subMnNode = (MenuNode)m_oCmDsNodeHash[sReceiveHost];
                    // The second marker is a prefix of the first, so these two tests pick models
                    // containing the shorter marker and exclude those containing the longer one.
                    if (((DServer)subMnNode.DS).SystemModel.IndexOf("IPNEXT1000") == -1
                        && ((DServer)subMnNode.DS).SystemModel.IndexOf("IPNEXT100") != -1) {
                        //apcm 메시지 중 저장장치(usb)에 대한 메시지 체크
                        if (oSyslog.Tag.CompareTo("hdd") == 0) {
                            bool bChk = false;
                            // "unregistered" contains "registered", so it must be tested first.
                            // For example, content "usb unregistered" sets the count to 0, not 1.
                            if (oSyslog.Content.IndexOf("unregistered") != -1) {
                                ((DServer)subMnNode.DS).UsbConnectCount = 0;
                                bChk = true;
                            }
                            else if (oSyslog.Content.IndexOf("registered") != -1) {
                                ((DServer)subMnNode.DS).UsbConnectCount = 1;
                                bChk = true;
                            }
                            // The node's menu is rebuilt in whichever menu mode is current, every
                            // time one of the two words matches, even if the count did not change.
                            if (bChk) {
                                if (Common.SMM_CURRENT_MODE == Common.SMM_MODE_ADVANCED) {
                                    m_oFrame.appendManagementAdvancedMenu(subMnNode);
                                }
                                else {
                                    m_oFrame.appendEasyMenu(subMnNode);
                                }
                            }
                        }
                    }
                }
                // Display needs a visible panel, IsLogging false and Pause unchecked. Otherwise
                // the message was only saved.
                if (m_oFrame.getEventPanel().Visible && oSyslog.IsLogging == false && m_oFrame.getEventPanel().ckPause.Checked == false) {
                    string sSeparators = "\r";
                    bool bChk = true;

                    // An early return here skips display for a host the user turned off. File
                    // saving and USB handling have already happened.
                    if (m_oSourceFilterHash.ContainsKey(sReceiveHost)) {
                        bChk = (bool)m_oSourceFilterHash[sReceiveHost];
                        if (bChk == false) {
                            return;
                        }
                    }//if

                    bool bMessage = false;

                    // Each known category uses its own flag and then the severity check. "pres"
                    // uses index 17 and "clog" uses 16. Any other category passes on severity
                    // alone.
                    if (oSyslog.Category.CompareTo("sscp") == 0) {
                        bMessage = m_bCategory[0] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("ldap") == 0) {
                        bMessage = m_bCategory[1] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("medi") == 0) {
                        bMessage = m_bCategory[2] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("xapp") == 0) {
                        bMessage = m_bCategory[3] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("apsr") == 0) {
                        bMessage = m_bCategory[4] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("cctl") == 0) {
                        bMessage = m_bCategory[5] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("comn") == 0) {
                        bMessage = m_bCategory[6] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("prot") == 0) {
                        bMessage = m_bCategory[7] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("sdpm") == 0) {
                        bMessage = m_bCategory[8] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("srvc") == 0) {
                        bMessage = m_bCategory[9] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("test") == 0) {
                        bMessage = m_bCategory[10] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("tefr") == 0) {
                        bMessage = m_bCategory[11] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("user") == 0) {
                        bMessage = m_bCategory[12] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("util") == 0) {
                        bMessage = m_bCategory[13] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("xmlp") == 0) {
                        bMessage = m_bCategory[14] && IsSeverity(ref oSyslog);
                    }
                    else if (oSyslog.Category.CompareTo("xivr") == 0) {
                        bMessage = m_bCategory[15] && IsSeverity(ref oSyslog);
                    }else if (oSyslog.Category.CompareTo("pres") == 0) {
                        bMessage = m_bCategory[17] && IsSeverity(ref oSyslog);
                    }else if (oSyslog.Category.CompareTo("clog") == 0) {
                        bMessage = m_bCategory[16] && IsSeverity(ref oSyslog);
                    }else if (oSyslog.Category.CompareTo("xcdr") == 0) {
                        bMessage = m_bCategory[18] && IsSeverity(ref oSyslog);
                    }
                    else {
                        bMessage = IsSeverity(ref oSyslog);
                    }

                    if (bMessage) {//event message를 보여줘야 함

                        string sTempContent="";

                        //끝에 \r\n이 있으면 제거한다
                        if(oSyslog.Content.EndsWith("\r\n")){
                            // Removes one trailing CRLF so the split below does not add an empty
                            // last row.
                            sTempContent = oSyslog.Content.Substring(0, oSyslog.Content.Length - 2);
                        }else{
                            sTempContent = oSyslog.Content;
                        }
                        
                        // Splits on CR only; the LF left at the start of the next piece is removed
                        // by Replace. For example, "a\r\nb" gives rows "a" and "b".
                        string[] sValues = sTempContent.Split(sSeparators.ToCharArray());

                        // Rows are added while holding the frame's monitor, so other code that
                        // locks the same frame cannot run alongside this block.
                        lock (m_oFrame) {
                            // Reused for every row; ListViewItem makes its subitems from the
                            // array's strings, so changing sList later does not change rows
                            // already added.
                            string[] sList = new string[5];
                            ListViewItem lviEvent = null;

                            for (int i = 0; i < sValues.Length; i++) {
                                if (i == 0) {
                                    sList[0] = oSyslog.TimeStamp;
                                    sList[1] = oSyslog.Hostname;
                                    sList[2] = CSyslog.GetPRIString(oSyslog.PRI);
                                    sList[3] = oSyslog.Tag;
                                    sList[4] = sValues[i].Replace("\n", "");
                                }
                                else {
                                    // Continuation lines leave the time, host, PRI and tag columns
                                    // blank, so a multi-line message reads as one block.
                                    sList[0] = " ";
                                    sList[1] = " ";
                                    sList[2] = " ";
                                    sList[3] = " ";
                                    sList[4] = sValues[i].Replace("\n", "");
                                }

                                lviEvent = new ListViewItem(sList);

                                // Tag 1 marks a message's first row and 0 marks a continuation
                                // row.
                                if (i == 0) lviEvent.Tag = 1;
                                else lviEvent.Tag = 0;
                                try {
                                    m_oFrame.getEventPanel().GetLvEvent().Items.Add(lviEvent);

                                    if (Common.EVENT_COLOR_DISPLAY) {
                                        // PRI 134 and 142 share SkyBlue. 135, 143 and unlisted
                                        // values keep the default color.
                                        switch (oSyslog.PRI) {
                                            case 128:
                                                lviEvent.ForeColor = Color.Red;
                                                break;
                                            case 131:
                                                lviEvent.ForeColor = Color.Orange;
                                                break;
                                            case 132:
                                                lviEvent.ForeColor = Color.Yellow;
                                                break;
                                            case 134:
                                                lviEvent.ForeColor = Color.SkyBlue;
                                                break;
                                            case 142:
                                                lviEvent.ForeColor = Color.SkyBlue;
                                                break;
                                            default:
                                                break;
                                        }
                                    }//if()
                                }//try
                                catch (Exception e) {
                                    Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
                                }//catch
                            }//for(i)
                            sValues = null;

                            try {
                                // Past the limit, the whole list is cleared rather than trimmed,
                                // so the view starts over empty after the message that crossed it.
                                if (m_oFrame.getEventPanel().GetLvEvent().Items.Count > Common.EVENT_MONITOR_MAX_LINE) {
                                    m_oFrame.getEventPanel().GetLvEvent().Items.Clear();
                                }//if
                            }//try
                            catch (Exception e) {
                                Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
                            }//catch

                            try {
                                if (m_oFrame != null && m_oFrame.getEventPanel().GetLvEvent() != null) {
                                    // Scrolls to the bottom through the window handle. A list view
                                    // disposed in the meantime is ignored without tracing.
                                    SendMessage(m_oFrame.getEventPanel().GetLvEvent().Handle, WM_VSCROLL, (IntPtr)SB_BOTTOM, IntPtr.Zero);
                                }
                            }
                            catch (ObjectDisposedException) {
                            }
                            catch (Exception e) {
                                Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
                            }
                        }
                    }//if(is event message to show)
                }//if(ignore check) 체크했을때 패스 
            }//else
        }//end ReceivedAsyncLogMessage(CSyslog)

        /// <summary>
        /// Builds one log-file line: a backslash, the local write time (not the syslog TimeStamp),
        /// the host name, then a PRI-specific body. PRI 142 and 143 get their header and
        /// pipe-separated content fields; other PRIs use the object's ToString. Exceptions from the
        /// 142 and 143 branches are traced and rethrown to ReceivedAsyncLogMessage.
        /// </summary>
        private String GetSyslogParseString(CSyslog oSyslog) {
            StringBuilder sbValue = new StringBuilder();

            sbValue.Append(@"\").Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sbValue.Append(" ").Append(oSyslog.Hostname).Append(" ");

            if (oSyslog.PRI == 142) {
                try {
                    // Header and ApcmContentHeader are appended with nothing between them; only
                    // the content header is followed by a space.
                    sbValue.Append(oSyslog.Header);

                    sbValue.Append(oSyslog.ApcmContentHeader).Append(" ");

                    if (oSyslog.ContentValues != null) {
                        String[] sTmp = oSyslog.ContentValues;
                        for (int i = 0; i < sTmp.Length; i++) {
                            if (i == 0) {
                                sbValue.Append(sTmp[i]).Append("|");
                            } else if (i == 1) {
                                // Fields 1, 2, 3, 5, 7, 12 and 14 go through int.Parse, so a
                                // non-numeric value throws. The throw ends this line and surfaces
                                // as the caller's error box.
                                sbValue.Append(CSyslog.GetCallTypeString(int.Parse(sTmp[i]))).Append("|");
                            } else if (i == 2) {
                                sbValue.Append(CSyslog.GetCallStateString(int.Parse(sTmp[i]))).Append("|");
                            } else if (i == 3) {
                                sbValue.Append(CSyslog.GetCallStateCauseString(int.Parse(sTmp[i]))).Append("|");
                            }
                            //calling device type, display
                            else if (i == 5 || i == 12) {
                                sbValue.Append(CSyslog.GetAddressTypeString(int.Parse(sTmp[i]))).Append("|");
                            }
                            //called device type, display
                            else if (i == 7 || i == 14) {
                                sbValue.Append(CSyslog.GetTerminalTypeString(int.Parse(sTmp[i]))).Append("|");
                            }
                            else {
                                // Untranslated fields have CRLF turned into a space, so one
                                // message stays on one line of the file.
                                sbValue.Append(sTmp[i].Replace("\r\n"," ")).Append("|");
                            } //if(i)
                        }//for(i)
                        sTmp = null;
                    }//if
                }
                catch (Exception e) {
                    Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.StackTrace.ToString());
                    throw e;
                }

                return sbValue.ToString();
            } else if (oSyslog.PRI == 143) {//Call Control
                try {
                    sbValue.Append(oSyslog.Header);

                    sbValue.Append(oSyslog.ApcmContentHeader).Append(" ");

                    if (oSyslog.ContentValues != null) {
                        String[] sTmp = oSyslog.ContentValues;
                        for (int i = 0; i < sTmp.Length; i++) {
                            // Field 1 is written unchanged, line breaks included. Field 7 is
                            // written with no trailing pipe; every other field is followed by one.
                            if (i == 1) {
                                sbValue.Append(sTmp[i]).Append("|");
                            } else if (i == 7) {//state
                                sbValue.Append(sTmp[i]);
                            } else if (i == 0) {//content
                                sbValue.Append(sTmp[i].Replace("\r\n", " ")).Append("|");
                            }
                            else {
                                sbValue.Append(sTmp[i].Replace("\r\n", " ")).Append("|");
                            } //if(i)
                        }//for(i)
                        sTmp = null;
                    }//if
                }
                catch (Exception e) {
                    Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.StackTrace.ToString());
                    throw e;
                }

                return sbValue.ToString();
            } else {
                // Every PRI other than 142 and 143 is written as the CSyslog's ToString after the
                // time and host.
                sbValue.Append(oSyslog.ToString());
                return sbValue.ToString();
            }
        }//end GetSyslogParseString(CSyslog)
    }// end class EventModel
}
