/*
 * Creates or edits an address pool entry in the LDAP directory and assigns address entries to it
 * through their cmatAddrPoolId attribute. The add-mode constructor fills the three cluster combos
 * with "N/A" at index 0, loads the partition map and sets up the filter box. The edit-mode
 * constructor chains to it, then reads the pool entry and its current addresses. Filter searches
 * fill the left list, and the user moves rows to the right list. On OK the pool entry is written
 * first, then new addresses are pointed at the pool and removed ones are reassigned. Defining
 * TRACE keeps the Trace.WriteLine counts in btnOk_Click active.
 */
#define TRACE

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.services.rtpproxy;
using weltedex.ui.services.rtpproxy.props;
using weltedex.ui.ums.system;
using weltedex.ui.ums.system.prop;
using weltedex.ui.search;

namespace weltedex.ui.media.system.Prop
{
    /// <summary>
    /// One form serves both add and edit. m_oContentType, set by the choice of constructor, decides
    /// whether OK creates a new entry or modifies the one at m_sCurrentPath. It also decides
    /// whether emptied fields become LDAP deletes.
    /// </summary>
    public class AddressPoolPropertiesFrm : Form
    {
        ListViewItemComparer m_oComparer = new ListViewItemComparer();
        /// <summary>
        /// The parent dialog whose list shows the pools. It may be null, and then OK writes to the
        /// directory without touching any parent list.
        /// </summary>
        private AddressPoolFrm m_oFrame;
        /// <summary>
        /// Stays ctAdd unless the edit constructor switches it. btnOk_Click and
        /// Common.isUpdateAttribute both read it.
        /// </summary>
        private ContentType m_oContentType = ContentType.ctAdd;
        /// <summary>
        /// Holds the DN of the pool being edited, and stays empty in add mode. btnOk_Click passes
        /// it to setPropertyMultiValue.
        /// </summary>
        private string m_sCurrentPath = "";
        /// <summary>
        /// Holds the pool's cmatTag. In edit mode it is read from the entry. In add mode it is set
        /// only after createCommonEntry succeeds. btnOk_Click writes it into each added address's
        /// cmatAddrPoolId.
        /// </summary>
        private string m_sCurrentId = "";
        private string m_sOldMsList = "";
        private string m_sOldName = "";
        /// <summary>
        /// Its DS, cast to DServer, supplies the Ldap connection that every read and write in this
        /// form goes through.
        /// </summary>
        private MenuNode m_oServerNode;
        private Hashtable m_oPartitionHash;
        private string m_sCLI_Id;
        /// <summary>
        /// Holds the sort direction of the left search list. It starts at SortOrder.None, so the
        /// first sort of that list is ascending.
        /// </summary>
        private SortOrder m_oLeftSorting;
        /// <summary>
        /// Holds the sort direction of the right list of the pool's addresses, kept apart from the
        /// left list's direction.
        /// </summary>
        private SortOrder m_oRightSorting;

        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private weltedex.share.control.CComboBox cbMsPref;
        private Label label3;
        private weltedex.share.control.CTextBox tbDescription;
        private Label label2;
        private weltedex.share.control.CTextBox tbName;
        private Label label1;
        private Button btnOk;
        private Button btnCancel;
        private RibbonStyle.RibbonMenuButton btnAdd;
        private RibbonStyle.RibbonMenuButton btnDelete;
        /// <summary>
        /// The right list holds the addresses that belong to the pool. btnOk_Click reads its
        /// NewItems and RemoveItems to decide which address entries to rewrite.
        /// </summary>
        private weltedex.share.control.CListView m_lvSelectedPhoneNumber;
        private ColumnHeader m_ColSelectAddress;
        /// <summary>
        /// The left list holds search results from LoadPhoneNumberList. btnAdd_Click copies its
        /// selected rows to the right list.
        /// </summary>
        private weltedex.share.control.CListView m_lvPhoneAddress;
        private ColumnHeader m_ColAddress;
        private Label label4;
        private Label label5;
        private LinkLabel llMsPref;
        private FilterBox m_oFilterBox;
        private ColumnHeader m_ColPartition;
        private ColumnHeader m_ColSelectPartition;
        private weltedex.share.control.CComboBox cbUMSPref;
        private Label label6;
        private LinkLabel llUMSPref;
        private LinkLabel llRTPProxyPref;
        private weltedex.share.control.CComboBox cbRTPProxyPref;
        private Label label7;

