/*
 * Reads the terminal devices of one server node's directory and shows them in a detail list view,
 * with a context menu to add, delete, inspect or telnet to them. LoadTerminalList joins three LDAP
 * searches into one row per device: address entries keyed by tag, user entries keyed by cn, and
 * device entries. Each row keeps its device entry, so the delete and properties actions can reach
 * the entry's DN. The server node given to the constructor is the shared state: every directory
 * call goes through its DServer, and its user level decides whether add and delete are shown.
 * Deleting walks the selected rows and removes the linked address, user and terminal entries
 * before each device entry.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.debug;
using weltedex.ui.search;
using weltedex.ui.device.prop;

namespace weltedex.ui.device
{
	/// <summary>
	/// TerminalListFrm에 대한 요약 설명입니다.
	/// </summary>
	public class TerminalListFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		#region ■ Private Variable(s)

        /// <summary>
        /// Source of all directory access (DS cast to DServer for Ldap and Level) and of the Forms
        /// registry; set once in the constructor.
        /// </summary>
        private MenuNode m_oServerNode;
		/// <summary>
		/// Direction of the last column sort, shared by every column and starting as None, so the
		/// first click on any column sorts descending.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;

        private System.Windows.Forms.ColumnHeader chPhoneNumber;
		/// <summary>
		/// Column order fixes the sub-item indices used elsewhere: 0 device name, 1 model, 2
		/// status, 3 IP address, 4 user ID, 5 user name, 6 phone number, 7 description.
		/// </summary>
		private weltedex.share.control.CListView lvTerminal;
        private System.Windows.Forms.ColumnHeader chDeviceName;
        private System.Windows.Forms.ColumnHeader chModelName;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chIPAddress;
        private ContextMenu cmTerminal;
        private MenuItem miAddTerminal;
        private MenuItem miDelete;
		private MenuItem miProperties;
		private MenuItem miSplit;
		private MenuItem miRefresh;
		private System.Windows.Forms.ImageList imageListTerminal;
        private MenuItem miTelnet;
        /// <summary>
        /// Second separator item, placed just before Properties.
        /// </summary>
        private MenuItem menuItem2;
        private System.Windows.Forms.ColumnHeader chUserId;
        private System.Windows.Forms.ColumnHeader chUserName;
        private System.Windows.Forms.ColumnHeader chDescription;
        private System.ComponentModel.IContainer components;

		#endregion ■ End of Private Variable(s)

		#region ■ Constructor(s) and Destructor

		/// <summary>
		/// Terminal List Form 생성자
		/// </summary>
        public TerminalListFrm(MenuNode oServerNode)
		{
            // Stored before InitializeComponent because levelControl reads the node's user level
            // at the end of the constructor.
            m_oServerNode = oServerNode;

            //
            // Windows Form Designer support의 열론에 이 요청이 찾면(요꼉?) 핝하뉳다.
            //
            InitializeComponent();

            // Runs after InitializeComponent, because levelControl below hides menu items that
            // exist only once InitializeComponent has created them.
            initComponent();

            // Level 뗇軻르 鋟꿌숍쌴 UI 긨멀
            levelControl();
		}


		/// <summary>
		/// 빈슻鞫 힛蛻슫 姦鞫몸먁잃芻덃逵톡崗綠낈蛻낌逵톡炬谿蛻낌倉逵톡 倉逵돈쨌鞫蛻좍气笠낖來.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion ■ End of Constructor(s) and Destructor

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer 지원뉩썍궝駕縞놶怜繚岺묾Ә融역莖
		/// 띠 포뻴蛻륿랬디닸矛乙냊駕縞놶掘岺묾렁꿌얜逵톡倉逵돈쨌鞫縞싫 俘든몧싫苦
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalListFrm));
            this.lvTerminal = new weltedex.share.control.CListView();
            this.chDeviceName = new System.Windows.Forms.ColumnHeader();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chIPAddress = new System.Windows.Forms.ColumnHeader();
            this.chUserId = new System.Windows.Forms.ColumnHeader();
            this.chUserName = new System.Windows.Forms.ColumnHeader();
            this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmTerminal = new System.Windows.Forms.ContextMenu();
            this.miAddTerminal = new System.Windows.Forms.MenuItem();
            this.miDelete = new System.Windows.Forms.MenuItem();
            this.miSplit = new System.Windows.Forms.MenuItem();
            this.miTelnet = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.imageListTerminal = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lvTerminal
            // 
            this.lvTerminal.AllowDrop = true;
            this.lvTerminal.BackColor = System.Drawing.SystemColors.Window;
            this.lvTerminal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvTerminal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDeviceName,
            this.chModelName,
            this.chStatus,
            this.chIPAddress,
            this.chUserId,
            this.chUserName,
            this.chPhoneNumber,
            this.chDescription});
            this.lvTerminal.ContextMenu = this.cmTerminal;
            this.lvTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTerminal.FullRowSelect = true;
            this.lvTerminal.GridLines = true;
            this.lvTerminal.IsSubItemNotChanged = false;
            this.lvTerminal.Location = new System.Drawing.Point(0, 26);
            this.lvTerminal.Name = "lvTerminal";
            this.lvTerminal.Size = new System.Drawing.Size(760, 331);
            this.lvTerminal.SmallImageList = this.imageListTerminal;
            this.lvTerminal.TabIndex = 3;
            this.lvTerminal.UseCompatibleStateImageBehavior = false;
            this.lvTerminal.View = System.Windows.Forms.View.Details;
            this.lvTerminal.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.lvTerminal.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTerminal_ColumnClick);
            this.lvTerminal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTerminal_MouseDown);
            // 
            // chDeviceName
            // 
            this.chDeviceName.Text = "Device Name";
            this.chDeviceName.Width = 110;
            // 
            // chModelName
            // 
            this.chModelName.Text = "Model";
            this.chModelName.Width = 86;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 85;
            // 
            // chIPAddress
            // 
            this.chIPAddress.Text = "IP Address";
            this.chIPAddress.Width = 100;
            // 
            // chUserId
            // 
            this.chUserId.Text = "User ID";
            this.chUserId.Width = 80;
            // 
            // chUserName
            // 
            this.chUserName.Text = "User Name";
            this.chUserName.Width = 90;
            // 
            // chPhoneNumber
            // 
            this.chPhoneNumber.Text = "Phone Number";
            this.chPhoneNumber.Width = 120;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 150;
            // 
            // cmTerminal
            // 
            this.cmTerminal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAddTerminal,
            this.miDelete,
            this.miSplit,
            this.miTelnet,
            this.miRefresh,
            this.menuItem2,
            this.miProperties});
            // 
            // miAddTerminal
            // 
            this.miAddTerminal.Index = 0;
            this.miAddTerminal.Text = "Add Enduser Terminal";
            this.miAddTerminal.Click += new System.EventHandler(this.miAddTerminal_Click);
            // 
            // miDelete
            // 
            this.miDelete.Index = 1;
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // miSplit
            // 
            this.miSplit.Index = 2;
            this.miSplit.Text = "-";
            // 
            // miTelnet
            // 
            this.miTelnet.Index = 3;
            this.miTelnet.Text = "Telnet";
            this.miTelnet.Click += new System.EventHandler(this.miTelnet_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 4;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 5;
            this.menuItem2.Text = "-";
            // 
            // miProperties
            // 
            this.miProperties.Index = 6;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // imageListTerminal
            // 
            this.imageListTerminal.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTerminal.ImageStream")));
            this.imageListTerminal.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTerminal.Images.SetKeyName(0, "");
            this.imageListTerminal.Images.SetKeyName(1, "");
            // 
            // TerminalListFrm
            // 
            this.Controls.Add(this.lvTerminal);
            this.Name = "TerminalListFrm";
            this.Size = new System.Drawing.Size(760, 357);
            this.Controls.SetChildIndex(this.lvTerminal, 0);
            this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

        /// <summary>
        /// Sets the caption shown for this content control.
        /// </summary>
        private void initComponent()
        {
            this.Text = "Enduser Terminal";
        }

        #region ■ IUserLevel Methods
        /// <summary>
        /// User Level 뗇軻르 鋟꿌숍쌴 UI 긨멀 
        /// </summary>
        public void levelControl()
        {
            // For a monitor-level user the add and delete items are hidden, not just disabled, so
            // the Enabled changes in lvTerminal_MouseDown never bring them back.
            if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                miAddTerminal.Visible = false;
                miDelete.Visible = false;
            }
        }
        #endregion ■ End of IUserLevel Methods

        #region ■ Event Handlers
        /// <summary>
        /// Calls RemoveTerminalListFrm on the node's Forms object, cast to DsForm; the null check
        /// covers a form built without a node.
        /// </summary>
        private void TerminalListFrm_Closed(object sender, System.EventArgs e)
        {
            if(m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveTerminalListFrm();
            }
        }
		#endregion ■ End of Event Handlers

        #region ■ Public Method(s)

        /// <summary>
        /// Terminal List 뗍鑒
        /// </summary>
        public void LoadTerminalList()
        {
            try
            {
               
                // Lookup tables filled before the device search so each device row can be resolved
                // without further directory calls: addresses by cmatTag, users by cn.
                Hashtable htEasyAddress = new Hashtable();
                Hashtable htEasyUser = new Hashtable();

                // Address entries of one address type under the phone-number path; their cmatTag
                // values are matched later against each device's cmatAddressId values.
                string strFilter = "(&(objectClass=cmocAddress)(cmatAddressT=" + 5 + "))";
                ArrayList alList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.PATH_PHONE_NUM);

                int i = 0;

                // Hashtable.Add throws on a repeated tag, and the outer catch then logs it and
                // calls TimeoutRestart, so no list is loaded.
                for(i = 0; i < alList.Count; ++i)
                {
                    CLdapEntry oEntry = (CLdapEntry)alList[i];

                    htEasyAddress.Add(((CAttribute)oEntry.Attributes["cmatTag"]).Value, oEntry);
                }

                strFilter = "(objectClass=cmocUser)";

                // All user entries under the users path, keyed by cn so that an address's cmatuid
                // can find its owner.
                ArrayList alUserList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, Common.PATH_USERS);
                
                for(i = 0; i < alUserList.Count; ++i)
                {
                    CLdapEntry oEntry = (CLdapEntry)alUserList[i];
                    try
                    {
                        // This Add sits in its own try, so a user whose Add throws (for example a
                        // repeated cn) is skipped and the first entry with that cn is kept.
                        htEasyUser.Add(((CAttribute)oEntry.Attributes["cn"]).Value, oEntry);
                    }
                    catch(Exception exception)
                    {
                        Exception e = exception;
                    }
                }

                // Devices with model type 3 or 4, and 7 or 8 (the general models the add dialog
                // offers too), are listed. Model 3 gets image 0 and every other model gets image 1.
                strFilter = "(&(objectClass=cmocDevice)(|(apatModelT=" + 3 + ")(apatModelT=" + 4 + ")(apatModelT=7)(apatModelT=8)))";
                
                ArrayList alEasy = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, weltedex.comm.Common.PATH_DEVICES);

                string strPhoneNumber = "";
                string strIpAddres = "";
                string strUserId = "";
                string strUserName = "";
                
                string strDescription = "";

                // Every row gets the status text for state 100; the live status is not read here.
                int nTerminalState = 100;

                try
                {
                     lvTerminal.Items.Clear();

                    for(i = 0; i < alEasy.Count; ++i)
                    {
                        CLdapEntry oEntry = (CLdapEntry)alEasy[i];

                        // Reset for each device so values from the previous row never carry into
                        // this one.
                        strPhoneNumber = "";
                        strIpAddres = "";
                        strUserId = "";
                        strUserName = "";

                        strDescription = "";
                        nTerminalState = 100;

                        // A missing IP address leaves the column empty, which later disables the
                        // Telnet item for that row.
                        if(oEntry.Attributes.ContainsKey("apatIpAddress"))
                        {
                            strIpAddres = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
                        }

                        // A device may reference several addresses; each one found in the tag
                        // table adds its number, so tags 7 and 9 with numbers 1001 and 1002 give
                        // "1001,1002".
                        if(oEntry.Attributes.ContainsKey("cmatAddressId"))
                        {
                            ArrayList alTemp = ((CAttribute)oEntry.Attributes["cmatAddressId"]).getValues();

                            for(int j = 0; j < alTemp.Count; ++j)
                            {
                                // Address IDs with no matching address entry are ignored.
                                if(htEasyAddress.ContainsKey(alTemp[j].ToString()))
                                {
                                    CLdapEntry oAddressEntry = (CLdapEntry)htEasyAddress[alTemp[j].ToString()];

                                    if(strPhoneNumber.Length > 0)
                                    {
                                        strPhoneNumber += ",";
                                    }

                                    strPhoneNumber += ((CAttribute)oAddressEntry.Attributes["cmatAddressString"]).Value;

                                    try
                                    {
                                        // Only the first address whose cmatuid resolves to a known
                                        // user fills the user columns; later addresses add phone
                                        // numbers but cannot replace the user.
                                        if(strUserId.Length == 0 && oAddressEntry.Attributes.ContainsKey("cmatuid"))
                                        {
                                            string strUid = ((CAttribute)oAddressEntry.Attributes["cmatuid"]).Value;

                                            if(htEasyUser.ContainsKey(strUid))
                                            {
                                                CLdapEntry oEasyEntry = (CLdapEntry)htEasyUser[strUid];

                                                strUserId = ((CAttribute)oEasyEntry.Attributes["cn"]).Value;
                                                strUserName = ((CAttribute)oEasyEntry.Attributes["sn"]).Value;
                                                
                                                // Description is optional on a user entry and stays
                                                // empty otherwise.
                                                if(oEasyEntry.Attributes.ContainsKey("description"))
                                                {
                                                    strDescription =  ((CAttribute)oEasyEntry.Attributes["description"]).Value;
                                                }
                                            }
                                        }
                                    }
                                    catch(Exception){}
                                }
                            }
                        }

                        // A device without apatModelT keeps model 0 and therefore gets image 1.
                        int intPhoneModel = 0;

                        if(oEntry.Attributes.ContainsKey("apatModelT"))
                        {
                            // Int32.Parse throws on a non-numeric model value; the inner catch
                            // then logs it and calls TimeoutRestart, leaving only the rows already
                            // added.
                            intPhoneModel = Int32.Parse(((CAttribute)oEntry.Attributes["apatModelT"]).Value); 
                        }

                        // The order of this array must match the column order, because other
                        // handlers read sub-items 3, 4 and 6 by position.
                        string[] values = {((CAttribute)oEntry.Attributes["cn"]).Value,                                                                                                          
                                                  Common.GetParsedRdnValue(Common.GetRdnText(((CAttribute)oEntry.Attributes["apatModel"]).Value)),  
                                                  Common.GetTerminalStateString(nTerminalState),
                                                  strIpAddres,
                                                  strUserId,
                                                  strUserName,
                                                  strPhoneNumber,
                                                  strDescription};
                        

                        // MnmItem carries the device's CLdapEntry, which later gives delete and
                        // properties the entry's DN.
                        MnmItem oItem = new MnmItem(values, oEntry);

                        if(intPhoneModel == 3)
                        {
                            oItem.ImageIndex = 0;
                        }
                        else
                        {
                            oItem.ImageIndex = 1;
                        }

                        lvTerminal.Items.Add(oItem);
                    }

                    // A status request is created only when at least one row exists, and it
                    // receives the list view by reference together with the node.
                    if(lvTerminal.Items.Count > 0)
                    {
                        TerminalStatusRequest oTerminalStatusRequest = new TerminalStatusRequest(ref lvTerminal, m_oServerNode, TerminalListType.tEasyTerminal);
                    }
                }
                catch(Exception exc)
                {
                    // Failures while filling the list are logged with a "Terminal Exception"
                    // prefix and handed to TimeoutRestart with the message.
                    DebugView.Debug.println("Terminal Exception: " + exc.ToString());
                    //smm 종료시 restart
                    Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
                }   
            }
            catch(Exception e)
            {
                // Failures in the earlier address and user searches land here and take the same
                // restart path.
                DebugView.Debug.println(e.ToString());
                //smm 종료시 restart
                Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }
        }
        
        private void lvTerminal_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Compares the clicked column; the sort direction flips on each click whichever column
            // is clicked.
            ListViewItemComparer ltComparer = new ListViewItemComparer(e.Column);

            switch(m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    // From None or Ascending the next sort is descending, so a fresh list sorts
                    // descending first, then ascending, then descending again.
                    ltComparer.SortingType = SortOrder.Descending;
                    lvTerminal.ListViewItemSorter = ltComparer;
                    lvTerminal.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    ltComparer.SortingType = SortOrder.Ascending;
                    lvTerminal.ListViewItemSorter = ltComparer;
                    lvTerminal.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }
        }
        private void lvTerminal_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Menu state is set on the right-button press, before the context menu opens,
            // according to what lies under the pointer.
            if(e.Button == MouseButtons.Right)
            {
                  MnmItem oItem = (MnmItem)lvTerminal.GetItemAt(e.X, e.Y);

                if(oItem != null)
                {
                    // Re-enables every item first, because a click on empty space earlier may have
                    // disabled some of them.
                    for (int i = 0; i < cmTerminal.MenuItems.Count; i++)
                    {
                        cmTerminal.MenuItems[i].Enabled = true;
                    }

                    // Sub-item 3 is the IP address column; a blank or whitespace-only value
                    // disables Telnet.
                    string strUserIpAddress = oItem.SubItems[3].Text;

                    if(strUserIpAddress.Trim().Length > 0)
                    {
                        miTelnet.Enabled = true;
                    }
                    else
                    {
                        miTelnet.Enabled = false;
                    }
                }
                else
                {
                    // On empty space only items that need a row are disabled; Add and Refresh keep
                    // their state.
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                    miTelnet.Enabled = false;
                }
            }
        }

        public void AddTerminal()
        {
		    try
			{
			    // The wait cursor covers building the dialog and is restored in finally, even when
			    // the dialog throws.
			    this.Cursor = Cursors.WaitCursor;

				TerminalPropertiesFrm oForm = new TerminalPropertiesFrm(this, m_oServerNode);
				// The dialog gets this form without a DN, which opens it for a new terminal;
				// modal, so control returns only after it closes.
				oForm.ShowDialog(this);
			}
			catch(Exception oException)
			{
			    MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            finally
			{
			    this.Cursor = Cursors.Default;
			}
        }

        private void miAddTerminal_Click(object sender, System.EventArgs e)
        {
            AddTerminal();
        }

        /// <summary>
        /// Null becomes empty so the filter strings built from list text never hold "null".
        /// </summary>
        private static string EscapeFilterValue(string strValue)
        {
            if(strValue == null)
            {
                return "";
            }

            // Backslash is replaced first so the backslashes added by later replacements are not
            // escaped twice; "a(b*" becomes "a\28b\2a".
            return strValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        private void miDelete_Click(object sender, System.EventArgs e)
        {
           // Removes every selected row only after one confirmation; answering No changes nothing.
           if(MessageBox.Show(this, "Do you want to delete terminal?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {                   
                    // Each pass handles SelectedItems[0] and removes that row at the end, which
                    // shrinks the selection; the loop ends when none remain.
                    while(lvTerminal.SelectedItems.Count > 0)
                    {
                        string strFilter;

                        MnmItem oItem = (MnmItem)lvTerminal.SelectedItems[0];
                        string strTag = "";
                        ArrayList alList = null;
                        // Address entries are found by the row's phone number text (column 6) and
                        // deleted; the tag of the last one deleted is kept for the user update
                        // below.
                        strFilter = "(&(cmatAddressString=" + EscapeFilterValue(oItem.SubItems[6].Text) + ")(objectClass=cmocAddress))";
                        
                        alList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.PATH_PHONE_NUM);
                        
                        for(int i = 0; i < alList.Count; ++i)
                        {
                            CLdapEntry oEntry = (CLdapEntry)alList[i];
                            strTag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
                            ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oEntry.getDn());
                        }

                        alList.Clear();

                        // The user is found by the row's user ID (column 4); rows with no user
                        // find nothing and skip this block.
                        strFilter = "(&(cn=" + EscapeFilterValue(oItem.SubItems[4].Text) + ")(objectClass=cmocUser))";

                        alList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, Common.PATH_USERS);

                        if(alList.Count > 0)
                        {
                            CLdapEntry oEntry = (CLdapEntry)alList[0];
                            ArrayList alValues = ((CAttribute)oEntry.Attributes["cmatAddressString"]).getValues();

                            // A user holding more than one address only loses this number and tag;
                            // with one address or fewer the whole user entry is deleted.
                            if(alValues.Count > 1)
                            {
                                if(oItem.SubItems[6].Text.CompareTo("") != 0)
                                {
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatAddressString", oItem.SubItems[6].Text);
                                }

                                if(strTag.CompareTo("") != 0)
                                {
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatAddressId", strTag);
                                }
                            }
                            else
                            {
                                // The counter is built from the user's parent DN (everything after
                                // the first comma, so "cn=u1,ou=sales,o=x" gives "ou=sales,o=x")
                                // and is updated only after the entry is deleted.
                                OrganizationEntryCounter oOrgannizationEntryCounter = new OrganizationEntryCounter(m_oServerNode, Function.fUser, OperationMode.omDelete, (oEntry.getDn().Substring(oEntry.getDn().IndexOf(',') + 1)));
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oEntry.getDn());
                                oOrgannizationEntryCounter.UpdateCountInfo();
                            }
                        }

                        // Built before the device entry is deleted, while its DN is still at hand,
                        // and updated after the deletion at the end of the pass.
                        OrganizationEntryCounter oUnitCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omDelete, (oItem.Entry.getDn().Substring(oItem.Entry.getDn().IndexOf(',') + 1)));

                        // Every entry referenced by cmatTerminalRef is deleted first, so the
                        // device entry is removed last.
                        ArrayList alDeviceList = ((CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
                    
                        //Device Entry Delete
                        for(int i=0; i<alDeviceList.Count; ++i)
                        {
                            Hashtable htDevice = ((DServer)m_oServerNode.DS).Ldap.getProperty(alDeviceList[i].ToString());
                            string strTerminalID = "";
                            string strRegistrationStatus = "0";
                            string strDevicePoolID = "";
                            int intTerminalType = 1;
	                        
                            // Defaults apply when an attribute is missing: terminal type 1, empty
                            // tag and pool, registration "0".
                            if(htDevice.ContainsKey("cmatTag"))
                            {
                                strTerminalID = ((CAttribute)htDevice["cmatTag"]).Value;
                            }

                            if(htDevice.ContainsKey("cmatTerminalT"))
                            {
                                intTerminalType = Int32.Parse(((CAttribute)htDevice["cmatTerminalT"]).Value);
                            }

                            if(htDevice.ContainsKey("cmatRegCM"))
                            {
                                strRegistrationStatus = ((CAttribute)htDevice["cmatRegCM"]).Value;
                            }

                            if(htDevice.ContainsKey("apatDevicePoolId"))
                            {
                                strDevicePoolID = ((CAttribute)htDevice["apatDevicePoolId"]).Value;
                            }

                            // For terminal type 3 the node is sent an IP phone reset notification
                            // with the terminal's tag before its entry is deleted.
                            if(intTerminalType == 3)
                            {
                                Common.IpPhoneResetNotify(m_oServerNode, strTerminalID);
                            }

                            ((DServer)m_oServerNode.DS).Ldap.deleteEntry(alDeviceList[i].ToString());
                        }

                        ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                        oUnitCounter.UpdateCountInfo();
                        // Removing the row ends this pass and moves the next selected row to index
                        // 0.
                        lvTerminal.Items.Remove(oItem);
                    }

                    // Runs once after all selected rows are processed and marks the address path
                    // as changed.
                    Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
                }
                catch(Exception exc)
                {
                    // An exception stops the loop, so rows processed earlier stay deleted and the
                    // remaining ones stay listed.
                    DebugView.Debug.println(exc.ToString());                   
                    MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    //smm 종료시 restart
                    Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
                }
            }  
        }

       

        private void miProperties_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Both double-click and the Properties item come here; the first selected row is
                // the one opened.
                MnmItem oItem = (MnmItem)(lvTerminal.SelectedItems[0]);

                // Passing the device DN opens the dialog on that existing terminal instead of a
                // new one.
                TerminalPropertiesFrm oForm = new TerminalPropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
                oForm.ShowDialog(this);
            }
            catch(Exception oException)
            {
                // Besides the message box, errors here go to TimeoutRestart with the exception
                // message.
                MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //smm 종료시 restart
                Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        
        //  <summary>
        //  Address Info準戒逵톡倉君니딧桿좍炬덃랬끽락륵瞽賈蛻芻苟] 逵톡倉逵돈쨌鞫蛻珥핸訣蛻剔芻밈
        //  </summary>
        public ListView GetLvControl()
        {
            // Hands out the list view itself, so callers change the rows shown here directly.
            return this.lvTerminal;
        }

        private void miRefresh_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the whole list from the directory; F5 is the shortcut for this item.
            LoadTerminalList();
        }
		#endregion ■ End of Public Method(s)

        private void miTelnet_Click(object sender, System.EventArgs e)
        {
            // Uses the first selected row; the item is enabled only when that row has a non-blank
            // IP address.
            MnmItem oItem = (MnmItem)lvTerminal.SelectedItems[0];

            if(oItem != null)
            {
                string strUserIpAddress = oItem.SubItems[3].Text;
                try
                {
                    System.Net.IPAddress oAddress;

                    // Text that does not parse as an IP address returns quietly without starting
                    // anything.
                    if(!System.Net.IPAddress.TryParse(strUserIpAddress.Trim(), out oAddress))
                    {
                        return;
                    }

                    // Starts telnet.exe through the shell with the parsed address in its
                    // normalized text form as the only argument.
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("telnet.exe");
                    psi.UseShellExecute = true;
                   
                    psi.Arguments = oAddress.ToString();
                    System.Diagnostics.Process.Start(psi);
                }
                catch(Exception exception)
                {
                    MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
	}
}
