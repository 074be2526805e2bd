/*
 * Polls the control server for one conference session's participant list in an endless loop and
 * rebuilds the party-list table from each result. Each pass waits while the table is being edited,
 * creates the socket manager from the frame's connection settings on first use, fetches the list
 * on the polling thread, then runs the table rebuild on the control's own thread through Invoke.
 * Every pass, successful or not, ends by raising OnParticipantsReceived. SetSessionId changes
 * which session the next fetch asks for. Execute has no exit, so it blocks the thread that calls
 * it.
 */
using System;
using System.Threading;
using weltedex.comm;
using weltedex.debug;
using XPTable.Models;
using weltedex.share.control;
using http;

namespace weltedex.ui.services.conference.process
{
    public class PartyProcess
    {
        /// <summary>
        /// Supplies the table control, the connection settings, the icon image list and the
        /// selected video layout.
        /// </summary>
        ActiveConferencePanel m_oFrame = null;
        /// <summary>
        /// Stays null until the first pass that is not skipped for editing, then is reused for
        /// every later fetch, including after a failed pass.
        /// </summary>
        CSocketMgr m_oSocket = null;
        /// <summary>
        /// Read at each fetch, so a new value from SetSessionId takes effect on the next poll.
        /// </summary>
        string m_sSessionId = "";
        #region "+ 이벤트 처리 대리자(delegate) 선언 부"

        /// <summary>
        /// Raised on the polling thread at the end of every pass, including the one-second passes
        /// skipped during editing and passes whose fetch or rebuild threw.
        /// </summary>
        public event ParticipantsReceivedHandler OnParticipantsReceived;

