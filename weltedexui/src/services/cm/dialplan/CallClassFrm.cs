/*
 * Lists partition access list entries (LDAP objects of class cmocCallClass) in a details list view
 * and lets the user add, edit, delete, refresh and sort them. LoadCallClassList reads the
 * partitions and call classes from the directory of the server node, which is cast to DServer, and
 * builds one row per entry: a running number, the name, the partition names and the description.
 * Deleting first checks whether addresses, devices, terminals or inbound access rules refer to the
 * entry's cmatTag. If the user confirms, those references are stripped before the entry is
 * deleted. Add and edit open CallClassPropertiesFrm as a modal dialog owned by this form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.comm;
using weltedex.debug;
using weltedex.share;
using weltedex.ui.services.cm.dialplan.prop;
using weltedex.share.control;

namespace weltedex.ui.services.cm.dialplan
{
	public class CallClassFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// Direction of the last column sort. It is shared by all columns, so after column A is
		/// sorted descending, a click on column B sorts ascending.
		/// </summary>
		private SortOrder m_oCallClassSorting = SortOrder.None;
		/// <summary>
		/// Its DS, cast to DServer, gives the directory connection and the user level. It is also
		/// passed to the properties dialog and to TimeoutRestart.
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.ColumnHeader chCallClassName;
		private System.Windows.Forms.ContextMenu cmCallClass;
		private System.Windows.Forms.MenuItem miAddCallClass;
		private System.Windows.Forms.MenuItem miRemoveCallClass;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miPropertiesCallClass;
		private CListView m_lvCallClass;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ColumnHeader chNo;
		private ColumnHeader chPartitions;
		private MenuItem miRefresh;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CallClassFrm(MenuNode oServerNode)
		{
			// Must be set before levelControl runs below, because levelControl reads the user
			// level through it.
			m_oServerNode = oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			initComponent();
			// Runs after InitializeComponent because it clears the context menu that the designer
			// code attaches.
			levelControl();
			m_oCallClassSorting = SortOrder.None;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lvCallClass = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chCallClassName = new System.Windows.Forms.ColumnHeader();
			this.chPartitions = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmCallClass = new System.Windows.Forms.ContextMenu();
			this.miAddCallClass = new System.Windows.Forms.MenuItem();
			this.miRemoveCallClass = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miPropertiesCallClass = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// m_lvCallClass
			// 
			this.m_lvCallClass.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvCallClass.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chCallClassName,
            this.chPartitions,
            this.chDescription});
			this.m_lvCallClass.ContextMenu = this.cmCallClass;
			this.m_lvCallClass.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvCallClass.FullRowSelect = true;
			this.m_lvCallClass.GridLines = true;
			this.m_lvCallClass.Location = new System.Drawing.Point(0, 0);
			this.m_lvCallClass.Name = "m_lvCallClass";
			this.m_lvCallClass.Size = new System.Drawing.Size(688, 437);
			this.m_lvCallClass.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_lvCallClass.TabIndex = 2;
			this.m_lvCallClass.View = System.Windows.Forms.View.Details;
			this.m_lvCallClass.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvCallClass_MouseDown);
			this.m_lvCallClass.DoubleClick += new System.EventHandler(this.m_lvCallClass_DoubleClick);
			this.m_lvCallClass.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvCallClass_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chCallClassName
			// 
			this.chCallClassName.Text = "Partition Access List Name";
			this.chCallClassName.Width = 200;
			// 
			// chPartitions
			// 
			this.chPartitions.Text = "Partitions";
			this.chPartitions.Width = 200;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 250;
			// 
			// cmCallClass
			// 
			this.cmCallClass.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddCallClass,
            this.miRemoveCallClass,
            this.menuItem3,
            this.miRefresh,
            this.miPropertiesCallClass});
			// 
			// miAddCallClass
			// 
			this.miAddCallClass.Index = 0;
			this.miAddCallClass.Text = "Add Partition Access List";
			this.miAddCallClass.Click += new System.EventHandler(this.miAddCallClass_Click);
			// 
			// miRemoveCallClass
			// 
			this.miRemoveCallClass.Index = 1;
			this.miRemoveCallClass.Text = "Delete";
			this.miRemoveCallClass.Click += new System.EventHandler(this.miRemoveCallClass_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// miPropertiesCallClass
			// 
			this.miPropertiesCallClass.Index = 4;
			this.miPropertiesCallClass.Text = "Properties";
			this.miPropertiesCallClass.Click += new System.EventHandler(this.miPropertiesCallClass_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 3;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// CallClassFrm
			// 
			this.ClientSize = new System.Drawing.Size(688, 437);
			this.Controls.Add(this.m_lvCallClass);
			this.Controls.SetChildIndex(this.m_lvCallClass, 0);
			this.Name = "CallClassFrm";
			this.Text = "Partition Access List";
			this.ResumeLayout(false);

		}
		#endregion

		#region iUserLevel Members

		private void initComponent()
		{
			this.Text = "Partition Access List";
		}

		/// <summary>
		/// At monitor level, both kinds of context menu are detached, so Add, Delete, Refresh and
		/// Properties cannot be reached from the list. Double-click still opens the properties
		/// dialog.
		/// </summary>
		public void levelControl()
		{
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				m_lvCallClass.ContextMenu = null;
				m_lvCallClass.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Writes each item's 1-based position into its first column, from nIndex to the end. It
		/// follows the current display order, so after a sort the numbers are reassigned in sorted
		/// order. For example, deleting one of five rows and calling with 0 leaves 1 to 4.
		/// </summary>
		private void UpdateOrderNumber(int nIndex)
		{
			for(int i = nIndex; i < m_lvCallClass.Items.Count; i++)
			{
				int nNo = i + 1;
				m_lvCallClass.Items[i].Text = nNo.ToString();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens the properties dialog in add mode, with no DN given. Any exception is shown and
		/// passed to TimeoutRestart, and the finally block restores the cursor.
		/// </summary>
		public void AddCallClas()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				CallClassPropertiesFrm frm = new CallClassPropertiesFrm(this, m_oServerNode);
				frm.Text = "Add Partition Access List";
				frm.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				// 2.2.25. debug timeout err
				Common.Main.TimeoutRestart(m_oServerNode,ex.Message); 
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miAddCallClass_Click(object sender, System.EventArgs e)
		{
			AddCallClas();
		}

		private void miRemoveCallClass_Click(object sender, System.EventArgs e)
		{
			// This first confirmation covers the whole selection. Its result variable is reused
			// for the per-entry questions below.
			DialogResult result = MessageBox.Show(this, "Are you sure you want to delete this partition access list.", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.No)
				return;
			else if (result == DialogResult.Yes)
			{
				try
				{
					// Set once the user chooses OK in the multi-selection dialog. Later entries
					// that are in use are then deleted without asking again.
					bool bDoAll = false;

					int selectedCount = m_lvCallClass.SelectedItems.Count;
					// Walks the selection backwards, so removing SelectedItems[i] at the end of a
					// pass leaves the lower indexes not yet visited unchanged.
					for(int i = m_lvCallClass.SelectedItems.Count - 1; i >= 0; i--)
					{
						MnmItem lvItem = (MnmItem)m_lvCallClass.SelectedItems[i];
						// cmatTag is the id that the other entries store in cmatCallClassId,
						// cmatAARPAId and the pal property of access rules.
						string sId = ((CAttribute)lvItem.Entry.Attributes["cmatTag"]).Value;
						string sCallClassName = ((CAttribute)lvItem.Entry.Attributes["cn"]).Value;

						// check also for address-use by terminal, so 
						// need to delete also terminal-refCalClass... 
						if (IsCallClassInuse(sId))
						{
							if (!bDoAll)
							{
								// With several entries selected, AddressRemoveFrm is used. OK
								// means delete this and all remaining entries that are in use. No
								// skips this entry with continue, leaving it listed and selected.
								// Cancel stops the loop, while entries already deleted stay
								// deleted and renumbering still runs.
								if (selectedCount > 1)
								{
									AddressRemoveFrm alg = new AddressRemoveFrm();
									alg.Message = "Partition access list " + sCallClassName + " already included. Do you want to delete this partition access list?";
									result = alg.ShowDialog(this);
								}
								else
									result = MessageBox.Show(this, "Partition access list " + sCallClassName + " already included. Do you want to delete this partition access list?", 
																				"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								// The single-entry MessageBox only returns Yes or No. OK can only
								// come from AddressRemoveFrm.
								if (result == DialogResult.OK)
								{
									bDoAll = true;
									result = DialogResult.Yes;
								}
								else if (result == DialogResult.No)
									continue;
								else if (result == DialogResult.Cancel)
									break;
							}
							else
								result = DialogResult.Yes;
								
							// Any result other than Yes returns from the handler, so
							// UpdateOrderNumber is skipped.
							if (result == DialogResult.Yes)
							{
								if (lvItem != null)
								{
									// remove info of  using calss - address/ terminal
									string sFilter = "(&(cmatCallClassId=" + sId + ")(|(objectClass=cmocAddress)(objectClass=cmocRFilter)))";
									// Finds the addresses and route filters under PATH_APCM that
									// carry the id. Failures on single values are ignored, so one
									// bad entry does not stop the cleanup.
									ArrayList aAddresses = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_APCM);
									for (int j = 0; j < aAddresses.Count; j++)
									{
										CLdapEntry addEntry = (CLdapEntry)aAddresses[j];

										try
										{
											((DServer)m_oServerNode.DS).Ldap.removeOneProperty(addEntry.getDn(), "cmatCallClassId", sId);
										}
										catch(Exception exc)
										{
										}
									}

									// The device value is removed outside a try block. A failure
									// there goes to the outer catch, and the entry is not deleted.
									sFilter = "(&(|(objectClass=cmocDevice)(objectClass=apocDevice))(cmatCallClassId=" + sId + "))";
									ArrayList modifList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
									for (int j = 0; j < modifList.Count; j++)
									{
										CLdapEntry devEntry = (CLdapEntry)modifList[j];
										((DServer)m_oServerNode.DS).Ldap.removeOneProperty(devEntry.getDn(), "cmatCallClassId", sId);
										if (devEntry.Attributes.ContainsKey("cmatTerminalRef"))
										{
											// Terminals referenced by the device also carry the
											// id. It is removed per DN, and failures are ignored.
											ArrayList terminalDNs = ((CAttribute)devEntry.Attributes["cmatTerminalRef"]).getValues();
											for (int k=0; k < terminalDNs.Count; k++)
											{
												try
												{
													((DServer)m_oServerNode.DS).Ldap.removeOneProperty(terminalDNs[k].ToString(), "cmatCallClassId", sId);
												}
												catch(System.Exception exc)
												{
												}
											}
										}
									}

									// terminal - aarpa
									sFilter = "(&(objectClass=cmocTerminal)" +
										"(cmatAARPAId=" + sId + "))";
									// Terminals whose cmatAARPAId holds the id lose that value.
									aAddresses = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TERMINAL);
									for (int j = 0; j < aAddresses.Count; j++)
									{
										CLdapEntry addEntry = (CLdapEntry)aAddresses[j];

										try
										{
											((DServer)m_oServerNode.DS).Ldap.removeOneProperty(addEntry.getDn(), "cmatAARPAId", sId);
										}
										catch(Exception exc)
										{
										}
									}

									// The substring filter can also match longer ids, since
									// "*pal=5" also matches "pal=15". The exact CompareTo check
									// below rewrites only values whose pal equals sId.
									sFilter = "(&(objectClass=cmocAccessRule)" +
										"(cmatInboundAccessRule=*pal=" + sId + "))";
									aAddresses = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_INBOUND_ACCESS_RULES);
									for (int j = 0; j < aAddresses.Count; j++)
									{
										CLdapEntry addEntry = (CLdapEntry)aAddresses[j];
										bool bSetRule = false;

										ArrayList theAllValues = ((CAttribute) addEntry.Attributes["cmatInboundAccessRule"]).getValues();
										for (int k=0; k < theAllValues.Count; k++)
										{
											CAttributeToken token = new CAttributeToken((string)theAllValues[k]);
											if (token.Name.ContainsKey("pal"))
											{
												string strCallClassOwner = ((string)token.Name["pal"]);
												if (strCallClassOwner.CompareTo(sId) == 0)
												{
													// The value is replaced by the token's text with the
													// pal property excluded. Values of the rule that do
													// not match are written back unchanged.
													string strInboundAccessRuleText = token.GetExcludePropsText("pal");
													theAllValues[k] = strInboundAccessRuleText;
													bSetRule = true;
												}
											}
										}
										// The whole multi-value attribute is written back only if
										// some value changed. Errors are logged, not shown.
										if (bSetRule)
										{
											try
											{
												Hashtable newValues = new Hashtable();
												newValues.Add("cmatInboundAccessRule", new CAttribute("cmatInboundAccessRule", theAllValues, false)); 
												((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(addEntry.getDn(), newValues);
											}
											catch(Exception ex)
											{
												DebugView.Debug.println(ex.ToString());
											}
										}
									}

									((DServer)m_oServerNode.DS).Ldap.deleteEntry(lvItem.Entry.getDn());
									// Updates the last-modified marker under PATH_ADDRESSES
									// because address entries may have changed. The call-class
									// marker is updated below for every deleted entry.
									weltedex.comm.Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
								}
								else
									return;
							}
							else
								return;
						}
						else 
						{
							// Entries that are not in use are deleted without touching other
							// entries.
							if (lvItem != null)
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(lvItem.Entry.getDn());
							else
								return;
						}

						weltedex.comm.Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_CALLCLASSES);
						// Index i still points at this item, because only higher indexes were
						// removed earlier.
						m_lvCallClass.SelectedItems[i].Remove();
					}
					UpdateOrderNumber(0);
				}
				catch(Exception exc)
				{
					MessageBox.Show(exc.Message);
					// 2.2.25. debug timeout err
					Common.Main.TimeoutRestart(m_oServerNode,exc.Message); 
				}
			}
		}

		private void miPropertiesCallClass_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Opens the first selected row in edit mode by passing its DN. MouseDown disables
				// this item when the right-click hits no row.
				MnmItem lvItem = (MnmItem)m_lvCallClass.SelectedItems[0];
				CallClassPropertiesFrm frm = new CallClassPropertiesFrm(this, m_oServerNode, lvItem.Entry.getDn());
				frm.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				// 2.2.25. debug timeout err
				Common.Main.TimeoutRestart(m_oServerNode,ex.Message); 
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		public ListView GetListControl()
		{
			return m_lvCallClass;
		}

		public void LoadCallClassList()
		{
			try
			{
				// Maps partition cmatTag to cn for the cmatPartitionList format. A missing
				// attribute leaves its part empty. A duplicate key makes Add throw, and that
				// exception is logged and the partition skipped.
				Hashtable aParts = new Hashtable();
				ArrayList aPartLst = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)",Common.PATH_PARTITIONS);
				for(int i = 0; i < aPartLst.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)aPartLst[i];
					string key = "";
					string val = "";
					try
					{
						if (entry.Attributes.ContainsKey("cmatTag"))
							key = ((CAttribute)entry.Attributes["cmatTag"]).Value;
						if (entry.Attributes.ContainsKey("cn"))
							val = ((CAttribute)entry.Attributes["cn"]).Value;
						aParts.Add(key, val);
					}
					catch(Exception ex)
					{

						DebugView.Debug.println(ex.ToString());
					}
				}

				// localize
				string lclPart = "";
				// The list is cleared first, so a refresh replaces the rows instead of appending
				// to them.
				m_lvCallClass.Items.Clear();

				ArrayList classList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);
				for(int i=0;i<classList.Count;i++)
				{
					CLdapEntry entry = (CLdapEntry)classList[i];

					string [] item = new string[4];
					// The row number is the 1-based position in the order the search returned the
					// entries.
					item[0] = (i+1).ToString();
					if (entry.Attributes.ContainsKey("cn"))
						item[1] = ((CAttribute)entry.Attributes["cn"]).Value; 
					if (entry.Attributes.ContainsKey("cmatPartitionId"))
					{
						ArrayList partIds = ((CAttribute)entry.Attributes["cmatPartitionId"]).getValues();
						string lcls = "";
						for(int j=0; j < partIds.Count; j++)
						{
							// Each partition id is resolved by reading the entry at cmatTag=<id>
							// under PATH_PARTITIONS. Ids with no entry or no cn are skipped. Names
							// found, such as "A, " and "B, ", are joined and the trailing ", " is
							// cut off, giving "A, B".
							Hashtable tags = ((DServer)m_oServerNode.DS).Ldap.getProperty("cmatTag=" + (string)partIds[j] + "," + Common.PATH_PARTITIONS);
							if (tags != null && tags.ContainsKey("cn"))
								lcls += ((CAttribute)tags["cn"]).Value +", ";
						}
						item[2] = (lcls != "") ?  lcls.Substring(0,lcls.Length-2) : "";
					}
					// If present, this overrides the text built from cmatPartitionId. The value is
					// split on '/', and each tag is looked up in aParts. For example, "3/7" with
					// only 3 known as "Local" gives "Local".
					if (entry.Attributes.ContainsKey("cmatPartitionList")) // old..
					{
						// locale ext..
						string [] aRef = ((CAttribute)entry.Attributes["cmatPartitionList"]).Value.Split('/');
						lclPart = "";
						for(int j=0; j < aRef.Length; j++)
						{
							if (aParts.ContainsKey(aRef[j]))
								lclPart += aParts[aRef[j]] + ", ";
						}
						item[2] = (lclPart != "") ?  lclPart.Substring(0,lclPart.Length-2) : "";
					}
				
					if(entry.Attributes.ContainsKey("description"))
						item[3] = ((CAttribute)entry.Attributes["description"]).Value;

					// MnmItem keeps the LDAP entry with the row. The delete and properties
					// handlers read the cmatTag, the cn and the DN back from it.
					MnmItem listItem = new MnmItem(item,entry);
					m_lvCallClass.Items.Add(listItem);
				};
			}
			catch(NullReferenceException exc)
			{
				// A NullReferenceException is only logged and leaves the rows added so far. Other
				// exceptions are rethrown to the caller.
				DebugView.Debug.println(exc.ToString());
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		private void CallClassFrm_Closed(object sender, System.EventArgs e)
		{
			// When the form closes, tells the server node's DsForm to release this form, if the
			// node is set.
			if (m_oServerNode != null)
				((DsForm)m_oServerNode.Forms).RemoveCallClassFrm();
		}

		private void m_lvCallClass_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// Clicking a row enables every menu item. Clicking empty space disables only
				// Delete and Properties, and the other items keep their earlier state.
				MnmItem item = (MnmItem)m_lvCallClass.GetItemAt(e.X, e.Y);

				if(item != null)
				{
					for (int i = 0; i < cmCallClass.MenuItems.Count; i++)
						cmCallClass.MenuItems[i].Enabled = true;
				}
				else
				{
					miRemoveCallClass.Enabled = false;
					miPropertiesCallClass.Enabled = false;
				}
			}
		}

		// check address, device, terminal and access rule references to the class to remove... 
		private bool IsCallClassInuse(string sId) 
		{
			try
			{
				// Runs the same four searches as the cleanup in the delete handler, in the same
				// order, but returns true at the first one with results. It only decides whether a
				// second confirmation is asked.
				string sFilter = "(&(cmatCallClassId=" + sId + ")(|(objectClass=cmocAddress)(objectClass=cmocRFilter)))";
				ArrayList aAddresses = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_APCM);
				if (aAddresses.Count > 0) 
				{
					DebugView.Debug.println(DebugView.DEBUG,"IsCallClassInuse(): address Inuse..");
					return true;
				}

				// call-class in devices...
				sFilter = "(&(|(objectClass=apocDevice)(objectClass=cmocDevice))(cmatCallClassId=" + sId + "))";
				ArrayList unitList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
				if (unitList.Count > 0) 
				{
					return true;
				}

				// terminal aarpa...
				sFilter = "(&(objectClass=cmocTerminal)(cmatAARPAId=" + sId + "))";
				aAddresses = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TERMINAL);
				if (aAddresses.Count > 0) 
				{
					return true;
				}

				sFilter = "(&(objectClass=cmocAccessRule)(cmatInboundAccessRule=*pal=" + sId + "))";
				aAddresses = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_INBOUND_ACCESS_RULES);
				if (aAddresses.Count > 0) 
				{
					return true;
				}

				return false;
			}
			catch(Exception e)
			{
				// Rethrown, so the delete handler's catch shows the message and stops the loop.
				throw e;
			}
		}

		private void m_lvCallClass_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Same action as the Properties menu item, for the first selected row.
				MnmItem lvItem = (MnmItem)m_lvCallClass.SelectedItems[0];
				CallClassPropertiesFrm frm = new CallClassPropertiesFrm(this, m_oServerNode, lvItem.Entry.getDn());
				frm.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				// 2.2.25. debug timeout err
				Common.Main.TimeoutRestart(m_oServerNode,ex.Message); 
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void m_lvCallClass_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer sortComparer = new ListViewItemComparer(e.Column);
			// Column 0 holds row numbers, so it is compared numerically and 10 sorts after 9.
			if(e.Column == 0)
				sortComparer.bNumeric = true;
			switch(m_oCallClassSorting)
			{
				// The field starts as None, so the first click on any column sorts descending,
				// even though the designer set the list to Ascending.
				case SortOrder.None:
				case SortOrder.Ascending:
					sortComparer.SortingType = SortOrder.Descending;
					m_lvCallClass.ListViewItemSorter = sortComparer;
					m_lvCallClass.Sort();
					m_oCallClassSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					sortComparer.SortingType = SortOrder.Ascending;
					m_lvCallClass.ListViewItemSorter = sortComparer;
					m_lvCallClass.Sort();
					m_oCallClassSorting = SortOrder.Ascending;
					break;
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			// Reloads every row from the directory, which also renumbers them in search order.
			LoadCallClassList();
		}
	}
}
