/*
 * Shows the number translation rule sets stored in an LDAP directory in a read-only grid, and lets
 * the user add, open, refresh and delete them through a context menu or a double click.
 * LoadTranslationList rebuilds the grid from a directory search, while AddRow and UpdateRow are
 * public so other code can change single rows. Every cell shares one DebugBehavior, which sends
 * cell mouse-down and double-click back to this form. Deleting a rule that addresses or terminals
 * still reference first strips its id from their attributes and only then deletes the rule entry.
 */
using System;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using weltedex.share;
using weltedex.ui.services.cm.dialplan.prop;
using weltedex.comm;
using weltedex.ldap;
using weltedex.debug;
using SourceGrid2;
using SourceGrid2.DataModels;

namespace weltedex.ui.services.cm.dialplan
{
	/// <summary>
	/// Grid form for one server node; the node's DS, cast to DServer, supplies both the user level
	/// and the Ldap connection used by every directory call here.
	/// </summary>
	public class TranslationFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Server node passed to the constructor; levelControl dereferences it right away, so it
		/// must not be null.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		/// <summary>
		/// One non-editable editor model shared by every data cell, which keeps all columns after
		/// "No" read-only.
		/// </summary>
		private EditorTextBox m_DataModel;
		/// <summary>
		/// Single behavior instance added to every cell, routing cell mouse-down to
		/// ProcessContextMenu and double-click to ProcessDoubleClick.
		/// </summary>
		private DebugBehavior m_DebugBehavior;
		private System.Windows.Forms.ContextMenu cmTranslation;
		private System.Windows.Forms.MenuItem miAddTranslation;
		private System.Windows.Forms.MenuItem miRemoveTranslation;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miPropertiesTranslation;
		private SourceGrid2.Grid m_TransGrid;
		private System.Windows.Forms.MenuItem miRefresh;

		/// <summary>
		/// Designer container; Dispose releases it when it was created.
		/// </summary>
		private System.ComponentModel.IContainer components;

		//---------------------------------------------------------------------	 

