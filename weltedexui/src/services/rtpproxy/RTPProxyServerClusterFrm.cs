/*
 * Lists the RTP proxy server cluster entries from the server's LDAP directory and lets the user
 * add, edit, refresh and delete them. The constructor stores the server node, builds the controls,
 * applies the user level and fills the list. Every later load, search and delete goes through the
 * directory connection of that same node. Each row is an MnmItem that keeps the LDAP entry it came
 * from, and the properties dialog and the delete handler read that entry back through Entry.
 * Deleting a cluster that profiles still reference first strips the reference from each of those
 * profiles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using weltedex.ui.services.rtpproxy.props;

namespace weltedex.ui.services.rtpproxy
{
    public partial class RTPProxyServerClusterFrm : weltedex.share.control.ContentControl, IUserLevel
    {
        /// <summary>
        /// Server node whose DS supplies the user level and the LDAP connection; it is also handed
        /// to the properties dialogs.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Direction of the last column sort; the next column click sorts the other way.
        /// </summary>
        private SortOrder m_oSorting;

        #region --- Std. Functions ---

        public RTPProxyServerClusterFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;

            // The designer controls must exist before levelControl can clear the list's menu and
            // before loadPreference can add rows.
            InitializeComponent();
            initComponent();

            m_oSorting = SortOrder.None;

            levelControl();
            loadPreference();
        }
        #endregion

        #region --- Extended Functions ---
        public void initComponent()
        {
            this.Text = "RTP Proxy Server Cluster";
        }
        #region IUserLevel Members

        public void levelControl()
        {        
            // Monitor-level users lose both context menus, so the add, delete, refresh and
            // properties items are not offered to them.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                // prevent standard popup menu
                lvPreference.ContextMenu = null;
                lvPreference.ContextMenuStrip = null;
            }

        }

        #endregion

        /// <summary>
        /// Rebuilds the list from scratch, so refresh and the initial load behave the same.
        /// </summary>
        public void loadPreference()
        {
            try
            {
                lvPreference.Items.Clear();
                // Reads every entry matching the preference object class under the cluster path.
                ArrayList arEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
                        "(objectClass=apocPreference)", Common.PATH_RTP_PROXY_CLUSTER);

                // The No. column is 1-based in search order; for example, the third entry returned
                // gets "3".
                for (int i = 0; i < arEntries.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)arEntries[i];
                    string sCn = "";
                    string sDesc = "";
                    
                    // A missing cn or description shows as an empty cell instead of failing the
                    // row.
                    if (entry.Attributes.ContainsKey("cn"))
                        sCn = ((CAttribute)entry.Attributes["cn"]).Value;
                    if (entry.Attributes.ContainsKey("description"))
                        sDesc = ((CAttribute)entry.Attributes["description"]).Value;
                    
                    string[] arrItem = {(i + 1).ToString(), sCn, sDesc};
                    
                    // The LDAP entry stays attached to the row so later actions can get its DN and
                    // attributes.
                    weltedex.share.MnmItem xItem = new weltedex.share.MnmItem(arrItem, entry);
                    lvPreference.Items.Add(xItem);
                }
            }
            catch (NullReferenceException nx)
            { weltedex.debug.DebugView.Debug.println(nx.ToString()); }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                // A NullReferenceException is only logged, while any other exception is logged and
                // also shown to the user.
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lvPreference_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The comparer is built for the clicked column, and column 0 is compared as a number
            // so that "10" sorts after "9".
            ListViewItemComparer _lvwItemComparer = new ListViewItemComparer(e.Column);
            if (e.Column == 0)
            {
                _lvwItemComparer.bNumeric = true;
            }
            // Sort state is shared by all columns: the first click on any column sorts descending,
            // and each later click flips the direction, even if the column changes.
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    _lvwItemComparer.SortingType = SortOrder.Descending;
                    lvPreference.ListViewItemSorter = _lvwItemComparer;
                    lvPreference.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    _lvwItemComparer.SortingType = SortOrder.Ascending;
                    lvPreference.ListViewItemSorter = _lvwItemComparer;
                    lvPreference.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }   
        }

        private void lvPreference_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Opens the first selected row in the properties dialog, identified by its entry's
                // DN.
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvPreference.SelectedItems[0];
                RTPProxyServerClusterPropertiesFrm frm = new RTPProxyServerClusterPropertiesFrm(this, m_oServerNode, item.Entry.getDn());
                // Modal, so the wait cursor stays until the dialog closes.
                frm.ShowDialog(this);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        private void lvPreference_MouseDown(object sender, MouseEventArgs e)
        {
            // Runs before the context menu opens, so the menu state fits the spot that was
            // clicked.
            if (e.Button == MouseButtons.Right)
            {
                weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)lvPreference.GetItemAt(e.X, e.Y);

                if (oItem != null)
                {
                    // Over a row, every menu item is enabled.
                    for (int i = 0; i < this.cmsPreference.Items.Count; i++)
                    {
                        cmsPreference.Items[i].Enabled = true;
                    }
                }
                else
                {
                    // On empty space, only Delete and Properties are turned off, since both need a
                    // row.
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Hands out the list view itself to callers.
        /// </summary>
        public ListView GetLvControl()
        {
            return this.lvPreference;
        }
        private void RTPProxyServerClusterFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveRTPProxyServerClusterFrm();
            }
        }
        private void miAdd_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Same dialog as Properties but without a DN, for a new cluster.
                RTPProxyServerClusterPropertiesFrm frm = new RTPProxyServerClusterPropertiesFrm(this, m_oServerNode);
                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
                                              MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete preference?", "Confirm",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    bool bAll = false;
                    // Walks the selection from the end because each deleted row is removed from
                    // SelectedItems, and going backwards keeps the lower indices valid.
                    int iCnt = lvPreference.SelectedItems.Count;
                    for (int j = iCnt - 1; j >= 0; j--)
                    {
                        weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvPreference.SelectedItems[j];
                        // apatTag is the cluster id that profiles store in cmatPrefProfileId.
                        string sId = ((CAttribute)item.Entry.Attributes["apatTag"]).Value;

                        if (IsPreferenceInuse(sId))
                        {
                            DialogResult dr;
                            // Once the user chose apply-to-all, later in-use clusters are deleted
                            // without asking again.
                            if(!bAll)
                            {
                                // With several rows selected, AddressRemoveFrm is used instead of
                                // a Yes/No box.
                                if (iCnt > 1)
                                {
                                    AddressRemoveFrm xFrm = new AddressRemoveFrm();
                                    xFrm.Message = "Cluster already included. Do you want to delete RTP Proxy server cluster?";
                                    dr = xFrm.ShowDialog(this);
                                }
                                else 
                                {
                                    dr = MessageBox.Show(this, "Cluster already included. Do you want to delete RTP Proxy server cluster?", "Confirm",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                // The code reads OK as apply to all, No as skip this row, and
                                // Cancel as stop with the rows already deleted left removed.
                                if (dr == DialogResult.OK)
                                {
                                    bAll = true;
                                    dr = DialogResult.Yes;
                                }
                                else if (dr == DialogResult.No)
                                {
                                    continue;  
                                }
                                else if (dr == DialogResult.Cancel)
                                {
                                    break;
                                }

                                
                            }
                            else
                            {
                                dr = DialogResult.Yes;
                            }

                            if (dr == DialogResult.Yes)
                            {
                                if (item != null)
                                {
                                    // Removes the cluster id from each referencing profile before
                                    // deleting the cluster entry.
                                    string sFilter = "(cmatPrefProfileId=" + EscapeLdapFilterValue(sId) + ")";
                                    ArrayList arEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_RTPPROXY_PROFILES);
                                    for (int i = 0; i < arEntries.Count; i++)
                                    {
                                        CLdapEntry entry = (CLdapEntry)arEntries[i];
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(entry.getDn(), "cmatPrefProfileId", sId);
                                    }
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                                }
                                else return;
                            }
                            else
                                return;

                        }
                        else
                        {
                            if (item != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                            }
                            else return;
                        }
                        // The row leaves the list only after its directory delete returned without
                        // an exception.
                        lvPreference.SelectedItems[j].Remove();


                    }

                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error",
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // After any directory failure, the server node and the error text are passed
                    // to TimeoutRestart.
                    Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
              
            }
        }

        /// <summary>
        /// True when at least one profile under the profiles path has cmatPrefProfileId equal to
        /// the id; search errors reach the caller.
        /// </summary>
        private bool IsPreferenceInuse(string sId)
        {
            try
            {
                string sFilter = "(cmatPrefProfileId=" + EscapeLdapFilterValue(sId) + ")";
                ArrayList arEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_RTPPROXY_PROFILES);

                if (arEntries.Count > 0)
                    return true;

                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Puts a backslash and the two-digit hex code in place of the filter's special characters,
        /// so an id is matched as literal text, e.g. "a*b" becomes "a\2ab".
        /// </summary>
        private static string EscapeLdapFilterValue(string sValue)
        {
            // Null or empty input comes back unchanged.
            if (string.IsNullOrEmpty(sValue))
                return sValue;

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

        private void miRefresh_Click(object sender, EventArgs e)
        {
            loadPreference();
        }

        #endregion

    }
}
