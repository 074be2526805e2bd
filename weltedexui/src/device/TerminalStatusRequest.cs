/*
 * Reads the status of each terminal shown in a list view from call-manager hosts on a background
 * thread, and writes the results into that list's columns. The constructor starts the thread. The
 * thread collects terminal ids from the items' "cmatTerminalRef" attribute into m_oTerminalHash
 * and sends them in batches to the first host; any id that failed or did not report state 1 is
 * queued in m_oReTerminalIds. Queued ids go to the next hosts in turn until none remain or the
 * hosts run out, and every id still queued at the end is shown with state code 2. Each batch's
 * answer is applied on the UI thread through Control.Invoke before the next batch is sent, and
 * m_nCmIndex, m_nCmCount and the retry queue are shared by all these steps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using weltedex.comm;

namespace weltedex.ui.device
{
    public class TerminalStatusRequest
    {
        /// <summary>
        /// Takes three things: the list view whose items are read and updated, the server node that
        /// supplies the LDAP connection and the host list, and the list type that picks which
        /// columns are written. The fields are assigned before the thread starts because Execute
        /// reads them at once.
        /// </summary>
        public TerminalStatusRequest(ref weltedex.share.control.CListView oListView, weltedex.share.MenuNode oServerNode, TerminalListType oType)
        {
            m_oLv = oListView;
            m_oServerNode = oServerNode;
            m_oTerminalListType = oType;

            oProcess = new System.Threading.Thread(new System.Threading.ThreadStart(Execute));
            // A background thread does not keep the process alive, so closing the application ends
            // a request still in progress.
            oProcess.IsBackground = true;
            oProcess.Name = "TerminalStatusRequest";
            oProcess.Start();
        }

        /// <summary>
        /// Matches updateTerminalState so the update can be run on the UI thread with
        /// Invoke.
        /// </summary>
        private delegate void TerminalStatusHandler(System.Collections.ArrayList oResult,     ref System.Collections.Hashtable oCmTerminalHash);

        /// <summary>
        /// Its DS is cast to DServer for the Ldap connection, and the node itself is passed to
        /// Common.GetCallManagerAllHost to get the host list.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;

        /// <summary>
        /// Picks the status column: sub-item 4 for tDevice, 5 for tGlobal, and 2 for tEasyTerminal
        /// and tTrunk.
        /// </summary>
        private TerminalListType m_oTerminalListType = TerminalListType.tDevice;

        private weltedex.share.control.CListView m_oLv = null;

        private System.Threading.Thread oProcess = null;

        /// <summary>
        /// Maps each terminal id to the first list item that referenced it; later items with the
        /// same id are never updated.
        /// </summary>
        private System.Collections.Hashtable m_oTerminalHash = new System.Collections.Hashtable();

        /// <summary>
        /// Ids that have no state-1 answer yet, without duplicates. An id is added when a host
        /// fails or reports another state, and removed when a later answer reports state 1.
        /// </summary>
        private System.Collections.ArrayList m_oReTerminalIds = new System.Collections.ArrayList();

        /// <summary>
        /// Number of hosts, refreshed by every requestTerminalStatus call; it stays 0 if no request
        /// was made, which keeps the secondary pass from running.
        /// </summary>
        private int m_nCmCount = 0;

        /// <summary>
        /// Index of the host being asked: 0 for the first pass, raised by one for each secondary
        /// pass.
        /// </summary>
        private int m_nCmIndex = 0;

        private void Execute()
        {
            string sTerminalId = "";
            string sRef = "";
            System.Collections.ArrayList oIdParam = new System.Collections.ArrayList();

            //request each 30-terminal param
            for (int i = 0; i < m_oLv.Items.Count; i++)
            {
                // Null items are skipped. Items without the attribute add no id but still count
                // toward the batch boundary below.
                weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)m_oLv.Items[i];
                if (oItem == null)
                {
                    continue;
                }

                if (oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
                {
                    sRef = ((weltedex.ldap.CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).Value;

                    // The id is the parsed value of the RDN taken from the reference string.
                    sTerminalId = Common.GetParsedRdnValue(Common.GetRdnText(sRef));
                    oIdParam.Add(sTerminalId);

                    //add to terminal hash
                    if (!m_oTerminalHash.ContainsKey(sTerminalId))
                    {
                        m_oTerminalHash.Add(sTerminalId, oItem);
                    }
                }

                // Batches close at item indexes 30, 60, 90 and so on. The first batch covers items
                // 0 to 30 (up to 31 ids) and later batches 30 items each. With 75 items, requests
                // go out at i = 30 and 60, and the last 14 items are sent after the loop.
                if (i > 0 && (i % 30) == 0)
                {
                    //request param
                    requestTerminalStatus(getTerminalIdsParam(oIdParam), m_nCmIndex);

                    //clear param
                    oIdParam.Clear();
                }
            }

            // Sends the ids left after the last full batch. A list with no ids sends no request at
            // all.
            if (oIdParam.Count > 0)
            {
                //request param
                requestTerminalStatus(getTerminalIdsParam(oIdParam), m_nCmIndex);

                //clear param
                oIdParam.Clear();
            }

            //if callmanager retry request is exist then
            //request terminal status secondary
            if (m_oReTerminalIds.Count > 0 &&
                m_nCmCount > (m_nCmIndex + 1))
            {
                // A next host exists only when m_nCmCount exceeds m_nCmIndex + 1; with three hosts
                // and index 0, secondary passes can ask hosts 1 and 2.
                secondaryCmDivideRequest();
            }

            // Ids still queued after every host was tried are marked with state code 2, and for
            // tDevice the registered call-manager column 7 is cleared.
            if (m_oReTerminalIds.Count > 0)
            {
                // Built as a delegate so the list items are changed on the UI thread; ids missing
                // from m_oTerminalHash are skipped.
                System.Windows.Forms.MethodInvoker oFinalPass = delegate
                {
                for (int i = 0; i < m_oReTerminalIds.Count; i++)
                {
                    string sKey = m_oReTerminalIds[i].ToString();
                    if (!m_oTerminalHash.ContainsKey(sKey))
                    {
                        continue;
                    }

                    weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)m_oTerminalHash[sKey];
                    lock (m_oLv)
                    {
                        if (oItem != null)
                        {
                            try
                            {
                                if (m_oTerminalListType == TerminalListType.tDevice)
                                {
                                    //update terminal status
                                    oItem.SubItems[4].Text = Common.GetTerminalStateString(2);

                                    //update registered callmanager
                                    oItem.SubItems[7].Text = "";
                                }
                                else if (m_oTerminalListType == TerminalListType.tGlobal)
                                {
                                    //update terminal status
                                    oItem.SubItems[5].Text = Common.GetTerminalStateString(2);
                                }
                                else if (m_oTerminalListType == TerminalListType.tEasyTerminal)
                                {
                                    //update terminal status
                                    oItem.SubItems[2].Text = Common.GetTerminalStateString(2);
                                }
                                else if (m_oTerminalListType == TerminalListType.tTrunk)
                                {
                                    //update terminal status
                                    oItem.SubItems[2].Text = Common.GetTerminalStateString(2);
                                }
                            }
                            catch (Exception ex)
                            {
                                weltedex.debug.DebugView.Debug.println("TerminalStatusRequest(1): " + ex.ToString());
                            }
                        }
                    }
                }
                };
                try
                {
                    // From the worker thread, Invoke runs the pass on the UI thread and waits for
                    // it; any exception it raises is logged here and the thread then ends.
                    if (m_oLv.InvokeRequired)
                        m_oLv.Invoke(oFinalPass);
                    else
                        oFinalPass();
                }
                catch (Exception ex)
                {
                    weltedex.debug.DebugView.Debug.println("TerminalStatusRequest(2): " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Sends the queued ids to the next host, and repeats for each further host while ids
        /// remain. Recursion depth is at most the number of hosts, since m_nCmIndex rises by one on
        /// every call.
        /// </summary>
        private void secondaryCmDivideRequest()
        {
            System.Collections.ArrayList oIdParam = new System.Collections.ArrayList();
            // Works from a copy because requestTerminalStatus adds to m_oReTerminalIds, and
            // updateTerminalState removes from it, while this loop runs.
            System.Collections.ArrayList oReTerminalIds =  (System.Collections.ArrayList)m_oReTerminalIds.Clone();
            // Raised before sending so every batch of this pass goes to the next host.
            m_nCmIndex += 1;

            //request each 30-terminal param, secondary
            for (int i = 0; i < oReTerminalIds.Count; i++)
            {
                oIdParam.Add(oReTerminalIds[i].ToString());

                // Same boundary as in Execute: the first batch holds queued ids 0 to 30, later
                // batches 30 each.
                if (i > 0 && (i % 30) == 0)
                {
                    //request param
                    requestTerminalStatus(getTerminalIdsParam(oIdParam), m_nCmIndex);

                    //clear param
                    oIdParam.Clear();
                }
            }

            if (oIdParam.Count > 0)
            {
                //request param, secondary
                requestTerminalStatus(getTerminalIdsParam(oIdParam), m_nCmIndex);

                //clear param
                oIdParam.Clear();
            }

            //if callmanager retry request is exist then
            //recursion 
            if (m_oReTerminalIds.Count > 0 &&
                m_nCmCount > (m_nCmIndex + 1))
            {
                // Ids answered with state 1 were already removed from the queue, so the next pass
                // sends only those still unanswered.
                secondaryCmDivideRequest();
            }
        }

        /// <summary>
        /// Joins the ids with "_" in list order, the same separator updateTerminalState splits the
        /// answer on. ["A","B","C"] gives "A_B_C", and an empty list gives an empty string.
        /// </summary>
        private string getTerminalIdsParam(System.Collections.ArrayList oTerminalIds)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < oTerminalIds.Count; i++)
            {
                if (i > 0)
                {
                    //if index is large than 0 then add delima.
                    builder.Append("_");
                }

                builder.Append(oTerminalIds[i].ToString());
            }

            return builder.ToString();
        }

        /// <summary>
        /// Sends one batch of "_"-joined ids to the host at index nCmIndex, queues every id that
        /// did not come back with state 1, and hands the answer to the UI update. If nCmIndex is
        /// not below the host count, nothing is sent.
        /// </summary>
        private void requestTerminalStatus(string sParam, int nCmIndex)
        {
            try
            {
                // The full call-manager terminal table is read from LDAP on every call;
                // updateTerminalState uses it to fill the registered call-manager column.
                System.Collections.Hashtable oCmTerminalIds =
                    Common.GetAllCmTerminalList(((DServer)m_oServerNode.DS).Ldap);
                System.Collections.ArrayList oCmHosts = Common.GetCallManagerAllHost(m_oServerNode);
                m_nCmCount = oCmHosts.Count;

                //if callmanager secureType is "true" then ssl_mode = TRUE
                bool bSslMode = true;

                // Only the host whose index equals nCmIndex is contacted; the others are skipped.
                // SSL stays on unless that host's field 4 is exactly "FALSE".
                for (int i = 0; i < oCmHosts.Count; i++)
                {
                    if (i != nCmIndex)
                    {
                        continue;
                    }

                    http.CSocketMgr oSocket = null;

                    // Fields 0 to 3 are passed to CSocketMgr, with field 1 parsed as an int. An
                    // entry with fewer than four fields throws, and the whole batch is then queued
                    // in the catch below.
                    string[] oParams = oCmHosts[i].ToString().Split('&');

                    try
                    {
                        if (oParams.Length > 4 &&
                            oParams[4].CompareTo("FALSE") == 0)
                        {
                            bSslMode = false;
                        }
                        oSocket = new http.CSocketMgr(oParams[0],
                                            int.Parse(oParams[1]), 1024, 2000, bSslMode, oParams[2], oParams[3]);
                        System.Collections.ArrayList oResult = oSocket.SendTerminalStatusRequest(sParam);
                        // The answer is checked only when it has exactly two parts with matching
                        // id and state counts; otherwise nothing is queued here, but the answer is
                        // still passed to the UI update.
                        if (oResult.Count == 2)
                        {
                            string[] sIds = oResult[0].ToString().Split('_');
                            string[] sStates = oResult[1].ToString().Split('_');
                            if (sIds.Length == sStates.Length)
                            {
                                for (int j = 0; j < sIds.Length; j++)
                                {
                                    // The state is the first character of each entry: "1" counts
                                    // as answered and any other digit queues the id. An empty or
                                    // non-digit entry throws, which queues the whole batch and
                                    // skips the UI update for it.
                                    int nState = int.Parse(sStates[j][0].ToString());
                                    if (nState != 1)
                                    {
                                        if (!m_oReTerminalIds.Contains(sIds[j]))
                                        {
                                            //add callmanger retry
                                            //secondary callmanager request call
                                            m_oReTerminalIds.Add(sIds[j]);
                                        }
                                    }
                                }
                            }
                        }

                        // Blocks until the UI update has run, so queue removals made there are
                        // done before the next batch or pass.
                        invokeUpdateTerminalState(oResult, ref oCmTerminalIds);
                    }
                    catch (Exception ex)
                    {
                        weltedex.debug.DebugView.Debug.println(ex.ToString());

                        // Any failure for this host, including one raised by the UI update, queues
                        // every id in the batch so the next host is asked for all of them.
                        if (sParam.Length > 0)
                        {
                            string[] sIds = sParam.Split('_');
                            for (int j = 0; j < sIds.Length; j++)
                            {
                                if (!m_oReTerminalIds.Contains(sIds[j]))
                                {
                                    //add callmanger retry
                                    //secondary callmanager request call
                                    m_oReTerminalIds.Add(sIds[j]);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The socket is disposed whether the request worked or not.
                        if (oSocket != null)
                        {
                            oSocket.Dispose();
                            oSocket = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures before the host loop, such as reading the LDAP table or the host list,
                // are only logged. The batch is not queued, and m_nCmCount may keep its earlier
                // value.
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Off the UI thread, Invoke runs the update on the UI thread and waits for it, so the
        /// next batch is sent only after this one is shown.
        /// </summary>
        private void invokeUpdateTerminalState(System.Collections.ArrayList oResult, ref System.Collections.Hashtable oCmTerminalHash)
        {
            if (m_oLv.InvokeRequired)
            {
                m_oLv.Invoke(new TerminalStatusHandler(updateTerminalState), new object[] { oResult, oCmTerminalHash });
            }
            else
            {
                updateTerminalState(oResult, ref oCmTerminalHash);
            }
        }

        /// <summary>
        /// Applies one host answer to the list items. For each id found in m_oTerminalHash whose
        /// state starts with 1, it writes the state text, fills the registered call manager for
        /// tDevice and tTrunk, and takes the id off the retry queue. Ids with other states are left
        /// untouched.
        /// </summary>
        private void updateTerminalState(System.Collections.ArrayList oResult,    ref System.Collections.Hashtable oCmTerminalHash)
        {
            try
            {
                //oResult: terminalid1_terminalid2_...,
                //         state1_state2_...
                if (oResult.Count == 2)
                {
                    string[] sIds = oResult[0].ToString().Split('_');
                    string[] sStates = oResult[1].ToString().Split('_');
                    // An answer with unequal id and state counts is ignored as a whole.
                    if (sIds.Length == sStates.Length)
                    {
                        for (int i = 0; i < sIds.Length; i++)
                        {
                            if (m_oTerminalHash.ContainsKey(sIds[i]))
                            {
                                weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)m_oTerminalHash[sIds[i]];

                                try
                                {
                                    // Entries whose first character is not a digit fail here; they
                                    // are logged and skipped.
                                    int nState = int.Parse(sStates[i][0].ToString());
                                    if (nState == 1) 
                                    {
                                        lock (m_oLv)
                                        {
                                            try
                                            {
                                                if (m_oTerminalListType == TerminalListType.tDevice)
                                                {
                                                    //update terminal status
                                                    oItem.SubItems[4].Text = Common.GetTerminalStateString(nState);
                                                }
                                                else if (m_oTerminalListType == TerminalListType.tGlobal)
                                                {
                                                    //update terminal status
                                                    oItem.SubItems[5].Text = Common.GetTerminalStateString(nState);
                                                }
                                                else if (m_oTerminalListType == TerminalListType.tEasyTerminal)
                                                {
                                                    //update terminal status
                                                    oItem.SubItems[2].Text = Common.GetTerminalStateString(nState);
                                                }
                                                else if (m_oTerminalListType == TerminalListType.tTrunk)
                                                {
                                                    //update terminal status
                                                    oItem.SubItems[2].Text = Common.GetTerminalStateString(nState);
                                                }

                                                // For a state entry longer than two characters, the
                                                // text from index 2 on is the key into the
                                                // call-manager table; a five-character entry gives a
                                                // three-character key. A missing key clears the
                                                // column, which is 7 for tDevice and 6 for tTrunk.
                                                if (m_oTerminalListType == TerminalListType.tDevice &&
                                                    sStates[i].Length > 2)
                                                {
                                                    //update registered callmanager
                                                    string sTerminalId = sStates[i].Substring(2);
                                                    if (oCmTerminalHash.ContainsKey(sTerminalId))
                                                    {
                                                        oItem.SubItems[7].Text = oCmTerminalHash[sTerminalId].ToString();
                                                    }
                                                    else
                                                    {
                                                        oItem.SubItems[7].Text = "";
                                                    }
                                                }
                                                else if (m_oTerminalListType == TerminalListType.tTrunk &&
                                                    sStates[i].Length > 2)
                                                {
                                                    //update registered callmanager
                                                    string sTerminalId = sStates[i].Substring(2);
                                                    if (oCmTerminalHash.ContainsKey(sTerminalId))
                                                    {
                                                        oItem.SubItems[6].Text = oCmTerminalHash[sTerminalId].ToString();
                                                    }
                                                    else
                                                    {
                                                        oItem.SubItems[6].Text = "";
                                                    }
                                                }

                                                //update retry call manager response
                                                if (m_oReTerminalIds.Contains(sIds[i]))
                                                {
                                                    // An id answered with state 1 by a later host leaves
                                                    // the queue here, so Execute will not mark it with
                                                    // state code 2.
                                                    m_oReTerminalIds.Remove(sIds[i]);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                weltedex.debug.DebugView.Debug.println("TerminalStatusRequest(2): " + ex.ToString());
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    weltedex.debug.DebugView.Debug.println(ex.ToString());
                                    // An entry containing "Unknown command." stops processing of
                                    // the rest of this answer.
                                    if (sStates[i].IndexOf("Unknown command.") != -1)
                                    {
                                        //terminal ref-counter is not suppurt now
                                        break;
                                    }
                                }
                            }                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions reaching this point pass to the caller; through Control.Invoke they
                // surface in requestTerminalStatus, which then queues the whole batch.
                throw ex;
            }
        }
    }
}
