/*
 * Shows the directory's cluster address entries in a numbered, sortable list with name and
 * description columns, and lets the user add, open or delete them from a right-click menu or by
 * double-clicking. The constructor does not fill the list, so LoadGlobalRouteAddressList must be
 * called after construction and after each change. Adding and opening both show
 * GlobalRouteAddressPropertiesFrm modally with this form passed in. Deleting removes each selected
 * entry from the directory, then its row, then renumbers the rows. Every directory call goes
 * through the server node handed to the constructor, and closing the window tells that node's
 * DsForm to drop it.
 */
namespace weltedex.ui.services.cm.dialplan
{
    using weltedex.comm;
    using weltedex.ldap;
    using weltedex.share;
    using weltedex.share.control;
    using weltedex.ui.services.cm.dialplan.prop;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ListViewEmbeddedControls;

    public class GlobalRouteAddressFrm : Form
    {
        private ColumnHeader chDescription;
        private ColumnHeader chGlobalName;
        private ColumnHeader chNo;
        private System.ComponentModel.Container components = null;
        private ContextMenu cmGlobal;
        private CListView m_lvGlobalRouteAddress;
        /// <summary>
        /// One direction is shared by all columns, so after a click on one column a click on
        /// another column sorts the other way.
        /// </summary>
        private SortOrder m_oGlobalRouteAddressSorting;
        private MenuNode m_oServerNode;
        private MenuItem menuItem3;
        private MenuItem miAddGlobal;
        private MenuItem miPropertiesGlobal;
        private MenuItem miRemoveGlobal;

        public GlobalRouteAddressFrm(MenuNode oServerNode)
        {
            this.m_oServerNode = oServerNode;
            this.InitializeComponent();
            this.m_oGlobalRouteAddressSorting = SortOrder.None;
            this.Text = this.Text + " - " + this.m_oServerNode.Text.Substring(0, this.m_oServerNode.Text.LastIndexOf('('));
        }

        private void GlobalRouteAddressFrm_Closed(object sender, EventArgs e)
        {
            // Assumes the node's Forms object is a DsForm, and lets it drop its reference to this
            // window.
            if (this.m_oServerNode != null)
            {
                ((DsForm)this.m_oServerNode.Forms).RemoveGlobalRouteAddressFrm();
            }
        }

        /// <summary>
        /// Returns the live list view, so callers change the rows shown here directly.
        /// </summary>
        public ListView GetListControl()
        {
            return this.m_lvGlobalRouteAddress;
        }

