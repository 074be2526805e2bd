/*
 * Shows media server cluster entries found by searching for objectClass=mdocMediaCluster under the
 * media preference base, in a list view sortable by column with add, delete, refresh and
 * properties on a context menu. Add and properties open MediaServerPreferencePropertiesFrm
 * modally; properties also passes the selected entry's DN. Deleting a cluster that address pools
 * or media profiles still reference first strips its id from each of those entries, then deletes
 * the cluster, updates the last-modified attribute and removes the row. Most errors are shown and
 * handed to Common.Main.TimeoutRestart with the server node. Monitor-level users get no context
 * menu.
 */
#region

using System;
using System.Collections;
using System.Windows.Forms;

using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.media.system.Prop;
using weltedex.ui.services;

#endregion

namespace weltedex.ui.media.system {
#region

public class MediaServerPreferenceFrm : ContentControl, IUserLevel {
    #region Designer generated code

    private CListView lvMediaServerPref;

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private ColumnHeader chNo;
    private ColumnHeader chName;
    private ColumnHeader chDescription;

    private ContextMenu cmPreference;
    private MenuItem miAdd;
    private MenuItem miRemove;
    private MenuItem menuItem3;
    private MenuItem miRefresh;
    private MenuItem miProperties;

    private void InitializeComponent() {
        cmPreference = new ContextMenu();
        miAdd = new MenuItem();
        miRemove = new MenuItem();
        menuItem3 = new MenuItem();
        miRefresh = new MenuItem();
        miProperties = new MenuItem();
        lvMediaServerPref = new CListView();
        chNo = new ColumnHeader();
        chName = new ColumnHeader();
        chDescription = new ColumnHeader();
        SuspendLayout();

        cmPreference.MenuItems.AddRange(
            new MenuItem[] {
                miAdd,
                miRemove,
                menuItem3,
                miRefresh,
                miProperties,
            });

        miAdd.Index = 0;
        miAdd.Text = "Add Media Server Cluster";
        miAdd.Click += new EventHandler(miAdd_Click);

        miRemove.Index = 1;
        miRemove.Text = "Delete";
        miRemove.Click += new EventHandler(miRemove_Click);

        menuItem3.Index = 2;
        menuItem3.Text = "-";

        miRefresh.Index = 3;
        miRefresh.Shortcut = Shortcut.F5;
        miRefresh.Text = "Refresh";
        miRefresh.Click += new EventHandler(miRefresh_Click);

        miProperties.Index = 4;
        miProperties.Text = "Properties";
        miProperties.Click += new EventHandler(lvMediaServerPref_DoubleClick);

        // lvMediaServerPref
        lvMediaServerPref.BorderStyle = BorderStyle.None;
        lvMediaServerPref.Columns.AddRange(
            new[] {
                chNo,
                chName,
                chDescription,
            });
        lvMediaServerPref.Dock = DockStyle.Fill;
        lvMediaServerPref.FullRowSelect = true;
        lvMediaServerPref.GridLines = true;
        lvMediaServerPref.Location = new System.Drawing.Point(0, 0);
        lvMediaServerPref.Name = "lvMediaServerPref";
        lvMediaServerPref.Size = new System.Drawing.Size(605, 294);
        lvMediaServerPref.Sorting = SortOrder.Ascending;
        lvMediaServerPref.TabIndex = 5;
        lvMediaServerPref.UseCompatibleStateImageBehavior = false;
        lvMediaServerPref.View = View.Details;
        lvMediaServerPref.DoubleClick +=
            new EventHandler(lvMediaServerPref_DoubleClick);
        lvMediaServerPref.ColumnClick +=
            new ColumnClickEventHandler(lvMediaServerPref_ColumnClick);
        lvMediaServerPref.MouseDown +=
            new MouseEventHandler(lvMediaServerPref_MouseDown);
        // chNo
        chNo.Text = "No.";
        chNo.Width = 40;

        // chName
        chName.Text = "Cluster Name";
        chName.Width = 170;

        // chDescription
        chDescription.Text = "Description";
        chDescription.Width = 340;

        // MediaServerPreferenceFrm
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(605, 294);
        Controls.Add(lvMediaServerPref);
        Controls.SetChildIndex(lvMediaServerPref, 0);
        Name = "MediaServerPreferenceFrm";
        Text = "Media Server Cluster";
        ResumeLayout(false);
    }

    #endregion

    private void initComponent() {
        Text = "Media Server Cluster";
    }

    /// <summary>
    /// Server node whose DS is cast to DServer for every directory call and the user level check,
    /// and whose Forms is cast to DsForm on close.
    /// </summary>
    private MenuNode m_oServerNode;
    /// <summary>
    /// Direction of the last sort. It is shared by all columns and starts at None, so the first
    /// click on any column sorts descending.
    /// </summary>
    private SortOrder m_oSorting;

