/*
 * Hands session events to subscribers on a dedicated background thread. addSessionEvent builds an
 * SSCPPSSessionEvent and pushes it into a locked SessionPSEventQueue; for replies, it first
 * attaches the stored request found through PSMessageKeyManager. SessionEventThread polls that
 * queue, dequeues one event at a time and raises SessionEvent with it, so handlers run on that
 * thread in arrival order. InitializeSessionEvent starts the consumer, SetPSMessageKeyManager must
 * precede any reply that needs a requester lookup, and CloseSessionEvent stops the loop.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;

namespace weltedex.sscp.manager
{
    /// <summary>
    /// Carries one event's arguments from the producer to the event thread. The thread passes every
    /// field except _sscpPort to SessionEvent.
    /// </summary>
    public class SSCPPSSessionEvent
    {
        public Int32 _cmd = 0;
        public Int32 _cmdType = 0;
        public UInt32 _target = 0;
        public Object _requestmsg = null;
        public Object _arg = null;
        public String _sessionIp;
        public Int32 _sscpPort;

        public SSCPPSSessionEvent(Int32 cmd, Int32 cmdType, UInt32 target, Object requestMsg, Object arg, String sSessionIp, Int32 nSscpPort) 
        { 
            _cmd = cmd;
            _cmdType = cmdType;
            _target = target;
            _requestmsg = requestMsg;
            _arg = arg;
            _sessionIp = sSessionIp;
            _sscpPort = nSscpPort;
        }
    }

    /// <summary>
    /// Wraps a non-generic Queue and takes its SyncRoot lock in every method, so producers and the
    /// event thread can share it.
    /// </summary>
    public class SessionPSEventQueue
    {
        public Queue _sessionEventQueue = new Queue();

        public void AddEntry(SSCPPSSessionEvent obj)
        {
            lock (_sessionEventQueue.SyncRoot) 
            {
                System.Diagnostics.Trace.WriteLine("############## addentry (" + obj._requestmsg + ")");
                _sessionEventQueue.Enqueue(obj);
            }
        }
        
        public SSCPPSSessionEvent GetEntry()
        {
            SSCPPSSessionEvent ret;
            lock (_sessionEventQueue.SyncRoot) 
            {
                // Dequeue throws when the queue is empty. SessionEventThread calls this only after
                // GetSize reported a nonzero count.
                ret = (SSCPPSSessionEvent)_sessionEventQueue.Dequeue();
            }
            return ret;
        }

        public void RemoveAll()
        {
            lock (_sessionEventQueue.SyncRoot) 
            {
                _sessionEventQueue.Clear();
            }
        }

        public Int32 GetSize()
        {
            Int32 ret = 0;
            lock (_sessionEventQueue.SyncRoot) 
            {
                ret = _sessionEventQueue.Count;
            }
            return ret;
        }
    }

    public class SessionPSEventManager
    {
        public event SscpReceivedHandler SessionEvent;

        public Thread _threadSessionEvent;

        /// <summary>
        /// _isEventContinue keeps the thread's loop running. _isEventInitialize is set by the
        /// thread once it runs and is polled by InitializeSessionEvent.
        /// </summary>
        public bool _isEventContinue = true;
        public bool _isEventInitialize = false;
        private PSMessageKeyManager m_oPSMessageKeyManager = null;

        private SessionPSEventQueue m_oSessionPSEventQueue = null;

        /// <summary>
        /// Serializes addSessionEvent callers, so the lookup, enqueue and requester removal for one
        /// reply do not interleave with another.
        /// </summary>
        public object _eventSync = new object();

        public SessionPSEventManager()
        {
            m_oSessionPSEventQueue = new SessionPSEventQueue();
        }

        public void SetPSMessageKeyManager(PSMessageKeyManager oPSMessageKeyManager)
        {
            m_oPSMessageKeyManager = oPSMessageKeyManager;
        }

        public bool InitializeSessionEvent()
        {
            _isEventContinue = true;
            _isEventInitialize = false;

            // Events left from an earlier run are discarded before the new thread starts.
            m_oSessionPSEventQueue.RemoveAll();

            _threadSessionEvent = new Thread(new ThreadStart(SessionEventThread));
            // As a background thread, it does not keep the process alive on exit.
            _threadSessionEvent.IsBackground = true;
            _threadSessionEvent.Start();

            // Blocks the caller in 100 ms steps until the thread sets the flag, so the consumer
            // loop is running when this returns.
            while (!_isEventInitialize)
            {
                System.Diagnostics.Debug.WriteLine("==== Wait Session Event Initialize");

                Thread.Sleep(100);
            }

            return true;
        }

        /// <summary>
        /// Only clears the flags. The thread leaves its loop the next time it checks
        /// _isEventContinue, and this method does not wait for it. Events still queued stay there
        /// until the next InitializeSessionEvent clears them.
        /// </summary>
        public void CloseSessionEvent()
        {
            _isEventContinue = false;
            _isEventInitialize = false;
            System.Diagnostics.Trace.WriteLine("SSCP Session Event Closed!");
        }

        public void addSessionEvent(int cmd, int cmdType, uint msgKey, uint target, object arg, String sSessionIp, Int32 nSscpPort)
        {            
            SSCPPSSessionEvent oRetSessionEvent;
            try
            {
            	lock (_eventSync)
                {

                    // Only cmdType 1 goes through the requester lookup. Any other type is queued
                    // directly with the given target.
                    if (cmdType == 1)
                    {
                        switch (cmd)
                        {
                            // These three commands are queued with the caller's target and no
                            // request message, without consulting the requester table.
                            case 400:
                            case 430:
                            case 431:
                                oRetSessionEvent = new SSCPPSSessionEvent(cmd, cmdType, target, null, arg, sSessionIp, nSscpPort);
                                m_oSessionPSEventQueue.AddEntry(oRetSessionEvent);
                                break;
                            default:
                                // Every other command is treated as a reply: msgKey selects the
                                // stored RequestMsg, whose Requester becomes the event target.
                                // SetPSMessageKeyManager must have been called first; otherwise
                                // this throws, the exception is caught below, and nothing is
                                // queued.
                                if (m_oPSMessageKeyManager.isContainRquester(msgKey))
                                {
                                    RequestMsg oRequestMsg = null;
                                    // 메시지 리스트에서 요청메시지를 찾는다.
                                    oRequestMsg = m_oPSMessageKeyManager.getRequester(msgKey);

                                    // 요청메시지를 찾을수 없으면 메시지를 생성하지 않는다.
                                    if (oRequestMsg == null)
                                    {
                                        System.Diagnostics.Trace.WriteLine("PS Requester[" + msgKey + "]를 찾지 못합니다.");
                                        return;
                                    }

                                    // CLI의 결과메시지는 String[]로 요청하기 때문에 한문자열 형태로 수신하기 위해 처리함.
                                    if (arg is SscpCliResult)
                                    {
                                        // The stored request message must be a String array here.
                                        // For example, {"a","b"} becomes "a\r\nb\r\n".
                                        String[] arrRequestMsg = (String[])oRequestMsg.Message;
                                        StringBuilder sbRequestMsg = new StringBuilder();
                                        for (Int32 i = 0; i < arrRequestMsg.Length; i++)
                                        {
                                            sbRequestMsg.Append(arrRequestMsg[i]).Append("\r\n");
                                        }
                                        ((SscpCliResult)arg).Cli = sbRequestMsg.ToString();
                                    }

                                    oRetSessionEvent = new SSCPPSSessionEvent(cmd, cmdType, oRequestMsg.Requester, oRequestMsg, arg, sSessionIp, nSscpPort);
                                    m_oSessionPSEventQueue.AddEntry(oRetSessionEvent);

                                    // 송수신 완료시 메시지 리스트에서 삭제
                                    try
                                    {
                                        // The three blocks try arg as a paged mailbox, mail and
                                        // file result in turn. A failed cast or a null arg throws,
                                        // is swallowed, and falls through to the next block. On
                                        // the last page (CurrentPage equals TotalPage) the
                                        // requester is removed; on an earlier page it is kept for
                                        // the pages still to come.
                                        SSCPOperateMailBox obj = (SSCPOperateMailBox)arg;
                                        if (obj.CurrentPage == obj.TotalPage)
                                        {
                                            m_oPSMessageKeyManager.removeRequester(msgKey);
                                            break;
                                        }
                                        else if (obj.TotalPage != 0)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception e1) { }

                                    try
                                    {
                                        SSCPOperateMail obj = (SSCPOperateMail)arg;
                                        if (obj.CurrentPage == obj.TotalPage)
                                        {
                                            m_oPSMessageKeyManager.removeRequester(msgKey);
                                            break;
                                        }
                                        else if (obj.TotalPage != 0)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception e1) { }

                                    try
                                    {
                                        SSCPOperateFile obj = (SSCPOperateFile)arg;
                                        if (obj.CurrentPage == obj.TotalPage)
                                        {
                                            m_oPSMessageKeyManager.removeRequester(msgKey);
                                            break;
                                        }
                                        else if (obj.TotalPage != 0)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception e1) { }

                                    // Reached when arg is none of these types, or when TotalPage
                                    // is 0 and CurrentPage is not. The reply is then treated as
                                    // final and its requester is removed.
                                    m_oPSMessageKeyManager.removeRequester(msgKey);
                                    break;
                                }
                                else
                                {
                                    System.Diagnostics.Trace.WriteLine("Not Found PS Message Requster. msgKey[" + msgKey + "]");
                                }
                                break;
                        }
                    }
                    else
                    {
                        oRetSessionEvent = new SSCPPSSessionEvent(cmd, cmdType, target, null, arg, sSessionIp, nSscpPort);
                        m_oSessionPSEventQueue.AddEntry(oRetSessionEvent);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception here is only logged and not rethrown to the caller.
                System.Diagnostics.Trace.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Signals readiness, then until closed either sleeps 5 ms when the queue is empty or
        /// dequeues and dispatches one event per pass.
        /// </summary>
        public void SessionEventThread()
        {
            Int32 nSize = 0;

            try
            {
                System.Diagnostics.Trace.WriteLine("============================================================================================================================");
                System.Diagnostics.Trace.WriteLine("======================== PS Session Client Event Thread =======================================================================");
                

                _isEventInitialize = true;

                while (_isEventContinue)
                {
                    nSize = m_oSessionPSEventQueue.GetSize();
                    if (nSize == 0)
                    {
                        System.Threading.Thread.Sleep(5);
                    }
                    else
                    {
                        System.Diagnostics.Trace.WriteLine("###############################################################");
                        System.Diagnostics.Trace.WriteLine("############### PS Session Event Count[" + nSize + "]");
                        System.Diagnostics.Trace.WriteLine("###############################################################");

                        try
                        {
                            // Rechecked so that no event is dispatched after CloseSessionEvent
                            // cleared the flag during the logging above.
                            if (_isEventContinue)
                            {
                            	SSCPPSSessionEvent sscpWork = m_oSessionPSEventQueue.GetEntry();
                            	// Handlers run on this thread and hold up later events until they
                            	// return. If no handler is subscribed, the invocation throws; the
                            	// exception is logged below, and the already dequeued event is
                            	// dropped.
                            	SessionEvent(sscpWork._cmd, sscpWork._cmdType, sscpWork._target, sscpWork._requestmsg, sscpWork._arg, sscpWork._sessionIp);

                                System.Diagnostics.Trace.WriteLine("###############################################################");
                                System.Diagnostics.Trace.WriteLine("############### PS Session Event Send CMD[" + sscpWork._cmd + "]");
                                System.Diagnostics.Trace.WriteLine("###############################################################");
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception from one handler is logged, and the loop goes on with
                            // the next event.
                            System.Diagnostics.Trace.WriteLine(e.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
            System.Diagnostics.Trace.WriteLine("========================  PS Session Client Event Thread Terminated.");
        }
    }
}
