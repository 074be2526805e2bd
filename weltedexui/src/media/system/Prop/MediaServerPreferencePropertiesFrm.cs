/*
 * A dialog that defines a media server cluster in the directory and links each member server back
 * to it. The first constructor fills the left list with every media server device. The path
 * constructor then reads a stored cluster and moves its members, in stored order, into the
 * right-hand cluster list. The add, remove, up and down handlers move rows between the two lists
 * and relabel the cluster rows so that row 0 is master and the rest are slave. On Ok the cluster
 * entry is created or modified. Each server is then walked, so that m_sCurrentPreferenceId is
 * dropped from servers outside the cluster and added to servers in it.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Crownwood.Magic.Docking;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ldap;

using weltedex.share;
using weltedex.ldap;
using weltedex.share.control;
using weltedex.ui.device.prop;


#endregion Using Directives
namespace weltedex.ui.media.system.Prop
{
	public class MediaServerPreferencePropertiesFrm : System.Windows.Forms.Form
	{
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbName;
		private System.Windows.Forms.Label label1;
		private RibbonStyle.RibbonMenuButton btnAdd;
		private RibbonStyle.RibbonMenuButton btnDelete;
		private RibbonStyle.RibbonMenuButton btnDown;
		private RibbonStyle.RibbonMenuButton btnUp;
		/// <summary>
		/// The ordered cluster members. Column 2 holds the master or slave role, and the row order
		/// becomes the stored id order on save.
		/// </summary>
		private weltedex.share.control.CListView m_lvPref;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Media servers that are not in the cluster. On save, every row still here has this
		/// cluster's id taken out of its cluster id values.
		/// </summary>
		private weltedex.share.control.CListView m_lvMediaServer;
		private System.Windows.Forms.ColumnHeader m_ColCmName;
		private System.Windows.Forms.ColumnHeader m_ColCmIP;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Holds the single Properties item. m_lvPref_MouseDown turns that item on or off.
		/// </summary>
		private System.Windows.Forms.ContextMenu cmMediaServer;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.ColumnHeader columnHeader3;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set to modify by the path constructor. btnOk_Click uses it to choose between creating
		/// and updating the entry, and passes it to isUpdateAttribute.
		/// </summary>
		private weltedex.comm.ContentType	m_oContentType = weltedex.comm.ContentType.ctAdd;			// 편집 상태(추가 | 수정)
		/// <summary>
		/// The parent form whose list view gets a new row on add, or has its selected row renamed
		/// on modify.
		/// </summary>
		private MediaServerPreferenceFrm m_oFrame;
		/// <summary>
		/// Its DS, cast to DServer, supplies the Ldap connection for every directory call here. It
		/// is also passed to TimeoutRestart and ServerPropertiesFrm.
		/// </summary>
		private weltedex.share.MenuNode		m_oServerNode;
		/// <summary>
		/// The directory path of the cluster being edited. It stays empty in add mode.
		/// </summary>
		private string					m_sCurrentPath = "";
		/// <summary>
		/// The cluster's mdatTag. It is read in the modify constructor or freshly taken in add
		/// mode, and both member loops in btnOk_Click compare against it. It stays empty if a
		/// stored entry has no mdatTag.
		/// </summary>
		private string					m_sCurrentPreferenceId = "";

		private string					m_sOldMsList = "";
		/// <summary>
		/// Stays empty in add mode, so any non-empty name goes through the duplicate-name check.
		/// </summary>
		private string					m_sOldName = "";
		private string					m_sCLI_Id;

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
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbName = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.m_lvPref = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.m_lvMediaServer = new weltedex.share.control.CListView();
			this.m_ColCmName = new System.Windows.Forms.ColumnHeader();
			this.m_ColCmIP = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.cmMediaServer = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(147, 41);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(377, 21);
			this.tbDescription.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(21, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 6;
			this.label2.Text = "Description";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(147, 13);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(377, 21);
			this.tbName.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(21, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "Cluster Name";
			// 
			// btnAdd
			// 
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.ARROW_NONE;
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
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.POS_NONE;
			this.btnAdd.Image = Properties.Resources.forward;
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.IL_NONE;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(230, 148);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NONE;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SPLIT_NONE;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 45;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.ARROW_NONE;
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
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.POS_NONE;
			this.btnDelete.Image = Properties.Resources.back;
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.IL_NONE;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(230, 171);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NONE;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SPLIT_NONE;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 44;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.ARROW_NONE;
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
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.POS_NONE;
			this.btnDown.Image = Properties.Resources.down;
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.IL_NONE;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(493, 81);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NONE;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SPLIT_NONE;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 47;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.ARROW_NONE;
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
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.POS_NONE;
			this.btnUp.Image = Properties.Resources.go_up;
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.IL_NONE;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(469, 81);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NONE;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.SPLIT_NONE;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 46;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// m_lvPref
			// 
			this.m_lvPref.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader1,
																					   this.columnHeader2,
																					   this.columnHeader3});
			this.m_lvPref.FullRowSelect = true;
			this.m_lvPref.GridLines = true;
			this.m_lvPref.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_lvPref.IsSubItemNotChanged = false;
			this.m_lvPref.Location = new System.Drawing.Point(261, 104);
			this.m_lvPref.Name = "m_lvPref";
			this.m_lvPref.Size = new System.Drawing.Size(263, 128);
			this.m_lvPref.TabIndex = 43;
			this.m_lvPref.UseCompatibleStateImageBehavior = false;
			this.m_lvPref.View = System.Windows.Forms.View.Details;
			this.m_lvPref.SelectedIndexChanged += new System.EventHandler(this.m_lvPref_SelectedIndexChanged);
			this.m_lvPref.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			this.m_lvPref.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvPref_MouseDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "IP";
			this.columnHeader2.Width = 115;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "";
			// 
			// m_lvMediaServer
			// 
			this.m_lvMediaServer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.m_ColCmName,
																							  this.m_ColCmIP});
			this.m_lvMediaServer.FullRowSelect = true;
			this.m_lvMediaServer.GridLines = true;
			this.m_lvMediaServer.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_lvMediaServer.IsSubItemNotChanged = false;
			this.m_lvMediaServer.Location = new System.Drawing.Point(21, 104);
			this.m_lvMediaServer.Name = "m_lvMediaServer";
			this.m_lvMediaServer.Size = new System.Drawing.Size(200, 128);
			this.m_lvMediaServer.TabIndex = 42;
			this.m_lvMediaServer.UseCompatibleStateImageBehavior = false;
			this.m_lvMediaServer.View = System.Windows.Forms.View.Details;
			this.m_lvMediaServer.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// m_ColCmName
			// 
			this.m_ColCmName.Text = "Name";
			this.m_ColCmName.Width = 80;
			// 
			// m_ColCmIP
			// 
			this.m_ColCmIP.Text = "IP";
			this.m_ColCmIP.Width = 115;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(261, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 23);
			this.label3.TabIndex = 40;
			this.label3.Text = "Media Server Cluster";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(21, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(87, 12);
			this.label4.TabIndex = 41;
			this.label4.Text = "Media Servers";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(272, 248);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 49;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(192, 248);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 48;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cmMediaServer
			// 
			this.cmMediaServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.miProperties});
			// 
			// miProperties
			// 
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// MediaServerPreferencePropertiesFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(536, 283);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.m_lvPref);
			this.Controls.Add(this.m_lvMediaServer);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "MediaServerPreferencePropertiesFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Media Server Cluster Properties";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public MediaServerPreferencePropertiesFrm(MediaServerPreferenceFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			try
			{
				m_oFrame = oFrame;
				// These fields must be set before LoadMediaServerList runs, because that method
				// reaches the directory through m_oServerNode.
				m_oServerNode = oServerNode;

				// The list views are created here, so this call has to come before any list is
				// filled.
				InitializeComponent();

				this.LoadMediaServerList();
				// The list is marked as unchanged after loading so that the change check on Ok
				// ignores the starting state. The modify constructor marks it again once it has
				// filled the cluster.
				this.m_lvPref.addedItems();
			}
			catch(Exception e)
			{
				// Any load failure goes to the code that creates the form, so the dialog is never
				// shown half-filled.
				throw e;
			}
		}

		/// <summary>
		/// This runs after the base constructor has loaded the available servers. The cluster
		/// members stored at sPath are then moved out of that list.
		/// </summary>
		public MediaServerPreferencePropertiesFrm (MediaServerPreferenceFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath ) : this (oFrame, oServerNode)
		{
			// Set before the base constructor's lists are touched again. btnOk_Click later writes
			// the changed attributes back to this same path.
			m_sCurrentPath = sPath;
			m_oContentType = weltedex.comm.ContentType.ctModify;

			try
			{
				// Each attribute below is read only when its key is present. A missing attribute
				// leaves the matching field or text box at its default.
				Hashtable htAttrs = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);

				if(htAttrs.ContainsKey("mdatTag"))
				{
					m_sCurrentPreferenceId = ((CAttribute)htAttrs["mdatTag"]).Value;
				}

				if(htAttrs.ContainsKey("cn"))
				{
					tbName.Text = ((CAttribute)htAttrs["cn"]).Value;
					m_sOldName = tbName.Text;
				}

				if(htAttrs.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)htAttrs["description"]).Value;
				}

				if(htAttrs.ContainsKey("mdatMSList"))
				{
					string sMsList = ((CAttribute)htAttrs["mdatMSList"]).Value;
					m_sOldMsList = sMsList;

					// Ids are matched in stored order, so index 0 becomes "master" in the cluster
					// list. An id with no matching server is skipped without a message.
					string[] saMsIds = m_sOldMsList.Split('&');
					// Example: a stored "4&2" with servers 2 and 4 available puts 4 in row 0 as
					// master and 2 in row 1 as slave.
					for(int i=0;i<saMsIds.Length;i++)
					{
						for(int k=0;k<m_lvMediaServer.Items.Count;k++)
						{
							MnmItem oMedisServer = (MnmItem)m_lvMediaServer.Items[k];

							if(oMedisServer.Id.CompareTo(saMsIds[i]) == 0)
							{
								// The new row copies the name and IP from the available row and
								// adds the role as the third column.
								string[] saLvItems = new string[3]
								{
									((ListViewItem)oMedisServer).SubItems[0].Text,
									((ListViewItem)oMedisServer).SubItems[1].Text,
									(i == 0) ? "master" : "slave"
								};

								// The entry is shared with the available row. The id is copied
								// separately because the constructor takes only the texts and the
								// entry.
								MnmItem oListItem = new MnmItem(saLvItems, oMedisServer.Entry);
								oListItem.Id = oMedisServer.Id;

								m_lvPref.Items.Add((ListViewItem)oListItem);
								// The server moves out of the available list, so it cannot be
								// added twice, and the save loop that unlinks servers skips it.
								m_lvMediaServer.Items.Remove((ListViewItem)oMedisServer);
								break;
							}
						}
					}
				}
				// Marks the filled cluster list as the starting state, so that an Ok without edits
				// counts as no change.
				this.m_lvPref.addedItems();
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// Searches the whole devices subtree and adds one row per result, holding the name and IP,
		/// with the entry and the server id attached.
		/// </summary>
		private void LoadMediaServerList()
		{
			try
			{
				// Only devices whose model type is 12 are listed as media servers.
				string sFilter = "(&(objectClass=apocDevice)(apatModelT=" + 12 + "))";
				// Each result is expected to be a CLdapEntry with apatTag and cn. Those two
				// lookups are not guarded, so a missing one throws and reaches the constructor.
				ArrayList alSearchResult = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_DEVICES));

				// 목록작성
				string[] sColValues = new string[2];
				string sId = "";
				string sName = "";
				string sIp = "";

				for(int i=0;i<alSearchResult.Count;i++)
				{
					CLdapEntry oLdapEntry = (CLdapEntry)alSearchResult[i];

					sId = ((CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
					
					if(oLdapEntry.Attributes.ContainsKey("apatIpAddress"))
					{
						sIp = ((CAttribute)oLdapEntry.Attributes["apatIpAddress"]).Value;
					}
					// The IPv6 address overwrites the IPv4 one. sIp is declared outside the loop,
					// so a server with neither attribute shows the previous server's address.
					if(oLdapEntry.Attributes.ContainsKey("apatIp6Address"))
					{
						sIp = ((CAttribute)oLdapEntry.Attributes["apatIp6Address"]).Value;
					}
					if(oLdapEntry.Attributes.ContainsKey("mdatProfileRef"))
					{
						// When a profile reference exists, its RDN value replaces apatTag as the
						// item id. The save loops build "apatTag=<id>" paths under the media
						// profiles path from this id.
						sId = weltedex.comm.Common.GetRdnValue(((CAttribute)oLdapEntry.Attributes["mdatProfileRef"]).Value);
					}

					sColValues[0] = sName;
					sColValues[1] = sIp;

					// The row keeps the full directory entry. miProperties_Click later opens that
					// entry's DN, and both list moves pass it on.
					MnmItem oServerItem = new MnmItem(sColValues, oLdapEntry);
					oServerItem.Id = sId;
					m_lvMediaServer.Items.Add((ListViewItem)oServerItem);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// 입력항목에 대한 입력조건을 검증한다.
		/// </summary>
		/// <returns></returns>
		private bool IsValidateInputField()
		{
			// The checks run in order, and the first failure shows a warning and returns false.
			// For example, an empty cluster with a valid name stops at the third check before the
			// directory is queried.
			if(tbName.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show(this, "Please enter to perference profile name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if(weltedex.comm.Common.IsSpecificChar(tbName.Text))
			{
				System.Windows.Forms.MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a cluster profile!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if(this.m_lvPref.Items.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show(this, "Please enter to media server groups.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The duplicate-name check runs only when the name differs from the loaded one, so
			// saving without renaming does not match the cluster against itself.
			if( m_sOldName.CompareTo(tbName.Text) != 0 )
			{
				// The search looks for the same cn under the media preference path.
				if( weltedex.comm.Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_MEDIA_PREFERENCE, "cn", tbName.Text) == true )
				{
					System.Windows.Forms.MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Validates, skips the save when nothing changed, and writes the cluster entry. It then
		/// rewrites cmatMediaClusterId on each listed server and stamps the last-modified
		/// attribute. The form closes only when every step succeeds.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidateInputField() == true)
				{												
					// When no control changed, the form just closes and writes nothing to the
					// directory.
					if(weltedex.comm.Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}

					// Collects only the cluster attributes that will be sent. In add mode it also
					// becomes the attribute set of the new entry.
					Hashtable htAttrs = new Hashtable();

					// 그룹에 포함된 서버ID
					System.Text.StringBuilder sb = new StringBuilder();

					// Server ids are joined with '&' in list order. The constructor reads the
					// first id as master, so changing the order here changes which server is
					// master. Example: ids 3, 7 and 9 are stored as "3&7&9".
					for (int i = 0; i < m_lvPref.Items.Count; i++)
					{
						if (i > 0)
						{
							sb.Append("&");
						}
						sb.Append(((MnmItem)m_lvPref.Items[i]).Id);
					}

					// In modify mode, isUpdateAttribute decides which attributes are sent, so an
					// unchanged field is left as it is.
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, m_lvPref))
					{
						htAttrs.Add("mdatMSList", new CAttribute("mdatMSList", sb.ToString(), false));
					}
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbName))
					{
						htAttrs.Add("cn", new CAttribute("cn", tbName.Text, true));
					}
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						// An empty description is only deleted on modify. On add the attribute is
						// simply left out.
						if(tbDescription.Text.Length > 0)
							htAttrs.Add("description", new CAttribute("description", tbDescription.Text, false));
						else if(m_oContentType == weltedex.comm.ContentType.ctModify)
							htAttrs.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
					}

					// Both member loops below need m_sCurrentPreferenceId, so in add mode it has
					// to be assigned in this branch first.
					if(m_oContentType == weltedex.comm.ContentType.ctAdd)
					{						
						// A new mdatTag is taken before the entry is created. The member loops
						// below store this same id on each server.
						string Id = ((DServer)m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_MEDIA_PREFERENCE), "(mdatTag=*)", "mdatTag");
						
						m_sCurrentPreferenceId = Id;
						// m_sCLI_Id is set in both add and modify mode but is not read anywhere in
						// this class.
						m_sCLI_Id = m_sCurrentPreferenceId;
						
						htAttrs.Add("mdatTag", new CAttribute("mdatTag", Id, true));

						// The new entry is named by mdatTag=Id under the media preference base and
						// receives every attribute gathered in htAttrs.
						CLdapEntry oLdapEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_MEDIA_PREFERENCE), "mdatTag", Id, "mdocMediaCluster", htAttrs);
						
						// The first column is a running number. With 5 rows already in the parent
						// list, the new row shows "6".
						string[] saListItem = new string[3]
						{
							(((ListView)m_oFrame.GetLvControl()).Items.Count + 1).ToString(),
							tbName.Text,
							tbDescription.Text
						};
						
						MnmItem oItem = new MnmItem(saListItem, oLdapEntry);
						
						((ListView)m_oFrame.GetLvControl()).Items.Add((ListViewItem)oItem);
					}
					else if(m_oContentType == weltedex.comm.ContentType.ctModify)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, htAttrs);

						// SelectedItems[0] throws when the parent list has no selection. The
						// exception goes to the catch below.
						MnmItem oItem = (MnmItem)((ListView)m_oFrame.GetLvControl()).SelectedItems[0];
						// Only the parent's name and description columns are refreshed. The member
						// list is not shown there.
						if(oItem != null)
						{
							m_sCLI_Id = ((CAttribute)oItem.Entry.Attributes["mdatTag"]).Value;
							((ListViewItem)oItem).SubItems[1].Text	= tbName.Text;
							((ListViewItem)oItem).SubItems[2].Text	= this.tbDescription.Text;
						}
					}

					// Each server not in the cluster has this cluster's id taken out of its
					// cmatMediaClusterId values, so a server removed in this edit is unlinked. In
					// add mode the id is new, so nothing matches and the attribute is only
					// rewritten.
					for(int i=0;i<m_lvMediaServer.Items.Count;i++)
					{
						// Example: id 7 becomes "apatTag=7," followed by PATH_MEDIA_PROFILES,
						// which GetSearchBaseDnText turns into the server's full DN.
						string sMedisServerId = ((MnmItem)m_lvMediaServer.Items[i]).Id;
						string sLdapPath = "apatTag=" + sMedisServerId + "," + weltedex.comm.Common.PATH_MEDIA_PROFILES;

						// A server that belongs to several clusters keeps their ids as separate
						// values of one attribute.
						Hashtable htAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText(sLdapPath));

						ArrayList alValues = new ArrayList();
						if(htAttr.ContainsKey("cmatMediaClusterId"))
						{
							alValues = ((CAttribute)htAttr["cmatMediaClusterId"]).getValues();
						}
	
						// 기존값 제거
						for(int k=alValues.Count-1; k>=0; k--)
						{
							// Every copy of the id is removed, not just the first one.
							if(alValues[k].ToString().CompareTo(m_sCurrentPreferenceId) == 0)
							{
								// The values are walked from the end, so RemoveAt shifts only
								// values that were already checked.
								alValues.RemoveAt(k);
							}
						}

						// 그룹 속성을 완벽하게 제거
						ArrayList alAttrList = new ArrayList();
						// The whole attribute is removed first and then written again from the
						// values that are left. When no values are left, the server keeps no
						// cmatMediaClusterId at all.
						alAttrList.Add("cmatMediaClusterId");
						((DServer)m_oServerNode.DS).Ldap.removeProperties(weltedex.comm.Common.GetSearchBaseDnText(sLdapPath), alAttrList);

						if(alValues.Count > 0)
						{
							// 다시 속성 재작성
							Hashtable htCluId = new Hashtable();
							htCluId.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", alValues, false));
						
							((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(weltedex.comm.Common.GetSearchBaseDnText(sLdapPath), htCluId);
						}
					}
					
					// The cluster id is appended to every member's existing values when it is not
					// already there.
					for(int i=0;i<this.m_lvPref.Items.Count;i++)
					{
						// Uses the same DN rule as the loop above, but for the servers now in the
						// cluster.
						string sMedisServerId = ((MnmItem)m_lvPref.Items[i]).Id;
						string sLdapPath = "apatTag=" + sMedisServerId + "," + weltedex.comm.Common.PATH_MEDIA_PROFILES;

						Hashtable htAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty(weltedex.comm.Common.GetSearchBaseDnText(sLdapPath));

						ArrayList alValues = new ArrayList();
						if(htAttr.ContainsKey("cmatMediaClusterId"))
						{
							alValues = ((CAttribute)htAttr["cmatMediaClusterId"]).getValues();
						}		

						// The check keeps a server that was already linked from getting the id a
						// second time, so a repeated save does not grow the list.
						bool bHasId = false;
						for(int k=0; k<alValues.Count; k++)
						{
							if(alValues[k].ToString().CompareTo(this.m_sCurrentPreferenceId) == 0)
							{
								bHasId = true;
								break;
							}
						}
						if(bHasId == false)
							alValues.Add(this.m_sCurrentPreferenceId);

						Hashtable htCluId = new Hashtable();
						htCluId.Add("cmatMediaClusterId", new CAttribute("cmatMediaClusterId", alValues, false));
						
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(weltedex.comm.Common.GetSearchBaseDnText(sLdapPath), htCluId);
					}

					// Runs once, after every server write, so the stamp on the preference path
					// marks the end of the whole save.
					weltedex.comm.Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.GetSearchBaseDnText(weltedex.comm.Common.PATH_MEDIA_PREFERENCE));
					Close();
				}
			}
			catch(Exception ex)
			{
				// The form is not closed here, so the user's edits remain in the dialog after a
				// failure.
				System.Windows.Forms.MessageBox.Show(ex.Message);
				// Any directory failure is shown to the user and then passed to TimeoutRestart
				// with the message.
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Moves the first selected row up by one and keeps it selected. Example: the row at index
		/// 2 moves to index 1, and a row already at index 0 does not move.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			if(m_lvPref.SelectedItems.Count > 0)
			{
				int nRow = m_lvPref.SelectedIndices[0];
				if(nRow > 0)
				{
					ListViewItem selItem = m_lvPref.SelectedItems[0];
					// Removing the row first means the later insert at nRow-1 puts it directly
					// above its old neighbour.
					selItem.Remove();
					m_lvPref.Items.Insert(nRow-1, selItem);
					m_lvPref.Items[nRow-1] = selItem;
					m_lvPref.Items[nRow-1].Selected = true;
				}
			}

			// Row 0 is always master and every other row is slave. Each handler that changes the
			// list redoes this labeling.
			for(int i=0;i<m_lvPref.Items.Count;i++)
			{
				MnmItem oListItem = (MnmItem)m_lvPref.Items[i];

				if(i == 0)
				{
					((ListViewItem)oListItem).SubItems[2].Text	= "master";
				}
				else
				{
					((ListViewItem)oListItem).SubItems[2].Text	= "slave";
				}
			}
		}

		/// <summary>
		/// Moves the first selected row down by one. The last row does not move, because the index
		/// must be below Count-1.
		/// </summary>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			if(m_lvPref.SelectedItems.Count > 0)
			{
				int nRow = m_lvPref.SelectedIndices[0];
				if(m_lvPref.SelectedIndices[0] < m_lvPref.Items.Count -1)
				{
					ListViewItem selItem = m_lvPref.SelectedItems[0];
					selItem.Remove();
					m_lvPref.Items.Insert(nRow+1, selItem);
					m_lvPref.Items[nRow+1] = selItem;
					m_lvPref.Items[nRow+1].Selected = true;
				}
			}

			for(int i=0;i<m_lvPref.Items.Count;i++)
			{
				MnmItem oListItem = (MnmItem)m_lvPref.Items[i];

				if(i == 0)
				{
					((ListViewItem)oListItem).SubItems[2].Text	= "master";
				}
				else
				{
					((ListViewItem)oListItem).SubItems[2].Text	= "slave";
				}
			}
		}

		/// <summary>
		/// Moves each selected available server into the cluster list and warns for any server
		/// whose name is already there.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(m_lvMediaServer.SelectedItems.Count > 0)
			{
				string[] saLvItems = new string[3];

				ListViewItem[] aSelected = new ListViewItem[m_lvMediaServer.SelectedItems.Count];
				// The selection is copied to an array first, because removing rows from
				// m_lvMediaServer inside the loop changes SelectedItems.
				m_lvMediaServer.SelectedItems.CopyTo(aSelected, 0);

				for(int k=0;k<aSelected.Length;k++)
				{
					bool bFound = false;
					MnmItem oMedisServer = (MnmItem)aSelected[k];
					for(int i=0;i<m_lvPref.Items.Count;i++)
					{
						// A server counts as already added when its display name matches, not its
						// id.
						if(((ListViewItem)oMedisServer).Text.CompareTo(m_lvPref.Items[i].Text) == 0)
						{
							bFound = true;
							break;
						}
					}

					if(bFound == false)
					{
						saLvItems[0] = ((ListViewItem)oMedisServer).Text;
						saLvItems[1] = ((ListViewItem)oMedisServer).SubItems[1].Text;
						// This first label uses k, the position in the selection, but the loop
						// below relabels every row by its position in the list.
						saLvItems[2] = (k == 0) ? "master" : "slave";

						MnmItem oListItem = new MnmItem(saLvItems, oMedisServer.Entry);
						oListItem.Id = oMedisServer.Id;

						m_lvPref.Items.Add((ListViewItem)oListItem);
						// Takes the server out of the available list, so the save loop that
						// unlinks servers does not strip it of this cluster's id.
						m_lvMediaServer.Items.Remove((ListViewItem)oMedisServer);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(this, "Already added media server", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}			

				// Labels are redone because a new selection may hold a server that was already in
				// the cluster.
				for(int i=0;i<m_lvPref.Items.Count;i++)
				{
					MnmItem oListItem = (MnmItem)m_lvPref.Items[i];

					if(i == 0)
					{
						((ListViewItem)oListItem).SubItems[2].Text	= "master";
					}
					else
					{
						((ListViewItem)oListItem).SubItems[2].Text	= "slave";
					}
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this, "Select media servers.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}		
		}

		/// <summary>
		/// Returns each selected cluster row to the available list. On the next save, that server
		/// is then unlinked from this cluster.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(m_lvPref.SelectedItems.Count > 0)
			{
				// The returned item has only name and IP, matching the two columns of the
				// available list.
				string[] saLvItems = new string[2];
				// Removing an item takes it out of SelectedItems, so taking element 0 each time
				// empties the selection and the loop ends.
				while(m_lvPref.SelectedItems.Count != 0)
				{
					MnmItem oPrfrenceServer = (MnmItem)m_lvPref.SelectedItems[0];

					if(oPrfrenceServer != null)
					{
						saLvItems[0] = ((ListViewItem)oPrfrenceServer).Text;
						saLvItems[1] = ((ListViewItem)oPrfrenceServer).SubItems[1].Text;

						// A new row is built rather than moving the old one, because the available
						// list has only two columns.
						MnmItem oListItem = new MnmItem(saLvItems, oPrfrenceServer.Entry);
						oListItem.Id = oPrfrenceServer.Id;
						
						m_lvMediaServer.Items.Add((ListViewItem)oListItem);
						m_lvPref.Items.Remove((ListViewItem)oPrfrenceServer);
					}
				}

				// Removing the master promotes the next row. Example: deleting row 0 of three rows
				// leaves the former row 1 as master.
				for(int i=0;i<m_lvPref.Items.Count;i++)
				{
					MnmItem oListItem = (MnmItem)m_lvPref.Items[i];

					if(i == 0)
					{
						((ListViewItem)oListItem).SubItems[2].Text	= "master";
					}
					else
					{
						((ListViewItem)oListItem).SubItems[2].Text	= "slave";
					}
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(this, "Select group list.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}	
		}

		/// <summary>
		/// Opens the server properties dialog for the selected server's directory entry.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			MnmItem oItem = null;

			// When the available list has focus, its selection is used; otherwise the cluster
			// list's is. The menu is enabled from m_lvPref_MouseDown only.
			if(this.m_lvMediaServer.Focused == true)
			{
				oItem = (MnmItem)m_lvMediaServer.SelectedItems[0];
			}
			else
			{
				oItem = (MnmItem)m_lvPref.SelectedItems[0];
			}

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// The dialog is modal, so this form waits until it closes.
				ServerPropertiesFrm oFrame = new ServerPropertiesFrm(m_oServerNode, oItem.Entry.getDn());
				oFrame.ShowDialog(this);
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				// The cursor is reset in finally, so it returns to normal after either a close or
				// a failure.
				this.Cursor = Cursors.Default;
			}
		}

		private void m_lvPref_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any exception here, such as a row that is not an MnmItem, is ignored, and the menu
			// keeps its previous enabled state.
			try
			{
				// A click on empty space returns null, which disables Properties.
				MnmItem oItem = (MnmItem)((ListView)sender).GetItemAt(e.X, e.Y);
				if(oItem != null)
				{
					this.miProperties.Enabled = true;
				}
				else
				{
					this.miProperties.Enabled = false;
				}	
			}
			catch(Exception)
			{
			}
		}

		private void m_lvPref_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
