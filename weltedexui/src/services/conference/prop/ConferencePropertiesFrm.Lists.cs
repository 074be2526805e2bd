/*
 * Fills the conference properties form's combo boxes and table cell editors with fixed choices,
 * and checks the participants table for its size limit and for repeated ids. It also picks the
 * thumbnail for a layout position, and loads media classes, address entries and broadcasting
 * servers from the directory of the DServer behind m_oServerNode. The media class cell editor is
 * built from whatever the three media class combo boxes have selected at that moment, so
 * loadMediaClassList has to fill them first for the editor to offer anything. Directory failures
 * are caught and written to the debug view; only the address search also shows a warning box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using XPTable.Models;
using XPTable.Editors;
using weltedex.share;

using weltedex.comm;
using weltedex.ldap;

using weltedex.debug;
using weltedex.share.control;



using weltedex.ui.services.conference;
using weltedex.ui.services.conference.prop;
using weltedex.ui.search;

namespace weltedex.ui.services.conference.prop
{
    /// <summary>
    /// Summary description for ConferencePropertiesForm.
    /// </summary>
    public partial class ConferencePropertiesFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Compares only the current row count of tParticipants with m_nMaxPartyNumber, and warns
        /// and returns false once the table is full. For example, with a maximum of 16, a 16-row
        /// table refuses another party while a 15-row table accepts it.
        /// </summary>
        bool IsValidParticipants(string sPhoneNum)
        {
            if (m_nMaxPartyNumber <= tParticipants.TableModel.Rows.Count)
            {
                MessageBox.Show(this, "Exceed the allowed number of participants!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans every row in order and returns true at the first PartyItem whose Id equals sId by
        /// string CompareTo, so the cost is linear in the table size. Rows with a null Id never
        /// match, and an empty table returns false. Every row must be a PartyItem or the cast
        /// throws.
        /// </summary>
        bool IsRegPhoneNumber(string sId)
        {
            for (int i = 0; i < tParticipants.TableModel.Rows.Count; i++)
            {
                PartyItem pItem = (PartyItem)tParticipants.TableModel.Rows[i];
                if (pItem.Id != null)
                    if (pItem.Id.CompareTo(sId) == 0)
                    {
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds every fixed choice list on the form. Each ListObject pairs a numeric or string
        /// value with its display text, and each list's default is chosen by position with
        /// SelectedIndex, not by value.
        /// </summary>
        void InitializeComboboxData()
        {
            //conference type
            ListObject obType_DialOut = new ListObject(1, "Dial-Out Conference");
            ListObject obType_AdHoc = new ListObject(2, "Ad Hoc Conference");
            ListObject obType_Scheduled = new ListObject(3, "Scheduled Conference");
            ListObject obType_MeetMe = new ListObject(4, "Meet-Me Conference");
            ListObject obType_AdHocDialOut = new ListObject(5, "Ad Hoc Dial-Out Conference");

            // The order added sets the indexes, so index 0 here is Dial-Out with value 1.
            cbConferenceType.Items.Clear();
            cbConferenceType.Items.Add(obType_DialOut);
            cbConferenceType.Items.Add(obType_AdHoc);
            cbConferenceType.Items.Add(obType_MeetMe);
            cbConferenceType.Items.Add(obType_AdHocDialOut);
            cbConferenceType.SelectedIndex = 0;

            //media type
            cbMediaType.Items.Clear();
            cbMediaType.Items.Add(new ListObject(1, "Audio"));
            cbMediaType.Items.Add(new ListObject(2, "Audio + Video"));
            cbMediaType.SelectedIndex = 0;

            //video target rate
            cbEndTargetRate.Items.Clear();
            // Each value times 64 gives the label in K, for example 6 gives 384K and 48 gives
            // 3072K.
            cbEndTargetRate.Items.Add(new ListObject(1, "64K"));
            cbEndTargetRate.Items.Add(new ListObject(2, "128K"));
            cbEndTargetRate.Items.Add(new ListObject(4, "256K"));
            cbEndTargetRate.Items.Add(new ListObject(6, "384K"));
            cbEndTargetRate.Items.Add(new ListObject(8, "512K"));
            cbEndTargetRate.Items.Add(new ListObject(12, "768K"));
            cbEndTargetRate.Items.Add(new ListObject(16, "1024K"));
            cbEndTargetRate.Items.Add(new ListObject(24, "1536K"));
            cbEndTargetRate.Items.Add(new ListObject(32, "2048K"));
            cbEndTargetRate.Items.Add(new ListObject(48, "3072K"));
            cbEndTargetRate.Items.Add(new ListObject(64, "4096K"));
            // Index 3 is the fourth item, 384K with value 6.
            cbEndTargetRate.SelectedIndex = 3;


            //frame rate
            m_cbEndFrameRate.Items.Clear();
            String temp = "";
            // Counts 9, 12, 15 and so on up to 30 in steps of three, which gives eight entries
            // whose value equals the rate.
            for (int i = 9; i <= 30; i+=3)
            {
                temp = i.ToString() + " fps";
                m_cbEndFrameRate.Items.Add(new ListObject(i, temp));
            }
            // Selects the last entry, 30 fps.
            m_cbEndFrameRate.SelectedIndex = m_cbEndFrameRate.Items.Count-1;

            // Starts the picture size list with codec 1, the same default loadMediaClassList
            // assumes when a media class names no codec.
            InitEndPointVideoPictureSize(1);

            //video control
            this.cbDynamicControl.Items.Clear();
            // These items carry the strings TRUE and FALSE as their values instead of numbers.
            cbDynamicControl.Items.Add(new ListObject("TRUE", "enable"));
            cbDynamicControl.Items.Add(new ListObject("FALSE", "disable"));
            cbDynamicControl.SelectedIndex = 0;

            // Both popups send their clicks to the same OnItemClicked handler.
            m_oVideoLayoutPopup = new ImageListPopup();
            m_oVideoLayoutPopup.Init(Common.ImgResource.imgVideoLayout, 8, 8, 5, 6);
            m_oVideoLayoutPopup.ItemClick += new ImageListPopupEventHandler(OnItemClicked);

            m_oPartyLayoutPosPopup = new ImageListPopup();
            m_oPartyLayoutPosPopup.Init(Common.ImgResource.imgL1, 8, 8, 2, 1);
            m_oPartyLayoutPosPopup.ItemClick += new ImageListPopupEventHandler(OnItemClicked);

            cbLayoutMode.Items.Clear();
            // The values 1, 2 and 3 line up with the three branches of GetPosImage: symmetric
            // image sets, asymmetric image sets, and anything else.
            cbLayoutMode.Items.Add(new ListObject(1, "Auto(Symmetric)"));
            cbLayoutMode.Items.Add(new ListObject(2, "Auto(Asymmetric)"));
            cbLayoutMode.Items.Add(new ListObject(3, "Manual"));
            // Index 1 selects Auto(Asymmetric), value 2.
            cbLayoutMode.SelectedIndex = 1;


            this.cbArrangeMode.Items.Clear();
            cbArrangeMode.Items.Add(new ListObject(1, "Dynamic"));
            cbArrangeMode.Items.Add(new ListObject(2, "Fixed"));
            cbArrangeMode.Items.Add(new ListObject(3, "Fixed(Center Reserved)"));
            this.cbArrangeMode.SelectedIndex = 0;

            cbDisplayNameLayout.Items.Clear();
            // The values run 0, 1, 2 and then 4, 5, 6, so a value cannot be found from its index.
            // Any lookup has to go through the ListObject.
            cbDisplayNameLayout.Items.Add(new ListObject(0, "Top Left"));
            cbDisplayNameLayout.Items.Add(new ListObject(1, "Top Center"));
            cbDisplayNameLayout.Items.Add(new ListObject(2, "Top Right"));
            cbDisplayNameLayout.Items.Add(new ListObject(4, "Bottom Left"));
            cbDisplayNameLayout.Items.Add(new ListObject(5, "Bottom Center"));
            cbDisplayNameLayout.Items.Add(new ListObject(6, "Bottom Right"));
            cbDisplayNameLayout.SelectedIndex = 0;

            cbDisplayNameSize.Items.Clear();
            cbDisplayNameSize.Items.Add(new ListObject(0, "Small"));
            cbDisplayNameSize.Items.Add(new ListObject(1, "Large"));
            cbDisplayNameSize.SelectedIndex = 0;

            // One variable is reused, but each column gets its own new editor, so no two columns
            // share an item list.
            ComboBoxCellEditor editor;
            //user class
            editor = new ComboBoxCellEditor();
            editor.DropDownStyle = XPTable.Editors.DropDownStyle.DropDownList;
            editor.Items.AddRange(new ListObject[] {
                new ListObject(1, Common.GetPartyUserClassString(1)),
                new ListObject(2, Common.GetPartyUserClassString(2)),
                new ListObject(3, Common.GetPartyUserClassString(3)),
                new ListObject(4, Common.GetPartyUserClassString(4)),
                new ListObject(5, Common.GetPartyUserClassString(5))
            });
            tcUserClass.Editor = editor;

            editor = new ComboBoxCellEditor();
            editor.DropDownStyle = XPTable.Editors.DropDownStyle.DropDownList;
            editor.Items.AddRange(new ListObject[] {
                new ListObject(1, Common.GetPartyMediaType(1)),
                new ListObject(2, Common.GetPartyMediaType(2)),
                new ListObject(3, Common.GetPartyMediaType(3))
            });
            tcMediaType.Editor = editor;

            editor = new ComboBoxCellEditor();
            editor.DropDownStyle = XPTable.Editors.DropDownStyle.DropDownList;
            editor.Items.AddRange(new ListObject[] { 
                new ListObject(1, Common.GetConferenceMediaTypeString(1)),
                new ListObject(2, Common.GetConferenceMediaTypeString(2))
            });
            tcBcMediaType.Editor = editor;

            // This editor is a snapshot of the current media class selections and is not updated
            // when those combo boxes change later.
            editor = new ComboBoxCellEditor();
            editor.DropDownStyle = XPTable.Editors.DropDownStyle.DropDownList;
            if (cbMediaClass.Items.Count > 0)
            {
                ListObject lst = (ListObject)cbMediaClass.SelectedItem;
                editor.Items.Add(lst);
            }
            // Index 0 of the second and third lists is the N/A item with value -1 that
            // loadMediaClassList puts first, so only a real choice past it is added.
            if (cbSecondMediaClass.SelectedIndex > 0)
            {
                ListObject lst = (ListObject)cbSecondMediaClass.SelectedItem;
                editor.Items.Add(lst);
            }
            if (cbThirdMediaClass.SelectedIndex > 0)
            {
                ListObject lst = (ListObject)cbThirdMediaClass.SelectedItem;
                editor.Items.Add(lst);
            }
            tcMediaClass.Editor = editor;

            cbPartyNum.Items.Clear();
            cbPartyNum.Items.Add(new ListObject(2, "2"));//2
            cbPartyNum.Items.Add(new ListObject(3, "3"));//3
            cbPartyNum.Items.Add(new ListObject(4, "4"));//4

            // Any model string containing one of the four listed names stops at 2 to 4 parties.
            // The two models named in the inner test stop at 16, and all other models get sizes up
            // to 64.
            if (((DServer)m_oServerNode.DS).SystemModel.IndexOf("VP350") == -1 &&
                ((DServer)m_oServerNode.DS).SystemModel.IndexOf("VP500") == -1 &&
                ((DServer)m_oServerNode.DS).SystemModel.IndexOf("VC5000") == -1 &&
                ((DServer)m_oServerNode.DS).SystemModel.IndexOf("VC2000") == -1)
            {
                cbPartyNum.Items.Add(new ListObject(5, "5"));//5

                cbPartyNum.Items.Add(new ListObject(6, "6"));//6
                cbPartyNum.Items.Add(new ListObject(7, "7"));//7
                cbPartyNum.Items.Add(new ListObject(8, "8"));//8
                cbPartyNum.Items.Add(new ListObject(9, "9"));//9
                cbPartyNum.Items.Add(new ListObject(10, "10"));//10

                cbPartyNum.Items.Add(new ListObject(12, "12"));//12
                cbPartyNum.Items.Add(new ListObject(13, "13"));//13
                cbPartyNum.Items.Add(new ListObject(16, "16"));//16
                if (((DServer)m_oServerNode.DS).SystemModel.IndexOf("MC1000") == -1 &&
                    ((DServer)m_oServerNode.DS).SystemModel.IndexOf("MC1500") == -1)
                {
                    cbPartyNum.Items.Add(new ListObject(17, "17"));//17
                    cbPartyNum.Items.Add(new ListObject(21, "21"));//21
                    cbPartyNum.Items.Add(new ListObject(25, "25"));//25
                    cbPartyNum.Items.Add(new ListObject(29, "29"));//29
                    cbPartyNum.Items.Add(new ListObject(36, "36"));//36
                    cbPartyNum.Items.Add(new ListObject(49, "49"));//49
                    cbPartyNum.Items.Add(new ListObject(64, "64"));//64
                }
            }
            
            cbPartyNum.SelectedIndex = 0;

            //encryption mode
            cbEncryptionMode.Items.Clear();
            // The list order differs from the values, since AES is second but has value 3. Index 0
            // is off with value 0.
            cbEncryptionMode.Items.Add(new ListObject(0, "off"));
            cbEncryptionMode.Items.Add(new ListObject(3, "AES"));
            cbEncryptionMode.Items.Add(new ListObject(1, "DES"));
            cbEncryptionMode.Items.Add(new ListObject(2, "3-DES"));
            cbEncryptionMode.SelectedIndex = 0;

            this.cbSpeakMode.Items.Clear();

            // Values count down from 4 to 1 in list order, so index 0 selects All Participants
            // with value 4.
            cbSpeakMode.Items.Add(new ListObject(4, "All Participants"));
            cbSpeakMode.Items.Add(new ListObject(3, "All Visible Participants"));
            cbSpeakMode.Items.Add(new ListObject(2, "Floor + Chair"));
            cbSpeakMode.Items.Add(new ListObject(1, "Floor Only"));
            cbSpeakMode.SelectedIndex = 0;

        }



        /// <summary>
        /// Returns the thumbnail for position nPos, or null when nPos is negative. In mode 1 the
        /// image set is the first whose size holds nPartyNum, so 7 parties uses imgS9 and anything
        /// over 64 falls back to imgS64. In mode 2 each threshold maps to its own set, so 13
        /// parties uses imgA12_A, 17 uses imgA16_A and over 49 stays on imgA48_A. Other modes read
        /// the selected video layout item's own list.
        /// </summary>
        private Image GetPosImage(int nLayoutMode, int nPos, int nPartyNum)
        {
            if (nPos < 0)
            {
                return null;
            }
            if (nLayoutMode == 1)
            {
                if (nPartyNum <= 4)
                {
                    // An nPos beyond the chosen image list's count makes the indexer throw, and
                    // only the last branch catches that.
                    return Common.ImgResource.imgS4.Images[nPos];
                }
                else if (nPartyNum <= 9)
                {
                    return Common.ImgResource.imgS9.Images[nPos];
                }
                else if (nPartyNum <= 16)
                {
                    return Common.ImgResource.imgS16.Images[nPos];
                }
                else if (nPartyNum <= 25)
                {
                    return Common.ImgResource.imgS25.Images[nPos];
                }
                else if (nPartyNum <= 36)
                {
                    return Common.ImgResource.imgS36.Images[nPos];
                }
                else if (nPartyNum <= 64)
                {
                    return Common.ImgResource.imgS64.Images[nPos];
                }
                else
                {
                    return Common.ImgResource.imgS64.Images[nPos];
                }
            }
            else if (nLayoutMode == 2)
            {
                if (nPartyNum <= 3)
                {
                    return Common.ImgResource.imgA2_A.Images[nPos];
                }
                else if (nPartyNum <= 4)
                {
                    return Common.ImgResource.imgA3_A.Images[nPos];
                }
                else if (nPartyNum <= 5)
                {
                    return Common.ImgResource.imgA4_A.Images[nPos];
                }
                else if (nPartyNum <= 6)
                {
                    return Common.ImgResource.imgA5_A.Images[nPos];
                }
                else if (nPartyNum <= 7)
                {
                    return Common.ImgResource.imgA6_A.Images[nPos];
                }
                else if (nPartyNum <= 8)
                {
                    return Common.ImgResource.imgA7_A.Images[nPos];
                }
                else if (nPartyNum <= 9)
                {
                    return Common.ImgResource.imgA8_A.Images[nPos];
                }
                else if (nPartyNum <= 10)
                {
                    return Common.ImgResource.imgA9_A.Images[nPos];
                }
                else if (nPartyNum <= 12)
                {
                    return Common.ImgResource.imgA11_A.Images[nPos];
                }
                else if (nPartyNum <= 13)
                {
                    return Common.ImgResource.imgA12_A.Images[nPos];
                }
                else if (nPartyNum <= 17)
                {
                    return Common.ImgResource.imgA16_A.Images[nPos];
                }
                else if (nPartyNum <= 21)
                {
                    return Common.ImgResource.imgA20_A.Images[nPos];
                }
                else if (nPartyNum <= 29)
                {
                    return Common.ImgResource.imgA28_A.Images[nPos];
                }
                else if (nPartyNum <= 49)
                {
                    return Common.ImgResource.imgA48_A.Images[nPos];
                }
                else
                {
                    return Common.ImgResource.imgA48_A.Images[nPos];
                }
            }
            else
            {
                // Any failure here, such as no selected layout item or a position out of range,
                // yields null instead of an exception.
                try
                {
                    return m_oSelectedVideoLayoutItem.GetlayoutPosImageList().Images[nPos];
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Codecs 1 and 3 share the first two entries and each appends its own. Codec 1 ends with
        /// four items and selects VGA 640*480. Codec 3 ends with six items and selects QVGA. Any
        /// other codec value gets the three CIF sizes with CIF selected.
        /// </summary>
        private void InitEndPointVideoPictureSize(int nVideoCodec)
        {

            if (nVideoCodec == 1 || nVideoCodec == 3)
            {
                cbEndPictureSize.Items.Clear();
                cbEndPictureSize.Items.Add(new ListObject(0, "QVGA (320*240)"));
                cbEndPictureSize.Items.Add(new ListObject(2, "VGA (640*480)"));
                
                if (nVideoCodec == 1)
                {
                    cbEndPictureSize.Items.Add(new ListObject(4, "VGA (720*480)"));
                    cbEndPictureSize.Items.Add(new ListObject(8, "720p (1280*720)"));
                    cbEndPictureSize.SelectedIndex = 1;
                }
                else if (nVideoCodec == 3)
                {
                    // Values here are not in ascending order, 3 and 6 come after 2, so nothing may
                    // assume the value grows with the index.
                    cbEndPictureSize.Items.Add(new ListObject(3, "QSIF (160*128)"));
                    cbEndPictureSize.Items.Add(new ListObject(6, "SIF (352*240)"));
                    cbEndPictureSize.Items.Add(new ListObject(4, "VGA (720*480)"));
                    cbEndPictureSize.Items.Add(new ListObject(8, "720p (1280*720)"));
                    cbEndPictureSize.SelectedIndex = 0;
                }
            }
            else
            {
                cbEndPictureSize.Items.Clear();
                cbEndPictureSize.Items.Add(new ListObject(0, "QCIF"));
                cbEndPictureSize.Items.Add(new ListObject(1, "CIF"));
                cbEndPictureSize.Items.Add(new ListObject(2, "4CIF"));
                cbEndPictureSize.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Reads every media class entry from the directory into the three media class combo boxes
        /// and into m_oMediaClassHash, which maps each name to its id as text. A failure on any
        /// entry ends the whole loop, keeps the entries already added, and is only logged.
        /// </summary>
        void loadMediaClassList()
        {
            try
            {
                m_oMediaClassHash.Clear();
                cbSecondMediaClass.Items.Clear();
                cbThirdMediaClass.Items.Clear();
                // The N/A item with value -1 sits at index 0 of the second and third lists, and
                // the index > 0 tests in InitializeComboboxData rely on that.
                cbSecondMediaClass.Items.Add(new ListObject(-1, "N/A"));
                cbThirdMediaClass.Items.Add(new ListObject(-1, "N/A"));

                ArrayList entryList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=confocMediaClass)", Common.PATH_MEDIA_CLASS);
                for (int i = 0; i < entryList.Count; ++i)
                {
                    CLdapEntry oEntry = (CLdapEntry)entryList[i];
                    // Int32.Parse throws on a tag that is not numeric, which ends the load through
                    // the outer catch.
                    int nId = Int32.Parse(((CAttribute)oEntry.Attributes["cmatTag"]).Value);
                    String sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    String sMedia = ((CAttribute)oEntry.Attributes["confatPartyInfo"]).Value;

                    // The party info string is parsed into name and value pairs. The codec
                    // defaults to "1" when the key is absent, which is the first branch of
                    // InitEndPointVideoPictureSize.
                    CAttributeToken token = new CAttributeToken(sMedia);
                    String sVideoCodec = "1";
                    if (token.Name.ContainsKey("video.codec"))
                    {
                        sVideoCodec = token.Name["video.codec"].ToString();
                    }

                    // The same ListObject, carrying the entry and the codec string, goes into all
                    // three lists.
                    ListObject listObject = new ListObject(nId, sName, oEntry);
                    listObject.SetData(sVideoCodec);
                    cbMediaClass.Items.Add(listObject);
                    cbSecondMediaClass.Items.Add(listObject);
                    cbThirdMediaClass.Items.Add(listObject);

                    // When two entries share a name, the first id is kept and later ones are left
                    // out of the hash, though they still appear in the lists.
                    if (!m_oMediaClassHash.ContainsKey(sName))
                    {
                        m_oMediaClassHash.Add(sName, nId.ToString());
                    }
                }
                // Selecting index 0 in the second and third lists picks N/A, so by default only
                // one media class is chosen.
                if (cbMediaClass.Items.Count > 0)
                {
                    cbMediaClass.SelectedIndex = 0;
                    cbSecondMediaClass.SelectedIndex = 0;
                    cbThirdMediaClass.SelectedIndex = 0;
                }
            }
            catch (Exception ep)
            {
                DebugView.Debug.println(ep.ToString());
            }
        }

        /// <summary>
        /// Runs a new address search whenever the filter box raises its event. The list view is
        /// cleared first, then refilled with one row per entry holding the address string, the
        /// partition name and the user name, and finally sorted numerically on the first column.
        /// </summary>
        void m_oFilterBox_OnFilterEvent(FilterEvent e)
        {
            try
            {
                m_lvUsers.Items.Clear();
                ArrayList entryList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(e.Filter, Common.PATH_ADDRESSES);
                for (int i = 0; i < entryList.Count; ++i)
                {
                    CLdapEntry oEntry = (CLdapEntry)entryList[i];
                    String id = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;
                    String numbers = "";
                    String userName = "";
                    // Entries without an address string show an empty first column, not an error.
                    if (oEntry.Attributes.ContainsKey("cmatAddressString"))
                    {
                        numbers = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
                    }
                    if (oEntry.Attributes.ContainsKey("cmatuid"))
                    {
                        // A failed user lookup is logged and leaves the name empty, so one bad
                        // entry does not stop the rest.
                        try
                        {
                            userName = (string)m_oUserList[((CAttribute)oEntry.Attributes["cmatuid"]).Value];
                        }
                        catch (Exception ea)
                        {
                            DebugView.Debug.println(ea.ToString());
                        }
                    }

                    string[] temparray = new string[3];
                    temparray[0] = numbers;

                    // The partition column stays null unless the entry has a partition id that
                    // m_oPartitionHash knows.
                    if (oEntry.Attributes.ContainsKey("cmatPartitionId"))
                    {
                        string partitionID = ((CAttribute)oEntry.Attributes["cmatPartitionId"]).Value;
                        if (m_oPartitionHash.ContainsKey(partitionID))
                        {
                            temparray[1] = m_oPartitionHash[partitionID].ToString();
                        }
                    }
                    temparray[2] = userName;

                    MnmItem lvi = new MnmItem(temparray, oEntry);
                    lvi.Id = id;
                    m_lvUsers.Items.Add(lvi);
                }

                // The shared comparer is reset on every search to sort column 0 as numbers in
                // ascending order, which undoes any column sort the user chose before.
                m_oComparer.Column = 0;
                m_oComparer.bNumeric = true;
                m_oComparer.SortingType = SortOrder.Ascending;
                m_lvUsers.ListViewItemSorter = m_oComparer;
                m_lvUsers.Sort();

            }
            catch (Exception ex)
            {
                // Errors from the search or from reading an entry's tag end the refill early. The
                // rows added so far stay, and the message is shown to the user.
                DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Lists every device whose model equals the broadcasting server constant, showing its
        /// name, IP address and optional description. Each entry has its own try, so one bad entry
        /// is logged and skipped while the rest still load.
        /// </summary>
        void LoadBroadcastingServerList()
        {
            String cn = "";
            String ip = "";
            String description = "";

            String searchFilter = "(&(objectClass=apocDevice)(apatModelT=" + Common.AP_MODEL_BROADCASTING_SERVER + "))";
            ArrayList entryList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(searchFilter, Common.PATH_DEVICES);

            for (int i = 0; i < entryList.Count; i++)
            {
                // The three fields are reset on each pass so no value carries over from the
                // previous entry.
                cn = "";
                ip = "";
                description = "";

                try
                {
                    CLdapEntry oEntry = (CLdapEntry)entryList[i];
                    cn = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    ip = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;

                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        description = ((CAttribute)oEntry.Attributes["description"]).Value;
                    }

                    string[] temparray = new string[3];
                    temparray[0] = cn;
                    temparray[1] = ip;
                    temparray[2] = description;

                    MnmItem lvi = new MnmItem(temparray, oEntry);
                    lvBroadcasting.Items.Add(lvi);
                    // m_oBroadcastingHash indexes each list item by its entry's DN. The item is
                    // already in the list view before this Add runs.
                    m_oBroadcastingHash.Add(lvi.Entry.getDn(), lvi);

                }
                catch (Exception eq)
                {
                    DebugView.Debug.println(eq.ToString());
                }
            }

        }
    }
}
