using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.share;
using weltedex.debug;
using weltedex.share.control;

namespace weltedex.ui.user {

	/// <summary>
	/// Summary description for OrganizationPropertiesFrm.
	/// </summary>
	public class OrganizationPropertiesFrm : System.Windows.Forms.Form
	{

		public const int SRC_MENU = 1;
		public const int SRC_LIST = 2;

		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		private UserListFrm		m_frame;
		private weltedex.share.MenuNode m_oServerNode;
		private int				m_nSrcType		= SRC_LIST;
		private string			m_sCurrentPath	= "";
		private string			m_sOldName		= "";

		#region event function

		/// <summary>
		/// add organization constructor
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="oServerNode"></param>
		public OrganizationPropertiesFrm( UserListFrm frame, weltedex.share.MenuNode oServerNode) {
			try {
				m_frame = frame;
				m_oServerNode = oServerNode;
				InitializeComponent();
			} catch ( Exception e ) {
				throw e;
			}
			lvOrgOrder.addedItems();
		}

		public OrganizationPropertiesFrm( UserListFrm frame, weltedex.share.MenuNode oServerNode, int nSrcType, string sPropertyPath) : this(frame, oServerNode) {
			try {
				m_oContentType = weltedex.comm.ContentType.ctModify;
				m_nSrcType = nSrcType;
				if ( m_frame == null ) {
					tbOrganizationName.ReadOnly = true;
					tbDescription.ReadOnly = true;
				} else {
					tbDescription.Select();
				}
				m_sCurrentPath = sPropertyPath;
				Hashtable oAttrTable = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty( sPropertyPath);
				
				if ( oAttrTable.ContainsKey("st")) {
					tbOrganizationName.Text = ((CAttribute)oAttrTable["st"]).Value;
				} else {
					tbOrganizationName.Text = ((CAttribute)oAttrTable["ou"]).Value;
				}
				m_sOldName = tbOrganizationName.Text;
				if ( oAttrTable.ContainsKey("description")) {
					tbDescription.Text = ((CAttribute)oAttrTable["description"]).Value;
				}
				LoadSubUserList( m_sCurrentPath);
				lvOrgOrder.addedItems();
			} catch ( Exception e ) {
				throw e;
			}
		}

		#endregion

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
		private System.Windows.Forms.Label lbOrganizationName;
		private System.Windows.Forms.Label lbDescription;
		private weltedex.share.control.CTextBox tbOrganizationName;
		private weltedex.share.control.CTextBox tbDescription;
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
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support 
		/// - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizationPropertiesFrm));
			
			this.lbOrganizationName = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.tbOrganizationName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.lvOrgOrder = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbOrganizationName
			// 
			this.lbOrganizationName.Location = new System.Drawing.Point(24, 32);
			this.lbOrganizationName.Name = "lbOrganizationName";
			this.lbOrganizationName.Size = new System.Drawing.Size(120, 23);
			this.lbOrganizationName.TabIndex = 0;
			this.lbOrganizationName.Text = "Organization Name";
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(24, 56);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(100, 23);
			this.lbDescription.TabIndex = 1;
			this.lbDescription.Text = "Description";
			// 
			// tbOrganizationName
			// 
			this.tbOrganizationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbOrganizationName.Location = new System.Drawing.Point(160, 24);
			this.tbOrganizationName.Name = "tbOrganizationName";
			this.tbOrganizationName.Size = new System.Drawing.Size(200, 21);
			this.tbOrganizationName.TabIndex = 2;
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(160, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(200, 21);
			this.tbDescription.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(116, 371);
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
			this.btnCancel.Location = new System.Drawing.Point(196, 371);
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
			this.groupBox1.Location = new System.Drawing.Point(24, 96);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(338, 264);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Adjust Organization Order";
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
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
			this.btnDown.Image = Properties.Resources.down;
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.up;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(306, 12);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.always;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 49;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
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
			this.btnUp.Image = Properties.Resources.go_up;
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.up;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(282, 12);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.always;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 48;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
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
			this.lvOrgOrder.Location = new System.Drawing.Point(8, 38);
			this.lvOrgOrder.Name = "lvOrgOrder";
			this.lvOrgOrder.Size = new System.Drawing.Size(320, 216);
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
			// OrganizationPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(386, 407);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbOrganizationName);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.lbOrganizationName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OrganizationPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Organization Properties";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OrganizationPropertiesFrm_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region member function

		/// <summary>
		/// get sub user list
		/// </summary>
		/// <param name="sDnPath">path to select</param>
		private void LoadSubUserList( string sDnPath) {
			try {
				Hashtable orderTable = new Hashtable();
				ArrayList notOrderList = new ArrayList();
				
				string sFilter = "(&(objectClass=*)(!(ou=_builtInUsers))(!(ou=builtinGroups)))";

				ArrayList oEntryList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory( sFilter, sDnPath);

				for ( int i=0; i < oEntryList.Count; i++ ) {
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)oEntryList[i];
					if ( oEntry.Attributes.ContainsKey("apatDisplayOrder") ) {
						string order = ((CAttribute)oEntry.Attributes["apatDisplayOrder"]).Value;
						try {
							orderTable.Add(order, oEntry);
						} catch(Exception) {
							notOrderList.Add(oEntry);
						}
					} else {
						notOrderList.Add(oEntry);
					}
				}
				
				string sIndex = "";
				int nTableCount = orderTable.Count;
				for ( int i=0; i < nTableCount; i++ ) {
					// get value by index
					sIndex = (i + 1).ToString();
					if ( orderTable.ContainsKey(sIndex)) {
						weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)orderTable[sIndex];
						AddOrderList( oEntry);
						orderTable.Remove(sIndex);
					}
				}
				
				// add other UNKNOWN numbering index
				IDictionaryEnumerator myEnumerator = orderTable.GetEnumerator();
				while ( myEnumerator.MoveNext() ) {
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)myEnumerator.Value;
					AddOrderList( oEntry);
				}
				
