/*
 * Shows the inbound access rules stored in an LDAP directory in a SourceGrid2 grid, with Add,
 * Delete, Refresh and Properties commands on a context menu. The constructor builds the grid
 * header and then loads one row per rule, translating each rule's partition access list ids into
 * display names through a lookup table. Column 0 of every data row is an EntryCell that carries
 * the rule's LDAP entry, and the delete and properties commands read the entry back from it.
 * addRow and updateRow are public so rows can be appended or rewritten without a reload. Deleting
 * a rule that terminals still reference first removes that reference from each terminal, then
 * deletes the rule entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.ldap;
using weltedex.ui.services.cm.dialplan.prop;
using SourceGrid2;
using SourceGrid2.Cells.Real;
using SourceGrid2.DataModels;
using SourceGrid2.Cells;

namespace weltedex.ui.services.cm.dialplan
{
	/// <summary>
	/// Summary description for InboundAccessRuleFrm.
	/// </summary>
	public class InboundAccessRuleFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		/// <summary>
		/// Holds Add, Delete, Refresh and Properties; levelControl detaches it from the grid for
		/// monitor-level users.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem miAdd;
		private System.Windows.Forms.ToolStripMenuItem miDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
        /// <summary>
        /// Row 0 is the fixed header and rows 1 onward are rules, so a row index equals the number
        /// shown in column 0.
        /// </summary>
        private SourceGrid2.Grid lvInboundAccessRule;
        /// <summary>
        /// Its DS is cast to DServer for the LDAP connection and user level, and its Forms is cast
        /// to DsForm.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// A single model with editing disabled, shared by every text cell so no cell can be edited
        /// in place.
        /// </summary>
        private EditorTextBox m_oDataModel;

        private DebugBehavior m_oDebugBehavior;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Order matters: the grid must exist before initTable, and the header and data model must
		/// exist before loading, because loading keeps row 0 and assigns m_oDataModel to each cell.
		/// </summary>
		public InboundAccessRuleFrm(MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_oServerNode = oServerNode;

            this.initComponent();
            this.loadInboundAccessRules();
            this.levelControl();
		}

        /// <summary>
        /// Only ulMonitor is restricted, and both menu properties are cleared; the DoubleClick
        /// handler stays wired to miProperties_Click.
        /// </summary>
        public void levelControl()
        {
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.lvInboundAccessRule.ContextMenu = null;
                this.lvInboundAccessRule.ContextMenuStrip = null;
            }            
        }

		private void initComponent()
		{
			this.Text = "Inbound Access Rules";

			this.initTable();
		}

		/// <summary>
		/// Tells the node's DsForm to drop this view; a null node skips the call.
		/// </summary>
		private void InboundAccessRuleFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if(m_oServerNode != null)
				((DsForm)m_oServerNode.Forms).RemoveInboundAccessRuleFrm();
		}

		private void initTable()
		{
			m_oDataModel = new EditorTextBox(typeof(System.String));
			m_oDataModel.EnableEdit = false;
			
			//Set the number of columns and rows
			this.lvInboundAccessRule.ColumnsCount = 5;
			this.lvInboundAccessRule.FixedRows = 1;
			// Row selection makes SelectedRows return whole rows, which delete, properties and
			// updateRow rely on.
			this.lvInboundAccessRule.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;

			this.lvInboundAccessRule.Columns[0].Width = 40;
			this.lvInboundAccessRule.Columns[1].Width = 150;
			this.lvInboundAccessRule.Columns[2].Width = 160;
			this.lvInboundAccessRule.Columns[3].Width = 160;
			this.lvInboundAccessRule.Columns[4].Width = 240;

			//Table header
			this.lvInboundAccessRule.Rows.Insert(0);
			this.lvInboundAccessRule[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("No");
			this.lvInboundAccessRule[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("Inbound Access Rule Name");
			this.lvInboundAccessRule[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader("Caller-Id Pattern");
			this.lvInboundAccessRule[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader("Partition Access List");
			this.lvInboundAccessRule[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader("Description");
		}

        /// <summary>
        /// Rebuilds all data rows from the directory; it is called at construction, by Refresh, and
        /// after a multi-row delete.
        /// </summary>
        private void loadInboundAccessRules()
        {
            try
            {
                int i;
                //Clear table;
                if (this.lvInboundAccessRule.RowsCount > 1)
                {
                    this.lvInboundAccessRule.Rows.RemoveRange(1, this.lvInboundAccessRule.RowsCount - 1);
                }

                // Maps a partition access list id to the text shown for it.
                Hashtable htPalHash = CmDataFactory.getPartitionAccessListHash(((DServer)m_oServerNode.DS).Ldap);

                ArrayList oEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocAccessRule)", Common.PATH_INBOUND_ACCESS_RULES);

                // Both builders are reused for every entry and emptied at the top of each
                // iteration.
                StringBuilder sbCallerId = new StringBuilder();
                StringBuilder sbPal = new StringBuilder();

                for (i = 0; i < oEntries.Count; i++)
                {
                    // The first entry (i = 0) goes to row 1 and is numbered "1", because row 0 is
                    // the header.
                    int nFixRow = i + 1;

                    sbCallerId.Remove(0, sbCallerId.Length);
                    sbPal.Remove(0, sbPal.Length);

                    CLdapEntry oEntry = (CLdapEntry)oEntries[i];
                    string[] sColumn = new string[5];

                    sColumn[0] = (nFixRow).ToString();
                    sColumn[1] = ((CAttribute)oEntry.Attributes["cn"]).Value;

                    // Without this attribute, columns 2 and 3 stay null and their cells are
                    // created empty.
                    if (oEntry.Attributes.ContainsKey("cmatInboundAccessRule"))
                    {
                        // The attribute can hold several values; each value is parsed into a Name
                        // table that may hold "pattern" and "pal" keys.
                        ArrayList bAttribute = ((CAttribute)oEntry.Attributes["cmatInboundAccessRule"]).getValues();
                        for (int k = 0; k < bAttribute.Count; k++)
                        {
                            // A newline goes before every value except the first, even if that
                            // value has no pattern or pal, so line n of both columns belongs to
                            // the same value; for example, two values give "p1\np2" and
                            // "pal1\npal2".
                            if (k != 0)
                            {
                                sbCallerId.Append("\n");
                                sbPal.Append("\n");
                            }

                            CAttributeToken gAccessRule = new CAttributeToken(bAttribute[k].ToString());

                            if (gAccessRule.Name.ContainsKey("pattern"))
                                sbCallerId.Append(gAccessRule.Name["pattern"].ToString());

                            if (gAccessRule.Name.ContainsKey("pal"))
                            {
                                string sPalId = gAccessRule.Name["pal"].ToString();
                                // A known id shows its mapped name, an unknown non-empty id shows
                                // "Unknown (id)", and an empty id adds nothing.
                                if (htPalHash.ContainsKey(sPalId))
                                {
                                    sbPal.Append(htPalHash[sPalId].ToString());
                                }
                                else if (sPalId.CompareTo("") != 0)
                                {
                                    sbPal.Append("Unknown (" + sPalId + ")");
                                }

                            }
                        }

                        //Insert Caller ID Pattern and PAL
                        sColumn[2] = sbCallerId.ToString();
                        sColumn[3] = sbPal.ToString();
                    }

                    //Insert Description
                    if (oEntry.Attributes.ContainsKey("description"))
                        sColumn[4] = ((CAttribute)oEntry.Attributes["description"]).Value;

                    //Insert row and assign LDAP entry
                    this.lvInboundAccessRule.Rows.Insert(nFixRow);
                    // The EntryCell keeps the LDAP entry so the delete and properties commands can
                    // get its DN and attributes from the row.
                    this.lvInboundAccessRule[nFixRow, 0] = new EntryCell(sColumn[0], oEntry);

                    //Insert rest of the columns
                    for (int j = 1; j < this.lvInboundAccessRule.ColumnsCount; j++)
                    {
                        this.lvInboundAccessRule[nFixRow, j] = new SourceGrid2.Cells.Real.Cell(sColumn[j]);
                        this.lvInboundAccessRule[nFixRow, j].DataModel = m_oDataModel;

                    }
                }

                // Auto-sizing lets rows with newline-joined patterns grow tall enough to show
                // every line.
                this.lvInboundAccessRule.Rows.AutoSize(true);
            }
            catch (Exception oE)
            {
                // On failure, rows inserted before the error stay in the grid.
                DebugView.Debug.println(oE.ToString());
                MessageBox.Show(this, oE.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


		/// <summary>
		/// Renumbers column 0 from the row's own index, starting after nIndex; called with 0, rows
		/// 1..n are set to "1".."n".
		/// </summary>
		private void updateOrderNumber(int nIndex)
		{
			for(int i=nIndex+1; i<this.lvInboundAccessRule.Rows.Count;i++)
				this.lvInboundAccessRule[i, 0].Value = i.ToString();
		}

        /// <summary>
        /// Appends at Rows.Count, so the new number is that index; sColumn[0] goes to grid column
        /// 1, which means the caller passes values starting from the name column.
        /// </summary>
        public void addRow(string[] sColumn, CLdapEntry oEntry)
        {
            int i = this.lvInboundAccessRule.Rows.Count;

            this.lvInboundAccessRule.Rows.Insert(i);
            this.lvInboundAccessRule[i, 0] = new EntryCell(i.ToString(), oEntry);

            for (int k = 1; k <= sColumn.Length; k++)
            {
                this.lvInboundAccessRule[i, k] = new SourceGrid2.Cells.Real.Cell(sColumn[k - 1]);
                this.lvInboundAccessRule[i, k].DataModel = m_oDataModel;
            }

            this.lvInboundAccessRule.Rows.AutoSize(true);
        }

        /// <summary>
        /// Overwrites the first selected row; with nothing selected, SelectedRows is empty and
        /// indexing [0] throws.
        /// </summary>
        public void updateRow(string[] sColumn)
        {
            int nRow = this.lvInboundAccessRule.Selection.SelectedRows[0].Index;

            for (int k = 1; k <= sColumn.Length; k++)
            {
                this.lvInboundAccessRule[nRow, k].Value = sColumn[k - 1];
            }

            this.lvInboundAccessRule.Rows.AutoSize(true);
        }

		/// <summary>
		/// With no DN, the properties dialog is opened for a new rule; it is shown modally, and the
		/// wait cursor is reset in finally.
		/// </summary>
		private void miAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				InboundAccessRulePropertiesFrm oInboundAccessRulePropertiesFrm = new InboundAccessRulePropertiesFrm(this, m_oServerNode);
				oInboundAccessRulePropertiesFrm.ShowDialog(this);
			}
			catch(Exception oE)
			{
				DebugView.Debug.println(oE.ToString());
				MessageBox.Show(oE.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

        /// <summary>
        /// A single confirmation covers the whole selection, and each selected rule is then checked
        /// for use by terminals.
        /// </summary>
        private void miDelete_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you want to delete this access rule?",
                    "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Set when the removal dialog returns OK, so the remaining in-use rules are
                // deleted without being asked about again.
                bool bDoToAll = false;
                bool bMultipleSelection = false;
                bool bDeleted = false;
                int nDeletedIndex = 0;

                try
                {
                    // Rows are read here, before any rows change, and their indices are used to
                    // fetch each EntryCell.
                    RowInfo[] asRows = this.lvInboundAccessRule.Selection.SelectedRows;

                    if (asRows.Length > 1)
                        bMultipleSelection = true;

                    foreach (RowInfo nextRow in asRows)
                    {                     
                        nDeletedIndex = nextRow.Index;
                        CLdapEntry oEntry = ((EntryCell)this.lvInboundAccessRule[nDeletedIndex, 0]).Entry;
                        // cmatTag is the value terminals store in cmatAccessRuleId to reference
                        // this rule.
                        string sId = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
                        string sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

                        if (isInboundAccessRuleInuse(sId))
                        {
                            DialogResult dOption;

                            if (!bDoToAll)
                            {
                                // A single row gets AddressRemoveFrm, which can return OK, No or
                                // Cancel; a multi-row delete uses a Yes/No box, so each in-use
                                // rule is confirmed separately.
                                if (!bMultipleSelection)
                                {
                                    AddressRemoveFrm oAddressRemoveFrm = new AddressRemoveFrm();
                                    oAddressRemoveFrm.Message = "Inbound access rule" + sName + " already included. Do you want to delete this access rule?";
                                    dOption = oAddressRemoveFrm.ShowDialog(this);
                                }
                                else
                                {
                                    dOption = MessageBox.Show(this, "Inbound access rule" + sName + " already included. Do you want to delete this access rule?", 
                                        "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                // OK deletes this and every later in-use rule, No skips this rule,
                                // and Cancel stops the loop; rules already deleted stay deleted.
                                if (dOption == DialogResult.OK) //do to all
                                {
                                    bDoToAll = true;
                                    dOption = DialogResult.Yes;
                                }
                                else if (dOption == DialogResult.No) //do not delete
                                    continue;
                                else if (dOption == DialogResult.Cancel) //break
                                    break;
                            }
                            else
                            {
                                dOption = DialogResult.Yes;
                            }

                            if (dOption == DialogResult.Yes)
                            {
                                //look for terminal with that Inbound Access Rule
                                string sFilter = "(&(objectClass=cmocTerminal)(cmatAccessRuleId=" + escapeLdapFilterValue(sId) + "))";
                                ArrayList oEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);

                                for (int j = 0; j < oEntries.Count; j++)
                                {
                                    CLdapEntry oTerminalEntry = (CLdapEntry)oEntries[j];
                                    // A failure on one terminal is only logged, so the other
                                    // terminals are still updated and the rule is still deleted.
                                    try
                                    {
                                        //remove Inbound Access Rule link on terminal
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oTerminalEntry.getDn(), "cmatAccessRuleId", sId);
                                    }
                                    catch (Exception oE)
                                    {
                                        DebugView.Debug.println(oE.ToString());
                                    }
                                }

                                //remove Inbound Access Rule
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oEntry.getDn());
                                bDeleted = true;
                            }
                        }
                        else
                        {
                            ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oEntry.getDn());
                            bDeleted = true;
                        }
                    }

                    //remove row from table
                    if (!bMultipleSelection)
                    {
                        if (bDeleted)
                        {
                            this.lvInboundAccessRule.Rows.Remove(nDeletedIndex);
                            updateOrderNumber(0);
                        }
                    }
                    else
                    {
                        this.loadInboundAccessRules();
                    }

                    // Moves focus to the first data row when any rows remain.
                    if (this.lvInboundAccessRule.RowsCount > 1)
                        this.lvInboundAccessRule.Rows[1].Focus();
                }
                catch (Exception oE)
                {
                    // An exception partway through leaves earlier deletions in the directory while
                    // the grid still shows the old rows.
                    DebugView.Debug.println(oE.ToString());
                    MessageBox.Show(oE.Message);
                }
            }
        }

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
            this.loadInboundAccessRules();
		}

		/// <summary>
		/// Also runs on a grid double-click; it opens the dialog for the first selected row's DN,
		/// and if column 0 is not an EntryCell nothing opens.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				EntryCell oEntryCell = this.lvInboundAccessRule[this.lvInboundAccessRule.Selection.SelectedRows[0].Index, 0] as EntryCell;

				if(oEntryCell != null)
				{
					InboundAccessRulePropertiesFrm oInboundAccessRulePropertiesFrm = 
						new InboundAccessRulePropertiesFrm(this, m_oServerNode, oEntryCell.Entry.getDn());
					oInboundAccessRulePropertiesFrm.ShowDialog(this);
				}
			}
			catch(Exception oE)
			{
				DebugView.Debug.println(oE.ToString());
				MessageBox.Show(oE.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns true when any terminal under the trunk terminal path references the id; a search
		/// failure is logged and returns false, so the caller then deletes the rule without
		/// prompting.
		/// </summary>
		private bool isInboundAccessRuleInuse(string sId)
		{
			try
			{
				//look for terminal with that id
                string sFilter = "(&(objectClass=cmocTerminal)(cmatAccessRuleId=" + escapeLdapFilterValue(sId) + "))";
                ArrayList acTemp = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);

                if (acTemp.Count > 0)
                    return true;
			}
            catch (Exception oE)
            {
                DebugView.Debug.println(oE.ToString());
            }

            return false;
		}

		/// <summary>
		/// Replaces the five characters that carry special meaning in an LDAP filter value with a
		/// backslash and two hex digits; for example, "a*(b)" becomes "a\2a\28b\29". A null input
		/// is returned as null.
		/// </summary>
		private static string escapeLdapFilterValue(string sValue)
		{
			if (sValue == null)
				return sValue;

			StringBuilder sbEscaped = new StringBuilder(sValue.Length);
			foreach (char c in sValue)
			{
				switch (c)
				{
					case '\\':
						sbEscaped.Append("\\5c");
						break;
					case '*':
						sbEscaped.Append("\\2a");
						break;
					case '(':
						sbEscaped.Append("\\28");
						break;
					case ')':
						sbEscaped.Append("\\29");
						break;
					case '\0':
						sbEscaped.Append("\\00");
						break;
					default:
						sbEscaped.Append(c);
						break;
				}
			}
			return sbEscaped.ToString();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed container is released on an explicit dispose; the base class always
			// gets its call.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.lvInboundAccessRule = new SourceGrid2.Grid();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripSeparator1,
            this.miRefresh,
            this.miProperties});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(213, 98);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(212, 22);
            this.miAdd.Text = "Add Inbound Access Rule";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(212, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(209, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(212, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(212, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // lvInboundAccessRule
            // 
            this.lvInboundAccessRule.AutoSizeMinHeight = 10;
            this.lvInboundAccessRule.AutoSizeMinWidth = 10;
            this.lvInboundAccessRule.AutoStretchColumnsToFitWidth = false;
            this.lvInboundAccessRule.AutoStretchRowsToFitHeight = false;
            this.lvInboundAccessRule.BackColor = System.Drawing.SystemColors.Window;
            this.lvInboundAccessRule.ContextMenuStrip = this.contextMenuStrip1;
            this.lvInboundAccessRule.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
            this.lvInboundAccessRule.CustomSort = false;
            this.lvInboundAccessRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvInboundAccessRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvInboundAccessRule.GridToolTipActive = true;
            this.lvInboundAccessRule.Location = new System.Drawing.Point(0, 25);
            this.lvInboundAccessRule.Name = "lvInboundAccessRule";
            this.lvInboundAccessRule.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
            this.lvInboundAccessRule.Size = new System.Drawing.Size(718, 414);
            this.lvInboundAccessRule.TabIndex = 5;
            this.lvInboundAccessRule.DoubleClick += new System.EventHandler(this.miProperties_Click);
            // 
            // InboundAccessRuleFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvInboundAccessRule);
            this.Name = "InboundAccessRuleFrm";
            this.Size = new System.Drawing.Size(718, 439);
            this.Controls.SetChildIndex(this.lvInboundAccessRule, 0);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
