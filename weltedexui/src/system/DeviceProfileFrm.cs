/*
 * Shows the device profiles stored in the directory as a list and lets the user add, open, sort,
 * refresh and delete them through a context menu. The server node passed to the constructor
 * supplies the DServer whose user level, LDAP connection and forms the directory operations use.
 * LoadDeviceProfile fills the list from an LDAP search and attaches each entry to its row, which
 * the mouse, properties and delete handlers later read for the DN and apatTag. Deleting a profile
 * that devices still reference first moves those devices to profile id 1, then removes the entry,
 * updates the last-modified attribute and can notify the call manager.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;
using weltedex.ui.system.prop;
using weltedex.ui.services;

namespace weltedex.ui.system
{
	/// <summary>
	/// Summary description for DeviceProfileFrm.
	/// </summary>
	public class DeviceProfileFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		//------------------------------------------------------------
		// Declarations
		//------------------------------------------------------------
		private ContextMenu cmDeviceProfile;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miProperties;
		/// <summary>
		/// Supplies the DServer (via DS) for the user level and LDAP calls, and the DsForm (via
		/// Forms) for closing.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		private weltedex.share.control.CListView lvDeviceProfile;
		/// <summary>
		/// Direction last applied by a column click; it is one value for all columns, so the next
		/// click on any column flips it.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;

		//------------------------------------------------------------
		// Constructor
		//------------------------------------------------------------
		public DeviceProfileFrm(weltedex.share.MenuNode oServerNode)
		{
			// Stored before levelControl runs, since levelControl reads the server level through
			// this node.
			m_oServerNode = oServerNode;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			initComponent();
			
			// With None the first column click sorts descending, because ColumnClick treats None
			// like Ascending.
			m_oSorting = SortOrder.None;
			// Must follow InitializeComponent, because it clears the context menu that the
			// designer code attached to the list.
			levelControl();
		}

		//------------------------------------------------------------
		// Dispose
		//------------------------------------------------------------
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
		//------------------------------------------------------------
		#region Windows Forms Designer generated code
		private void InitializeComponent()
		{
			this.lvDeviceProfile = new weltedex.share.control.CListView();
			this.chNo = new ColumnHeader();
			this.chName = new ColumnHeader();
			this.chDescription = new ColumnHeader();
			this.cmDeviceProfile = new ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvDeviceProfile
			// 
			this.lvDeviceProfile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvDeviceProfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chNo,
																							  this.chName,
																							  this.chDescription});
			this.lvDeviceProfile.ContextMenu = this.cmDeviceProfile;
			this.lvDeviceProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvDeviceProfile.FullRowSelect = true;
			this.lvDeviceProfile.GridLines = true;
			this.lvDeviceProfile.Location = new System.Drawing.Point(0, 0);
			this.lvDeviceProfile.Name = "lvDeviceProfile";
			this.lvDeviceProfile.Size = new System.Drawing.Size(648, 477);
			this.lvDeviceProfile.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvDeviceProfile.TabIndex = 6;
			this.lvDeviceProfile.View = System.Windows.Forms.View.Details;
			this.lvDeviceProfile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvDeviceProfile_MouseDown);
			this.lvDeviceProfile.DoubleClick += new System.EventHandler(this.lvDeviceProfile_DoubleClick);
			this.lvDeviceProfile.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDeviceProfile_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Device Profile Name";
			this.chName.Width = 170;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 340;
			// 
			// cmDeviceProfile
			// 
			this.cmDeviceProfile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.miAdd,
																							this.miRemove,
																							this.menuItem3,
																							this.miRefresh,
																							this.miProperties});
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Device Profile";
			this.miAdd.Click += new System.EventHandler(miAdd_Click);
			this.miRemove.Index = 1;
			this.miRemove.Text = "Delete";
			this.miRemove.Click += new System.EventHandler(miRemove_Click);
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			this.miRefresh.Index = 3;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			this.miProperties.Index = 4;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(lvDeviceProfile_DoubleClick);
			// 
			// DeviceProfileFrm
			// 
			this.ClientSize = new System.Drawing.Size(648, 477);
			this.Controls.Add(this.lvDeviceProfile);
			this.Controls.SetChildIndex(this.lvDeviceProfile, 0);
			this.Name = "DeviceProfileFrm";
			this.Text = "Device Profile";
			this.ResumeLayout(false);

		}
		#endregion

		//------------------------------------------------------------
		// Function
		//------------------------------------------------------------
		private void initComponent()
		{
			this.Text = "Device Profile";
		}

		//-----------------------------------------------------------------------
		// Goal : To control the main menu enable/disable according to user level
        public void levelControl()
        {
            // Monitor-level users lose the right-click menu, so add, delete, refresh and
            // properties are not offered that way.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.lvDeviceProfile.ContextMenu = null;
                this.lvDeviceProfile.ContextMenuStrip = null;
            }
        }
		//-----------------------------------------------------------------------
		// Goal   : To show all device profile of Device Profile Manager
		///
		public void LoadDeviceProfile()
		{
            try
            {
                string profile = "";
                string description = "";

                // Clearing first means a search failure leaves an empty list or the rows added
                // before the failure.
                lvDeviceProfile.Items.Clear();

                // Searches under the device profile path; rows appear in the order the search
                // returns the entries.
                ArrayList entryList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocDevProfile)", Common.PATH_DEVPROFILE);
                for (int i = 0; i < entryList.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)entryList[i];
                    string[] column = new string[3];

                    description = "";
                    // Every row takes its name from cn, while description is optional and stays
                    // empty when the entry lacks it.
                    profile = ((CAttribute)entry.Attributes["cn"]).Value;
                    if (entry.Attributes.ContainsKey("description"))
                    {
                        description = ((CAttribute)entry.Attributes["description"]).Value;
                    }

                    // The No. column is a 1-based row counter, so the third entry found shows "3";
                    // it is not stored in the directory.
                    column[0] = (i + 1).ToString();
                    column[1] = profile;
                    column[2] = description;

                    // MnmItem keeps the LDAP entry with the row so later handlers can get its DN
                    // and apatTag without searching again.
                    weltedex.share.MnmItem item = new weltedex.share.MnmItem(column, entry);
                    this.lvDeviceProfile.Items.Add(item);
                }
            }
            catch (NullReferenceException ex)
            {
                // Null-reference failures are only written to the debug log and show the user no
                // message.
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception exc)
            {
                // Any other failure is logged and also shown in an error box.
                weltedex.debug.DebugView.Debug.println(exc.ToString());
                MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
		//-----------------------------------------------------------------------
		// Goal   : To process unit when Device Profile in Device Profile Manager list is closed
		//-----------------------------------------------------------------------
		private void DeviceProfileFrm_Closed(object sender, System.EventArgs e)
		{
			// Asks the server node's DsForm to drop this form when a node is present.
			if(null!=m_oServerNode)
				((DsForm)m_oServerNode.Forms).RemoveDeviceProfileFrm();
		}
		//-----------------------------------------------------------------------
		// Goal   : To sort all item in Device Profile Manager list
		//-----------------------------------------------------------------------
		private void lvDeviceProfile_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer ltComparer = new ListViewItemComparer(e.Column);

			// The No. column holds numbers as text, so the comparer is flagged numeric for column
			// 0 only.
			if(e.Column == 0)
				ltComparer.bNumeric = true;

			// Toggles between descending and ascending on each click, e.g. None gives Descending,
			// then Ascending, then Descending again.
			switch (m_oSorting)
			{
				case SortOrder.None:
				case System.Windows.Forms.SortOrder.Ascending:
					ltComparer.SortingType = System.Windows.Forms.SortOrder.Descending;
					lvDeviceProfile.ListViewItemSorter = ltComparer;
					lvDeviceProfile.Sort();
					m_oSorting = System.Windows.Forms.SortOrder.Descending;
					break;
				case System.Windows.Forms.SortOrder.Descending:
					ltComparer.SortingType = System.Windows.Forms.SortOrder.Ascending;
					lvDeviceProfile.ListViewItemSorter = ltComparer;
					lvDeviceProfile.Sort();
					m_oSorting = System.Windows.Forms.SortOrder.Ascending;
					break;
			}
		}
		//-----------------------------------------------------------------------
		// Goal   : To show device profile properties
		//-----------------------------------------------------------------------
		private void lvDeviceProfile_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// The Properties menu item also comes here, and the dialog is opened on the DN of
				// the first selected row.
				weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvDeviceProfile.SelectedItems[0];
				DeviceProfilePropertiesFrm oDeviceProfileProp = new DeviceProfilePropertiesFrm(this, m_oServerNode, item.Entry.getDn());
				oDeviceProfileProp.ShowDialog(this);
			}
			catch (Exception exc)
			{
				// Any failure is shown and then passed to TimeoutRestart with its message.
				MessageBox.Show(exc.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		//-----------------------------------------------------------------------
		// Goal   : To check the item of context menu device profile is selected
		//-----------------------------------------------------------------------
		private void lvDeviceProfile_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// Only right clicks set up the menu; the row under the pointer decides which items
				// are enabled.
				weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvDeviceProfile.GetItemAt(e.X, e.Y);

				if (item != null)
				{
					// apatTag holds the profile id as text; a value of 1 or less marks a profile
					// that cannot be deleted from this menu.
					int iTag = Int32.Parse(((CAttribute)item.Entry.Attributes["apatTag"]).Value);

					// Enabled states persist between openings, so all items are reset before the
					// delete item is disabled again where needed.
					for (int i=0; i<cmDeviceProfile.MenuItems.Count; i++)
						cmDeviceProfile.MenuItems[i].Enabled = true;

					if (iTag <= 1) 
					{
						miRemove.Enabled = false;
					}
				}
				else
				{
					// With no row under the pointer only add and refresh stay usable; delete and
					// properties need a row.
					miRemove.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}
		//-----------------------------------------------------------------------
		// Goal   : To get the item of view control on Device Profile Manager
		//-----------------------------------------------------------------------
		public ListView GetLvControl()
		{
			// Gives other code direct access to the list view this form fills.
			return lvDeviceProfile;
		}
		//-----------------------------------------------------------------------
		// Goal   : To add new Device Profile
		//-----------------------------------------------------------------------
		public void AddDeviceProfile()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// This constructor takes no DN, unlike the one used for existing profiles in the
				// double-click handler.
				DeviceProfilePropertiesFrm oDeviceProfileProp = new DeviceProfilePropertiesFrm(this, m_oServerNode);
				oDeviceProfileProp.ShowDialog(this);
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// As with properties, a failure is shown as a warning and then handed to
				// TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		//-----------------------------------------------------------------------
		// Goal   : To process the event after click menu item add
		//-----------------------------------------------------------------------
		private void miAdd_Click(object sender, System.EventArgs e)
		{
			AddDeviceProfile();
		}
		//-----------------------------------------------------------------------
		// Goal   : To process the event after click menu item remove
		//-----------------------------------------------------------------------
		private void miRemove_Click(object sender, System.EventArgs e)
		{
			// One confirmation covers the whole selection; in-use profiles get a further prompt
			// each below.
			if(MessageBox.Show(this, "Do you want to delete device profile?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
                    bool bDeleteAll = false;
				    // The loop runs once per originally selected row, while each pass works on
				    // SelectedItems[0].
				    int count = lvDeviceProfile.SelectedItems.Count;				
					
					for (int i=count-1; i>=0; i--)
					{
						// Index 0 works because each handled row is either removed or deselected,
						// moving the next selected row to the front; e.g. with A, B, C selected
						// and B declined, the passes handle A, B, then C.
						weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvDeviceProfile.SelectedItems[0];
						string sId = ((CAttribute)item.Entry.Attributes["apatTag"]).Value;
					
						//if device already have device profile, we don't allow to delete profile (8.8.4 change)
						if (IsDeviceProfileInuse(sId))
						{
                            //When first time delete inuse device profile, give message "Location already included. Do you want to delete device profile?"
						    //User select YES TO ALL, set bDeleteAll flag to true
                            //User select NO, skip current profile and show message for next inuse profile
                            DialogResult result;
                            // Once the user has chosen "yes to all", later in-use profiles are
                            // deleted with no further prompt.
                            if (bDeleteAll == false)
                            {
						        // Several rows get the three-way AddressRemoveFrm dialog, while a
						        // single row gets a plain Yes/No box.
						        if (count > 1)
                                {
                                    AddressRemoveFrm oDelAll = new AddressRemoveFrm();
                                    oDelAll.Message = "Location already included. Do you want to delete device profile?";
                                    result = oDelAll.ShowDialog(this);
                                }
                                else
                                {
                                    result = MessageBox.Show(this, "Location already included. Do you want to delete device profile?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }
                            
                                // OK from AddressRemoveFrm means yes to all, so it sets the flag
                                // and continues as a normal Yes.
                                if (result == DialogResult.OK)
                                {
                                    bDeleteAll = true;
                                    result = DialogResult.Yes;
                                }
                                else if(result == DialogResult.No)
                                {
                                    // Deselecting the row keeps it in the list and lets
                                    // SelectedItems[0] move on to the next profile.
                                    item.Selected = false;
                                    continue;               //show message for other device profile in use
                                }
                                else if(result == DialogResult.Cancel)
                                {
                                    // Cancel stops the loop; rows already deleted stay deleted,
                                    // the rest stay in the list.
                                    break;                  //Cancel, we don't clear device profile on on window.
                                }
                            }
                            else
                            {
                                // Reached only after a yes to all, so the profile is deleted
                                // without asking.
                                result = DialogResult.Yes;
                            }

                            // Any result other than Yes here ends the whole handler, leaving the
                            // remaining rows untouched.
                            if (result == DialogResult.Yes)
                            {	
							    if(null!=item)
							    {
                                    // Same filter as IsDeviceProfileInuse: both device object
                                    // classes whose apatDevProfileId equals this profile's tag.
                                    string filter = "(&(|(objectClass=apocDevice)(objectClass=cmocDevice))(apatDevProfileId=" + sId + "))";
                                    ArrayList unitEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICES);
                                    Hashtable htable = new Hashtable();
                                    // Every device found is moved to profile id "1" before the
                                    // profile entry is deleted.
                                    htable.Add("apatDevProfileId", new CAttribute("apatDevProfileId", "1", false));

                                    //now change the device who has this profile, check first items in list
                                    for (int j = 0; j < unitEntries.Count; j++)
                                    {
                                        CLdapEntry unit = (CLdapEntry)unitEntries[j];
                                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(unit.getDn(), htable);

                                        // Devices that carry cmatTerminalRef get the same
                                        // attribute write once per reference, each try catching
                                        // and ignoring its own failure.
                                        if (unit.Attributes.ContainsKey("cmatTerminalRef"))                 //check device profile assign to terminal/Prefix
                                        {
                                            ArrayList arrayRef = ((CAttribute)unit.Attributes["cmatTerminalRef"]).getValues(); ;
                                            for (int ii = 0; ii < arrayRef.Count; ii++)
                                            {
                                                try
                                                {
                                                    ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(unit.getDn(), htable);
                                                }
                                                catch (Exception) { }
                                            }
                                        }
                                    }

								    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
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
							if(null!=item)
							{
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
							}
							else
							{
								return;
							}
						}
				
						// Marks the device profile container as changed after each single
						// deletion.
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVPROFILE);
						// Removes the row just handled, which is still SelectedItems[0], so the
						// next selected row moves to the front.
						lvDeviceProfile.SelectedItems[0].Remove();

						//ask user whether want to update device confige file immediately
						if(MessageBox.Show("Do you want to update device to apply the changes?",
							"Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
						{
							try
							{
								// The notify path ends with the deleted profile's tag; a failure
								// here is only a warning and the deletion stands.
								Common.SendCallManagerNotify(m_oServerNode, 
									"/configure/call-manager/notify/device-template/delete/" + sId);
							}
							catch (Exception ex)
							{
								MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
				}
				catch (Exception exc)
				{
					// Any failure in the loop stops it; deletions already done stay done, and the
					// message goes to TimeoutRestart.
					MessageBox.Show(exc.Message);
					Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
				}
			}
		}
		//-----------------------------------------------------------------------
		// Goal   : To process the event after click menu item refresh
		//-----------------------------------------------------------------------
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadDeviceProfile();
		}
		//-----------------------------------------------------------------------
		// Goal : To Check the device profile is inused in unit or user
		// Pre  : Profile id
		// Post : 
		//-----------------------------------------------------------------------
		private bool IsDeviceProfileInuse(string sId)
		{
			try
			{
				// Matches devices of either object class that reference the given profile tag,
				// searched under the devices path.
				string filter = "(&(|(objectClass=apocDevice)(objectClass=cmocDevice))(apatDevProfileId=" + sId + "))";
				ArrayList unitEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICES);
				// One matching device is enough to count the profile as in use.
				if (unitEntries.Count > 0)
					return true;
				return false;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

    }
}
