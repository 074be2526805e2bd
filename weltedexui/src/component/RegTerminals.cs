/*
 * Shows every IP phone and gateway device as a row in the left list, and keeps the group's
 * registered terminals in the right list. SetServerNode stores the server node and reloads the
 * left list from a directory search under the device path. The add handler copies the selected
 * rows with their entry and Id, and the delete handler removes the selected registered rows.
 * Double-clicking either list runs the same handlers as the buttons. Duplicates are caught by the
 * apatTag Id, so any rows the owner puts into SelectedList need the same Id for the check to work.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;

namespace weltedex.ui.component
{
	/// <summary>
	/// Picks terminals (IP phones and gateways, apatModelT 3, 4, 7, 8) for a group such as a
	/// location or a call class. The owner fills SelectedList with the members it has stored and
	/// reads NewItems/RemoveItems of SelectedList when it saves.
	/// </summary>
	public class RegTerminals : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lbTerminals;
		private System.Windows.Forms.Label lbSelected;
		private weltedex.share.control.CListView lvTerminals;
		private weltedex.share.control.CListView lvSelected;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ColumnHeader chModel;
		private System.Windows.Forms.ColumnHeader chSelName;
		private System.Windows.Forms.ColumnHeader chSelType;
		private System.Windows.Forms.ColumnHeader chSelModel;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private MenuNode m_oServerNode;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RegTerminals()
		{
			// 이 호출은 Windows.Forms Form 디자이너에 필요합니다.
			InitializeComponent();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region 구성 요소 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbTerminals = new System.Windows.Forms.Label();
			this.lbSelected = new System.Windows.Forms.Label();
			this.lvTerminals = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.chModel = new System.Windows.Forms.ColumnHeader();
			this.lvSelected = new weltedex.share.control.CListView();
			this.chSelName = new System.Windows.Forms.ColumnHeader();
			this.chSelType = new System.Windows.Forms.ColumnHeader();
			this.chSelModel = new System.Windows.Forms.ColumnHeader();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbTerminals
			// 
			this.lbTerminals.Location = new System.Drawing.Point(0, 8);
			this.lbTerminals.Name = "lbTerminals";
			this.lbTerminals.Size = new System.Drawing.Size(200, 16);
			this.lbTerminals.TabIndex = 0;
			this.lbTerminals.Text = "Terminal List";
			// 
			// lvTerminals
			// 
			this.lvTerminals.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lvTerminals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chName,
			this.chType,
			this.chModel});
			this.lvTerminals.FullRowSelect = true;
			this.lvTerminals.GridLines = true;
			this.lvTerminals.HideSelection = false;
			this.lvTerminals.Location = new System.Drawing.Point(0, 28);
			this.lvTerminals.Name = "lvTerminals";
			this.lvTerminals.Size = new System.Drawing.Size(200, 248);
			this.lvTerminals.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvTerminals.TabIndex = 1;
			this.lvTerminals.View = System.Windows.Forms.View.Details;
			this.lvTerminals.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 80;
			// 
			// chType
			// 
			this.chType.Text = "Type";
			this.chType.Width = 60;
			// 
			// chModel
			// 
			this.chModel.Text = "Model";
			this.chModel.Width = 56;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(208, 108);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(40, 23);
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = ">>";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(208, 140);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(40, 23);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "<<";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lbSelected
			// 
			this.lbSelected.Location = new System.Drawing.Point(256, 8);
			this.lbSelected.Name = "lbSelected";
			this.lbSelected.Size = new System.Drawing.Size(200, 16);
			this.lbSelected.TabIndex = 4;
			this.lbSelected.Text = "Registered Terminal";
			// 
			// lvSelected
			// 
			this.lvSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chSelName,
			this.chSelType,
			this.chSelModel});
			this.lvSelected.FullRowSelect = true;
			this.lvSelected.GridLines = true;
			this.lvSelected.HideSelection = false;
			this.lvSelected.Location = new System.Drawing.Point(256, 28);
			this.lvSelected.Name = "lvSelected";
			this.lvSelected.Size = new System.Drawing.Size(200, 248);
			this.lvSelected.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvSelected.TabIndex = 5;
			this.lvSelected.View = System.Windows.Forms.View.Details;
			this.lvSelected.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			// 
			// chSelName
			// 
			this.chSelName.Text = "Name";
			this.chSelName.Width = 80;
			// 
			// chSelType
			// 
			this.chSelType.Text = "Type";
			this.chSelType.Width = 60;
			// 
			// chSelModel
			// 
			this.chSelModel.Text = "Model";
			this.chSelModel.Width = 56;
			// 
			// RegTerminals
			// 
			this.Controls.Add(this.lbTerminals);
			this.Controls.Add(this.lvTerminals);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.lbSelected);
			this.Controls.Add(this.lvSelected);
			this.Name = "RegTerminals";
			this.Size = new System.Drawing.Size(456, 285);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The registered terminals; its NewItems and RemoveItems are what changed since the owner
		/// last called addedItems().
		/// </summary>
		public weltedex.share.control.CListView SelectedList
		{
			get { return this.lvSelected; }
		}

		/// <summary>
		/// Loads every terminal device (rows: name, terminal type, model; Id = apatTag).
		/// </summary>
		public void SetServerNode(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			this.lvTerminals.Items.Clear();

			// Matches entries of either device class whose model type is one of the four listed
			// values.
			string sFilter = "(&(|(objectClass=cmocDevice)(objectClass=apocDevice))"
				+ "(|(apatModelT=3)(apatModelT=4)(apatModelT=7)(apatModelT=8)))";
			ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
			for(int i = 0; i < oList.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oList[i];
				// Devices with no apatTag are left out, because the tag is the row Id used to
				// check against the registered list.
				if(!oEntry.Attributes.ContainsKey("apatTag"))
					continue;

				string[] sColumn = new string[3];
				// A missing cn shows an empty name instead of failing.
				sColumn[0] = oEntry.Attributes.ContainsKey("cn") ? ((CAttribute)oEntry.Attributes["cn"]).Value : "";
				sColumn[1] = Common.GetTerminalTypeName(oEntry);
				sColumn[2] = "";
				if(oEntry.Attributes.ContainsKey("apatModel"))
				{
					// "cn=X100,ou=device_model,..." shows as "X100"
					sColumn[2] = Common.GetParsedRdnValue(Common.GetRdnText(((CAttribute)oEntry.Attributes["apatModel"]).Value));
				}

				MnmItem oItem = new MnmItem(sColumn, oEntry);
				oItem.Id = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
				this.lvTerminals.Items.Add(oItem);
			}
		}

		/// <summary>
		/// Copies the selected terminals to the registered list; one that is already there is
		/// skipped.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// With nothing selected a warning is shown; a double-click on empty space reaches this
			// path too.
			if(this.lvTerminals.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select terminal.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			for(int i = 0; i < this.lvTerminals.SelectedItems.Count; i++)
			{
				MnmItem oItem = (MnmItem)this.lvTerminals.SelectedItems[i];
				if(IsRegistered(oItem.Id))
					continue;

				// A new item is built rather than moving the source, so the terminal stays in the
				// full list; the three columns, the entry and the Id are copied.
				MnmItem oNew = new MnmItem(new string[] { oItem.SubItems[0].Text, oItem.SubItems[1].Text, oItem.SubItems[2].Text }, oItem.Entry);
				oNew.Id = oItem.Id;
				this.lvSelected.Items.Add(oNew);
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(this.lvSelected.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select registered terminal.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Always removes the first selected item, because the selection collection shrinks as
			// items leave the list.
			while(this.lvSelected.SelectedItems.Count > 0)
			{
				this.lvSelected.Items.Remove(this.lvSelected.SelectedItems[0]);
			}
		}

		private bool IsRegistered(string sId)
		{
			// Ids are compared with string equality, so the match is exact and case-sensitive.
			for(int i = 0; i < this.lvSelected.Items.Count; i++)
			{
				if(((MnmItem)this.lvSelected.Items[i]).Id == sId)
					return true;
			}
			return false;
		}
	}
}
