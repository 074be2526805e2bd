/*
 * Lists the video codec classes held in an LDAP directory in a sortable list view and lets the
 * user add, open or delete them from a context menu. LoadVideoCodecClassList fills the list, and
 * each row keeps its directory entry so the handlers can read its DN and attributes. Adding and
 * opening a class both show a properties dialog that is given this form and the server node.
 * Deleting a class that cmocRCodecPolicy entries point to first blanks its tag in those entries,
 * then removes the class and updates a last-modified attribute. Monitor-level users get no context
 * menu.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.services;
using weltedex.ui.system.cclass.prop;
using ListViewEmbeddedControls;

namespace weltedex.ui.system.cclass
{
	public class VideoCodecClassFrm : ContentControl,IUserLevel
	{
		private MenuNode m_oServerNode;
		/// <summary>
		/// Last direction applied by a column click, shared by all columns; it starts at None, so
		/// the first click sorts descending.
		/// </summary>
		private SortOrder m_oSorting;
		private CListView lvCodecClass;
		private ColumnHeader chNo;
		private ColumnHeader chName;
		private ColumnHeader chDescription;
		private ContextMenu cmCodecClass;
		private MenuItem miAdd;
		private MenuItem miRemove;
		private MenuItem menuItem3;
		private MenuItem miRefresh;
		private MenuItem miProperties;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The node must be stored and the designer controls built before levelControl runs,
		/// because it reads the node's server and clears the list view's menus. The list stays
		/// empty until LoadVideoCodecClassList is called.
		/// </summary>
		public VideoCodecClassFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			initComponent();
			m_oSorting = SortOrder.None;
			levelControl();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvCodecClass = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmCodecClass = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvCodecClass
			// 
			this.lvCodecClass.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvCodecClass.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chNo,
																						   this.chName,
																						   this.chDescription});
			this.lvCodecClass.ContextMenu = this.cmCodecClass;
			this.lvCodecClass.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvCodecClass.FullRowSelect = true;
			this.lvCodecClass.GridLines = true;
			this.lvCodecClass.Location = new System.Drawing.Point(0, 0);
			this.lvCodecClass.Name = "lvCodecClass";
			this.lvCodecClass.Size = new System.Drawing.Size(608, 429);
			this.lvCodecClass.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvCodecClass.TabIndex = 6;
			this.lvCodecClass.View = System.Windows.Forms.View.Details;
			this.lvCodecClass.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvCodecClass_MouseDown);
			this.lvCodecClass.DoubleClick += new System.EventHandler(this.lvCodecClass_DoubleClick);
			this.lvCodecClass.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvCodecClass_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Class Name";
			this.chName.Width = 170;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 340;
			// 
			// cmCodecClass
			// 
			this.cmCodecClass.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miAdd,
																						 this.miRemove,
																						 this.menuItem3,
																						 this.miRefresh,
																						 this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Video Codec Class";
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
			this.miProperties.Click += new System.EventHandler(this.lvCodecClass_DoubleClick);
			// 
			// VideoCodecClassFrm
			// 
			this.ClientSize = new System.Drawing.Size(608, 429);
			this.Controls.Add(this.lvCodecClass);
			this.Controls.SetChildIndex(this.lvCodecClass, 0);
			this.Name = "VideoCodecClassFrm";
			this.Text = "Video Codec Class";
			this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Video Codec Class";
		}

		/// <summary>
		/// Monitor-level users lose both menu kinds, so they cannot add or delete classes this way;
		/// double-clicking a row still opens the properties dialog.
		/// </summary>
		public void levelControl()
		{
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvCodecClass.ContextMenu = null;
				lvCodecClass.ContextMenuStrip = null;
			}
		}

		public void LoadVideoCodecClassList()
		{
			try
			{
				string sName = "";
				string sDescription = "";

				// Clearing first lets Refresh call this again without duplicating rows.
				lvCodecClass.Items.Clear();
				ArrayList arrAll = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCClass)", Common.PATH_VIDEO_CCLASS);

				for (int i=0; i<arrAll.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrAll[i];

					string[] sLvSubItemArray = new string[3];
					// Reset for each entry because description is optional; without the reset, an
					// entry lacking it would show the previous entry's text.
					sDescription = "";
					sName = ((CAttribute)(oEntry.Attributes["cn"])).Value;
					if (oEntry.Attributes.ContainsKey("description"))
					{
						sDescription = ((CAttribute)(oEntry.Attributes["description"])).Value;
					}
				
					// The number is the 1-based position in the search result, e.g. the third
					// entry shows "3". It is not renumbered after sorting or deleting.
					sLvSubItemArray[0] = (i+1).ToString();
					sLvSubItemArray[1] = sName;
					sLvSubItemArray[2] = sDescription;

					MnmItem newItem = new MnmItem(sLvSubItemArray, oEntry);
					lvCodecClass.Items.Add(newItem);
				}
			}
			catch (NullReferenceException nnr)
			{
				DebugView.Debug.println(nnr.ToString());
			}
			catch (Exception exSys)
			{
				DebugView.Debug.println(exSys.ToString());
				MessageBox.Show(this, exSys.Message,"Error", MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void VideoCodecClassFrm_Closed(object sender, EventArgs e)
		{
			if (m_oServerNode!=null)
			{
				((DsForm)(m_oServerNode.Forms)).RemoveVideoCodecClassFrm();
			}
		}

		private void lvCodecClass_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewItemComparer comparer;
			comparer = new ListViewItemComparer(e.Column);

			// Column 0 compares numerically, so "10" sorts after "9" rather than before "2".
			if (e.Column == 0) comparer.bNumeric = true;
			
			// A single toggle serves every column: with None or Ascending the list sorts
			// descending, otherwise ascending. Clicking a different column therefore continues the
			// alternation rather than restarting it.
			switch (m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					comparer.SortingType = SortOrder.Descending;
					lvCodecClass.ListViewItemSorter = comparer;
					lvCodecClass.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					comparer.SortingType = SortOrder.Ascending;
					lvCodecClass.ListViewItemSorter = comparer;
					lvCodecClass.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		/// <summary>
		/// Also handles the Properties menu item. The dialog receives the selected entry's DN so it
		/// edits that class. On any error the message is shown and TimeoutRestart is called.
		/// </summary>
		private void lvCodecClass_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				MnmItem selectedItem = (MnmItem)lvCodecClass.SelectedItems[0];

				VideoCodecClassPropertiesFrm oForm = new VideoCodecClassPropertiesFrm(this,m_oServerNode,selectedItem.Entry.getDn());
				oForm.ShowDialog(this);
			}
			catch (Exception exSys)
			{
				MessageBox.Show(exSys.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exSys.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void lvCodecClass_MouseDown(object sender, MouseEventArgs e)
		{
			// A right-click on a row turns every menu item back on. A right-click on empty space
			// turns off Delete and Properties, which then stay off until a row is right-clicked.
			// Add and Refresh stay enabled either way.
			if (e.Button == MouseButtons.Right)
			{
				MnmItem rightClickedItem = (MnmItem)lvCodecClass.GetItemAt(e.X, e.Y);
				if (rightClickedItem != null)
				{
					for (int i=0; i<cmCodecClass.MenuItems.Count; i++)
					{
						cmCodecClass.MenuItems[i].Enabled = true;
					}
				}
				else
				{
					miRemove.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}

		public ListView GetLvControl()
		{
			return lvCodecClass;
		}

		public void AddCodecClass()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// No DN is passed, unlike the double-click path, so the dialog opens for a new
				// class.
				VideoCodecClassPropertiesFrm oForm = new VideoCodecClassPropertiesFrm(this,m_oServerNode);
				oForm.ShowDialog(this);
			}
			catch (Exception exSys)
			{
				MessageBox.Show(this, exSys.Message,"Error", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				Common.Main.TimeoutRestart(m_oServerNode, exSys.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miAdd_Click(object sender, EventArgs e)
		{
			AddCodecClass();
		}

		private void miRemove_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this,"Do you want to delete video codec class?",
				"Confirm",MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// Once the user answers OK in the multi-item dialog, every later in-use class
					// is deleted without asking.
					bool bOverWriteAll = false;
					int iTotalSelectedItem = this.lvCodecClass.SelectedItems.Count;

					// Walks the selection from last to first because each deletion removes its row
					// from SelectedItems; the lower indices stay valid.
					for (int j=iTotalSelectedItem-1; j>-1; j--)
					{
						MnmItem selectedItem = (MnmItem)lvCodecClass.SelectedItems[j];
						// The class's cmatTag is the value that policy entries store under
						// vdo.cclass.
						string sId = ((CAttribute)(selectedItem.Entry.Attributes["cmatTag"])).Value;

						if (IsVideoCodecClassInuse(sId))
						{
							DialogResult oDlgRes;
							
							if (!bOverWriteAll)
							{
								// With several items selected, the custom dialog can answer OK
								// (apply to all, treated as Yes), No (skip this class) or Cancel
								// (stop and keep the rest). With one item selected, a Yes/No box
								// is used.
								if (iTotalSelectedItem > 1)
								{
									AddressRemoveFrm oView = new AddressRemoveFrm();
									oView.Message = "Video codec class already included. Do you want to delete class?";
									oDlgRes = oView.ShowDialog(this);
								}
								else
								{
									oDlgRes = MessageBox.Show(this,
										"Video codec class already included. Do you want to delete class?",
										"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								if (oDlgRes == DialogResult.OK)
								{
									bOverWriteAll = true;
									oDlgRes = DialogResult.Yes;
								}
								else if (oDlgRes == DialogResult.No)
								{
									continue;
								}
								else if (oDlgRes == DialogResult.Cancel)
								{
									break;
								}
							}
							else
								oDlgRes = DialogResult.Yes;
							
							// Any answer other than Yes that reaches here ends the whole removal
							// through return.
							if (oDlgRes == DialogResult.Yes)
							{
								if (selectedItem != null)
								{
									// Each matching policy has its tag emptied while other
									// properties stay intact, e.g. "a=1&vdo.cclass=7&b=2" with sId
									// "7" becomes "a=1&vdo.cclass=&b=2".
									ArrayList arReceiving = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocRCodecPolicy)",
										Common.PATH_RCODEC_POLICY);


									string sReceiving = "";
									string sTag = "";

									// Reused for every matching entry; only its apatProps key is
									// set, and each write replaces the previous one.
									Hashtable entryAttribs = new Hashtable();

									for (int i=0; i<arReceiving.Count; i++)
									{
										CLdapEntry entry = (CLdapEntry)arReceiving[i];

										sReceiving = "";
										sTag = "";

										if (entry.Attributes.ContainsKey("apatProps"))
										{
											sReceiving = ((CAttribute)(entry.Attributes["apatProps"])).Value;
											CAttributeTokenizer token = new CAttributeTokenizer(sReceiving,"&");
											sTag = token.GetKeyByValue("vdo.cclass", "=");

											if (sTag.CompareTo(sId)==0)
											{
												entryAttribs["apatProps"] = new CAttribute("apatProps",
													sReceiving.Replace("vdo.cclass=" + sId, "vdo.cclass="), false);

												((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(entry.getDn(), entryAttribs);
											}
										}
									}
								
									((DServer)m_oServerNode.DS).Ldap.deleteEntry(selectedItem.Entry.getDn());
								}
								else return;
							}
							else return;
						}
						else
						{
							if (selectedItem != null)
							{
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(selectedItem.Entry.getDn());
							}
							else return;
						}
						// Reached only after a deletion; skipped classes keep their rows and do
						// not touch the last-modified attribute.
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_VIDEO_CCLASS);
						lvCodecClass.SelectedItems[j].Remove();
					}
				}
				catch (Exception exSys)
				{
					MessageBox.Show(exSys.Message);
					Common.Main.TimeoutRestart(m_oServerNode, exSys.Message);
				}
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			LoadVideoCodecClassList();
		}

		/// <summary>
		/// Scans every cmocRCodecPolicy entry and returns true at the first one whose vdo.cclass
		/// tag equals sId. Entries without apatProps are ignored. Errors are rethrown, so
		/// miRemove_Click's catch shows them and calls TimeoutRestart.
		/// </summary>
		private bool IsVideoCodecClassInuse(string sId)
		{
			try
			{
				ArrayList arReceiving = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocRCodecPolicy)",
					Common.PATH_RCODEC_POLICY);
			
				string sProps = "";
				string sTag = "";

				for (int i=0; i<arReceiving.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)arReceiving[i];

					sProps = "";
					sTag = "";

					if (entry.Attributes.ContainsKey("apatProps"))
					{
						sProps = ((CAttribute)(entry.Attributes["apatProps"])).Value;
						CAttributeTokenizer token = new CAttributeTokenizer(sProps,"&");
						sTag = token.GetKeyByValue("vdo.cclass", "=");

						if (sTag.CompareTo(sId)==0)
						{
							return true;
						}
					}
				}
				return false;
			}
			catch (Exception exSys)
			{
				throw exSys;
			}
		}
	}
}
