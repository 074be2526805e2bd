/*
 * FormType members take 1 through 4, counting up from its first explicit value; ItemType sets
 * itNone to 0.
 */
using Npgsql;
using System.Windows.Forms;
using cdr.comm;

namespace cdr.comm
{
    #region 각 질의 화면에서 ( 4 )
    // 각 질의 화면에서 활용.
    public enum FormType { frmCallUsage = 1, frmNumberOfCall, frmInCompletionCall, frmRanking };
    public enum ItemType { itNone=0, itLocation=1, itTerminal=2 };
    #endregion
}
