/*
 * Lists the LDAP entries of class apocPreference found under the IVR cluster path in a list view,
 * one row per entry, and lets the user sort, refresh, add, edit and delete them. The server node
 * given to the constructor is the shared state: its DS, cast to DServer, supplies both the LDAP
 * connection used by every handler and the user level that decides whether the context menu stays.
 * Each row is an MnmItem that carries its LDAP entry, so the properties and delete handlers read
 * the DN and attributes from the row itself. Deleting a cluster that is still referenced through
 * cmatPrefProfileId first strips that id from the referencing service addresses and IVR profiles,
 * then deletes the cluster entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using weltedex.share.control;
using weltedex.share;
using weltedex.comm;
using weltedex.ui.services.ivr.prop;
using weltedex.ldap;

namespace weltedex.ui.services.ivr
{
    public partial class IvrServerClusterFrm : ContentControl, IUserLevel
    {
        /// <summary>
        /// Source of the LDAP connection and user level (via DS as DServer) and of the owning
        /// DsForm (via Forms); set once in the constructor.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Direction of the last column sort, kept for the whole list rather than per column, so
        /// clicking a different column still flips the previous direction.
        /// </summary>
        private SortOrder m_oSorting;

        /// <summary>
        /// Only sets the caption; the constructor calls it after InitializeComponent.
        /// </summary>
        public void initComponent()
        {
            this.Text = "IVR Server Cluster";
        }

        /// <summary>
        /// InitializeComponent must run first because levelControl and loadPreference both use
        /// lvPreference; the sort state starts at None so the first column click sorts descending.
        /// </summary>
        public IvrServerClusterFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
            InitializeComponent();
            initComponent();
            m_oSorting = SortOrder.None;
            levelControl();
            loadPreference();
        }

        //LEVEL
        public void levelControl()
        {
            // Monitor-level users lose the context menu, so Add, Delete and the menu's Properties
            // are unreachable; double-click still opens the properties dialog.
            if (((DServer)(m_oServerNode.DS)).Level == UserLevel.ulMonitor)
            {
                lvPreference.ContextMenu = null;
                lvPreference.ContextMenuStrip = null;
            }
        }
        //~LEVEL

        public void loadPreference()
        {
            try
            {
                // Clearing first lets Refresh call this again without duplicating rows.
                lvPreference.Items.Clear();
                ArrayList arrEntries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(
                    "(objectClass=apocPreference)", Common.PATH_IVR_CLUSTER);

                // The No. column is the 1-based position in the search result, not an LDAP value:
                // the third entry returned gets "3". A missing cn or description shows as an empty
                // cell.
                for (int i = 0; i < arrEntries.Count; i++)
                {
                    CLdapEntry oLdapEntry = (CLdapEntry)arrEntries[i];

                    string oId = "";
                    string oDescription = "";

                    if (oLdapEntry.Attributes.ContainsKey("cn"))
                    {
                        oId = ((CAttribute)(oLdapEntry.Attributes["cn"])).Value;
                    }

                    if (oLdapEntry.Attributes.ContainsKey("description"))
                    {
                        oDescription = ((CAttribute)oLdapEntry.Attributes["description"]).Value;
                    }
                    
                    string[] arr = new string[3];

                    arr[0] = (i + 1).ToString();
                    arr[1] = oId;
                    arr[2] = oDescription;

                    // The LDAP entry travels with the row so later handlers can get its DN and
                    // attributes without searching again.
                    MnmItem item = new MnmItem(arr, oLdapEntry);
                    lvPreference.Items.Add(item);
                }
            }
            catch (NullReferenceException nrEx)
            {
                // Null references are only logged; any other failure is also shown to the user.
                weltedex.debug.DebugView.Debug.println(nrEx.ToString());
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lvPreference_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A new comparer is built per click for the clicked column; column 0 is flagged
            // numeric because it holds the row numbers.
            ListViewItemComparer oCompare = new ListViewItemComparer(e.Column);

            if (e.Column == 0)
            {
                oCompare.bNumeric = true;
            }

            // None and Ascending both lead to Descending, Descending leads to Ascending, so
            // repeated clicks alternate starting with descending.
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    oCompare.SortingType = SortOrder.Descending;
                    lvPreference.ListViewItemSorter = oCompare;
                    lvPreference.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    oCompare.SortingType = SortOrder.Ascending;
                    lvPreference.ListViewItemSorter = oCompare;
                    lvPreference.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }
        }       

         /// <summary>
         /// Shared by double-click and the Properties menu item. With nothing selected,
         /// SelectedItems[0] throws and the catch shows the message.
         /// </summary>
         private void lvPreference_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                MnmItem oSelectedItem = (MnmItem)lvPreference.SelectedItems[0];

                // Passing the selected entry's DN opens the dialog on an existing cluster; miAdd
                // uses the overload without a DN.
                IvrServerClusterPropertiesFrm frm = new IvrServerClusterPropertiesFrm(this, m_oServerNode,
                    oSelectedItem.Entry.getDn());

                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Restores the cursor whether the dialog opened or failed.
                this.Cursor = Cursors.Default;
            }
        }

        private void lvPreference_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Right-click on a row enables every menu item; on empty space Delete and
                // Properties are disabled and stay so until the next right-click on a row.
                MnmItem item = (MnmItem)lvPreference.GetItemAt(e.X, e.Y);

                if (item != null)
                {
                    for (int i = 0; i < this.cmsPreference.Items.Count; i++)
                    {
                        this.cmsPreference.Items[i].Enabled = true;
                    }
                }
                else
                {
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }

        public ListView GetLvControl()
        {
            return lvPreference;
        }

        /// <summary>
        /// Tells the node's DsForm to drop this view when it closes; skipped when there is no node.
        /// </summary>
        private void IvrServerClusterFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)(m_oServerNode.Forms)).RemoveIvrServerClusterFrm();
            }
        }

        private void miAdd_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // No DN is passed, which opens the properties dialog for a new cluster.
                IvrServerClusterPropertiesFrm frm = new IvrServerClusterPropertiesFrm(this, m_oServerNode);

                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            // One confirmation covers all selected rows; in-use clusters get a second prompt
            // below.
            DialogResult dlgResult = MessageBox.Show(this, "Do you want to delete preference?", "Confirm",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dlgResult == DialogResult.Yes)
            {
                try
                {
                    // Becomes true when the multi-item prompt returns OK, after which remaining
                    // in-use clusters are deleted without asking again.
                    bool bAllYes = false;

                    int iCount = lvPreference.SelectedItems.Count;

                    // Walks the selection backwards because each handled row is removed from
                    // SelectedItems at the end; with three selected, i goes 2, 1, 0 and removing
                    // index 2 leaves 0 and 1 in place. Skipped rows stay selected, which is
                    // harmless going downward.
                    for (int i = iCount - 1; i >= 0; --i)
                    {
                        // The cluster id used in all reference searches comes from this entry's
                        // apatTag attribute.
                        MnmItem oSelectedItem = (MnmItem)lvPreference.SelectedItems[i];

                        //GET
                        string oId = ((CAttribute)oSelectedItem.Entry.Attributes["apatTag"]).Value;
                        //~GET

                        if (IsPreferenceInuse(oId))
                        {
                            DialogResult res;

                            if (!bAllYes)
                            {
                                // Several selected rows use AddressRemoveFrm, whose OK means yes
                                // to all, No skips this row and Cancel stops the loop; a single
                                // row gets a plain Yes/No box.
                                if (iCount > 1)
                                {
                                    AddressRemoveFrm frm = new AddressRemoveFrm();
                                    frm.Message = "Cluster already included. Do you want to delete IVR server cluster?";
                                    res = frm.ShowDialog(this);
                                }
                                else
                                {
                                    res = MessageBox.Show(this, "Cluster already included. Do you want to delete IVR server cluster?", "Confirm",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                // OK is turned into Yes so the deletion below runs for this row
                                // too.
                                if (res == DialogResult.OK)
                                {
                                    bAllYes = true;
                                    res = DialogResult.Yes; //start del
                                }
                                else if (res == DialogResult.No)
                                {
                                    continue;
                                }
                                else if (res == DialogResult.Cancel)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                res = DialogResult.Yes;
                            }

                            // Any result other than Yes that reaches here ends the whole delete,
                            // leaving the rest of the selection untouched.
                            if (res == DialogResult.Yes)
                            {
                                if (oSelectedItem != null)
                                {
                                    //DEL Preference from IVR Service
                                    string strFilter = "(&(cmatPrefProfileId=" + EscapeLdapFilter(oId) + ")(objectClass=cmocAddress)" +
                                         "(cmatIvrServiceName=interpreter))";
                                    // Service addresses are searched with searchAllDirectory under
                                    // the service path, using the same filter as
                                    // IsPreferenceInuse, and each match has this id's
                                    // cmatPrefProfileId value removed before the cluster itself is
                                    // deleted.
                                    ArrayList arrSvcEntries = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(strFilter, Common.PATH_SERVICE);

                                    int j = 0;

                                    for (; j < arrSvcEntries.Count; ++j)
                                    {
                                        CLdapEntry entry = (CLdapEntry)arrSvcEntries[j];

                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(
                                            entry.getDn(), "cmatPrefProfileId", oId);
                                    }
                                    //~DEL Preference from IVR Service

                                    //DEL Preference from IVR Profile
                                    string strFilter2 = "(cmatPrefProfileId=" + EscapeLdapFilter(oId) + ")";
                                    // IVR profiles are searched with searchDirectory under the
                                    // profile path and cleaned the same way.
                                    ArrayList arrIVRProfileEntries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(strFilter2, Common.PATH_IVR_PROFILE);

                                    j = 0;

                                    for (; j < arrIVRProfileEntries.Count; ++j)
                                    {
                                        CLdapEntry entry = (CLdapEntry)arrIVRProfileEntries[j];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(entry.getDn(), "cmatPrefProfileId", oId);                                        
                                    }
                                    //~DEL Preference from IVR Profile

                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oSelectedItem.Entry.getDn());
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (oSelectedItem != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oSelectedItem.Entry.getDn());
                            }
                            else
                            {
                                return;
                            }
                        }

                        // The row leaves the list only after its LDAP work finished; on an
                        // exception earlier rows are already deleted while this and later rows
                        // remain.
                        lvPreference.SelectedItems[i].Remove();
                    }
                }
                catch (Exception ex)
                {
                    // After reporting, the node and message go to TimeoutRestart on the main
                    // object.
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs the same two searches the delete uses and returns true on the first non-empty
        /// result, so the profile search is skipped when a service address already matches.
        /// </summary>
        private bool IsPreferenceInuse(string sId)
        {
            try
            {
                //IVR Service
                string strFilter = "(&(cmatPrefProfileId=" + EscapeLdapFilter(sId) + ")(objectClass=cmocAddress)" +
                    "(cmatIvrServiceName=interpreter))";
                ArrayList arrSvcEntries = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(strFilter, Common.PATH_SERVICE);

                if (arrSvcEntries.Count > 0)
                {
                    return true;
                }

                //IVR Profile
                string strFilter2 = "(cmatPrefProfileId=" + EscapeLdapFilter(sId) + ")";
                ArrayList arrProfileEntries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(strFilter2, Common.PATH_IVR_PROFILE);

                if (arrProfileEntries.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Search failures propagate to miDelete's handler, which reports them and calls
                // TimeoutRestart.
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the characters that carry meaning in an LDAP filter with a backslash and two
        /// hex digits so the id is matched literally: "a*b" becomes "a\2ab". Null or empty input is
        /// returned unchanged, and every other character is copied as is.
        /// </summary>
        private static string EscapeLdapFilter(string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
            {
                return sValue;
            }

            StringBuilder sb = new StringBuilder();

            foreach (char c in sValue)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the list from LDAP, picking up changes made in the properties dialog or
        /// elsewhere.
        /// </summary>
        private void miRefresh_Click(object sender, EventArgs e)
        {
            loadPreference();
        }
    }
}