    public MediaServerPreferenceFrm(MenuNode oServerNode) {
        InitializeComponent();

        m_oServerNode = oServerNode;

        initComponent();

        m_oSorting = SortOrder.None;

        // The control's own menu is set before levelControl runs, because levelControl may clear
        // it.
        ContextMenu = cmPreference;

        levelControl();
    }

    /// <summary>
    /// Users at monitor level lose the list's own context menus. The menu set on the control itself
    /// in the constructor is removed as well.
    /// </summary>
    public void levelControl() {
        // The cast assumes DS is a DServer; any other type throws InvalidCastException.
        if (((DServer) m_oServerNode.DS).Level ==
            UserLevel.ulMonitor) {
            ContextMenu = null;
            lvMediaServerPref.ContextMenu = null;
            lvMediaServerPref.ContextMenuStrip = null;
        }
    }

    public void LoadMediaServerPreferenceList() {
        string sName = "";
        string sDescription = "";

        try {
            // The list is cleared before the search, so a search that throws leaves it empty or
            // partly filled.
            lvMediaServerPref.Items.Clear();

            ArrayList oList =
                ((DServer) m_oServerNode.DS).Ldap.searchDirectory(
                    "(objectClass=mdocMediaCluster)",
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PREFERENCE));

            for (int i = 0; i < oList.Count; i++) {
                CLdapEntry oEntry = (CLdapEntry) oList[i];

                string[] sArrData = new string[3];

                sDescription = "";
                // cn is read with no presence check, unlike description. A missing description
                // becomes an empty string, because sDescription is reset above on each pass.
                sName = ((CAttribute) oEntry.Attributes["cn"]).Value;

                if (oEntry.Attributes.ContainsKey("description"))
                    sDescription =
                        ((CAttribute) oEntry.Attributes["description"]).Value;

                // No. is the 1-based position in the search result; for example, the third entry
                // returned gets "3".
                sArrData[0] = (i + 1).ToString();
                sArrData[1] = sName;
                sArrData[2] = sDescription;

                // The item keeps its CLdapEntry so later handlers can read its DN and mdatTag.
                MnmItem oListItem = new MnmItem(sArrData, oEntry);

                lvMediaServerPref.Items.Add(oListItem);
            }
        } catch (NullReferenceException oException) {
            // A NullReferenceException is only logged: no message box, no restart, and rows added
            // before it stay.
            Debug.println(oException.ToString());
        } catch (Exception oException) {
            Debug.println(oException.ToString());
            MessageBox.Show(
                this,
                oException.Message,
                "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            // Any other failure is shown and then passed to TimeoutRestart along with its message.
            Common.Main.TimeoutRestart(
                m_oServerNode,
                oException.Message);
        }
    }

    private void lvMediaServerPref_ColumnClick(
        object sender,
        ColumnClickEventArgs e) {
        // A new comparer is built for the clicked column on every click. Only column 0 (No.) sets
        // bNumeric.
        ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);
        if (e.Column == 0)
            oComparer.bNumeric = true;

