/*
 * Reassembles messages that arrive in pages. PacketPageManager keeps one PageInfoItem per message
 * key. Each addPacketPage call checks the page, creates the entry on its first page or adds to the
 * existing entry, and reports whether every page has arrived. Pages are stored either as strings
 * or as FlagMessageItem byte copies. The matching getter later joins them in page order, by
 * concatenation or by UTF-8 decoding of the joined bytes. A message must be built and read through
 * the same form, since each getter casts every page to its own type.
 */
using System;
using System.Text;
using System.Collections;

namespace weltedex.sscp.manager
{
    /// <summary>
    /// Holds a private copy of one binary page in a fixed 2048-byte buffer, which is why
    /// addPacketPage rejects sizes above 2048 before building one.
    /// </summary>
    public class FlagMessageItem
    {
        private byte[] m_oMessage = new byte[2048];
        private Int32 m_nSize = 0;

        public FlagMessageItem(byte[] sPage, Int32 nSize)
        {
            // Only the first nSize bytes are copied. The rest of the buffer stays zero, and Size
            // tells readers how much of it is valid.
            Array.Copy(sPage, 0, m_oMessage, 0, nSize);
            m_nSize = nSize;
        }

        public Int32 Size { get { return m_nSize; } }
        public byte[] Message { get { return m_oMessage; } }
    }

    /// <summary>
    /// Collects the pages of one message, each page at index page number minus one in PageList.
    /// </summary>
    public class PageInfoItem
    {
        private UInt32 m_nMsgKey = 0;
        private Int32 m_nTotalPage = 0;
        private Int32 m_nReceivePag = 0;
        private ArrayList m_oPageList = new ArrayList();
        private Boolean m_isComplatePage = false;

        public PageInfoItem(Int32 nMsgKey, Int32 nCurrentPage, Int32 nTotalPage, String sPage)
        {
            m_nMsgKey = (UInt32)nMsgKey;
            m_nTotalPage = nTotalPage;

            // Insert into an empty list accepts only index 0, so construction needs page 1;
            // addPacketPage checks this first.
            m_oPageList.Insert(nCurrentPage-1, sPage);

            // A message with a total of 1 is complete as soon as it is constructed.
            if (m_oPageList.Count == m_nTotalPage) m_isComplatePage = true;
            m_nReceivePag++;
        }

        public PageInfoItem(Int32 nMsgKey, Int32 nCurrentPage, Int32 nTotalPage, byte[] sPage, Int32 nCount)
        {
            m_nMsgKey = (UInt32)nMsgKey;
            m_nTotalPage = nTotalPage;

            FlagMessageItem oFlagMessage = new FlagMessageItem(sPage, nCount);

            m_oPageList.Insert(nCurrentPage - 1, oFlagMessage);

            if (m_oPageList.Count == m_nTotalPage) m_isComplatePage = true;
            m_nReceivePag++;
        }

        /// <summary>
        /// Inserts rather than replaces. A page number already present shifts the later pages up
        /// one slot and still counts toward the total.
        /// </summary>
        public void AddPage(Int32 nCurrentPage, String sPage)
        {
            m_oPageList.Insert(nCurrentPage - 1, sPage);

            if (m_oPageList.Count == m_nTotalPage) m_isComplatePage = true;
            m_nReceivePag++;
        }

        public void AddPage(Int32 nCurrentPage, byte[] sPage, Int32 nSize)
        {
            FlagMessageItem oFlagMessage = new FlagMessageItem(sPage, nSize);
            // A repeated page number overwrites its slot and returns before the completion check,
            // so the counts stay as they were. For example, with pages 1 and 2 stored, page 2
            // again replaces index 1.
            if (nCurrentPage - 1 < m_oPageList.Count)
            {
                m_oPageList[nCurrentPage - 1] = oFlagMessage;
                return;
            }
            m_oPageList.Insert(nCurrentPage - 1, oFlagMessage);

            // Completion depends only on the number of stored pages. With a total of 3 and pages
            // 1, 2, 3 added in order, Count reaches 3 on the third call.
            if (m_oPageList.Count == m_nTotalPage) m_isComplatePage = true;
            m_nReceivePag++;
        }

        public Boolean GetPageComplateStatus()
        {
            return m_isComplatePage;
        }

