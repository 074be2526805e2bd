/*
 * Shows the conference schedules stored in an LDAP directory as a docked list view, with a
 * right-click menu to add, delete, refresh or open properties. LoadScheduleList first builds a
 * room tag-to-name map, then fills one row per schedule entry and keeps that directory entry on
 * the row item. Double-click and Properties pass the entry's DN to a modal properties dialog.
 * Delete removes the entry from the directory and then notifies the call manager using the entry's
 * tag. The constructor must call levelControl after InitializeComponent, because levelControl
 * removes the menu that InitializeComponent attaches and needs the list view to exist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.services.conference.prop;

namespace weltedex.ui.services.conference
{
    public class ConferenceScheduleFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
    {
        private weltedex.share.control.CListView lvConferenceSchedule;
        private System.ComponentModel.IContainer components = null;

        private ColumnHeader chNo;
        private ColumnHeader chName;
        private ColumnHeader chConferenceRoom;
        private ColumnHeader chStartTime;
        private ColumnHeader chDuration;
        private ColumnHeader chRecurrence;
        private ColumnHeader chEnable;
        private ColumnHeader chDescription;
        private ContextMenuStrip cmsSchedule;
        private ToolStripMenuItem miAdd;
        private ToolStripMenuItem miDelete;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miRefresh;
        private ToolStripMenuItem miProperties;
        /// <summary>
        /// Server node shared by every handler: its DS is cast to DServer for directory access and
        /// the user level, and it is also passed to the dialogs and to TimeoutRestart.
        /// </summary>
        private MenuNode m_oServerNode;

        /// <summary>
        /// Direction of the last column-click sort. It is shared by all columns, so clicking a
        /// different column still flips relative to the previous sort.
        /// </summary>
        private SortOrder m_oSorting;//降順・昇順


        /// <summary>
        /// The components container owns cmsSchedule, so disposing it also disposes the context
        /// menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvConferenceSchedule = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chConferenceRoom = new System.Windows.Forms.ColumnHeader();
            this.chStartTime = new System.Windows.Forms.ColumnHeader();
            this.chDuration = new System.Windows.Forms.ColumnHeader();
            this.chRecurrence = new System.Windows.Forms.ColumnHeader();
            this.chEnable = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSchedule.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvConferenceSchedule
            // 
            this.lvConferenceSchedule.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvConferenceSchedule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chConferenceRoom,
            this.chStartTime,
            this.chDuration,
            this.chRecurrence,
            this.chEnable,
            this.chDescription});
            this.lvConferenceSchedule.ContextMenuStrip = this.cmsSchedule;
            this.lvConferenceSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvConferenceSchedule.FullRowSelect = true;
            this.lvConferenceSchedule.GridLines = true;
            this.lvConferenceSchedule.IsSubItemNotChanged = false;
            this.lvConferenceSchedule.Location = new System.Drawing.Point(0, 28);
            this.lvConferenceSchedule.Name = "lvConferenceSchedule";
            this.lvConferenceSchedule.Size = new System.Drawing.Size(569, 417);
            this.lvConferenceSchedule.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvConferenceSchedule.TabIndex = 10;
            this.lvConferenceSchedule.UseCompatibleStateImageBehavior = false;
            this.lvConferenceSchedule.View = System.Windows.Forms.View.Details;
            this.lvConferenceSchedule.DoubleClick += new System.EventHandler(this.lvConferenceSchedule_DoubleClick);
            this.lvConferenceSchedule.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvConferenceSchedule_ColumnClick);
            this.lvConferenceSchedule.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvConferenceSchedule_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Schedule Name";
            this.chName.Width = 120;
            // 
            // chConferenceRoom
            // 
            this.chConferenceRoom.Text = "Conference Room";
            this.chConferenceRoom.Width = 120;
            // 
            // chStartTime
            // 
            this.chStartTime.Text = "Start Time";
            this.chStartTime.Width = 80;
            // 
            // chDuration
            // 
            this.chDuration.Text = "Duration";
            // 
            // chRecurrence
            // 
            this.chRecurrence.Text = "Recurrence";
            // 
            // chEnable
            // 
            this.chEnable.Text = "Enable";
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 100;
            // 
            // cmsSchedule
            // 
            this.cmsSchedule.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsSchedule.Name = "cmsPsPreference";
            this.cmsSchedule.Size = new System.Drawing.Size(217, 120);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(216, 22);
            this.miAdd.Text = "Add Conference Schedule";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(216, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(213, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(216, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(216, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvConferenceSchedule_DoubleClick);
            // 
            // ConferenceScheduleFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvConferenceSchedule);
            this.Name = "ConferenceScheduleFrm";
            this.Size = new System.Drawing.Size(569, 445);
            this.Controls.SetChildIndex(this.lvConferenceSchedule, 0);
            this.cmsSchedule.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void initComponent()
        {
            this.Text = "Conference Schedule";
        }

        public ConferenceScheduleFrm(MenuNode oServerNode)
        {
            // Stored first because levelControl, called at the end of the constructor, reads the
            // node's user level.
            this.m_oServerNode = oServerNode;

            // フォームデザイナーによって必要
            InitializeComponent();

            // カスタマイズオブジェクトの初期化
            initComponent();


            // Starts at None even though the list view itself sorts ascending, so the first column
            // click sorts descending.
            m_oSorting = SortOrder.None;

            levelControl();
        }

        /// <summary>
        /// ユーザレベル
        /// </summary>
        public void levelControl()
        {
            // The cast requires DS to be a DServer; any other type throws InvalidCastException out
            // of the constructor.
            if (((weltedex.comm.DServer)this.m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                //Monitorユーザの場合
                this.lvConferenceSchedule.ContextMenu = null;
                // Monitor users lose the whole add/delete/refresh/properties menu, but the
                // DoubleClick handler stays attached, so they can still open the properties
                // dialog.
                this.lvConferenceSchedule.ContextMenuStrip = null;
            }
        }

         /// <summary>
        /// Get the Conference Room Hash using in Conference Schedule frame
        /// </summary>
        private System.Collections.Hashtable getConferenceRoomHash()
        {
            // Maps each room's cmatTag to its cn so that schedule rows can show the room name
            // instead of its id.
            System.Collections.Hashtable HashConferenceRoom = new System.Collections.Hashtable();

            // Any exception, such as Hashtable.Add rejecting a duplicate tag, ends the loop early.
            // The rooms added so far are still returned, and the error goes only to debug output.
            try
            {
                System.Collections.ArrayList arrEntries = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocConference)", Common.PATH_CONFERENCE_ROOMS);
                for (int i = 0; i < arrEntries.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)arrEntries[i];
                    string sTag = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatTag"]).Value;
                    string sName = ((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value;
                    HashConferenceRoom.Add(sTag, sName);
                }

            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }

            return HashConferenceRoom;
        }

        public void LoadScheduleList()
        {
            try
            {
                System.Collections.Hashtable ConferenceRoomHash = getConferenceRoomHash();

                // The list is cleared before the search, so a failing search leaves it empty
                // rather than stale.
                this.lvConferenceSchedule.Items.Clear();
                System.Collections.ArrayList arrEntries = ((DServer)this.m_oServerNode.DS).Ldap.searchDirectory("(objectClass=confocSchedule)", Common.PATH_SCHEDULE);
                for (int i = 0; i < arrEntries.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)arrEntries[i];
                    // Name and description are optional attributes and default to empty strings.
                    string sName = "";
                    string sDescription = "";
                    if (oEntry.Attributes.ContainsKey("cn"))
                    {
                        sName = ((weltedex.ldap.CAttribute)oEntry.Attributes["cn"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        sDescription = ((weltedex.ldap.CAttribute)oEntry.Attributes["description"]).Value;
                    }

                    // Eight slots match the eight columns. The room and duration slots stay null
                    // when their data is absent.
                    String[] sLvItem = new String[8];
                    // The number is the 1-based position in the search result, not a stored value;
                    // after sorting, each number stays with its row.
                    sLvItem[0] = (i + 1).ToString();//NO
                    sLvItem[1] = sName;//スケジュール名
                    sLvItem[7] = sDescription;//説明		        
                    String conferenceRoomId = ((weltedex.ldap.CAttribute)oEntry.Attributes["confatConfRoomId"]).Value;
                    // A room id that has no match in the map leaves the room column blank.
                    if (ConferenceRoomHash.ContainsKey(conferenceRoomId))
                    {
                        sLvItem[2] = ConferenceRoomHash[conferenceRoomId].ToString();//Conference Room
                    }
                    String sStartDateTime = ((weltedex.ldap.CAttribute)oEntry.Attributes["confatStartDatetime"]).Value;

                    // The gap is treated as whole hours. With a gap of 9, a stored start time of
                    // 1200Z parses as 12:00 and is shown as 03:00:00.
                    TimeSpan timespanUtcTime = new TimeSpan(Common.GetUtcToCurrentTimeGap(), 0, 0);

                    // In the ParseExact pattern, the trailing Z must appear literally in the
                    // value. Any other layout throws FormatException, which reaches the general
                    // catch with the earlier rows already added.
                    sLvItem[3] = DateTime.ParseExact(sStartDateTime, "yyyyMMddHHmmZ", null).Subtract(timespanUtcTime).ToString("yyyy-MM-dd HH:mm:ss");//Start Time

                    if (oEntry.Attributes.ContainsKey("confatDuration"))
                    {
                        // The duration is shown as stored, with " sec" appended; no unit
                        // conversion is done.
                        sLvItem[4] = ((weltedex.ldap.CAttribute)oEntry.Attributes["confatDuration"]).Value + " sec";//Duration
                    }
                    sLvItem[5] = "";
                    if (oEntry.Attributes.ContainsKey("confatRecurrenceEnable"))
                    {
                        String value = ((weltedex.ldap.CAttribute)oEntry.Attributes["confatRecurrenceEnable"]).Value;
                        // The test is case-insensitive: only a value equal to TRUE after
                        // upper-casing shows the ● mark, and anything else leaves the cell blank.
                        if (value.ToUpper().CompareTo("TRUE") == 0)
                        {
                            sLvItem[5] = "●";//Recurrence
                        }
                    }
                    sLvItem[6] = "";
                    if (oEntry.Attributes.ContainsKey("cmatEnable"))
                    {
                        String value = ((weltedex.ldap.CAttribute)oEntry.Attributes["cmatEnable"]).Value;
                        if (value.ToUpper().CompareTo("TRUE") == 0)
                        {
                            sLvItem[6] = "●";//Enable
                        }
                    }

                    // The entry is kept on the item so that the properties and delete handlers can
                    // reach its DN and attributes without searching again.
                    MnmItem oLvItems = new MnmItem(sLvItem, oEntry);
                    this.lvConferenceSchedule.Items.Add(oLvItems);
                }
            }
            catch (NullReferenceException ex)
            {
                // A NullReferenceException is only logged: no message box, no TimeoutRestart, and
                // the rows added before it stay in the list.
                weltedex.debug.DebugView.Debug.println(ex.ToString());

            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());

                MessageBox.Show(this, ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Other errors are shown to the user and then handed to TimeoutRestart together
                // with the server node.
                Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);

            }

        }


        /// <summary>
        /// ColumnHeaderのクリック時
        /// </summary>	
        private void lvConferenceSchedule_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The comparer sorts by the clicked column index.
            ListViewItemComparer lvwItemComparer = new ListViewItemComparer(e.Column);

            //No列は数値として比較
            if (e.Column == 0)
            {
                // The No. column is compared as numbers; as text, "10" would sort before "2".
                lvwItemComparer.bNumeric = true;
            }

            // Trace: None and Ascending both lead to a descending sort, and the next click sorts
            // ascending, so the direction alternates on every click.
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    lvwItemComparer.SortingType = SortOrder.Descending;
                    this.lvConferenceSchedule.ListViewItemSorter = lvwItemComparer;
                    this.lvConferenceSchedule.Sort();									//ソート実行
                    m_oSorting = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    lvwItemComparer.SortingType = SortOrder.Ascending;
                    this.lvConferenceSchedule.ListViewItemSorter = lvwItemComparer;
                    this.lvConferenceSchedule.Sort();									//ソート実行
                    m_oSorting = SortOrder.Ascending;
                    break;
            }

        }


        /// <summary>
        /// アイテムをダブルクリックした時
        /// </summary>	
        private void lvConferenceSchedule_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // With nothing selected, this index throws, and the catch below shows the error
                // and calls TimeoutRestart.
                MnmItem oLvItem = (MnmItem)lvConferenceSchedule.SelectedItems[0];

                // The three-argument constructor opens an existing schedule by its DN; AddSchedule
                // uses the two-argument form for a new one.
                ConferenceSchedulePropertiesFrm frm = new ConferenceSchedulePropertiesFrm(this, m_oServerNode, oLvItem.Entry.getDn());
                frm.ShowDialog(this);

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);

            }
            finally
            {
                // The cursor is reset in finally, so it is restored whether the dialog closes
                // normally or throws.
                this.Cursor = Cursors.Default;

            }
        }


        /// <summary>
        /// マウスのボタンを押した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvConferenceSchedule_MouseDown(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Right)
            {
                // GetItemAt returns null when the click is on empty space, and casting null to
                // MnmItem is allowed.
                MnmItem oItem = (MnmItem)lvConferenceSchedule.GetItemAt(e.X, e.Y);

                if (oItem != null)
                {
                    //すべてのメニュー選択可能
                    for (int i = 0; i < cmsSchedule.Items.Count; i++)
                    {
                        // This loop enables every item, the separator included. The else branch
                        // only disables Delete and Properties and leaves Add and Refresh as they
                        // are.
                        cmsSchedule.Items[i].Enabled = true;
                    }
                }
                else
                {
                    //削除・プロパティ選択不可
                    this.miDelete.Enabled = false;
                    this.miProperties.Enabled = false;
                }
            }
        }


        /// <summary>
        /// ListViewコントロール取得
        /// <returns>ListViewコントロール</returns>
        /// </summary>	
        public ListView GetLvControl()
        {
            return lvConferenceSchedule;

        }

        /// <summary>
        /// 新規スケジュール
        /// </summary>
        public void AddSchedule()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;


                // The dialog opens modally.
                ConferenceSchedulePropertiesFrm frm = new ConferenceSchedulePropertiesFrm(this, m_oServerNode);
                frm.ShowDialog(this);

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);

            }
            finally
            {
                this.Cursor = Cursors.Default;

            }
        }

        /// <summary>
        /// 新規スケジュールクリック時
        /// </summary>	
        private void miAdd_Click(object sender, EventArgs e)
        {
            AddSchedule();
        }

        /// <summary>
        /// 削除メニュークリック時
        /// </summary>	
        private void miDelete_Click(object sender, EventArgs e)
        {
            DialogResult Rst;
            // A single confirmation covers every selected row.
            Rst = MessageBox.Show(this, "Do you want to delete schedule?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (Rst != DialogResult.Yes)
            {
                return;
            }
            // Each pass removes SelectedItems[0] from the list, so the loop shrinks the selection
            // until it is empty. An item whose directory delete fails is deselected and stays in
            // the list, and the error is shown.
            while (lvConferenceSchedule.SelectedItems.Count > 0)
            {
                MnmItem item = (MnmItem)lvConferenceSchedule.SelectedItems[0];
                try
                {
                    // The tag is read before the deletion because the notify path below needs it.
                    String tag = ((weltedex.ldap.CAttribute)item.Entry.Attributes["cmatTag"]).Value;

                    ((DServer)this.m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                    item.Remove();

                    // The notify runs after the entry is deleted and the row removed, so if it
                    // throws, only the error message shows and the deletion stands.
                    Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/conference/schedule/remove/" + tag);


                }
                catch (Exception ex)
                {
                    weltedex.debug.DebugView.Debug.println(ex.ToString());
                    MessageBox.Show(this, ex.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    item.Selected = false;
                }
            }


        }
        /// <summary>
        /// 更新メニュークリック時
        /// </summary>	
        private void miRefresh_Click(object sender, EventArgs e)
        {
            // Reloading rebuilds the room map, renumbers the rows and drops the current selection.
            this.LoadScheduleList();
        }

        /// <summary>
        /// フォームを閉じるとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConferenceScheduleFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The null check guards the call below, and Forms must be a DsForm or the cast throws.
            if (this.m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveConferenceScheduleFrm();
            }

        }



    }
}
