namespace weltedex.ui.user {
    using System.ComponentModel;
    using System.Windows.Forms;
    /// <summary>
    /// ap.ui.user.UserPropertiesFrm에 대한 요약 설명입니다.
    /// </summary>
    public class UserPropertiesFrm : Form
    {
        private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
        private string m_sUserPath = "";
        private UserListFrm m_frame = null;
        private weltedex.share.MenuNode m_oServerNode = null;
        private weltedex.comm.ListViewItemComparer m_oComparer = new weltedex.comm.ListViewItemComparer();

        // Provider
        private weltedex.sscp.provider.SSCPPSProvider m_oPSProvider = null;
        private weltedex.sscp.provider.FTPInfo m_oFTPInfo = null;

        // key : Partition Pn, value : Partition Name
        private System.Collections.Hashtable m_oPartitionHash = null;
        // key : AddressPoolId, value : AddressPool Name
        private System.Collections.Hashtable m_oAddressPoolHash = null;
        // key : DN, value : Phone number info
        private System.Collections.Hashtable m_oAddressHash = null;
        private System.Collections.Hashtable m_oOldAddressHash = new System.Collections.Hashtable();

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpUserProfile;
        private System.Windows.Forms.Label label1;
        private weltedex.share.control.CTextBox tbUserId;
        private weltedex.share.control.CTextBox tbUserPassword;
        private System.Windows.Forms.Label lbUserPassword;
        private weltedex.share.control.CCheckBox ckCheckMessageBox;
        private weltedex.share.control.CTextBox tbPinNumber;
        private System.Windows.Forms.Label lbUserId;
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.Label lbUserName;
        private weltedex.share.control.CTextBox tbUserName;
        private weltedex.share.control.CTextBox tbDescription;
        private System.Windows.Forms.Label lbPinNumber;
        private System.Windows.Forms.TabPage tpPhoneAddress;
        private System.Windows.Forms.TabPage tpMessenger;
        private weltedex.share.control.CCheckBox ckProfileOpen;
        private weltedex.share.control.CCheckBox ckIsLoginNotify;
        private System.Windows.Forms.Label lbNickName;
        private weltedex.share.control.CTextBox tbNickName;
        private weltedex.share.control.CTextBox tbEmail;
        private System.Windows.Forms.Label lbEmail;
        private weltedex.share.control.CTextBox tbHome;
        private System.Windows.Forms.Label lbHome;
        private weltedex.share.control.CTextBox tbMobile;
        private System.Windows.Forms.Label lbMobile;
        private System.Windows.Forms.PictureBox pbUserPicture;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.Label lbNoImage;
        private System.Windows.Forms.ContextMenu cmImage;
        private System.Windows.Forms.MenuItem miAddImage;
        private System.Windows.Forms.MenuItem miDeleteImage;
        private int m_nOperateCount = 0;
        private System.Windows.Forms.ContextMenu cmUser;
        private System.Windows.Forms.MenuItem miProperties;
        private System.Windows.Forms.Panel pnlPhoneNumberTop;
        private System.Windows.Forms.Panel pnlPhoneNumberBottom;
        private weltedex.share.control.CListView lvSelectedPhoneNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CListView lvPhoneNumber;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader chPhoneNumber;
        private System.Windows.Forms.ColumnHeader chPartition;
        private weltedex.ui.search.FilterBox m_oFilterBox;
        private RibbonStyle.RibbonMenuButton btnAdd;
        private RibbonStyle.RibbonMenuButton btnDelete;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private weltedex.share.control.CTextBox tbFirstName;
        private weltedex.share.control.CTextBox tbTitle;

