using System.Windows.Forms;

namespace weltedex.ui.events
{
    /* SourceItem extend from ListViewItem, additional members:
     * Key, ObjectItem
     * . Key: internal key used for reference
     * . ObjectItem: attached object value
     */
    public class SourceItem : System.Windows.Forms.ListViewItem
    {
        private object m_oObject;
        private string m_sKey;

        /// <summary>
        /// Leaves Key and ObjectItem null; a row built this way carries no reference to an
        /// underlying item until Key is set, and ObjectItem can never be set afterwards.
        /// </summary>
        public SourceItem()
        {
        }
         /* general constructor
		  * Params:
		  * . texts: column string value
		  * . sKey: internal reference key
		  * . oObject: attached object value
		  */
        public SourceItem(string[] texts, string sKey, object oObject) : base(texts)
        {
            // Key and object are stored as given, null included; no check ties them to the column
            // texts.
            m_sKey = sKey;
            m_oObject = oObject;
        }

        public string Key
        {
            get
            {
                return m_sKey;
            }
            set
            {
                m_sKey = value;
            }
        }

        /// <summary>
        /// Read-only: the attached object is fixed at construction, while Key stays writable.
        /// </summary>
        public object ObjectItem
        {
            get
            {
                return m_oObject;
            }
        }
    }
}
