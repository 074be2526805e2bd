/*
 * Lists the built-in user accounts read from the server's directory, one row each, and lets the
 * operator add, delete or open them from a context menu. The constructor stores the server node
 * first, because loading the users and checking the level both read its DS object. It then builds
 * the controls, fills the list and applies the level check. Each row keeps its directory entry, so
 * Delete and Properties work from the selected row's DN. After a delete, a command sequence is
 * sent to each connection that the server's connector returns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using weltedex.share;

using weltedex.comm;

namespace weltedex.ui.user
{
	/// <summary>
	/// AdministratorFrm에 대한 요약 설명입니다.
	/// </summary>
    public class AdministratorFrm : weltedex.share.control.ContentControl, IUserLevel
	{		
		/// <summary>
		/// Source of the DServer object, whose directory access, connector and session level every
		/// operation here uses.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
		private weltedex.share.control.CListView m_lvLoginUser;
		private System.Windows.Forms.ColumnHeader m_ColUserName;
		private System.Windows.Forms.ColumnHeader m_ColDescription;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem cmiProperties;
		private System.Windows.Forms.ContextMenu m_cmAdmin;
		private System.Windows.Forms.MenuItem cmiAddAdmin;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem cmiDeleteAdmin;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public AdministratorFrm(weltedex.share.MenuNode oServerNode)
		{
			// Must be assigned before loadAdminUsers and levelControl, which both cast
			// m_oServerNode.DS.
			m_oServerNode = oServerNode;
			InitializeComponent();

			initComponent();

			loadAdminUsers();

			levelControl();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드 
		/// <summary>
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdministratorFrm));
			this.m_lvLoginUser = new weltedex.share.control.CListView();
			this.m_ColUserName = new System.Windows.Forms.ColumnHeader();
			this.m_ColDescription = new System.Windows.Forms.ColumnHeader();
			this.m_cmAdmin = new System.Windows.Forms.ContextMenu();
			this.cmiAddAdmin = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.cmiDeleteAdmin = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.cmiProperties = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// m_lvLoginUser
			// 
			this.m_lvLoginUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lvLoginUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1,
																							this.m_ColUserName,
																							this.columnHeader2,
																							this.m_ColDescription});
			this.m_lvLoginUser.ContextMenu = this.m_cmAdmin;
			this.m_lvLoginUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lvLoginUser.FullRowSelect = true;
			this.m_lvLoginUser.GridLines = true;
			this.m_lvLoginUser.HideSelection = false;
			this.m_lvLoginUser.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.m_lvLoginUser.IsSubItemNotChanged = false;
			this.m_lvLoginUser.Location = new System.Drawing.Point(0, 26);
			this.m_lvLoginUser.MultiSelect = false;
			this.m_lvLoginUser.Name = "m_lvLoginUser";
			this.m_lvLoginUser.Size = new System.Drawing.Size(658, 390);
			this.m_lvLoginUser.SmallImageList = this.imageList1;
			this.m_lvLoginUser.TabIndex = 0;
			this.m_lvLoginUser.UseCompatibleStateImageBehavior = false;
			this.m_lvLoginUser.View = System.Windows.Forms.View.Details;
			this.m_lvLoginUser.DoubleClick += new System.EventHandler(this.m_lvLoginUser_DoubleClick);
			this.m_lvLoginUser.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvLoginUser_MouseDown);
			// 
			// m_ColUserName
			// 
			this.m_ColUserName.Text = "ID";
			this.m_ColUserName.Width = 100;
			// 
			// m_ColDescription
			// 
			this.m_ColDescription.Text = "Description";
			this.m_ColDescription.Width = 300;
			// 
			// m_cmAdmin
			// 
			this.m_cmAdmin.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.cmiAddAdmin,
																					  this.menuItem3,
																					  this.cmiDeleteAdmin,
																					  this.menuItem2,
																					  this.cmiProperties});
			// 
			// cmiAddAdmin
			// 
			this.cmiAddAdmin.Index = 0;
			this.cmiAddAdmin.Text = "Add Administrators";
			this.cmiAddAdmin.Click += new System.EventHandler(this.cmiAddAdmin_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// cmiDeleteAdmin
			// 
			this.cmiDeleteAdmin.Index = 2;
			this.cmiDeleteAdmin.Text = "Delete";
			this.cmiDeleteAdmin.Click += new System.EventHandler(this.cmiDeleteAdmin_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// cmiProperties
			// 
			this.cmiProperties.Index = 4;
			this.cmiProperties.Text = "Properties";
			this.cmiProperties.Click += new System.EventHandler(this.cmiProperties_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "User Name";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Level";
			this.columnHeader2.Width = 100;
			// 
			// AdministratorFrm
			// 
			this.Controls.Add(this.m_lvLoginUser);
			this.Name = "AdministratorFrm";
			this.Size = new System.Drawing.Size(658, 416);
			this.Controls.SetChildIndex(this.m_lvLoginUser, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Administrators";

		}

		public void levelControl()
		{
			// A monitor-level session loses both context menus, so Add, Delete and Properties
			// cannot be reached by right-clicking.
			if( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				m_lvLoginUser.ContextMenu = null;
				m_lvLoginUser.ContextMenuStrip = null;
			}
		}

		#region 사용자정보 Control
		private void loadAdminUsers()
		{
			try
			{
				// The match-all filter returns every entry under the built-in user DN, and each
				// entry becomes one row.
				ArrayList oLdapEntryList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", Common.DN_BUILT_IN_USER);
				ldap.CLdapEntry oLdapEntry = null;

				for(int i=0; i<oLdapEntryList.Count; i++)
				{
					// The slots follow the column order: User Name (sn), ID (cn), Level and
					// Description. An attribute the entry lacks leaves its cell null.
					string[] asColumn = new string[4];

					oLdapEntry = ((ldap.CLdapEntry)(oLdapEntryList[i]));
					if(oLdapEntry.Attributes.ContainsKey("sn"))
						asColumn[0] = ((ldap.CAttribute)oLdapEntry.Attributes["sn"]).Value;
					if(oLdapEntry.Attributes.ContainsKey("cn"))
						asColumn[1] = ((ldap.CAttribute)oLdapEntry.Attributes["cn"]).Value;
					// A non-numeric level makes int.Parse throw, and the catch below rethrows it
					// out of the constructor.
					if(oLdapEntry.Attributes.ContainsKey("apatUserLevel"))
						asColumn[2] = this.getUserLevel(int.Parse(((ldap.CAttribute)oLdapEntry.Attributes["apatUserLevel"]).Value));
					if(oLdapEntry.Attributes.ContainsKey("description"))
						asColumn[3] = ((ldap.CAttribute)oLdapEntry.Attributes["description"]).Value;
					
					// Image 0 is the only image set up for the list. The entry is stored on the
					// item so that the handlers can later read its DN.
					this.m_lvLoginUser.Items.Add(new MnmItem(asColumn, 0, oLdapEntry));
				}

			}
			catch(Exception exception)
			{
				throw exception;
			}
		}

		public string getUserLevel(int nUserLevel)
		{
			// For example, 1 gives "Administrator" and 2 gives "Operator". Any other value,
			// including 0 or 3, gives "Monitor".
			switch(nUserLevel)
			{
				case 1:
					return "Administrator";
				case 2:
					return "Operator";
				default:
					return "Monitor";

			}
		}

		/// <summary>
		/// ListView Control을 return 한다.
		/// </summary>
		public ListView getListControl()
		{
			return m_lvLoginUser;
		}
		#endregion
		#region 컨텍스트메뉴

		private void cmiAddAdmin_Click(object sender, System.EventArgs e)
		{
			this.AddAdministrator();
		}

		private void cmiDeleteAdmin_Click(object sender, System.EventArgs e)
		{
			try
			{
				// MultiSelect is off, so at most one row is selected and index 0 is that row.
				if(m_lvLoginUser.SelectedItems.Count > 0)
				{
					string msg = "Are you sure you want to remove this administrator?";
					
					DialogResult Ret = MessageBox.Show(this, msg, "Delete Administrator", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(Ret == DialogResult.Yes) 
					{
						ldap.CLdapEntry oLdapEntry = ((MnmItem)m_lvLoginUser.SelectedItems[0]).Entry;

						((DServer)m_oServerNode.DS).Ldap.deleteEntry(oLdapEntry.getDn());

						m_lvLoginUser.SelectedItems[0].Remove();

						// Sent only after a confirmed, successful delete.
						string[] sCli = new string[]{"con t","ldapclient","admin reload"};
						updateCm(sCli);
					}
				}
			}

			catch(Exception exception)
			{
				MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// After showing the message, the node and the error text are passed to
				// TimeoutRestart.
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exception.Message);
			}
		}

		private void updateCm(string[] sCli)
		{
			try
			{
				sscp.provider.SscpCmProvider[] aoCmProvider = ((DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnections();
				for(int i=0; i<aoCmProvider.Length; i++)
				{
					try
					{
						// If one connection fails, the error is logged and the loop continues with
						// the rest. Only a failure to get the connection list reaches the caller.
						aoCmProvider[i].beginSendCli(sCli);
					}
					catch(Exception exception)
					{
						debug.DebugView.Debug.println(exception.ToString());
					}
				}
			}

			catch(Exception exception)
			{
				throw exception;
			}
		}

		private void cmiProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(m_lvLoginUser.SelectedItems.Count > 0)
				{
					ldap.CLdapEntry oLdapEntry = ((MnmItem)m_lvLoginUser.SelectedItems[0]).Entry;

					BuiltInUserPropertiesFrm oForm = new BuiltInUserPropertiesFrm(this,  m_oServerNode, oLdapEntry.getDn());
					oForm.ShowDialog(this);
				}
			}
			catch(Exception exception)
			{
				MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exception.Message);
			}
		}

		private void m_lvLoginUser_DoubleClick(object sender, System.EventArgs e)
		{
			cmiProperties_Click(sender, e);
		}

		private void m_lvLoginUser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// The cast holds because loadAdminUsers adds only MnmItem rows.
				MnmItem item = (MnmItem)m_lvLoginUser.GetItemAt(e.X, e.Y);
				if(item != null)
				{
					// "root"계정은 Delete 되지 않도록..
					if(item.SubItems[1].Text.ToLower().CompareTo("root") == 0)
					{
						cmiDeleteAdmin.Enabled = false;
					}
					else
					{
						cmiDeleteAdmin.Enabled = true;
					}

					// Right-clicking a row always re-enables Properties, because clicking empty
					// space disables it.
					cmiProperties.Enabled = true;
				}
				else
				{
					cmiProperties.Enabled = false;
				}
			}
  		}
		#endregion

		#region 팝업내부윈도우 닫혔을때
		private void AdministratorFrm_Closed(object sender, System.EventArgs e)
		{
			// Tells the node's form holder to drop this window.
			if(m_oServerNode != null)
				((DsForm)m_oServerNode.Forms).RemoveAdministratorFrm();
		}
		#endregion

		public void AddAdministrator()
		{
			try
			{			
				// No DN is passed here, unlike the Properties handler, which passes the selected
				// entry's DN.
				BuiltInUserPropertiesFrm oForm = new BuiltInUserPropertiesFrm(this, m_oServerNode);
				oForm.ShowDialog(this);

			}
			catch(Exception exception)
			{
				MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exception.Message);
			}
		}

	}
}
