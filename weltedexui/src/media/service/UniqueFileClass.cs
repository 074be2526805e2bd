using System.Collections;

namespace weltedex.ui.media.service
{
    /// <summary>
    /// 唯一文件记录
    /// </summary>
    public class UniqueFileClass
    {
        /// <summary>
        /// 唯一文件编号
        /// </summary>
        private string m_sFileId;
        /// <summary>
        /// 文件名
        /// </summary>
        private string m_sFileName;
        /// <summary>
        /// 文件路径
        /// </summary>
        private string m_sPath;
        /// <summary>
        /// 编码
        /// </summary>
        private string m_sCodec;
        /// <summary>
        /// 服务器类型
        /// </summary>
        private string m_sServerType;

        /// <summary>
        /// 在呆该文件的服务器列表
        /// 服务器IP、服务器文件编码
        /// </summary>
        private Hashtable m_oServerList = new Hashtable();
               
        /// <summary>
        /// 唯一文件记录实体
        /// </summary>
        /// <param name="sFileId">文件编号</param>
        /// <param name="sFileName">文件名</param>
        /// <param name="sPath">文件路径</param>
        /// <param name="sCodec">编码</param>
        /// <param name="sServerType">服务器类型</param>
        public UniqueFileClass(string sFileId, string sFileName, string sPath, string sCodec,string sServerType)
        {
            // Values are stored as given, with no check for null, empty or duplicate identifiers.
            // Any validation must happen before construction.
            m_sFileId = sFileId;
            m_sFileName = sFileName;
            m_sPath = sPath;
            m_sCodec = sCodec;
            m_sServerType = sServerType;
        }


        #region 属性
        /// <summary>
        /// 文件编号
        /// </summary>
        public string FileId
        {
            get { return m_sFileId; }
            // Changing the identifier here does not update any collection that already holds this
            // record under its old identifier.
            set { m_sFileId = value; }
        }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string Path
        {
            get { return m_sPath; }
            set { m_sPath = value; }
        }
        /// <summary>
        /// 编码
        /// </summary>
        public string Codec
        {
            get { return m_sCodec; }
            set { m_sCodec = value; }
        }
        /// <summary>
        /// 服务器类型
        /// </summary>
        public string ServerType
        {
            get { return m_sServerType; }
            set { m_sServerType = value; }
        }
        /// <summary>
        /// 服务器IP列表
        /// </summary>
        public Hashtable ServerList
        {
            // The live table is returned, not a copy, so adding or removing servers through this
            // property changes this record directly. Hashtable is untyped, so keys and values are
            // plain objects and callers must cast them back.
            get { return m_oServerList; }
            // The whole table is replaced, and null is accepted. A later read then returns null,
            // so callers that enumerate it must check first.
            set { m_oServerList = value; }
        }

        #endregion
    }
}