		public TranslationFrm( weltedex.share.MenuNode oServerNode )
		{
			this.m_oServerNode = oServerNode;
			
			// The designer code runs first, because the grid setup below needs m_TransGrid to
			// exist.
			InitializeComponent();
			initComponent();
			
			this.m_DataModel = new EditorTextBox(typeof(string));
			this.m_DataModel.EnableEdit = false;
			this.m_DebugBehavior = new DebugBehavior( this );

			// Five columns (No, name, input pattern, substituted pattern, description), with row 0
			// fixed as the header, so data rows start at index 1.
			this.m_TransGrid.ColumnsCount = 5;
			this.m_TransGrid.FixedRows = 1;
			this.m_TransGrid.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;

			this.m_TransGrid.Columns[0].Width = 40;
			this.m_TransGrid.Columns[1].Width = 150;
			this.m_TransGrid.Columns[2].Width = 160;
			this.m_TransGrid.Columns[3].Width = 160;
			this.m_TransGrid.Columns[4].Width = 240;

			this.m_TransGrid.Rows.Insert(0);
			this.m_TransGrid[0, 0] = new SourceGrid2.Cells.Real.ColumnHeader("No");
			this.m_TransGrid[0, 1] = new SourceGrid2.Cells.Real.ColumnHeader("Number Translation Rule Name");
			this.m_TransGrid[0, 2] = new SourceGrid2.Cells.Real.ColumnHeader("Input Matched Pattern");
			this.m_TransGrid[0, 3] = new SourceGrid2.Cells.Real.ColumnHeader("Substituted Pattern");
			this.m_TransGrid[0, 4] = new SourceGrid2.Cells.Real.ColumnHeader("Description");

			// Runs after the grid is built so the monitor-level check can detach the context menu
			// that the designer attached.
			this.levelControl();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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
		    this.cmTranslation = new System.Windows.Forms.ContextMenu();
		    this.miAddTranslation = new System.Windows.Forms.MenuItem();
		    this.miRemoveTranslation = new System.Windows.Forms.MenuItem();
		    this.menuItem3 = new System.Windows.Forms.MenuItem();
		    this.miPropertiesTranslation = new System.Windows.Forms.MenuItem();
		    this.m_TransGrid = new SourceGrid2.Grid();
		    this.miRefresh = new System.Windows.Forms.MenuItem();
		    this.SuspendLayout();
		    // 
		    // cmTranslation
		    // 
		    this.cmTranslation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
		            this.miAddTranslation,
		            this.miRemoveTranslation,
		            this.menuItem3,
		            this.miRefresh,
		            this.miPropertiesTranslation});
		    // 
		    // miAddTranslation
		    // 
		    this.miAddTranslation.Index = 0;
		    this.miAddTranslation.Text = "Add Translation Rule";
		    this.miAddTranslation.Click += new System.EventHandler(this.miAddTranslation_Click);
		    // 
		    // miRemoveTranslation
		    // 
		    this.miRemoveTranslation.Enabled = false;
		    this.miRemoveTranslation.Index = 1;
		    this.miRemoveTranslation.Text = "Delete";
		    this.miRemoveTranslation.Click += new System.EventHandler(this.miRemoveTranslation_Click);
		    // 
		    // menuItem3
		    // 
		    this.menuItem3.Index = 2;
		    this.menuItem3.Text = "-";
		    // 
		    // miPropertiesTranslation
		    // 
		    this.miPropertiesTranslation.Enabled = false;
		    this.miPropertiesTranslation.Index = 4;
		    this.miPropertiesTranslation.Text = "Properties";
		    this.miPropertiesTranslation.Click += new System.EventHandler(this.miPropertiesTranslation_Click);
		    // 
		    // m_TransGrid
		    // 
		    this.m_TransGrid.AutoSizeMinHeight = 10;
		    this.m_TransGrid.AutoSizeMinWidth = 10;
		    this.m_TransGrid.AutoStretchColumnsToFitWidth = false;
		    this.m_TransGrid.AutoStretchRowsToFitHeight = false;
		    this.m_TransGrid.BackColor = System.Drawing.SystemColors.Window;
		    this.m_TransGrid.ContextMenu = this.cmTranslation;
		    this.m_TransGrid.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
		    this.m_TransGrid.CustomSort = false;
		    this.m_TransGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.m_TransGrid.GridToolTipActive = true;
		    this.m_TransGrid.Location = new System.Drawing.Point(0, 0);
		    this.m_TransGrid.Name = "m_TransGrid";
		    this.m_TransGrid.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
		    this.m_TransGrid.Size = new System.Drawing.Size(720, 437);
		    this.m_TransGrid.TabIndex = 3;
		    this.m_TransGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_TransGrid_MouseDown);
		    // 
		    // miRefresh
		    // 
		    this.miRefresh.Index = 3;
		    this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
		    this.miRefresh.Text = "Refresh";
		    this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
		    // 
		    // TranslationFrm
		    // 
		    this.ClientSize = new System.Drawing.Size(720, 437);
		    this.Controls.Add(this.m_TransGrid);
		    this.Controls.SetChildIndex(this.m_TransGrid, 0);
		    this.Name = "TranslationFrm";
		    this.Text = "Number Translation Rule";
		    this.ResumeLayout(false);

		}
		#endregion