        public UInt32 MessageKey { get { return m_nMsgKey; } }
        public Boolean Status { get { return m_isComplatePage; } }
        public ArrayList PageList { get { return m_oPageList; } }
    }

    /// <summary>
    /// Entries added through addPacketPage carry distinct keys, because a key is looked up before a
    /// new entry is created.
    /// </summary>
    public class PacketPageManager
    {
        public ArrayList m_oMsgList = new ArrayList();

        public PacketPageManager()
        {
        }

        public void initialize()
        {
            m_oMsgList.Clear();
        }

        public Boolean addPacketPage(Int32 nMsgKey, Int32 nCurrentPage, Int32 nTotalPage, byte[] sPage, Int32 nSize)
        {
            // Size must lie in 0..2048 and within the array, so the copy into FlagMessageItem's
            // buffer stays inside both arrays.
            if (!IsValidPageBuffer(sPage, nSize)) return false;

            if (m_oMsgList.Count == 0)
            {
                // The index check with zero received pages already allows only page 1, so both
                // tests enforce the same rule.
                if (nCurrentPage != 1) return false;
                if (!IsValidPageIndex(nCurrentPage, nTotalPage, 0)) return false;

                PageInfoItem oPageInfo = new PageInfoItem(nMsgKey, nCurrentPage, nTotalPage, sPage, nSize);
                m_oMsgList.Add(oPageInfo);

                return oPageInfo.Status;
            }
            else
            {
                PageInfoItem oPageInfo = null;

                oPageInfo = getMsgPageInfo(nMsgKey);

                if (oPageInfo == null)
                {
                    // A key not seen before can likewise start only with page 1.
                    if (!IsValidPageIndex(nCurrentPage, nTotalPage, 0)) return false;

                    oPageInfo = new PageInfoItem(nMsgKey, nCurrentPage, nTotalPage, sPage, nSize);
                    m_oMsgList.Add(oPageInfo);
                    return oPageInfo.Status;
                }
                else
                {
                    // With 2 pages stored, page 3 (index 2) passes. Page 4 is rejected with false
                    // and nothing is stored.
                    if (!IsValidPageIndex(nCurrentPage, nTotalPage, oPageInfo.PageList.Count)) return false;

                    oPageInfo.AddPage(nCurrentPage, sPage, nSize);

                    // getMsgPageInfo returns the stored object itself, so this writes the same
                    // reference back into its slot.
                    UpdatePageInfo(oPageInfo);

                    return oPageInfo.Status;
                }
            }
        }

        /// <summary>
        /// Same flow as the byte overload, but the string is stored as given, with no size check.
        /// </summary>
        public Boolean addPacketPage(Int32 nMsgKey, Int32 nCurrentPage, Int32 nTotalPage, String sPage)
        {
            if (m_oMsgList.Count == 0)
            {
                if (nCurrentPage != 1) return false;
                if (!IsValidPageIndex(nCurrentPage, nTotalPage, 0)) return false;

                PageInfoItem oPageInfo = new PageInfoItem(nMsgKey, nCurrentPage, nTotalPage, sPage);
                m_oMsgList.Add(oPageInfo);

                return oPageInfo.Status;
            }
            else
            {
                PageInfoItem oPageInfo = null;

                oPageInfo = getMsgPageInfo(nMsgKey);

                if (oPageInfo == null)
                {
                    if (!IsValidPageIndex(nCurrentPage, nTotalPage, 0)) return false;

                    oPageInfo = new PageInfoItem(nMsgKey, nCurrentPage, nTotalPage, sPage);
                    m_oMsgList.Add(oPageInfo);
                    return oPageInfo.Status;
                }
                else
                {
                    if (!IsValidPageIndex(nCurrentPage, nTotalPage, oPageInfo.PageList.Count)) return false;

                    oPageInfo.AddPage(nCurrentPage, sPage);

                    UpdatePageInfo(oPageInfo);

                    return oPageInfo.Status;
                }
            }
        }

        private static Boolean IsValidPageIndex(Int32 nCurrentPage, Int32 nTotalPage, Int32 nReceivedCount)
        {
            // Accepts page numbers from 1 to nTotalPage whose zero-based index is at most the
            // number already stored, meaning an existing slot or the next one.
            return nCurrentPage >= 1 && nCurrentPage <= nTotalPage && nCurrentPage - 1 <= nReceivedCount;
        }

