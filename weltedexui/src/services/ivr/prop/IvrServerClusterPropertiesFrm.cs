/*
 * Edits an IVR server cluster entry in the directory: its name, its description and an ordered
 * preference list of IVR servers. Both constructors first fill lvServer with candidate servers
 * through loadServerList; the path-taking constructor then reads the existing entry and rebuilds
 * lvPreference by matching the ids in its '&'-joined apatList. The user copies servers across with
 * the add and delete buttons or by double-clicking, and reorders them with up and down.
 * btnOk_Click validates the input, writes only the changed attributes, creates or updates the
 * entry and the parent frame's row, and then stamps or clears cmatPrefProfileId on each server
 * profile added to or removed from the list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.debug;


namespace weltedex.ui.services.ivr.prop
{
	public class IvrServerClusterPropertiesFrm : System.Windows.Forms.Form
	{
		private RibbonStyle.RibbonMenuButton btnAdd;
		private RibbonStyle.RibbonMenuButton btnDelete;
		private RibbonStyle.RibbonMenuButton btnDown;
		private RibbonStyle.RibbonMenuButton btnUp;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label8;
		private CListView lvPreference;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private CListView lvServer;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chIpAddress;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private CTextBox tbDescription;
		private CTextBox tbName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Supplies the DServer whose Ldap object serves every directory read and write here; it is
		/// cast from DS at each use.
		/// </summary>
		private MenuNode m_oServerNode;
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
		private void InitializeComponent()
		{
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lvPreference = new CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.lvServer = new CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chIpAddress = new System.Windows.Forms.ColumnHeader();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbDescription = new CTextBox();
			this.tbName = new CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnAdd
			// 
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAdd.FadingSpeed = 20;
			this.btnAdd.FlatAppearance.BorderSize = 0;
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnAdd.Image = Properties.Resources.forward;
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(235, 159);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 73;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.FadingSpeed = 20;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDelete.Image = Properties.Resources.back;
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(235, 182);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 72;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnDown.BackColor = System.Drawing.Color.Transparent;
			this.btnDown.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnDown.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnDown.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDown.FadingSpeed = 20;
			this.btnDown.FlatAppearance.BorderSize = 0;
			this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDown.Image = Properties.Resources.down;
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(444, 75);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 75;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
			this.btnUp.BackColor = System.Drawing.Color.Transparent;
			this.btnUp.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnUp.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnUp.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUp.FadingSpeed = 20;
			this.btnUp.FlatAppearance.BorderSize = 0;
			this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnUp.Image = Properties.Resources.go_up;
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(420, 75);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 74;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(266, 100);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(200, 16);
			this.label4.TabIndex = 71;
			this.label4.Text = "IVR Server Cluster";
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(26, 100);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(200, 16);
			this.label8.TabIndex = 70;
			this.label8.Text = "IVR Servers";
			// 
			// lvPreference
			// 
			this.lvPreference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1,
																							this.columnHeader2});
			this.lvPreference.FullRowSelect = true;
			this.lvPreference.GridLines = true;
			this.lvPreference.IsSubItemNotChanged = false;
			this.lvPreference.Location = new System.Drawing.Point(266, 116);
			this.lvPreference.Name = "lvPreference";
			this.lvPreference.Size = new System.Drawing.Size(200, 128);
			this.lvPreference.TabIndex = 69;
			this.lvPreference.UseCompatibleStateImageBehavior = false;
			this.lvPreference.View = System.Windows.Forms.View.Details;
			this.lvPreference.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "IP Address";
			this.columnHeader2.Width = 115;
			// 
			// lvServer
			// 
			this.lvServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chName,
																					   this.chIpAddress});
			this.lvServer.FullRowSelect = true;
			this.lvServer.GridLines = true;
			this.lvServer.IsSubItemNotChanged = false;
			this.lvServer.Location = new System.Drawing.Point(26, 116);
			this.lvServer.Name = "lvServer";
			this.lvServer.Size = new System.Drawing.Size(200, 128);
			this.lvServer.TabIndex = 68;
			this.lvServer.UseCompatibleStateImageBehavior = false;
			this.lvServer.View = System.Windows.Forms.View.Details;
			this.lvServer.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 80;
			// 
			// chIpAddress
			// 
			this.chIpAddress.Text = "IP Address";
			this.chIpAddress.Width = 115;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(247, 261);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 67;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(167, 261);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 66;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(141, 44);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(325, 21);
			this.tbDescription.TabIndex = 65;
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(141, 20);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(325, 21);
			this.tbName.TabIndex = 63;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(26, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 64;
			this.label2.Text = "Description";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(26, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 12);
			this.label1.TabIndex = 62;
			this.label1.Text = "Cluster Name";
			// 
			// IvrServerClusterPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(488, 303);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lvPreference);
			this.Controls.Add(this.lvServer);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "IvrServerClusterPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "IVR Server Cluster Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private IvrServerClusterFrm m_oFrame = null;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Starts as ctAdd; the path-taking constructor switches it to ctModify, which picks the
		/// update branch in btnOk_Click and allows the description to be deleted.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		private string m_sCurrentPath = "";
		/// <summary>
		/// The cluster's apatTag. It is read from the entry in modify mode and set to the new uid
		/// after creation, then written as cmatPrefProfileId into each affected server profile.
		/// </summary>
		private string m_sCurrentClusterId = "";

		public IvrServerClusterPropertiesFrm(IvrServerClusterFrm oParent, MenuNode oServerNode )
		{
			m_oFrame = oParent;
			m_oServerNode = oServerNode;

			InitializeComponent();
			// Needs InitializeComponent to have created lvServer, and must finish before the
			// modify constructor runs, because member ids are matched against these rows.
			loadServerList();

			this.Text ="Add a New IVR Server Cluster";
			// Marks the starting content of the preference list, which is empty at this point;
			// btnOk_Click later reads lvPreference.NewItems and RemoveItems.
			lvPreference.addedItems();
		}

		/// <summary>
		/// Chaining to the first constructor loads the server list before the stored members are
		/// matched against it.
		/// </summary>
		public IvrServerClusterPropertiesFrm(IvrServerClusterFrm oParent, MenuNode oServerNode, string sPath ) : this(oParent,oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			this.Text ="IVR Server Cluster Properties";

			try
			{
				Hashtable oList = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);

				if(oList.ContainsKey("cn"))
				{
					tbName.Text = ((CAttribute)oList["cn"]).Value;
				}

				if(oList.ContainsKey("apatList"))
				{
					string sValue = ((CAttribute)oList["apatList"]).Value;

					// For example, "a&b" gives ["a","b"], and servers a then b are added in that
					// order. An id with no matching row in lvServer is skipped without notice.
					string[] sArrayMembers = sValue.Split(new char[] {'&'});
					for(int i=0; i<sArrayMembers.Length; i++) 
					{
						for(int j=0; j<lvServer.Items.Count; j++) 
						{
							MnmItem item = (MnmItem)lvServer.Items[j];

							if(item.Id.CompareTo(sArrayMembers[i]) == 0)
							{
								string[] sArray = new string[2];
								sArray[0] = ((ListViewItem)item).SubItems[0].Text;
								sArray[1] = ((ListViewItem)item).SubItems[1].Text;

								// A copy is added because a ListViewItem cannot belong to two
								// ListViews at once.
								MnmItem oNewItem = new MnmItem(sArray, item.Entry);
								oNewItem.Id = item.Id;
								lvPreference.Items.Add(oNewItem);
								break;
							}
						}
					}
				}

				if(oList.ContainsKey("apatTag"))
				{
					m_sCurrentClusterId = ((weltedex.ldap.CAttribute)oList["apatTag"]).Value;
				}

				if(oList.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)oList["description"]).Value;
				}
				// Called again once the stored members are loaded, so they count as the starting
				// content and not as new items.
				lvPreference.addedItems();
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		private void loadServerList()
		{
			try
			{
				string sFilter = "(&(apatModelT="+ 16 +")(objectClass=apocDevice))";

				ArrayList oArrayList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);

				for(int i = 0;i < oArrayList.Count;i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oArrayList[i];

					string[] sArray = new string[2];
					string sId = "";
					string sName = "";
					// Entries need both apatTag and cn; if either is missing, reading Value throws
					// and the exception leaves the constructor.
					sId = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					string sIplist = "";
					// An IPv4 address is preferred over IPv6; the column stays empty when neither
					// attribute exists.
					if(oEntry.Attributes.ContainsKey("apatIpAddress"))
					{
						sIplist = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
					}
					else if(oEntry.Attributes.ContainsKey("apatIp6Address"))
					{
						sIplist = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
					}

					if(oEntry.Attributes.ContainsKey("ivratProfileRef"))
					{
						// When a profile reference exists, its RDN value replaces apatTag as the
						// Id. That Id is what apatList stores and what the profile path in
						// btnOk_Click is built from.
						sId = Common.GetRdnValue(((CAttribute)oEntry.Attributes["ivratProfileRef"]).Value);
					}
	
					sArray[0] = sName;
					sArray[1] = sIplist;
					MnmItem item = new MnmItem(sArray, oEntry);
					item.Id = sId;
					lvServer.Items.Add(item);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		private bool IsRegServer(string sId)
		{
			// Linear scan for an exact Id match, so each server can appear at most once in the
			// preference list.
			for(int i = 0; i < lvPreference.Items.Count;i++)
			{
				MnmItem item = (MnmItem)lvPreference.Items[i];
				if(item.Id.CompareTo(sId) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Also wired to double-clicks on lvServer. With nothing selected it only warns, and the
		/// loop below does nothing.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(lvServer.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select IVR server.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}

			// Each selected server is handled on its own: one already in the list is reported and
			// skipped, the others are appended at the end as copies.
			for(int i = 0; i < lvServer.SelectedItems.Count;i++)
			{
				MnmItem item = (MnmItem)lvServer.SelectedItems[i];
				if(IsRegServer(item.Id))
				{
					MessageBox.Show(this, "Already IVR server("+item.Text+") registered.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					string[] sArray = new string[2];
					sArray[0] = item.SubItems[0].Text;
					sArray[1] = item.SubItems[1].Text;

					MnmItem oNewItem = new MnmItem(sArray, item.Entry);
					oNewItem.Id = item.Id;
					lvPreference.Items.Add(oNewItem);
				}

			}
		}

		/// <summary>
		/// Also wired to double-clicks on lvPreference.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(lvPreference.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Select IVR server.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}

			// Removing an item drops it from SelectedItems, so index 0 always holds the next
			// selected item until none remain.
			while(lvPreference.SelectedItems.Count != 0) 
			{
				MnmItem item = (MnmItem)lvPreference.SelectedItems[0];


				string[] sArray = new string[2];
				sArray[0] = item.SubItems[0].Text;
				sArray[1] = item.SubItems[1].Text;

				MnmItem oNewItem = new MnmItem(sArray, item.Entry);
				oNewItem.Id = item.Id;
				lvPreference.Items.Remove(item);

			}

		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(lvPreference.SelectedItems.Count > 0)
				{
					// Only the first selected item moves. For example, with the item at index 2
					// selected it swaps with index 1 and the selection follows it there.
					int iPos = lvPreference.SelectedItems[0].Index;
					if(iPos == 0)
					{
						return;
					}

					MnmItem current = (MnmItem)lvPreference.Items[iPos];

					string[] sArray = new string[2];
					sArray[0] = current.SubItems[0].Text;
					sArray[1] = current.SubItems[1].Text;

					MnmItem curNew = new MnmItem(sArray, current.Entry);
					curNew.Id = current.Id;

					MnmItem before = (MnmItem)lvPreference.Items[iPos-1];

					sArray[0] = before.SubItems[0].Text;
					sArray[1] = before.SubItems[1].Text;

					MnmItem beforeNew = new MnmItem(sArray, before.Entry);
					beforeNew.Id = before.Id;

					// Fresh copies are assigned because the original items still belong to the
					// list at that moment.
					lvPreference.Items[iPos] = beforeNew;
					lvPreference.Items[iPos-1] = curNew;

					lvPreference.Items[iPos-1].Selected = true;
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.ToString());
			}
		}
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The last row cannot move down: with 3 items, index 2 fails the check and nothing
				// happens.
				if(lvPreference.SelectedItems.Count > 0 && lvPreference.SelectedItems[0].Index < lvPreference.Items.Count-1)
				{
					int iPos = lvPreference.SelectedItems[0].Index;
					MnmItem current = (MnmItem)lvPreference.Items[iPos];

					string[] sArray = new string[2];
					sArray[0] = current.SubItems[0].Text;
					sArray[1] = current.SubItems[1].Text;

					MnmItem curNew = new MnmItem(sArray, current.Entry);
					curNew.Id = current.Id;

					MnmItem next = (MnmItem)lvPreference.Items[iPos+1];

					sArray[0] = next.SubItems[0].Text;
					sArray[1] = next.SubItems[1].Text;

					MnmItem nextNew = new MnmItem(sArray, next.Entry);
					nextNew.Id = next.Id;

					lvPreference.Items[iPos] = nextNew;
					lvPreference.Items[iPos+1] = curNew;                  

					lvPreference.Items[iPos+1].Selected = true;
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.ToString());
			}
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure. The duplicate-name lookup
		/// runs only when the name was edited, so an unchanged name in modify mode is not matched
		/// against its own entry.
		/// </summary>
		private bool IsValidate()
		{
			if(tbName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to IVR cluster name.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}

			if(Common.IsSpecificChar(tbName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a profile!","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}

			if(lvPreference.Items.Count <= 0)
			{
				MessageBox.Show(this, "Please enter to IVR server preference.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}

			if(tbName.isChanged() && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_IVR_CLUSTER, "cn", tbName.Text))
			{
				MessageBox.Show(this, "Already exist same name '"+tbName.Text+"'.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				tbName.Focus();
				return false;
			}

			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidate())
				{
					// If no control changed, the dialog closes without writing anything.
					if(!Common.isChangedControl(this))
					{
						this.Close();
						return;
					}

					Hashtable oProperty = new Hashtable();

					StringBuilder sbBuilder =new StringBuilder();
					// Joins the ids with '&', for example a, b, c gives "a&b&c", the same form the
					// modify constructor splits.
					for(int i = 0;i < lvPreference.Items.Count;i++)
					{
						if(i > 0)
						{
							sbBuilder.Append("&");
						}
						sbBuilder.Append(((MnmItem)lvPreference.Items[i]).Id);
					}
					if(Common.isUpdateAttribute(m_oContentType,lvPreference))
					{
						oProperty.Add("apatList",new CAttribute("apatList",sbBuilder.ToString()));
					}

					if(Common.isUpdateAttribute(m_oContentType,tbName))
					{
						oProperty.Add("cn",new CAttribute("cn",tbName.Text));
					}

					if(Common.isUpdateAttribute(m_oContentType,tbDescription))
					{
						// An emptied description is deleted from the entry in modify mode; in add
						// mode it is simply left out.
						if(tbDescription.Text.Length > 0)
						{
							oProperty.Add("description",new CAttribute("description",tbDescription.Text));
						}
						else if(m_oContentType == ContentType.ctModify)
						{
							oProperty.Add("description",new CAttribute("description", LdapModificationType.amtDelete));
						}
					}

					if(m_oContentType == ContentType.ctAdd)
					{
						// A fresh uid is derived from the existing apatTag values and used both as
						// the naming attribute and as the apatTag value.
						string sUid = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_IVR_CLUSTER, "(apatTag=*)", "apatTag");
						oProperty.Add("apatTag", new CAttribute("apatTag", sUid));

						CLdapEntry ret = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_IVR_CLUSTER, "apatTag", sUid, "apocPreference",oProperty);

						string[] items = new string[3];
						// The first column of the parent list is a running number, here the
						// current row count plus one.
						items[0] = (m_oFrame.GetLvControl().Items.Count + 1).ToString();
						items[1] = tbName.Text;
						items[2] = tbDescription.Text; 

						MnmItem newItem = new MnmItem(items, ret);
						m_oFrame.GetLvControl().Items.Add(newItem);

						m_sCurrentClusterId = sUid;
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oProperty);

						// Updates the row selected in the parent list, where column 1 holds the
						// name and column 2 the description.
						MnmItem item = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
						if(item != null)
						{
							item.SubItems[1].Text = tbName.Text;
							item.SubItems[2].Text = tbDescription.Text;
						}
					}

					// Each profile is updated separately; a failure is only logged, so the other
					// profiles are still processed and the dialog still closes.
					for(int i = 0;i < lvPreference.NewItems.Count;i++)
					{
						MnmItem item = (MnmItem)lvPreference.NewItems[i];
						try
						{
							Hashtable oData = new Hashtable();
							oData.Add("cmatPrefProfileId", new CAttribute("cmatPrefProfileId", m_sCurrentClusterId));
							((DServer)m_oServerNode.DS).Ldap.addProperty("apatTag="+item.Id+","+Common.PATH_IVR_PROFILE, oData);
						}
						catch(Exception ee)
						{
							DebugView.Debug.println(ee.ToString());
						}
					}

					for(int i = 0;i < lvPreference.RemoveItems.Count;i++)
					{
						MnmItem item = (MnmItem)lvPreference.RemoveItems[i];
						try
						{
							((DServer)m_oServerNode.DS).Ldap.removeOneProperty("apatTag="+item.Id+","+Common.PATH_IVR_PROFILE,"cmatPrefProfileId", m_sCurrentClusterId);
						}
						catch(Exception ee)
						{
							DebugView.Debug.println(ee.ToString());
						}
					}
					this.Close();
				}
			}
			catch(Exception ee)
			{
				// A failure anywhere above leaves the dialog open and shows the exception message.
				DebugView.Debug.println(ee.ToString());
				MessageBox.Show(ee.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button also carries DialogResult.Cancel, and it is the form's CancelButton, so
			// Esc closes the dialog the same way.
			this.Close();
		}

	}
}