				// add not order list
				for ( int i=0; i < notOrderList.Count; i++ ) {
					weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)notOrderList[i];
					AddOrderList( oEntry);
				}
				
			} catch(Exception e) {
				DebugView.Debug.println(e.ToString());
			}

		}

		private void AddOrderList( weltedex.ldap.CLdapEntry oEntry) {
			try {
				#region user

				if ( oEntry == null) { return;}

				string[] strItem = new string[2];
				if ( oEntry.Attributes.ContainsKey("sn") ) {
					strItem[0] = ((CAttribute)(oEntry.Attributes["sn"])).Value;
					strItem[1] = "User";
					MnmItem item = new MnmItem( strItem, 1, oEntry);
					lvOrgOrder.Items.Add( item);
				}

				#endregion
				#region organization

				else if ( oEntry.Attributes.ContainsKey("ou") ) {
					string sOu = "";
					if ( oEntry.Attributes.ContainsKey("st")) {
						sOu = ((CAttribute)(oEntry.Attributes["st"])).Value;
					} else {
						sOu = ((CAttribute)(oEntry.Attributes["ou"])).Value;
					}
					strItem[0] = sOu;
					strItem[1] = "Organization";
					// graphic add
					MnmItem item = new MnmItem(strItem, 0, oEntry);
					lvOrgOrder.Items.Add( item);
				}
				#endregion
			} catch (Exception e) {
				weltedex.debug.DebugView.Debug.println(e.ToString());
			}
		}

		#endregion
	
		#region event function

		#region button click event

		private void btnOk_Click(object sender, System.EventArgs e) {
			try {
				if ( !IsValidateInputField())  { return;}
				if ( !weltedex.comm.Common.isChangedControl(this)) { this.Close(); return;}
				string sDn = "";
				ArrayList alCreatedObject = new ArrayList();
				this.Cursor = Cursors.WaitCursor;
				if ( m_oContentType == weltedex.comm.ContentType.ctAdd) {
					Hashtable oAttrTable = new Hashtable();
					if ( tbDescription.Text.Length > 0) {
						oAttrTable.Add("description", tbDescription.Text);
					}
					oAttrTable.Add("st",tbOrganizationName.Text);
					weltedex.ldap.CLdapEntry oEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createOUEntry( m_frame.CurrentDn, tbOrganizationName.Text.Replace(" ",weltedex.comm.Common.SPACE) , oAttrTable);
					sDn = oEntry.getDn();
					alCreatedObject.Add(sDn);
					if ( m_frame != null ) {
						m_frame.AddUser( tbOrganizationName.Text, "", tbDescription.Text, null, oEntry);
					}
					m_frame.getMainFrm().InitUserOrganizationTree(m_oServerNode);	// update tree node
				} else if ( m_oContentType == weltedex.comm.ContentType.ctModify) {
					Hashtable modTable = new Hashtable();
					
					if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription)) {
						if ( tbDescription.Text.Length > 0 ) {
							modTable.Add( "description", new CAttribute("description", tbDescription.Text, false));
						} else if ( m_oContentType == weltedex.comm.ContentType.ctModify ) {
							modTable.Add( "description", new CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
						}
					}
					modTable.Add( "st", new CAttribute("st", tbOrganizationName.Text, true));
					if ( modTable.Count >0) {
						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( m_sCurrentPath, modTable);
					}
					sDn = weltedex.comm.Common.GetDnFromPath(m_sCurrentPath);
					alCreatedObject.Add(sDn);

					if ( m_frame != null ) {
						string sDn1 = weltedex.comm.Common.GetDnFromPath(m_sCurrentPath);
						if ( m_nSrcType == SRC_LIST ) {
							m_frame.UpdateUser( tbOrganizationName.Text, "", tbDescription.Text,null, null);
						} else {
							if ( m_frame.CurrentDn != sDn1) {
								ArrayList list = (ArrayList)m_frame.getMainFrm().updateMenuNode(m_oServerNode, weltedex.comm.Common.GetParentsDnText(sDn1));
							
								m_frame.updateUserList(weltedex.comm.Common.GetParentsDnText(sDn1));
							}
						}
					}
			
					if ( IsUpdateSubUserOrder()) {
						Hashtable modTable1 = new Hashtable();
						string sIndex = "";
						for ( int nLoop = 0; nLoop < lvOrgOrder.Items.Count; nLoop++) {
							MnmItem oItem = (MnmItem)lvOrgOrder.Items[nLoop];
							modTable1.Clear();
							sIndex = (nLoop + 1).ToString();
							modTable1.Add( "apatDisplayOrder", new CAttribute("apatDisplayOrder", sIndex, false));
							try {
								((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( (oItem.Entry).getDn(), modTable1);
							} catch (Exception ex) {
								DebugView.Debug.println(ex.ToString());
							}
						}
					}
				}
				
				weltedex.comm.Common.UpdateLastModToUsers( ((weltedex.comm.DServer)m_oServerNode.DS).Ldap, sDn);
				if ( m_sOldName.CompareTo(tbOrganizationName.Text) != 0 || IsUpdateSubUserOrder()) {
					try {
						weltedex.comm.Common.SendPsNotify( m_oServerNode, "/configure/presence//address-book/update/" + sDn);
					} catch (Exception ex) {
						MessageBox.Show(this, ex.Message, "Warning",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					string sId = weltedex.comm.Common.GetPresenceGroupId( m_oServerNode, sDn);
					if ( sId.CompareTo("") != 0 ) {
						try {
							weltedex.comm.Common.SendPsNotify( m_oServerNode, "/configure/presence//presencegroup/update/" + sId);
						} catch (Exception ex) {
							MessageBox.Show(this, ex.Message, "Warning",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
				this.Close();
			} catch (Exception err) {
				#region error block
				MessageBox.Show( this, err.Message, "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, err.Message);
				#endregion
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// check organization change
		/// </summary>
		/// <returns>true = is changed</returns>
		private bool IsUpdateSubUserOrder() {
			for ( int nLoop = 0; nLoop < lvOrgOrder.Items.Count; nLoop++) {
				MnmItem oItem = (MnmItem)lvOrgOrder.Items[nLoop];
				if ( ((Hashtable)oItem.Entry.Attributes).ContainsKey("apatDisplayOrder")) {
					string sOldOrder = ((CAttribute)oItem.Entry.Attributes["apatDisplayOrder"]).Value;
					if ( (nLoop+1) != int.Parse(sOldOrder) ) {
						return true;
					}
				} else {
					return true;
				}
			}
			return false;
		}

		private void btnCancel_Click(object sender, System.EventArgs e) {
			this.Close ();	// close
		}
		#endregion
	
		/// <summary>
		/// validate user input field
		///  true = ok
		///  false = error, not register
		/// </summary>
		/// <returns></returns>
		private bool IsValidateInputField() {
			#region required field
			if ( tbOrganizationName.Text.CompareTo("") == 0) {
				MessageBox.Show( this, "Please enter to organization name.", "Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			#endregion
			#region specific character check
			if ( weltedex.comm.Common.IsSpecificChar(tbOrganizationName.Text)) {
				tbOrganizationName.Focus();
				MessageBox.Show( this, "Organization name can't contain specific character.", "Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			#endregion
			return true;
		}

		#region sub user order

		/// <summary>
		/// up order
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUp_Click(object sender, EventArgs e) {
			try {
				if ( lvOrgOrder.SelectedItems.Count <= 0) {
					return;
				}
				
				int nIndex = lvOrgOrder.SelectedItems[0].Index;
				if ( nIndex == 0 ) { return;}
				
				MnmItem srcItem = (MnmItem)lvOrgOrder.Items[nIndex];
				string srcSubItem1 = ((ListViewItem)srcItem).SubItems[0].Text;
				string srcSubItem2 = ((ListViewItem)srcItem).SubItems[1].Text;
				
				string[] strSrcItem = new string[2];
				strSrcItem[0] = srcSubItem1;
				strSrcItem[1] = srcSubItem2;
				MnmItem newSrcItem = new MnmItem( strSrcItem,
					((ListViewItem)srcItem).ImageIndex,
					srcItem.Entry);

				MnmItem targetItem = (MnmItem)lvOrgOrder.Items[nIndex-1];
				string targetSubItem1 = ((ListViewItem)targetItem).SubItems[0].Text;
				string targetSubItem2 = ((ListViewItem)targetItem).SubItems[1].Text;

				string[] strTargetItem = new string[2];
				strTargetItem[0] = targetSubItem1;
				strTargetItem[1] = targetSubItem2;
				MnmItem newTargetItem = new MnmItem( strTargetItem,
					((ListViewItem)targetItem).ImageIndex,
					targetItem.Entry);

				lvOrgOrder.Items[nIndex] = newTargetItem;
				lvOrgOrder.Items[nIndex-1] = newSrcItem;
				
				lvOrgOrder.Items[nIndex-1].Selected = true;
				lvOrgOrder.Select();
			} catch (Exception err) {
				DebugView.Debug.println(err.ToString());
				MessageBox.Show( err.Message);
			}
		}

		/// <summary>
		/// down order
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDown_Click(object sender, EventArgs e) {
			try {
				if ( lvOrgOrder.SelectedItems.Count <= 0
					|| lvOrgOrder.SelectedItems.Count > (lvOrgOrder.Items.Count-1)) {
					return;
				}
				
				int nIndex = lvOrgOrder.SelectedItems[0].Index;
				if ( nIndex == (lvOrgOrder.Items.Count-1) ) { return;}
				
				MnmItem srcItem = (MnmItem)lvOrgOrder.Items[nIndex];
				string srcSubItem1 = ((ListViewItem)srcItem).SubItems[0].Text;
				string srcSubItem2 = ((ListViewItem)srcItem).SubItems[1].Text;
				
				string[] strSrcItem = new string[2];
				strSrcItem[0] = srcSubItem1;
				strSrcItem[1] = srcSubItem2;
				MnmItem newSrcItem = new MnmItem( strSrcItem,
					((ListViewItem)srcItem).ImageIndex,
					srcItem.Entry);

				MnmItem targetItem = (MnmItem)lvOrgOrder.Items[nIndex+1];
				string targetSubItem1 = ((ListViewItem)targetItem).SubItems[0].Text;
				string targetSubItem2 = ((ListViewItem)targetItem).SubItems[1].Text;

				string[] strTargetItem = new string[2];
				strTargetItem[0] = targetSubItem1;
				strTargetItem[1] = targetSubItem2;
				MnmItem newTargetItem = new MnmItem( strTargetItem,
					((ListViewItem)targetItem).ImageIndex,
					targetItem.Entry);

				lvOrgOrder.Items[nIndex] = newTargetItem;
				lvOrgOrder.Items[nIndex+1] = newSrcItem;
				
				lvOrgOrder.Items[nIndex+1].Selected = true;
				lvOrgOrder.Select();
			} catch (Exception err) {
				DebugView.Debug.println(err.ToString());
				MessageBox.Show( err.Message);
			}
		}
		#endregion
		private void OrganizationPropertiesFrm_FormClosed(object sender, FormClosedEventArgs e) {

		}
		#endregion

	}
}
