/*
 * Holds one entry of an FTP listing as a name plus a directory-or-file kind, both settable after
 * construction.
 */
namespace weltedex.share
{
    public class FTPListItem
    {
        private string m_sName = string.Empty;
        /// <summary>
        /// An item made with the parameterless constructor starts as a file with an empty name
        /// until its properties are set.
        /// </summary>
        private FTPListItemTypes m_enType = FTPListItemTypes.file;

        public FTPListItem() { }

        public FTPListItem(string sName, FTPListItemTypes enType)
        {
            m_sName = sName;
            m_enType = enType;
        }

        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public FTPListItemTypes DirType
        {
            get { return m_enType; }
            set { m_enType = value; }
        }
    }

    public enum FTPListItemTypes
    {
        directory = 0,
        file = 1
    }
}
