/*
 * A Windows Forms dialog that adds a remote call manager entry to the LDAP directory or edits an
 * existing one. Both constructors first fill the model, device pool and location combo boxes from
 * directory searches on the server node's DServer. The edit constructor then reads the entry at
 * the given path and selects the matching items. The Ok handler validates the fields and builds an
 * attribute hashtable. It then either creates a new entry with the next free tag or writes the
 * attributes back to the stored path, and mirrors the result in the parent frame's list view.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

using weltedex.ui.search;
using weltedex.share;
using weltedex.comm;
using weltedex.ldap;

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Call Manager(원격호출서버) 추가/수정에 대한 클래스입니다.
	/// </summary>
	public class RemoteCmPropertiesFrm : Form
	{
		/// <summary>
		/// Stored in m_nContentType; btnOk_Click uses it to choose between creating a new entry and
		/// writing to m_sCurrentPath.
		/// </summary>
		public const int CT_ADD = 0;
		public const int CT_MODIFY = 1;

		/// <summary>
		/// May be null; only when it is set is the parent list view updated after a save.
		/// </summary>
		private RemoteCmFrm m_oFrame;
		/// <summary>
		/// Its DS is cast to DServer for every directory search, read and write in this form.
		/// </summary>
		private MenuNode m_oServerNode;
		private int m_nContentType;

		/// <summary>
		/// Stays empty in add mode; in modify mode it holds the entry path read by the constructor
		/// and written back by btnOk_Click.
		/// </summary>
		private String m_sCurrentPath = "";

		private System.Windows.Forms.LinkLabel llLocation;
		private System.Windows.Forms.LinkLabel llDevicePool;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lbDevicePool;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CComboBox cbLocation;
		private weltedex.share.control.CComboBox cbDevicePool;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private weltedex.share.control.CComboBox cbModelName;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label8;
		private weltedex.share.control.CTextBox tbIpAddress;
		private weltedex.share.control.CTextBox tbPort;
		private System.Windows.Forms.Label label9;
		private weltedex.share.control.CTextBox tbUserId;
		private System.Windows.Forms.Label label10;
		private weltedex.share.control.CTextBox tbPassword;

		/// <summary>
		/// Call Manager가 추가로 나타날때 class.
		/// </summary>
		public RemoteCmPropertiesFrm(RemoteCmFrm oFrame, MenuNode oServerNode)
		{
			m_oFrame			= oFrame;
			m_oServerNode		= oServerNode;
			// The edit constructor chains to this one, so every form starts in add mode and is
			// switched to modify afterwards.
			m_nContentType		= CT_ADD;							

			InitializeComponent();

			// The combos must be filled before the edit constructor searches their items for the
			// stored values.
			LoadDeviceModel();
			LoadDevicePool();
			LoadLocation();

			// The Edit links are synced to the first selections here; for example, location "N/A"
			// has id 0, so llLocation stays disabled.
			changedAllCombo();
			this.Text = "Add a New Remote Call Manager";
		}

		/// <summary>
		/// Call Manager가 수정되어 나타날때 class.
		/// </summary>
		public RemoteCmPropertiesFrm(RemoteCmFrm oFrame, MenuNode oServerNode, String sPath) : this(oFrame, oServerNode)
		{
			try
			{
				m_nContentType	= CT_MODIFY;		// 수정
				m_sCurrentPath  = sPath;

				// base
				this.Text = "Remote Call Manager Properties";

				// Each attribute missing from the returned table leaves that control at the value
				// the add constructor gave it.
				Hashtable htProperty = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);

				// default				
				if(htProperty.ContainsKey("cn"))
					tbName.Text = ((CAttribute)htProperty["cn"]).Value;
				if(htProperty.ContainsKey("description"))
					tbDescription.Text = ((CAttribute)htProperty["description"]).Value;

				// call model
				if(htProperty.ContainsKey("apatModel"))
				{
					// The model is stored as a DN; all model items share id 1, so matching has to
					// compare each item's entry DN. With no match, index 0 from LoadDeviceModel
					// stays selected.
					String sModel = ((CAttribute)htProperty["apatModel"]).Value;
					for (int i=0; i<cbModelName.Items.Count; i++)
					{		
						ListObject oListItem = (ListObject)cbModelName.Items[i];
						if(oListItem.Entry.getDn().CompareTo(sModel) == 0)
						{
							cbModelName.SelectedIndex = i;
							break;
						}
					}
				}
				// ip
				if(htProperty.ContainsKey("apatIpAddress"))
					tbIpAddress.Text = ((CAttribute)htProperty["apatIpAddress"]).Value;

				// device pool, location
				if(htProperty.ContainsKey("apatDevicePoolId"))
				{
					// int.Parse throws on a non-numeric value, and the exception leaves the
					// constructor; matching is against ids parsed from apatTag in LoadDevicePool.
					int nDevicePool = int.Parse(((CAttribute)htProperty["apatDevicePoolId"]).Value);
					for (int i=0; i<cbDevicePool.Items.Count; i++)
					{		
						ListObject oListItem = (ListObject)cbDevicePool.Items[i];
						if(oListItem.GetId() == nDevicePool)
						{
							cbDevicePool.SelectedIndex = i;
							break;
						}				
					}
				}
				if(htProperty.ContainsKey("apatLocationId"))
				{
					// With no matching id, the "N/A" placeholder at index 0 stays selected.
					int nLocation = int.Parse(((CAttribute)htProperty["apatLocationId"]).Value);
					for (int i=0; i<cbLocation.Items.Count; i++)
					{		
						ListObject oListItem = (ListObject)cbLocation.Items[i];
						if(oListItem.GetId() == nLocation)
						{
							cbLocation.SelectedIndex = i;
							break;
						}				
					}
				}
				// sap
				if(htProperty.ContainsKey("apatProps"))
				{
					// Only the three keys that btnOk_Click writes are read back, e.g.
					// "ldap.port=636&ldap.id=u&ldap.pwd=p" fills port 636, user u and password p.
					String sProps = ((CAttribute)htProperty["apatProps"]).Value;
					CAttributeToken caToken = new CAttributeToken(sProps);			
					if(caToken.Name.ContainsKey("ldap.port"))		tbPort.Text			= caToken.Name["ldap.port"].ToString();
					if(caToken.Name.ContainsKey("ldap.id"))			tbUserId.Text		= caToken.Name["ldap.id"].ToString();
					if(caToken.Name.ContainsKey("ldap.pwd"))		tbPassword.Text		= caToken.Name["ldap.pwd"].ToString();
				}
			}
			catch(Exception e)
			{
				throw e;
			}

			// Runs again because the stored values may have changed the device pool and location
			// selections.
			changedAllCombo();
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.llLocation = new System.Windows.Forms.LinkLabel();
			this.llDevicePool = new System.Windows.Forms.LinkLabel();
			this.label3 = new System.Windows.Forms.Label();
			this.lbDevicePool = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbName = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbLocation = new weltedex.share.control.CComboBox();
			this.cbDevicePool = new weltedex.share.control.CComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.cbModelName = new weltedex.share.control.CComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.tbIpAddress = new weltedex.share.control.CTextBox();
			this.tbPort = new weltedex.share.control.CTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbUserId = new weltedex.share.control.CTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.tbPassword = new weltedex.share.control.CTextBox();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// llLocation
			// 
			this.llLocation.AutoSize = true;
			this.llLocation.Enabled = false;
			this.llLocation.Location = new System.Drawing.Point(304, 128);
			this.llLocation.Name = "llLocation";
			this.llLocation.Size = new System.Drawing.Size(27, 17);
			this.llLocation.TabIndex = 88;
			this.llLocation.TabStop = true;
			this.llLocation.Text = "Edit";
			this.llLocation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLocation_LinkClicked);
			// 
			// llDevicePool
			// 
			this.llDevicePool.AutoSize = true;
			this.llDevicePool.Enabled = false;
			this.llDevicePool.Location = new System.Drawing.Point(304, 104);
			this.llDevicePool.Name = "llDevicePool";
			this.llDevicePool.Size = new System.Drawing.Size(27, 17);
			this.llDevicePool.TabIndex = 87;
			this.llDevicePool.TabStop = true;
			this.llDevicePool.Text = "Edit";
			this.llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDevicePool_LinkClicked);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Enabled = false;
			this.label3.Location = new System.Drawing.Point(24, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 17);
			this.label3.TabIndex = 86;
			this.label3.Text = "Location";
			// 
			// lbDevicePool
			// 
			this.lbDevicePool.AutoSize = true;
			this.lbDevicePool.Enabled = false;
			this.lbDevicePool.Location = new System.Drawing.Point(24, 104);
			this.lbDevicePool.Name = "lbDevicePool";
			this.lbDevicePool.Size = new System.Drawing.Size(73, 17);
			this.lbDevicePool.TabIndex = 85;
			this.lbDevicePool.Text = "Device Pool";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(77, 17);
			this.label4.TabIndex = 81;
			this.label4.Text = "Model Name";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(128, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(200, 21);
			this.tbDescription.TabIndex = 75;
			this.tbDescription.Text = "";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(128, 16);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(200, 21);
			this.tbName.TabIndex = 74;
			this.tbName.Text = "";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 17);
			this.label2.TabIndex = 80;
			this.label2.Text = "Description";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 17);
			this.label1.TabIndex = 79;
			this.label1.Text = "Name";
			// 
			// cbLocation
			// 
			this.cbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLocation.Enabled = false;
			this.cbLocation.Location = new System.Drawing.Point(128, 120);
			this.cbLocation.Name = "cbLocation";
			this.cbLocation.Size = new System.Drawing.Size(168, 20);
			this.cbLocation.TabIndex = 78;
			this.cbLocation.SelectedIndexChanged += new System.EventHandler(this.cbLocation_SelectedIndexChanged);
			// 
			// cbDevicePool
			// 
			this.cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDevicePool.Enabled = false;
			this.cbDevicePool.Location = new System.Drawing.Point(128, 96);
			this.cbDevicePool.Name = "cbDevicePool";
			this.cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cbDevicePool.Size = new System.Drawing.Size(168, 20);
			this.cbDevicePool.TabIndex = 77;
			this.cbDevicePool.SelectedIndexChanged += new System.EventHandler(this.cbDevicePool_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(176, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 84;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(96, 312);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 83;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cbModelName
			// 
			this.cbModelName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbModelName.Location = new System.Drawing.Point(128, 72);
			this.cbModelName.Name = "cbModelName";
			this.cbModelName.Size = new System.Drawing.Size(200, 20);
			this.cbModelName.TabIndex = 76;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.tbPassword);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.tbUserId);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.tbIpAddress);
			this.groupBox2.Controls.Add(this.tbPort);
			this.groupBox2.Location = new System.Drawing.Point(24, 160);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(304, 136);
			this.groupBox2.TabIndex = 89;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Service Access Point (Smart Directory)";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(67, 17);
			this.label5.TabIndex = 11;
			this.label5.Text = "IP Address";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 56);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(28, 17);
			this.label8.TabIndex = 12;
			this.label8.Text = "Port";
			// 
			// tbIpAddress
			// 
			this.tbIpAddress.Location = new System.Drawing.Point(128, 24);
			this.tbIpAddress.Name = "tbIpAddress";
			this.tbIpAddress.Size = new System.Drawing.Size(144, 21);
			this.tbIpAddress.TabIndex = 5;
			this.tbIpAddress.Text = "";
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(128, 48);
			this.tbPort.Name = "tbPort";
			this.tbPort.Size = new System.Drawing.Size(72, 21);
			this.tbPort.TabIndex = 6;
			this.tbPort.Text = "389";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 80);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(47, 17);
			this.label9.TabIndex = 14;
			this.label9.Text = "User ID";
			// 
			// tbUserId
			// 
			this.tbUserId.Location = new System.Drawing.Point(128, 72);
			this.tbUserId.Name = "tbUserId";
			this.tbUserId.Size = new System.Drawing.Size(144, 21);
			this.tbUserId.TabIndex = 13;
			this.tbUserId.Text = "administrator";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(16, 104);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(61, 17);
			this.label10.TabIndex = 16;
			this.label10.Text = "Password";
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(128, 96);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(144, 21);
			this.tbPassword.TabIndex = 15;
			this.tbPassword.Text = "router";
			// 
			// RemoteCmPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 349);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.llLocation);
			this.Controls.Add(this.llDevicePool);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lbDevicePool);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbLocation);
			this.Controls.Add(this.cbDevicePool);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cbModelName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RemoteCmPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Remote Call Manager Properties";
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region LoadData...
		/// <summary>
		/// Lists the models whose apatModelT is 1, sorted by cn; the filter concatenates to
		/// "(&amp;(objectClass=apocModel)(apatModelT=1))".
		/// </summary>
		private void LoadDeviceModel()
		{
			try
			{
				cbModelName.Items.Clear();

				String	oStr = "(&(objectClass=apocModel)(apatModelT=" + 1 + "))";

				ArrayList array = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
					oStr,
					Common.PATH_DEVICE_MODEL);

				// SortedList orders the items by cn, and Add throws ArgumentException if two
				// models share a cn.
				SortedList list = new SortedList();
				for (int i=0; i<array.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)array[i];
					String sName = ((CAttribute)(oEntry.Attributes["cn"])).Value;
					list.Add(sName, oEntry);
				}
				
				for (int i=0; i<list.Count; i++)
				{		
					// Every item gets id 1, so the stored entry is the only thing that tells
					// models apart.
					ListObject oListItem = new ListObject(1, list.GetKey(i).ToString());
					oListItem.Entry = (CLdapEntry)list.GetByIndex(i);
					cbModelName.Items.Add(oListItem);
				}

				// If the search found no models, setting index 0 throws
				// ArgumentOutOfRangeException.
				cbModelName.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// The item ids come from each pool's apatTag. The pool whose tag is 1 becomes the default
		/// selection; with no such pool nothing is selected, and btnOk_Click then writes no
		/// apatDevicePoolId.
		/// </summary>
		private void LoadDevicePool()
		{
			ArrayList array = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
				"(objectClass=cmocDevicePool)",
				Common.GetSearchBaseDnText(Common.PATH_DEVICE_POOL));

			for (int i=0; i<array.Count; i++)
			{
				CLdapEntry		oEntry	= (CLdapEntry)array[i];
				String	sTag	= ((CAttribute)(oEntry.Attributes["apatTag"])).Value;
				String	sName	= ((CAttribute)(oEntry.Attributes["cn"])).Value;
				
				ListObject oListItem = new ListObject(int.Parse(sTag), sName, oEntry);
				cbDevicePool.Items.Add(oListItem);

				if(oListItem.GetId() == 1)
				{
					cbDevicePool.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Index 0 is an "N/A" placeholder with id 0 and no entry; btnOk_Click leaves out
		/// apatLocationId for it on add and removes it on modify.
		/// </summary>
		private void LoadLocation()
		{
			cbLocation.Items.Clear();
			cbLocation.Items.Add(new ListObject(0, "N/A"));
			ArrayList array = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
				"(objectClass=apocLocation)",
				Common.GetSearchBaseDnText(Common.PATH_LOCATIONS));

			for (int i=0; i<array.Count; i++)
			{
				CLdapEntry		oEntry	= (CLdapEntry)array[i];
				String	sTag	= ((CAttribute)(oEntry.Attributes["apatTag"])).Value;
				String	sName	= ((CAttribute)(oEntry.Attributes["cn"])).Value;

				ListObject oListItem = new ListObject(int.Parse(sTag), sName, oEntry);
				cbLocation.Items.Add(oListItem);
			}

			cbLocation.SelectedIndex = 0;
		}
		#endregion

		/// <summary>
		/// Checks the required fields in form order, stops at the first empty one, warns about it
		/// and focuses it. It only tests for emptiness; the IP format is checked later in
		/// btnOk_Click.
		/// </summary>
		private bool IsValidate()
		{
			if (tbName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to call-manager name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
				return false;
			}
			if (cbModelName.SelectedIndex < 0)
			{
				MessageBox.Show(this, "Please select to the model name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cbModelName.Focus();
				return false;
			}
			if (tbIpAddress.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to the ip address.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbIpAddress.Focus();
				return false;
			}
			if (tbPort.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to the port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbPort.Focus();
				return false;
			}
			if (tbUserId.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to the user ID.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbUserId.Focus();
				return false;
			}
			if (tbPassword.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to the password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbPassword.Focus();
				return false;
			}
			return true;
		}

		#region UI Event
		private void llDevicePool_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject oItem = (ListObject)cbDevicePool.SelectedItem;
			// Ids -1 and 0 mean no real directory entry, so there is nothing to open; the pool's
			// property dialog is shown modally with a null frame.
			if(oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
			{
				weltedex.ui.system.prop.DevicePoolPropertiesFrm oFrame = new weltedex.ui.system.prop.DevicePoolPropertiesFrm(null, m_oServerNode, oItem.Entry.getFullPath());
				oFrame.ShowDialog(this);
			}
		}

		private void llLocation_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject oItem = (ListObject)cbLocation.SelectedItem;
			// The "N/A" placeholder has id 0 and is skipped, which also avoids reading its entry.
			if(oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
			{
				weltedex.ui.system.prop.LocationPropertiesFrm oFrame = new weltedex.ui.system.prop.LocationPropertiesFrm(null, m_oServerNode, oItem.Entry.getFullPath());
				oFrame.ShowDialog(this);
			}	
		}

		/// <summary>
		/// Uses the same id rule as the link click, so an enabled link always has an entry to open.
		/// </summary>
		private void cbDevicePool_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oItem = (ListObject)cbDevicePool.SelectedItem;
			if(oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
			{
				llDevicePool.Enabled = true;
			}
			else
			{
				llDevicePool.Enabled = false;
			}
		}

		private void cbLocation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oItem = (ListObject)cbLocation.SelectedItem;
			if(oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
			{
				llLocation.Enabled = true;
			}
			else
			{
				llLocation.Enabled = false;
			}
		}

		/// <summary>
		/// Passing null sender and args works because both handlers read only the combo state.
		/// </summary>
		private void changedAllCombo()
		{
			cbDevicePool_SelectedIndexChanged(null, null);
			cbLocation_SelectedIndexChanged(null, null);	
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if(IsValidate() == true)
			{
				try
				{
					// If no control changed, the form closes without writing to the directory.
					if( weltedex.comm.Common.isChangedControl(this) == false )
					{
						this.Close();
						return;
					}

					// create attribute
					Hashtable htProperty = new Hashtable();
	
					// cn
					htProperty.Add("cn", new CAttribute("cn", tbName.Text, true));

					// description
					if (tbDescription.Text.Length > 0)
					{
						htProperty.Add("description", new CAttribute("description", tbDescription.Text, false));
					}
					
					// model
					ListObject oModelName = (ListObject)cbModelName.SelectedItem;
					if(oModelName != null)
					{
						htProperty.Add("apatModel", new CAttribute("apatModel", oModelName.Entry.getDn(), true));
						// apatModelT is fixed to 1, the same value LoadDeviceModel filters on.
						htProperty.Add("apatModelT", new CAttribute("apatModelT", 1.ToString(), true));			// 단말
					}

					// ip
					int nIpVersion = weltedex.comm.Common.IsValidIPAddress(tbIpAddress.Text);
					if(nIpVersion == 4)
					{
						htProperty.Add("apatIpAddress", new CAttribute("apatIpAddress", tbIpAddress.Text, false));
					}
					else if(nIpVersion == 6)
					{
						htProperty.Add("apatIpAddress", new CAttribute("apatIpAddress", weltedex.comm.Common.expandIpv6Addr(tbIpAddress.Text), false));
					}
					else
					{
						MessageBox.Show(this, "Invalid IP address '" + tbIpAddress.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						tbIpAddress.Focus();
						return;
					}

					// device pool
					ListObject oDevicePool = (ListObject)cbDevicePool.SelectedItem;
					if(oDevicePool != null)
					{
						htProperty.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", oDevicePool.GetId().ToString(), false));
					}
				
					// location
					ListObject oLocation = (ListObject)cbLocation.SelectedItem;
					if(oLocation != null)
					{
						if(oLocation.GetId() > 0)
						{
							htProperty.Add("apatLocationId", new CAttribute("apatLocationId", oLocation.GetId().ToString(), false));
						}
					}

					// sap
					StringBuilder sbApatProps = new StringBuilder();
					// Builds the key=value&... string that the edit constructor parses; port 389,
					// id u and password p give "ldap.port=389&ldap.id=u&ldap.pwd=p".
					sbApatProps.Append("ldap.port=").Append(tbPort.Text);
					sbApatProps.Append("&ldap.id=").Append(tbUserId.Text);
					sbApatProps.Append("&ldap.pwd=").Append(tbPassword.Text);
					if(sbApatProps.Length > 0)
					{
						htProperty.Add("apatProps", new CAttribute("apatProps", sbApatProps.ToString(), false));
					}

					// create ldap 
					if(m_nContentType == CT_ADD)
					{
						// The new tag is MaxId + 1, e.g. MaxId 41 gives apatTag "42", and the
						// entry is created under PATH_DEVICES. UpdateCountInfo runs only after
						// createCommonEntry succeeds.
						OrganizationEntryCounter coObj = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES, true, false);
						String strTag = (coObj.MaxId + 1).ToString();
						htProperty.Add("apatTag", new CAttribute("apatTag", strTag, true));
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_DEVICES), "apatTag", strTag, "apocDevice", htProperty);
						coObj.UpdateCountInfo();

						if(m_oFrame != null)
						{
							// The columns are name, model, the state string for code 100, IP, pool
							// and description, in that order.
							String[] arrSubItems = {tbName.Text, cbModelName.Text, Common.GetTerminalStateString(100), tbIpAddress.Text, cbDevicePool.Text, tbDescription.Text};
							MnmItem item = new MnmItem(arrSubItems, oEntry);
							item.Type = 1;
							item.ImageIndex = 0;
							m_oFrame.GetLvControl().Items.Add(item);
						}
					}
					// modify ldap
					else if (m_nContentType == CT_MODIFY)
					{						
						// Location "N/A" and an empty description are left out of htProperty, so
						// any stored values are removed explicitly before the remaining attributes
						// are written.
						ArrayList aRemove = new ArrayList();
						if(oLocation.GetId() <= 0) aRemove.Add("apatLocationId");
						if(tbDescription.Text.Length == 0) aRemove.Add("description");

						if(aRemove.Count > 0) ((DServer)m_oServerNode.DS).Ldap.removeProperties(m_sCurrentPath, aRemove);
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, htProperty);

						if(m_oFrame != null)
						{
							// Updates the row that is selected in the parent list, taking it to be
							// the entry being edited.
							MnmItem item = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
							if(item != null)
							{
								item.SubItems[(int)Common.DEVICE_DETAIL.dtName].Text = tbName.Text;
								item.SubItems[(int)Common.DEVICE_DETAIL.dtIP].Text = tbIpAddress.Text;
								item.SubItems[(int)Common.DEVICE_DETAIL.dtDevicePool].Text = cbDevicePool.Text;
								item.SubItems[(int)Common.DEVICE_DETAIL.dtDescr].Text = tbDescription.Text;
							}
						}
					}

					this.Close();
				}
				catch(Exception oExp)
				{
					// On failure the form stays open; the message is shown and passed to
					// TimeoutRestart along with the server node.
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oExp.ToString());

					MessageBox.Show(this, oExp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Common.Main.TimeoutRestart(m_oServerNode, oExp.Message);
				}
			}
		}

		#endregion
	}
}