        /// <summary>
        ///  필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public UserPropertiesFrm(UserListFrm frame, weltedex.share.MenuNode oServerNode)
        {
            try
            {
                this.m_frame = frame;
                this.m_oServerNode = oServerNode;

                //
                // Windows Form 디자이너 지원에 필요합니다.
                //
                InitializeComponent();

                m_oPartitionHash = weltedex.comm.Common.GetPartitionList(((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap);
                m_oAddressHash = weltedex.comm.Common.GetPhoneNumberHash(((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap);

                // initialize filterbox
                m_oFilterBox.InitFilter(this.m_oServerNode, 2);
            }
            catch (System.Exception e)
            {
                throw e;
            }

            lvSelectedPhoneNumber.addedItems();
        }

        public UserPropertiesFrm(UserListFrm frame, weltedex.share.MenuNode oServerNode, string sPropertyPath) : this(frame, oServerNode)
        {
            this.m_sUserPath = sPropertyPath;
            m_oContentType = weltedex.comm.ContentType.ctModify;
            tbUserId.ReadOnly = true;
            try
            {
                System.Collections.Hashtable oAttributes = ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.getProperty(sPropertyPath);

                if (oAttributes.ContainsKey("sn"))
                {
                    tbUserName.Text = ((weltedex.ldap.CAttribute)oAttributes["sn"]).Value;
                }
                if (oAttributes.ContainsKey("description"))
                {
                    tbDescription.Text = ((weltedex.ldap.CAttribute)oAttributes["description"]).Value;
                }
                if (oAttributes.ContainsKey("cn"))
                {
                    tbUserId.Text = ((weltedex.ldap.CAttribute)oAttributes["cn"]).Value;
                }
                if (oAttributes.ContainsKey("displayName"))
                {
                    tbNickName.Text = weltedex.comm.Common.convXmlToTextValue(((weltedex.ldap.CAttribute)oAttributes["displayName"]).Value);
                }

                if (oAttributes.ContainsKey("homePhone"))
                {
                    tbHome.Text = ((weltedex.ldap.CAttribute)oAttributes["homePhone"]).Value;
                }
                if (oAttributes.ContainsKey("mobile"))
                {
                    tbMobile.Text = ((weltedex.ldap.CAttribute)oAttributes["mobile"]).Value;
                }
                if (oAttributes.ContainsKey("mail"))
                {
                    tbEmail.Text = ((weltedex.ldap.CAttribute)oAttributes["mail"]).Value;
                }

                System.IO.MemoryStream ms = null;
                if(oAttributes.ContainsKey("jpegPhoto")) {
                    byte[] byteFile = ((weltedex.ldap.CAttribute)oAttributes["jpegPhoto"]).ByteValue;
                    ms = new System.IO.MemoryStream(); 
                    ms.Write(byteFile, 0, byteFile.Length); 
                    pbUserPicture.Image = System.Drawing.Image.FromStream(ms);
                    lbNoImage.Visible = false;
                }
                if(oAttributes.ContainsKey("msatPhotoEncoded")) {
                    byte[] byteFile = System.Convert.FromBase64String(((weltedex.ldap.CAttribute)oAttributes["msatPhotoEncoded"]).Value);
                    ms = new System.IO.MemoryStream(); 
                    ms.Write(byteFile, 0, byteFile.Length); 
                    pbUserPicture.Image = System.Drawing.Image.FromStream(ms);
                    lbNoImage.Visible = false;
                }
                if (oAttributes.ContainsKey("userPassword"))
                {
                    tbUserPassword.Text = ((weltedex.ldap.CAttribute)oAttributes["userPassword"]).Value;
                }
                if (oAttributes.ContainsKey("cmatAddressId"))
                {
                    System.Collections.ArrayList arrAddressId = ((weltedex.ldap.CAttribute)oAttributes["cmatAddressId"]).getValues();
                    string[] sSubItems = new string[2];
                    for (int i = 0; i < arrAddressId.Count; i++)
                    {
                        string sAddressDn = "cmatTag=" + arrAddressId[i].ToString() + "," + weltedex.comm.Common.PATH_PHONE_NUM;
                        try
                        {
                            string sAddressPoolId = "";
                            System.Collections.Hashtable oAddressAttr = ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.getProperty(sAddressDn);
                            if (oAddressAttr.ContainsKey("cmatAddrPoolId"))
                            {
                                sAddressPoolId = ((weltedex.ldap.CAttribute)oAddressAttr["cmatAddrPoolId"]).Value;
                            }
                            if (oAddressAttr.ContainsKey("cmatAddressString"))
                            {
                                sSubItems[0] = ((weltedex.ldap.CAttribute)oAddressAttr["cmatAddressString"]).Value;
                                sSubItems[1] = "";

                                if (oAddressAttr.ContainsKey("cmatPartitionId"))
                                {
                                    string sPartitionId = ((weltedex.ldap.CAttribute)oAddressAttr["cmatPartitionId"]).Value;
                                    if (m_oPartitionHash.ContainsKey(sPartitionId))
                                    {
                                        sSubItems[1] = m_oPartitionHash[sPartitionId].ToString();
                                    }
                                }

                                weltedex.ldap.CLdapEntry oEntry = new weltedex.ldap.CLdapEntry("dc=minetor,dc=com", "cmatTag=" + arrAddressId[i], sAddressDn, 3);
                                oEntry.m_oAttributes = oAddressAttr;
                                weltedex.share.MnmItem oNewItem = new weltedex.share.MnmItem(sSubItems, oEntry);
                                oNewItem.Id = arrAddressId[i].ToString();
                                oNewItem.AddressPoolId = sAddressPoolId;
                                
                                lvSelectedPhoneNumber.Items.Add(oNewItem);
                                m_oOldAddressHash.Add(arrAddressId[i].ToString(), oEntry);
                            }

                        }
                        catch (System.Exception ea)
                        {
                            weltedex.debug.DebugView.Debug.println(ea.ToString());
                        }

                    }
                }
                if (oAttributes.ContainsKey("cmatPin"))
                {
                    tbPinNumber.Text = ((weltedex.ldap.CAttribute)oAttributes["cmatPin"]).Value;
                }
                if (oAttributes.ContainsKey("cmatIsCheckMailBox"))
                {
                    if (((weltedex.ldap.CAttribute)oAttributes["cmatIsCheckMailBox"]).Value.CompareTo("TRUE".ToUpper()) == 0)
                    {
                        ckCheckMessageBox.Checked = true;
                    }
                    else
                        ckCheckMessageBox.Checked = false;
                }
                if (oAttributes.ContainsKey("givenName"))
                {
                    tbFirstName.Text = ((weltedex.ldap.CAttribute)oAttributes["givenName"]).Value;
                }
                if (oAttributes.ContainsKey("title"))
                {
                    tbTitle.Text = ((weltedex.ldap.CAttribute)oAttributes["title"]).Value;
                }
                lvSelectedPhoneNumber.addedItems();
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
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
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPropertiesFrm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpUserProfile = new System.Windows.Forms.TabPage();
            this.lbNoImage = new System.Windows.Forms.Label();
            this.cmImage = new System.Windows.Forms.ContextMenu();
            this.miAddImage = new System.Windows.Forms.MenuItem();
            this.miDeleteImage = new System.Windows.Forms.MenuItem();
            this.pbUserPicture = new System.Windows.Forms.PictureBox();
            this.tbMobile = new weltedex.share.control.CTextBox();
            this.lbMobile = new System.Windows.Forms.Label();
            this.tbHome = new weltedex.share.control.CTextBox();
            this.lbHome = new System.Windows.Forms.Label();
            this.tbEmail = new weltedex.share.control.CTextBox();
            this.lbEmail = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbUserId = new weltedex.share.control.CTextBox();
            this.tbUserPassword = new weltedex.share.control.CTextBox();
            this.lbUserPassword = new System.Windows.Forms.Label();
            this.ckCheckMessageBox = new weltedex.share.control.CCheckBox();
            this.tbPinNumber = new weltedex.share.control.CTextBox();
            this.lbUserId = new System.Windows.Forms.Label();
            this.lbDescription = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbUserName = new System.Windows.Forms.Label();
            this.tbFirstName = new weltedex.share.control.CTextBox();
            this.tbTitle = new weltedex.share.control.CTextBox();
            this.tbUserName = new weltedex.share.control.CTextBox();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.lbPinNumber = new System.Windows.Forms.Label();
            this.tpPhoneAddress = new System.Windows.Forms.TabPage();
            this.pnlPhoneNumberBottom = new System.Windows.Forms.Panel();
            this.btnAdd = new RibbonStyle.RibbonMenuButton();
            this.btnDelete = new RibbonStyle.RibbonMenuButton();
            this.lvSelectedPhoneNumber = new weltedex.share.control.CListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.cmUser = new System.Windows.Forms.ContextMenu();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lvPhoneNumber = new weltedex.share.control.CListView();
            this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
            this.chPartition = new System.Windows.Forms.ColumnHeader();
            this.pnlPhoneNumberTop = new System.Windows.Forms.Panel();
            this.m_oFilterBox = new weltedex.ui.search.FilterBox();
            this.tpMessenger = new System.Windows.Forms.TabPage();
            this.tbNickName = new weltedex.share.control.CTextBox();
            this.lbNickName = new System.Windows.Forms.Label();
            this.ckIsLoginNotify = new weltedex.share.control.CCheckBox();
            this.ckProfileOpen = new weltedex.share.control.CCheckBox();
            this.pnlButton.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpUserProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserPicture)).BeginInit();
            this.tpPhoneAddress.SuspendLayout();
            this.pnlPhoneNumberBottom.SuspendLayout();
            this.pnlPhoneNumberTop.SuspendLayout();
            this.tpMessenger.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(168, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(248, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.btnOk);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 383);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(505, 40);
            this.pnlButton.TabIndex = 6;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpUserProfile);
            this.tabControl1.Controls.Add(this.tpPhoneAddress);
            this.tabControl1.Controls.Add(this.tpMessenger);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(505, 383);
            this.tabControl1.TabIndex = 0;
            // 
            // tpUserProfile
            // 
            this.tpUserProfile.Controls.Add(this.lbNoImage);
            this.tpUserProfile.Controls.Add(this.pbUserPicture);
            this.tpUserProfile.Controls.Add(this.tbMobile);
            this.tpUserProfile.Controls.Add(this.lbMobile);
            this.tpUserProfile.Controls.Add(this.tbHome);
            this.tpUserProfile.Controls.Add(this.lbHome);
            this.tpUserProfile.Controls.Add(this.tbEmail);
            this.tpUserProfile.Controls.Add(this.lbEmail);
            this.tpUserProfile.Controls.Add(this.label1);
            this.tpUserProfile.Controls.Add(this.tbUserId);
            this.tpUserProfile.Controls.Add(this.tbUserPassword);
            this.tpUserProfile.Controls.Add(this.lbUserPassword);
            this.tpUserProfile.Controls.Add(this.ckCheckMessageBox);
            this.tpUserProfile.Controls.Add(this.tbPinNumber);
            this.tpUserProfile.Controls.Add(this.lbUserId);
            this.tpUserProfile.Controls.Add(this.lbDescription);
            this.tpUserProfile.Controls.Add(this.label2);
            this.tpUserProfile.Controls.Add(this.label5);
            this.tpUserProfile.Controls.Add(this.lbUserName);
            this.tpUserProfile.Controls.Add(this.tbFirstName);
            this.tpUserProfile.Controls.Add(this.tbTitle);
            this.tpUserProfile.Controls.Add(this.tbUserName);
            this.tpUserProfile.Controls.Add(this.tbDescription);
            this.tpUserProfile.Controls.Add(this.lbPinNumber);
            this.tpUserProfile.Location = new System.Drawing.Point(4, 21);
            this.tpUserProfile.Name = "tpUserProfile";
            this.tpUserProfile.Size = new System.Drawing.Size(497, 358);
            this.tpUserProfile.TabIndex = 0;
            this.tpUserProfile.Text = "General";
            // 
            // lbNoImage
            // 
            this.lbNoImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbNoImage.AutoSize = true;
            this.lbNoImage.BackColor = System.Drawing.Color.White;
            this.lbNoImage.ContextMenu = this.cmImage;
            this.lbNoImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbNoImage.Location = new System.Drawing.Point(407, 143);
            this.lbNoImage.Name = "lbNoImage";
            this.lbNoImage.Size = new System.Drawing.Size(60, 12);
            this.lbNoImage.TabIndex = 21;
            this.lbNoImage.Text = "No Image";
            this.lbNoImage.DoubleClick += new System.EventHandler(this.pbUserPicture_DoubleClick);
            // 
            // cmImage
            // 
            this.cmImage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddImage,
            this.miDeleteImage});
            // 
            // miAddImage
            // 
            this.miAddImage.Index = 0;
            this.miAddImage.Text = "Add Image";
            this.miAddImage.Click += new System.EventHandler(this.pbUserPicture_DoubleClick);
            // 
            // miDeleteImage
            // 
            this.miDeleteImage.Index = 1;
            this.miDeleteImage.Text = "Delete Image";
            this.miDeleteImage.Click += new System.EventHandler(this.miDeleteImage_Click);
            // 
            // pbUserPicture
            // 
            this.pbUserPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbUserPicture.BackColor = System.Drawing.Color.White;
            this.pbUserPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbUserPicture.ContextMenu = this.cmImage;
            this.pbUserPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbUserPicture.Location = new System.Drawing.Point(391, 103);
            this.pbUserPicture.Name = "pbUserPicture";
            this.pbUserPicture.Size = new System.Drawing.Size(88, 96);
            this.pbUserPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbUserPicture.TabIndex = 20;
            this.pbUserPicture.TabStop = false;
            this.pbUserPicture.DoubleClick += new System.EventHandler(this.pbUserPicture_DoubleClick);
            // 
            // tbMobile
            // 
            this.tbMobile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMobile.Location = new System.Drawing.Point(152, 183);
            this.tbMobile.Name = "tbMobile";
            this.tbMobile.Size = new System.Drawing.Size(223, 21);
            this.tbMobile.TabIndex = 13;
            // 
            // lbMobile
            // 
            this.lbMobile.Location = new System.Drawing.Point(16, 191);
            this.lbMobile.Name = "lbMobile";
            this.lbMobile.Size = new System.Drawing.Size(120, 23);
            this.lbMobile.TabIndex = 19;
            this.lbMobile.Text = "Mobile Phone No.";
            // 
            // tbHome
            // 
            this.tbHome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHome.Location = new System.Drawing.Point(152, 159);
            this.tbHome.Name = "tbHome";
            this.tbHome.Size = new System.Drawing.Size(223, 21);
            this.tbHome.TabIndex = 12;
            // 
            // lbHome
            // 
            this.lbHome.Location = new System.Drawing.Point(16, 167);
            this.lbHome.Name = "lbHome";
            this.lbHome.Size = new System.Drawing.Size(136, 23);
            this.lbHome.TabIndex = 17;
            this.lbHome.Text = "Home Phone No.";
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEmail.Location = new System.Drawing.Point(152, 207);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(327, 21);
            this.tbEmail.TabIndex = 14;
            // 
            // lbEmail
            // 
            this.lbEmail.Location = new System.Drawing.Point(16, 215);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(100, 23);
            this.lbEmail.TabIndex = 15;
            this.lbEmail.Text = "E-Mail";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(232, 253);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "(4 Digits Number)";
            // 
            // tbUserId
            // 
            this.tbUserId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbUserId.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbUserId.Location = new System.Drawing.Point(152, 103);
            this.tbUserId.Name = "tbUserId";
            this.tbUserId.Size = new System.Drawing.Size(223, 21);
            this.tbUserId.TabIndex = 10;
            // 
            // tbUserPassword
            // 
            this.tbUserPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbUserPassword.Location = new System.Drawing.Point(152, 127);
            this.tbUserPassword.Name = "tbUserPassword";
            this.tbUserPassword.PasswordChar = '*';
            this.tbUserPassword.Size = new System.Drawing.Size(223, 21);
            this.tbUserPassword.TabIndex = 11;
            // 
            // lbUserPassword
            // 
            this.lbUserPassword.Location = new System.Drawing.Point(16, 135);
            this.lbUserPassword.Name = "lbUserPassword";
            this.lbUserPassword.Size = new System.Drawing.Size(100, 23);
            this.lbUserPassword.TabIndex = 8;
            this.lbUserPassword.Text = "User Password";
            // 
            // ckCheckMessageBox
            // 
            this.ckCheckMessageBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckCheckMessageBox.Location = new System.Drawing.Point(16, 320);
            this.ckCheckMessageBox.Name = "ckCheckMessageBox";
            this.ckCheckMessageBox.Size = new System.Drawing.Size(120, 24);
            this.ckCheckMessageBox.TabIndex = 22;
            this.ckCheckMessageBox.Text = "Check Mail Box";
            this.ckCheckMessageBox.Visible = false;
            // 
            // tbPinNumber
            // 
            this.tbPinNumber.Location = new System.Drawing.Point(152, 247);
            this.tbPinNumber.MaxLength = 4;
            this.tbPinNumber.Name = "tbPinNumber";
            this.tbPinNumber.PasswordChar = '*';
            this.tbPinNumber.Size = new System.Drawing.Size(72, 21);
            this.tbPinNumber.TabIndex = 20;
            // 
            // lbUserId
            // 
            this.lbUserId.Location = new System.Drawing.Point(16, 111);
            this.lbUserId.Name = "lbUserId";
            this.lbUserId.Size = new System.Drawing.Size(100, 23);
            this.lbUserId.TabIndex = 7;
            this.lbUserId.Text = "User ID";
            // 
            // lbDescription
            // 
            this.lbDescription.Location = new System.Drawing.Point(16, 73);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(100, 23);
            this.lbDescription.TabIndex = 4;
            this.lbDescription.Text = "Description";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "First Name";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "Title";
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(263, 21);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(67, 12);
            this.lbUserName.TabIndex = 2;
            this.lbUserName.Text = "Last Name";
            // 
            // tbFirstName
            // 
            this.tbFirstName.Location = new System.Drawing.Point(152, 15);
            this.tbFirstName.Name = "tbFirstName";
            this.tbFirstName.Size = new System.Drawing.Size(96, 21);
            this.tbFirstName.TabIndex = 0;
            // 
            // tbTitle
            // 
            this.tbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitle.Location = new System.Drawing.Point(152, 40);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(96, 21);
            this.tbTitle.TabIndex = 2;
            // 
            // tbUserName
            // 
            this.tbUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbUserName.Location = new System.Drawing.Point(340, 15);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(139, 21);
            this.tbUserName.TabIndex = 1;
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.Location = new System.Drawing.Point(152, 65);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(327, 21);
            this.tbDescription.TabIndex = 3;
            // 
            // lbPinNumber
            // 
            this.lbPinNumber.Location = new System.Drawing.Point(16, 253);
            this.lbPinNumber.Name = "lbPinNumber";
            this.lbPinNumber.Size = new System.Drawing.Size(144, 23);
            this.lbPinNumber.TabIndex = 12;
            this.lbPinNumber.Text = "Unified Message Password";
            // 
            // tpPhoneAddress
            // 
            this.tpPhoneAddress.Controls.Add(this.pnlPhoneNumberBottom);
            this.tpPhoneAddress.Controls.Add(this.pnlPhoneNumberTop);
            this.tpPhoneAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tpPhoneAddress.Location = new System.Drawing.Point(4, 21);
            this.tpPhoneAddress.Name = "tpPhoneAddress";
            this.tpPhoneAddress.Size = new System.Drawing.Size(497, 358);
            this.tpPhoneAddress.TabIndex = 1;
            this.tpPhoneAddress.Text = "Phone Number";
            this.tpPhoneAddress.Visible = false;
            // 
            // pnlPhoneNumberBottom
            // 
            this.pnlPhoneNumberBottom.Controls.Add(this.btnAdd);
            this.pnlPhoneNumberBottom.Controls.Add(this.btnDelete);
            this.pnlPhoneNumberBottom.Controls.Add(this.lvSelectedPhoneNumber);
            this.pnlPhoneNumberBottom.Controls.Add(this.label3);
            this.pnlPhoneNumberBottom.Controls.Add(this.label4);
            this.pnlPhoneNumberBottom.Controls.Add(this.lvPhoneNumber);
            this.pnlPhoneNumberBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPhoneNumberBottom.Location = new System.Drawing.Point(0, 80);
            this.pnlPhoneNumberBottom.Name = "pnlPhoneNumberBottom";
            this.pnlPhoneNumberBottom.Size = new System.Drawing.Size(497, 278);
            this.pnlPhoneNumberBottom.TabIndex = 11;
            // 
            // btnAdd
            // 
            this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NoARROW;
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.FadingSpeed = 20;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.NOUSE;
            this.btnAdd.Image = global::Properties.Resources.forward;
            this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.NOUSE;
            this.btnAdd.ImageOffset = 2;
            this.btnAdd.IsPressed = false;
            this.btnAdd.KeepPress = false;
            this.btnAdd.Location = new System.Drawing.Point(229, 117);
            this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Radius = 8;
            this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NoBASE;
            this.btnAdd.Size = new System.Drawing.Size(22, 22);
            this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NOUSE;
            this.btnAdd.SplitDistance = 0;
            this.btnAdd.TabIndex = 47;
            this.btnAdd.Title = "";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NoARROW;
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDelete.FadingSpeed = 20;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.NOUSE;
            this.btnDelete.Image = global::Properties.Resources.back;
            this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.NOUSE;
            this.btnDelete.ImageOffset = 2;
            this.btnDelete.IsPressed = false;
            this.btnDelete.KeepPress = false;
            this.btnDelete.Location = new System.Drawing.Point(229, 140);
            this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Radius = 8;
            this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NoBASE;
            this.btnDelete.Size = new System.Drawing.Size(22, 22);
            this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NOUSE;
            this.btnDelete.SplitDistance = 0;
            this.btnDelete.TabIndex = 46;
            this.btnDelete.Title = "";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lvSelectedPhoneNumber
            // 
            this.lvSelectedPhoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSelectedPhoneNumber.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvSelectedPhoneNumber.ContextMenu = this.cmUser;
            this.lvSelectedPhoneNumber.FullRowSelect = true;
            this.lvSelectedPhoneNumber.GridLines = true;
            this.lvSelectedPhoneNumber.IsSubItemNotChanged = false;
            this.lvSelectedPhoneNumber.Location = new System.Drawing.Point(256, 32);
            this.lvSelectedPhoneNumber.Name = "lvSelectedPhoneNumber";
            this.lvSelectedPhoneNumber.Size = new System.Drawing.Size(223, 232);
            this.lvSelectedPhoneNumber.TabIndex = 9;
            this.lvSelectedPhoneNumber.UseCompatibleStateImageBehavior = false;
            this.lvSelectedPhoneNumber.View = System.Windows.Forms.View.Details;
            this.lvSelectedPhoneNumber.DoubleClick += new System.EventHandler(this.btnDelete_Click);
            this.lvSelectedPhoneNumber.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPhoneNumber_ColumnClick);
            this.lvSelectedPhoneNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstPhoneAddress_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Phone Number";
            this.columnHeader1.Width = 96;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Partition";
            this.columnHeader2.Width = 88;
            // 
            // cmUser
            // 
            this.cmUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miProperties});
            // 
            // miProperties
            // 
            this.miProperties.Index = 0;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(256, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(223, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Phone Number of this User";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(16, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(208, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "Phone Number";
            // 
            // lvPhoneNumber
            // 
            this.lvPhoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvPhoneNumber.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPhoneNumber,
            this.chPartition});
            this.lvPhoneNumber.ContextMenu = this.cmUser;
            this.lvPhoneNumber.FullRowSelect = true;
            this.lvPhoneNumber.GridLines = true;
            this.lvPhoneNumber.IsSubItemNotChanged = false;
            this.lvPhoneNumber.Location = new System.Drawing.Point(16, 32);
            this.lvPhoneNumber.Name = "lvPhoneNumber";
            this.lvPhoneNumber.Size = new System.Drawing.Size(208, 232);
            this.lvPhoneNumber.TabIndex = 8;
            this.lvPhoneNumber.UseCompatibleStateImageBehavior = false;
            this.lvPhoneNumber.View = System.Windows.Forms.View.Details;
            this.lvPhoneNumber.DoubleClick += new System.EventHandler(this.btnAdd_Click);
            this.lvPhoneNumber.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPhoneNumber_ColumnClick);
            this.lvPhoneNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstPhoneAddress_MouseDown);
            // 
            // chPhoneNumber
            // 
            this.chPhoneNumber.Text = "Phone Number";
            this.chPhoneNumber.Width = 92;
            // 
            // chPartition
            // 
            this.chPartition.Text = "Partition";
            this.chPartition.Width = 81;
            // 
            // pnlPhoneNumberTop
            // 
            this.pnlPhoneNumberTop.Controls.Add(this.m_oFilterBox);
            this.pnlPhoneNumberTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPhoneNumberTop.Location = new System.Drawing.Point(0, 0);
            this.pnlPhoneNumberTop.Name = "pnlPhoneNumberTop";
            this.pnlPhoneNumberTop.Size = new System.Drawing.Size(497, 80);
            this.pnlPhoneNumberTop.TabIndex = 10;
            // 
            // m_oFilterBox
            // 
            this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
            this.m_oFilterBox.Name = "m_oFilterBox";
            this.m_oFilterBox.Size = new System.Drawing.Size(463, 72);
            this.m_oFilterBox.TabIndex = 0;
            this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
            // 
            // tpMessenger
            // 
            this.tpMessenger.Controls.Add(this.tbNickName);
            this.tpMessenger.Controls.Add(this.lbNickName);
            this.tpMessenger.Controls.Add(this.ckIsLoginNotify);
            this.tpMessenger.Controls.Add(this.ckProfileOpen);
            this.tpMessenger.Location = new System.Drawing.Point(4, 21);
            this.tpMessenger.Name = "tpMessenger";
            this.tpMessenger.Size = new System.Drawing.Size(497, 358);
            this.tpMessenger.TabIndex = 2;
            this.tpMessenger.Text = "Messenger";
            // 
            // tbNickName
            // 
            this.tbNickName.Location = new System.Drawing.Point(152, 43);
            this.tbNickName.MaxLength = 40;
            this.tbNickName.Name = "tbNickName";
            this.tbNickName.Size = new System.Drawing.Size(224, 21);
            this.tbNickName.TabIndex = 5;
            this.tbNickName.TextChanged += new System.EventHandler(this.tbNickName_TextChanged);
            // 
            // lbNickName
            // 
            this.lbNickName.Location = new System.Drawing.Point(24, 51);
            this.lbNickName.Name = "lbNickName";
            this.lbNickName.Size = new System.Drawing.Size(100, 23);
            this.lbNickName.TabIndex = 4;
            this.lbNickName.Text = "Nick Name";
            // 
            // ckIsLoginNotify
            // 
            this.ckIsLoginNotify.Enabled = false;
            this.ckIsLoginNotify.Location = new System.Drawing.Point(26, 146);
            this.ckIsLoginNotify.Name = "ckIsLoginNotify";
            this.ckIsLoginNotify.Size = new System.Drawing.Size(184, 24);
            this.ckIsLoginNotify.TabIndex = 3;
            this.ckIsLoginNotify.Text = "Enable Login Notification";
            // 
            // ckProfileOpen
            // 
            this.ckProfileOpen.Enabled = false;
            this.ckProfileOpen.Location = new System.Drawing.Point(26, 122);
            this.ckProfileOpen.Name = "ckProfileOpen";
            this.ckProfileOpen.Size = new System.Drawing.Size(192, 24);
            this.ckProfileOpen.TabIndex = 2;
            this.ckProfileOpen.Text = "Open this Profile to Others";
            // 
            // UserPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(505, 423);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnlButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserPropertiesFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Properties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UserPropertiesFrm_FormClosed);
            this.pnlButton.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpUserProfile.ResumeLayout(false);
            this.tpUserProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUserPicture)).EndInit();
            this.tpPhoneAddress.ResumeLayout(false);
            this.pnlPhoneNumberBottom.ResumeLayout(false);
            this.pnlPhoneNumberTop.ResumeLayout(false);
            this.tpMessenger.ResumeLayout(false);
            this.tpMessenger.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void m_oFilterBox_OnFilterEvent(weltedex.ui.search.FilterEvent e)
        {
            try
            {
                string sAddressId = "";
                string sPartitionId = "";
                string sAddressPoolId="";
                lvPhoneNumber.Items.Clear();
                System.Collections.ArrayList arrAddressEntry = ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.searchDirectory(e.Filter, weltedex.comm.Common.PATH_PHONE_NUM);
                for (int i = 0; i < arrAddressEntry.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrAddressEntry[i];
                    string[] sSubItems = new string[2];
                    sAddressId = "";
                    sPartitionId = "";
                    sAddressPoolId = "";
                    sAddressId = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatTag"]).Value;
                    if (oEntry.Attributes.ContainsKey("cmatAddrPoolId"))
                    {
                        sAddressPoolId = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatAddrPoolId"]).Value;
                    }
                    sSubItems[0] = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatAddressString"]).Value;

                    if (oEntry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        sPartitionId = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatPartitionId"]).Value;
                        if (m_oPartitionHash.ContainsKey(sPartitionId))
                        {
                            sSubItems[1] = m_oPartitionHash[sPartitionId].ToString();
                        }
                    }

                    weltedex.share.MnmItem oNewItem = new weltedex.share.MnmItem(sSubItems, oEntry);
                    oNewItem.Id = sAddressId;
                    oNewItem.AddressPoolId = sAddressPoolId;

                    lvPhoneNumber.Items.Add(oNewItem);
                }

                m_oComparer.Column = 0;
                m_oComparer.bNumeric = true;
                m_oComparer.SortingType = SortOrder.Ascending;

                //Set the ListViewItemSorter property to a new ListViewItemComparer object.
                lvPhoneNumber.ListViewItemSorter = m_oComparer;
                //Call the sort method to manually sort.
                lvPhoneNumber.Sort();

            }
            catch (System.Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool IsValidateInputField()
        {
            try
            {
                if (tbUserName.Text.CompareTo("") == 0)
                {
                    tbUserName.Focus();
                    MessageBox.Show(this, "Please enter to user name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (tbUserId.Text.CompareTo("") == 0)
                {
                    tbUserId.Focus();
                    MessageBox.Show(this, "Please enter to user id.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                {
                    if (weltedex.comm.Common.IsInUseUserId(((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap, tbUserId.Text))
                    {
                        tbUserId.Focus();
                        MessageBox.Show(this, "Already registered user id.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                if (tbUserPassword.Text.CompareTo("") == 0)
                {
                    tbUserPassword.Focus();
                    MessageBox.Show(this, "Please enter to user password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (!System.Text.RegularExpressions.Regex.IsMatch(tbPinNumber.Text, @"^\d{4}$"))
                {
                    tbPinNumber.Focus();
                    MessageBox.Show(this, "Please enter to unified message password.(4 digits number)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (weltedex.comm.Common.IsSpecificChar(tbUserId.Text))
                {
                    tbUserId.Focus();
                    MessageBox.Show(this, "User Id can't contain specific character.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (tbFirstName.Text.Length > 0 && weltedex.comm.Common.IsSpecificChar(tbFirstName.Text))
                {
                    tbFirstName.Focus();
                    MessageBox.Show(this, "First user name can't contain specific character.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (weltedex.comm.Common.IsSpecificChar(tbUserName.Text))
                {
                    tbUserName.Focus();
                    MessageBox.Show(this, "User name can't contain specific character.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (tbUserId.Text.IndexOf(' ') != -1)
                {
                    tbUserId.Focus();
                    MessageBox.Show(this, "User id can't contain space(' ') character.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if(tbUserId.Text.Length > 30)
                {
                    tbUserId.Focus();
                    MessageBox.Show(this, "Invaild user id length over! (1~30char allowed)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (System.Text.Encoding.Default.GetBytes(tbNickName.Text).Length > 40)
                {
                    this.tabControl1.SelectedTab = this.tpMessenger;
                    this.tbNickName.Focus();
                    MessageBox.Show(this, "Exceeded string limit to nick name! (40 bytes)", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                

                return true;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }


        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (IsValidateInputField())
                {
                    if (!weltedex.comm.Common.isChangedControl(this) && this.pbUserPicture.Tag == null)
                    {
                        this.Close();
                        return;
                    }
                    this.Cursor = Cursors.WaitCursor;

                    System.Collections.Hashtable oAttr = new System.Collections.Hashtable();

                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbUserName))
                    {
                        oAttr.Add("sn", new weltedex.ldap.CAttribute("sn", tbUserName.Text, true));
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbUserId))
                    {
                        oAttr.Add("cn", new weltedex.ldap.CAttribute("cn", tbUserId.Text, true));
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbUserPassword))
                    {
                        if (tbUserPassword.Text.Length > 0)
                            oAttr.Add("userPassword", new weltedex.ldap.CAttribute("userPassword", tbUserPassword.Text, true));
                    }

                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
                    {
                        if (tbDescription.Text.Length > 0)
                        {
                            oAttr.Add("description", new weltedex.ldap.CAttribute("description", tbDescription.Text, false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbNickName))
                    {
                        if (tbNickName.Text.Length > 0)
                        {
                            oAttr.Add("displayName", new weltedex.ldap.CAttribute("displayName", weltedex.comm.Common.convTextToXmlValue(tbNickName.Text), false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("displayName", new weltedex.ldap.CAttribute("displayName", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbEmail))
                    {
                        if (tbEmail.Text.Length > 0)
                        {
                            oAttr.Add("mail", new weltedex.ldap.CAttribute("mail", tbEmail.Text, false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("mail", new weltedex.ldap.CAttribute("mail", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbHome))
                    {
                        if (tbHome.Text.Length > 0)
                        {
                            oAttr.Add("homePhone", new weltedex.ldap.CAttribute("homePhone", tbHome.Text, false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("homePhone", new weltedex.ldap.CAttribute("homePhone", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }
                    if (this.pbUserPicture.Image != null)
                    {
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        System.Drawing.Image img = this.pbUserPicture.Image.GetThumbnailImage(110, 110, null, System.IntPtr.Zero);
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

                        byte[] byteFile = new byte[ms.Length];
                        ms.Position = 0;
                        ms.Read(byteFile, 0, (int)ms.Length);

                        string base64Str = System.Convert.ToBase64String(byteFile);
                        oAttr.Add("msatPhotoEncoded", new weltedex.ldap.CAttribute("msatPhotoEncoded", base64Str, false));
                    }
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                    {
                        oAttr.Add("msatPhotoEncoded", new weltedex.ldap.CAttribute("msatPhotoEncoded", weltedex.ldap.LdapModificationType.amtDelete));
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbMobile))
                    {
                        if (tbMobile.Text.Length > 0)
                        {
                            oAttr.Add("mobile", new weltedex.ldap.CAttribute("mobile", tbMobile.Text, false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("mobile", new weltedex.ldap.CAttribute("mobile", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }

                    System.Collections.ArrayList arrAddressId = new System.Collections.ArrayList();
                    System.Collections.ArrayList arrAddressString = new System.Collections.ArrayList();
                    for (int i = 0; i < this.lvSelectedPhoneNumber.Items.Count; i++)
                    {

                        weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvSelectedPhoneNumber.Items[i];
                        arrAddressId.Add(item.Id);
                        arrAddressString.Add(item.SubItems[0].Text);
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, lvSelectedPhoneNumber))
                    {
                        if (this.lvSelectedPhoneNumber.Items.Count > 0)
                        {
                            oAttr.Add("cmatAddressId", new weltedex.ldap.CAttribute("cmatAddressId", arrAddressId, true));
                            oAttr.Add("cmatAddressString", new weltedex.ldap.CAttribute("cmatAddressString", arrAddressString, true));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("cmatAddressId", new weltedex.ldap.CAttribute("cmatAddressId", weltedex.ldap.LdapModificationType.amtDelete));
                            oAttr.Add("cmatAddressString", new weltedex.ldap.CAttribute("cmatAddressString", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbPinNumber))
                    {
                        if (tbPinNumber.Text.Length > 0)
                            oAttr.Add("cmatPin", new weltedex.ldap.CAttribute("cmatPin", tbPinNumber.Text, true));
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, ckCheckMessageBox))
                    {
                        if (ckCheckMessageBox.Checked)
                        {
                            oAttr.Add("cmatIsCheckMailBox", new weltedex.ldap.CAttribute("cmatIsCheckMailBox", "TRUE", true));
                        }
                        else
                            oAttr.Add("cmatIsCheckMailBox", new weltedex.ldap.CAttribute("cmatIsCheckMailBox", "FALSE", true));
                    }
                    if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        oAttr.Add("msatStatus", new weltedex.ldap.CAttribute("msatStatus", "0", true));
                    }

                    string sPresGroupId = "";

                    if (this.m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        if (this.m_frame != null)
                        {
                            sPresGroupId = weltedex.comm.Common.GetPresenceGroupId(this.m_oServerNode, this.m_frame.CurrentDn);
                            if (sPresGroupId.CompareTo("") != 0)
                            {
                                oAttr.Add("msatPresGroupId", new weltedex.ldap.CAttribute("msatPresGroupId", sPresGroupId, false));
                            }
                        }
                    }


                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbFirstName))
                    {
                        if (tbFirstName.Text.Length > 0)
                        {
                            oAttr.Add("givenName", new weltedex.ldap.CAttribute("givenName", tbFirstName.Text, false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("givenName", new weltedex.ldap.CAttribute("givenName", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbTitle))
                    {
                        if (tbTitle.Text.Length > 0)
                        {
                            oAttr.Add("title", new weltedex.ldap.CAttribute("title", tbTitle.Text, false));
                        }
                        else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            oAttr.Add("title", new weltedex.ldap.CAttribute("title", weltedex.ldap.LdapModificationType.amtDelete));
                        }
                    }
                    string sReturnMessage = "";
                    string sDn = "";
                    weltedex.ui.search.OrganizationEntryCounter oCounter = null;
                    if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        oCounter = new weltedex.ui.search.OrganizationEntryCounter(this.m_oServerNode, weltedex.ui.search.Function.fUser, weltedex.ui.search.OperationMode.omAdd, m_frame.CurrentDn);
                        weltedex.ldap.CLdapEntry oEntry = ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.createUser(this.m_frame.CurrentDn, oAttr);
                        sDn = oEntry.getDn();
                        this.m_frame.AddUser(tbUserName.Text + " " + tbFirstName.Text, tbUserId.Text, tbDescription.Text, arrAddressString, oEntry);
                        if (oCounter != null)
                        {
                            oCounter.UpdateCountInfo();
                        }
                    }
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                    {
                        ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sUserPath, oAttr);
                        if (this.m_frame != null)
                        {
                            this.m_frame.UpdateUser(tbUserName.Text + " " + tbFirstName.Text, tbUserId.Text, tbDescription.Text, arrAddressString, oAttr);
                        }

                        sDn = weltedex.comm.Common.GetDnFromPath(this.m_sUserPath);

                    }

                    Control[] arrCommonCtrl = { this.tbPinNumber, this.tbUserPassword, this.tbDescription };
                    if (!weltedex.comm.Common.isChangedControlOnly(this, arrCommonCtrl))
                    {
                        int nIndex = sDn.IndexOf(',');
                        string sParentDn = sDn.Substring(nIndex + 1);
                        weltedex.comm.Common.UpdateLastModToUsers(((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap, sParentDn);
                    }

                    bool isUpdateAddressInfo = false;
                    System.Collections.ArrayList arrUpdateAddressId = new System.Collections.ArrayList();
                    for (int i = 0; i < this.lvSelectedPhoneNumber.RemoveItems.Count; i++)
                    {
                        weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.RemoveItems[i];
                        arrUpdateAddressId.Add(item.Id);
                        
                        try
                        {
                            ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(item.Entry.getDn(), "cmatuid", this.tbUserId.Text);
                            ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(item.Entry.getDn(), "apatUserRef", sDn);
                            isUpdateAddressInfo = true;
                        }
                        catch (System.Exception ex)
                        {
                            weltedex.debug.DebugView.Debug.println(ex.ToString());
                        }
                    }
                    for (int i = 0; i < this.lvSelectedPhoneNumber.NewItems.Count; i++)
                    {
                        weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.NewItems[i];
                        arrUpdateAddressId.Add(item.Id);
                        
                        try
                        {
                            System.Collections.Hashtable oTmp = new System.Collections.Hashtable();
                            oTmp.Add("apatUserRef", new weltedex.ldap.CAttribute("apatUserRef", sDn, false));
                            ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.addProperty(item.Entry.getDn(), oTmp);
                            oTmp.Clear();
                            oTmp.Add("cmatuid", new weltedex.ldap.CAttribute("cmatuid", tbUserId.Text, false));
                            ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.addProperty(item.Entry.getDn(), oTmp);

                            isUpdateAddressInfo = true;
                        }
                        catch (System.Exception ex)
                        {
                            weltedex.debug.DebugView.Debug.println(ex.ToString());
                        }
                    }

                    if (isUpdateAddressInfo)
                    {
                         weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_ADDRESSES);
                    }

                    if (isUpdateAddressInfo && MessageBox.Show(this, "Do you want to reset device to apply the changes?", "Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        for (int i = 0; i < this.lvSelectedPhoneNumber.Items.Count; i++)
                        {
                            weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.Items[i];
                            ResetTerminal(item.Id);
                        }
                        for (int i = 0; i < this.lvSelectedPhoneNumber.RemoveItems.Count; i++)
                        {
                            weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.RemoveItems[i];
                            ResetTerminal(item.Id);
                        }
                    }

                    System.Text.StringBuilder sbId = new System.Text.StringBuilder();
                    for (int i = 0; i < arrUpdateAddressId.Count; i++)
                    {
                        this.m_nOperateCount ++;
                        if (sbId.Length == 0)
                        {
                            sbId.Append(arrUpdateAddressId[i].ToString());
                        }
                        else
                        {
                            sbId.Append("," + arrUpdateAddressId[i].ToString());
                        }
                    }

                    if (sbId.Length == 0)
                    {
                        for (int i = 0; i < this.lvSelectedPhoneNumber.Items.Count; i++)
                        {
                            weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.Items[i];
                            if (sbId.Length == 0)
                            {
                                sbId.Append(item.Id);
                            }
                            else
                            {
                                sbId.Append("," + item.Id);
                            }
                        }
                    }

                    try
                    {
                        weltedex.comm.Common.SendPsNotify(this.m_oServerNode, "/configure/presence//address-book/update/" + sDn);
                    }
                    catch (System.Exception e1)
                    {
                        MessageBox.Show(this, e1.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if(m_oContentType == weltedex.comm.ContentType.ctAdd && sPresGroupId.CompareTo("")!= 0)
                    {
                        try
                        {
                            weltedex.comm.Common.SendPsNotify(this.m_oServerNode, "/configure/presence//presencegroup/update/" + sPresGroupId);
                        }
                        catch (System.Exception e1)
                        {
                            MessageBox.Show(this, e1.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    this.Close();

                }
            }
            catch (System.Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                weltedex.comm.Common.Main.TimeoutRestart(this.m_oServerNode,ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void ResetTerminal(string sAddressId)
        {
            string sIp = "";
            string sTerminalId = "";
            string sRegCmType = "";

            string sFilter = "(&(cmatAddressId=" + sAddressId + ")(objectClass=cmocTerminal)(cmatTerminalT=" + 3 + "))";
            System.Collections.ArrayList arrTerminal = ((weltedex.comm.DServer)this.m_oServerNode.DS).Ldap.searchDirectory(sFilter, weltedex.comm.Common.PATH_TERMINAL);
            
            for (int i = 0; i < arrTerminal.Count; i++)
            {
                weltedex.ldap.CLdapEntry oEntry = (weltedex.ldap.CLdapEntry)arrTerminal[i];
                sIp = "";
                sTerminalId = "";
                sRegCmType = "";

                if (oEntry.Attributes.ContainsKey("cmatTag"))
                {
                    sTerminalId = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatTag"]).Value;
                }
                if (oEntry.Attributes.ContainsKey("cmatRegCM"))
                {
                    sRegCmType = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatRegCM"]).Value;
                }
                if (oEntry.Attributes.ContainsKey("apatDevicePoolId"))
                {
                    sIp = ((weltedex.ldap.CAttribute)oEntry.Attributes["apatDevicePoolId"]).Value;
                }

                if (oEntry.Attributes.ContainsKey("cmatIp"))
                {
                        weltedex.comm.Common.IpPhoneResetNotify(this.m_oServerNode, sTerminalId);
                }
            }

        }

        private bool IsRegPhoneNumber(string sId)
        {
            for (int i = 0; i < this.lvSelectedPhoneNumber.Items.Count; i++)
            {
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.Items[i];
                if (item.Id.CompareTo(sId) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            if (this.lvPhoneNumber.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Select phone number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }

            for (int i = 0; i < this.lvPhoneNumber.SelectedItems.Count; i++)
            {
                weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.lvPhoneNumber.SelectedItems[i];
                if (IsRegPhoneNumber(oItem.Id))
                {
                    MessageBox.Show(this, "Already phone number(" + oItem.Text + ") registered.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }

                string[] sSubItems = {oItem.SubItems[0].Text,oItem.SubItems[1].Text};
                weltedex.share.MnmItem oNewItem = new weltedex.share.MnmItem(sSubItems, oItem.Entry);
                oNewItem.Id = oItem.Id;
                oNewItem.AddressPoolId = oItem.AddressPoolId;
                lvSelectedPhoneNumber.Items.Add(oNewItem);

            }
            
            
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if(this.lvSelectedPhoneNumber.SelectedItems.Count == 0){
                MessageBox.Show(this, "Select user phone number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } else {
                while(this.lvSelectedPhoneNumber.SelectedItems.Count != 0) {
                    weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.SelectedItems[0];
                    this.lvSelectedPhoneNumber.Items.Remove(oItem);
                }
            }
        }

        private void pbUserPicture_DoubleClick(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog oDialog = new System.Windows.Forms.OpenFileDialog();
            oDialog.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF|All Files(*.*)|*.*";
            oDialog.FilterIndex = 1; 
            oDialog.RestoreDirectory = true; 

            if(oDialog.ShowDialog() == DialogResult.OK) 
            {
                pbUserPicture.Image = System.Drawing.Image.FromFile(oDialog.FileName);
                lbNoImage.Visible = false;
            }
            pbUserPicture.Tag = "1";
        }

        private void miDeleteImage_Click(object sender, System.EventArgs e)
        {
            if(this.pbUserPicture.Image != null)
            {
                pbUserPicture.Image = null;
                lbNoImage.Visible = true;
                pbUserPicture.Tag = "1";
            }
        }

        private void miProperties_Click(object sender, System.EventArgs e)
        {
            weltedex.share.MnmItem oItem = null; 
            if (this.lvPhoneNumber.Focused)
            {
                oItem = (weltedex.share.MnmItem)this.lvPhoneNumber.SelectedItems[0];
            }
            else
            {
                oItem = (weltedex.share.MnmItem)this.lvSelectedPhoneNumber.SelectedItems[0];
            }

            if(oItem != null)
            {
                weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm oFrm = new weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm(null,this.m_oServerNode, oItem.Entry.getDn());
                oFrm.ShowDialog(this);
            }
        }

        private void lstPhoneAddress_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)((weltedex.share.control.CListView)sender).GetItemAt(e.X, e.Y);
                if (oItem != null)
                {
                    miProperties.Enabled = true;
                }
                else
                {
                    miProperties.Enabled = false;
                }

            }
            catch (System.Exception)
            {
            }
        }

        //ListView column 클릭시 Sort
        private void lvPhoneNumber_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            m_oComparer.Column = e.Column;

            switch (e.Column)
            {
                case 0:
                    m_oComparer.bNumeric = true; //Number Type(numeric ipaddress etc...)
                    break;
                default:
                    m_oComparer.bNumeric = false; //String Type(name)
                    break;
            }

            if (m_oComparer.SortingType == SortOrder.Ascending)
                m_oComparer.SortingType = SortOrder.Descending;
            else
                m_oComparer.SortingType = SortOrder.Ascending;

            ((weltedex.share.control.CListView)sender).ListViewItemSorter = m_oComparer;
            ((weltedex.share.control.CListView)sender).Sort();
        }

        private void UserPropertiesFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
        }

        private void tbNickName_TextChanged(object sender, System.EventArgs e)
        {
            if (System.Text.Encoding.Default.GetBytes(tbNickName.Text).Length > 40)
            {
                System.Windows.Forms.MessageBox.Show("Exceeded string limit to nick name! (40 bytes)");
            }
        }


    }
}
