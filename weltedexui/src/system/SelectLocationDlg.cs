/*
 * Lists the directory's locations and lets the user pick one. The constructor stores the server
 * node, builds the controls and then loads the rows, starting with an "N/A" row. OK or a
 * double-click requires a selected row, stores it and closes with DialogResult.OK. Cancel closes
 * through CancelButton and leaves SelectItem null, so a caller should read SelectItem only after
 * an OK result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.system
{
	/// <summary>
	/// Lets a device dialog pick its location (apocLocation under PATH_LOCATIONS). SelectItem is
	/// the chosen row: Text is the location name, Id its apatTag; the "N/A" row has Id "-1" and
	/// means no location.
	/// </summary>
	public class SelectLocationDlg : System.Windows.Forms.Form
	{
		private MenuNode m_oServerNode;
		private MnmItem m_oSelectItem;
		private weltedex.share.control.CListView lvLocation;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectLocationDlg(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// LoadLocationList must come after InitializeComponent, because it adds rows to
			// lvLocation, which is created there.
			LoadLocationList();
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvLocation = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvLocation
			// 
			this.lvLocation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chName,
			this.chDescription});
			this.lvLocation.FullRowSelect = true;
			this.lvLocation.GridLines = true;
			this.lvLocation.HideSelection = false;
			this.lvLocation.Location = new System.Drawing.Point(8, 8);
			this.lvLocation.MultiSelect = false;
			this.lvLocation.Name = "lvLocation";
			this.lvLocation.Size = new System.Drawing.Size(344, 224);
			this.lvLocation.TabIndex = 0;
			this.lvLocation.View = System.Windows.Forms.View.Details;
			this.lvLocation.DoubleClick += new System.EventHandler(this.btnOk_Click);
			// 
			// chName
			// 
			this.chName.Text = "Location Name";
			this.chName.Width = 140;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 180;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(196, 240);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(278, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// SelectLocationDlg
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 272);
			this.Controls.Add(this.lvLocation);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectLocationDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Location";
			this.ResumeLayout(false);

		}
		#endregion

		public MnmItem SelectItem
		{
			get { return m_oSelectItem; }
		}

		private void LoadLocationList()
		{
			// The "N/A" row is added before the try, so it is there even when the directory search
			// throws.
			MnmItem oNone = new MnmItem(new string[] { "N/A", "" });
			oNone.Id = "-1";
			this.lvLocation.Items.Add(oNone);

			try
			{
				ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocLocation)", Common.PATH_LOCATIONS);
				for(int i = 0; i < oList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					// Entries without apatTag or cn are skipped, since they supply the Id and the
					// name. A missing description becomes an empty string.
					if(!oEntry.Attributes.ContainsKey("apatTag") || !oEntry.Attributes.ContainsKey("cn"))
						continue;

					string[] sItem = new string[2];
					sItem[0] = ((CAttribute)oEntry.Attributes["cn"]).Value;
					sItem[1] = oEntry.Attributes.ContainsKey("description") ? ((CAttribute)oEntry.Attributes["description"]).Value : "";

					MnmItem oItem = new MnmItem(sItem, oEntry);
					oItem.Id = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					this.lvLocation.Items.Add(oItem);
				}
			}
			catch(Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// After the error box, the server node and the message are handed to
				// Common.Main.TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so there is at most one selected row. The double-click on the
			// list also lands here.
			if(this.lvLocation.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select location.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			m_oSelectItem = (MnmItem)this.lvLocation.SelectedItems[0];
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
