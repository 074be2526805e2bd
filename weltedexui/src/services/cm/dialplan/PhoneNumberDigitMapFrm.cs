/*
 * Lists phone number digit map entries from the server node's LDAP directory in a list view and
 * lets the user add, open, delete and refresh them. LoadPhoneNumberDigitMapList fills the rows,
 * and each row keeps its LDAP entry so the properties dialog and Delete can find the entry's DN.
 * Column clicks flip one shared sort direction, right-clicks set which menu items are enabled, and
 * levelControl removes the context menu for monitor-level users. After deleting, the form updates
 * a last-modified attribute under the addresses path.
 */
using System;
using System.Windows.Forms;
using MRG.Controls.UI;

using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.comm;

namespace weltedex.ui.services.cm.dialplan
{
    public class PhoneNumberDigitMapFrm : ContentControl, IUserLevel
    {
        private weltedex.share.control.CListView lvDigitMap;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.Windows.Forms.ContextMenuStrip cmsDigitMap;
        private System.Windows.Forms.ToolStripMenuItem miAddPhoneNumberDigitMapToolStrip;
        private System.Windows.Forms.ToolStripMenuItem miDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miRefresh;
        private System.Windows.Forms.ToolStripMenuItem miProperties;
        private System.Windows.Forms.ColumnHeader chPartition;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Gives access to the server object (cast to DServer for its user level and LDAP
        /// connection) and to the registry of open forms.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;
        /// <summary>
        /// The direction of the last applied column sort; it is shared by all columns, not kept per
        /// column.
        /// </summary>
        private System.Windows.Forms.SortOrder m_oSorting;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvDigitMap = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsDigitMap = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAddPhoneNumberDigitMapToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.chPartition = new System.Windows.Forms.ColumnHeader();
            this.cmsDigitMap.SuspendLayout();
            this.SuspendLayout();
            //
            // lvDigitMap
            //
            this.lvDigitMap.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvDigitMap.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chPartition,
            this.chDescription});
            this.lvDigitMap.ContextMenuStrip = this.cmsDigitMap;
            this.lvDigitMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDigitMap.FullRowSelect = true;
            this.lvDigitMap.GridLines = true;
            this.lvDigitMap.Location = new System.Drawing.Point(0, 0);
            this.lvDigitMap.Name = "lvDigitMap";
            this.lvDigitMap.Size = new System.Drawing.Size(658, 451);
            this.lvDigitMap.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvDigitMap.TabIndex = 6;
            this.lvDigitMap.UseCompatibleStateImageBehavior = false;
            this.lvDigitMap.View = System.Windows.Forms.View.Details;
            this.lvDigitMap.DoubleClick += new System.EventHandler(this.lvDigitMap_DoubleClick);
            this.lvDigitMap.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDigitMap_ColumnClick);
            this.lvDigitMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvDigitMap_MouseDown);
            //
            // chNo
            //
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            //
            // chName
            //
            this.chName.Text = "Digit Pattern";
            this.chName.Width = 185;
            //
            // chDescription
            //
            this.chDescription.Text = "Description";
            this.chDescription.Width = 250;
            //
            // cmsDigitMap
            //
            this.cmsDigitMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddPhoneNumberDigitMapToolStrip,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsDigitMap.Name = "cmsDigitMap";
            this.cmsDigitMap.Size = new System.Drawing.Size(241, 98);
            //
            // miAddPhoneNumberDigitMapToolStrip
            //
            this.miAddPhoneNumberDigitMapToolStrip.Name = "miAddPhoneNumberDigitMapToolStrip";
            this.miAddPhoneNumberDigitMapToolStrip.Size = new System.Drawing.Size(240, 22);
            this.miAddPhoneNumberDigitMapToolStrip.Text = "Add PhoneNumber Digit Map";
            this.miAddPhoneNumberDigitMapToolStrip.Click += new System.EventHandler(this.miAddPhoneNumberDigitMapToolStrip_Click);
            //
            // miDelete
            //
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(240, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            //
            // toolStripMenuItem1
            //
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(237, 6);
            //
            // miRefresh
            //
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.miRefresh.Size = new System.Drawing.Size(240, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            //
            // miProperties
            //
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(240, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvDigitMap_DoubleClick);
            //
            // chPartition
            //
            this.chPartition.Text = "Partition";
            this.chPartition.Width = 100;
            //
            // PhoneNumberDigitMapFrm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 451);
            this.Controls.Add(this.lvDigitMap);
            this.Controls.SetChildIndex(this.lvDigitMap, 0);
            this.Name = "PhoneNumberDigitMapFrm";
            this.Text = "Phone Number Digit Map";
            this.cmsDigitMap.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void initComponent()
        {
            this.Text = "Phone Number Digit Map";
        }

        /// <summary>
        /// levelControl must run after InitializeComponent, because the context menu strip it may
        /// clear is assigned there. m_oSorting starts at None, so the first column click sorts
        /// descending.
        /// </summary>
        public PhoneNumberDigitMapFrm(weltedex.share.MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
			InitializeComponent();
            initComponent();
            m_oSorting = SortOrder.None;
			levelControl ();
        }
		/// <summary>
		/// For monitor-level users it clears both the ContextMenu and the ContextMenuStrip, so
		/// right-clicking the list shows no add, delete or properties commands. Other levels keep
		/// the menu.
		/// </summary>
		public void levelControl()
		{
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				this.lvDigitMap.ContextMenu = null;
				this.lvDigitMap.ContextMenuStrip = null;
			}
		}

        /// <summary>
        /// When a server node is set, asks its form registry to drop its reference to this digit
        /// map form.
        /// </summary>
        private void PhoneNumberDigitMapFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemovePhoneNumberDigitMapFrm();
            }
        }

        /// <summary>
        /// Clears the list and runs a fresh LDAP search, so every call rebuilds all rows. A
        /// NullReferenceException is only logged, which can leave the list partly filled. Any other
        /// exception is logged and thrown again to the caller.
        /// </summary>
        public void LoadPhoneNumberDigitMapList()
        {
            try
            {
                lvDigitMap.Items.Clear();
                // Maps partition id values to display names, used to fill the Partition column.
                System.Collections.Hashtable ht = Common.GetPartitionList(((DServer)m_oServerNode.DS).Ldap);
                string filter = "(&(objectClass=cmocAddress)(cmatAddressT=9))";
                System.Collections.ArrayList results = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.PATH_DIGIT_MAP);
                for (int i = 0; i < results.Count; i++)
                {
                    weltedex.ldap.CLdapEntry vc = (weltedex.ldap.CLdapEntry)results[i];
                    String[] strarr = new String[4];
                    // Row numbers follow the search result order and start at 1, so results[2] is
                    // shown as "3".
                    strarr[0] = (i+1).ToString();
                    strarr[1] = ((weltedex.ldap.CAttribute)vc.Attributes["cmatAddressString"]).Value;
                    // If the partition attribute is missing, or its id is not a key in the
                    // partition map, the Partition cell stays empty. A missing description
                    // likewise leaves its cell empty.
                    if (vc.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        String name = ((weltedex.ldap.CAttribute)vc.Attributes["cmatPartitionId"]).Value;
                        if (ht.ContainsKey(name))
                        {
                            strarr[2] = ht[name].ToString();
                        }
                    }
                    if (vc.Attributes.ContainsKey("description"))
                    {
                        strarr[3] = ((weltedex.ldap.CAttribute)vc.Attributes["description"]).Value;
                    }
                    // The item keeps the LDAP entry, so later handlers can read its DN.
                    weltedex.share.MnmItem item = new weltedex.share.MnmItem(strarr, vc);
                    lvDigitMap.Items.Add(item);
                }

            }
            catch (NullReferenceException npe)
            {
                Debug.println(npe.ToString());
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Column 0 is compared as numbers, so "10" sorts after "9". The other columns use the
        /// comparer's default. Since the direction is shared, if the last sort was ascending on any
        /// column, clicking a different column sorts that column descending.
        /// </summary>
        private void lvDigitMap_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            ListViewItemComparer olistViewSorter =
                new ListViewItemComparer(e.Column);

            if (e.Column == 0)
            {
                olistViewSorter.bNumeric = true;
            }

            switch (m_oSorting)
            {
                case System.Windows.Forms.SortOrder.None:
                case System.Windows.Forms.SortOrder.Ascending:
                    olistViewSorter.SortingType = System.Windows.Forms.SortOrder.Descending;
                    this.lvDigitMap.ListViewItemSorter = olistViewSorter;
                    this.lvDigitMap.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Descending;
                    break;
                case System.Windows.Forms.SortOrder.Descending:
                    olistViewSorter.SortingType = System.Windows.Forms.SortOrder.Ascending;
                    this.lvDigitMap.ListViewItemSorter = olistViewSorter;
                    this.lvDigitMap.Sort();
                    m_oSorting = System.Windows.Forms.SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// Also handles the Properties menu item. It opens the properties dialog for the first
        /// selected row's DN. Any exception, including having no row selected, is shown and passed
        /// to TimeoutRestart. The finally block always restores the cursor.
        /// </summary>
        private void lvDigitMap_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.lvDigitMap.SelectedItems[0];
                ui.services.cm.dialplan.prop.PhoneNumberDigitMapPropertiesFrm digitMapfrm = new ui.services.cm.dialplan.prop.PhoneNumberDigitMapPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
                digitMapfrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Only right-clicks change item states. Over a row, every menu item is enabled. Over empty
        /// space, Delete and Properties are disabled, and Add and Refresh keep their current state.
        /// </summary>
        private void lvDigitMap_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.lvDigitMap.GetItemAt(e.X, e.Y);
                if (oItem != null)
                {
                    for (int i = 0; i < this.cmsDigitMap.Items.Count; i++)
                    {
                        this.cmsDigitMap.Items[i].Enabled = true;
                    }
                }
                else
                {
                    this.miDelete.Enabled = false;
                    this.miProperties.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the same properties dialog as the Properties command, but without a DN. Errors are
        /// handled the same way as in the double-click handler.
        /// </summary>
        public void AddPhoneNumberDigitMap()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ui.services.cm.dialplan.prop.PhoneNumberDigitMapPropertiesFrm digitMapfrm = new ui.services.cm.dialplan.prop.PhoneNumberDigitMapPropertiesFrm(this, m_oServerNode);
                digitMapfrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void miAddPhoneNumberDigitMapToolStrip_Click(object sender, System.EventArgs e)
        {
            AddPhoneNumberDigitMap();
        }

        /// <summary>
        /// Deletes every selected row after one confirmation. Each directory delete is tried on its
        /// own, so one failure does not stop the others.
        /// </summary>
        private void miDelete_Click(object sender, System.EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, "Do you want to delete phone number digit map?",
               "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                try
                {
                    bool bDeleted = false;
                    string strError = null;
                    while (lvDigitMap.SelectedItems.Count > 0)
                    {
                        MnmItem oItem = (MnmItem)this.lvDigitMap.SelectedItems[0];
                        if (oItem != null)
                        {
                            try
                            {
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                            }
                            catch (Exception ex)
                            {
                                weltedex.debug.DebugView.Debug.println(ex.ToString());
                                // Only the last failure's message is kept and shown after the
                                // loop.
                                strError = ex.Message;
                                // Deselecting the failed row removes it from SelectedItems, so the
                                // loop moves on to the next selected row instead of retrying this
                                // one.
                                oItem.Selected = false;
                                continue;
                            }
                            bDeleted = true;
                        }
                        // Removing the row shrinks SelectedItems, which is what ends the loop; a
                        // row whose directory delete failed is deselected and kept instead.
                        this.lvDigitMap.SelectedItems[0].Remove();
                    }
                    // Runs once after all deletes, only if at least one delete succeeded.
                    if (bDeleted)
                    {
                        // The last-modified update is written under the addresses path, not the
                        // digit map path.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
                    }
                    if (strError != null)
                    {
                        MessageBox.Show(strError);
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures outside the per-entry deletes, such as the last-modified
                    // update, and sends them to TimeoutRestart.
                    MessageBox.Show(ex.Message);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
            }
        }

        /// <summary>
        /// Bound to F5 through the Refresh item's shortcut. It reloads the whole list from the
        /// directory.
        /// </summary>
        private void miRefresh_Click(object sender, System.EventArgs e)
        {
            this.LoadPhoneNumberDigitMapList();
        }

        /// <summary>
        /// Exposes the list view so other code can reach the rows directly.
        /// </summary>
        public weltedex.share.control.CListView GetListControl()
        {
            return this.lvDigitMap;
        }
    }
}
