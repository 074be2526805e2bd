/*
 * Shows the hunt-group address entries of one directory server in a details list, with a context
 * menu to add, delete, refresh and open properties. LoadHuntList first reads partitions into a
 * tag-to-name table, then builds one numbered row per address entry whose cmatAddressT is 3.
 * Deleting a group first strips its "<tag>=100" entry from any address's cmatHuntGroups, then
 * deletes the group, updates the last-modified attribute and renumbers the rows. Users at monitor
 * level get no context menu. Errors from user actions are shown in a message box and passed to
 * Common.Main.TimeoutRestart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.comm.Common;
using weltedex.debug;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.services.cm.feature.prop;
using weltedex.ldap;
using System.Text;

namespace weltedex.ui.services.cm.feature
{
	/// <summary>
	/// Summary description for HuntFrm.
	/// </summary>
	public class HuntFrm : weltedex.share.control.ContentControl,weltedex.comm.IUserLevel
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Last direction applied by a column click, shared by all columns; it starts at None, so
		/// the first click on any column sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oHuntSorting;

		/// <summary>
		/// Server menu node; its DS is cast to DServer for LDAP access and user level, and its
		/// Forms is cast to DsForm when this form closes.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;

		private System.Windows.Forms.ContextMenu cmHunt;
		private System.Windows.Forms.MenuItem miAddHunt;
		private System.Windows.Forms.MenuItem miRemoveHunt;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miPropertiesHunt;
		private weltedex.share.control.CListView m_lvHunt;
		private System.Windows.Forms.ColumnHeader chDescriprion;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chHuntMode;
		private System.Windows.Forms.ColumnHeader chHuntGroupNumber;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.ColumnHeader chPartition;

		public HuntFrm(weltedex.share.MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
			initComponent();

			m_oHuntSorting = SortOrder.None;
 
			// Runs after InitializeComponent because that method attaches cmHunt to the list;
			// called earlier, the removal would be overwritten.
			levelControl();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.cmHunt = new System.Windows.Forms.ContextMenu();
			this.miAddHunt = new System.Windows.Forms.MenuItem();
			this.miRemoveHunt = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miPropertiesHunt = new System.Windows.Forms.MenuItem();
			this.m_lvHunt = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chHuntGroupNumber = new System.Windows.Forms.ColumnHeader();
			this.chHuntMode = new System.Windows.Forms.ColumnHeader();
			this.chDescriprion = new System.Windows.Forms.ColumnHeader();
			this.chPartition = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// cmHunt
			// 
			this.cmHunt.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.miAddHunt,
																					this.miRemoveHunt,
																					this.menuItem3,
																					this.miRefresh,
																					this.miPropertiesHunt});
			// 
			// miAddHunt
			// 
			this.miAddHunt.Index = 0;
			this.miAddHunt.Text = "Add Hunt Group";
			this.miAddHunt.Click += new System.EventHandler(this.miAddHunt_Click);
			// 
			// miRemoveHunt
			// 
			this.miRemoveHunt.Index = 1;
			this.miRemoveHunt.Text = "Delete";
			this.miRemoveHunt.Click += new System.EventHandler(this.miRemoveHunt_Click);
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
			// miPropertiesHunt
			// 
			this.miPropertiesHunt.Index = 4;
			this.miPropertiesHunt.Text = "Properties";
			this.miPropertiesHunt.Click += new System.EventHandler(this.miPropertiesHunt_Click);
			// 
			// m_lvHunt
			// 
			this.m_lvHunt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvHunt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chNo,
																					   this.chHuntGroupNumber,
																					   this.chPartition,
																					   this.chHuntMode,
																					   this.chDescriprion});
			this.m_lvHunt.ContextMenu = this.cmHunt;
			this.m_lvHunt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvHunt.FullRowSelect = true;
			this.m_lvHunt.GridLines = true;
			this.m_lvHunt.Location = new System.Drawing.Point(0, 0);
			this.m_lvHunt.Name = "m_lvHunt";
			this.m_lvHunt.Size = new System.Drawing.Size(688, 373);
			this.m_lvHunt.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_lvHunt.TabIndex = 5;
			this.m_lvHunt.View = System.Windows.Forms.View.Details;
			this.m_lvHunt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvHunt_MouseDown);
			this.m_lvHunt.DoubleClick += new System.EventHandler(this.m_lvHunt_DoubleClick);
			this.m_lvHunt.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvHunt_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chHuntGroupNumber
			// 
			this.chHuntGroupNumber.Text = "Hunt Group Number";
			this.chHuntGroupNumber.Width = 150;
			// 
			// chHuntMode
			// 
			this.chHuntMode.Text = "Mode";
			this.chHuntMode.Width = 80;
			// 
			// chDescriprion
			// 
			this.chDescriprion.Text = "Description";
			this.chDescriprion.Width = 250;
			// 
			// chPartition
			// 
			this.chPartition.Text = "Partition";
			this.chPartition.Width = 150;
			// 
			// HuntFrm
			// 
			this.ClientSize = new System.Drawing.Size(688, 373);
			this.Controls.Add(this.m_lvHunt);
			this.Controls.SetChildIndex(this.m_lvHunt, 0);
			this.Name = "HuntFrm";
			this.Text = "Hunt Group";
			this.ResumeLayout(false);

		}
		#endregion


		private void initComponent()
		{
			this.Text = "Hunt Group";
		}

		/// <summary>
		/// level control
		/// </summary>
		public void levelControl()
		{
			// Only ulMonitor loses the menu; every other level keeps add, delete, refresh and
			// properties.
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				m_lvHunt.ContextMenu = null;
				m_lvHunt.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Rewrites the No. column from nIndex onward as 1-based positions; for example, after
		/// deleting the middle of three rows the two left read "1" and "2".
		/// </summary>
		private void UpdateOrderNumber(int nIndex)
		{
			for(int i=nIndex; i < m_lvHunt.Items.Count; i++)
			{
				int nNumber = i+1;
				m_lvHunt.Items[i].Text = nNumber.ToString();
			}
		}

		/// <summary>
		/// Lets the server node's form holder drop this form when it closes; does nothing without a
		/// server node.
		/// </summary>
		private void HuntFrm_Closed(object sender, EventArgs e)
		{
			if(m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveHuntFrm();
			}
		}

		/// <summary>
		/// Opens the properties dialog modally with no DN, so it adds a group rather than editing
		/// one; the finally block restores the cursor even after a failure.
		/// </summary>
		public void AddHuntGroup()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				HuntPropertiesFrm huntProperties = new HuntPropertiesFrm(this, m_oServerNode);
				huntProperties.Text = "Add Hunt Group";
				huntProperties.ShowDialog(this);
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		

		private void miAddHunt_Click(object sender, System.EventArgs e)
		{
			AddHuntGroup();
		}

		/// <summary>
		/// One confirmation covers every selected row. Each pass handles SelectedItems[0], because
		/// each handled row is either removed or deselected, which moves the next selected row to
		/// index 0.
		/// </summary>
		private void miRemoveHunt_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show(this, "Are you sure you want to delete this hunt??",
                "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// Set once the multi-select dialog returns OK; later in-use groups are then
					// deleted without asking again.
					bool allowedToDelete = false;
					int nCount = m_lvHunt.SelectedItems.Count;
					for(int count = nCount-1; count >= 0; count--)
					{
						// Mnm Item
						MnmItem oMnmItem = (MnmItem)m_lvHunt.SelectedItems[0];
	
						Hashtable huntProperty = ((DServer)m_oServerNode.DS).Ldap.getProperty(oMnmItem.Entry.getDn());

						string sHuntNo = ((CAttribute)huntProperty["cmatAddressString"]).Value;
						// other groups name this one as their next group by its tag ("<tag>=100")
						string sHuntTag = ((CAttribute)huntProperty["cmatTag"]).Value;
						if (IsHuntInuse(sHuntTag))
						{
							DialogResult dResult;
							if (!allowedToDelete)
							{
								// With several rows selected, AddressRemoveFrm is shown and its OK
								// means yes to all remaining; with one row, a Yes/No box is used
								// and its Yes goes straight to deletion.
								if (nCount > 1)
								{
									AddressRemoveFrm form = new AddressRemoveFrm();
									form.Message = "Hunt group " + sHuntNo + " already included. Do you want to delete this hunt group?";
									dResult = form.ShowDialog(this);
								}
								else
								{
									dResult = MessageBox.Show(this, "Hunt group " + sHuntNo + " already included. Do you want to delete this hunt group?",
										"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								// OK turns into Yes plus allowedToDelete, No deselects and skips
								// this row, and Cancel ends the loop. Any result that is not Yes
								// afterwards reaches the return below, which skips renumbering.
								if (dResult == DialogResult.OK)
								{
									allowedToDelete = true;
									dResult = DialogResult.Yes;
								}
								else if (dResult == DialogResult.No)
								{
									oMnmItem.Selected = false;
									continue;
								}
								else if (dResult == DialogResult.Cancel)
								{
									break;
								}
							}
							else
							{
								dResult = DialogResult.Yes;
							}

							if (dResult == DialogResult.Yes)
							{ 
								if(oMnmItem != null)
				 				{
									// Membership values are matched with wildcards around
									// "<tag>=100"; the tag is escaped so characters like '*'
									// or '(' in it cannot change the filter.
									string sSearch = "(&(cmatHuntGroups=*" + EscapeFilterValue(sHuntTag) + "=100*)(objectClass=cmocAddress))";
									// References are stripped from every matching address before
									// the group entry itself is deleted.
									ArrayList addressHGList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sSearch, Common.PATH_HUNT_GROUP);
									for (int count_Hunt = 0; count_Hunt < addressHGList.Count; count_Hunt++)
									{	
										CLdapEntry entry = (CLdapEntry)addressHGList[count_Hunt];

										// Removing Hunt Group Number From Address Hunt Groups
										string sValue = ((CAttribute)entry.Attributes["cmatHuntGroups"]).Value;
										// The search also matches a longer tag ending in this one
										// ("1200=100" for 200), so the entry is looked up whole,
										// between separators, and a value without it is left.
										int nIndex = ("&" + sValue + "&").IndexOf("&" + sHuntTag + "=100&");
										if (nIndex < 0) continue;
										int nLen = (sHuntTag.Length + 5);
										// Trailing text remains after "<tag>=100", so the entry
										// plus the one separator character after it is removed;
										// nLen is tag length + 4 for "=100" + 1 for that
										// separator. For "200" that is 8 characters.
										if(sValue.Length > (nIndex + sHuntTag.Length +4))
										{
											// Example: value "200=100&300=100" with tag "200"
											// gives nIndex 0; 15 > 7, so Remove(0, 8) leaves
											// "300=100".
											sValue = sValue.Remove(nIndex, nLen);
										}
										else
										{
											// The entry ends the value, so removal starts one
											// character earlier to take the preceding separator
											// instead; with a single entry and nothing before it,
											// only the entry itself is removed.
											sValue = (nIndex > 0) ? sValue.Remove(nIndex-1, nLen) : sValue.Remove(nIndex, nLen-1);
										}

										// The rewritten value goes back as a one-item list, and
										// all of the entry's attributes are written with
										// setPropertyMultiValue.
										ArrayList valList = new ArrayList();
										valList.Add(sValue);
										entry.Attributes["cmatHuntGroups"] = new CAttribute("cmatHuntGroups", valList, false);
										((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(entry.getDn(), entry.Attributes);
									}
									((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());
				 				}
				 				else
				 				{
					 				return;
				 				}
							}
							else
							{
								return;
							}
						}
						else
						{
							if(oMnmItem != null)
							{
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());
							}
							else
							{
								return;
							}
						}
						// Runs after each deleted group, whether it was referenced or not, before
						// its row leaves the view.
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
						m_lvHunt.SelectedItems[0].Remove();
					}
					// Reached when the loop ends or breaks; renumbers every row so the deletions
					// leave no gaps.
					UpdateOrderNumber(0);
				}
				catch(Exception exp)
				{
					MessageBox.Show(exp.Message);
					Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
				}
			}
		}

		/// <summary>
		/// Edits the first selected row. With nothing selected, indexing SelectedItems throws and
		/// the catch below handles it.
		/// </summary>
		private void miPropertiesHunt_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Mnm Item
				MnmItem oMnmItem = (MnmItem)m_lvHunt.SelectedItems[0];
				HuntPropertiesFrm huntProperties = new HuntPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn());
				
				huntProperties.ShowDialog(this);
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A right-click on a row enables every menu item. A right-click on empty space disables
		/// delete and properties and leaves add and refresh as they were.
		/// </summary>
		private void m_lvHunt_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				MnmItem item = (MnmItem)m_lvHunt.GetItemAt(e.X, e.Y);
				if(item != null)
				{
					for(int i=0; i<cmHunt.MenuItems.Count; i++)
					{
						cmHunt.MenuItems[i].Enabled = true;
					}
				}
				else
				{
					miRemoveHunt.Enabled = false;
					miPropertiesHunt.Enabled = false;					
				}
			}
		}
		
		public void LoadHuntList()
		{
			try
			{
				//load Partition
				Hashtable htblPartition = new Hashtable();
				// Maps each partition's cmatTag to its cn, with "" for a missing attribute. A
				// duplicate tag makes Hashtable.Add throw, which is logged, so the first partition
				// with that tag is kept.
				ArrayList arlPartition = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);

				for (int nCount = 0; nCount < arlPartition.Count; nCount++)
				{
					CLdapEntry entry = (CLdapEntry)arlPartition[nCount];
					string PartitionTag = "";
					string PartitionName = "";
					try
					{
						if (entry.Attributes.ContainsKey("cmatTag"))
						{
							PartitionTag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
						}
						if (entry.Attributes.ContainsKey("cn"))
						{
							PartitionName = ((CAttribute)entry.Attributes["cn"]).Value;
						}
						htblPartition.Add(PartitionTag, PartitionName);

					}
					catch (Exception exp)
					{
						Debug.println(exp.ToString());
					}
				}

				string sPartitionid = "";

				m_lvHunt.Items.Clear();
				// Only address entries whose cmatAddressT equals 3 become rows.
				string sSearch = "(&(cmatAddressT=" + 3 + ")(objectClass=cmocAddress))";
				ArrayList huntList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sSearch, Common.PATH_HUNT_GROUP);
				for(int i = 0; i < huntList.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)huntList[i];
					sPartitionid = "";
					if (entry.Attributes.ContainsKey("cmatPartitionId"))
					{
						sPartitionid = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;
					}
					// Cells follow the column order: number, address string, partition name, mode,
					// description. A missing attribute leaves its cell null.
					string[] itemStrings = new string[5];
					itemStrings[0] = (i+1).ToString();
					if (entry.Attributes.ContainsKey("cmatAddressString"))
					{
						itemStrings[1] = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;
					}

					// An id not found in the table gives a null lookup, and ToString then throws;
					// the exception is logged and the partition cell stays empty.
					if (sPartitionid.CompareTo("") != 0)
					{
						try
						{
							itemStrings[2] = htblPartition[sPartitionid].ToString();
						}
						catch (Exception exp)
						{
							Debug.println(exp.ToString());
						}
					}

					if (entry.Attributes.ContainsKey("cmatHuntModeT"))
					{
						// The mode is parsed as an integer and turned into display text by
						// Common.GetHuntModeType. A non-numeric value throws, goes to the outer
						// catch and is rethrown, leaving the rows already added in place.
						itemStrings[3] = Common.GetHuntModeType(Int32.Parse(((CAttribute)entry.Attributes["cmatHuntModeT"]).Value));
					}
					if (entry.Attributes.ContainsKey("description"))
					{
						itemStrings[4] = ((CAttribute)entry.Attributes["description"]).Value;
					}

					MnmItem item = new MnmItem(itemStrings, entry);
					m_lvHunt.Items.Add(item);
				}
			}
			catch(NullReferenceException exp)
			{
				Debug.println(exp.ToString());
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}
		
		public ListView GetListControl()
		{
			return m_lvHunt;
		}

		/// <summary>
		/// Returns true only if some address lists sId as a whole "&lt;sId&gt;=100" entry between
		/// '&amp;' separators.
		/// </summary>
		private bool IsHuntInuse(string sId)
		{
			try
			{
				string sSearch = "(&(cmatHuntGroups=*" + EscapeFilterValue(sId) + "=100*)(objectClass=cmocAddress))";
				ArrayList addressHGList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sSearch, Common.PATH_HUNT_GROUP);
				for(int i = 0; i < addressHGList.Count; i++)
				{
					// the search also matches a longer tag ending in this one; the entry must be whole
					if(("&" + ((CAttribute)((CLdapEntry)addressHGList[i]).Attributes["cmatHuntGroups"]).Value + "&").IndexOf("&" + sId + "=100&") != -1)
					{
						Debug.println(DebugView.DEBUG, "IsHuntInuse(): address Inuse..");
						return true;
					}
				}
				return false;
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}

		/// <summary>
		/// Escapes the characters that have meaning in an LDAP filter value as a backslash plus two
		/// hex digits, so "a*b" becomes "a\2ab"; null is returned unchanged.
		/// </summary>
		private static string EscapeFilterValue(string sValue)
		{
			if (sValue == null)
			{
				return sValue;
			}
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

		/// <summary>
		/// Same steps as the Properties menu item: opens the first selected row's dialog by its DN.
		/// </summary>
		private void m_lvHunt_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Mnm Item
				MnmItem oMnmItem = (MnmItem)m_lvHunt.SelectedItems[0];
				HuntPropertiesFrm huntProperties = new HuntPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn());
				
				huntProperties.ShowDialog(this);
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Builds a new comparer for the clicked column on each click; column 0 compares
		/// numerically, so "10" sorts after "9".
		/// </summary>
		private void m_lvHunt_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer comparer = new ListViewItemComparer(e.Column);

			if(e.Column == 0)
				comparer.bNumeric = true;

			// The direction alternates from the last click whatever column it was on, so the first
			// click on a new column can sort it ascending.
			switch(m_oHuntSorting)
			{
				case SortOrder.Ascending :
				case SortOrder.None :
					comparer.SortingType = SortOrder.Descending;
					m_lvHunt.ListViewItemSorter = comparer;
					m_lvHunt.Sort();
					m_oHuntSorting = SortOrder.Descending;
					break;

				case SortOrder.Descending :
					comparer.SortingType = SortOrder.Ascending;
					m_lvHunt.ListViewItemSorter = comparer;
					m_lvHunt.Sort();
					m_oHuntSorting = SortOrder.Ascending;
					break;
			}
		}

		/// <summary>
		/// Reloads the whole list from the directory; load errors are shown and passed to
		/// TimeoutRestart.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				LoadHuntList();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
