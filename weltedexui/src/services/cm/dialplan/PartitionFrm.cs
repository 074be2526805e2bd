/*
 * Shows the partition entries stored under the partitions LDAP path in a sortable list, and lets
 * the user add, edit, delete and refresh them from a context menu. LoadPartitionList reads every
 * cmocPartition entry and wraps it in an MnmItem that keeps the LDAP entry. SortDefault then
 * orders the list by name and renumbers the No. column. Before a delete, IsPartitionInuse checks
 * whether addresses, pickup groups, call classes or conference addresses refer to the partition's
 * cmatTag id; if the user agrees, those references are stripped before the entry is removed. For
 * monitor-level users, levelControl detaches the context menu.
 */
namespace weltedex.ui.services.cm.dialplan
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using weltedex.share;
	using weltedex.share.control;
	using weltedex.comm;
	using weltedex.debug;
	using weltedex.ldap;
	using weltedex.ui.services.cm.dialplan.prop;

	public class PartitionFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Server node this view works against: its DS, cast to DServer, supplies the Ldap
		/// connection and the user level, and its Forms, cast to DsForm, is notified on close.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		/// <summary>
		/// One comparer is shared by every sort, so its SortingType carries over between column
		/// clicks; SortDefault resets it to name ascending.
		/// </summary>
		private weltedex.comm.ListViewItemComparer m_oComparer = new weltedex.comm.ListViewItemComparer();

		/// <summary>
		/// PartitionFrm Constructor
		/// </summary>
		/// <param name="oServerNode"></param>
		public PartitionFrm(weltedex.share.MenuNode oServerNode)
		{
			this.m_oServerNode = oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after the designer code so the title it sets is the one that stays.
			initComponent();

			// Must follow InitializeComponent, because the designer code attaches cmPartition to
			// the list; calling it earlier would let that assignment give the menu back to monitor
			// users.
			levelControl();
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
		private System.Windows.Forms.ColumnHeader cpPartition;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenu cmPartition;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miAddPartition;
		private System.Windows.Forms.MenuItem miRemovePartition;
		private System.Windows.Forms.MenuItem miPropertiesPartition;
		private weltedex.share.control.CListView m_lvPartition;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.MenuItem miRefresh;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		private void InitializeComponent()
		{
			this.m_lvPartition = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.cpPartition = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmPartition = new System.Windows.Forms.ContextMenu();
			this.miAddPartition = new System.Windows.Forms.MenuItem();
			this.miRemovePartition = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miPropertiesPartition = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// m_lvPartition
			// 
			this.m_lvPartition.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvPartition.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chNo,
																							 this.cpPartition,
																							 this.chDescription});
			this.m_lvPartition.ContextMenu = this.cmPartition;
			this.m_lvPartition.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvPartition.FullRowSelect = true;
			this.m_lvPartition.GridLines = true;
			this.m_lvPartition.Location = new System.Drawing.Point(0, 0);
			this.m_lvPartition.Name = "m_lvPartition";
			this.m_lvPartition.Size = new System.Drawing.Size(648, 365);
			this.m_lvPartition.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_lvPartition.TabIndex = 1;
			this.m_lvPartition.View = System.Windows.Forms.View.Details;
			this.m_lvPartition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvPartition_MouseDown);
			this.m_lvPartition.DoubleClick += new System.EventHandler(this.m_lvPartition_DoubleClick);
			this.m_lvPartition.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvPartition_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// cpPartition
			// 
			this.cpPartition.Text = "Partition Name";
			this.cpPartition.Width = 200;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 350;
			// 
			// cmPartition
			// 
			this.cmPartition.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.miAddPartition,
																						this.miRemovePartition,
																						this.menuItem3,
																						this.miRefresh,
																						this.miPropertiesPartition});
			// 
			// miAddPartition
			// 
			this.miAddPartition.Index = 0;
			this.miAddPartition.Text = "Add Partition";
			this.miAddPartition.Click += new System.EventHandler(this.miAddPartition_Click);
			// 
			// miRemovePartition
			// 
			this.miRemovePartition.Index = 1;
			this.miRemovePartition.Text = "Delete";
			this.miRemovePartition.Click += new System.EventHandler(this.miRemovePartition_Click);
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
			// miPropertiesPartition
			// 
			this.miPropertiesPartition.Index = 4;
			this.miPropertiesPartition.Text = "Properties";
			this.miPropertiesPartition.Click += new System.EventHandler(this.miPropertiesPartition_Click);
			// 
			// PartitionFrm
			// 
			this.ClientSize = new System.Drawing.Size(648, 365);
			this.Controls.Add(this.m_lvPartition);
			this.Controls.SetChildIndex(this.m_lvPartition, 0);
			this.Name = "PartitionFrm";
			this.Text = "Partition";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Purpose   : rewrite the value of labels or other title   
		/// </summary>
		private void initComponent()
		{
			this.Text = "Partition";
		}

		public void levelControl()
		{
			if (((DServer)(this.m_oServerNode.DS)).Level == UserLevel.ulMonitor)
			{
				// Both menu properties are cleared, so neither kind of context menu opens for a
				// monitor-level user.
				this.m_lvPartition.ContextMenu = null;
				this.m_lvPartition.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Purpose   : UpdateOrderNumber()   
		/// </summary>
		/// <param name="nIndex"></param>
		private void UpdateOrderNumber(int nIndex)
		{
			// Writes the 1-based position of each item from nIndex to the end into its first
			// column; with nIndex 0 and three items the column becomes "1", "2", "3". It is needed
			// after sorting or deleting because positions shift.
			int iNo;
			for ( int i = nIndex; i < this.m_lvPartition.Items.Count; i++ )
			{
				iNo = i + 1;
				this.m_lvPartition.Items[i].Text = iNo.ToString();
			}
		}

		/// <summary>
		/// Purpose   : AddPartition()   
		/// Return    : void 
		/// </summary>
		public void AddPartition()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// The constructor without a DN is the add variant; the properties constructor
				// below also passes the selected entry's DN.
				PartitionPropertiesFrm aaForm = new PartitionPropertiesFrm(this, this.m_oServerNode);
				aaForm.Text = "Add Partition";
				aaForm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Any failure is reported and then handed to TimeoutRestart with the same message.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Purpose   : miAddPartition_Click()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miAddPartition_Click(object sender, System.EventArgs e)
		{
			AddPartition();
		}

		/// <summary>
		/// Purpose   : miRemovePartition_Click()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miRemovePartition_Click(object sender, System.EventArgs e)
		{
			// One confirmation covers the whole selection; each in-use partition may still be
			// asked about separately below.
			if (MessageBox.Show(this, "Are you sure you want to delete this partition?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// Becomes true when the multi-item dialog returns OK; every later in-use
					// partition in this pass is then deleted without asking.
					bool bResponseAll = false;

					int nItemNum = this.m_lvPartition.SelectedItems.Count;
					// Walks the selection from the end, because a deleted item is removed from
					// SelectedItems at the loop's end and the items after it shift down. With
					// three selected, i runs 2, 1, 0, and the lower indices stay valid.
					for (int i = nItemNum - 1; i >= 0; i--)
					{
						weltedex.share.MnmItem Item = (weltedex.share.MnmItem)this.m_lvPartition.SelectedItems[i];
						// Reads the entry from LDAP: cmatTag is the id that other entries use in
						// cmatPartitionId, and cn is the name shown in prompts.
						System.Collections.Hashtable hash = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(Item.Entry.getDn());
						string sPartitionId = ((weltedex.ldap.CAttribute)hash["cmatTag"]).Value;
						string sPartitionName = ((weltedex.ldap.CAttribute)hash["cn"]).Value;
						if (this.IsPartitionInuse(sPartitionId))
						{
							DialogResult res;
							if (!bResponseAll)
							{
								// With several items selected, AddressRemoveFrm can answer OK
								// (meaning all), No or Cancel; with one item, a plain Yes/No box
								// is used.
								if (nItemNum > 1)
								{
									AddressRemoveFrm dlg = new AddressRemoveFrm();
									dlg.Message = "Partition " + sPartitionName + " already included. " + "Do you want to delete this partition?";
									res = dlg.ShowDialog(this);
								}
								else
								{
									res = MessageBox.Show(this, "Partition " + sPartitionName + " already included. " + "Do you want to delete this partition?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								// OK becomes Yes and sets bResponseAll. No skips this partition
								// and leaves it in the list. Cancel ends the loop; partitions
								// already deleted stay deleted and the list is still renumbered.
								if (res == DialogResult.OK)
								{
									bResponseAll = true;
									res = DialogResult.Yes;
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

							// Any answer other than Yes leaves the method here, skipping the
							// renumbering at the end.
							if (res == DialogResult.Yes)
							{
								if ( Item != null )
								{
									// remove address reference
									string filter = "(&(cmatPartitionId=" + sPartitionId + ")(objectClass=cmocAddress))";

									// Removes only this id from each address's cmatPartitionId.
									// The container's last-modified attribute is touched only when
									// at least one address matched.
									var entries = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(filter, Common.PATH_ADDRESSES);
									for (int j = 0; j < entries.Count; j++)
									{
										var entry = (CLdapEntry) entries[j];
										((DServer)(m_oServerNode.DS)).Ldap.removeOneProperty(entry.getDn(), "cmatPartitionId", sPartitionId);
									}
									if (entries.Count > 0)
										Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_ADDRESSES);

									// pickup group	
									filter = "(&(cmatPartitionId=" + sPartitionId + ")(objectClass=cmocPickupGroup))";

									entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(filter, Common.PATH_PICKUPGROUPS);
									for (int j = 0; j < entries.Count; j++)
									{
										var entry = (CLdapEntry) entries[j];
										((DServer)(m_oServerNode.DS)).Ldap.removeOneProperty(entry.getDn(), "cmatPartitionId", sPartitionId);
									}
									if (entries.Count > 0)
										Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_PICKUPGROUPS);


									// Call classes can refer to the partition directly through
									// cmatPartitionId, and also through the slash-separated
									// cmatPartitionList handled next.
									filter = "(&(cmatPartitionId=" + sPartitionId + ")(objectClass=cmocCallClass))";

									entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(filter, Common.PATH_CALLCLASSES);
									for (int j = 0; j < entries.Count; j++)
									{
										var entry = (CLdapEntry) entries[j];
										((DServer)(m_oServerNode.DS)).Ldap.removeOneProperty(entry.getDn(), "cmatPartitionId", sPartitionId);
									}
									if (entries.Count > 0)
										Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_CALLCLASSES);

									// css
									bool bModFlag = false;
									// Rebuilds every call class's cmatPartitionList without this
									// id. Example: removing p2 from "p1/p2/p3" gives "p1/p3".
									// Lists that do not contain the id are left unwritten.
									entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);
									for (int j = 0; j < entries.Count; j++)
									{
										var entry = (CLdapEntry) entries[j];

										if (entry.Attributes.ContainsKey("cmatPartitionList"))
										{
											string sList = ((CAttribute) entry.Attributes["cmatPartitionList"]).Value;
											string[] sIdArr = sList.Split('/');

											string sNewId = "";
											for (int nStep = 0; nStep < sIdArr.Length; nStep++)
											{
												if (sIdArr[nStep].CompareTo(sPartitionId) != 0)
												{
													if (sNewId.CompareTo("") != 0)
													{
														sNewId += "/" + sIdArr[nStep];
													}
													else
													{
														sNewId = sIdArr[nStep];
													}
												}
											}

											// If the id was the only element, as in "p2" becoming
											// "", the attribute is removed rather than set to an
											// empty string.
											if (((CAttribute) entry.Attributes["cmatPartitionList"]).Value.CompareTo(sNewId) != 0 && sNewId.CompareTo("") == 0)
											{
												var removeAttrList = new ArrayList();
												removeAttrList.Add("cmatPartitionList");
												((DServer)(m_oServerNode.DS)).Ldap.removeProperties(entry.getDn(), removeAttrList);
												bModFlag = true;
											}
											else if (((CAttribute) entry.Attributes["cmatPartitionList"]).Value.CompareTo(sNewId) != 0)
											{
												var modifyHash = new Hashtable();
												modifyHash.Add("cmatPartitionList", new CAttribute("cmatPartitionList", sNewId, false));
												((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(entry.getDn(), modifyHash);
												bModFlag = true;
											}
										}
									}

									// bModFlag gathers the changes so the call-classes container
									// is touched once, not once per entry.
									if (bModFlag)
									{
										Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_CALLCLASSES);
									}

									// conference address
									filter = "(&(cmatPartitionId=" + sPartitionId + ")(objectClass=cmocConfAddress))";

									// Conference addresses are cleaned the same way as addresses,
									// but through searchDirectory.
									entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(filter, Common.PATH_CONFERENCE_ADDRESS);
									for (int j = 0; j < entries.Count; j++)
									{
										var entry = (CLdapEntry) entries[j];
										((DServer)(m_oServerNode.DS)).Ldap.removeOneProperty(entry.getDn(), "cmatPartitionId", sPartitionId);
									}	
									if (entries.Count > 0)
										Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_CONFERENCE_ADDRESS);

									((DServer)(m_oServerNode.DS)).Ldap.deleteEntry(Item.Entry.getDn());
								}
								else
									return;
							}
							else
								return;
						} // end if IsPartitionInuse(sPartitionId)
						else
						{
							// A partition that nothing references is deleted at once, without a
							// second prompt.
							if (Item != null)
							{
								((DServer)(m_oServerNode.DS)).Ldap.deleteEntry(Item.Entry.getDn());
							}
							else
								return;
						}

						// Touched after each deleted partition, and the list item at i is dropped
						// so the view matches the directory without a reload.
						Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_PARTITIONS);
						this.m_lvPartition.SelectedItems[i].Remove();
					}
					// update Order #
					this.UpdateOrderNumber( 0 );
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
				}
			}
		}
		/// <summary>
		/// Purpose   : miPropertiesPartition_Click()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		
		private void miPropertiesPartition_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Opens the first selected item only; with nothing selected, indexing
				// SelectedItems throws and the catch reports it.
				weltedex.share.MnmItem Item = (weltedex.share.MnmItem)this.m_lvPartition.SelectedItems[0];
				PartitionPropertiesFrm form = new PartitionPropertiesFrm(this, this.m_oServerNode, Item.Entry.getDn());
				form.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Purpose   : m_lvPartition_MouseDown()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_lvPartition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right-click on an item enables every menu entry. A click on empty space disables
			// Delete and Properties, while Add and Refresh keep their current state.
			if (e.Button == MouseButtons.Right)
			{
				weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_lvPartition.GetItemAt(e.X, e.Y);
				if ( item != null )
				{
					for (int i = 0; i < cmPartition.MenuItems.Count; i++)
					{
						cmPartition.MenuItems[i].Enabled = true;
					}
				}
				else
				{
					this.miRemovePartition.Enabled = false;
					this.miPropertiesPartition.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Purpose   : LoadPartitionList()   
		/// Return    : void  
		/// </summary>
		public void LoadPartitionList()
		{
			try
			{
				// Clears the list and reloads it. The i + 1 numbers here are provisional, because
				// SortDefault renumbers them after sorting by name.
				this.m_lvPartition.Items.Clear();
				var entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);

				for (int i = 0; i < entries.Count; i++)
				{
					var entry = (CLdapEntry) entries[i];
					// The description column stays empty when the entry has no description
					// attribute.
					string [] arrColumns = { (i + 1).ToString(), ((CAttribute)entry.Attributes["cn"]).Value, "" };
					if (entry.Attributes.ContainsKey("description"))
						arrColumns[2] = ((CAttribute)entry.Attributes["description"]).Value;

					weltedex.share.MnmItem item = new weltedex.share.MnmItem(arrColumns, entry);

					this.m_lvPartition.Items.Add(item);
				}
				// Sort By Default
				this.SortDefault();
			}
			catch (NullReferenceException e)
			{
				// A NullReferenceException is only logged, and the list keeps the items added
				// before it; other exceptions go to the caller, such as the refresh handler.
				DebugView.Debug.println( e.ToString() );
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Purpose    : GetListControl()   
		/// Parameters : none
		/// Return     : ListView 
		/// </summary>
		/// <returns></returns>
		public ListView GetListControl()
		{
			return this.m_lvPartition;
		}

		/// <summary>
		/// Purpose   : PartitionFrm_Closed()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PartitionFrm_Closed(object sender, System.EventArgs e)
		{
			// Lets the owning DsForm drop its reference to this view.
			if (this.m_oServerNode != null)
			{
				((DsForm)(m_oServerNode.Forms)).RemovePartitionFrm();
			}
		}

		/// <summary>
		/// Purpose   : IsPartitionInuse()   
		/// </summary>
		/// <param name="sId"></param>
		/// <returns></returns>
		private bool IsPartitionInuse(string sId)
		{
			// Checks the referencing kinds in a fixed order and returns true at the first hit.
			// Exceptions go back to the delete handler's catch.
			try
			{
				// search address
				string filter = "(&(cmatPartitionId=" + sId + ")(objectClass=cmocAddress))";
				var entries = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(filter, Common.PATH_ADDRESSES);
				if (entries.Count > 0)
				{
		 			DebugView.Debug.println( DebugView.DEBUG, "IsPartitionInuse(): address Inuse.." );
					return true;
				}

				// search pickup group
				filter = "(&(cmatPartitionId=" + sId + ")(objectClass=cmocPickupGroup))";				
				entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(filter, Common.PATH_PICKUPGROUPS);
				if (entries.Count > 0)
				{
 					DebugView.Debug.println( DebugView.DEBUG, "IsPartitionInuse(): pickup group Inuse.." );
					return true;
				}
				// search css
				entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocCallClass)", Common.PATH_CALLCLASSES);
				for (int i = 0; i < entries.Count; i++)
				{
					var entry = (CLdapEntry) entries[i];
					if (entry.Attributes.ContainsKey("cmatPartitionList"))
					{
						string sList = ((CAttribute) entry.Attributes["cmatPartitionList"]).Value;
						string[] sIdArr = sList.Split('/');

						// Compares whole segments, so the id must equal one slash-separated
						// element exactly; a longer id that only contains it does not match.
						for (int nStep = 0; nStep < sIdArr.Length; nStep++)
						{
							if (sIdArr[nStep].CompareTo(sId) == 0)
							{
								DebugView.Debug.println( DebugView.DEBUG, "IsPartitionInuse(): call Inuse.." );
								return true;
							}
						}
					}
				}

				// search conference address
				filter = "(&(cmatPartitionId=" + sId + ")(objectClass=cmocConfAddress))";				
				entries = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(filter, Common.PATH_CONFERENCE_ADDRESS);
				if (entries.Count > 0)
				{
					DebugView.Debug.println( DebugView.DEBUG, "IsPartitionInuse(): conference Inuse.." );
					return true;
				}

				return false;
			}
			catch (Exception e)
			{
				throw e;
			}

		}

		/// <summary>
		/// Purpose   : m_lvPartition_DoubleClick()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_lvPartition_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				weltedex.share.MnmItem Item = (weltedex.share.MnmItem)this.m_lvPartition.SelectedItems[0];
				PartitionPropertiesFrm form = new PartitionPropertiesFrm(this, this.m_oServerNode, Item.Entry.getDn());
				form.ShowDialog(this);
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

		/// <summary>
		/// Purpose   : m_lvPartition_ColumnClick()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_lvPartition_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The No. column is compared as numbers, so that 10 sorts after 9; the text columns
			// are compared as strings.
			m_oComparer.Column = e.Column;
			// bNumeric is set for the No. column and cleared for the text columns.
			if (e.Column == 0) // No.
			{
				m_oComparer.bNumeric = true;
			}
			else
			{
				m_oComparer.bNumeric = false;
			}
			// The direction flips on every click, whichever column is clicked. After SortDefault,
			// the first click on any column sorts it descending.
			if(m_oComparer.SortingType == SortOrder.Ascending)
			{
				m_oComparer.SortingType = SortOrder.Descending;
			}
			else
			{
				m_oComparer.SortingType = SortOrder.Ascending;
			}
			((weltedex.share.control.CListView)sender).ListViewItemSorter = m_oComparer;
			((weltedex.share.control.CListView)sender).Sort();
		}

		/// <summary>
		/// Purpose   : miRefresh_Click()   
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			this.LoadPartitionList();
		}

		/// <summary>
		/// Sorts by the Partition Name column ascending, then renumbers so that No. follows the
		/// displayed order.
		/// </summary>
		public void SortDefault()
		{
			m_oComparer.Column = 1;
			m_oComparer.bNumeric = false;
			m_oComparer.SortingType = SortOrder.Ascending;
			m_lvPartition.ListViewItemSorter = m_oComparer;
			m_lvPartition.Sort();

			// update order#
			this.UpdateOrderNumber( 0 );
		}
	}
}