        // Toggles on the shared m_oSorting. None or Ascending leads to a descending sort, and
        // Descending leads to an ascending one. For example, a first click gives descending, a
        // second gives ascending, and a click on another column then gives descending.
        switch (m_oSorting) {
        case SortOrder.None:
        case SortOrder.Ascending:
            oComparer.SortingType = SortOrder.Descending;
            lvMediaServerPref.ListViewItemSorter = oComparer;
            lvMediaServerPref.Sort();
            m_oSorting = SortOrder.Descending;
            break;
        case SortOrder.Descending:
            oComparer.SortingType = SortOrder.Ascending;
            lvMediaServerPref.ListViewItemSorter = oComparer;
            lvMediaServerPref.Sort();
            m_oSorting = SortOrder.Ascending;
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Also handles the Properties menu item. With no row selected, SelectedItems[0] throws
    /// ArgumentOutOfRangeException, which reaches the catch below.
    /// </summary>
    private void lvMediaServerPref_DoubleClick(object sender, EventArgs e) {
        try {
            Cursor = Cursors.WaitCursor;

            MnmItem item =
                (MnmItem) lvMediaServerPref.SelectedItems[0];

            //
            // item gets Dn
            //
            MediaServerPreferencePropertiesFrm propertiesForm =
                new MediaServerPreferencePropertiesFrm(
                    this,
                    m_oServerNode,
                    item.Entry.getDn());

            propertiesForm.ShowDialog(this);
        } catch (Exception ex) {
            MessageBox.Show(
                this,
                ex.Message,
                "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
        } finally {
            // The wait cursor is reset whether the dialog returns or throws.
            Cursor = Cursors.Default;
        }
    }

    private void lvMediaServerPref_MouseDown(
        object sender,
        MouseEventArgs e) {
        // Right-clicking a row enables every menu item, the separator included. Right-clicking
        // empty space disables Delete and Properties and leaves Add and Refresh as they were.
        if (e.Button == MouseButtons.Right) {
            MnmItem oItem =
                (MnmItem) lvMediaServerPref.GetItemAt(e.X, e.Y);

            if (oItem != null) {
                for (int i = 0;
                    i < cmPreference.MenuItems.Count;
                    i++) {
                    cmPreference.MenuItems[i].Enabled = true;
                }
            } else {
                miRemove.Enabled = false;
                miProperties.Enabled = false;
            }
        }
    }

    private void MediaServerPreferenceFrm_FormClosed(
        object sender,
        FormClosedEventArgs e) {
        // Tells the node's DsForm to drop this view; this is skipped when there is no node.
        if (m_oServerNode != null)
            ((DsForm) m_oServerNode.Forms).
                RemoveMediaServerPreferenceFrm();
    }

    public void AddMsPreference() {
        try {
            Cursor = Cursors.WaitCursor;

            // No DN is passed here, unlike the properties path, so the dialog is opened for a new
            // cluster.
            MediaServerPreferencePropertiesFrm propertyFrm =
                new MediaServerPreferencePropertiesFrm(
                    this,
                    m_oServerNode);
            propertyFrm.ShowDialog(this);
        } catch (Exception oException) {
            MessageBox.Show(
                this,
                oException.Message,
                "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            Common.Main.TimeoutRestart(
                m_oServerNode,
                oException.Message);
        } finally {
            Cursor = Cursors.Default;
        }
    }

    private void miAdd_Click(object sender, EventArgs e) {
        AddMsPreference();
    }

    /// <summary>
    /// One confirmation covers the whole selection. Clusters that are not in use are deleted
    /// directly. For an in-use cluster with several rows selected, an AddressRemoveFrm is shown: OK
    /// applies to every in-use cluster that follows, No skips this one and Cancel stops. With one
    /// row selected, a Yes/No box is shown instead.
    /// </summary>
    private void miRemove_Click(object sender, EventArgs e) {
        if (MessageBox.Show(
            this,
            "Do you want to delete cluster?",
            "Confirm",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question) == DialogResult.Yes) {
            try {
                bool bOk = false;
                // The loop runs ItemCount times but indexes by nSkipped. A deleted row leaves the
                // selection, so the next selected row shifts into that slot, while a skipped row
                // stays and raises nSkipped. Example: with A, B and C selected, skipping A sets
                // nSkipped to 1, B is deleted at index 1, and C then moves to index 1.
                int ItemCount = lvMediaServerPref.SelectedItems.Count;
                int nSkipped = 0;

                for (int i = ItemCount - 1;
                    i >= 0;
                    i--) {
                    MnmItem item =
                        (MnmItem) lvMediaServerPref.SelectedItems[nSkipped];

                    // mdatTag is the cluster id that pools and profiles store in
                    // cmatMediaClusterId.
                    string sClusterId =
                        ((CAttribute) item.Entry.Attributes["mdatTag"]).Value;

                    if (IsPreferenceInuse(sClusterId)) {
                        DialogResult result = DialogResult.No;

                        if (!bOk) {
                            if (ItemCount > 1) {
                                AddressRemoveFrm removeFrom =
                                    new AddressRemoveFrm();
                                removeFrom.Message =
                                    "Cluster already included. "
                                    + "Do you want to delete media server cluster?";
                                result =
                                    removeFrom.ShowDialog(this);
                            } else {
                                result = MessageBox.Show(
                                    this,
                                    "Cluster already included. "
                                    + "Do you want to delete media server cluster?",
                                    "Confirm",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question);
                            }

                            // OK sets bOk so later in-use clusters are deleted without asking. Yes
                            // from the single-row box falls through to the delete.
                            if (result == DialogResult.OK) {
                                bOk = true;
                                result = DialogResult.Yes;
                            } else if (result == DialogResult.No) {
                                nSkipped++;
                                continue;
                            } else if (result ==
                                DialogResult.Cancel) {
                                break;
                            }
                        } else {
                            result = DialogResult.Yes;
                        }

                        // Any result other than Yes returns and ends the whole loop.
                        if (result != DialogResult.Yes)
                            return;

                        // Delete - Yes
                        if (item != null) {
                            // The escaped id goes into the filters, while removeOneProperty is
                            // given the raw id.
                            string sEscapedId = EscapeFilterValue(sClusterId);

                            string sFilter =
                                "(&(cmatMediaClusterId=" + sEscapedId
                                + ")(objectClass=cmocAddressPool))";

                            // Each address pool that references the cluster loses that one
                            // cmatMediaClusterId value before the cluster entry itself is deleted.
                            ArrayList oPoolList =
                                ((DServer) m_oServerNode.DS).Ldap.
                                    searchAllDirectory(
                                        sFilter,
                                        Common.GetSearchBaseDnText(
                                            Common.PATH_MEDIA_ADDRESSPOOL));

                            for (int j = 0; j < oPoolList.Count; j++) {
                                CLdapEntry oEntry = (CLdapEntry) oPoolList[j];

                                ((DServer) m_oServerNode.DS).Ldap.
                                    removeOneProperty(
                                        oEntry.getDn(),
                                        "cmatMediaClusterId",
                                        sClusterId);
                            }

                            sFilter =
                                "(cmatMediaClusterId=" + sEscapedId + ")";

                            // The same is done for every entry under the media profiles base that
                            // carries the id, with no objectClass restriction.
                            ArrayList oProfileList =
                                ((DServer) m_oServerNode.DS).Ldap.
                                    searchAllDirectory(
                                        sFilter,
                                        Common.GetSearchBaseDnText(
                                            Common.PATH_MEDIA_PROFILES));

                            for (int j = 0; j < oProfileList.Count; j++) {
                                CLdapEntry oEntry = (CLdapEntry) oProfileList[j];

                                ((DServer) m_oServerNode.DS).Ldap.
                                    removeOneProperty(
                                        oEntry.getDn(),
                                        "cmatMediaClusterId",
                                        sClusterId);
                            }

                            ((DServer) m_oServerNode.DS).Ldap.
                                deleteEntry(item.Entry.getDn());
                        } else {
                            return;
                        }
                    } else {
                        if (item != null) {
                            ((DServer) m_oServerNode.DS).Ldap.
                                deleteEntry(item.Entry.getDn());
                        } else {
                            return;
                        }
                    }

                    // Runs after each deletion, in use or not, and before the row is removed.
                    Common.UpdateLastModAttr(
                        ((DServer) m_oServerNode.DS).Ldap,
                        Common.GetSearchBaseDnText(
                            Common.PATH_MEDIA_PREFERENCE));

                    lvMediaServerPref.SelectedItems[nSkipped].Remove();
                }
            } catch (Exception oException) {
                // A failure stops the loop partway: clusters already deleted stay deleted and
                // their rows are already gone.
                MessageBox.Show(
                    this,
                    oException.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                Common.Main.TimeoutRestart(
                    m_oServerNode,
                    oException.Message);
            }
        }
    }

    /// <summary>
    /// Returns true if any address pool references the id. The profile search runs only when no
    /// pool matches.
    /// </summary>
    private bool IsPreferenceInuse(string sId) {
        try {
            string sEscapedId = EscapeFilterValue(sId);

            string sFilter =
                "(&(cmatMediaClusterId=" + sEscapedId
                + ")(objectClass=cmocAddressPool))";

            ArrayList oList =
                ((DServer) m_oServerNode.DS).Ldap.searchAllDirectory(
                    sFilter,
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_ADDRESSPOOL));

            if (oList.Count > 0)
                return true;

            sFilter = "(cmatMediaClusterId=" + sEscapedId + ")";

            oList =
                ((DServer) m_oServerNode.DS).Ldap.searchAllDirectory(
                    sFilter,
                    Common.GetSearchBaseDnText(Common.PATH_MEDIA_PROFILES));

            if (oList.Count > 0)
                return true;

            return false;
        } catch (Exception e) {
            throw e;
        }
    }

    private static string EscapeFilterValue(string sValue) {
        // A null value returns null.
        if (sValue == null)
            return null;

        // Replaces LDAP filter specials with a backslash and two hex digits. The backslash is
        // replaced first so the backslashes added by later replacements are not escaped again; for
        // example, a(1)* becomes a\281\29\2a.
        return sValue.Replace("\\", "\\5c")
            .Replace("*", "\\2a")
            .Replace("(", "\\28")
            .Replace(")", "\\29")
            .Replace("\0", "\\00");
    }

    private void miRefresh_Click(object sender, EventArgs e) {
        LoadMediaServerPreferenceList();
    }

    /// <summary>
    /// Hands out the list view itself, so callers can read or change its rows directly.
    /// </summary>
    public CListView GetLvControl() {
        return lvMediaServerPref;
    }
}

#endregion
}
