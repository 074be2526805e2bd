/*
 * Edits one preference profile, which is an ordered list of call manager devices with a name and a
 * description, and stores it as a directory entry. The base constructor fills the left list with
 * every matching device from the directory. The edit constructor then reads the stored profile and
 * moves its members into the right list in stored order. The user moves devices between the two
 * lists and reorders the right one, and Ok validates the input and gathers attributes for the
 * controls that changed. It then creates or updates the entry, refreshes the parent form's list,
 * and in modify mode sends an update notification when the member list differs from the loaded
 * one. m_oContentType selects add or modify, and m_sOldName and m_sOldCmList hold the loaded
 * values that the save path compares against.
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
using weltedex.ui.device.prop;
using weltedex.share.control;

namespace weltedex.ui.services.cm.devices.prop
{
	public class PreferenceProfilePropertiesFrm : System.Windows.Forms.Form
	{
		#region field member
		/// <summary>
		/// Server node whose DS is cast to DServer for every directory call, for the IP version
		/// check and for notifications.
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbClusterProfile;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader m_ColCmName;
		private System.Windows.Forms.ColumnHeader m_ColCmIP;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private weltedex.share.control.CListView m_lvCm;
		private weltedex.share.control.CListView m_lvClusterCm;
		private System.Windows.Forms.ContextMenu cmCallManager;
		private System.Windows.Forms.MenuItem miProperties;
		private RibbonStyle.RibbonMenuButton btnAdd;
		private RibbonStyle.RibbonMenuButton btnDelete;
		private RibbonStyle.RibbonMenuButton btnDown;
		private RibbonStyle.RibbonMenuButton btnUp;
		/// <summary>
		/// Parent form whose list view gets a new row on add, or has its selected row rewritten on
		/// modify.
		/// </summary>
		private CallManagerPreferenceFrm m_oFrame = null;
		/// <summary>
		/// Starts as add and is switched to modify only by the edit constructor. It decides between
		/// create and update on save, and it is passed to every isUpdateAttribute check.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// Directory path of the profile being edited; it stays empty in add mode and is the target
		/// of setPropertyMultiValue on modify.
		/// </summary>
		private string m_sCurrentPath = "";		
		/// <summary>
		/// cmatTag of the edited profile, appended to the notification path; it stays empty if the
		/// entry has no cmatTag.
		/// </summary>
		private string m_sCurrentPreferenceId = "";		
		/// <summary>
		/// Raw cmatCmList as loaded, compared against the newly joined ID list to decide whether to
		/// notify.
		/// </summary>
		private string m_sOldCmList = "";
		/// <summary>
		/// cn as loaded. Because it is empty in add mode, the duplicate-name check always runs for
		/// a new profile.
		/// </summary>
		private string m_sOldName = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		
		#region create or dispose method
		/// <summary>
		/// Add-mode constructor. The member list is still empty when addedItems runs here.
		/// </summary>
		public PreferenceProfilePropertiesFrm(CallManagerPreferenceFrm oFrame, MenuNode oServerNode)
		{
			try
			{
				m_oFrame = oFrame;
				m_oServerNode = oServerNode;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				// InitializeComponent has to run first, because it creates m_lvCm, which
				// LoadCmProfileList fills.
				LoadCmProfileList();
				m_lvClusterCm.addedItems();
			}
			catch(Exception e)
			{								
				throw e;
			}
		}

		/// <summary>
		/// The edit constructor runs the base constructor first, so the available list is already
		/// filled before the stored members are moved across from it.
		/// </summary>
		public PreferenceProfilePropertiesFrm(CallManagerPreferenceFrm oFrame, MenuNode oServerNode, string sPath) 
            : this(oFrame, oServerNode)
		{					
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;

			try
			{
				// Attributes come back keyed by name, and each value is a CAttribute. Any key that
				// is missing leaves the matching control or field at its default.
				Hashtable oAttributes = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);				

				if(oAttributes.ContainsKey("cn") == true)
				{
					this.tbClusterProfile.Text = ((CAttribute)oAttributes["cn"]).Value;
					m_sOldName = this.tbClusterProfile.Text;
				}

				if(oAttributes.ContainsKey("cmatCmList") == true)
				{
					string sTmp = ((CAttribute)oAttributes["cmatCmList"]).Value;
					m_sOldCmList = sTmp;

					// The stored attribute is an '&'-separated list of call manager IDs in
					// preference order, for example "3&1&7". Walking it in stored order rebuilds
					// the right-hand list in that same order.
					string[] strlist = sTmp.Split(new Char[] {'&'});					
					
					for(int lp = 0; lp < strlist.Length; lp++)
					{
						for(int lp1 = 0; lp1 < m_lvCm.Items.Count; lp1++)
						{
							MnmItem item = (MnmItem)m_lvCm.Items[lp1];

							// IDs match when CompareTo returns zero, so a stored "3" matches only
							// an item whose Id is the string "3".
							if((item.Id).CompareTo(strlist[lp]) == 0)
							{
								// A new item is built from the name and address text. Entry and Id
								// are carried over so that saving and the Properties dialog still
								// work on it.
								string[] item_temp = {item.SubItems[0].Text, item.SubItems[1].Text};
								MnmItem value = new MnmItem(item_temp, item.Entry);
								value.Id = item.Id;
								this.m_lvClusterCm.Items.Add(value);

								// The matched item moves out of the available list, so each call
								// manager appears in only one of the two lists. IDs with no match
								// in the available list are skipped silently.
								m_lvCm.Items.Remove(item);
								// The break leaves the inner loop right after the removal, so the
								// shifted indexes of m_lvCm are never walked.
								break;
							}
						}
					}
				}

				if(oAttributes.ContainsKey("cmatTag") == true)
				{
					m_sCurrentPreferenceId = ((CAttribute)oAttributes["cmatTag"]).Value;
				}

				if(oAttributes.ContainsKey("description") == true)
				{
					this.tbDescription.Text = ((CAttribute)oAttributes["description"]).Value;
				}

				// This runs again after the stored members are loaded. Whatever addedItems records
				// here becomes the state that the save path compares against.
				m_lvClusterCm.addedItems();
			}
			catch(Exception e)
			{				
				throw e;
			}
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbClusterProfile = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.m_lvCm = new weltedex.share.control.CListView();
			this.m_ColCmName = new System.Windows.Forms.ColumnHeader();
			this.m_ColCmIP = new System.Windows.Forms.ColumnHeader();
			this.cmCallManager = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.m_lvClusterCm = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Preference Profile Name";
			// 
			// tbClusterProfile
			// 
			this.tbClusterProfile.Location = new System.Drawing.Point(176, 24);
			this.tbClusterProfile.Name = "tbClusterProfile";
			this.tbClusterProfile.Size = new System.Drawing.Size(288, 21);
			this.tbClusterProfile.TabIndex = 1;
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(176, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(288, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Description";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(168, 272);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(248, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(264, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 23);
			this.label3.TabIndex = 7;
			this.label3.Text = "Call Manager Preference";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 12);
			this.label4.TabIndex = 11;
			this.label4.Text = "Call Managers";
			// 
			// m_lvCm
			// 
			this.m_lvCm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.m_ColCmName,
																					 this.m_ColCmIP});
			this.m_lvCm.ContextMenu = this.cmCallManager;
			this.m_lvCm.FullRowSelect = true;
			this.m_lvCm.GridLines = true;
			this.m_lvCm.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_lvCm.Location = new System.Drawing.Point(24, 120);
			this.m_lvCm.Name = "m_lvCm";
			this.m_lvCm.Size = new System.Drawing.Size(200, 128);
			this.m_lvCm.TabIndex = 14;
			this.m_lvCm.UseCompatibleStateImageBehavior = false;
			this.m_lvCm.View = System.Windows.Forms.View.Details;
			this.m_lvCm.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			this.m_lvCm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvClusterCm_MouseDown);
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
			// cmCallManager
			// 
			this.cmCallManager.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.miProperties});
			// 
			// miProperties
			// 
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// m_lvClusterCm
			// 
			this.m_lvClusterCm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1,
																							this.columnHeader2});
			this.m_lvClusterCm.ContextMenu = this.cmCallManager;
			this.m_lvClusterCm.FullRowSelect = true;
			this.m_lvClusterCm.GridLines = true;
			this.m_lvClusterCm.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_lvClusterCm.Location = new System.Drawing.Point(264, 120);
			this.m_lvClusterCm.Name = "m_lvClusterCm";
			this.m_lvClusterCm.Size = new System.Drawing.Size(200, 128);
			this.m_lvClusterCm.TabIndex = 15;
			this.m_lvClusterCm.UseCompatibleStateImageBehavior = false;
			this.m_lvClusterCm.View = System.Windows.Forms.View.Details;
			this.m_lvClusterCm.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			this.m_lvClusterCm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvClusterCm_MouseDown);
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
			// btnAdd
			// 
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.left;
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
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.none;
			this.btnAdd.Image = ((System.Drawing.Image)(Properties.Resources.forward));
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.middle;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(233, 164);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 37;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.left;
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
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.none;
			this.btnDelete.Image = ((System.Drawing.Image)(Properties.Resources.back));
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.middle;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(233, 187);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 36;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.left;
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
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.none;
			this.btnDown.Image = ((System.Drawing.Image)(Properties.Resources.down));
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.middle;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(442, 97);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 39;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.left;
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
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.none;
			this.btnUp.Image = ((System.Drawing.Image)(Properties.Resources.go_up));
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.middle;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(418, 97);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 38;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// PreferenceProfilePropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(490, 312);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.m_lvClusterCm);
			this.Controls.Add(this.m_lvCm);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbClusterProfile);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferenceProfilePropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preference Profile Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Call Manager 목록을 가져온다.
		/// </summary>
		private void LoadCmProfileList()
		{
			try
			{
				// Selects entries of class cmocDevice whose apatModelT is 1 anywhere under the
				// devices path.
				string sFilter = "(&(apatModelT=1)(objectClass=cmocDevice))";
				ArrayList oEntries = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
				string[] sItem = new string[2];

				string sUid = "";
				string sName = "";	

				for(int lp = 0; lp < oEntries.Count; lp++)
				{					
					CLdapEntry oEntry = (CLdapEntry)oEntries[lp];

					// Each returned entry is expected to carry both apatTag and cn. If either is
					// missing, reading Value throws, and the whole load, and with it the
					// constructor, fails.
					sUid = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					sName = ((CAttribute)oEntry.Attributes["cn"]).Value;					

					StringBuilder oBuilder = new StringBuilder();
					// The addresses of every domain entry are appended with no separator. Whether
					// the IPv6 or IPv4 key is read depends on the server's IP version.
					if(oEntry.Attributes.ContainsKey("apatNetDomain") == true)
					{
						ArrayList oDomainList = ((CAttribute)oEntry.Attributes["apatNetDomain"]).getValues();
						for(int lp1 = 0; lp1 < oDomainList.Count; lp1++)
						{
							CAttributeToken oToken = new CAttributeToken(oDomainList[lp1].ToString());
							if(((DServer)m_oServerNode.DS).IpVersion == weltedex.comm.DServer.IP_IPv6)
							{
								if(oToken.Name.ContainsKey("ip6") == true)
								{
									oBuilder.Append(oToken.Name["ip6"].ToString());
								}
							}
							else
							{
								if(oToken.Name.ContainsKey("ip") == true)
								{
									oBuilder.Append(oToken.Name["ip"].ToString());
								}
							}
						}
					}
					// When a profile reference is present, its RDN value replaces apatTag as the
					// item ID. That ID is the one written into the profile's list and matched on
					// load.
					if(oEntry.Attributes.ContainsKey("cmatCmProfileRef") == true)
					{
						sUid = Common.GetRdnValue(((CAttribute)oEntry.Attributes["cmatCmProfileRef"]).Value);
					}

					// Name and joined addresses fill the two columns. The entry is kept so that
					// miProperties_Click can take its DN.
					sItem[0] = sName;
					sItem[1] = oBuilder.ToString();
					MnmItem item = new MnmItem(sItem, oEntry);
					item.Id = sUid;
					this.m_lvCm.Items.Add(item);
				}
			}
			catch(Exception e)
			{				
				throw e;
			}
		}

		/// <summary>
		/// 입력폼을 검증한다.
		/// </summary>
		/// <returns></returns>
		private bool IsValidateInputField()
		{
			// Checks run in order and stop at the first failure, so the user sees only one warning
			// at a time.
			if(tbClusterProfile.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to perference profile name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(Common.IsSpecificChar(tbClusterProfile.Text) == true)
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a cluster profile!",
					"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(m_lvClusterCm.Items.Count < 1)
			{
				MessageBox.Show(this, "Please enter to call manager groups.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if((m_sOldName.CompareTo(tbClusterProfile.Text) != 0) && (Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_PREFERENCE_PROFILES, "cn", tbClusterProfile.Text) == true))
			{
				// Reached only when the name differs from the loaded one and already exists under
				// the profiles path. Focus returns to the name box.
				MessageBox.Show(this, "Already exist same name '" + tbClusterProfile.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbClusterProfile.Focus();
				return false;
			}
			else return true;
		}
		
		/// <summary>
		/// Properties창에서 Ok버튼을 누르면 처리된다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, System.EventArgs e)
		{	
			try
			{
				// A failed validation leaves the dialog open with its current input.
				if(IsValidateInputField() == false)
				{
					return;
				}
				
				// If no control has changed, the dialog closes without writing anything or sending
				// a notification.
				if(Common.isChangedControl(this) == false) 
				{
					Close();
					return;
				}

				// Each attribute is added only when Common.isUpdateAttribute approves it for the
				// current mode and control. An untouched control therefore leaves its attribute
				// out of the write.
				Hashtable oAttributes = new Hashtable();
				
				StringBuilder oCmList = new StringBuilder();
				if(Common.isUpdateAttribute(m_oContentType, m_lvClusterCm) == true)
				{					
					for(int lp = 0; lp < m_lvClusterCm.Items.Count; lp++)
					{
						// The separator goes only between IDs, for example "3&1&7", matching the
						// split done on load.
						if(lp > 0)
						{
							oCmList.Append("&");
						}
						oCmList.Append(((MnmItem)m_lvClusterCm.Items[lp]).Id);
					}
					oAttributes.Add("cmatCmList", new CAttribute("cmatCmList", oCmList.ToString(), false));
				}

				if(Common.isUpdateAttribute(m_oContentType, this.tbClusterProfile) == true)
				{
					oAttributes.Add("cn", new CAttribute("cn", this.tbClusterProfile.Text, true));
				}

				if(Common.isUpdateAttribute(m_oContentType, this.tbDescription) == true)
				{
					// An empty description is left out when adding. When modifying, it is sent as
					// a delete so that the stored description is removed.
					if(tbDescription.Text.Length > 0)
					{
						oAttributes.Add("description", new CAttribute("description", this.tbDescription.Text, false));
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						oAttributes.Add("description", new CAttribute("description", ldap.LdapModificationType.amtDelete));
					}
				}

				if(m_oContentType == ContentType.ctAdd)
				{
					// A new cmatTag value is obtained from the existing profiles. It serves as
					// both the naming attribute and the ID used in the update notification.
					string sUid = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_PREFERENCE_PROFILES, "(cmatTag=*)", "cmatTag");
					// The same value is used as the naming attribute in createCommonEntry and
					// stored as cmatTag.
					oAttributes.Add("cmatTag", new CAttribute("cmatTag", sUid, true));

					CLdapEntry oNewEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PREFERENCE_PROFILES, "cmatTag", sUid, "cmocPrefProfile", oAttributes);
					
					// 리스트에 삽입
					string[] sItem = { (m_oFrame.GetLvControl().Items.Count + 1).ToString(), tbClusterProfile.Text, tbDescription.Text};
					MnmItem oItem = new MnmItem(sItem, oNewEntry);					
					m_oFrame.GetLvControl().Items.Add(oItem);					
				}
				else if(m_oContentType == ContentType.ctModify)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oAttributes);
													

					// This assumes the parent list still has the edited row selected.
					MnmItem oItem = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];

					if(oItem != null)
					{
						// Columns 1 and 2 hold the name and the description, matching the layout
						// of rows built in add mode.
						oItem.SubItems[1].Text = this.tbClusterProfile.Text;
						oItem.SubItems[2].Text = this.tbDescription.Text;				
					}		
					
					// The stored list is compared with the '&'-joined IDs built above, so a pure
					// reordering also counts as a change. If the list attribute was not marked for
					// update, oCmList stays empty and differs from any non-empty old list.
					if(this.m_sOldCmList.CompareTo(oCmList.ToString()) != 0)
					{
						try
						{
							// A failed notification only shows a warning. The directory write has
							// already happened, and the dialog still closes.
							Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/preference/update/" + m_sCurrentPreferenceId);
						}
						catch(Exception ey)
						{
							MessageBox.Show(this, ey.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}

				// This runs for both add and modify so the profiles container's last-modified
				// marker reflects the change.
				Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_PREFERENCE_PROFILES);

				Close();
			}
			catch(Exception ex)
			{
				// On any error the dialog stays open. The message is shown and then passed to
				// TimeoutRestart together with the server node.
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		/// <summary>
		/// Properties창에서 Cancel버튼을 누르면 처리된다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 리스트에서 아이템을 상단으로 이동시킴.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUp_Click(object sender, System.EventArgs e)
		{	
			if(m_lvClusterCm.SelectedItems.Count > 0)
			{
				// Example: the selected item at index 2 is removed, inserted at index 1 and
				// selected again there.
				int index = m_lvClusterCm.SelectedIndices[0];

				if(index > 0)
				{
					ListViewItem item = this.m_lvClusterCm.SelectedItems[0];
					// The item is removed and then inserted one slot higher. Only the first
					// selected item moves, and the top row stays where it is.
					item.Remove();
					this.m_lvClusterCm.Items.Insert(index - 1, item);	
					this.m_lvClusterCm.Items[index - 1].Selected = true;	
				}
			}
		}

		/// <summary>
		/// 리스트에서 아이템을 하단으로 이동시킴.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			if(this.m_lvClusterCm.SelectedItems.Count > 0)
			{
				// Example: with three items, index 1 moves to index 2, while index 2 is the last
				// row and stays where it is.
				int index = m_lvClusterCm.SelectedIndices[0];
				// The last row cannot move down any further.
				if(m_lvClusterCm.SelectedIndices[0] < this.m_lvClusterCm.Items.Count - 1)
				{
					ListViewItem item = this.m_lvClusterCm.SelectedItems[0];
					item.Remove();
					this.m_lvClusterCm.Items.Insert(index + 1, item);	
					this.m_lvClusterCm.Items[index + 1].Selected = true;	
				}
			}
		}

		/// <summary>
		/// Registered> > 버튼을 클릭하면 처리된다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(m_lvCm.SelectedItems.Count > 0)
			{
				string[] sItem = new string[2];
				// Removing an item from m_lvCm also drops it from SelectedItems, so lp-- reads the
				// same position again. With A and B selected, A moves, lp returns to 0 and B is
				// then at 0. A duplicate stays selected, and lp moves past it.
				for(int lp = 0; lp < m_lvCm.SelectedItems.Count; lp++)
				{
					bool bFlag = false;
					MnmItem item = (MnmItem)m_lvCm.SelectedItems[lp];					
					
					for(int lp1 = 0; lp1 < m_lvClusterCm.Items.Count; lp1++)
					{
						// Duplicates are detected by display text (the name), not by ID.
						if(item.Text.CompareTo(m_lvClusterCm.Items[lp1].Text) == 0)
						{
							bFlag = true;
							break;							
						}
					}

					if(bFlag == false)
					{
						sItem[0] = item.Text;
						sItem[1] = item.SubItems[1].Text;
						// The copy keeps Entry and Id, so the ID written on save is the same one
						// that was loaded.
						MnmItem value = new MnmItem(sItem, item.Entry);
						value.Id = item.Id;
						this.m_lvClusterCm.Items.Add(value);

						m_lvCm.Items.Remove(item);
						lp--;
					}
					else
					{
						MessageBox.Show(this, "Already added call manager", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			else
			{
				MessageBox.Show(this, "Select call managers.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}			
		}

		/// <summary>
		/// Members List>> 버튼을 클릭하면 처리된다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(m_lvClusterCm.SelectedItems.Count > 0)
			{
				string[] sItem = new string[2];
				// Taking SelectedItems[0] repeatedly works because each removal drops that item
				// from the selection, so the loop drains all selected items.
				while(this.m_lvClusterCm.SelectedItems.Count != 0)
				{
					MnmItem item = (MnmItem)m_lvClusterCm.SelectedItems[0];					
					if(item != null)
					{
						sItem[0] = item.SubItems[0].Text;
						sItem[1] = item.SubItems[1].Text;
						MnmItem value = new MnmItem(sItem, item.Entry);
						value.Id = item.Id;
						// The item returns to the end of the available list, not to the place it
						// had before.
						this.m_lvCm.Items.Add(value);						

						m_lvClusterCm.Items.Remove(item);
					}
				}
			}
			else
			{
				MessageBox.Show(this, "Select group list.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Call Manager의 Properties를 띄운다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			MnmItem oItem = null;

			// The source list is chosen by focus, falling back to the member list. Whether a
			// selection exists is not checked here.
			if(this.m_lvCm.Focused == true)
			{
				// If no item is selected in the chosen list, SelectedItems[0] throws before the
				// try block.
				oItem = (MnmItem)m_lvCm.SelectedItems[0];
			}
			else
			{
				oItem = (MnmItem)m_lvClusterCm.SelectedItems[0];
			}

			try
			{
				Cursor = Cursors.WaitCursor;
				// The device's DN opens the server properties dialog in call manager mode. The
				// cursor is reset in finally, even when the dialog fails.
				ServerPropertiesFrm frame = new ServerPropertiesFrm(this.m_oServerNode, oItem.Entry.getDn(), weltedex.comm.ModelType.mtCallManager);
				frame.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Shared MouseDown handler for both lists. It runs before the context menu opens, so the
		/// Enabled state is set by the time the menu is shown.
		/// </summary>
		private void m_lvClusterCm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// The Properties menu entry is enabled only when the click lands on an item in
				// whichever list raised the event.
				MnmItem oItem = (MnmItem)((CListView)sender).GetItemAt(e.X, e.Y);		
				if(oItem != null)
				{
					this.miProperties.Enabled = true;
				}
				else
				{
					this.miProperties.Enabled = false;
				}
			}
			catch(Exception){}
		}
	}
}