//-------------------------------------------------------------

		private void initComponent()
		{
			this.Text = "Number Translation Rule";
		}

		public void levelControl()
		{
			// A monitor-level user loses the whole context menu, so add, delete, properties and
			// refresh are not offered from it; double-click still opens the properties dialog
			// through DebugBehavior.
			if( ((weltedex.comm.DServer)this.m_oServerNode.DS).Level == weltedex.comm.UserLevel.ulMonitor )
			{
				this.m_TransGrid.ContextMenu = null;
				this.m_TransGrid.ContextMenuStrip = null;
			}
		}

		public void AddRow( String[] aPreferenceProp, CLdapEntry oEntry )
		{
			// With the header in row 0, the row count before the insert is both the new row's
			// index and its 1-based display number; for example, two existing data rows give m =
			// 3.
			int m = this.m_TransGrid.Rows.Count;
			this.m_TransGrid.Rows.Insert(m);

			this.m_TransGrid[m, 0] = new weltedex.comm.EntryCell(m.ToString(), oEntry );
			this.m_TransGrid[m, 0].Behaviors.Add( this.m_DebugBehavior );

			// Fills columns 1 through aPreferenceProp.Length, so the array holds the values for
			// the columns after "No", at most four for this five-column grid.
			for( int i = 1; i <= aPreferenceProp.Length; ++i )
			{
				this.m_TransGrid[m, i] = new SourceGrid2.Cells.Real.Cell( aPreferenceProp[i - 1] );
				this.m_TransGrid[m, i].DataModel = this.m_DataModel;
				this.m_TransGrid[m, i].Behaviors.Add( this.m_DebugBehavior );
			}

			this.m_TransGrid.Rows.AutoSize(true);
		}

		public void UpdateRow( String[] aPreferenceProp )
		{
			// Writes into the first selected row, so a row must be selected; values fill columns
			// from 1 onward, as in AddRow.
			int m = this.m_TransGrid.Selection.SelectedRows[0].Index;
			for( int i = 1; i <= aPreferenceProp.Length; ++i )
			{
				this.m_TransGrid[m, i].Value = aPreferenceProp[i - 1];
			}
			this.m_TransGrid.Rows.AutoSize(true);
		}

		public void ProcessContextMenu( int nRowNum )
		{
			// The row number is not used; any mouse-down on a cell enables Delete and Properties,
			// which m_TransGrid_MouseDown disables on a right click.
			this.miRemoveTranslation.Enabled = true;
			this.miPropertiesTranslation.Enabled = true;
		}

		public void ProcessDoubleClick()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Column 0 of every data row is an EntryCell, and its LDAP entry supplies the DN
				// the properties dialog edits.
				CLdapEntry oEntry = ((weltedex.comm.EntryCell)this.m_TransGrid[ this.m_TransGrid.Selection.SelectedRows[0].Index, 0]).Entry;

				TranslationPropertiesFrm rFrm = new TranslationPropertiesFrm(this, m_oServerNode, oEntry.getDn());
				rFrm.ShowDialog( this );
			}
			catch(Exception ex)
			{
				// Any failure is shown to the user, and the message is passed to TimeoutRestart
				// together with the server node.
				MessageBox.Show(ex.Message);
				weltedex.comm.Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);
			}
			finally {
				this.Cursor = Cursors.Default;
			}
		}

		private void UpdateOrderNumber( int nIndex )
		{
			// Rewrites the "No" cell of every row after nIndex with its own index; for example,
			// deleting row 2 of 3 moves the old row 3 to index 2, which then shows "2".
			for( int i = nIndex + 1; i < this.m_TransGrid.Rows.Count; ++i )
			{
				this.m_TransGrid[i, 0].Value = i.ToString();
			}
		}

		public void AddTranslationRule()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Without a DN the properties dialog opens for a new rule; it receives this form
				// as its first argument.
				TranslationPropertiesFrm rFrm = new TranslationPropertiesFrm(this, this.m_oServerNode);
				rFrm.Text = "Add Translation Rule";
				rFrm.ShowDialog( this );
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				weltedex.comm.Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);
			}
			finally {
				this.Cursor = Cursors.Default;
			}
		}

		private void miAddTranslation_Click(object sender, System.EventArgs e)
		{
			this.AddTranslationRule();
		}

		private void miRemoveTranslation_Click(object sender, System.EventArgs e)
		{
			// One confirmation covers the whole selection; each selected row is then handled on
			// its own inside the loop.
			if( MessageBox.Show(this, "Are you sure you want to delete this translation rule?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
			{
				try
				{                   
				    bool bConfirmInuse = false;
					bool bMultiSelect = false;
					bool bDeleted = false;
					int  nSelOneIndex = 0;
					// More than one selected row changes the in-use prompt to a MessageBox and
					// makes the grid reload afterward instead of removing one row.
					if( this.m_TransGrid.Selection.SelectedRows.Length > 1 )
						bMultiSelect = true;
					foreach( RowInfo aRow in this.m_TransGrid.Selection.SelectedRows )
					{
						nSelOneIndex = aRow.Index;
						CLdapEntry oEntry = ((weltedex.comm.EntryCell)this.m_TransGrid[nSelOneIndex, 0]).Entry;

						Hashtable oTable = ((DServer)this.m_oServerNode.DS).Ldap.getProperty( oEntry.getDn() );
						// cmatTag is the rule id that addresses and terminals reference, and cn is
						// the name shown in prompts.
						String strId = ((CAttribute)oTable["cmatTag"]).Value;
						String strName = ((CAttribute)oTable["cn"]).Value;

						// test number transtalion rule inuse
						if( IsTranslationRuleInuse( strId ) )
						{
							DialogResult resultConfirm;
							// Once the single-select dialog returns OK, bConfirmInuse skips the
							// prompt for later rows; a multi-select Yes never sets it, so each
							// in-use rule is asked about again.
							if( !bConfirmInuse ) {
							    if( !bMultiSelect ) {
							    	AddressRemoveFrm confirmFrm = new AddressRemoveFrm();
							    	confirmFrm.Message = "Number Translation rule " + strName + " already included. Do you want to delete this translation rule?";
							    	resultConfirm = confirmFrm.ShowDialog( this );
							    }
							    else {
							    	resultConfirm = MessageBox.Show( this, "Number Translation rule " + strName + " already included. Do you want to delete this translation rule?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							    }
								// OK becomes Yes so the removal block runs; No skips this rule,
								// including the timestamp update at the end of the loop body;
								// Cancel ends the loop for the rest of the selection.
								if( resultConfirm == DialogResult.OK ) {
									bConfirmInuse = true;
									resultConfirm = DialogResult.Yes;
								}
								else if( resultConfirm == DialogResult.No) {
									continue;
								} 
								else if (resultConfirm == DialogResult.Cancel) {
									break;
								}
							}
							else {
								resultConfirm = DialogResult.Yes;
							}

							if( resultConfirm == DialogResult.Yes)
							{
								// Removed Address's Number Tranlation Rule Tag  Attribute
								// Detele number translation rule attribute in address
								String strFilter = "(&(cmatTranslation=*" + EscapeFilterValue( strId ) + "*)(objectClass=cmocAddress))";
								ArrayList oAddressList = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory( strFilter, Common.PATH_ROUTE_PATTERN );
								for( int i = 0; i < oAddressList.Count; ++i )
								{
									CLdapEntry rEntryCmatTag = (CLdapEntry)oAddressList[i];

									// get pattern Tag "cmatTranslation"
									String oTranslationStr = ((CAttribute)rEntryCmatTag.Attributes["cmatTranslation"]).Value;

									// remove  the Translation node
									String[] sTransPairs = oTranslationStr.Split(new Char[] { '&' });
									StringBuilder szTransNew = new StringBuilder();
									// The attribute is a list of '&'-separated key=value pairs;
									// pairs whose value equals strId are dropped, so "a=3&b=5"
									// with strId "3" becomes "b=5".
									for (int j = 0; j < sTransPairs.Length; j++)
									{
										String[] sPair = sTransPairs[j].Split(new Char[] { '=' });
										if (sPair[1].CompareTo(strId) != 0)
										{
											if( szTransNew.Length > 0 )
												szTransNew.Append('&');
											szTransNew.Append(sTransPairs[j]);
										}
									}

									// Update CMatTranslation Property to LDAP Server
									if ( szTransNew.Length > 0 ) {
										ArrayList oList = new ArrayList();
										oList.Add(szTransNew.ToString());
										Hashtable ht = new Hashtable();
										ht.Add( "cmatTranslation", new CAttribute( "cmatTranslation", oList ,false));
										((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue( rEntryCmatTag.getDn(), ht);
									} else {
										((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty( rEntryCmatTag.getDn(), "cmatTranslation", oTranslationStr);
									}
								}

								// The addresses timestamp is updated only when the cmatTranslation
								// search found entries; the cmatProps pass below does not update
								// it.
								if( oAddressList.Count > 0 )
									Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);


								// Detele number translation rule attribute in address's cmatProps
								strFilter = "(&(cmatProps=*rule.value=" + EscapeFilterValue( strId ) + "*)(objectClass=cmocAddress))";
								oAddressList = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory( strFilter, Common.PATH_ROUTE_PATTERN);
								for( int i = 0; i < oAddressList.Count; ++i )
								{
									CLdapEntry rEntry = (CLdapEntry)oAddressList[i];
									String cmatProps = ((CAttribute)rEntry.Attributes["cmatProps"]).Value;
									String[] sTransPairs = cmatProps.Split(new Char[] { '&' } );

									StringBuilder szTransNew = new StringBuilder();
									for (int j = 0; j < sTransPairs.Length; j++)
									{
										if ( sTransPairs[j].CompareTo("rule.value=" + strId) != 0)
										{							
											if( szTransNew.Length > 0 )
												szTransNew.Append('&');
											szTransNew.Append(sTransPairs[j]);
										}
									}

									if( szTransNew.Length > 0 ) {
										Hashtable ht = new Hashtable();
										ht.Add("cmatProps", new CAttribute( "cmatProps", szTransNew.ToString(), false ));
										((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(rEntry.getDn(), ht);
									} else {
										((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty( rEntry.getDn(), "cmatProps", cmatProps);
									}
								}


								// Removed terminal's Number Tranlation Rule Tag
								strFilter = "(&(cmatTranslation=*" + EscapeFilterValue( strId ) + "*)(objectClass=cmocTerminal))";
								ArrayList oTerminalList = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.PATH_TRUNK_TERMINAL);
								for( int i = 0; i < oTerminalList.Count; ++i )
								{
									CLdapEntry rEntryCmatTag = (CLdapEntry)oTerminalList[i];

									// get pattern Tag "cmatTranslation"
									String oTranslationStr = ((CAttribute)rEntryCmatTag.Attributes["cmatTranslation"]).Value;

									// remove  the Translation node
									String[] sTransPairs = oTranslationStr.Split(new Char[] { '&' });
									StringBuilder szTransNew = new StringBuilder();
									for (int j = 0; j < sTransPairs.Length; j++)
									{
										String[] sPair = sTransPairs[j].Split(new Char[] { '=' });
										if (sPair[1].CompareTo(strId) != 0)
										{
											if( szTransNew.Length > 0 )
												szTransNew.Append('&');
											szTransNew.Append(sTransPairs[j]);
										}
									}

									// Update CMatTranslation Property to LDAP Server
									if ( szTransNew.Length > 0 ) {
										ArrayList oList = new ArrayList();
										oList.Add(szTransNew.ToString());
										Hashtable ht = new Hashtable();
										ht.Add( "cmatTranslation", new CAttribute( "cmatTranslation", oList ,false));
										((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue( rEntryCmatTag.getDn(), ht);
									} else {
										((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty( rEntryCmatTag.getDn(), "cmatTranslation", oTranslationStr);
									}
								}

								if( oTerminalList.Count > 0 )
									Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_TERMINALS);

								((DServer)this.m_oServerNode.DS).Ldap.deleteEntry( oEntry.getDn() );
								bDeleted = true;
							}
						}
						else 
						{
							((DServer)this.m_oServerNode.DS).Ldap.deleteEntry( oEntry.getDn() );
							bDeleted = true;
						}
						 
						// Reached for every row that is not skipped by a No or ended by a Cancel,
						// even when that row's rule was not deleted.
						Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_TRANSLATION_RULES);
					}

					if( !bMultiSelect )
					{
						if( bDeleted )
						{
							// A single deletion removes just that grid row and renumbers all rows
							// after the header; a multi-row deletion reloads the grid instead.
							this.m_TransGrid.Rows.Remove( nSelOneIndex );
							UpdateOrderNumber( 0 );
						}
					}
					else
					{
						this.LoadTranslationList();
					}
					// Focuses the first data row whenever any rows remain below the header.
					if( this.m_TransGrid.RowsCount > 1 ) this.m_TransGrid.Rows[1].Focus();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
					weltedex.comm.Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);
				}
			}
		}

		private void miPropertiesTranslation_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Same path as ProcessDoubleClick: the first selected row's EntryCell supplies the
				// DN for the properties dialog.
				CLdapEntry oEntry = ((weltedex.comm.EntryCell)this.m_TransGrid[ this.m_TransGrid.Selection.SelectedRows[0].Index, 0]).Entry;

				TranslationPropertiesFrm rFrm = new TranslationPropertiesFrm(this, m_oServerNode, oEntry.getDn());
				rFrm.ShowDialog( this );
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				weltedex.comm.Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);
			}
			finally {
				this.Cursor = Cursors.Default;
			}
		}

		public void LoadTranslationList()
		{
			try
			{
				// Removes every row below the header so the header survives the reload.
				if( this.m_TransGrid.RowsCount > 1 ) {
					this.m_TransGrid.Rows.RemoveRange( 1, this.m_TransGrid.RowsCount - 1 );
				}

				ArrayList oList = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocTranslationRuleSet)", Common.PATH_TRANSLATION_RULES );
				int m = 0;
				// One array is reused for every entry, and each pass writes all five slots, so no
				// value is carried over from the previous entry.
				String[] aPreferenceProp = new String[5];
				StringBuilder strInList = new StringBuilder();
				StringBuilder strOuList = new StringBuilder();
				for( int i = 0; i < oList.Count; ++i)
				{
					++m;

					strInList.Remove(0, strInList.Length);
					strOuList.Remove(0, strOuList.Length);

					CLdapEntry rEntry = (CLdapEntry) oList[i];

					aPreferenceProp[0] = (i + 1).ToString();
					aPreferenceProp[1] = ((CAttribute) rEntry.Attributes["cn"]).Value;
					// Each value of the multi-valued cmatTranslationRule is an '&' list whose "in"
					// and "out" keys are read; values are joined with newlines, so two rules show
					// as two lines in one cell.
					if( rEntry.Attributes.ContainsKey("cmatTranslationRule"))
					{
						ArrayList aPairs = ((CAttribute) rEntry.Attributes["cmatTranslationRule"]).getValues();
						for(int j = 0; j < aPairs.Count; ++j)
						{
							if( j != 0 )
							{
								strInList.Append("\n");
								strOuList.Append("\n");
							}
							CAttributeTokenizer sAttr = new CAttributeTokenizer((String)aPairs[j], "&");
							strInList.Append( sAttr.GetKeyByValue( "in", "=" ) );
							strOuList.Append( sAttr.GetKeyByValue( "out", "=" ) );
						}
						aPreferenceProp[2] = strInList.ToString();
						aPreferenceProp[3] = strOuList.ToString();
					}
					else
					{
						aPreferenceProp[2] = "";
						aPreferenceProp[3] = "";
					}
					if( rEntry.Attributes.ContainsKey("description"))
					{
						aPreferenceProp[4] = ((CAttribute) rEntry.Attributes["description"]).Value;
					}
					else 
					{
						aPreferenceProp[4] = "";
					}

					this.m_TransGrid.Rows.Insert(m);

					// Display numbers come from the search order, so they start at 1 after each
					// reload.
					this.m_TransGrid[m, 0] = new weltedex.comm.EntryCell(aPreferenceProp[0], rEntry );
					this.m_TransGrid[m, 0].Behaviors.Add( this.m_DebugBehavior );

					for( int j = 1; j < this.m_TransGrid.ColumnsCount; ++j )
					{
						this.m_TransGrid[m, j] = new SourceGrid2.Cells.Real.Cell( aPreferenceProp[j] );
						this.m_TransGrid[m, j].DataModel = this.m_DataModel;
						this.m_TransGrid[m, j].Behaviors.Add( this.m_DebugBehavior );
					}
				}

				this.m_TransGrid.Rows.AutoSize(true);
			}
			catch(NullReferenceException ex )
			{
				// A NullReferenceException, such as an entry without cn, is only logged; the rows
				// added before it stay in the grid.
				DebugView.Debug.println( ex.ToString() );
			}
			catch(Exception err)
			{
				throw err;
			}
		}

		private void TranslationFrm_Closed(object sender, System.EventArgs e)
		{
			// On close, the node's form registry is told to drop this form.
			if( this.m_oServerNode != null )
			{
				((DsForm)this.m_oServerNode.Forms).RemoveTranslationFrm();
			}
		}

		private bool IsTranslationRuleInuse( String sId )
		{
			try
			{
				// check route pattern match
				String strFilter = "(&(cmatAddressT=6)(|(cmatTranslation=*" + EscapeFilterValue( sId ) + "*)(cmatProps=*rule.value=" + EscapeFilterValue( sId ) + "*))(objectClass=cmocAddress))";
				ArrayList oList = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory( strFilter, Common.PATH_ROUTE_PATTERN );

				if( oList.Count > 0 )
				{
					DebugView.Debug.println(DebugView.DEBUG, "IsTranslationRuleInuse(): address Inuse..");
					return true;
				}

				// check terminal trunks property
				strFilter = "(&(cmatTranslation=*" + EscapeFilterValue( sId ) + "*)(objectClass=cmocTerminal))";
				oList = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory( strFilter, Common.PATH_TRUNK_TERMINAL );

				if( oList.Count > 0 )
				{
					DebugView.Debug.println(DebugView.DEBUG, "IsTranslationRuleInuse(): terminal Inuse..");
					return true;
				}
			}
			catch(Exception err)
			{
				throw err;
			}
			return false;
		}

		private static String EscapeFilterValue( String sValue )
		{
			// A null value is returned unchanged.
			if( sValue == null )
				return sValue;

			StringBuilder sb = new StringBuilder();
			foreach( char c in sValue )
			{
				// Escapes the LDAP filter special characters as backslash plus two hex digits, so
				// "a*b" becomes "a\2ab" and cannot act as a wildcard.
				switch( c )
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

		private void m_TransGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any right click first turns off Delete and Properties; a cell's DebugBehavior turns
			// them back on in ProcessContextMenu.
			if( e.Button == MouseButtons.Right )
			{
				// Disable right click menu
				this.miRemoveTranslation.Enabled = false;
				this.miPropertiesTranslation.Enabled = false;
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadTranslationList();
		}

	}

	/// <summary>
	/// Grid behavior that forwards only mouse-down and double-click to its TranslationFrm; every
	/// other event handler does nothing.
	/// </summary>
	public class DebugBehavior: SourceGrid2.BehaviorModels.IBehaviorModel
	{
		TranslationFrm m_Debug;

		public DebugBehavior(TranslationFrm p_Debug)
		{
			m_Debug = p_Debug;
		}

		public void OnClick(PositionEventArgs e)
		{
		}

		public void OnMouseDown(PositionMouseEventArgs e)              
		{
			// Forwards the clicked row, although ProcessContextMenu does not use it.
			this.m_Debug.ProcessContextMenu( ((PositionEventArgs)e).Position.Row );
		} 

		public void OnMouseUp(PositionMouseEventArgs e)              
		{
		}

		public void OnKeyDown(PositionKeyEventArgs e)              
		{
		}

		public void OnKeyUp(PositionKeyEventArgs e)              
		{
		}

		public void OnMouseEnter(PositionEventArgs e)              
		{
		}

		public void OnMouseMove(PositionMouseEventArgs e)              
		{
		}

		public void OnContextMenuPopUp(PositionContextMenuEventArgs e)              
		{
		}

		public void OnValueChanged(PositionEventArgs e)              
		{ 
		}

		public void OnMouseLeave(PositionEventArgs e)              
		{
		}

		public void OnDoubleClick(PositionEventArgs e)
		{
			// Opens the properties dialog for the selected row, not for the cell's own position.
			this.m_Debug.ProcessDoubleClick();
		}

		public void OnKeyPress(PositionKeyPressEventArgs e)
		{
		}

		public void OnFocusEntering(PositionCancelEventArgs e)
		{
		}

		public void OnFocusEntered(PositionEventArgs e)
		{
		}

		public void OnFocusLeaving(PositionCancelEventArgs e)
		{
		}

		public void OnFocusLeft(PositionEventArgs e)
		{
		}

		public void OnEditStarting(PositionCancelEventArgs e)
		{
		}

		public void OnEditEnded(PositionCancelEventArgs e)
		{
		}

		public bool CanReceiveFocus
		{
			// Every cell with this behavior accepts focus, which lets a click select its row.
			get { return true; }
		}

	}
}
