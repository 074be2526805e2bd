/*
 * A Windows Forms dialog that adds or edits an organizational unit in an LDAP directory reached
 * through the server node's DServer, and lets the user reorder that unit's child entries. The
 * three-argument constructor sets up an add dialog. The four-argument constructor chains to it,
 * switches to modify mode, reads the unit's name and description, and fills the order list from
 * its children. On Ok, add mode creates an OU entry and appends a row to the parent frame's list.
 * Modify mode writes changed attributes, refreshes the frame's selected row and rewrites
 * apatDisplayOrder on every child when the shown order differs from the stored one.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.comm;
using weltedex.ldap;
using Npgsql;

namespace weltedex.ui.services.messenger.prop
{
	public class PublicOrganizationPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every LDAP call casts this node's DS to DServer, so the node must be non-null and hold a
		/// DServer.
		/// </summary>
		private MenuNode      m_oServerNode = null;

		private System.Windows.Forms.Label lbName;
		private weltedex.share.control.CTextBox tbOrganizationName;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CListView lvOrgOrder;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ImageList imageList;
		private RibbonStyle.RibbonMenuButton btnDown;
		private RibbonStyle.RibbonMenuButton btnUp;

		/// <summary>
		/// In modify mode a null frame makes the description read-only and skips refreshing the
		/// frame's row.
		/// </summary>
		private PublicCommonDirectoryFrm m_oFrame      = null;
		/// <summary>
		/// Only the four-argument constructor changes this to ctModify; the three-argument path
		/// stays in add mode.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;

		/// <summary>
		/// DN of the unit being edited; it is set only in modify mode and is the target of
		/// setPropertyMultiValue.
		/// </summary>
		private string m_sCurrentOrgDnPath = "";
		/// <summary>
		/// Parent DN under which add mode creates the new OU entry.
		/// </summary>
		private string m_sCurrentDnPath = "";

		private System.ComponentModel.IContainer components;

		public PublicOrganizationPropertiesFrm(PublicCommonDirectoryFrm oFrame, MenuNode oServerNode, string sCurrentDnPath)
		{
			//
			// Required for Windows Form Designer support
			//
			m_oFrame   = oFrame;
			
			m_oServerNode = oServerNode;
			m_sCurrentDnPath = sCurrentDnPath;
			InitializeComponent();
			lvOrgOrder.addedItems();
		}

		public PublicOrganizationPropertiesFrm(PublicCommonDirectoryFrm oFrame, MenuNode oServerNode, string sCurrentDnPath, string sCurrentOrgDnPath) : this(oFrame, oServerNode, sCurrentDnPath)
		{
			m_oContentType = ContentType.ctModify;
			m_sCurrentOrgDnPath = sCurrentOrgDnPath;
			if( oFrame == null )
			{
				tbDescription.ReadOnly = true;
			}
			try
			{
				// st takes precedence over ou for the shown name. If neither key exists, the
				// Hashtable indexer yields null and the cast dereference throws, which the catch
				// reports in a message box.
				Hashtable oAttr = ((DServer)m_oServerNode.DS).Ldap.getProperty( sCurrentOrgDnPath );
				
				// 조직도명.
				if( oAttr.ContainsKey("st") )
				{
					tbOrganizationName.Text    = ((CAttribute)oAttr["st"]).Value;
				}
				else
				{
					tbOrganizationName.Text    = ((CAttribute)oAttr["ou"]).Value;
				}

				// Description.
				if( oAttr.ContainsKey("description") )
				{
					tbDescription.Text    = ((CAttribute)oAttr["description"]).Value;
				}
			}
			catch(Exception oExcep)
			{
				DebugView.Debug.println(oExcep.ToString());
				MessageBox.Show(this, oExcep.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// This sits outside the try, so children are listed even when reading the unit's own
			// attributes failed.
			LoadSubPublicUserList(m_sCurrentOrgDnPath);
			// Runs again here so it sees the list after LoadSubPublicUserList has filled it.
			lvOrgOrder.addedItems();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublicOrganizationPropertiesFrm));
			this.lbName = new System.Windows.Forms.Label();
			this.tbOrganizationName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvOrgOrder = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbName
			// 
			this.lbName.AutoSize = true;
			this.lbName.Location = new System.Drawing.Point(16, 24);
			this.lbName.Name = "lbName";
			this.lbName.Size = new System.Drawing.Size(114, 12);
			this.lbName.TabIndex = 0;
			this.lbName.Text = "Organization Name";
			// 
			// tbOrganizationName
			// 
			this.tbOrganizationName.Location = new System.Drawing.Point(144, 16);
			this.tbOrganizationName.Name = "tbOrganizationName";
			this.tbOrganizationName.Size = new System.Drawing.Size(208, 21);
			this.tbOrganizationName.TabIndex = 1;
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(144, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(208, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// lbDescription
			// 
			this.lbDescription.AutoSize = true;
			this.lbDescription.Location = new System.Drawing.Point(16, 48);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(68, 12);
			this.lbDescription.TabIndex = 2;
			this.lbDescription.Text = "Description";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(104, 363);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 363);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.btnDown);
			this.groupBox1.Controls.Add(this.btnUp);
			this.groupBox1.Controls.Add(this.lvOrgOrder);
			this.groupBox1.Location = new System.Drawing.Point(16, 80);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(338, 273);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Adjust Organization Order";
			// 
			// lvOrgOrder
			// 
			this.lvOrgOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvOrgOrder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvOrgOrder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chName,
																						  this.chType});
			this.lvOrgOrder.FullRowSelect = true;
			this.lvOrgOrder.GridLines = true;
			this.lvOrgOrder.Location = new System.Drawing.Point(8, 37);
			this.lvOrgOrder.Name = "lvOrgOrder";
			this.lvOrgOrder.Size = new System.Drawing.Size(320, 228);
			this.lvOrgOrder.SmallImageList = this.imageList;
			this.lvOrgOrder.TabIndex = 6;
			this.lvOrgOrder.UseCompatibleStateImageBehavior = false;
			this.lvOrgOrder.View = System.Windows.Forms.View.Details;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 171;
			// 
			// chType
			// 
			this.chType.Text = "Type";
			this.chType.Width = 122;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Invisible;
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
			this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Clear;
			this.btnDown.Image = global::Properties.Resources.down;
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Near;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(306, 12);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Auto;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 49;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Invisible;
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
			this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Clear;
			this.btnUp.Image = global::Properties.Resources.go_up;
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Near;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(282, 12);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Auto;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 48;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// PublicOrganizationPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 400);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.tbOrganizationName);
			this.Controls.Add(this.lbName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "PublicOrganizationPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Public Organization Properties";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Lists every entry returned by an (objectClass=*) search under sDnPath. Entries are
		/// ordered first by the numeric run 1..N of apatDisplayOrder, then by leftover numbered
		/// entries in hashtable order, then by entries without a usable order in search order.
		/// Example: orders "1", "3", "x" give N=3; 1 and 3 are added in the loop, and "x" is added
		/// by the enumerator.
		/// </summary>
		private void LoadSubPublicUserList(string sDnPath)
		{
			try
			{
				Hashtable oEntryNumber = new Hashtable();
				ArrayList oEntryNotNumber = new ArrayList();
				ArrayList oResultList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=*)", sDnPath );
				
				for(int i = 0; i < oResultList.Count; i++)
				{	
					CLdapEntry oEntry = (CLdapEntry)oResultList[i];
						
					if( oEntry.Attributes.ContainsKey("apatDisplayOrder") )
					{
						string sOrder = ((CAttribute)oEntry.Attributes["apatDisplayOrder"]).Value;
						
						try
						{
							// Hashtable.Add throws on a duplicate key, so a second entry with the
							// same order value falls into the unnumbered list.
							oEntryNumber.Add(sOrder, oEntry);
						}
						catch(Exception)
						{
							oEntryNotNumber.Add(oEntry);
						}
					}
					else
					{
						oEntryNotNumber.Add(oEntry);
					}
				}
					
				string sIndex = "";
				// The count is captured once because Remove below shrinks oEntryNumber.Count
				// during the loop.
				int nMaxCount = oEntryNumber.Count;
				for(int i = 0; i < nMaxCount; i++)
				{
					sIndex = (i+1).ToString();

					if( oEntryNumber.ContainsKey(sIndex) )
					{
						CLdapEntry oEntry = (CLdapEntry)oEntryNumber[sIndex];

						AddOrderList(oEntry);
						
						oEntryNumber.Remove( sIndex );
					}
					
				}

				// Whatever remains here (gaps past N, or non-numeric values) comes out in the
				// hashtable's own order.
				System.Collections.IDictionaryEnumerator oEnu = oEntryNumber.GetEnumerator();
				while(oEnu.MoveNext())
				{
					CLdapEntry oEntry = (CLdapEntry)oEnu.Value;
					AddOrderList(oEntry);
				}

				for(int i = 0; i < oEntryNotNumber.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oEntryNotNumber[i];

					AddOrderList(oEntry);
				}
			}
			catch(Exception exp)
			{
				// A failure is only logged, so the list may be left partly filled.
				DebugView.Debug.println(exp.ToString());
			}
		}

		/// <summary>
		/// Entries with sn become "User" rows with image 1. Other entries with ou become
		/// "Organization" rows with image 0, named by st when present. Entries with neither are
		/// skipped. Each row keeps its entry so the order can later be written back to its DN.
		/// </summary>
		private void AddOrderList(CLdapEntry oEntry)
		{
			try
			{
				if(oEntry != null)
				{
					string[] sCols = new string[2];

					if(oEntry.Attributes.ContainsKey("sn")) // User
					{
						sCols[0] = ((CAttribute)oEntry.Attributes["sn"]).Value;
						sCols[1] = "User";
						MnmItem oMnmItem = new MnmItem(sCols, 1, oEntry);
						lvOrgOrder.Items.Add( oMnmItem );
					}
					else if( oEntry.Attributes.ContainsKey("ou")) // Ou
					{
						if( oEntry.Attributes.ContainsKey("st") )
						{
							sCols[0]    = ((CAttribute)oEntry.Attributes["st"]).Value;
						}
						else
						{
							sCols[0]    = ((CAttribute)oEntry.Attributes["ou"]).Value;
						}
						sCols[1] = "Organization";
						MnmItem oMnmItem = new MnmItem(sCols, 0, oEntry);
						lvOrgOrder.Items.Add( oMnmItem );
					}
				}
			}
			catch(Exception exp)
			{
				DebugView.Debug.println(exp.ToString());
			}
		}

		/// <summary>
		/// Only an empty name is rejected; a name of spaces passes.
		/// </summary>
		private bool IsValidField()
		{
			if( tbOrganizationName.Text.Length == 0 )
			{
				tbOrganizationName.Focus();
				MessageBox.Show(this, "Please enter to organization name.", "Warning", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( !IsValidField() )
				{
					return;
				}

				if( Common.isChangedControl(this) == false ) // 수정한 내영이 없으면 닫는다.
				{
					Close();
					return;
				}

				// The finally block restores the default cursor on every exit, including errors.
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				Hashtable oAttr = new Hashtable();
				
				// In add mode the attributes are plain strings. The RDN replaces spaces with
				// Common.SPACE, while st keeps the typed text.
				if( m_oContentType == ContentType.ctAdd ) // Add
				{
					if( tbDescription.Text.Length > 0 )
					{
						oAttr.Add("description", tbDescription.Text );
					}
					
					oAttr.Add("st", tbOrganizationName.Text);

					// 조직도에 새로운 Organization을 생성한다.
					CLdapEntry oCreateEntry = ((DServer)(m_oServerNode.DS)).Ldap.createOUEntry( m_sCurrentDnPath, tbOrganizationName.Text.Replace(" ", Common.SPACE), oAttr);

					// The frame's list row has three columns (name, type string, description),
					// unlike the two-column order list here.
					string[] sCols   = new string[3];
					sCols[0]         = tbOrganizationName.Text;
					sCols[1]         = Common.GetUserTypeString(1);
					sCols[2]         = tbDescription.Text;
					
					MnmItem oMnmItem = new MnmItem(sCols, 1, oCreateEntry);

					m_oFrame.GetList().Items.Add(oMnmItem);
				}
				else if( m_oContentType == ContentType.ctModify ) // Modify
				{

					// description.
					if( Common.isUpdateAttribute(m_oContentType, tbDescription) )
					{
						if(tbDescription.Text.Length > 0 )
						{
							oAttr.Add("description", new CAttribute("description", tbDescription.Text, false));
						}
						else if( m_oContentType == ContentType.ctModify )
						{
							oAttr.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}

					// 조직도명.
					if( Common.isUpdateAttribute(m_oContentType, tbOrganizationName) )
					{
						oAttr.Add("st", new CAttribute("st", tbOrganizationName.Text, true));
					}
					
					// Skips the directory write when neither field needs an update.
					if( oAttr.Count > 0)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( m_sCurrentOrgDnPath, oAttr);
					}
					
					if( m_oFrame != null )
					{
						// Mirrors the new name and description into columns 0 and 2 of the frame's
						// currently selected row.
						MnmItem oMnmItem = (MnmItem)m_oFrame.GetList().SelectedItems[0];
						if( oMnmItem != null )
						{
							oMnmItem.SubItems[0].Text = tbOrganizationName.Text;
							oMnmItem.SubItems[2].Text = tbDescription.Text;
						}
					}

					// 조직도 속성값 변경
					if( IsUpdateSubUserOrder() ) // 정렬을 변경한것이 있으면 속성 필드를 수정한다.
					{
						// Every child is rewritten with its list position plus one. For example,
						// after moving the third of four rows up, all four get "1" through "4".
						// The table is cleared and reused each pass. A failure on one child is
						// logged and the loop continues.
						Hashtable oOrderTable = new Hashtable();
						string sOrderValue    = "";
                        for (int i = 0; i < lvOrgOrder.Items.Count; i++)
						{
							MnmItem oMnmItem = (MnmItem)lvOrgOrder.Items[i];

							oOrderTable.Clear();
							
							sOrderValue = (i+1).ToString();
							
							oOrderTable.Add("apatDisplayOrder",  new CAttribute("apatDisplayOrder", sOrderValue, false) );
							try
							{
								((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( oMnmItem.Entry.getDn(), oOrderTable );
							}
							catch(Exception exp)
							{
								DebugView.Debug.println(exp.ToString());
							}
						}
					}
				}

				// Runs after either mode succeeds, before the dialog closes.
				Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_MESSENGER_OUT_COMMON);

				Close();
			}
			catch(Exception exp)
			{
				DebugView.Debug.println(exp.ToString());
				MessageBox.Show(this, exp.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// On failure the dialog stays open, the error is shown and the server node is
				// passed to TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Returns true at the first row that has no apatDisplayOrder or whose stored value differs
		/// from its position plus one. An empty list returns false. A non-numeric stored value
		/// makes int.Parse throw, which btnOk_Click's catch reports.
		/// </summary>
		private bool IsUpdateSubUserOrder()
		{
			for(int i = 0; i < lvOrgOrder.Items.Count; i++)
			{
				MnmItem oMnmItem = (MnmItem)lvOrgOrder.Items[i];

				if( oMnmItem.Entry.Attributes.ContainsKey("apatDisplayOrder") )
				{
					string sStoreOrder = ((CAttribute)oMnmItem.Entry.Attributes["apatDisplayOrder"]).Value;
						
					if( i+1 != int.Parse( sStoreOrder ) )
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
			return false;
		}



		/// <summary>
		/// Swaps the selected row with the one above by replacing both with new MnmItem copies that
		/// keep their two columns, image and entry. For example, selecting index 2 swaps rows 1 and
		/// 2 and leaves index 1 selected. The top row does nothing.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( lvOrgOrder.SelectedItems.Count > 0 )
				{
					int nUpIndex = lvOrgOrder.SelectedItems[0].Index;

					if( nUpIndex == 0)
						return;

					MnmItem oCurrentMnmItem = (MnmItem)lvOrgOrder.Items[ nUpIndex ];
					string[] sCurCols = new string[2];
					sCurCols[0]       = oCurrentMnmItem.SubItems[0].Text;
					sCurCols[1]       = oCurrentMnmItem.SubItems[1].Text;
					MnmItem oCurCopyMnmItem = new MnmItem(sCurCols, oCurrentMnmItem.ImageIndex, oCurrentMnmItem.Entry);

					MnmItem oUpMnmItem = (MnmItem)lvOrgOrder.Items[ nUpIndex-1 ];
					string[] sUpCols = new string[2];
					sUpCols[0]       = oUpMnmItem.SubItems[0].Text;
					sUpCols[1]       = oUpMnmItem.SubItems[1].Text;
					MnmItem oUpCopyMnmItem = new MnmItem(sUpCols, oUpMnmItem.ImageIndex, oUpMnmItem.Entry);

					lvOrgOrder.Items[ nUpIndex ] = oUpCopyMnmItem;
					lvOrgOrder.Items[ nUpIndex-1 ] = oCurCopyMnmItem;

					// Keeps the selection on the moved row and focuses the list, so repeated
					// clicks keep moving the same entry.
					lvOrgOrder.Items[ nUpIndex-1 ].Selected = true;
                    lvOrgOrder.Select();
				}
			}
			catch(Exception exp)
			{
				DebugView.Debug.println(exp.ToString());
				MessageBox.Show( exp.Message );
			}
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The second condition means a list with a single row never moves anything.
				if( lvOrgOrder.SelectedItems.Count > 0 && 
					lvOrgOrder.SelectedItems.Count <= lvOrgOrder.Items.Count - 1 )
				{
					int nDownIndex = lvOrgOrder.SelectedItems[0].Index;

					// The last row cannot move down.
					if( nDownIndex == lvOrgOrder.Items.Count -1)
						return;

					MnmItem oCurrentMnmItem = (MnmItem)lvOrgOrder.Items[ nDownIndex ];
					string[] sCurCols = new string[2];
					sCurCols[0]       = oCurrentMnmItem.SubItems[0].Text;
					sCurCols[1]       = oCurrentMnmItem.SubItems[1].Text;
					MnmItem oCurCopyMnmItem = new MnmItem(sCurCols, oCurrentMnmItem.ImageIndex, oCurrentMnmItem.Entry);

					MnmItem oDownMnmItem = (MnmItem)lvOrgOrder.Items[ nDownIndex+1 ];
					string[] sDownCols = new string[2];
					sDownCols[0]       = oDownMnmItem.SubItems[0].Text;
					sDownCols[1]       = oDownMnmItem.SubItems[1].Text;
					MnmItem oDownCopyMnmItem = new MnmItem(sDownCols, oDownMnmItem.ImageIndex, oDownMnmItem.Entry);
					
					lvOrgOrder.Items[ nDownIndex ] = oDownCopyMnmItem;
					lvOrgOrder.Items[ nDownIndex+1 ] = oCurCopyMnmItem;

					// Keeps the selection on the moved row and focuses the list, so repeated
					// clicks keep moving the same entry.
					lvOrgOrder.Items[ nDownIndex+1 ].Selected = true;
                    lvOrgOrder.Select();
				}
			}
			catch(Exception exp)
			{
				DebugView.Debug.println(exp.ToString());
				MessageBox.Show( exp.Message );
			}
		}
	}
}