        #endregion
        public PartyProcess(ActiveConferencePanel oFrame, string sSessionId)
        {
            this.m_oFrame = oFrame;
            this.m_sSessionId = sSessionId;
        }
        public void Execute()
        {
            // Declared outside the loop and captured by the Invoke delegate, which uses it as the
            // row counter.
            int i = 0;

            while (true)
            {
                try
                {
                    // While a cell is being edited the table is not rebuilt. Because continue
                    // leaves the try, the finally below still raises the event, and the long
                    // interval sleep is skipped in favour of this one-second wait.
                    if (this.m_oFrame.GetPartyListControl().IsEditing)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                    if (m_oSocket == null)
                    {
                        m_oSocket = new CSocketMgr(m_oFrame.Host, m_oFrame.CtrlPort, m_oFrame.HttpAuth, m_oFrame.HttpId, m_oFrame.HttpPwd);
                    }
                    // The network call runs here, before Invoke, so the UI thread does not wait on
                    // the server. A null list clears the table and adds no rows.
                    System.Collections.ArrayList oUserList = m_oSocket.getUserList(m_sSessionId);
                    // Table changes run on the thread that owns the control.
                    m_oFrame.GetPartyListControl().Invoke((System.Windows.Forms.MethodInvoker)delegate
                    {
                    // EndUpdate sits in a finally so drawing resumes even if a row throws; Invoke
                    // then rethrows that exception into the outer catch.
                    m_oFrame.GetPartyListControl().BeginUpdate();
                    try
                    {
                    // Every pass clears all rows and rebuilds them from the fetched list, so
                    // participants who have left disappear.
                    m_oFrame.GetPartyListControl().TableModel.Rows.Clear();
                    if (oUserList != null)
                    {
                        CTable oTable = m_oFrame.GetPartyListControl();
                        oTable.Scrollable = false;

                        for (i = 0; i < oUserList.Count; i++)
                        {
                            CUserList aUserList = (CUserList)oUserList[i];
                            lock (oTable)
                            {
                                // Gives the icon-only cells 4, 5, 8 and 9 a 10-pixel left padding.
                                CellStyle oCellStyle = new CellStyle();
                                oCellStyle.Padding = new CellPadding(10, 0, 0, 0);

                                RowItem oRow = new RowItem();
                                // Cell order: name, address, IP with CRLF removed, state text, mic
                                // icon, video icon, Mic value, Speaker value, floor icon,
                                // layout-position icon, and an empty last cell.
                                oRow.Cells.Add(new Cell(aUserList.DisplayName));
                                oRow.Cells.Add(new Cell(aUserList.sAddress));
                                oRow.Cells.Add(new Cell(aUserList.sUserIp.Replace("\r\n", "")));
                                oRow.Cells.Add(new Cell(Common.GetPartyStateString(aUserList.nUserState)));
                                oRow.Cells.Add(new Cell("", oCellStyle));
                                oRow.Cells.Add(new Cell("", oCellStyle));
                                oRow.Cells.Add(new Cell((object)aUserList.Mic));
                                oRow.Cells.Add(new Cell((object)aUserList.Speaker));
                                oRow.Cells.Add(new Cell("", oCellStyle));
                                oRow.Cells.Add(new Cell("", oCellStyle));
                                oRow.Cells.Add(new Cell(""));

                                // Raw participant values are also stored on the row itself, so
                                // other code can read state without parsing cell text.
                                oRow.Id = aUserList.sAddressId;
                                oRow.Status = aUserList.nUserState;
                                oRow.UserClass = (byte)aUserList.UserClass;
                                oRow.MediaType = (byte)aUserList.MediaType;
                                oRow.AudioMute = (byte)aUserList.AudioMute;
                                oRow.VideoMute = (byte)aUserList.VideoMute;
                                oRow.Position = aUserList.CurrentPosition;
                                oRow.FloorToFullScreen = (byte)aUserList.Floor;
                                oRow.Mic = (byte)aUserList.Mic;
                                oRow.Speaker = (byte)aUserList.Speaker;

                                // UserClass selects the first-cell icon. For example, class 3
                                // gives image 12, while class 4 and any unlisted class share image
                                // 0.
                                switch (aUserList.UserClass)
                                {
                                    case 1: oRow.Cells[0].Image = m_oFrame.imgConferenceImageList.Images[1]; break;
                                    case 2: oRow.Cells[0].Image = m_oFrame.imgConferenceImageList.Images[11]; break;
                                    case 3: oRow.Cells[0].Image = m_oFrame.imgConferenceImageList.Images[12]; break;
                                    case 4: oRow.Cells[0].Image = m_oFrame.imgConferenceImageList.Images[0]; break;
                                    case 5: oRow.Cells[0].Image = m_oFrame.imgConferenceImageList.Images[13]; break;
                                    default: oRow.Cells[0].Image = m_oFrame.imgConferenceImageList.Images[0]; break;
                                }

                                // Only an AudioMute of exactly 1 shows the muted icon; any other
                                // value shows the normal mic icon.
                                if(aUserList.AudioMute == 1) 
                                    oRow.Cells[4].Image = m_oFrame.imgConferenceImageList.Images[14];  // mic mute
                                else  
                                    oRow.Cells[4].Image = m_oFrame.imgConferenceImageList.Images[4]; //mic image list
                                
                                // Only MediaType 3 gets a video icon; other media types leave cell
                                // 5 blank.
                                if (aUserList.MediaType == 3)
                                {
                                    if (aUserList.VideoMute == 1) oRow.Cells[5].Image = m_oFrame.imgConferenceImageList.Images[15];
                                    else oRow.Cells[5].Image = m_oFrame.imgConferenceImageList.Images[5];
                                }
                                if (aUserList.Floor == 1)
                                {
                                    oRow.Cells[8].Image = m_oFrame.imgConferenceImageList.Images[16];
                                }
                           
                                string sLayoutId = m_oFrame.GetSelectedVideoLayout();

                                // A Position of -1 means no layout slot. Otherwise it indexes the
                                // selected layout's image list directly (position 2 gives the
                                // third image), but only if the layout id is in Common.LayoutHash.
                                if (oRow.Position != -1)
                                {
                                    if (Common.LayoutHash.ContainsKey(sLayoutId))
                                    {
                                        VideoLayoutItem oLayoutItem = (VideoLayoutItem)Common.LayoutHash[sLayoutId];
                                        oRow.Cells[9].Image = oLayoutItem.GetlayoutPosImageList().Images[oRow.Position];

                                    }
                                }

                                oTable.TableModel.Rows.Add(oRow);
                            }
                        }
                    }
                    }
                    finally
                    {
                        m_oFrame.GetPartyListControl().EndUpdate();
                    }
                    });
                }
                catch (Exception e)
                {
                    // Failures are only logged. The socket manager is kept, and the loop carries
                    // on after the usual sleep.
                    DebugView.Debug.println(e.ToString());
                }
                finally
                {
                    if (OnParticipantsReceived != null)
                        OnParticipantsReceived();
                }
                // The interval is in seconds; a value of 5, for example, pauses 5000 ms.
                Thread.Sleep(Common.PARTY_REPORT_INTERVAL * 1000);
            }
        }
        /// <summary>
        /// Only swaps the id; the running loop picks it up at its next fetch.
        /// </summary>
        public void SetSessionId(string sSessionId)
        {
            this.m_sSessionId = sSessionId;
        }
    }
}
