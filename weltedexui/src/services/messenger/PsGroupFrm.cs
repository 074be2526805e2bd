/*
 * Shows the presence groups stored in a server node's LDAP directory in a list view and lets the
 * user add, open, delete and refresh them. LoadPresenceGroupList searches the directory and fills
 * each row with a number, a name and a description; each row keeps its LDAP entry, and the
 * properties and delete paths read the DN and attributes from that entry. Deleting a group that
 * users still reference first removes its id from each such user and then deletes the group entry,
 * after which a notify is sent. Monitor-level users lose the context menu entirely. Most failures
 * show a message and call Common.Main.TimeoutRestart with the node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.login;
using MRG.Controls.UI;

namespace weltedex.ui.services.messenger
{
    public partial class PsGroupFrm : weltedex.share.control.ContentControl, IUserLevel
    {
        #region Private Member
        /// <summary>
        /// Its DS is cast to DServer for the LDAP client and user level; its Forms is cast to
        /// DsForm on close.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Holds the last sort direction applied by a header click. It is shared by all columns, so
        /// clicking a different column continues toggling from the last direction.
        /// </summary>
        private SortOrder m_oSorting;
        #endregion
        #region Constructor
        public PsGroupFrm(MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;

            InitializeComponent();
            initComponent();
            // Starts at None, so the first header click sorts descending.
            this.m_oSorting = SortOrder.None;

            this.levelControl();
        }
        #endregion

        #region IUserLevel 멤버

        /// <summary>
        /// At monitor level both menu properties are cleared, so right-clicking shows nothing;
        /// other levels keep the designer's menu.
        /// </summary>
        public void levelControl()
        {
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.lvPresenceGroup.ContextMenu = null;
                this.lvPresenceGroup.ContextMenuStrip = null;
            }
        }
        #endregion
        #region Public Member

        /// <summary>
        /// The constructor does not fill the list; this must be called, for example from Refresh.
        /// </summary>
        public void LoadPresenceGroupList()
        {
            try
            {
                // Cleared before the search, so a failed search leaves the list empty.
                lvPresenceGroup.Items.Clear();

                // Load Presence Group List
                ArrayList oEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
                        "(objectClass=msocPresGroup)", Common.PATH_PRESENCE_GROUPS);

                // The No. column is the 1-based position in the search result, not a stored value.
                for (int i = 0; i < oEntries.Count; i++)
                {
                    CLdapEntry oLdapNode = (CLdapEntry)oEntries[i];

                    // A missing cn or description attribute shows as an empty column.
                    String sPsGroupName = "";
                    String sPsGroupDesc = "";
                    if (oLdapNode.Attributes.ContainsKey("cn"))
                    {
                        sPsGroupName = ((CAttribute)oLdapNode.Attributes["cn"]).Value;
                    }
                    if (oLdapNode.Attributes.ContainsKey("description"))
                    {
                        sPsGroupDesc = ((CAttribute)oLdapNode.Attributes["description"]).Value;
                    }
                    String[] asItems = { (i + 1).ToString(), sPsGroupName, sPsGroupDesc };
                    // The entry is kept with the row so later actions use its DN and attributes
                    // without searching again.
                    MnmItem oMnmItem = new MnmItem(asItems, oLdapNode);
                    lvPresenceGroup.Items.Add(oMnmItem);
                }
            }
            catch (NullReferenceException ne)
            {
                // Null references are only logged, with no dialog and no restart.
                DebugView.Debug.println(ne.ToString());
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any other failure shows the message and then calls TimeoutRestart.
                Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Column 0 is compared numerically so that, for example, 10 sorts after 9. None or
        /// Ascending switches to Descending, and Descending switches to Ascending.
        /// </summary>
        private void lvPresenceGroup_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer oListViewItemComparer = new ListViewItemComparer(e.Column);
            if (e.Column == 0)
            {
                oListViewItemComparer.bNumeric = true;
            }
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    oListViewItemComparer.SortingType = SortOrder.Descending;
                    this.lvPresenceGroup.ListViewItemSorter = oListViewItemComparer;
                    this.lvPresenceGroup.Sort();
                    this.m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    oListViewItemComparer.SortingType = SortOrder.Ascending;
                    this.lvPresenceGroup.ListViewItemSorter = oListViewItemComparer;
                    this.lvPresenceGroup.Sort();
                    this.m_oSorting = SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// Opens the properties dialog for the first selected group by its DN. The Properties menu
        /// item is wired here too, and the cursor is reset in finally even on error.
        /// </summary>
        private void lvPresenceGroup_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                MnmItem oMnmItem = (MnmItem)lvPresenceGroup.SelectedItems[0];

                messenger.prop.PresenceGroupPropertiesFrm oPresenceGroupPropertyFrm = new prop.PresenceGroupPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn());

                oPresenceGroupPropertyFrm.ShowDialog(this);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Common.Main.TimeoutRestart(m_oServerNode, err.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A right-click on a row enables every menu item. A right-click on empty space disables
        /// only Delete and Properties, and Add and Refresh are never disabled here.
        /// </summary>
        private void lvPresenceGroup_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem oMnmItem = (MnmItem)lvPresenceGroup.GetItemAt(e.X, e.Y);

                if (oMnmItem != null)
                {
                    //define All item enable
                    for (int inx = 0; inx < cmsPresenceGroup.Items.Count; inx++)
                    {
                        cmsPresenceGroup.Items[inx].Enabled = true;
                    }
                }
                else
                {
                    miDelete.Enabled = false;
                    miProperties.Enabled = false; ;
                }
            }
        }
        #endregion
        public ListView GetLvControl()
        {
            return this.lvPresenceGroup;
        }

        /// <summary>
        /// Called without a DN, the properties dialog is used to create a new group.
        /// </summary>
        public void AddPresenceGroup()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                prop.PresenceGroupPropertiesFrm oPresenceGroupPropertiesFrm = new prop.PresenceGroupPropertiesFrm(this, m_oServerNode);
                oPresenceGroupPropertiesFrm.ShowDialog(this);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Common.Main.TimeoutRestart(m_oServerNode, err.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void miAdd_Click(object sender, EventArgs e)
        {
            AddPresenceGroup();
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete presence group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Once an OK result is given, every later in-use group in this run is deleted
                    // without asking again.
                    bool bAsked = false;
                    // The count is fixed at the start, and each pass takes SelectedItems[0]. That
                    // works because each handled item is either removed or deselected, which moves
                    // the next selected item to index 0; with 3 selected, for example, the loop
                    // runs three times.
                    int nCount = lvPresenceGroup.SelectedItems.Count;

                    for (int nIndex = nCount - 1; nIndex >= 0; nIndex--)
                    {
                        MnmItem oMnmItem = (MnmItem)lvPresenceGroup.SelectedItems[0];
                        // msatTag is the group id that users reference in msatPresGroupId.
                        String sEntryId = ((CAttribute)oMnmItem.Entry.Attributes["msatTag"]).Value;

                        String sDisplayOrgRef = "";

                        if (oMnmItem.Entry.Attributes.ContainsKey("msatDisplayOrgRef"))
                        {
                            sDisplayOrgRef = ((CAttribute)oMnmItem.Entry.Attributes["msatDisplayOrgRef"]).Value;
                        }

                        // A group counts as in use when at least one user references its id.
                        if (IsPresenceGroupInuse(sEntryId))
                        {
                            DialogResult oResult;
                            if (bAsked == false)
                            {
                                if (nCount > 1)
                                {
                                    AddressRemoveFrm cFrm = new AddressRemoveFrm();
                                    cFrm.Message = "Group already included. Do you want to delete presence group?";

                                    oResult = cFrm.ShowDialog(this);
                                }
                                else
                                {
                                    oResult = MessageBox.Show(this, "Group already included. Do you want to delete presence group?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                // OK deletes this group and suppresses later prompts. No deselects
                                // the item and skips it. Cancel stops the loop, and groups already
                                // handled stay deleted. Yes deletes only this group and asks again
                                // for the next.
                                if (oResult == DialogResult.OK)
                                {
                                    bAsked = true;
                                    oResult = DialogResult.Yes;
                                }
                                else if (oResult == DialogResult.No)
                                {
                                    oMnmItem.Selected = false;
                                    continue;
                                }
                                else if (oResult == DialogResult.Cancel)
                                    break;
                            }
                            else
                            {
                                oResult = DialogResult.Yes;
                            }

                            if (oResult == DialogResult.Yes)
                            {
                                if (oMnmItem != null)
                                {
                                    // Remove all users in this group
                                    ((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);
                                    try
                                    {
                                        // Matches users whose msatPresGroupId equals the escaped
                                        // group id.
                                        String sFilter = "(&" +
                                            "(msatPresGroupId=" + EscapeLdapFilterValue(sEntryId) + ")(objectClass=msocUser))";
                                        ArrayList oEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_USERS);
                                        for (int i = 0; i < oEntries.Count; i++)
                                        {
                                            // Members are cleared before the group entry is
                                            // deleted. If a removal throws, the group entry
                                            // remains and the outer catch reports the error.
                                            CLdapEntry oLdapNode = (CLdapEntry)oEntries[i];
                                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oLdapNode.getDn(), "msatPresGroupId", sEntryId);
                                        }
                                        ((DServer)m_oServerNode.DS).Ldap.deleteEntry((string)oMnmItem.Entry.getDn());
                                    }
                                    finally
                                    {
                                        ((DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
                                    }
                                }
                                else return;
                            }
                            else return;
                        }
                        else
                        {
                            if (oMnmItem != null)
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());
                            }
                            else return;
                        }
                        // A failed notify only shows a warning; the row is still removed below.
                        try
                        {
                            // 전부 성공되였을때 notify전송
                            Common.SendPsNotify(m_oServerNode, "/configure/presence//presencegroup/delete/" + sEntryId);
                        }
                        catch (Exception oE)
                        {
                            MessageBox.Show(this, oE.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        // Removing the row brings the next selected item to index 0 for the next
                        // pass.
                        lvPresenceGroup.SelectedItems[0].Remove();
                    }
                }
                catch (Exception err)
                {
                    // Any LDAP failure stops the remaining selections. Groups handled earlier stay
                    // deleted and removed from the list.
                    MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Common.Main.TimeoutRestart(m_oServerNode, err.Message);
                }
            }
        }

        /// <summary>
        /// Returns true when any user references the id; search failures propagate to the caller.
        /// </summary>
        private bool IsPresenceGroupInuse(string sId)
        {
            try
            {
                String sFilter = "(&" +
                                    "(msatPresGroupId=" + EscapeLdapFilterValue(sId) + ")(objectClass=msocUser))";

                ArrayList oEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_USERS);

                if (oEntries.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception oE)
            {
                throw oE;
            }
        }

        /// <summary>
        /// Backslash is replaced first so the backslashes added by the later escapes are not
        /// escaped again. For example, "a*b" becomes "a\2ab", and null is returned as null.
        /// </summary>
        private static string EscapeLdapFilterValue(string sValue)
        {
            if (sValue == null)
            {
                return sValue;
            }
            return sValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        private void miRefresh_Click(object sender, EventArgs e)
        {
            LoadPresenceGroupList();
        }

        /// <summary>
        /// Tells the owning DsForm to drop this form; does nothing when no server node is set.
        /// </summary>
        private void PsGroupFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemovePresenceGroupFrm();
            }
        }
    }

}
