/*
 * Shows the conference rooms stored in an LDAP directory in a details list view and lets the user
 * add, delete, edit, run, stop and refresh them from a context menu. Every directory call goes
 * through the server node's DS object cast to DServer, which supplies the Ldap client, the CM
 * connection settings and the user level. LoadConferenceList builds two lookup tables first,
 * partitions and then conference addresses, and uses them to fill the partition column of each
 * room row. Deleting a room that terminals or schedules still refer to first strips those
 * references, then deletes the schedules, then the address and room entries. Run and Stop send the
 * room's number over HTTP and then write the resulting state back to the directory and to the row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using weltedex.debug;
using weltedex.share.control;
using weltedex.ui.services.conference.prop;
using http;

namespace weltedex.ui.services.conference
{
	public class ConferenceFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		/// <summary>
		/// Source of all server access: its DS is cast to DServer for Ldap, CM and Level, and its
		/// Forms object is used when the view closes.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
		private CListView m_lvConference;
		/// <summary>
		/// One comparer lives for the whole view, so its Column, bNumeric and SortingType settings
		/// carry over from one header click to the next.
		/// </summary>
		private ListViewItemComparer m_oComparer = new ListViewItemComparer();
		private System.Windows.Forms.ContextMenu m_cmConference;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.ColumnHeader chConferenceName;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miRun;
		private System.Windows.Forms.MenuItem miStop;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.ColumnHeader chConferenceNumber;
		private System.Windows.Forms.MenuItem miDash;
		private System.Windows.Forms.ColumnHeader chPartition;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run before levelControl, because levelControl clears the
		/// context menu of m_lvConference, which is null until the designer code creates it. The
		/// constructor does not fill the list; rows appear only after LoadConferenceList is called.
		/// </summary>
		public ConferenceFrm(weltedex.share.MenuNode oServerNode)
		{
			#region Set Server
			this.m_oServerNode = oServerNode;
			#endregion
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			initComponent();
			levelControl();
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
		/// The AddRange order, not creation order, sets column positions: No.=0, Name=1, Number=2,
		/// Partition=3, Type=4, Status=5, Description=6. sListData in LoadConferenceList and the
		/// SubItems[2] and SubItems[5] lookups rely on that order. Double-click is wired to the
		/// same handler as the Properties menu item.
		/// </summary>
		private void InitializeComponent()
		{
            m_lvConference = new CListView();
            chNo = new ColumnHeader();
            chConferenceName = new ColumnHeader();
            chConferenceNumber = new ColumnHeader();
            chType = new ColumnHeader();
            chStatus = new ColumnHeader();
            chDescription = new ColumnHeader();
            m_cmConference = new ContextMenu();
            miAdd = new MenuItem();
            miRemove = new MenuItem();
            menuItem1 = new MenuItem();
            miRun = new MenuItem();
            miStop = new MenuItem();
            miDash = new MenuItem();
            miRefresh = new MenuItem();
            miProperties = new MenuItem();
            chPartition = new ColumnHeader();
            SuspendLayout();
            // 
            // m_lvConference
            // 
            m_lvConference.BackColor = SystemColors.Window;
            m_lvConference.BorderStyle = BorderStyle.None;
            m_lvConference.Columns.AddRange(new ColumnHeader[] { chNo, chConferenceName, chConferenceNumber, chPartition, chType, chStatus, chDescription });
            m_lvConference.ContextMenu = m_cmConference;
            m_lvConference.Dock = DockStyle.Fill;
            m_lvConference.FullRowSelect = true;
            m_lvConference.GridLines = true;
            m_lvConference.Location = new Point(0, 0);
            m_lvConference.Name = "m_lvConference";
            m_lvConference.Size = new Size(664, 446);
            m_lvConference.TabIndex = 0;
            m_lvConference.View = View.Details;
            m_lvConference.MouseDown += new MouseEventHandler(m_lvConference_MouseDown);
            m_lvConference.DoubleClick += new EventHandler(miProperties_Click);
            m_lvConference.ColumnClick += new ColumnClickEventHandler(m_lvConference_ColumnClick);
            // 
            // chNo
            // 
            chNo.Text = "No.";
            chNo.Width = 40;
            // 
            // chConferenceName
            // 
            chConferenceName.Text = "Conference Name";
            chConferenceName.Width = 143;
            // 
            // chConferenceNumber
            // 
            chConferenceNumber.Text = "Conference Number";
            chConferenceNumber.Width = 140;
            // 
            // chType
            // 
            chType.Text = "Conference Type";
            chType.Width = 123;
            // 
            // chStatus
            // 
            chStatus.Text = "Status";
            chStatus.Width = 80;
            // 
            // chDescription
            // 
            chDescription.Text = "Description";
            chDescription.Width = 150;
            // 
            // m_cmConference
            // 
            m_cmConference.MenuItems.AddRange(new MenuItem[] { miAdd, miRemove, menuItem1, miRun, miStop, miDash, miRefresh, miProperties });
            // 
            // miAdd
            // 
            miAdd.Index = 0;
            miAdd.Text = "Add Conference";
            miAdd.Click += new EventHandler(miAdd_Click);
            // 
            // miRemove
            // 
            miRemove.Index = 1;
            miRemove.Text = "Delete";
            miRemove.Click += new EventHandler(miRemove_Click);
            // 
            // menuItem1
            // 
            menuItem1.Index = 2;
            menuItem1.Text = "-";
            // 
            // miRun
            // 
            miRun.Index = 3;
            miRun.Text = "Run..";
            miRun.Click += new EventHandler(miRun_Click);
            // 
            // miStop
            // 
            miStop.Index = 4;
            miStop.Text = "Stop..";
            miStop.Click += new EventHandler(miStop_Click);
            // 
            // miDash
            // 
            miDash.Index = 5;
            miDash.Text = "-";
            // 
            // miRefresh
            // 
            miRefresh.Index = 6;
            miRefresh.Shortcut = Shortcut.F5;
            miRefresh.Text = "Refresh";
            miRefresh.Click += new EventHandler(miRefresh_Click);
            // 
            // miProperties
            // 
            miProperties.Index = 7;
            miProperties.Text = "Properties";
            miProperties.Click += new EventHandler(miProperties_Click);
            // 
            // chPartition
            // 
            chPartition.Text = "Partition";
            chPartition.Width = 100;
            // 
            // ConferenceFrm
            // 
            ClientSize = new Size(664, 446);
            Controls.Add(m_lvConference);
            Controls.SetChildIndex(m_lvConference, 0);
            Name = "ConferenceFrm";
            Text = "Conference Rooms";
            ResumeLayout(false);

		}
		#endregion

		#region Init Component
		private void initComponent()
		{
            Text = "Conference Rooms";
		}
        #endregion

        #region IUserLevel 멤버

        /// <summary>
        /// Monitor-level users lose both kinds of context menu, which takes away add, delete, run,
        /// stop and refresh by menu. Double-click still opens Properties, because that handler is
        /// wired to the list view itself.
        /// </summary>
        public void levelControl()
        {
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                m_lvConference.ContextMenu = null;
                m_lvConference.ContextMenuStrip = null;
            }
        }

        #endregion

        /// <summary>
        /// Rewrites the No. column from nIndex to the end as 1-based positions. For example, after
        /// the second of three rows is removed, calling with 0 turns "1","3" into "1","2".
        /// </summary>
        private void UpdateOrderNumber(int nIndex)
        {
            for (int i = nIndex; i < m_lvConference.Items.Count; i++)
                m_lvConference.Items[i].Text = (i + 1).ToString();
        }

        /// <summary>
        /// Escapes the characters that are special in LDAP search filter values (RFC 4515) as a
        /// backslash plus two hex digits. For example, "a*b" becomes "a\2ab" and "x(1)" becomes
        /// "x\281\29". Each character is looked at once, so the backslash added by one escape is
        /// never escaped again. Null comes back as null, which string concatenation then treats as
        /// empty.
        /// </summary>
        private static string EscapeFilterValue(string sValue)
        {
            if (sValue == null)
                return sValue;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in sValue)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the properties dialog in add mode, since no DN is passed. On any exception it
        /// shows the message and calls TimeoutRestart with the server node. The finally block
        /// resets the wait cursor on both paths.
        /// </summary>
        public void AddConferenceRoom()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ConferencePropertiesFrm oConferencePropertiesFrm = new ConferencePropertiesFrm(this, m_oServerNode);
                oConferencePropertiesFrm.Text = "Add Conference";
                oConferencePropertiesFrm.ShowDialog(this);
            }
            catch (Exception oException)
            {
                MessageBox.Show(this, oException.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Searches under the trunk terminal path for any entry whose cmatH323Alias equals the
        /// room's address string or whose cmatRegAddressRef holds the room's DN. Any match means
        /// the room is in use. Search errors are passed up to the caller.
        /// </summary>
        private bool IsConferenceAddressInuse(string sAddressString, string sDn)
        {
            try
            {
                string sFilter = "(|(cmatH323Alias=" + EscapeFilterValue(sAddressString) + ")(cmatRegAddressRef="
                    + EscapeFilterValue(sDn) + "))";
                ArrayList oData = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);
                if (oData.Count > 0)
                {
                    DebugView.Debug.println(DebugView.DEBUG, "IsConferenceAddressInuse(): terminal Inuse..");
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns true when at least one confocSchedule entry carries this room id in
        /// confatConfRoomId. Any exception is swallowed, so a failed search counts as not in use.
        /// </summary>
        private bool isConferenceInuse(string sId)
        {
            try
            {
                string sFilter = "(&(confatConfRoomId=" + EscapeFilterValue(sId) + ")(objectClass=confocSchedule))";
                ArrayList oData = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_SCHEDULE);
                if (oData.Count > 0)
                    return true;
            }
            catch (Exception){}
            return false;
        }

        private void miAdd_Click(object sender, EventArgs e)
        {
            AddConferenceRoom();
        }

        /// <summary>
        /// Deletes every selected room after one overall confirmation. Rooms still referenced by
        /// terminals or schedules get a second prompt and have their references removed before
        /// their own entries go. Rows are renumbered once at the end.
        /// </summary>
        private void miRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure you want to delete this conference?",
                "Confirm",
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Becomes true when the multi-item dialog returns OK. After that, later in-use
                    // rooms in the same pass are deleted without asking again.
                    bool askMessage = false;
                    // Taken before the loop because the selection shrinks as rows are removed.
                    // Which dialog appears is decided by the size of the original selection, not
                    // by how many rows are left.
                    int nSelectedItemsCount = m_lvConference.SelectedItems.Count;

                    // Always takes SelectedItems[0] because each handled item is removed from the
                    // list at the end of the pass, or deselected when kept, which shifts the next
                    // selected item to index 0.
                    while (m_lvConference.SelectedItems.Count > 0)
                    {
                        MnmItem oItem = (MnmItem)m_lvConference.SelectedItems[0];

                        // cmatTag is read without a presence check. It is the id that schedules
                        // refer to through confatConfRoomId.
                        string sCfRoomId = ((CAttribute)oItem.Entry.Attributes["cmatTag"]).Value;
                        string sCfAddressId = "";
                        string sCfAddressString = "";
                        // The address id and address string are used only when both attributes
                        // exist. Otherwise both stay empty, and the address entry delete in the
                        // not-in-use branch is skipped.
                        if (oItem.Entry.Attributes.ContainsKey("cmatConfAddressId")
                             && oItem.Entry.Attributes.ContainsKey("cmatConfAddressString"))
                        {
                            sCfAddressId = ((CAttribute)oItem.Entry.Attributes["cmatConfAddressId"]).Value;
                            sCfAddressString = ((CAttribute)oItem.Entry.Attributes["cmatConfAddressString"]).Value;
                        }

                        // Both checks run against the directory for each row. Because of the
                        // short-circuit ||, the schedule search runs only when no terminal refers
                        // to the room.
                        if (IsConferenceAddressInuse(sCfAddressString, oItem.Entry.getDn()) || isConferenceInuse(sCfRoomId))
                        {
                            DialogResult dialogRsult;

                            // With a selection of more than one room, AddressRemoveFrm is shown,
                            // and its OK result means delete this room and all later ones. With a
                            // single room, a plain Yes/No box is shown. Any result other than Yes,
                            // No or OK, for example Cancel from the multi dialog, leaves the
                            // handler.
                            if (!askMessage)
                            {
                                if (nSelectedItemsCount > 1)
                                {
                                    AddressRemoveFrm oAddressRemoveFrm = new AddressRemoveFrm();
                                    oAddressRemoveFrm.Message = "Address already included. Do you want to delete this conference?";
                                    dialogRsult = oAddressRemoveFrm.ShowDialog(this);
                                }
                                else
                                {

                                    dialogRsult = MessageBox.Show(this,
                                        "Address already included. Do you want to delete this conference?",
                                        "Confirm",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                }

                                // OK is turned into Yes so that both dialogs share the deletion
                                // path below.
                                if (dialogRsult == DialogResult.OK)
                                {
                                    askMessage = true;
                                    dialogRsult = DialogResult.Yes;
                                }
                                else if (dialogRsult == DialogResult.No)
                                {
                                    // A "No" skips the directory work and also skips the
                                    // Items.Remove at the end of the loop, so the item is
                                    // deselected for the next pass to take the next selected one.
                                    oItem.Selected = false;
                                    continue;
                                }
                                else if (dialogRsult == DialogResult.Cancel)
                                {
                                    // Leaves the loop with the remaining rows still selected and
                                    // then renumbers, so any rooms already deleted in this pass
                                    // stay deleted.
                                    break;
                                }
                            }
                            else
                            {
                                dialogRsult = DialogResult.Yes;
                            }

                            // The in-use deletion runs in a fixed order: strip terminal
                            // references, delete schedules, then delete the address entry and the
                            // room entry. This order removes every reference before the room's DN
                            // disappears.
                            if (dialogRsult == DialogResult.Yes)
                            {
                                if (oItem != null)
                                {
                                    // Repeats the search used by IsConferenceAddressInuse so that
                                    // the terminals holding a reference can be edited one by one.
                                    string sFilter = "(|(cmatH323Alias=" + EscapeFilterValue(sCfAddressString) + ")(cmatRegAddressRef="
                                        + EscapeFilterValue(oItem.Entry.getDn()) + "))";
                                    ArrayList oData = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRUNK_TERMINAL);
                                    for (int i = 0; i < oData.Count; i++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)oData[i];
                                        // A terminal without cmatTerminalT keeps type 0. int.Parse
                                        // throws on a non-numeric value, which ends the whole pass
                                        // through the outer catch and leaves any earlier changes
                                        // in place.
                                        int type = 0;
                                        if (oEntry.Attributes.ContainsKey("cmatTerminalT"))
                                        {
                                            type = int.Parse(((CAttribute)oEntry.Attributes["cmatTerminalT"]).Value);
                                        }

                                        // Only the value that belongs to the terminal's type is
                                        // removed: the alias for a plain terminal, the DN
                                        // reference for a digital telephone. Other values of the
                                        // same attribute are left alone.
                                        if (type == (int)Common.TerminalType.TERMINAL)
                                        {
                                            // H.323 Address 지우기
                                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatH323Alias", sCfAddressString);
                                        }
                                        else if (type == (int)Common.TerminalType.DIGITAL_TELEPHONE)
                                        {
                                            // Register Address Member Ref
                                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oEntry.getDn(), "cmatRegAddressRef", oItem.Entry.getDn());
                                        }
                                    }
                                    // The last-modified marker on the terminals path is touched
                                    // only when at least one terminal matched.
                                    if (oData.Count > 0) Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_TERMINALS);

                                    // Schedule 제거
                                    sFilter = "(&(confatConfRoomId=" + EscapeFilterValue(sCfRoomId) + ")(objectClass=confocSchedule))";
                                    // Every schedule for this room is deleted outright, not just
                                    // unlinked. The schedule path marker is updated only when some
                                    // schedule was found.
                                    oData = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_SCHEDULE);
                                    for (int i = 0; i < oData.Count; i++)
                                    {
                                        CLdapEntry oEntry = (CLdapEntry)oData[i];
                                        ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oEntry.getDn());
                                    }
                                    if (oData.Count > 0) Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_SCHEDULE);

                                    // Address & Room 제거
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry("cmatTag=" + sCfAddressId + "," + Common.PATH_CONFERENCE_ADDRESS);
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                                    // Marks the conference address path as changed after both the
                                    // address entry and the room entry are gone.
                                    Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_CONFERENCE_ADDRESS);
                                }
                                else
                                    return;
                            }
                            else
                                return;
                        }
                        else
                        {
                            // Not in use: the room and, when it has one, its address entry are
                            // deleted directly, with no extra prompt.
                            if (oItem != null)
                            {
                                if (sCfAddressId.CompareTo("") != 0)
                                {
                                    ((DServer)m_oServerNode.DS).Ldap.deleteEntry("cmatTag=" + sCfAddressId + "," + Common.PATH_CONFERENCE_ADDRESS);
                                }
                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getDn());
                                Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_CONFERENCE_ADDRESS);
                            }
                            else
                                return;
                        }
                        // Removing the row also removes it from SelectedItems, which is what moves
                        // the loop on to the next selected room.
                        m_lvConference.Items.Remove(oItem);
                    }
                    // Renumbering runs after Cancel or a finished pass, but not after a return or
                    // an exception, so the No. column can show gaps after those.
                    UpdateOrderNumber(0);
                }
                catch (Exception oException)
                {
                     // A failure part-way through leaves earlier deletions in the directory and
                     // their rows removed from the list. The error is logged, shown, and passed to
                     // TimeoutRestart.
                     DebugView.Debug.println(oException.ToString());
                     MessageBox.Show(this, oException.Message, "Error",
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                     Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
                   
                }
            }
        }

        /// <summary>
        /// Also the double-click handler. With nothing selected, SelectedItems[0] throws, and that
        /// lands in the error box and TimeoutRestart like any other failure. Passing the DN opens
        /// the dialog for the existing entry.
        /// </summary>
        private void miProperties_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                MnmItem oItem = (MnmItem)m_lvConference.SelectedItems[0];
                ConferencePropertiesFrm oConferencePropertiesFrm = new ConferencePropertiesFrm(this, m_oServerNode, oItem.Entry.getDn());
                oConferencePropertiesFrm.Text = "Conference Properties";
                oConferencePropertiesFrm.ShowDialog(this);
            }
            catch (Exception oException)
            {
                MessageBox.Show(this, oException.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Asks the conference server over HTTP to start the selected room, using the host, port
        /// and credentials from CM. The CSocketMgr is built outside the try, so a failure in its
        /// constructor is not caught here.
        /// </summary>
        private void miRun_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to run conference?", 
                "Conference",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CSocketMgr http = new CSocketMgr(((DServer)m_oServerNode.DS).CM.Host,
                    ((DServer)m_oServerNode.DS).CM.HttpPort,
                    ((DServer)m_oServerNode.DS).CM.HttpAuth,
                    ((DServer)m_oServerNode.DS).CM.HttpId,
                    ((DServer)m_oServerNode.DS).CM.HttpPassword);

                try
                {
                    // SubItems[2] is the Conference Number column, filled from
                    // cmatConfAddressString, and it is what the server is given.
                    MnmItem oItem = (MnmItem)m_lvConference.SelectedItems[0];
                    // conference No.
                    string sNo = oItem.SubItems[2].Text;

                    ArrayList arrRet = http.startConf(sNo);
                    if (arrRet != null)
                    {
                        // A first response element of "1", after line breaks are stripped, means
                        // success. An empty response list makes arrRet[0] throw, which ends up in
                        // the catch below.
                        if (((string)arrRet[0]).Replace("\r\n", "").CompareTo("1") == 0)
                        { 
                            // Run submenu에서 클릭했을 때, DB데이터에 conference state을 반영
                            if (SetConferenceState(oItem.Entry.getDn(), Common.CMAT_CS_RUNNING))
                            {
                                oItem.SubItems[5].Text = Common.GetConferenceStateString(Common.CMAT_CS_RUNNING);
                                oItem.Status = Common.CMAT_CS_RUNNING;
                                MessageBox.Show(this, "Run conference successful! ",
                                    "Run", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }                            
                        }
                        else
                        {
                            string sErrorMsg = "";
                            if (arrRet.Count > 1)
                            {
                                sErrorMsg = (string)arrRet[1];
                            }
                            // A room the server reports as already running is marked running in
                            // the directory and the row, but the failure message is still shown
                            // with the server's text.
                            if (sErrorMsg.CompareTo("Already on going") == 0)
                            {
                                SetConferenceState(oItem.Entry.getDn(), Common.CMAT_CS_RUNNING);
                                oItem.SubItems[5].Text = Common.GetConferenceStateString(Common.CMAT_CS_RUNNING);
                                oItem.Status = Common.CMAT_CS_RUNNING;
                            }

                            MessageBox.Show(this, "Run conference failed! : " + sErrorMsg,
                                "Run", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "Run conference failed!",
                            "Run", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }


                }
                catch (Exception oException)
                {
                    MessageBox.Show(this, oException.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
                }
            }            
        }

        /// <summary>
        /// Mirrors miRun_Click with stopConf. The difference is that any non-success answer also
        /// marks the room not running in the directory and in the row, whatever the error text
        /// says.
        /// </summary>
        private void miStop_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to stop conference?",
                "Conference",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                CSocketMgr http = new CSocketMgr(((DServer)m_oServerNode.DS).CM.Host,
                ((DServer)m_oServerNode.DS).CM.HttpPort,
                ((DServer)m_oServerNode.DS).CM.HttpAuth,
                ((DServer)m_oServerNode.DS).CM.HttpId,
                ((DServer)m_oServerNode.DS).CM.HttpPassword);

                try
                {
                    MnmItem oItem = (MnmItem)m_lvConference.SelectedItems[0];
                    // conference No.
                    string sNo = oItem.SubItems[2].Text;

                    ArrayList arrRet = http.stopConf(sNo);

                    if (arrRet != null)
                    {
                        if (((string)arrRet[0]).Replace("\r\n", "").CompareTo("1") == 0)
                        {
                            // Stop submenu에서 클릭했을 때, DB데이터에 conference state을 반영
                            if (SetConferenceState(oItem.Entry.getDn(), Common.CMAT_CS_NOT_RUNNING))
                            {
                                oItem.SubItems[5].Text = Common.GetConferenceStateString(Common.CMAT_CS_NOT_RUNNING);
                                oItem.Status = Common.CMAT_CS_NOT_RUNNING;
                                MessageBox.Show(this, "Stop conference successful! ",
                                    "Stop", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            string sErrorMsg = "";
                            if (arrRet.Count > 1)
                            {
                                sErrorMsg = (string)arrRet[1];
                            }

                            // Written before the failure box is shown, so the list and the
                            // directory both show the room stopped even when the server refused.
                            SetConferenceState(oItem.Entry.getDn(), Common.CMAT_CS_NOT_RUNNING);
                            oItem.SubItems[5].Text = Common.GetConferenceStateString(Common.CMAT_CS_NOT_RUNNING);
                            oItem.Status = Common.CMAT_CS_NOT_RUNNING;

                            MessageBox.Show(this, "Stop conference failed! : " + sErrorMsg,
                                "Stop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "Stop conference failed!",
                            "Stop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                catch (Exception oException)
                {
                    MessageBox.Show(this, oException.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
                }
            }
        }

        /// <summary>
        /// Sets the context menu items for whatever is under the cursor at right-click. Everything
        /// is enabled first, because the previous right-click may have disabled items.
        /// </summary>
        private void m_lvConference_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MnmItem oItem = (MnmItem)m_lvConference.GetItemAt(e.X, e.Y);
                if (oItem != null)
                {
                    for (int i = 0; i < m_cmConference.MenuItems.Count; i++)
                        this.m_cmConference.MenuItems[i].Enabled = true;

                    // The room whose cmatTag is "1" can never be deleted from the menu.
                    if (oItem.Id.CompareTo("1") == 0)
                    {
                        miRemove.Enabled = false;
                    }

                    // Run and Stop are offered only for USER-type rooms. This matches Type, which
                    // LoadConferenceList sets from cmatConferenceT.
                    if (oItem.Type == (int)Common.CONFERENCE_TYPE.USER)
                    {
                        miRun.Enabled = true;
                        miStop.Enabled = true;
                    }
                    else
                    {
                        miRun.Enabled = false;
                        miStop.Enabled = false;
                    }
                }
                else
                {
                    // A click on empty space disables the item-specific actions. Add and Refresh
                    // stay enabled.
                    miRun.Enabled = false;
                    miStop.Enabled = false;
                    miRemove.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }

        #region LoadConferenceList
        /// <summary>
        /// Rebuilds the list from three directory searches. The partition and address tables are
        /// filled first, and the rows are cleared only after both of those searches succeed.
        /// </summary>
        public void LoadConferenceList()
        {
            try
            {
                Hashtable oPartitionList = new Hashtable();
                Hashtable oConferenceAddressList = new Hashtable();
                string sId = "", sPath = "";

                ArrayList oPartitions = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);
                for (int i = 0; i < oPartitions.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oPartitions[i];
                    string sPartitionTag = "", sName = "";

                    try
                    {
                        if (oEntry.Attributes.ContainsKey("cmatTag"))
                            sPartitionTag = ((CAttribute)(oEntry.Attributes["cmatTag"])).Value;

                        if (oEntry.Attributes.ContainsKey("cn"))
                            sName = ((CAttribute)(oEntry.Attributes["cn"])).Value;

                        // Hashtable.Add throws on a tag that is already present. The catch logs it
                        // and keeps the first name, and a missing tag is stored under the empty
                        // key.
                        oPartitionList.Add(sPartitionTag, sName);
                    }
                    catch (Exception e)
                    {
                        DebugView.Debug.println(e.ToString());
                    }
                }

                // conference address
                ArrayList oConferenceAddresses = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocConfAddress)", Common.PATH_CONFERENCE_ADDRESS);
                for (int i = 0; i < oConferenceAddresses.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oConferenceAddresses[i];
                    sId = "";
                    string sAddressPartitionId = "";

                    try
                    {
                        if (oEntry.Attributes.ContainsKey("cmatTag"))
                            sId = ((CAttribute)(oEntry.Attributes["cmatTag"])).Value;

                        if (oEntry.Attributes.ContainsKey("cmatPartitionId"))
                            sAddressPartitionId = ((CAttribute)(oEntry.Attributes["cmatPartitionId"])).Value;

                        // Maps an address tag to its partition id, which is what the room rows are
                        // looked up against below.
                        oConferenceAddressList.Add(sId, sAddressPartitionId);
                    }
                    catch (Exception e)
                    {
                        DebugView.Debug.println(e.ToString());
                    }
                }

                string sAId = "", sPartitionId = "", sCfAddressId = "";
                // Rows are cleared here, so if a later exception stops the loop, the list holds
                // only the rooms added before it.
                m_lvConference.Items.Clear();

                ArrayList oConferences = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocConference)", Common.PATH_CONFERENCE_ROOMS);
                weltedex.debug.DebugView.Debug.println("# conf address :  " + oConferenceAddresses.Count + ", room: " + oConferences.Count);

                for (int i = 0; i < oConferences.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oConferences[i];
                    sAId = "";
                    sPartitionId = "";
                    sCfAddressId = "";


                    if (oEntry.Attributes.ContainsKey("cmatConfAddressId"))
                    {
                        sCfAddressId = ((CAttribute)oEntry.Attributes["cmatConfAddressId"]).Value;
                        if (sCfAddressId.CompareTo("") != 0)
                            sPartitionId = oConferenceAddressList[sCfAddressId].ToString();
                    }

                    if (oEntry.Attributes.ContainsKey("cmatTag"))
                        sAId = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;

                    string[] sListData = new string[7];

                    // No. starts at 1 in directory order. Sorting or deleting rows can later
                    // change it, and UpdateOrderNumber restores it.
                    sListData[0] = (i + 1).ToString();
                    sListData[1] = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    if (oEntry.Attributes.ContainsKey("cmatConfAddressString"))
                        sListData[2] = ((CAttribute)oEntry.Attributes["cmatConfAddressString"]).Value;

                    if (sPartitionId.CompareTo("") != 0)
                    {
                        try
                        {
                            // A partition id with no matching partition is logged and its cell is
                            // left blank, and the row is still added.
                            sListData[3] = oPartitionList[sPartitionId].ToString();
                        }
                        catch (Exception e)
                        {
                            weltedex.debug.DebugView.Debug.println(e.ToString());
                        }
                    }

                    int type = 0;
                    if (oEntry.Attributes.ContainsKey("cmatConferenceT"))
                    {
                        // The type code is shown as text here and stored again on the item below.
                        // Column sorting and the Run/Stop check use the stored value.
                        type = int.Parse(((CAttribute)oEntry.Attributes["cmatConferenceT"]).Value);
                        sListData[4] = Common.GetConferenceTypeString(type);
                    }

                    if (oEntry.Attributes.ContainsKey("cmatConferenceState"))
                    {
                        int confState = int.Parse(((CAttribute)oEntry.Attributes["cmatConferenceState"]).Value);
                        sListData[5] = Common.GetConferenceStateString(confState);
                    }

                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        sListData[6] = ((CAttribute)oEntry.Attributes["description"]).Value;
                    }

                    MnmItem oMnmItem = new MnmItem(sListData,oEntry);
                    oMnmItem.Id = sAId;
                    if (oEntry.Attributes.ContainsKey("cmatConferenceState"))
                        oMnmItem.Status = int.Parse(((CAttribute)oEntry.Attributes["cmatConferenceState"]).Value);
                    // Unlike the display code above, this reads cmatConferenceT with no
                    // ContainsKey check.
                    oMnmItem.Type = int.Parse(((CAttribute)oEntry.Attributes["cmatConferenceT"]).Value);
                    m_lvConference.Items.Add(oMnmItem);
                }

            }
            catch (NullReferenceException oException)
            {
                DebugView.Debug.println(oException.ToString());
            }
            catch (Exception oException)
            {
                throw oException;
            }
        }
        #endregion

        #region SetConferenceState
        /// <summary>
        /// Replaces cmatConferenceState on the entry at sPath with the single numeric value of
        /// nState, for example 1 becomes "1". It returns true after a successful write and
        /// otherwise throws, so it never returns false.
        /// </summary>
        public bool SetConferenceState(string sPath, int nState)
        {
            try
            {
                Hashtable hash = new Hashtable();
                ArrayList terminalProperties = new ArrayList();

                //confState로 set
                terminalProperties.Add(nState.ToString() + "");
                hash.Add("cmatConferenceState", new CAttribute("cmatConferenceState", terminalProperties, false));

                ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(sPath, hash);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Gives outside code the underlying list view, including its items and selection.
        /// </summary>
        public ListView GetListControl()
        {
            return m_lvConference;
        }

        /// <summary>
        /// When a server node is set, tells its DsForm that this conference view is going away.
        /// </summary>
        private void ConferenceFrm_Closed(object sender, EventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveConferenceFrm();
            }
        }



        /// <summary>
        /// Sorts by the clicked column. No. (0) and Conference Number (2) compare as numbers and
        /// the rest as text.
        /// </summary>
        private void m_lvConference_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            m_oComparer.Column = e.Column;
            switch (e.Column)
            {
                case 0:
                case 2:
                    m_oComparer.bNumeric = true;
                    break;
                default:
                    m_oComparer.bNumeric = false;
                    break;
            }
            // The direction flips on every click, even when a different column is clicked. So
            // clicking Name and then Status sorts Name in one direction and Status in the other.
            if (m_oComparer.SortingType == SortOrder.Ascending)
                m_oComparer.SortingType = SortOrder.Descending;
            else
                m_oComparer.SortingType = SortOrder.Ascending;

            ((ListView)sender).ListViewItemSorter = m_oComparer;
            ((ListView)sender).Sort();
        }

        /// <summary>
        /// F5 or the menu reloads the whole list from the directory. Exceptions other than null
        /// references are not caught here.
        /// </summary>
        private void miRefresh_Click(object sender, EventArgs e)
        {
            LoadConferenceList();
        }
    }
    
}