        private static Boolean IsValidPageBuffer(byte[] sPage, Int32 nSize)
        {
            return sPage != null && nSize <= 2048 && nSize >= 0 && nSize <= sPage.Length;
        }

        public PageInfoItem getMsgPageInfo(Int32 nMsgKey)
        {
            if (m_oMsgList.Count == 0) return null;

            for (Int32 i = 0; i < m_oMsgList.Count; i++)
            {
                PageInfoItem oPageInfo = (PageInfoItem)m_oMsgList[i];
                // Keys are stored as UInt32 and compared after casting back to Int32, which
                // round-trips any Int32 key.
                if ((Int32)oPageInfo.MessageKey == nMsgKey) return oPageInfo;
            }
            return null;
        }

        public void UpdatePageInfo(PageInfoItem oPageInfo)
        {
            for (Int32 i = 0; i < m_oMsgList.Count; i++)
            {
                PageInfoItem pageInfo = (PageInfoItem)m_oMsgList[i];

                if (pageInfo.MessageKey == oPageInfo.MessageKey) m_oMsgList[i] = oPageInfo;
            }
        }

        /// <summary>
        /// Joins string pages in list order and returns an empty string for an unknown key. Works
        /// only for messages added with the string overload.
        /// </summary>
        public String GetMsgComplatePage(Int32 nMsgKey)
        {
            if (m_oMsgList.Count == 0) return "";

            for (Int32 i = 0; i < m_oMsgList.Count; i++)
            {
                PageInfoItem oPageInfo = (PageInfoItem)m_oMsgList[i];

                if ((Int32)oPageInfo.MessageKey == nMsgKey)
                {
                    String sRetMsgContent = "";

                    for (Int32 j = 0; j < oPageInfo.PageList.Count; j++)
                    {
                        sRetMsgContent += (String)oPageInfo.PageList[j];
                    }

                    return sRetMsgContent;
                }
            }

            return "";
        }

        /// <summary>
        /// Works in two passes. The first sums the valid sizes of the matching message's pages; the
        /// second copies each page end to end and decodes the whole buffer as UTF-8, so a character
        /// split across pages still decodes. For example, pages of 2048 and 100 bytes give a
        /// 2148-byte buffer, with the second page starting at offset 2048.
        /// </summary>
        public String GetMsgComplatePageBytes(Int32 nMsgKey)
        {
            if (m_oMsgList.Count == 0) return null;

            Int32 nReturnBufferSize = 0;
            PageInfoItem oPageInfo = null;

            for (Int32 i = 0; i < m_oMsgList.Count; i++)
            {
                oPageInfo = (PageInfoItem)m_oMsgList[i];

                if ((Int32)oPageInfo.MessageKey == nMsgKey)
                {
                    for (Int32 j = 0; j < oPageInfo.PageList.Count; j++)
                    {
                        FlagMessageItem oFlagMessage = (FlagMessageItem)oPageInfo.PageList[j];
                        nReturnBufferSize += oFlagMessage.Size;
                    }
                    break;
                }
            }

            // When no entry matched, oPageInfo holds the last entry examined, so the key is
            // compared again to return null.
            if (oPageInfo == null || (Int32)oPageInfo.MessageKey != nMsgKey) return null;

            byte[] arrRetMsgContent = new byte[nReturnBufferSize];

            Int32 nPointer = 0;
            FlagMessageItem oSubFlagMessage = null;
            for (Int32 j = 0; j < oPageInfo.PageList.Count; j++)
            {
                oSubFlagMessage = (FlagMessageItem)oPageInfo.PageList[j];

                Array.Copy(oSubFlagMessage.Message, 0, arrRetMsgContent, nPointer, oSubFlagMessage.Size);

                nPointer += oSubFlagMessage.Size;
            }

            String strRetMessageContent = Encoding.UTF8.GetString(arrRetMsgContent, 0, nReturnBufferSize);
            
            return strRetMessageContent;
        }

        /// <summary>
        /// Removes the first entry with the key and stops, which is enough because keys are
        /// distinct.
        /// </summary>
        public void RemovePagInfo(Int32 nMsgKey)
        {
            if (m_oMsgList.Count == 0) return;

            for (Int32 i = 0; i < m_oMsgList.Count; i++)
            {
                PageInfoItem pageInfo = (PageInfoItem)m_oMsgList[i];
                if ((Int32)pageInfo.MessageKey == nMsgKey) 
                {
                    m_oMsgList.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
