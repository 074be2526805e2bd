/*
 * Keeps a live list of current alarms for one server node and reports their most severe level to
 * the main window. A background thread scans the server's SSCP connections every 10 seconds and
 * subscribes to each new provider. Received events are moved onto the UI thread, where alarm
 * messages (type 2, command 1701) become table rows. Before a row is added, getAckAlarm finds an
 * older row from the same host and module that is either the same alarm or the one it clears per
 * AlarmDef.AlarmAck. That row is removed, and getAckAlarm recalculates m_nCurrentAlarmLevel as a
 * side effect. Closing only hides the form, so alarms keep accumulating.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using weltedex.debug;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using System.Threading;
using System.Collections;

namespace weltedex.ui.alarm
{
    public partial class CurrentAlarmListFrm : Form
    {
        public CurrentAlarmListFrm(MenuNode oServerNode)
        {
            InitializeComponent();

            m_oServerNode = oServerNode;

            // Refills the shared pairing table that getAckAlarm reads; it has to be filled before
            // the subscriber thread below can deliver any alarm.
            AlarmDef.initInstance();

            m_oAddEventTimer = new Thread(new ThreadStart(Execute));
            // As a background thread, this endless loop does not keep the process alive at exit;
            // hiding the form does not stop it.
            m_oAddEventTimer.IsBackground = true;
            m_oAddEventTimer.Name = "Alarm Event Checker";
            m_oAddEventTimer.Start();
        }

        private void Execute()
        {
            while (true)
            {
                // Enumerating a Hashtable that changes underneath throws, so the scan holds the
                // lock on the Connections object. This only excludes code that locks that same
                // object.
                lock (((DServer)m_oServerNode.DS).SscpConnector.Connections)
                {
                    IDictionaryEnumerator oEnumerator = ((DServer)m_oServerNode.DS).SscpConnector.Connections.GetEnumerator();
                    SscpProvider oProvider;

                    while (oEnumerator.MoveNext())
                    {
                        oProvider = oEnumerator.Value as SscpProvider;
                        // Keyed by the provider itself, each one is subscribed once, even though the
                        // scan repeats every 10 seconds; a connector rebuilt with the same hosts and
                        // ports brings new providers, which are subscribed too.
                        if (oProvider != null && !m_oEventHash.ContainsKey(oProvider))
                        {
                            oProvider.OnSscpReceived += new SscpReceivedHandler(oProvider_OnSscpReceived);
                            m_oEventHash.Add(oProvider, "");
                            DebugView.Debug.println("[alarm: " + m_oServerNode.Text + "] alarm event add (" + oProvider.Host + ":" + oProvider.SscpPort + ")");
                        }
                    }

                }
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// When called off the UI thread, BeginInvoke queues the work on the form's thread and
        /// returns without waiting for it to finish.
        /// </summary>
        void oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            if (this.InvokeRequired)
            {
                SscpReceivedHandler oCallback = new SscpReceivedHandler(OnSscpReceived);
                this.BeginInvoke(oCallback, new object[] {
                    nCommandId,
                    nCommandType,
                    nTarget,
                    nRequestMsg,
                    arg,
                    sSessionIp
                });
            }
            else
            {
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
        }

        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                // Only type 2 with command 1701 is handled. Any exception, such as a non-numeric
                // ModuleId or SubId in int.Parse, is logged and the alarm is dropped.
                if (nCommandType == 2)
                {
                    switch (nCommandId)
                    {
                        case 1701:
                            AlarmResult oResult = (AlarmResult)arg;
                            string[] arItem = new string[5];
                            arItem[0] = Common.TimestampToDateTime(oResult.DateTime).ToString();
                            arItem[1] = sSessionIp;
                            arItem[2] = AlarmDef.getAlarmLevel(oResult.Level);
                            arItem[3] = AlarmDef.getModuleName(int.Parse(oResult.ModuleId));
                            // "Alarm :" is 7 characters, so +8 also skips the character after it:
                            // "Alarm : fan stop" leaves "fan stop". If the marker is absent,
                            // IndexOf gives -1 and the text starts at index 7.
                            int nFind = oResult.Description.IndexOf("Alarm :") + 8;
                            arItem[4] = oResult.Description.Substring(nFind);

                            // Matches only rows whose Host cell equals the session IP, so the same
                            // alarm from different hosts stays as separate rows. The returned row
                            // is removed so that the new one replaces it rather than duplicating
                            // it.
                            LogItem oAckLogItem = getAckAlarm(sSessionIp, int.Parse(oResult.ModuleId), int.Parse(oResult.SubId));

                            if (oAckLogItem != null)
                            {
                                DebugView.Debug.println("remove.. item... " + oAckLogItem.Index);
                                lvAlarm.TableModel.Rows.Remove(oAckLogItem);
                            }

                           
                            LogItem oAlarmItem = new LogItem(arItem, int.Parse(oResult.ModuleId), int.Parse(oResult.SubId));
                            oAlarmItem.Host = sSessionIp;
                            oAlarmItem.Port = oResult.BindPort.ToString();

                            DebugView.Debug.println("receive alarm -> " + oAlarmItem.Host + ":" + oAlarmItem.Port + ", level: " + oResult.Level);
                            
                            oAlarmItem.Cells[2].BackColor = AlarmDef.getAlarmColor(oResult.Level);
                            oAlarmItem.Cells[4].BackColor = Color.Gainsboro;

                            lvAlarm.TableModel.Rows.Add(oAlarmItem);

                            // The level of the rows now listed: the row replaced above no longer counts.
                            getAckAlarm("", 0, 0);

                            Common.Main.setAlarmLevel(m_nCurrentAlarmLevel, true);

                            slbTotal.Text = "Total Alarms : " + lvAlarm.TableModel.Rows.Count.ToString();
                            // In ALARM_MODE_ONLY_ONCE, this method starts the sound for every
                            // received alarm; in other modes it starts no sound.
                            if (Common.ALARM_PLAY_MODE == Common.ALARM_MODE_ONLY_ONCE)
                            {
                                Common.Main.AlarmPlay();
                            }
                            break;                        
                    }
                }
            }
            catch (Exception oError)
            {
                DebugView.Debug.println(oError.ToString());
            }
        }

        /// <summary>
        /// Returns the last matching row in table order, so only that one row is removed even if
        /// several match. nAckSubId stays 0 when the pair has no entry in AlarmAck.
        /// </summary>
        private LogItem getAckAlarm(String sIpAddr, int nModuleId, int nSubId)
        {
            LogItem result = null;
            int nAckSubId = 0;

            // Resetting to 0 before the scan means the loop leaves the most severe (lowest) Level
            // of all rows. With an empty table it stays 0.
            m_nCurrentAlarmLevel = 0;

            if (AlarmDef.AlarmAck.ContainsKey(nModuleId + ":" + nSubId))
            {
                nAckSubId = int.Parse(AlarmDef.AlarmAck[nModuleId + ":" + nSubId].ToString());
            }

            DebugView.Debug.println("[new] module_id: " + nModuleId + ", sub_id: " + nSubId);

            for (int i = 0; i < lvAlarm.TableModel.Rows.Count; i++)
            {
                LogItem oLogItem = (LogItem)lvAlarm.TableModel.Rows[i];

                DebugView.Debug.println("module_id: " + oLogItem.ModuleId + ", sub_id: " + oLogItem.SubId);

                if (oLogItem.Cells[1].Text.CompareTo(sIpAddr) == 0 && oLogItem.ModuleId == nModuleId && oLogItem.SubId == nSubId)
                {
                    DebugView.Debug.println("동일한 alarm이 존재.. -> " + oLogItem.Cells[4].Text);
                    result = oLogItem;
                }

                else if (oLogItem.Cells[1].Text.CompareTo(sIpAddr) == 0 && oLogItem.ModuleId == nModuleId && oLogItem.SubId == nAckSubId)
                {
                    DebugView.Debug.println("auto ack할 alarm이 존재.. -> " + oLogItem.Cells[4].Text);
                    result = oLogItem;
                }

                // This level test ignores host, module and sub code, so every call rescans the
                // whole table; a row with Level 0 is replaced by any later row.
                if (m_nCurrentAlarmLevel == 0 || oLogItem.Level < m_nCurrentAlarmLevel)
                {
                    m_nCurrentAlarmLevel = oLogItem.Level;
                }
            }
            return result;
        }

        private void miAcknowledgedAlarm_Click(object sender, EventArgs e)
        {
            // Only the first selected row is removed even when several are selected. The
            // getAckAlarm call only recomputes the level, and its result is ignored.
            if (lvAlarm.SelectedItems.Length > 0)
            {
                lvAlarm.TableModel.Rows.RemoveAt(lvAlarm.SelectedItems[0].Index);
                getAckAlarm("", 0, 0);

                Common.Main.setAlarmLevel(m_nCurrentAlarmLevel);
                slbTotal.Text = "Total Alarms : " + lvAlarm.TableModel.Rows.Count.ToString();
            }
            else
            {
                MessageBox.Show(this, "Please select the alarm that you would like to acknowledge.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void miAllAck_Click(object sender, EventArgs e)
        {
            // With the table empty, the rescan leaves m_nCurrentAlarmLevel at 0.
            lvAlarm.TableModel.Rows.Clear();
            getAckAlarm("", 0, 0);

            Common.Main.setAlarmLevel(m_nCurrentAlarmLevel);
            slbTotal.Text = "Total Alarms : " + lvAlarm.TableModel.Rows.Count.ToString();
        }

        public int getCurrentAlarmLevel()
        {
            return m_nCurrentAlarmLevel;
        }

        /// <summary>
        /// Uses the same lowest-level rule as getAckAlarm, limited to rows whose Host and Port
        /// match exactly; 0 means no alarm for that endpoint. Port here is the alarm's BindPort
        /// text.
        /// </summary>
        public int getAlarmLevel(string sHost, string sPort)
        {
            int nRet = 0;
            for (int i = 0; i < lvAlarm.TableModel.Rows.Count; i++)
            {
                LogItem oLogItem = (LogItem)lvAlarm.TableModel.Rows[i];
                if (oLogItem.Host.CompareTo(sHost) == 0 && oLogItem.Port.CompareTo(sPort) == 0)
                {
                    if (nRet == 0 || oLogItem.Level < nRet)
                    {
                        nRet = oLogItem.Level;
                    }

                }
            }

            return nRet;
        }

        /// <summary>
        /// Cancelling the close keeps the form, its rows and its subscriptions alive; hiding is the
        /// only way the form leaves the screen.
        /// </summary>
        private void CurrentAlarmListFrm_FormClosing(object sender, FormClosingEventArgs e)
        {            
            Common.Main.stopAlarmPlaying();
            e.Cancel = true;
            this.Visible = false;
        }

        private void CurrentAlarmListFrm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                Common.Main.stopAlarmPlaying();
            }
        }

        #region 기본 필드

        private int m_nCurrentAlarmLevel = 0;

        /// <summary>
        /// Only the keys matter: they are the providers already subscribed, and only the subscriber
        /// thread touches this table.
        /// </summary>
        private Hashtable m_oEventHash = new Hashtable();

        private MenuNode m_oServerNode;

        Thread m_oAddEventTimer = null;

        #endregion

    }
}
