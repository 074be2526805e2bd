/*
 * Shows a server's media classes from the LDAP directory in a list, and lets the user add,
 * inspect, sort, refresh and delete them from a context menu. LoadMediaClass fills the list from
 * the directory, and each row keeps its LDAP entry for the menu and delete handlers to use.
 * Deleting a media class that is still referenced first rewrites the conference entries that point
 * at it, then removes the entry. The shared server node supplies both the LDAP connection and the
 * user level, and a monitor-level user gets no context menu. The constructor must run
 * InitializeComponent before levelControl, because levelControl changes the list's menus.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex.ui.services.conference.prop;

namespace weltedex.ui.services.conference
{
	public class MediaClassFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{

		#region fields definition
		/// <summary>
		/// The eight columns below are in the same order as the eight-slot string array built in
		/// LoadMediaClass, so adding or moving a column means changing that array too.
		/// </summary>
		weltedex.share.control.CListView lvMediaClass;
		ColumnHeader chNo;
		ColumnHeader chName;
		ColumnHeader chAudioCodec;
		ColumnHeader chVideoCodec;
		ColumnHeader chPictureSize;
		ColumnHeader chTargetRate;
		ColumnHeader chFrameRate;
		ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenuStrip cmsMediaClass;
		private ToolStripMenuItem miAdd;
		private ToolStripMenuItem miDelete;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem miRefresh;
		private ToolStripMenuItem miProperties;
        /// <summary>
        /// Server node whose DS is cast to DServer for both the user level and every LDAP search,
        /// update and delete in this control.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;
        /// <summary>
        /// Sort direction last applied by a column click; one value is shared by all columns, so
        /// clicking a different column still flips the direction.
        /// </summary>
        private SortOrder m_oSorting;
		#endregion

		#region private method
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees the designer container, which owns the context menu strip, before the base
			// control is disposed.
			if( disposing && components != null )
			{
				components.Dispose();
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
            this.lvMediaClass = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chAudioCodec = new System.Windows.Forms.ColumnHeader();
            this.chVideoCodec = new System.Windows.Forms.ColumnHeader();
            this.chPictureSize = new System.Windows.Forms.ColumnHeader();
            this.chTargetRate = new System.Windows.Forms.ColumnHeader();
            this.chFrameRate = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmsMediaClass = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMediaClass.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvMediaClass
            // 
            this.lvMediaClass.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvMediaClass.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chAudioCodec,
            this.chVideoCodec,
            this.chPictureSize,
            this.chTargetRate,
            this.chFrameRate,
            this.chDescription});
            this.lvMediaClass.ContextMenuStrip = this.cmsMediaClass;
            this.lvMediaClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMediaClass.FullRowSelect = true;
            this.lvMediaClass.GridLines = true;
            this.lvMediaClass.IsSubItemNotChanged = false;
            this.lvMediaClass.Location = new System.Drawing.Point(0, 28);
            this.lvMediaClass.Name = "lvMediaClass";
            this.lvMediaClass.Size = new System.Drawing.Size(583, 426);
            this.lvMediaClass.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvMediaClass.TabIndex = 9;
            this.lvMediaClass.UseCompatibleStateImageBehavior = false;
            this.lvMediaClass.View = System.Windows.Forms.View.Details;
            this.lvMediaClass.DoubleClick += new System.EventHandler(this.lvMediaClass_DoubleClick);
            this.lvMediaClass.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvMediaClass_ColumnClick);
            this.lvMediaClass.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvMediaClass_MouseDown);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chName
            // 
            this.chName.Text = "Class Name";
            this.chName.Width = 120;
            // 
            // chAudioCodec
            // 
            this.chAudioCodec.Text = "Audio Codec";
            this.chAudioCodec.Width = 80;
            // 
            // chVideoCodec
            // 
            this.chVideoCodec.Text = "Video Codec";
            this.chVideoCodec.Width = 80;
            // 
            // chPictureSize
            // 
            this.chPictureSize.Text = "Picture Size";
            this.chPictureSize.Width = 80;
            // 
            // chTargetRate
            // 
            this.chTargetRate.Text = "Target Rate";
            this.chTargetRate.Width = 80;
            // 
            // chFrameRate
            // 
            this.chFrameRate.Text = "Frame Rate";
            this.chFrameRate.Width = 80;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 100;
            // 
            // cmsMediaClass
            // 
            this.cmsMediaClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmsMediaClass.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
            this.cmsMediaClass.Name = "cmsPsPreference";
            this.cmsMediaClass.Size = new System.Drawing.Size(167, 120);
            // 
            // miAdd
            // 
            this.miAdd.Name = "miAdd";
            this.miAdd.Size = new System.Drawing.Size(166, 22);
            this.miAdd.Text = "Add Media Class";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miDelete
            // 
            this.miDelete.Name = "miDelete";
            this.miDelete.Size = new System.Drawing.Size(166, 22);
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(163, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(166, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(166, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.lvMediaClass_DoubleClick);
            // 
            // MediaClassFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvMediaClass);
            this.Name = "MediaClassFrm";
            this.Size = new System.Drawing.Size(583, 454);
            this.Controls.SetChildIndex(this.lvMediaClass, 0);
            this.cmsMediaClass.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void initComponent()
        {
            // Title of this content control.
            this.Text = "Media Class";
        }

		#endregion

		private System.ComponentModel.IContainer components = null;

		#region constructor/destructor
		public MediaClassFrm( weltedex.share.MenuNode oServerNode )
		{
            // Stored before InitializeComponent because levelControl, called below, reads the user
            // level through this node.
            m_oServerNode = oServerNode;			

			InitializeComponent();
            initComponent();

            {
                // With None, the first column click sorts descending, because the None and
                // Ascending cases share a branch.
                m_oSorting = SortOrder.None;
                // Must come after InitializeComponent: it clears menus that the designer code
                // attaches to the list.
                levelControl();
            }
		}
		#endregion

        public void levelControl()
        {
            // A monitor-level user loses both menu properties, so Add, Delete, Refresh and
            // Properties cannot be reached by right-click; double-click is still wired and still
            // opens the properties dialog.
            if( ((weltedex.comm.DServer)m_oServerNode.DS).Level == weltedex.comm.UserLevel.ulMonitor ) 
            {
                lvMediaClass.ContextMenu = null;
                lvMediaClass.ContextMenuStrip = null;
            }
        }

		#region public method
		public void LoadMediaClass()
		{
            // Rebuilds the whole list on every call, for example on Refresh, so old rows and their
            // row numbers never pile up.
            try
            {
                lvMediaClass.Items.Clear();

                // Reads every media class entry under the media class path; rows appear in the
                // order the search returns them.
                ArrayList entries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=confocMediaClass)",
                    weltedex.comm.Common.PATH_MEDIA_CLASS);
                for (int i = 0; i < entries.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)entries[i];

                    string sName = "";
                    string sDescription = "";
                    // A missing cn or description leaves an empty string rather than null in the
                    // name and description cells.
                    if (entry.Attributes.ContainsKey("cn"))
                        sName = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
                    if (entry.Attributes.ContainsKey("description"))
                        sDescription = ((weltedex.ldap.CAttribute)entry.Attributes["description"]).Value;

                    // The No. column is a 1-based position, such as "1", "2", "3" for three
                    // entries, not a stored id; the codec, size and rate slots stay null unless
                    // the party info below fills them.
                    string[] items = new string[8] { (i + 1).ToString(), sName, null, null, null, null, null, sDescription };

                    // confatPartyInfo is one token string that CAttributeToken splits into named
                    // keys; each key that is present fills its own cell, and missing keys leave
                    // the cell blank.
                    if (entry.Attributes.ContainsKey("confatPartyInfo"))
                    {
                        string confatPartyInfo = ((weltedex.ldap.CAttribute)entry.Attributes["confatPartyInfo"]).Value;

                        weltedex.comm.CAttributeToken at = new weltedex.comm.CAttributeToken(confatPartyInfo);
                        if (at.Name.ContainsKey("audio.codec"))
                        {
                            items[2] = weltedex.comm.Common.GetAudioCodecText(at.Name["audio.codec"].ToString());
                        }
                        string sVideoCodec = "";
                        if (at.Name.ContainsKey("video.codec"))
                        {
                            sVideoCodec = weltedex.comm.Common.GetVideoCodecText(at.Name["video.codec"].ToString());
                            items[3] = sVideoCodec;
                        }
                        if (at.Name.ContainsKey("video.picture.size"))
                        {
                            // The picture size text is built from both the video codec and the
                            // size value.
                            items[4] = weltedex.comm.Common.GetVideoPictureSizeText(at.Name["video.codec"].ToString(), at.Name["video.picture.size"].ToString());
                        }
                        if (at.Name.ContainsKey("video.target.rate"))
                        {
                            items[5] = weltedex.comm.Common.GetVideoTargetRateText(at.Name["video.target.rate"].ToString());
                        }
                        if (at.Name.ContainsKey("video.frame.rate"))
                        {
                            // The frame rate is shown as it is stored plus a unit, so a stored
                            // "30" becomes "30 fps".
                            items[6] = at.Name["video.frame.rate"].ToString() + " fps";
                        }
                    }

                    // MnmItem keeps the LDAP entry with the row, which is how the menu, properties
                    // and delete handlers later get the DN and attributes.
                    weltedex.share.MnmItem li = new weltedex.share.MnmItem(items, entry);
                    lvMediaClass.Items.Add(li);
                }
            }
            catch (System.NullReferenceException ex)
            {
                // A null reference while loading is only logged, and rows added before it stay in
                // the list.
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Every other failure is shown to the user and then passed to TimeoutRestart along
                // with the server node and message.
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
		}
		#endregion

		#region props and events

        private void lvMediaClass_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Column 0 holds row numbers as text, so it is compared as numbers, putting "10" after
            // "9" and not after "1".
            weltedex.comm.ListViewItemComparer oListViewItemComparer = new weltedex.comm.ListViewItemComparer(e.Column);
            if (e.Column == 0) oListViewItemComparer.bNumeric = true;
            switch (m_oSorting)
            {
                case SortOrder.None:
                case SortOrder.Ascending:
                    // Each click flips the direction: None or Ascending leads to a descending
                    // sort, and Descending leads to an ascending one.
                    oListViewItemComparer.SortingType = SortOrder.Descending;
                    lvMediaClass.ListViewItemSorter = oListViewItemComparer;
                    lvMediaClass.Sort();
                    m_oSorting = SortOrder.Descending;
                    break;

                case SortOrder.Descending:
                    oListViewItemComparer.SortingType = SortOrder.Ascending;
                    lvMediaClass.ListViewItemSorter = oListViewItemComparer;
                    lvMediaClass.Sort();
                    m_oSorting = SortOrder.Ascending;
                    break;
            }
        }

        private void lvMediaClass_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                // The wait cursor is set back in finally, so it returns to normal even when the
                // dialog fails to open.
                Cursor = Cursors.WaitCursor;
                // Opens properties for the first selected row only, by passing that entry's DN to
                // the dialog.
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvMediaClass.SelectedItems[0];
				weltedex.ui.services.conference.prop.MediaClassPropertiesFrm mediaClassPropertiesFrm 
                    = new MediaClassPropertiesFrm(this, m_oServerNode, item.Entry.getDn());
				mediaClassPropertiesFrm.ShowDialog(this);
			}
			catch( Exception ex )
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
            finally
            {
                Cursor = Cursors.Default;
            }
		}

        private void lvMediaClass_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Prepares the context menu before it opens; right-clicks on nothing and other buttons
            // fall through as described below.
            if (e.Button == MouseButtons.Right)
            {
                weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvMediaClass.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    // Every item is enabled again first, since an earlier right-click on empty
                    // space may have disabled Delete and Properties.
                    for (int i = 0; i < cmsMediaClass.Items.Count; i++)
                    {
                        cmsMediaClass.Items[i].Enabled = true;
                    }
                    string sTag = ((weltedex.ldap.CAttribute)item.Entry.Attributes["cmatTag"]).Value;
                    string sName = ((weltedex.ldap.CAttribute)item.Entry.Attributes["cn"]).Value;

                    // A row whose cmatTag is "1" or whose name is "default" cannot be deleted from
                    // the menu.
                    if ((sTag.CompareTo("1") == 0) || (sName.CompareTo("default") == 0))
                    {
                        miDelete.Enabled = false;
                    }
                    // The same rule applies to every other selected row, since Delete acts on the
                    // whole selection.
                    foreach (weltedex.share.MnmItem oSel in lvMediaClass.SelectedItems)
                    {
                        string sSelTag = oSel.Entry.Attributes.ContainsKey("cmatTag") ? ((weltedex.ldap.CAttribute)oSel.Entry.Attributes["cmatTag"]).Value : null;
                        string sSelName = oSel.Entry.Attributes.ContainsKey("cn") ? ((weltedex.ldap.CAttribute)oSel.Entry.Attributes["cn"]).Value : null;
                        if (sSelTag == "1" || sSelName == "default")
                            miDelete.Enabled = false;
                    }
                }
                else
                {
                    // A right-click on empty space leaves only Add and Refresh enabled.
                    miDelete.Enabled = false;
                    miProperties.Enabled = false;
                }
            }
        }

		#endregion

        #region public method
        /// <summary>
        /// Lets other code reach the list control directly.
        /// </summary>
        public ListView GetLvControl()
        {
            return lvMediaClass;
        }
        #endregion

		#region event handler
		/// <summary>
		/// Opening the properties dialog without a DN, unlike the double-click handler, makes it a
		/// dialog for a new media class.
		/// </summary>
		public void AddMediaClass()
		{
			try
			{
                Cursor = Cursors.WaitCursor;
                weltedex.ui.services.conference.prop.MediaClassPropertiesFrm oMediaClassPropertiesFrm = 
                    new MediaClassPropertiesFrm(this, m_oServerNode);
				// Shown modally with this control as owner, so the handler does not return until
				// the dialog closes.
				oMediaClassPropertiesFrm.ShowDialog(this);
			}
			catch( Exception ex )
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
            finally
            {
                Cursor = Cursors.Default;
            }
		}
		#endregion

        #region add 
        private void miAdd_Click( object sender, System.EventArgs e )
        {
            AddMediaClass();
        }
        #endregion

        #region delete
        /// <summary>
        /// Nothing is changed unless the user confirms this first prompt.
        /// </summary>
        private void miDelete_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete media class?", "Confirm",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // Set once the user picks the apply-to-all answer, so later in-use rows in the
                    // same pass are deleted without asking again.
                    bool bDeleteAll = false;
                    int iSelected = lvMediaClass.SelectedItems.Count;
                    // Walks the selection from the end, so removing row i never shifts the indices
                    // of rows still to be handled.
                    for (int i = iSelected - 1; i >= 0; i--)
                    {
                        weltedex.share.MnmItem item = (weltedex.share.MnmItem)lvMediaClass.SelectedItems[i];
                        // The cmatTag value is the id that conferences store to refer to this
                        // media class.
                        string sId = ((weltedex.ldap.CAttribute)item.Entry.Attributes["cmatTag"]).Value;
                        if (IsMediaClassInuse(sId))
                        {
                            DialogResult result;
                            if (!bDeleteAll)
                            {
                                // With one row selected a Yes/No box is used; with several,
                                // AddressRemoveFrm is shown, where OK means delete all, No skips
                                // this row and Cancel stops the loop.
                                if (iSelected <= 1)
                                    result = MessageBox.Show(this, "Media class already included. Do you want to delete media class?", "Confirm",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                else
                                {
                                    weltedex.ui.services.AddressRemoveFrm frmAddressRemove = new AddressRemoveFrm();
                                    frmAddressRemove.Message = "Media class already included. Do you want to delete media class?";
                                    result = frmAddressRemove.ShowDialog(this);
                                }
                                if (result == DialogResult.OK)
                                {
                                    bDeleteAll = true;
                                    // OK is turned into Yes so the deletion below runs the same
                                    // way for every kind of answer.
                                    result = DialogResult.Yes;
                                }
                                else if (result == DialogResult.No)
                                    continue;
                                else if (result == DialogResult.Cancel)
                                    break;
                            } else
                                result = DialogResult.Yes;
                            // Any answer other than those handled above makes the handler return,
                            // leaving the remaining selected rows untouched.
                            if (result == DialogResult.Yes)
                            {
                                // 直接删除
                                if (item != null)
                                {
                                    // The id is escaped before it goes into the filter, so
                                    // characters such as '(' or '*' in a tag cannot change the
                                    // search.
                                    string sInuse = "(&(confatMediaClassId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocConference))";
                                    ArrayList entries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(sInuse,
                                        weltedex.comm.Common.PATH_CONFERENCE_ROOMS);
                                    for (int inuse = 0; inuse < entries.Count; inuse++)
                                    {
                                        weltedex.ldap.CLdapEntry entryInuse = (weltedex.ldap.CLdapEntry)entries[inuse];

                                        try
                                        {
                                            System.Collections.Hashtable props = new Hashtable();
                                            // Conferences whose main media class is the one being
                                            // deleted are pointed at id "1" instead.
                                            props.Add("confatMediaClassId", "1");

                                            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setProperty(entryInuse.getDn(), props);
                                        }
                                        catch (Exception exInuse)
                                        {
                                            // A failed update on one conference is logged and the
                                            // loop goes on with the next one.
                                            weltedex.debug.DebugView.Debug.println(exInuse.ToString());
                                        }
                                    }

                                    // replace value in participant attributes
                                    entries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocConference)",
                                        weltedex.comm.Common.PATH_CONFERENCE_ROOMS);
                                    for (int inuse = 0; inuse < entries.Count; inuse++)
                                    {
                                        weltedex.ldap.CLdapEntry entryInuse = (weltedex.ldap.CLdapEntry)entries[inuse];

                                        // Used when a conference has no media class id of its own:
                                        // references in it to the deleted class then fall back to
                                        // "1".
                                        string sIdUsed = "1";

                                        System.Collections.Hashtable props = new Hashtable();
                                        if (entryInuse.Attributes.ContainsKey("confatMediaClassId"))
                                            sIdUsed = ((weltedex.ldap.CAttribute)entryInuse.Attributes["confatMediaClassId"]).Value;
                                        if (entryInuse.Attributes.ContainsKey("confatParticipantInfo"))
                                        {
                                            ArrayList array = ((weltedex.ldap.CAttribute)entryInuse.Attributes["confatParticipantInfo"]).getValues();
                                            ArrayList newParticipantValues = new ArrayList();
                                            for (int iMember = 0; iMember < array.Count; iMember++)
                                            {
                                                // Each participant value is a token string; one
                                                // whose media.class equals the deleted id gets it
                                                // replaced with the conference's own id.
                                                weltedex.comm.CAttributeToken at = new weltedex.comm.CAttributeToken(array[iMember].ToString());
                                                bool bAppend = false;
                                                if (at.Name.ContainsKey("media.class"))
                                                {
                                                    if (at.Name["media.class"].ToString().CompareTo(sId) == 0)
                                                    {
                                                        string[] keys = new string[1] { "media.class" };
                                                        // Rebuilds the value without its media.class key and
                                                        // appends the new one, so for sId "5" and conference
                                                        // id "3" the value ends in "&media.class=3".
                                                        newParticipantValues.Add(at.GetExcludePropsText(keys) + "&media.class=" + sIdUsed);
                                                        bAppend = true;
                                                    }
                                                }
                                                if (!bAppend)
                                                    newParticipantValues.Add(array[iMember].ToString());
                                            }
                                            // The full participant list is written back, with
                                            // changed and unchanged values, as one multi-value
                                            // attribute.
                                            if (newParticipantValues.Count > 0)
                                                props.Add("confatParticipantInfo", new weltedex.ldap.CAttribute("confatParticipantInfo", newParticipantValues, false));
                                        }

                                        if (entryInuse.Attributes.ContainsKey("cmatProps"))
                                        {
                                            string sProps = ((weltedex.ldap.CAttribute)entryInuse.Attributes["cmatProps"]).Value;
                                            weltedex.comm.CAttributeToken token = new weltedex.comm.CAttributeToken(sProps);
                                            bool bAdd = false;
                                            if (token.Name.ContainsKey("secondary.mclass.id"))
                                            {
                                                if (token.Name["secondary.mclass.id"].ToString().CompareTo(sId) == 0)
                                                {
                                                    // The secondary and third ids are replaced in the
                                                    // raw props text, so for sId "5" and sIdUsed "1",
                                                    // "secondary.mclass.id=5" becomes
                                                    // "secondary.mclass.id=1".
                                                    sProps = sProps.Replace("secondary.mclass.id=" + sId, "secondary.mclass.id=" + sIdUsed);
                                                    bAdd = true;
                                                }
                                            }
                                            if (token.Name.ContainsKey("third.mclass.id"))
                                            {
                                                if (token.Name["third.mclass.id"].ToString().CompareTo(sId) == 0)
                                                {
                                                    sProps = sProps.Replace("third.mclass.id=" + sId, "third.mclass.id=" + sIdUsed);
                                                    bAdd = true;
                                                }
                                            }
                                            if (bAdd)
                                                props.Add("cmatProps", new weltedex.ldap.CAttribute("cmatProps", sProps, false));
                                        }
                                        // A conference is written only when there is something to
                                        // write back.
                                        if (props.Count > 0)
                                            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(entryInuse.getDn(), props);
                                    }

                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                                }
                                else
                                    return;
                            }
                            else
                                return;
                        }
                        else
                        {
                            // A media class that is not in use is deleted at once, without a
                            // second prompt.
                            if (item != null)
                                ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
                            else
                                return;
                        }
                        // The row leaves the list only after its directory entry was deleted; if
                        // the delete throws, the catch below runs and the row stays.
                        lvMediaClass.SelectedItems[i].Remove();
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    // The first failure stops the whole pass, so rows not yet handled stay
                    // selected and are not deleted.
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any conference refers to the id in one of three places: its own
        /// media class id, a participant's media.class token, or the secondary or third media class
        /// id in cmatProps.
        /// </summary>
        private bool IsMediaClassInuse(string sId)
        {
            try
            {
                // The direct reference is checked with one filtered search, before the slower scan
                // of all conferences below.
                string filter = "(&(confatMediaClassId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocConference))";
                ArrayList entries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, weltedex.comm.Common.PATH_CONFERENCE_ROOMS);
                if (entries.Count > 0)
                    return true;

                // check for participant info
                entries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocConference)", 
                    weltedex.comm.Common.PATH_CONFERENCE_ROOMS);
                // Scans every conference for references that an LDAP filter cannot reach, because
                // they are inside token strings.
                for (int i = 0; i < entries.Count; i++)
                {
                    weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)entries[i];
                    if (entry.Attributes.ContainsKey("confatParticipantInfo"))
                    {
                        ArrayList array = ((weltedex.ldap.CAttribute)entry.Attributes["confatParticipantInfo"]).getValues();
                        for (int iMember = 0; iMember < array.Count; iMember++)
                        {
                            weltedex.comm.CAttributeToken at = new weltedex.comm.CAttributeToken(array[iMember].ToString());
                            if (at.Name.ContainsKey("media.class"))
                            {
                                if (at.Name["media.class"].ToString().CompareTo(sId) == 0)
                                    return true;
                            }
                        }
                    }

                    if (entry.Attributes.ContainsKey("cmatProps"))
                    {
                        string sProps = ((weltedex.ldap.CAttribute)entry.Attributes["cmatProps"]).Value;
                        weltedex.comm.CAttributeToken token = new weltedex.comm.CAttributeToken(sProps);
                        if (token.Name.ContainsKey("secondary.mclass.id"))
                        {
                            if (token.Name["secondary.mclass.id"].ToString().CompareTo(sId) == 0)
                                return true;
                        }
                        if (token.Name.ContainsKey("third.mclass.id"))
                        {
                            if (token.Name["third.mclass.id"].ToString().CompareTo(sId) == 0)
                                return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Errors go back to the caller, so a failed check stops the delete handler instead
                // of treating the class as unused.
                throw ex;
            }
        }

        /// <summary>
        /// Escapes the characters that are special in an LDAP search filter as backslash and two
        /// hex digits, so "a*b" becomes "a\2ab"; null becomes an empty string.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null)
                return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    // The backslash is handled like the others, so an escape already in the input
                    // stays literal text and is not read as an escape.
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

        #endregion

        #region refresh
        private void miRefresh_Click(object sender, System.EventArgs e)
        {
            // Refresh reloads the list from the directory.
            LoadMediaClass();
        }
        #endregion

        /// <summary>
        /// Tells the server node's forms holder that this media class control has gone away, but
        /// only while a server node is set.
        /// </summary>
        private void MediaClassFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oServerNode != null)
            {
                ((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveMediaClassFrm();
            }
        }
	}
}
