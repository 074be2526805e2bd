/*
 * Orders ListView rows by the text of one subitem column, for use as a ListView sorter. Column
 * picks the column, bNumeric switches to 64-bit integer comparison, and SortingType sets the
 * direction, with None treated like Ascending and Descending negating the result.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace weltedex.comm
{
    public class ListViewItemComparer : IComparer
    {
        private int m_nCol;
        private bool m_bNumeric;
        private SortOrder m_oSortingType;

        /// <summary>
        /// Both constructors start in text mode with no sort order, which Compare treats as
        /// ascending.
        /// </summary>
        public ListViewItemComparer()
        {
            m_nCol = 0;
            this.bNumeric = false;
            this.SortingType = SortOrder.None;
        }

        public ListViewItemComparer(int column)
        {
            m_nCol = column;
            this.bNumeric = false;
            this.SortingType = SortOrder.None;
        }

        public int Compare(object x, object y)
        {
            if (m_bNumeric)
            {
                if ((SortingType == SortOrder.None) || (SortingType == SortOrder.Ascending))
                {
                    try
                    {
                        // Example: "10" and "9" compare as 10 > 9 numerically, while as text "10"
                        // sorts before "9"; if either cell is not an integer, that pair falls back
                        // to text comparison, so a mixed column is ordered partly by number and
                        // partly by text.
                        return Convert.ToInt64(((ListViewItem)x).SubItems[m_nCol].Text).CompareTo(Convert.ToInt64(((ListViewItem)y).SubItems[m_nCol].Text));
                    }
                    catch (Exception e)
                    {
                        return String.Compare(((ListViewItem)x).SubItems[m_nCol].Text, ((ListViewItem)y).SubItems[m_nCol].Text);
                    }
                }
                else
                {
                    try
                    {
                        return -(Convert.ToInt64(((ListViewItem)x).SubItems[m_nCol].Text).CompareTo(Convert.ToInt64(((ListViewItem)y).SubItems[m_nCol].Text)));
                    }
                    catch (Exception e)
                    {
                        return -String.Compare(((ListViewItem)x).SubItems[m_nCol].Text, ((ListViewItem)y).SubItems[m_nCol].Text);
                    }
                }
            }
            else
            {
                if ((SortingType == SortOrder.None) || (SortingType == SortOrder.Ascending))
                {
                    return String.Compare(((ListViewItem)x).SubItems[m_nCol].Text, ((ListViewItem)y).SubItems[m_nCol].Text);
                }
                else
                {
                    return -String.Compare(((ListViewItem)x).SubItems[m_nCol].Text, ((ListViewItem)y).SubItems[m_nCol].Text);
                }
            }
        }

        /// <summary>
        /// Write-only; the current mode cannot be read back.
        /// </summary>
        public bool bNumeric
        {
            set { m_bNumeric = value; }
        }

        public SortOrder SortingType
        {
            get
            {
                return m_oSortingType;
            }
            set
            {
                m_oSortingType = value;
            }
        }
        
        /// <summary>
        /// An index beyond a row's subitems makes Compare throw; in numeric mode the text fallback
        /// in the catch throws the same way.
        /// </summary>
        public int Column
        {
            get
            {
                return m_nCol;
            }
            set
            {
                m_nCol = value;
            }
        }
    }
}