        private void InitializeComponent()
        {
            this.m_lvGlobalRouteAddress = new CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chGlobalName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmGlobal = new ContextMenu();
            this.miAddGlobal = new MenuItem();
            this.miRemoveGlobal = new MenuItem();
            this.menuItem3 = new MenuItem();
            this.miPropertiesGlobal = new MenuItem();
            base.SuspendLayout();
            this.m_lvGlobalRouteAddress.BorderStyle = BorderStyle.None;
            this.m_lvGlobalRouteAddress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNo, this.chGlobalName, this.chDescription });
            this.m_lvGlobalRouteAddress.ContextMenu = this.cmGlobal;
            this.m_lvGlobalRouteAddress.Dock = DockStyle.Fill;
            this.m_lvGlobalRouteAddress.FullRowSelect = true;
            this.m_lvGlobalRouteAddress.GridLines = true;
            this.m_lvGlobalRouteAddress.Location = new Point(0, 0);
            this.m_lvGlobalRouteAddress.Name = "m_lvGlobalRouteAddress";
            this.m_lvGlobalRouteAddress.Size = new Size(0x278, 0x1a5);
            this.m_lvGlobalRouteAddress.Sorting = SortOrder.Ascending;
            this.m_lvGlobalRouteAddress.TabIndex = 3;
            this.m_lvGlobalRouteAddress.View = System.Windows.Forms.View.Details;
            this.m_lvGlobalRouteAddress.MouseDown += new MouseEventHandler(this.m_lvGlobalRouteAddress_MouseDown);
            this.m_lvGlobalRouteAddress.DoubleClick += new EventHandler(this.m_lvGlobalRouteAddress_DoubleClick);
            this.m_lvGlobalRouteAddress.ColumnClick += new ColumnClickEventHandler(this.m_lvGlobalRouteAddress_ColumnClick);
            this.chNo.Text = "No";
            this.chNo.Width = 40;
            this.chGlobalName.Text = "Global Route Address Name";
            this.chGlobalName.Width = 200;
            this.chDescription.Text = "Description";
            this.chDescription.Width = 350;
            this.cmGlobal.MenuItems.AddRange(new MenuItem[] { this.miAddGlobal, this.miRemoveGlobal, this.menuItem3, this.miPropertiesGlobal });
            this.miAddGlobal.Index = 0;
            this.miAddGlobal.Text = "Add Route Address";
            this.miAddGlobal.Click += new EventHandler(this.miAddGlobal_Click);
            this.miRemoveGlobal.Index = 1;
            this.miRemoveGlobal.Text = "Delete";
            this.miRemoveGlobal.Click += new EventHandler(this.miRemoveGlobal_Click);
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            this.miPropertiesGlobal.Index = 3;
            this.miPropertiesGlobal.Text = "Properties";
            this.miPropertiesGlobal.Click += new EventHandler(this.miPropertiesGlobal_Click);
            base.AutoScaleBaseSize = new Size(6, 14);
            base.ClientSize = new Size(0x278, 0x1a5);
            base.Controls.Add(this.m_lvGlobalRouteAddress);
            base.Name = "GlobalRouteAddressFrm";
            this.Text = "Global Route Address";
            base.Closed += new EventHandler(this.GlobalRouteAddressFrm_Closed);
            base.ResumeLayout(false);
        }

        public void LoadGlobalRouteAddressList()
        {
            try
            {
                // Clearing first keeps repeated reloads from adding duplicate rows.
                this.m_lvGlobalRouteAddress.Items.Clear();
                ArrayList arrayList = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocClusterAddress)", Common.GetSearchBaseDnText(Common.PATH_CLUSTER_ADDRESSES));
                for (int i = 0; i < arrayList.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)arrayList[i];
                    // The number column is the row's position in the search result, not a stored
                    // value, and each entry needs a cn attribute.
                    string[] itemStrings = new string[] { (i + 1).ToString(), ((CAttribute)entry.Attributes["cn"]).Value, null };
                    if (entry.Attributes.ContainsKey("description"))
                    {
                        // An entry with no description leaves the third cell null, which shows as
                        // blank.
                        itemStrings[2] = ((CAttribute)entry.Attributes["description"]).Value;
                    }
                    // The row keeps its directory entry so that the open and delete handlers can
                    // get its full path.
                    MnmItem item = new MnmItem(itemStrings, entry);
                    this.m_lvGlobalRouteAddress.Items.Add(item);
                }
            }
            catch (Exception exception)
            {
                // Load errors are not shown here but passed on to the caller.
                throw exception;
            }
        }

        private void m_lvGlobalRouteAddress_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItemComparer comparer = new ListViewItemComparer(e.Column);
            if (e.Column == 0)
            {
                // Column 0 compares as numbers, so "10" sorts after "9" and not between "1" and
                // "2".
                comparer.bNumeric = true;
            }
            switch (this.m_oGlobalRouteAddressSorting)
            {
                // The stored direction starts at None, so the first click on any column sorts
                // descending.
                case SortOrder.None:
                case SortOrder.Ascending:
                    comparer.SortingType = SortOrder.Descending;
                    this.m_lvGlobalRouteAddress.ListViewItemSorter = comparer;
                    this.m_lvGlobalRouteAddress.Sort();
                    this.m_oGlobalRouteAddressSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    comparer.SortingType = SortOrder.Ascending;
                    this.m_lvGlobalRouteAddress.ListViewItemSorter = comparer;
                    this.m_lvGlobalRouteAddress.Sort();
                    this.m_oGlobalRouteAddressSorting = SortOrder.Ascending;
                    break;
            }
        }

        private void m_lvGlobalRouteAddress_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // With no row selected, SelectedItems[0] throws, and the catch below shows the
                // message.
                MnmItem item = (MnmItem)this.m_lvGlobalRouteAddress.SelectedItems[0];
                // Passing mode 1 with the entry's path opens an existing address, while the add
                // handler passes 0 and no path.
                GlobalRouteAddressPropertiesFrm frm = new GlobalRouteAddressPropertiesFrm(this, this.m_oServerNode, item.Entry.getFullPath(), 1);
                frm.ShowDialog(this);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                // Every failure is also passed on to TimeoutRestart with this server node.
                Common.Main.TimeoutRestart(this.m_oServerNode, exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void m_lvGlobalRouteAddress_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A click on empty space returns null, which then disables only Delete and
                // Properties, and Add stays enabled.
                MnmItem itemAt = (MnmItem)this.m_lvGlobalRouteAddress.GetItemAt(e.X, e.Y);
                if (itemAt != null)
                {
                    // A right-click on a row enables every item again, since an earlier click on
                    // empty space may have disabled some.
                    for (int i = 0; i < this.cmGlobal.MenuItems.Count; i++)
                    {
                        this.cmGlobal.MenuItems[i].Enabled = true;
                    }
                }
                else
                {
                    this.miRemoveGlobal.Enabled = false;
                    this.miPropertiesGlobal.Enabled = false;
                }
            }
        }

        private void miAddGlobal_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                GlobalRouteAddressPropertiesFrm frm = new GlobalRouteAddressPropertiesFrm(this, this.m_oServerNode, 0);
                frm.Text = "Add Global Route Address";
                frm.ShowDialog(this);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                Common.Main.TimeoutRestart(this.m_oServerNode, exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void miPropertiesGlobal_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                MnmItem item = (MnmItem)this.m_lvGlobalRouteAddress.SelectedItems[0];
                new GlobalRouteAddressPropertiesFrm(this, this.m_oServerNode, item.Entry.getFullPath(), 1).ShowDialog(this);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                Common.Main.TimeoutRestart(this.m_oServerNode, exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void miRemoveGlobal_Click(object sender, EventArgs e)
        {
            // One confirmation covers the whole selection.
            if (MessageBox.Show(this, "Are you sure you want to delete this route address?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Each pass reads SelectedItems[0] again because removing the row also takes
                    // it out of the selection. If a directory delete throws, the loop stops,
                    // entries deleted before it stay deleted, and that row stays in the list.
                    while (this.m_lvGlobalRouteAddress.SelectedItems.Count != 0)
                    {
                        MnmItem itemToRemove = (MnmItem)this.m_lvGlobalRouteAddress.SelectedItems[0];
                        if (itemToRemove != null)
                        {
                            ((DServer)this.m_oServerNode.DS).Ldap.deleteEntry(itemToRemove.Entry.getFullPath());
                            // The last-modified attribute on the cluster addresses base is updated
                            // once for each deleted entry.
                            Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.GetSearchBaseDnText(Common.PATH_CLUSTER_ADDRESSES));
                            this.m_lvGlobalRouteAddress.SelectedItems[0].Remove();
                        }
                    }
                    // Renumbers from the first row, so deleting row 2 of 1, 2, 3 leaves 1, 2.
                    // After an exception the numbers are not rewritten.
                    this.UpdateOrderNumber(0);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                    Common.Main.TimeoutRestart(this.m_oServerNode, exception.Message);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets each row's first cell, from nIndex onward, to its position plus one, using the
        /// current order on screen, sorted or not.
        /// </summary>
        private void UpdateOrderNumber(int nIndex)
        {
            for (int i = nIndex; i < this.m_lvGlobalRouteAddress.Items.Count; i++)
            {
                this.m_lvGlobalRouteAddress.Items[i].Text = (i + 1).ToString();
            }
        }
    }
}
