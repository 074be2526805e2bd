/*
 * Shows the device pools stored in an LDAP directory as a numbered list view, and lets the user
 * add, delete, refresh and open the properties of a pool. LoadDevicePoolList fills the list from a
 * directory search. Each row is an MnmItem that carries its LDAP entry, and the double-click,
 * right-click and delete handlers read the DN and the apatTag attribute back from that entry.
 * Adding and editing are handed to DevicePoolPropertiesFrm as a modal dialog. Deleting a pool
 * first moves every device that references it to pool id 1, then removes the pool entry, notifies
 * the call manager and updates the last-modified marker.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;

using weltedex.ui.system.prop;
using weltedex.ui.services;


namespace weltedex.ui.system
{
	/// <summary>
	/// Implements IUserLevel through levelControl, which the constructor calls once after all
	/// controls exist.
	/// </summary>
	public class DevicePoolFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		/// <summary>
		/// Server tree node whose DS supplies the directory connection and the user level used by
		/// every lookup and change in this form.
		/// </summary>
		private MenuNode m_oServerNode;
		private weltedex.share.control.CListView lvDevicePool;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenu cmDevicePool;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miProperties;
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Direction of the last column sort, shared by all columns. It is None until the first
		/// header click and then flips between Descending and Ascending, so clicking a different
		/// column continues the toggle instead of starting over.
		/// </summary>
		private SortOrder m_oSorting;

		public DevicePoolFrm(MenuNode oServerNode)
		{
			// Must be set before levelControl runs, because levelControl reads the user level
			// through this node.
			m_oServerNode = oServerNode;
			this.InitializeComponent();			
            this.initComponent();

			// The designer sets the list's own Sorting to Ascending, but this field starts at
			// None, so the first header click sorts descending.
			m_oSorting = SortOrder.None;

			// Runs last because it clears the context menu that InitializeComponent attached.
			this.levelControl();
		}

		/// <summary> 
		/// 사용하고 있는 모든 리소스를 정리합니다.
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.lvDevicePool = new weltedex.share.control.CListView();
            this.cmDevicePool = new System.Windows.Forms.ContextMenu();
            this.miAdd = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvDevicePool
            // 
            this.lvDevicePool.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvDevicePool.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chDescription});
            this.lvDevicePool.ContextMenu = this.cmDevicePool;
            this.lvDevicePool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDevicePool.FullRowSelect = true;
            this.lvDevicePool.GridLines = true;
            this.lvDevicePool.Location = new System.Drawing.Point(0, 0);
            this.lvDevicePool.Name = "lvDevicePool";
            this.lvDevicePool.Size = new System.Drawing.Size(712, 445);
            this.lvDevicePool.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvDevicePool.TabIndex = 3;
            this.lvDevicePool.View = System.Windows.Forms.View.Details;
            this.lvDevicePool.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDevicePool_ColumnClick);
            this.lvDevicePool.DoubleClick += new System.EventHandler(this.lvDevicePool_DoubleClick);
            this.lvDevicePool.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvDevicePool_MouseDown);
            // 
            // cmDevicePool
            // 
            this.cmDevicePool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem3,
            this.miRefresh,
            this.miProperties});
            // 
            // miAdd
            // 
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Device Pool";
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
            this.miProperties.Click += new System.EventHandler(this.lvDevicePool_DoubleClick);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Device Pool Name";
            this.chName.Width = 170;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 340;
            // 
            // DevicePoolFrm
            // 
            this.ClientSize = new System.Drawing.Size(712, 445);
            this.Controls.Add(this.lvDevicePool);
            this.Controls.SetChildIndex(this.lvDevicePool, 0);
            this.Name = "DevicePoolFrm";
            this.Text = "Device Pool";
            this.ResumeLayout(false);

		}
		#endregion

		
#region 초기화 처리
		//--------------------------------------------
		// 컨트롤 초기화
		//--------------------------------------------
		private void initComponent()
		{
			this.Text = "Device Pool";
		}

		#region IUserControl 멤버
		public void levelControl() 
		{
			// Monitor-level users lose both kinds of context menu, so add, delete, refresh and
			// properties become unreachable from the menu. The double-click handler stays wired.
			if (((weltedex.comm.DServer)m_oServerNode.DS).Level == weltedex.comm.UserLevel.ulMonitor){
				lvDevicePool.ContextMenu = null;
				lvDevicePool.ContextMenuStrip = null;
			}
		}
		#endregion

#endregion

#region device pool 목록 조회 및 컨트롤 초기화
		//--------------------------------------------
		// Device Pool 목록을 조회한다.
		//--------------------------------------------
		public void LoadDevicePoolList()
		{
			// A NullReferenceException is only logged. Any other failure is shown to the user and
			// passed to TimeoutRestart for this server node.
			try
			{
				// Clearing first means a refresh replaces the rows instead of appending to them.
				lvDevicePool.Items.Clear();

				string sTag="", sDesc="";
				string[] subitems = new string[3];
				// Searches for cmocDevicePool entries under Common.PATH_DEVICE_POOL, and each
				// result is cast to a CLdapEntry.
				ArrayList lst = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocDevicePool)",
													Common.PATH_DEVICE_POOL);
				
				
				for(int i=0;i<lst.Count;i++)
				{
					CLdapEntry entry = (CLdapEntry)lst[i];

					// Reset for each entry so that a missing cn or description shows as empty
					// rather than as the previous row's value.
					sTag = "";						
					sDesc = "";
					if (entry.Attributes.ContainsKey("cn"))
						sTag = ((CAttribute)entry.Attributes["cn"]).Value;
					if (entry.Attributes.ContainsKey("description"))
						sDesc = ((CAttribute)entry.Attributes["description"]).Value;

					// The number follows search order, so the third entry returned gets "3". It is
					// not a stored id, and rows keep their old numbers after a delete until the
					// list is reloaded.
					subitems[0] = (i+1).ToString();
					subitems[1] = sTag;
					subitems[2] = sDesc;

					// The entry travels with the row so later handlers can read its DN and
					// attributes without another search.
					MnmItem item = new MnmItem(subitems, entry);
					lvDevicePool.Items.Add(item);
				}
			}
			catch(NullReferenceException exp)
			{
				weltedex.debug.DebugView.Debug.println(exp.ToString());
			}
			catch(Exception exp)
			{
				weltedex.debug.DebugView.Debug.println(exp.ToString());
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, 
								MessageBoxIcon.Error);
				
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);	
			}
		}

		//--------------------------------------------
		// 메니저 폼을 리스트로부터 제거
		//--------------------------------------------
		private void DevicePoolFrm_Closed(object sender, System.EventArgs e)
		{
			((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveDevicePoolFrm();
		}
#endregion

		private void lvDevicePool_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{		
			// Column 0 holds the row number, so it is compared numerically. Compared as text, "10"
			// would sort before "2".
			ListViewItemComparer cmp = new ListViewItemComparer(e.Column);
			if (e.Column == 0)
				cmp.bNumeric = true;

			// None and Ascending both lead to a descending sort, so the first click on any column
			// sorts descending and each later click reverses the direction.
			switch(m_oSorting)
			{
				case SortOrder.None:
				case SortOrder.Ascending:
					// 내림차순 정리
					cmp.SortingType = SortOrder.Descending;
					lvDevicePool.ListViewItemSorter = cmp;
					lvDevicePool.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					// 오름차순 정리
					cmp.SortingType = SortOrder.Ascending;					
					lvDevicePool.ListViewItemSorter = cmp;
					lvDevicePool.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		
		#region 아이템 속성 조회 및 설정 처리

		//--------------------------------------------------------
		// Device Pool 속성값을 조회한다.
		//--------------------------------------------------------
		private void lvDevicePool_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Only the first selected row is opened, even when several rows are selected.
				MnmItem itemSel = (MnmItem)lvDevicePool.SelectedItems[0];

				// Passes the selected pool's DN, whereas AddDevicePool uses the constructor
				// without a DN.
				DevicePoolPropertiesFrm frmDevicePoolProp 
					= new DevicePoolPropertiesFrm(this, m_oServerNode, itemSel.Entry.getDn());
				
				frmDevicePoolProp.ShowDialog(this);
			}
			catch (Exception exp1)
			{
				MessageBox.Show(exp1.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exp1.Message);
			}
			finally
			{
				// Restores the cursor whether the dialog closed normally or threw.
				this.Cursor = Cursors.Default;
			}
		}

		//--------------------------------------------------------
		// 마우스다운이벤트를 처리하여 해당 위치의 아이템을 선택한다.
		//--------------------------------------------------------
		private void lvDevicePool_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only right clicks change which menu items are enabled.
			if (e.Button == MouseButtons.Right)
			{
				// GetItemAt returns null when the click lands on empty space below the rows.
				MnmItem item = (MnmItem)lvDevicePool.GetItemAt(e.X, e.Y);
				
				//	item이 null이면 컨텍스트 메뉴팝업인데
				//	item이 null이 아니고	컨텍스트 메뉴보여준다.
				
				if (item != null)	//item이 선택되어 있다면
				{
					//선택된 아이템의 프로퍼티 값을 가져온다.
					int nTag = int.Parse(((CAttribute)item.Entry.Attributes["apatTag"]).Value);
					
					// Every item is re-enabled first, because an earlier click may have disabled
					// Remove or Properties. Remove is then turned off again for pools whose
					// apatTag is 1 or less.
					for (int i=0;i<cmDevicePool.MenuItems.Count; i++)
						cmDevicePool.MenuItems[i].Enabled = true;				

					//Tag가 1 이면 기본 pool 이므로 삭제 불가능.
					if (nTag <= 1)
						miRemove.Enabled = false;
				}
				else
				{
					// On empty space only Remove and Properties are disabled, so Add and Refresh
					// stay available.
					miRemove.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}

		#endregion

		
		public ListView GetLvControl()
		{
			return lvDevicePool;
		}

		
		//--------------------------------------------------------
		// 신규 Device Pool을 등록한다.
		//--------------------------------------------------------
		public void AddDevicePool()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				DevicePoolPropertiesFrm frmDevicePoolProp = new DevicePoolPropertiesFrm(this, m_oServerNode);
				
				// The list is not reloaded here after the dialog closes.
				frmDevicePoolProp.ShowDialog(this);					
			}
			catch (Exception exp)
			{
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);

				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}


		//--------------------------------------------------------
		// device pool 동록 - 옵션 메뉴, 컨텍스트 메뉴
		//--------------------------------------------------------
		private void miAdd_Click(object sender, System.EventArgs e)
		{
			AddDevicePool();
		}
		
		
		//--------------------------------------------------------
		// device pool 삭제 - 옵션 메뉴, 컨텍스트 메뉴
		//--------------------------------------------------------
		private void miRemove_Click(object sender, System.EventArgs e)
		{
			// Nothing is changed unless the user answers Yes to this first confirmation.
			if( MessageBox.Show(this, "Do you want to delete device pool?", "Confirm", MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == DialogResult.Yes )
			{
				try
						
				{
					// Becomes true once the user accepts the batch dialog with OK. After that,
					// later in-use pools in the same selection are deleted without asking again.
					bool bRemove = false;
					int nTotal = lvDevicePool.SelectedItems.Count;
				
					for(int i=nTotal-1;i>=0;i--)	//	삭제시 아이템의 인덱서가 꼬이므로 역방향으로 순회하면서 처리
					{
						// item을 삭제한다.
						MnmItem deleteItem = (MnmItem)lvDevicePool.SelectedItems[i];

						// '1' 은 DefaultDevicePool 이므로 삭제 불가능
						string sTag = ((CAttribute)deleteItem.Entry.Attributes["apatTag"]).Value;
						// A pool with tag 1 is skipped even when it is selected together with
						// others, so it is never deleted.
						if (int.Parse(sTag) == 1)
							continue;

						// ucm 6.0 update: 신규 pool 삭제시 이 pool을 참조하는 장비가 존재하면 그 장비의 pool은 기본 pool(1)로 변경한다.
						if (IsDevicePoolInuse(sTag))
						{
							DialogResult result;

							if (!bRemove)
							{
								// With several rows selected, AddressRemoveFrm is shown, and its
								// OK and Cancel results are handled below. A single row gets a
								// plain Yes/No box instead.
								if (nTotal > 1) {
									AddressRemoveFrm memberRemove = new weltedex.ui.services.AddressRemoveFrm();
									memberRemove.Message = "Device Pool already included. Do you want to delete Device Pool?";
									result = memberRemove.ShowDialog(this);
								} else {
									result = MessageBox.Show(this, "Device Pool already included. Do you want to delete Device Pool?", "Confirm", MessageBoxButtons.YesNo, 
														MessageBoxIcon.Question);
								}
							
								//	일괄 삭제인 경우에 true 이면 이후 삭제 수행시 묻지 않는다.
								if (result == DialogResult.OK)	//	이후 일괄 삭제 승낙시에만 나타난다.
								{
									bRemove = true;	
									// Setting Yes sends this pool into the deletion branch below.
									result = DialogResult.Yes;
								}
								else if (result == DialogResult.No)	//	삭제하지 않는 경우.
									continue;										
								else if (result == DialogResult.Cancel)	// 일괄 삭제 중지
									break;
							}
							else 
							{
								result = DialogResult.Yes;
							}

							// A result other than Yes reaching this point leaves the method
							// through the else branch, which skips UpdateLastModAttr.
							if (result == DialogResult.Yes) 
							{
								if (deleteItem != null)
								{
									// Matches every device of either object class whose
									// apatDevicePoolId equals this pool's tag. For example, tag 7
									// gives (apatDevicePoolId=7), searched under
									// Common.PATH_DEVICES.
									string sFilter = "(&(|(objectClass=cmocDevice)(objectClass=apocDevice))(apatDevicePoolId=" + sTag + "))";

									ArrayList listDevice = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter,
																						Common.PATH_DEVICES);

									Hashtable apatDevicePoolId = new Hashtable();
									// One attribute table setting apatDevicePoolId to "1" is
									// reused for every update, which moves each device to the pool
									// that cannot be deleted.
									apatDevicePoolId.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", "1", false));

									for (int j=0; j < listDevice.Count; j++)
									{
										CLdapEntry entry = (CLdapEntry)listDevice[j];
										((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(entry.getDn(), apatDevicePoolId);
										// Entries named in a device's cmatTerminalRef are moved to
										// pool 1 the same way. A failure on any of them is
										// ignored, so the remaining references and the pool
										// deletion still go ahead.
										if (entry.Attributes.ContainsKey("cmatTerminalRef")) {
											ArrayList refs = ((CAttribute)entry.Attributes["cmatTerminalRef"]).getValues();
											for (int l = 0; l < refs.Count; l++) {
												try {
													((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(refs[l].ToString(), apatDevicePoolId);
												} catch (Exception) { }
											}
										}

									}

									((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry(deleteItem.Entry.getDn());
								}
								else return;	//	오류발생시 일괄 삭제 취소
							} else return;	//	오류발생시 일괄 삭제 취소
						}
						else
						{
							if (deleteItem != null)
								((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry(deleteItem.Entry.getDn());
							else return;	//	오류발생시 일괄 삭제 취소
						}

						// The row leaves the list only after its directory entry has been deleted.
						deleteItem.Remove();

						try
						{
							// Notifies the call manager about the removed pool. A failure here
							// produces only a warning, and the loop carries on with the next pool.
							Common.SendCallManagerNotify(m_oServerNode,
								"/configure/call-manager/device-pool/update/preference/" + sTag + "/0");
						}
						catch (Exception exp1)
						{
							MessageBox.Show( this, exp1.Message, "Warning", MessageBoxButtons.OK, 
								MessageBoxIcon.Warning);
						}
					}			

					// Runs once after the loop, including when Cancel breaks out early, but not
					// when a return leaves the method.
					Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_DEVICE_POOL);
						
				}
				catch(Exception exp)
				{
					MessageBox.Show(exp.Message);
					Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
				}
			}
		}

		
		//--------------------------------------------------------
		// device poll 새로고침 - 옵션 메뉴, 컨텍스트 메뉴
		//--------------------------------------------------------
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadDevicePoolList();
		}

		//-----------------------------------------------------------
		// device pool이 장비 리스트에서 사용중인가를 질의한다.
		// ucm 6.0 추가함.
		//-----------------------------------------------------------
		private bool IsDevicePoolInuse(string sId)
		{
			try
			{
				// Returns true as soon as the search under Common.PATH_DEVICES finds at least one
				// device with this pool id. Search errors are rethrown to the caller, and
				// miRemove_Click then repeats the same search to get the devices it updates.
				string sFilter = "(&(|(objectClass=apocDevice)(objectClass=cmocDevice))(apatDevicePoolId=" + sId + "))";

				ArrayList listMember
						= ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter,
																   Common.PATH_DEVICES);
		
				if (listMember.Count > 0) 
					return  true;
				else
					return false;
			}
			catch(Exception exp)
			{
				throw exp;				
			}
		}
	}
}
