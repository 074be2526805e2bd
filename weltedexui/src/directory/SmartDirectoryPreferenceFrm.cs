/*
 * Lists directory preference profiles read from LDAP in a details list view, and lets the user
 * add, open, delete, refresh and sort them. Each row is an MnmItem that carries its LDAP entry, so
 * the properties dialog and the delete path take the DN and the apatTag from the row rather than
 * searching again. Before a profile is deleted, any device pool whose apatDirPrefProfileId holds
 * that profile's apatTag is found and, after confirmation, has that value removed. Monitor-level
 * users get no context menu. The list is not filled by the constructor:
 * LoadSmartDirectoryPreferenceList must be called to populate it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;

using weltedex.ui.directory.prop;
using weltedex.ui.services;

namespace weltedex.ui.directory
{
	/// <summary>
	/// SmartDirectoryPreferenceFrm의 요약 설명입니다.
	/// </summary>
	public class SmartDirectoryPreferenceFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		#region Global object
		private MenuNode							m_oServerNode;
		/// <summary>
		/// Last sort direction applied by any column click. It is shared by all columns and starts
		/// at None, so the first click sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder		m_oSorting;
		#endregion

		#region UI variable
		private System.Windows.Forms.ContextMenu cmPreference;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miProperties;
		private weltedex.share.control.CListView lvPreference;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		#endregion

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The node is stored before levelControl runs because levelControl reads its DS; a null
		/// node would throw there.
		/// </summary>
		public SmartDirectoryPreferenceFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();
			initComponent();
			levelControl();
			m_oSorting = SortOrder.None;
		}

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

		#region Win Form Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmPreference = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.lvPreference = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// cmPreference
			// 
			this.cmPreference.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miAdd,
																						 this.miRemove,
																						 this.menuItem3,
																						 this.miRefresh,
																						 this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Smart Directory Preference";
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
			this.miProperties.Click += new System.EventHandler(this.lvPreference_DoubleClick);
			// 
			// lvPreference
			// 
			this.lvPreference.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvPreference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chNo,
																							this.chName,
																							this.chDescription});
			this.lvPreference.ContextMenu = this.cmPreference;
			this.lvPreference.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPreference.FullRowSelect = true;
			this.lvPreference.GridLines = true;
			this.lvPreference.Location = new System.Drawing.Point(0, 0);
			this.lvPreference.Name = "lvPreference";
			this.lvPreference.Size = new System.Drawing.Size(664, 437);
			this.lvPreference.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvPreference.TabIndex = 5;
			this.lvPreference.View = System.Windows.Forms.View.Details;
			this.lvPreference.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPreference_MouseDown);
			this.lvPreference.DoubleClick += new System.EventHandler(this.lvPreference_DoubleClick);
			this.lvPreference.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPreference_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Preference Name";
			this.chName.Width = 170;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 340;
			// 
			// SmartDirectoryPreferenceFrm
			// 
			this.ClientSize = new System.Drawing.Size(664, 437);
			this.Controls.Add(this.lvPreference);
			this.Controls.SetChildIndex(this.lvPreference, 0);
			this.Name = "SmartDirectoryPreferenceFrm";
			this.Text = "Smart Directory Preference";
			this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Smart Directory Preference";
		}

		/// <summary>
		/// 사용자 레벨에 따른 UI 설정.
		/// </summary>
		public void levelControl()
		{
			// Detaching both menu kinds means a monitor user has no right-click way to add,
			// delete, refresh or open properties.
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				this.lvPreference.ContextMenu = null;
				this.lvPreference.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Smart Directory Preference List를 LDAP로 부터 읽어 display한다.
		/// 
		/// List Display된 항목.
		///		Pref ID
		///		Pref Name
		///		Pref Description
		/// </summary>
		public void LoadSmartDirectoryPreferenceList()
		{
			try
			{
				// Clearing first makes a refresh rebuild the rows instead of appending, and the
				// number column restarts at 1.
				this.lvPreference.Items.Clear();

				String							sFilter;
				ArrayList						oProfiles;
				CLdapEntry						oProfile;
				String							sCn;
				String							sDcription;
				MnmItem							oMnmItem;

				sFilter = "(objectClass=apocDirPrefProfile)";

				oProfiles = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_GLOBAL_PREF_PROFILE);

				for(int i = 0; i < oProfiles.Count; i++)
				{
					oProfile = (CLdapEntry)oProfiles[i];
					
					// A profile without cn or description shows an empty cell instead of failing.
					sCn = "";
					sDcription = "";
					
					if(oProfile.Attributes.ContainsKey("cn") == true) 
						sCn = ((CAttribute)oProfile.Attributes["cn"]).Value;
					if(oProfile.Attributes.ContainsKey("description") == true) 
						sDcription	= ((CAttribute)oProfile.Attributes["description"]).Value;

					// The first cell is the 1-based position in search order, not an LDAP value.
					// For example, the third entry returned shows "3", which is why column 0 is
					// sorted as a number.
					string[] strArr = new string[] { (i + 1).ToString(), sCn, sDcription};

					oMnmItem = new MnmItem(strArr, oProfile);
					this.lvPreference.Items.Add(oMnmItem);
				}
			}
			catch(NullReferenceException ne)
			{
				// A null reference is only logged: no dialog and no TimeoutRestart call.
				Debug.println(ne.ToString());
			}
			catch(Exception e)
			{
				Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Any other failure is shown to the user and then passed with the node to
				// TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, e.Message);
			}
		}

		private void lvPreference_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer		oListViewItemComparer = new ListViewItemComparer(e.Column);
			
			// The No. column holds numbers as text, so the comparer is flagged numeric for it.
			if(e.Column == 0)
			{
				oListViewItemComparer.bNumeric = true;
			}

			// The direction alternates on one shared state rather than per column, as None to
			// Descending, then Ascending, then Descending. So after Name is sorted descending, a
			// click on Description sorts Description ascending.
			switch(m_oSorting) 
			{
				case SortOrder.None : 
				case SortOrder.Ascending : 
					oListViewItemComparer.SortingType = SortOrder.Descending;
					this.lvPreference.ListViewItemSorter = oListViewItemComparer;
					this.lvPreference.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending : 
					oListViewItemComparer.SortingType = SortOrder.Ascending;
					this.lvPreference.ListViewItemSorter = oListViewItemComparer;
					this.lvPreference.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		private void lvPreference_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				
				MnmItem						oMnmItem;
				
				// With nothing selected this throws, and the catch below shows the error. With
				// several rows selected only the first one is opened. The Properties menu item
				// also comes here.
				oMnmItem = (MnmItem)this.lvPreference.SelectedItems[0];

				SmartDirectoryPreferencePropertiesFrm		oSmartDirectoryPreferencePropertiesFrm;

				// Passing the DN opens the dialog on an existing profile;
				// AddSmartDirectoryPreference calls it without one.
				oSmartDirectoryPreferencePropertiesFrm = new SmartDirectoryPreferencePropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn());
				oSmartDirectoryPreferencePropertiesFrm.ShowDialog(this);			
			}
			catch(Exception ee)
			{
				MessageBox.Show(this, ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A right click over a row re-enables every menu item. A right click over empty space
		/// disables only Delete and Properties, so they stay off until a later right click lands on
		/// a row.
		/// </summary>
		private void lvPreference_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				MnmItem			oMnmItem;

				oMnmItem = (MnmItem)this.lvPreference.GetItemAt(e.X, e.Y);

				if(oMnmItem != null)
				{
					for(int i=0; i<this.cmPreference.MenuItems.Count; i++)
					{
						cmPreference.MenuItems[i].Enabled = true;
					}
				}
				else
				{
					this.miRemove.Enabled = false;
					this.miProperties.Enabled = false;
				}
			}
		}

		public ListView GetLvControl()
		{
			return this.lvPreference;
		}

		/// <summary>
		/// New Smart Directory Preference를 추가한다.
		/// </summary>
		public void AddSmartDirectoryPreference()
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				SmartDirectoryPreferencePropertiesFrm		oSmartDirectoryPreferencePropertiesFrm;

				oSmartDirectoryPreferencePropertiesFrm = new SmartDirectoryPreferencePropertiesFrm(this, m_oServerNode);
				oSmartDirectoryPreferencePropertiesFrm.ShowDialog(this);
			}
			catch(Exception ee)
			{
				MessageBox.Show(this, ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void miAdd_Click(object sender, System.EventArgs e)
		{
			AddSmartDirectoryPreference();
		}

		private void miRemove_Click(object sender, System.EventArgs e)
		{
			// One confirmation covers the whole selection; in-use profiles are asked about
			// separately below.
			if (MessageBox.Show(this, "Do you want to delete preference?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					bool			bAll = false;
					MnmItem			oMnmItem;
					String			sProfileID;
					int				nSelectedCount;

					// The count is taken once, and each pass reads SelectedItems[0]. Each pass
					// either removes that row or deselects it, so the next selected row moves to
					// index 0.
					nSelectedCount = this.lvPreference.SelectedItems.Count;

					for(int i = nSelectedCount - 1; i >=0; i--)
					{
						DialogResult  nDlgResult;

						oMnmItem = (MnmItem)this.lvPreference.SelectedItems[0];

						// apatTag is the id that device pools store in apatDirPrefProfileId. If a
						// row lacks it, the lookup throws and the catch below reports it.
						sProfileID = ((CAttribute)oMnmItem.Entry.Attributes["apatTag"]).Value;

						if (IsPreferenceInuse(sProfileID) == true)
						{
							if(bAll == false)
							{
								// Several selected rows get AddressRemoveFrm, whose OK means apply
								// to all remaining rows. A single row gets a plain Yes/No box.
								if(nSelectedCount > 1)
								{
									AddressRemoveFrm	oAddressRemoveFrm;

									oAddressRemoveFrm = new AddressRemoveFrm();
									oAddressRemoveFrm.Message = "Preference already included. Do you want to delete directory preference?";
									nDlgResult = oAddressRemoveFrm.ShowDialog(this);
								}
								else
								{
									nDlgResult = MessageBox.Show(this, "Preference already included. Do you want to delete directory preferece?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								// OK sets bAll and counts as Yes, so later in-use rows are deleted
								// without asking. No deselects this row and moves on. Cancel stops
								// the loop.
								if(nDlgResult == DialogResult.OK)
								{
									bAll = true;
									nDlgResult = DialogResult.Yes;
								}
								else if(nDlgResult == DialogResult.No)
								{
									oMnmItem.Selected = false;
									continue;
								}
								else if(nDlgResult == DialogResult.Cancel)
								{
									break;
								}
							}
							else
							{
								nDlgResult = DialogResult.Yes;
							}

							// Any result other than Yes leaves the method, so rows not yet handled
							// stay listed and selected.
							if(nDlgResult == DialogResult.Yes)
							{
								if(oMnmItem != null)
								{
									String			sFilter;
									ArrayList		oDevicePools;
									CLdapEntry		oDevicePool;

									// The matching pools are searched under PATH_DEVICE_POOL with
									// both pool classes. The id value is removed from each pool
									// before the profile entry itself is deleted.
									sFilter = "(&(apatDirPrefProfileId=" + EscapeFilterValue(sProfileID) + ")(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool)))";

									oDevicePools = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICE_POOL);

									for(int j = 0; j < oDevicePools.Count; j++)
									{
										oDevicePool = (CLdapEntry)oDevicePools[j];

										((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oDevicePool.getDn(), "apatDirPrefProfileId", sProfileID);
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
						
						// The row leaves the view only after its LDAP calls succeed. If one
						// throws, the loop ends at the catch and the row stays.
						this.lvPreference.SelectedItems[0].Remove();
					}
				}
				catch(Exception ee)
				{
					MessageBox.Show(this, ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Common.Main.TimeoutRestart(m_oServerNode, ee.Message);
				}
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadSmartDirectoryPreferenceList();
		}

		/// <summary>
		/// Returns true when at least one device pool of either class under PATH_DEVICE_POOL
		/// carries the id. Search errors reach the caller.
		/// </summary>
		private bool IsPreferenceInuse(string sId)
		{
			string		sFilter;

			sFilter = "(&(apatDirPrefProfileId=" + EscapeFilterValue(sId) + ")(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool)))";

			try
			{
				ArrayList	oDevicePools;
			
				oDevicePools = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICE_POOL);

				if(oDevicePools.Count > 0) return true;
				else return false;

			}
			catch(Exception ee)
			{
				throw ee;
			}
		}

		/// <summary>
		/// Escapes the characters that are special in LDAP filter syntax as a backslash and two hex
		/// digits, so "a*b" becomes "a\2ab". A null value is returned unchanged.
		/// </summary>
		private static string EscapeFilterValue(string sValue)
		{
			if(sValue == null) return sValue;

			StringBuilder	oBuilder = new StringBuilder();

			foreach(char c in sValue)
			{
				switch(c)
				{
					case '\\': oBuilder.Append("\\5c"); break;
					case '*': oBuilder.Append("\\2a"); break;
					case '(': oBuilder.Append("\\28"); break;
					case ')': oBuilder.Append("\\29"); break;
					case '\0': oBuilder.Append("\\00"); break;
					default: oBuilder.Append(c); break;
				}
			}

			return oBuilder.ToString();
		}

		private void SmartDirectoryPreferenceFrm_Closed(object sender, System.EventArgs e)
		{
			// With a node present, its DsForm is told to drop this form; with no node, closing
			// does nothing here.
			if(m_oServerNode != null)
			{	
				((DsForm)m_oServerNode.Forms).RemoveSmartDirectoryPreferenceFrm();
			}
		}
	}
}
