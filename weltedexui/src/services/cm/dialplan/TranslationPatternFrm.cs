/*
 * Shows the translation patterns stored in an LDAP directory as a numbered list and offers
 * context-menu actions to add, edit, delete and refresh them. LoadTranslationPatternList first
 * builds a map from partition tag to partition name, then reads address entries with cmatAddressT
 * 8 and adds one row per entry, resolving each partition id through that map. Each row is an
 * MnmItem that keeps its LDAP entry, so the edit and delete handlers can get the entry's DN. Add
 * and edit both open TranslationPatternPropertiesFrm, the edit path also passing the DN. Failures
 * in these actions show the message and then call TimeoutRestart for the server node.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.services.cm.dialplan
{
    /// <summary>
    /// Summary description for TranslationPatternFrm.
    /// </summary>
    public class TranslationPatternFrm : ContentControl, IUserLevel
    {
        /// <summary>
        /// The server node supplies the LDAP connection and user level through DS, which is cast to
        /// DServer, and the form registry through Forms.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Holds the direction applied by the last column click and is shared by all columns, so
        /// clicking a different column still flips the direction.
        /// </summary>
        private SortOrder m_oSorting;
        private System.Windows.Forms.ColumnHeader chNo;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chPartition;
        private System.Windows.Forms.ColumnHeader chDescription;
        private CListView lvTranslationPattern;
        private System.Windows.Forms.ContextMenu cmTranslationPattern;
        private System.Windows.Forms.MenuItem miAdd;
        private System.Windows.Forms.MenuItem miRemove;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem miRefresh;
        private System.Windows.Forms.MenuItem miProperties;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The node is stored before anything else because levelControl reads it. levelControl runs
        /// after InitializeComponent because it clears the context menu that InitializeComponent
        /// attaches. The list is not loaded here; LoadTranslationPatternList has to be called
        /// separately.
        /// </summary>
        public TranslationPatternFrm(MenuNode oServerNode)
        {
            //
            // Required for Windows Form Designer support
            //
            m_oServerNode = oServerNode;
            InitializeComponent();

            initComponent();

            // Starting from None makes the first column click sort descending.
            m_oSorting = SortOrder.None;
            levelControl();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvTranslationPattern = new CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chPartition = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmTranslationPattern = new System.Windows.Forms.ContextMenu();
            this.miAdd = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // lvTranslationPattern
            // 
            this.lvTranslationPattern.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvTranslationPattern.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chPartition,
            this.chDescription});
            this.lvTranslationPattern.ContextMenu = this.cmTranslationPattern;
            this.lvTranslationPattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTranslationPattern.FullRowSelect = true;
            this.lvTranslationPattern.GridLines = true;
            this.lvTranslationPattern.Location = new System.Drawing.Point(0, 0);
            this.lvTranslationPattern.Name = "lvTranslationPattern";
            this.lvTranslationPattern.Size = new System.Drawing.Size(712, 405);
            this.lvTranslationPattern.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvTranslationPattern.TabIndex = 3;
            this.lvTranslationPattern.View = System.Windows.Forms.View.Details;
            this.lvTranslationPattern.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTranslationPattern_MouseDown);
            this.lvTranslationPattern.DoubleClick += new System.EventHandler(this.lvTranslationPattern_DoubleClick);
            this.lvTranslationPattern.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTranslationPattern_ColumnClick);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Translation Pattern";
            this.chName.Width = 150;
            // 
            // chPartition
            // 
            this.chPartition.Text = "Partition";
            this.chPartition.Width = 200;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 300;
            // 
            // cmTranslationPattern
            // 
            this.cmTranslationPattern.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem3,
            this.miRefresh,
            this.miProperties});
            // 
            // miAdd
            // 
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Translation Pattern";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miRemove
            // 
            this.miRemove.Index = 1;
            this.miRemove.Text = "Delete";
            this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 3;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Index = 4;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvTranslationPattern_DoubleClick);
            // 
            // TranslationPatternFrm
            // 
            this.ClientSize = new System.Drawing.Size(712, 405);
            this.Controls.Add(this.lvTranslationPattern);
            this.Controls.SetChildIndex(this.lvTranslationPattern, 0);
            this.Name = "TranslationPatternFrm";
            this.Text = "Translation Pattern";
            this.ResumeLayout(false);

        }
        #endregion

        private void initComponent()
        {
            this.Text = "Translation Pattern";
        }

        /// <summary>
        /// For monitor-level users both menu properties are cleared, which removes every add,
        /// delete and edit action the list offers. Double-click still opens the properties dialog.
        /// </summary>
        public void levelControl()
        {
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.lvTranslationPattern.ContextMenu = null;
                this.lvTranslationPattern.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Tells the server node's form registry to drop its reference to this frame.
        /// </summary>
        private void TranslationPatternFrm_Closed(object sender, EventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveTranslationPatternFrm();
            }
        }

        public void LoadTranslationPatternList()
        {
            try
            {
                // Maps the partition cmatTag to its cn. An entry without a tag is stored under "".
                // If a second entry has the same tag, Hashtable.Add throws; the error is caught
                // and logged, and the first entry's name is kept.
                Hashtable hashPartitiones = new Hashtable();
                // fill hashtable with data from ldap directory
                ArrayList partitionList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);
                for (int i = 0; i < partitionList.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)partitionList[i];
                    string strKey = "";
                    string strValue = "";
                    try
                    {
                        if (entry.Attributes.ContainsKey("cmatTag"))
                        {
                            strKey = ((CAttribute)entry.Attributes["cmatTag"]).Value;
                        }
                        if (entry.Attributes.ContainsKey("cn"))
                        {
                            strValue = ((CAttribute)entry.Attributes["cn"]).Value;
                        }
                        hashPartitiones.Add(strKey, strValue);
                    }
                    catch (Exception oEx)
                    {
                        Debug.println(oEx.ToString());
                    }
                }
                string strPartitionId = "";
                lvTranslationPattern.Items.Clear();
                // Builds the filter "(&(cmatAddressT=8)(objectClass=cmocAddress))".
                string sFilter = "(&(cmatAddressT=" + 8 + ")(objectClass=cmocAddress))";
                ArrayList lst = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRANSLATION_PATTERN);
                for (int i = 0; i < lst.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)lst[i];
                    // Reset for each entry so a partition id is not carried over from the previous
                    // entry.
                    strPartitionId = "";
                    if (entry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        strPartitionId = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;
                    }
                    string[] arrRow = new string[4];
                    // Row numbers are 1-based and follow the order of the search results, not any
                    // order of the patterns.
                    arrRow[0] = (i + 1).ToString();
                    // Unlike the other attributes, this one is read without a ContainsKey check.
                    arrRow[1] = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;
                    // Without a partition id the partition cell stays null and is shown empty.
                    if (strPartitionId.CompareTo("") != 0)
                    {
                        try
                        {
                            // The Hashtable indexer returns null for an unknown id, so ToString
                            // throws. The error is logged and the cell stays empty.
                            arrRow[2] = hashPartitiones[strPartitionId].ToString();
                        }
                        catch (Exception oEx)
                        {
                            Debug.println(oEx.ToString());
                        }
                    }
                    if (entry.Attributes.ContainsKey("description"))
                    {
                        arrRow[3] = ((CAttribute)entry.Attributes["description"]).Value;
                    }
                    // The entry is kept on the item so later handlers can get its DN.
                    MnmItem mnmItem = new MnmItem(arrRow, entry);
                    lvTranslationPattern.Items.Add(mnmItem);
                }
            }
            catch (NullReferenceException oEx)
            {
                Debug.println(oEx.ToString());
            }
            catch (Exception oEx)
            {
                throw oEx;
            }
        }

        /// <summary>
        /// Also handles Properties in the menu. With nothing selected, SelectedItems[0] throws, and
        /// that error goes through the same message and TimeoutRestart path.
        /// </summary>
        private void lvTranslationPattern_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                MnmItem oMnmItem = (MnmItem)lvTranslationPattern.SelectedItems[0];
                weltedex.ui.services.cm.dialplan.prop.TranslationPatternPropertiesFrm oPropertiesFrm = new weltedex.ui.services.cm.dialplan.prop.TranslationPatternPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn());
                oPropertiesFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void lvTranslationPattern_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Column 0 holds the row numbers as text, so it is compared numerically; otherwise
            // "10" would sort before "2".
            ListViewItemComparer oCompare = new ListViewItemComparer(e.Column);
            if (e.Column == 0)
            {
                oCompare.bNumeric = true;
            }
            // Each click flips between descending and ascending, whatever column was clicked
            // before.
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    oCompare.SortingType = SortOrder.Descending;
                    this.lvTranslationPattern.ListViewItemSorter = oCompare;
                    this.lvTranslationPattern.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    oCompare.SortingType = SortOrder.Ascending;
                    this.lvTranslationPattern.ListViewItemSorter = oCompare;
                    this.lvTranslationPattern.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }
        }

        /// <summary>
        /// A right-click on a row enables every menu item. A right-click on empty space disables
        /// only Delete and Properties, so Add and Refresh keep their previous state. Delete and
        /// Properties act on the current selection, not necessarily on the row that was clicked.
        /// </summary>
        private void lvTranslationPattern_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                MnmItem oMnmItem = (MnmItem)lvTranslationPattern.GetItemAt(e.X, e.Y);
                if (oMnmItem != null)
                {
                    for (int i = 0; i < cmTranslationPattern.MenuItems.Count; i++)
                    {
                        cmTranslationPattern.MenuItems[i].Enabled = true;
                    }
                }
                else
                {
                    miRemove.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Opens the properties dialog without a DN, so it creates a new pattern instead of editing
        /// one.
        /// </summary>
        public void AddTranslationPattern()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                weltedex.ui.services.cm.dialplan.prop.TranslationPatternPropertiesFrm oPropertiesFrm = new weltedex.ui.services.cm.dialplan.prop.TranslationPatternPropertiesFrm(this, m_oServerNode);
                oPropertiesFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void miAdd_Click(object sender, System.EventArgs e)
        {
            AddTranslationPattern();
        }

        private void miRemove_Click(object sender, System.EventArgs e)
        {
            // One confirmation covers every selected item.
            if (MessageBox.Show(this, "Are you sure you want to delete translation pattern?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                // Each pass removes index 0 from the selection, so the count shrinks until no item
                // is left.
                while (lvTranslationPattern.SelectedItems.Count != 0)
                {
                    MnmItem oMnmItem = (MnmItem)lvTranslationPattern.SelectedItems[0];
                    if (oMnmItem != null)
                    {
                        // delete from LDAP
                        ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());

                        // Update Last Modified Attribute
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

                        // delete from list
                        lvTranslationPattern.SelectedItems[0].Remove();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
        }

        /// <summary>
        /// Also reached through the F5 shortcut. It reloads the whole list, which renumbers the
        /// rows.
        /// </summary>
        private void miRefresh_Click(object sender, System.EventArgs e)
        {
            LoadTranslationPatternList();
        }

        /// <summary>
        /// Gives other code direct access to the list view, for example to its items and selection.
        /// </summary>
        public CListView GetListControl()
        {
            return lvTranslationPattern;
        }
    }
}