        /// <summary>
        /// Add mode. The loaders and the filter box use controls created by InitializeComponent, so
        /// it must run first.
        /// </summary>
        public AddressPoolPropertiesFrm(AddressPoolFrm oFrame, MenuNode oServerNode)
        {
            // Any exception here leaves the constructor, so the caller gets no form.
            try
            {
                m_oFrame = oFrame;
                m_oServerNode = oServerNode;

                InitializeComponent();

                // Each loader adds "N/A" and then one entry per cluster found. If its search
                // fails, it shows the message and calls TimeoutRestart, and construction still
                // continues.
                LoadMsPreferenceList();
                LoadUMSPreferenceList();
                LoadRTPProxyPreferenceList();

                // The edit constructor runs after this body and replaces this title.
                this.Text = "Add Address Pool";

                // Setting index 0 in the loaders already raised the change events. This call
                // refreshes the Edit links once more, now that all combos are filled.
                changedAllCombo();

                // Maps a partition id to its display name for the Partition column in both address
                // lists.
                m_oPartitionHash = Common.GetPartitionList(((DServer)m_oServerNode.DS).Ldap);

                // Search results from the filter box come back through OnFilterEvent, which calls
                // LoadPhoneNumberList.
                m_oFilterBox.InitFilter(m_oServerNode, 4);
                m_lvSelectedPhoneNumber.addedItems();
                m_lvSelectedPhoneNumber.IsSubItemNotChanged = true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Edit mode. The chained constructor has already loaded the combos with index 0 selected
        /// and applied the Edit-link states. This constructor then reads the pool entry at sPath.
        /// </summary>
        public AddressPoolPropertiesFrm(AddressPoolFrm oFrame, MenuNode oServerNode, string sPath)
            : this(oFrame, oServerNode)
        {
            // From here on btnOk_Click takes the modify path, and emptied fields or "N/A"
            // selections turn into attribute deletes.
            m_oContentType = ContentType.ctModify;
            // This DN is read below and is also the target of setPropertyMultiValue when OK is
            // pressed.
            m_sCurrentPath = sPath;
            // Replaces the "Add Address Pool" title that the chained constructor set.
            this.Text = "Address Pool Properties";

            try
            {
                // getProperty gives a table of attribute name to CAttribute. cmatTag and cn are
                // read without a ContainsKey check, so an entry lacking either makes the cast
                // yield null, and the constructor throws.
                Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

                // cmatTag is the pool id that its addresses store in cmatAddrPoolId.
                m_sCurrentId = ((CAttribute)oHash["cmatTag"]).Value;
                tbName.Text = ((CAttribute)oHash["cn"]).Value;
                // The description is optional. Without it tbDescription keeps the empty text from
                // the designer.
                if (oHash.ContainsKey("description"))
                {
                    tbDescription.Text = ((CAttribute)oHash["description"]).Value;
                }

                // These two locals are reused by all three cluster lookups below.
                int nPrefId;
                ListObject oListObj;
                // A stored cluster id with no matching combo entry leaves "N/A" selected. Saving
                // unchanged then removes nothing, because only changed controls are written.
                if (oHash.ContainsKey("cmatMediaClusterId"))
                {
                    // Int32.Parse throws on a non-numeric value, which aborts the constructor. For
                    // example, a stored "12" with combo entries N/A(-1), A(5), B(12) selects index
                    // 2.
                    nPrefId = Int32.Parse(((CAttribute)oHash["cmatMediaClusterId"]).Value);
                    // This is a linear scan by ListObject id. The first match wins, and the loop
                    // stops there.
                    for (int i = 0; i < cbMsPref.Items.Count; i++)
                    {
                        oListObj = (ListObject)cbMsPref.Items[i];
                        if (oListObj.GetId() == nPrefId)
                        {
                            cbMsPref.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // This is the same lookup for the unified messaging cluster, against ids loaded
                // from umatTag.
                if (oHash.ContainsKey("cmatUMSClusterId"))
                {
                    nPrefId = Int32.Parse(((CAttribute)oHash["cmatUMSClusterId"]).Value);
                    for (int i = 0; i < cbUMSPref.Items.Count; i++)
                    {
                        oListObj = (ListObject)cbUMSPref.Items[i];
                        if (oListObj.GetId() == nPrefId)
                        {
                            cbUMSPref.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // This is the same lookup for the RTP proxy cluster, against ids loaded from
                // apatTag.
                if (oHash.ContainsKey("cmatRtpProxyClusterId"))
                {
                    nPrefId = Int32.Parse(((CAttribute)oHash["cmatRtpProxyClusterId"]).Value);
                    for (int i = 0; i < cbRTPProxyPref.Items.Count; i++)
                    {
                        oListObj = (ListObject)cbRTPProxyPref.Items[i];
                        if (oListObj.GetId() == nPrefId)
                        {
                            cbRTPProxyPref.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // Selections made here by index raise the change events, but the links are
                // refreshed explicitly after all three combos are set.
                changedAllCombo();
                // Adds one right-list row for each address already assigned to this pool.
                LoadAddressList(m_sCurrentId);
                // Called again now that the pool's current addresses are in the list. The base
                // constructor made its call while the list was still empty.
                m_lvSelectedPhoneNumber.addedItems();
                m_lvSelectedPhoneNumber.IsSubItemNotChanged = true;
                // Done after m_sCurrentId has been read from the entry, so the filter box gets the
                // pool's tag.
                m_oFilterBox.SetAddressPoolId(m_sCurrentId);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Fills the right-hand list with every address whose cmatAddrPoolId equals the given pool
        /// tag. Each row's Id is the address's cmatTag, the key IsRegPhoneNumber later matches on.
        /// </summary>
        private void LoadAddressList(string sAddressPoolId)
        {
            // Exceptions are rethrown to the edit constructor, which also rethrows.
            try
            {
                int nTag = 0;
                string sAddressString = "";
                // The pool id goes straight into the LDAP filter, so a tag of 7 gives
                // "(&(cmatAddrPoolId=7)(objectClass=cmocAddress))".
                string sFilter = "(&(cmatAddrPoolId=" + sAddressPoolId + ")(objectClass=cmocAddress))";
                // The base DN comes from Common.PATH_ADDRESSES, the same base that
                // LoadPhoneNumberList searches.
                ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
                for (int i = 0; i < oArrayList.Count; i++)
                {
                    CLdapEntry oCLdapEntry = (CLdapEntry)oArrayList[i];
                    // Both cmatTag and cmatAddressString must be present. cmatTag must also parse
                    // as an integer, so for example "42" becomes Id "42".
                    nTag = Int32.Parse(((CAttribute)oCLdapEntry.Attributes["cmatTag"]).Value);
                    sAddressString = ((CAttribute)oCLdapEntry.Attributes["cmatAddressString"]).Value;

                    // The two strings fill the Address and Partition columns of the right list, in
                    // that order.
                    string[] sItems = new string[2];
                    sItems[0] = sAddressString;
                    sItems[1] = "";
                    // The partition column stays empty when the address has no partition or its id
                    // is missing from m_oPartitionHash.
                    if (oCLdapEntry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        string sPartitionId = ((CAttribute)oCLdapEntry.Attributes["cmatPartitionId"]).Value;
                        if (m_oPartitionHash.ContainsKey(sPartitionId))
                            sItems[1] = m_oPartitionHash[sPartitionId].ToString();
                    }
                    // The row keeps the directory entry, so btnOk_Click can later take its DN and
                    // its current cmatAddrPoolId value.
                    MnmItem oItem = new MnmItem(sItems, oCLdapEntry);
                    oItem.Id = nTag.ToString();
                    // The list is not cleared first. The only caller is the edit constructor, and
                    // the list is still empty when it runs.
                    m_lvSelectedPhoneNumber.Items.Add(oItem);
                }

                // The sort direction starts at None, so this first sort is ascending by address.
                SortingList(m_lvSelectedPhoneNumber, 0);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Each call flips the stored direction for that list. None or Descending sorts Ascending,
        /// Ascending sorts Descending. The selected list and the search list keep separate
        /// directions, so clicking a header twice reverses the order.
        /// </summary>
        private void SortingList(ListView oListView, int nCol)
        {
            // A new comparer is made for each call, so only the column clicked last decides the
            // order.
            ListViewItemComparer oSorter = new ListViewItemComparer(nCol);
            SortOrder oSortOrder;
            // The lists are told apart by reference. Any list other than the right one uses and
            // updates the left direction.
            if (oListView == m_lvSelectedPhoneNumber)
            {
                oSortOrder = m_oRightSorting;
            }
            else
            {
                oSortOrder = m_oLeftSorting;
            }

            // A trace of the right list: None sorts ascending and stores Ascending, the next call
            // sorts descending and stores Descending, and the call after that sorts ascending
            // again.
            switch (oSortOrder)
            {
                case SortOrder.Ascending:
                    oSorter.SortingType = SortOrder.Descending;
                    oListView.ListViewItemSorter = oSorter;
                    oListView.Sort();

                    if (oListView == m_lvSelectedPhoneNumber)
                    {
                        m_oRightSorting = SortOrder.Descending;
                    }
                    else
                    {
                        m_oLeftSorting = SortOrder.Descending;
                    }
                    break;
                case SortOrder.None:
                case SortOrder.Descending:
                    // None and Descending share this branch. Because LoadPhoneNumberList also
                    // calls this method, the first search shows ascending results and the second
                    // search shows descending ones.
                    oSorter.SortingType = SortOrder.Ascending;
                    oListView.ListViewItemSorter = oSorter;
                    oListView.Sort();

                    if (oListView == m_lvSelectedPhoneNumber)
                    {
                        m_oRightSorting = SortOrder.Ascending;
                    }
                    else
                    {
                        m_oLeftSorting = SortOrder.Ascending;
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry 0 is always the "N/A" placeholder with id -1. btnOk_Click relies on this, because
        /// SelectedIndex &gt; 0 there means a real cluster was chosen.
        /// </summary>
        private void LoadMsPreferenceList()
        {
            try
            {
                // This placeholder must go in before any real cluster, because btnOk_Click treats
                // SelectedIndex 0 as "no cluster".
                this.cbMsPref.Items.Add(new ListObject(-1, "N/A"));
                // Lists every media cluster entry under the media preference base.
                ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=mdocMediaCluster)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));
                for (int i = 0; i < oArrayList.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oArrayList[i];
                    // mdatTag must parse as an integer. It becomes the ListObject id that
                    // btnOk_Click writes to cmatMediaClusterId. The entry is kept so the Edit link
                    // can open its DN.
                    int tag = Int32.Parse(((CAttribute)oEntry.Attributes["mdatTag"]).Value);
                    string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    this.cbMsPref.Items.Add(new ListObject(tag, name, oEntry));
                }
            }
            catch (Exception ee)
            {
                // Entries added before the failure stay in the combo after "N/A".
                System.Windows.Forms.MessageBox.Show(ee.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
            }

            // This runs even when the search fails, so the combo always starts on "N/A".
            this.cbMsPref.SelectedIndex = 0;
        }

        /// <summary>
        /// Follows the same pattern as LoadMsPreferenceList, for mail cluster entries keyed by
        /// umatTag. The selected id is written to cmatUMSClusterId.
        /// </summary>
        private void LoadUMSPreferenceList()
        {
            try
            {
                cbUMSPref.Items.Add(new ListObject(-1, "N/A"));
                ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=umocMailCluster)", Common.GetSearchBaseDnText(Common.PATH_UMS_PREFERENCE));
                for (int i = 0; i < oArrayList.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oArrayList[i];
                    int tag = Int32.Parse(((CAttribute)oEntry.Attributes["umatTag"]).Value);
                    string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    cbUMSPref.Items.Add(new ListObject(tag, name, oEntry));                    
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
            }

            // Runs after the catch as well, so the combo starts on "N/A" even when the search
            // fails.
            cbUMSPref.SelectedIndex = 0;
        }

        /// <summary>
        /// Follows the same pattern for RTP proxy preference entries keyed by apatTag. The selected
        /// id is written to cmatRtpProxyClusterId.
        /// </summary>
        private void LoadRTPProxyPreferenceList()
        {
            try
            {
                cbRTPProxyPref.Items.Add(new ListObject(-1, "N/A"));
                ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocPreference)", Common.GetSearchBaseDnText(Common.PATH_RTP_PROXY_CLUSTER));
                for (int i = 0; i < oArrayList.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oArrayList[i];
                    int tag = Int32.Parse(((CAttribute)oEntry.Attributes["apatTag"]).Value);
                    string name = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    cbRTPProxyPref.Items.Add(new ListObject(tag, name, oEntry));
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
            }

            // Runs after the catch as well, so the combo always starts on "N/A".
            cbRTPProxyPref.SelectedIndex = 0;
        }

        /// <summary>
        /// Brings the Edit links in line with the current selections. Both handlers ignore their
        /// arguments, so null is passed.
        /// </summary>
        private void changedAllCombo()
        {
            cbMsPref_SelectedIndexChanged(null, null);
            cbUMSPref_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Raised by the combo and also called directly from changedAllCombo with null arguments.
        /// For that reason it reads only cbMsPref itself.
        /// </summary>
        private void cbMsPref_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject oListObj = (ListObject)cbMsPref.SelectedItem;
            // The Edit link is enabled only for a real cluster. It stays disabled for null, for
            // the -1 "N/A" entry and for id 0.
            if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
            {
                llMsPref.Enabled = true;
            }
            else
            {
                llMsPref.Enabled = false;
            }
        }

        private bool isValidate()
        {
            if (tbName.Text.Length == 0)
            {
                tbName.Focus();
                MessageBox.Show(this, "Please enter to address pool.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (m_lvSelectedPhoneNumber.Items.Count == 0)
            {
                MessageBox.Show(this, "Please select to address.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tabControl1.SelectedTab = tabPage2;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the pool entry first and then the address reassignments. The address loop needs
        /// m_sCurrentId, which is only known for a new pool after its entry has been created.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Any exception from the writes below lands in the catch. That keeps the dialog open,
            // but writes that already succeeded stay in the directory.
            try
            {
                // Only the name is checked. An empty address list passes.
                if (IsValidateInputField())
                {
                    // If no control has changed, the dialog closes without writing anything.
                    if (!Common.isChangedControl(this))
                    {
                        // DialogResult is still OK from the button, so the caller sees OK even
                        // though nothing was written.
                        this.Close();
                        return;
                    }

                    // Collects only the attributes to write for the pool entry, keyed by LDAP
                    // attribute name.
                    Hashtable oHash = new Hashtable();

                    if (Common.isUpdateAttribute(m_oContentType, tbName))
                    {
                        oHash.Add("cn", new CAttribute("cn", tbName.Text, true));
                    }

                    // An empty description is left out when adding. When modifying, it becomes an
                    // LDAP delete of the attribute.
                    if (Common.isUpdateAttribute(m_oContentType, tbDescription))
                    {
                        // For example, when editing a pool and clearing its description, a delete
                        // is queued. When adding with an empty description, nothing is added.
                        if (tbDescription.Text.Length > 0)
                        {
                            oHash.Add("description", new CAttribute("description", tbDescription.Text, false));
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            oHash.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
                        }
                    }
                    // Selecting "N/A" (index 0) removes the cluster reference from an existing
                    // pool. A new pool simply omits the attribute.
                    if (Common.isUpdateAttribute(m_oContentType, cbMsPref))
                    {
                        // Index 0 is "N/A", so any positive index is a real cluster. Its id goes
                        // out as a decimal string.
                        if (cbMsPref.SelectedIndex > 0)
                        {
                            oHash.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", ((ListObject)cbMsPref.SelectedItem).GetId().ToString(), false));
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            oHash.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", LdapModificationType.amtDelete));
                        }
                    }
                    if (Common.isUpdateAttribute(m_oContentType, cbUMSPref))
                    {
                        if (cbUMSPref.SelectedIndex > 0)
                        {
                            oHash.Add("cmatUMSClusterId", new CAttribute("cmatUMSClusterId", ((ListObject)cbUMSPref.SelectedItem).GetId().ToString(), false));
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            oHash.Add("cmatUMSClusterId", new CAttribute("cmatUMSClusterId", LdapModificationType.amtDelete));
                        }
                    }
                    if (Common.isUpdateAttribute(m_oContentType, cbRTPProxyPref))
                    {
                        if (cbRTPProxyPref.SelectedIndex > 0)
                        {
                            oHash.Add("cmatRtpProxyClusterId", new CAttribute("cmatRtpProxyClusterId", ((ListObject)cbRTPProxyPref.SelectedItem).GetId().ToString(), false));
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            oHash.Add("cmatRtpProxyClusterId", new CAttribute("cmatRtpProxyClusterId", LdapModificationType.amtDelete));
                        }
                    }
                    
                    // Creating the entry must come before the address loops, because they need the
                    // new tag in m_sCurrentId.
                    if (m_oContentType == ContentType.ctAdd)
                    {
                        // The new pool's cmatTag comes from getUid over the existing cmatTag
                        // values under the address-pool base. It also names the entry.
                        string sNewUID = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL), "(cmatTag=*)", "cmatTag");
                        oHash.Add("cmatTag", new CAttribute("cmatTag", sNewUID, true));

                        // createCommonEntry returns the created entry, which is attached to the
                        // new row in the parent list.
                        CLdapEntry oCLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL), "cmatTag", sNewUID, "cmocAddressPool", oHash);

                        // From here on, the address loops below use the tag of the newly created
                        // pool.
                        m_sCurrentId = sNewUID;
                        m_sCLI_Id = m_sCurrentId;

                        // Without a parent form, no list row is added.
                        if (m_oFrame != null)
                        {
                            string[] sItems = new string[3];
                            // The first column of the parent list is a running row number, so with
                            // 4 rows the new one gets "5".
                            sItems[0] = "" + (m_oFrame.GetLvControl().Items.Count + 1);
                            sItems[1] = tbName.Text;
                            sItems[2] = tbDescription.Text;

                            m_oFrame.GetLvControl().Items.Add(new MnmItem(sItems, oCLdapEntry));
                        }
                    }
                    else
                    {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oHash);
                        if (m_oFrame != null)
                        {
                            // Assumes the pool being edited is the first selected row in the
                            // parent list. Name and description are refreshed in place there.
                            MnmItem oItem = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
                            m_sCLI_Id = ((CAttribute)oItem.Entry.Attributes["cmatTag"]).Value;
                            // SubItems 1 and 2 are the name and description columns, matching the
                            // three-column row built in the add branch.
                            oItem.SubItems[1].Text = tbName.Text;
                            oItem.SubItems[2].Text = tbDescription.Text;
                        }
                    }

                    // Every newly added address is pointed at this pool through cmatAddrPoolId.
                    Hashtable oHash2 = new Hashtable();
                    // One attribute table is shared by all new addresses, because each of them
                    // gets the same pool tag.
                    oHash2.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", m_sCurrentId, false));
                    ArrayList oNewItems = m_lvSelectedPhoneNumber.NewItems;
                    // This and the matching remove count are written only because TRACE is defined
                    // at the top.
                    Trace.WriteLine("######## oNewItems.Count : " + oNewItems.Count);
                    // One directory write per new address. If one fails, the ones before it are
                    // already assigned.
                    for (int i = 0; i < oNewItems.Count; i++)
                    {
                        MnmItem oItem = (MnmItem)oNewItems[i];
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oItem.Entry.getDn(), oHash2);
                    }

                    // Removed addresses go back to pool id "1". The old cmatAddrPoolId value is
                    // removed first, and then "1" is set.
                    oHash2.Clear();
                    oHash2.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", "1", false));
                    // These are the rows taken off the right list since its addedItems() call.
                    ArrayList oRemoveItems = m_lvSelectedPhoneNumber.RemoveItems;
                    Trace.WriteLine("######## oRemoveItems.Count : " + oRemoveItems.Count);
                    for (int i = 0; i < oRemoveItems.Count; i++)
                    {
                        // The check runs against the right list as it is now, when OK is pressed.
                        MnmItem oItem = (MnmItem)oRemoveItems[i];
                        // An address that was removed and then added back is still in the list, so
                        // it is not reassigned.
                        if (!IsRegPhoneNumber(oItem.Id))
                        {
                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oItem.Entry.getDn(), "cmatAddrPoolId", ((CAttribute)oItem.Entry.Attributes["cmatAddrPoolId"]).Value);
                            ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oItem.Entry.getDn(), oHash2);
                        }
                    }

                    // Reached only when every write has succeeded.
                    this.Close();
                }
                else
                {
                    // btnOk has DialogResult OK. Resetting to None keeps the modal dialog open so
                    // the user can correct the name.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }
            }
            catch (Exception ee)
            {
                // This also resets to None, so an error does not close the dialog. The message is
                // shown, and TimeoutRestart gets the same text.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                System.Windows.Forms.MessageBox.Show(ee.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
            }
        }

        /// <summary>
        /// Called by btnOk_Click. Requires a non-empty name without the listed special characters.
        /// An empty address list is not rejected here.
        /// </summary>
        private bool IsValidateInputField()
        {
            if (tbName.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter to address pool name.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbName.Focus();
                return false;
            }

            // Unlike the empty-name case, focus is not moved to tbName here.
            if (Common.IsSpecificChar(tbName.Text))
            {
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a cluster profile!", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// e.Filter is used as the LDAP filter string for the address search.
        /// </summary>
        private void m_oFilterBox_OnFilterEvent(FilterEvent e)
        {
            LoadPhoneNumberList(e.Filter);
        }

        /// <summary>
        /// Replaces the left-hand search results with the entries matching the filter from the
        /// filter box. Errors are shown but not rethrown, so the dialog stays open.
        /// </summary>
        private void LoadPhoneNumberList(string sFilter)
        {
            try
            {
                string sId = "";
                string sPartitionDN = "";
                // Clearing first makes each search replace the earlier results instead of adding
                // to them.
                m_lvPhoneAddress.Items.Clear();
                ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
                for (int i = 0; i < oArrayList.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oArrayList[i];
                    string[] sItems = new string[2];
                    // These are reset on each pass so an entry without a partition does not
                    // inherit the previous entry's partition.
                    sId = "";
                    sPartitionDN = "";
                    // cmatTag is required, and it is used as stored, without parsing, as the row
                    // Id.
                    sId = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
                    sItems[0] = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
                    
                    if (oEntry.Attributes.ContainsKey("cmatPartitionId")) 
                    {
                        sPartitionDN = ((CAttribute)oEntry.Attributes["cmatPartitionId"]).Value;
                        if (m_oPartitionHash.ContainsKey(sPartitionDN))
                            sItems[1] = m_oPartitionHash[sPartitionDN].ToString();
                    }

                    // As in LoadAddressList, the row keeps its directory entry, so the copy made
                    // by btnAdd_Click can reuse it.
                    MnmItem oItem = new MnmItem(sItems, oEntry);
                    oItem.Id = sId;

                    m_lvPhoneAddress.Items.Add(oItem);
                }

                // Sorts by address column 0, and flips the left-list direction each time a search
                // runs.
                SortingList(m_lvPhoneAddress, 0);
            }
            catch (Exception e)
            {
                // The error is written to the debug view as well as shown. The list stays cleared
                // or partly filled.
                weltedex.debug.DebugView.Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Compares by cmatTag id rather than by display text, so the same address cannot be listed
        /// twice even if it appears in different search results.
        /// </summary>
        private bool IsRegPhoneNumber(string sId)
        {
            // This is a linear scan over the right list, so btnAdd_Click costs one scan per
            // selected row. For example, Id "42" matches only a row whose Id string is exactly
            // "42".
            for (int i = 0; i < m_lvSelectedPhoneNumber.Items.Count; i++)
            {
                MnmItem oItem = (MnmItem)m_lvSelectedPhoneNumber.Items[i];
                if (oItem.Id.CompareTo(sId) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Also wired to DoubleClick on the left list, so double-clicking a result adds the
        /// selected rows.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // With nothing selected, only a warning is shown.
            if (m_lvPhoneAddress.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Select phone number.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                for (int i = 0; i < m_lvPhoneAddress.SelectedItems.Count; i++)
                {
                    MnmItem tempItem = (MnmItem)m_lvPhoneAddress.SelectedItems[i];
                    // Duplicates are reported one by one. The remaining selected items are still
                    // added.
                    if (IsRegPhoneNumber(tempItem.Id))
                    {
                        MessageBox.Show(this, "Already phone number("+tempItem.Text+") registered.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    } 
                    else
                    {
                        string[] sItems = new string[2];
                        // Index 0 holds the address text, and index 1 holds the partition name
                        // shown in the left list.
                        sItems[0] = tempItem.SubItems[0].Text;
                        sItems[1] = tempItem.SubItems[1].Text;
                        // A new item is created because a ListViewItem can belong to only one
                        // ListView. It shares the same directory entry and Id.
                        MnmItem oItem = new MnmItem(sItems, tempItem.Entry);
                        oItem.Id = tempItem.Id;

                        m_lvSelectedPhoneNumber.Items.Add(oItem);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Also wired to DoubleClick on the right list. Nothing is written to the directory until
        /// OK.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (m_lvSelectedPhoneNumber.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Select user phone number.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Removing an item changes SelectedItems, so the loop always takes index 0 until
                // the selection is empty.
                while (m_lvSelectedPhoneNumber.SelectedItems.Count != 0)
                {
                    // This is always index 0, because removing the row also drops it from
                    // SelectedItems.
                    MnmItem item = (MnmItem)m_lvSelectedPhoneNumber.SelectedItems[0];
                    m_lvSelectedPhoneNumber.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// This handler is shared by both lists. The sender decides which sort direction is
        /// toggled.
        /// </summary>
        private void m_lvPhoneAddress_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Wired to ColumnClick on both lists. The cast works because both senders are
            // CListView controls.
            SortingList((ListView)sender, e.Column);
        }

        /// <summary>
        /// Guarded by the same id test that enables the link. The test repeats here because the
        /// handler reads the current selection itself.
        /// </summary>
        private void llMsPref_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject oListObj = (ListObject)cbMsPref.SelectedItem;
            if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
            {
                // Opens the cluster editor modally for the selected entry's DN. The guard repeats
                // the link-enable rule in case the click arrives with "N/A" selected.
                MediaServerPreferencePropertiesFrm m_oFrame = new MediaServerPreferencePropertiesFrm(null, m_oServerNode, oListObj.Entry.getDn());
                // Runs modally over this form. Afterwards the combo entries are not reloaded, so a
                // renamed cluster keeps its old text here.
                m_oFrame.ShowDialog(this);
            }
        }

        /// <summary>
        /// Follows the same rule as cbMsPref_SelectedIndexChanged, for the UMS combo and its Edit
        /// link.
        /// </summary>
        private void cbUMSPref_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject oListObj = (ListObject)cbUMSPref.SelectedItem;
            if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
            {
                llUMSPref.Enabled = true;
            }
            else
            {
                llUMSPref.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the UMS cluster editor modally for the selected entry's DN, but only when a real
        /// cluster is selected.
        /// </summary>
        private void llUMSPref_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject oListObj = (ListObject)cbUMSPref.SelectedItem;
            if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
            {
                UMSClusterPropertiesFrm frm = new UMSClusterPropertiesFrm(null, m_oServerNode, oListObj.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Follows the same enable rule for the RTP proxy Edit link. changedAllCombo does not call
        /// it, so it refreshes only through the combo's own event.
        /// </summary>
        private void cbRTPProxyPref_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject oListObj = (ListObject)cbRTPProxyPref.SelectedItem;
            if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
            {
                llRTPProxyPref.Enabled = true;
            }
            else
            {
                llRTPProxyPref.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the RTP proxy cluster editor modally for the selected entry's DN, but only when a
        /// real cluster is selected.
        /// </summary>
        private void llRTPProxyPref_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject oListObj = (ListObject)cbRTPProxyPref.SelectedItem;
            if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
            {
                RTPProxyServerClusterPropertiesFrm frm = new RTPProxyServerClusterPropertiesFrm(null, m_oServerNode, oListObj.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this wires the handlers. Both lists share one ColumnClick handler,
        /// double-clicking the left or right list adds or removes rows, and btnOk carries
        /// DialogResult OK, which btnOk_Click resets when it must stay open.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.llUMSPref = new System.Windows.Forms.LinkLabel();
            this.cbUMSPref = new weltedex.share.control.CComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.llMsPref = new System.Windows.Forms.LinkLabel();
            this.cbMsPref = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbName = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnAdd = new RibbonStyle.RibbonMenuButton();
            this.btnDelete = new RibbonStyle.RibbonMenuButton();
            this.m_oFilterBox = new weltedex.ui.search.FilterBox();
            this.m_lvSelectedPhoneNumber = new weltedex.share.control.CListView();
            this.m_ColSelectAddress = new System.Windows.Forms.ColumnHeader();
            this.m_ColSelectPartition = new System.Windows.Forms.ColumnHeader();
            this.m_lvPhoneAddress = new weltedex.share.control.CListView();
            this.m_ColAddress = new System.Windows.Forms.ColumnHeader();
            this.m_ColPartition = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.llRTPProxyPref = new System.Windows.Forms.LinkLabel();
            this.cbRTPProxyPref = new weltedex.share.control.CComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(522, 374);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.llRTPProxyPref);
            this.tabPage1.Controls.Add(this.cbRTPProxyPref);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.llUMSPref);
            this.tabPage1.Controls.Add(this.cbUMSPref);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.llMsPref);
            this.tabPage1.Controls.Add(this.cbMsPref);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.tbDescription);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.tbName);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(514, 349);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // llUMSPref
            // 
            this.llUMSPref.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llUMSPref.AutoSize = true;
            this.llUMSPref.Location = new System.Drawing.Point(388, 120);
            this.llUMSPref.Name = "llUMSPref";
            this.llUMSPref.Size = new System.Drawing.Size(26, 12);
            this.llUMSPref.TabIndex = 9;
            this.llUMSPref.TabStop = true;
            this.llUMSPref.Text = "Edit";
            this.llUMSPref.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUMSPref_LinkClicked);
            // 
            // cbUMSPref
            // 
            this.cbUMSPref.FormattingEnabled = true;
            this.cbUMSPref.Location = new System.Drawing.Point(226, 117);
            this.cbUMSPref.Name = "cbUMSPref";
            this.cbUMSPref.Size = new System.Drawing.Size(156, 20);
            this.cbUMSPref.TabIndex = 8;
            this.cbUMSPref.SelectedIndexChanged += new System.EventHandler(this.cbUMSPref_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 120);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(194, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "Unified Messaging Server Cluster";
            // 
            // llMsPref
            // 
            this.llMsPref.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llMsPref.AutoSize = true;
            this.llMsPref.Location = new System.Drawing.Point(388, 94);
            this.llMsPref.Name = "llMsPref";
            this.llMsPref.Size = new System.Drawing.Size(26, 12);
            this.llMsPref.TabIndex = 6;
            this.llMsPref.TabStop = true;
            this.llMsPref.Text = "Edit";
            this.llMsPref.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMsPref_LinkClicked);
            // 
            // cbMsPref
            // 
            this.cbMsPref.FormattingEnabled = true;
            this.cbMsPref.Location = new System.Drawing.Point(226, 90);
            this.cbMsPref.Name = "cbMsPref";
            this.cbMsPref.Size = new System.Drawing.Size(156, 20);
            this.cbMsPref.TabIndex = 5;
            this.cbMsPref.SelectedIndexChanged += new System.EventHandler(this.cbMsPref_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "Media Server Cluster";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(226, 45);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(156, 21);
            this.tbDescription.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Description";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(226, 17);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(156, 21);
            this.tbName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Address Pool Name";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnAdd);
            this.tabPage2.Controls.Add(this.btnDelete);
            this.tabPage2.Controls.Add(this.m_oFilterBox);
            this.tabPage2.Controls.Add(this.m_lvSelectedPhoneNumber);
            this.tabPage2.Controls.Add(this.m_lvPhoneAddress);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(514, 349);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Phone Number";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.FadingSpeed = 20;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnAdd.Image = global::Properties.Resources.forward;
            this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnAdd.ImageOffset = 2;
            this.btnAdd.IsPressed = false;
            this.btnAdd.KeepPress = false;
            this.btnAdd.Location = new System.Drawing.Point(243, 195);
            this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Radius = 8;
            this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Show_on;
            this.btnAdd.Size = new System.Drawing.Size(22, 22);
            this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnAdd.SplitDistance = 0;
            this.btnAdd.TabIndex = 45;
            this.btnAdd.Title = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete.FadingSpeed = 20;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnDelete.Image = global::Properties.Resources.back;
            this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnDelete.ImageOffset = 2;
            this.btnDelete.IsPressed = false;
            this.btnDelete.KeepPress = false;
            this.btnDelete.Location = new System.Drawing.Point(243, 218);
            this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Radius = 8;
            this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Show_on;
            this.btnDelete.Size = new System.Drawing.Size(22, 22);
            this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnDelete.SplitDistance = 0;
            this.btnDelete.TabIndex = 44;
            this.btnDelete.Title = "";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // m_oFilterBox
            // 
            this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_oFilterBox.Location = new System.Drawing.Point(9, 8);
            this.m_oFilterBox.Name = "m_oFilterBox";
            this.m_oFilterBox.Size = new System.Drawing.Size(496, 86);
            this.m_oFilterBox.TabIndex = 46;
            this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
            // 
            // m_lvSelectedPhoneNumber
            // 
            this.m_lvSelectedPhoneNumber.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColSelectAddress,
            this.m_ColSelectPartition});
            this.m_lvSelectedPhoneNumber.FullRowSelect = true;
            this.m_lvSelectedPhoneNumber.GridLines = true;
            this.m_lvSelectedPhoneNumber.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvSelectedPhoneNumber.IsSubItemNotChanged = false;
            this.m_lvSelectedPhoneNumber.Location = new System.Drawing.Point(281, 125);
            this.m_lvSelectedPhoneNumber.Name = "m_lvSelectedPhoneNumber";
            this.m_lvSelectedPhoneNumber.Size = new System.Drawing.Size(219, 198);
            this.m_lvSelectedPhoneNumber.TabIndex = 43;
            this.m_lvSelectedPhoneNumber.UseCompatibleStateImageBehavior = false;
            this.m_lvSelectedPhoneNumber.View = System.Windows.Forms.View.Details;
            this.m_lvSelectedPhoneNumber.DoubleClick += new System.EventHandler(this.btnDelete_Click);
            this.m_lvSelectedPhoneNumber.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvPhoneAddress_ColumnClick);
            // 
            // m_ColSelectAddress
            // 
            this.m_ColSelectAddress.Text = "Address";
            this.m_ColSelectAddress.Width = 101;
            // 
            // m_ColSelectPartition
            // 
            this.m_ColSelectPartition.Text = "Partition";
            this.m_ColSelectPartition.Width = 109;
            // 
            // m_lvPhoneAddress
            // 
            this.m_lvPhoneAddress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColAddress,
            this.m_ColPartition});
            this.m_lvPhoneAddress.FullRowSelect = true;
            this.m_lvPhoneAddress.GridLines = true;
            this.m_lvPhoneAddress.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_lvPhoneAddress.IsSubItemNotChanged = false;
            this.m_lvPhoneAddress.Location = new System.Drawing.Point(8, 125);
            this.m_lvPhoneAddress.Name = "m_lvPhoneAddress";
            this.m_lvPhoneAddress.Size = new System.Drawing.Size(219, 198);
            this.m_lvPhoneAddress.TabIndex = 42;
            this.m_lvPhoneAddress.UseCompatibleStateImageBehavior = false;
            this.m_lvPhoneAddress.View = System.Windows.Forms.View.Details;
            this.m_lvPhoneAddress.DoubleClick += new System.EventHandler(this.btnAdd_Click);
            this.m_lvPhoneAddress.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvPhoneAddress_ColumnClick);
            // 
            // m_ColAddress
            // 
            this.m_ColAddress.Text = "Address";
            this.m_ColAddress.Width = 96;
            // 
            // m_ColPartition
            // 
            this.m_ColPartition.Text = "Partition";
            this.m_ColPartition.Width = 112;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(288, 109);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(160, 12);
            this.label4.TabIndex = 40;
            this.label4.Text = "Addresses in Address Pool";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 109);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(52, 12);
            this.label5.TabIndex = 41;
            this.label5.Text = "Address";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(195, 401);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(276, 401);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // llRTPProxyPref
            // 
            this.llRTPProxyPref.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llRTPProxyPref.AutoSize = true;
            this.llRTPProxyPref.Location = new System.Drawing.Point(388, 148);
            this.llRTPProxyPref.Name = "llRTPProxyPref";
            this.llRTPProxyPref.Size = new System.Drawing.Size(26, 12);
            this.llRTPProxyPref.TabIndex = 12;
            this.llRTPProxyPref.TabStop = true;
            this.llRTPProxyPref.Text = "Edit";
            this.llRTPProxyPref.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llRTPProxyPref_LinkClicked);
            // 
            // cbRTPProxyPref
            // 
            this.cbRTPProxyPref.FormattingEnabled = true;
            this.cbRTPProxyPref.Location = new System.Drawing.Point(226, 145);
            this.cbRTPProxyPref.Name = "cbRTPProxyPref";
            this.cbRTPProxyPref.Size = new System.Drawing.Size(156, 20);
            this.cbRTPProxyPref.TabIndex = 11;
            this.cbRTPProxyPref.SelectedIndexChanged += new System.EventHandler(this.cbRTPProxyPref_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(150, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "RTP Proxy Server Cluster";
            // 
            // AddressPoolPropertiesFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(547, 443);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "AddressPoolPropertiesFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Address Pool Properties";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
