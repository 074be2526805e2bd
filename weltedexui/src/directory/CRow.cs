/*
 * A table row that also carries an LDAP entry object and a boolean status flag next to its cells,
 * both settable after construction.
 */
using XPTable.Models;
using weltedex.ldap;

namespace weltedex.ui.directory
{
  public class CRow : Row
  {
    private CLdapEntry m_oEntry;
    private bool bStatus = false;

    public CRow(string[] oCells) : base(oCells) {  }
    public CRow(Cell[] oCells) : base(oCells) {  }

    public CLdapEntry Entry
    {
      get { return m_oEntry; }
      set { m_oEntry = value; }
    }

    public bool Status
    {
      get { return bStatus; }
      set { bStatus = value; }
    }
  }
}
