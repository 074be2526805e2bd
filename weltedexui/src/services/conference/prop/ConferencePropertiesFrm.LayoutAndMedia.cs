/*
 * Drives the video layout and media settings of the conference properties form through WinForms
 * event handlers. The party-count combo picks a layout image list and shows its first layout as a
 * preview. It also loads that list into the layout popup and resets every participant position. A
 * pick from that popup sets m_oSelectedVideoLayoutItem, whose position images then feed the
 * per-participant position popup opened from column 6 of the participant table. Each PartyItem
 * stores its slot in Position, with -1 meaning none and the cell 6 image kept in step, and several
 * handlers clear these when the layout, layout mode or arrange mode changes. The media class
 * combos rebuild the media class cell editor and correct each participant's media class cell,
 * while the other handlers enable or disable dependent controls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using XPTable.Editors;
using XPTable.Models;

using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.conference.prop
{
	public partial class ConferencePropertiesFrm : Form
	{
        /// <summary>
        /// Handles a pick from either image popup, told apart by sender. From the layout popup,
        /// e.SelectedItem is a layout index combined with the party-count id to fetch the layout
        /// item. From the position popup, it is the position for the first selected participant,
        /// refused if another row already holds it or if arrange mode id 3 is active and the
        /// position is 0. Any exception, such as an empty selection or no layout item yet, is
        /// written to the debug log and the pick is dropped.
        /// </summary>
        private void OnItemClicked(object sender, ImageListPopupEventArgs e)
		{
			try			
			{
                if(sender.Equals(m_oVideoLayoutPopup))
                {
                    ListObject loPartyNumber = (ListObject)cbPartyNum.SelectedItem;

                    m_oSelectedVideoLayoutItem = Common.GetVideoLayoutItem(loPartyNumber.GetId(), 
                                                                            e.SelectedItem);
                    pbVideoLayout.Image = m_oSelectedVideoLayoutItem.GetImage();
                    pbVideoLayout.Tag="1";
                }
                else if ((PartyItem)this.tParticipants.SelectedItems[0] != null)
                {
                    PartyItem loParty = (PartyItem)this.tParticipants.SelectedItems[0];

                    ListObject loLayoutMode = (ListObject)cbArrangeMode.SelectedItem;

                    // Returning before the assignment leaves the participant's previous position
                    // and cell 6 image as they were.
                    if (IsDuplicatePosition(e.SelectedItem))
                    {
                        // Switching to the participants tab and focusing the table before the
                        // warning puts the user back where the conflicting position is set.
                        tcConference.SelectedTab = tpParticipants;
                        tParticipants.Focus();
                        MessageBox.Show(this, "Duplicated layout position of participants!", "Warning",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if ((loLayoutMode.GetId() == 3) &&
                             e.SelectedItem.Equals(0)
                            )
                    {
                        tcConference.SelectedTab = tpParticipants;
                        tParticipants.Focus();
                        MessageBox.Show(this, "Fixed(Center reserved) mode is layout position that can not register.", "Warning",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Position is an index into the current layout's position image list, and the
                    // same index picks the cell 6 image, so the stored value and the picture stay
                    // in step.
                    loParty.Position = e.SelectedItem;
                    loParty.Cells[6].Image = m_oSelectedVideoLayoutItem.GetlayoutPosImageList().Images[e.SelectedItem];
                    loParty.Tag = "1";
                }
            }
			catch(Exception loEx)
			{
				Debug.println(loEx.ToString());
			}
		}

        /// <summary>
        /// A left click opens the layout chooser under the preview. The picture box sits inside
        /// gbVideo, so the group box offsets plus fixed 110 and 160 pixel shifts give a point in
        /// form coordinates, which PointToScreen converts.
        /// </summary>
        private void pbVideoLayout_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point loPoint = PointToScreen(new Point(pbVideoLayout.Left + this.gbVideo.Left + 110,
                                            pbVideoLayout.Bottom + this.gbVideo.Top + 160));
                if (m_oVideoLayoutPopup != null)
                    m_oVideoLayoutPopup.Show(loPoint.X,
                                             loPoint.Y);
            }
        }

        /// <summary>
        /// One context menu serves both the preview picture box and the participant table, and
        /// Clear All is shown only when the menu was opened over a CTable.
        /// </summary>
        private void cmVideoLayout_Popup(object sender, EventArgs e)
        {
            if (cmVideoLayout.SourceControl is CTable)
            {
                this.miClearAll.Visible = true;
            }
            else
            {
                this.miClearAll.Visible = false;
            }
        }

        /// <summary>
        /// Clears whatever the context menu was opened on: either the layout preview and the
        /// selected layout item, or the first selected participant's position. After the preview is
        /// cleared, the handlers that read m_oSelectedVideoLayoutItem need a new layout choice
        /// before they can show position images.
        /// </summary>
        private void miVideoLayoutClear_Click(object sender, EventArgs e)
        {
            if (cmVideoLayout.SourceControl is PictureBox)
            {
                this.pbVideoLayout.Image = null;
                m_oSelectedVideoLayoutItem = null;
            }
            else if (cmVideoLayout.SourceControl is CTable)
            {
                if (this.tParticipants.SelectedItems.Length > 0)
                {
                    PartyItem loParty = this.tParticipants.SelectedItems[0] as PartyItem;
                    if (loParty != null)
                    {
                        // -1 is the no-position value that every reset path in this form uses, and
                        // the cell 6 image is cleared with it so no stale position shows.
                        loParty.Position = -1;
                        loParty.Cells[6].Image = null;
                    }
                }
            }
        }

        private void miClearAll_Click(object sender, EventArgs e)
        {
            clearAllParticipantPosition();
        }

        /// <summary>
        /// Resets every participant row to no position; it is called by Clear All and when the
        /// layout mode moves away from id 3.
        /// </summary>
        private void clearAllParticipantPosition()
        {
            for (int i = 0; i < this.tParticipants.TableModel.Rows.Count; i++)
            {
                PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[i];
                if (loParty != null)
                {
                    loParty.Position = -1;
                    loParty.Cells[6].Image = null;
                }
            }
        }

        /// <summary>
        /// Position editing is allowed only in layout mode id 3. Any other mode disables the layout
        /// group and wipes all positions, so no assignments remain that can no longer be edited.
        /// </summary>
        private void ChangedLayoutMode()
        {
            ListObject loLayoutMode = (ListObject)cbLayoutMode.SelectedItem;

            if (loLayoutMode.GetId() == 3)
            {
                gbVideoLayout.Enabled = true;
            }
            else
            {
                gbVideoLayout.Enabled = false;
                clearAllParticipantPosition();
            }
        }

        private void cbLayoutMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangedLayoutMode();
        }

        /// <summary>
        /// Opens the position popup when column 6 is left-clicked, after filtering out rows that
        /// cannot hold a position.
        /// </summary>
        private void tParticipants_CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            if (e.Column == 6 && e.Button == MouseButtons.Left)
            {
                try
                {
                    PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[e.Row];
                    ListObject loLayoutMode = (ListObject)cbLayoutMode.SelectedItem;
                    // Rows whose cell 5 reads "Audio" get no video position.
                    if (loParty.Cells[5].Text.CompareTo("Audio") == 0)
                    {
                        return;
                    }
                    // Positions are editable only in layout mode id 3, and rows whose cell 4 is
                    // "Audience" or contains "Invisible" are skipped as well.
                    if ((loLayoutMode.GetId() != 3) ||
                         loParty.Cells[4].Text.CompareTo("Audience") == 0 ||
                         loParty.Cells[4].Text.IndexOf("Invisible") != -1)
                    {
                        return;
                    }

                    // Picks the smallest square grid that fits the layout's position images: 2x2
                    // up to 4, 3x3 up to 9, 4x4 up to 16, 5x5 up to 25, 6x6 up to 36 and 8x8 up to
                    // 64. For example, 13 images pass the 4 and 9 checks and give 4x4. With no 7x7
                    // step, 49 images give 8x8, and more than 64 leaves both at 0.
                    int lnLayoutPositionRow = 0;
                    int lnLayoutPositionColumn = 0;
                    int lnLayoutImages = this.m_oSelectedVideoLayoutItem.GetlayoutPosImageList().Images.Count;
                    if (lnLayoutImages <= 4)
                    {
                        lnLayoutPositionRow = 2;
                        lnLayoutPositionColumn = 2;
                    }
                    else if (lnLayoutImages <= 9)
                    {
                        lnLayoutPositionRow = 3;
                        lnLayoutPositionColumn = 3;
                    }
                    else if (lnLayoutImages <= 16)
                    {
                        lnLayoutPositionRow = 4;
                        lnLayoutPositionColumn = 4;
                    }
                    else if (lnLayoutImages <= 25)
                    {
                        lnLayoutPositionRow = 5;
                        lnLayoutPositionColumn = 5;
                    }
                    else if (lnLayoutImages <= 36)
                    {
                        lnLayoutPositionRow = 6;
                        lnLayoutPositionColumn = 6;
                    }
                    else if (lnLayoutImages <= 64)
                    {
                        lnLayoutPositionRow = 8;
                        lnLayoutPositionColumn = 8;
                    }

                    // The popup is re-initialised on each click because the selected layout item,
                    // and so its image list, can change between clicks.
                    if (m_oPartyLayoutPosPopup != null)
                    {
                        m_oPartyLayoutPosPopup.Init(this.m_oSelectedVideoLayoutItem.GetlayoutPosImageList(),
                                                         8,
                                                         8,
                                                         lnLayoutPositionRow,
                                                         lnLayoutPositionColumn);

                        // The cell's top-left corner is converted to screen coordinates and then
                        // shifted by the right panel's left edge and fixed pixel offsets.
                        Point loPoint = PointToScreen(new Point(e.CellRect.X, e.CellRect.Y));
                        m_oPartyLayoutPosPopup.Show(loPoint.X + this.pnlRight.Left + 30,
                                                    loPoint.Y + 170);
                        m_oPartyLayoutPosPopup.Activate();
                    }
                    
                }
                catch (Exception loEx)
                {
                    Debug.println(loEx.ToString());
                }
            }
        }

        /// <summary>
        /// Each cell entry first restores the default cursor and the phone number menu. Only column
        /// 6 of a non-audio row in layout mode id 3 gets the hand cursor and cmVideoLayout. This is
        /// how cmVideoLayout's SourceControl becomes the table, which enables Clear All and the
        /// per-row clear.
        /// </summary>
        private void tParticipants_CellMouseEnter(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            this.tParticipants.Cursor = Cursors.Default;
            this.tParticipants.ContextMenu = this.cmPhoneNumber;

            if (e.Column == 6)
            {
                PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[e.Row];
                ListObject loLayoutMode = (ListObject)cbLayoutMode.SelectedItem;
                if ((loParty.Cells[5].Text.CompareTo("Audio") != 0) &&
                    (loLayoutMode.GetId() == 3))
                {
                    this.tParticipants.Cursor = Cursors.Hand;
                    this.tParticipants.ContextMenu = this.cmVideoLayout;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one row's cell 4 reads exactly "Chair"; an empty table gives
        /// false.
        /// </summary>
        private bool IsRegisterChair()
        {
            for (int i = 0; i < this.tParticipants.TableModel.Rows.Count; i++)
            {
                PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[i];
                if (loParty.Cells[4].Text.CompareTo("Chair") == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts every row whose cell 4 is exactly "Chair" without stopping early, and reports
        /// true only for two or more; zero or one gives false.
        /// </summary>
        private bool IsDuplicateChair()
        {
            int n = 0;
            for (int i = 0; i < this.tParticipants.TableModel.Rows.Count; i++)
            {
                PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[i];
                if (loParty.Cells[4].Text.CompareTo("Chair") == 0)
                {
                    n++;
                }
            }

            if (n > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Linear scan of all rows, including the participant being edited, so picking the position
        /// a participant already holds is also reported as a duplicate.
        /// </summary>
        private bool IsDuplicatePosition(int nSelectedPosition)
        {
            Hashtable loPositionList = new Hashtable();

            for (int i = 0; i < this.tParticipants.TableModel.Rows.Count; i++)
            {
                PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[i];
                if (loParty.Position == nSelectedPosition)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps the party-count id to its layout image list and previews that list's first image.
        /// Ids without a case, such as 11, fall back to the 3-party list, so loImageResource is set
        /// for the code below.
        /// </summary>
        private void cbPartyNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            ImageList loImageResource = null;
            ListObject loParatyNumber = (ListObject)((ComboBox)sender).SelectedItem;

            switch (loParatyNumber.GetId())
            {
                case 2:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL2.Images[0];
                    loImageResource = Common.ImgResource.imgVL2;
                    break;
                case 3:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL3.Images[0];
                    loImageResource = Common.ImgResource.imgVL3;
                    break;
                case 4:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL4.Images[0];
                    loImageResource = Common.ImgResource.imgVL4;
                    break;
                case 5:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL5.Images[0];
                    loImageResource = Common.ImgResource.imgVL5;
                    break;
                case 6:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL6.Images[0];
                    loImageResource = Common.ImgResource.imgVL6;
                    break;
                case 7:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL7.Images[0];
                    loImageResource = Common.ImgResource.imgVL7;
                    break;
                case 8:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL8.Images[0];
                    loImageResource = Common.ImgResource.imgVL8;
                    break;
                case 9:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL9.Images[0];
                    loImageResource = Common.ImgResource.imgVL9;
                    break;
                case 10:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL10.Images[0];
                    loImageResource = Common.ImgResource.imgVL10;
                    break;
                case 12:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL12.Images[0];
                    loImageResource = Common.ImgResource.imgVL12;
                    break;
                case 13:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL13.Images[0];
                    loImageResource = Common.ImgResource.imgVL13;
                    break;
                case 16:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL16.Images[0];
                    loImageResource = Common.ImgResource.imgVL16;
                    break;
                case 17:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL17.Images[0];
                    loImageResource = Common.ImgResource.imgVL17;
                    break;
                case 21:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL21.Images[0];
                    loImageResource = Common.ImgResource.imgVL21;
                    break;
                case 25:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL25.Images[0];
                    loImageResource = Common.ImgResource.imgVL25;
                    break;
                case 29:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL29.Images[0];
                    loImageResource = Common.ImgResource.imgVL29;
                    break;
                case 36:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL36.Images[0];
                    loImageResource = Common.ImgResource.imgVL36;
                    break;
                case 49:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL49.Images[0];
                    loImageResource = Common.ImgResource.imgVL49;
                    break;
                case 64:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL64.Images[0];
                    loImageResource = Common.ImgResource.imgVL64;
                    break;
                default:
                    this.pbVideoLayout.Image = Common.ImgResource.imgVL3.Images[0];
                    loImageResource = Common.ImgResource.imgVL3;
                    break;
            }

            // The layout popup is refilled with the new list. The 2 and 2 sit where the position
            // popup receives its grid rows and columns.
            if (m_oVideoLayoutPopup != null)
            {
                m_oVideoLayoutPopup.Init(loImageResource, 8, 8, 2, 2);
            }

            // Layout index 0 becomes the selected layout, so position popups have an image list
            // even before the user picks from the layout popup.
            m_oSelectedVideoLayoutItem = Common.GetVideoLayoutItem(loParatyNumber.GetId(), 0);

            // Existing positions refer to images of the old layout, so all are reset to -1 and
            // their cell 6 images are cleared.
            for (int i = 0; i < this.tParticipants.TableModel.Rows.Count; i++)
            {
                PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[i];
                loParty.Position = -1;
                loParty.Cells[6].Image = null;
            }
        }

        /// <summary>
        /// Both popups are disposed when the form closes; each is checked for null first.
        /// </summary>
        private void ConferencePropertiesFrm_Closing(object sender, CancelEventArgs e)
        {
            if (m_oVideoLayoutPopup != null)
                m_oVideoLayoutPopup.Dispose();

            if (m_oPartyLayoutPosPopup != null)
                m_oPartyLayoutPosPopup.Dispose();
        }

        /// <summary>
        /// An empty selection makes NewSelectedIndicies[0] throw. The exception is swallowed, so
        /// loParty stays null and Properties is disabled.
        /// </summary>
        private void tParticipants_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            PartyItem loParty = null;
            try
            {
                loParty = (PartyItem)this.tParticipants.TableModel.Rows[e.NewSelectedIndicies[0]];

            }
            catch (Exception) { }
            
            if (loParty != null)
            {
                this.miProperties.Enabled = true;
            }
            else
            {
                this.miProperties.Enabled = false;
            }
        }

        /// <summary>
        /// A right click on the table with nothing selected disables Properties before the context
        /// menu is used.
        /// </summary>
        private void tParticipants_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (this.tParticipants.SelectedItems.Length == 0)
                {
                    this.miProperties.Enabled = false;
                }
            }
        }
       
        /// <summary>
        /// The selected class's data string is parsed as the initial picture size. It defaults to 1
        /// when nothing is selected or the string is empty, and a non-numeric string makes
        /// Int32.Parse throw out of the handler. The link is enabled only for ids other than -1 and
        /// 0, the same rule the link handler checks.
        /// </summary>
        private void cbMediaClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject loMediaClassList = (ListObject)cbMediaClass.SelectedItem;
            int lnInitPictureSize = 1;

            if (loMediaClassList != null &&
                loMediaClassList.GetData().CompareTo("") != 0)
            {
                lnInitPictureSize = Int32.Parse(loMediaClassList.GetData());
            }

            InitEndPointVideoPictureSize(lnInitPictureSize);

            if (loMediaClassList != null &&
                loMediaClassList.GetId() != -1 &&
                loMediaClassList.GetId() != 0)
            {
                llMediaClass.Enabled = true;
            }
            else
            {
                llMediaClass.Enabled = false;
            }

            // Called after the picture size is set, so the participant media class cells match the
            // new primary class.
            updatePartyMediaClass();
        }
        
        /// <summary>
        /// Opens the selected primary media class's properties as a modal dialog, passing the
        /// server node and the DN from its Entry. Ids -1 and 0 are ignored, matching when the link
        /// is enabled.
        /// </summary>
        private void llMediaClass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject loMediaClassList = (ListObject)cbMediaClass.SelectedItem;
            
            if (loMediaClassList != null &&
                loMediaClassList.GetId() != -1 &&
                loMediaClassList.GetId() != 0)
            {
                MediaClassPropertiesFrm loMediaClassPropertiesFrm = new MediaClassPropertiesFrm(null, m_oServerNode, loMediaClassList.Entry.getDn());
                loMediaClassPropertiesFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same as the primary link, but for the second media class combo.
        /// </summary>
        private void llSecondMediaClass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject loMediaClassList = (ListObject)cbSecondMediaClass.SelectedItem;
            
            if (loMediaClassList != null &&
                loMediaClassList.GetId() != -1 &&
                loMediaClassList.GetId() != 0)
            {
                MediaClassPropertiesFrm loMediaClassPropertiesFrm = new MediaClassPropertiesFrm(null, m_oServerNode, loMediaClassList.Entry.getDn());
                loMediaClassPropertiesFrm.ShowDialog(this);
            }
        }
        /// <summary>
        /// Same as the primary link, but for the third media class combo.
        /// </summary>
        private void llThirdMediaClass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ListObject loMediaClassList = (ListObject)cbThirdMediaClass.SelectedItem;

            if (loMediaClassList != null &&
                loMediaClassList.GetId() != -1 &&
                loMediaClassList.GetId() != 0)
            {
                MediaClassPropertiesFrm loMediaClassPropertiesFrm = new MediaClassPropertiesFrm(null, m_oServerNode, loMediaClassList.Entry.getDn());
                loMediaClassPropertiesFrm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Encryption id 0 disables ckAllowNoneSecCall; any other id, or no selection, enables it.
        /// </summary>
        private void cbEncryptionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject loEncryptionMode = (ListObject)cbEncryptionMode.SelectedItem;

            if (loEncryptionMode != null && loEncryptionMode.GetId() == 0)
            {
                this.ckAllowNoneSecCall.Enabled = false;
            }
            else
            {
                this.ckAllowNoneSecCall.Enabled = true;
            }
        }

        /// <summary>
        /// Forwards the media type id to SetMediaTypeEnable; with no selection the dependent
        /// controls stay as they are.
        /// </summary>
        private void cbMediaType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject loMediaType = (ListObject)cbMediaType.SelectedItem;

            if (loMediaType != null)
            {
                SetMediaTypeEnable(loMediaType.GetId());
            }
        }


        /// <summary>
        /// Like the primary combo without the picture size step: the link follows the same -1 and 0
        /// rule, and the participant media classes are refreshed.
        /// </summary>
        private void cbSecondMediaClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject loMediaClassList = (ListObject)cbSecondMediaClass.SelectedItem;
            
            if (loMediaClassList != null &&
                loMediaClassList.GetId() != -1 &&
                loMediaClassList.GetId() != 0)
            {
                llSecondMediaClass.Enabled = true;
            }
            else
            {
                llSecondMediaClass.Enabled = false;
            }
            
            updatePartyMediaClass();
        }

        /// <summary>
        /// Same as the second combo, but for the third media class and its link.
        /// </summary>
        private void cbThirdMediaClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject loMediaClassList = (ListObject)cbThirdMediaClass.SelectedItem;
            
            if (loMediaClassList != null &&
                loMediaClassList.GetId() != -1 &&
                loMediaClassList.GetId() != 0)
            {
                llThirdMediaClass.Enabled = true;
            }
            else
            {
                llThirdMediaClass.Enabled = false;
            }
            
            updatePartyMediaClass();
        }

        /// <summary>
        /// Builds a new media class cell editor from the current combos on every call and corrects
        /// rows whose class is no longer offered.
        /// </summary>
        private void updatePartyMediaClass()
        {
            ComboBoxCellEditor loMediaClassEditor = new ComboBoxCellEditor();
            loMediaClassEditor.DropDownStyle = DropDownStyle.DropDownList;

            // The primary class is offered whenever its combo has items, but the second and third
            // are added only past index 0, so their first entry is never offered.
            if (cbMediaClass.Items.Count > 0)
            {
                ListObject loMediaClassList = (ListObject)cbMediaClass.SelectedItem;
                loMediaClassEditor.Items.Add(loMediaClassList);
            }

            if (cbSecondMediaClass.SelectedIndex > 0)
            {
                ListObject loSecondMediaClassList = (ListObject)cbSecondMediaClass.SelectedItem;
                loMediaClassEditor.Items.Add(loSecondMediaClassList);
            }

            if (cbThirdMediaClass.SelectedIndex > 0)
            {
                ListObject loThirdMediaClassList = (ListObject)cbThirdMediaClass.SelectedItem;
                loMediaClassEditor.Items.Add(loThirdMediaClassList);
            }

            this.tcMediaClass.Editor = loMediaClassEditor;
            // Each row's cell 8 keeps its text if it equals any of the three combo texts;
            // otherwise it is set to the primary class. With combos "A", "B" and "C", a row
            // holding "D" becomes "A" and a row holding "B" is kept. The comparison uses Text, so
            // a second or third combo left at index 0 still matches its first entry.
            for (int i = 0; i < this.tParticipants.TableModel.Rows.Count; i++)
            {
                PartyItem loPartyInfo = (PartyItem)this.tParticipants.TableModel.Rows[i];
                
                if (this.cbMediaClass.Text.CompareTo(loPartyInfo.Cells[8].Text) == 0)
                {
                    continue;
                }
                else if (this.cbSecondMediaClass.Text.CompareTo(loPartyInfo.Cells[8].Text) == 0)
                {
                    continue;
                }
                else if (this.cbThirdMediaClass.Text.CompareTo(loPartyInfo.Cells[8].Text) == 0)
                {
                    continue;
                }
                else
                {
                    loPartyInfo.Cells[8].Text = this.cbMediaClass.Text;
                }
            }
        }

        /// <summary>
        /// Checking voice switching selects the speak mode with id 4 and locks the combo. If no
        /// item has id 4, nothing changes and the combo stays enabled. Unchecking only unlocks the
        /// combo and keeps the current mode.
        /// </summary>
        private void ckVoiceSwitching_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckVoiceSwitching.Checked)
            {
                for (int i = 0; i < this.cbSpeakMode.Items.Count; i++)
                {
                    ListObject loSpeakPriorityMode = (ListObject)this.cbSpeakMode.Items[i];
                    if (loSpeakPriorityMode.GetId() == 4)
                    {
                        cbSpeakMode.SelectedIndex = i;
                        this.cbSpeakMode.Enabled = false;
                        break;
                    }
                }
            }
            else
            {
                this.cbSpeakMode.Enabled = true;
            }
        }

        /// <summary>
        /// Arrange mode id 3 forbids position 0, the same rule OnItemClicked checks, so the row
        /// holding it loses it. Stopping at the first match relies on IsDuplicatePosition keeping
        /// positions unique. Other arrange modes leave positions unchanged.
        /// </summary>
        private void cbArrangeMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListObject loArrArrangeMode = (ListObject)cbArrangeMode.SelectedItem;
            if (loArrArrangeMode != null && loArrArrangeMode.GetId() == 3)
            {
                for (int i = 0; i < this.tParticipants.TableModel.Rows.Count; i++)
                {
                    PartyItem loParty = (PartyItem)this.tParticipants.TableModel.Rows[i];
                    if (loParty.Position == 0)
                    {
                        loParty.Position = -1;
                        loParty.Cells[6].Image = null;
                        break;
                    }
                }
            }
        }
    }
}
