/*
 * Extends an XPTable row, built from strings or prebuilt cells, with an upgrade mode, a file name
 * and an after-login update flag that callers read and set alongside the row's cells.
 */
using XPTable.Models;

namespace weltedex.ui.device.prop
{
    /// <summary>
    /// row에 모델명과 버전을 입력하기 위해 row의 cell에 Mode가 추가된 class
    /// </summary>
    public class CModelRow : XPTable.Models.Row
    {
        /// <summary>
        /// These are the values for Mode; the backing field starts at UM_NEW_VERSION (0).
        /// </summary>
        public const int UM_NEW_VERSION = 0;
        public const int UM_OTHER_VERSION = 1;

        private int m_nUpgradeMode = 0;
        public int Mode
        {
            get { return m_nUpgradeMode; }
            set { m_nUpgradeMode = value; }
        }

        private string m_sFileName = "";
        public string Filename
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        /// <summary>
        /// Defaults to true, so every new row is flagged until a caller clears it.
        /// </summary>
        private bool m_bAfterLoginUpdate = true;
        public bool IsAfterLoginUpdate
        {
            get { return m_bAfterLoginUpdate; }
            set { m_bAfterLoginUpdate = value; }
        }

        public CModelRow(string[] oCells)
            : base(oCells)
        { }

        public CModelRow(XPTable.Models.Cell[] oCells)
            : base(oCells)
        { }
    }
}
