/*
 * SourceGrid cell that shows the given text and carries a CLdapEntry; Entry can read or replace it
 * without changing the text.
 */
using System.Windows.Forms;
using weltedex.ldap;

using SourceGrid2.Cells.Real;
namespace weltedex.comm
{
    public class EntryCell : Cell
    {
        private CLdapEntry m_oEntry;

        public EntryCell(string text, CLdapEntry oEntry)
            : base(text)
        {
            this.m_oEntry = oEntry;
        }

        public CLdapEntry Entry
        {
            get
            {
                return m_oEntry;
            }
            set
            {
                m_oEntry = value;
            }
        }
    }
}
