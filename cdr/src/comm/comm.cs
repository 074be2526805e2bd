/*
 * Declares enumerations for user level, model type, database type and storage type, plus an
 * interface whose single method takes no arguments.
 */
using System.Windows.Forms;

using Npgsql;


namespace cdr.comm
{
    #region frmMain( 1 )
    public enum UserLevel { ulAdmin, ulOperator, ulMonitor };

    interface IUserLevel
    {
        void levelControl();
    }

    /// <summary>
    /// Each member's value, 0 through 7, is set explicitly, so reordering members keeps their
    /// numbers.
    /// </summary>
    public enum ModelType
    {
        // 단말 타입
        mtIpPhone = 0,
        mtGateway = 1,
        mtMcu = 2,
        mtCallManager = 3,
        mtPresence = 4,

        mtMedia = 5,
        mtUms = 6,

        mtRtpProxy = 7
    };

    public enum DatabaseType { dtPostgres, dtSQLite };

    public enum SystemStorageType { stHdd, stFlash, stNandFlash, stLinuxHdd, stFlashAndUsb };
    #endregion
}
