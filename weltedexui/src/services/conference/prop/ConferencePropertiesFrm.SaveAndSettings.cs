/*
 * Saves a conference to the LDAP directory and drives the interactive parts of the conference
 * properties form. btnOk_Click collects the edited values into a Hashtable of CAttribute objects.
 * Participants, audiences, session settings and endpoint settings are each encoded as '&'-joined
 * key=value strings. It then creates a new conference entry or modifies the one at m_sCurrentPath,
 * and updates the matching row in m_frame's list. For conference type ids other than 2 it also
 * writes a companion entry under PATH_CONFERENCE_ADDRESS. The other handlers enable or disable
 * controls, show or hide tabs by conference type, pick colors, sort the user list and open
 * property dialogs for partitions and phone addresses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;
using weltedex.share;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share.control;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.conference.prop
{
	public partial class ConferencePropertiesFrm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Runs the whole save. When IsValidateInputField fails it does nothing and the form stays
        /// open. When nothing changed it just closes. Any exception is printed, shown to the user
        /// and handed to TimeoutRestart, and the form stays open.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {           
            try
            {
                if (IsValidateInputField())
                {
                    // The save path runs when some control reports a change or when
                    // pbVideoLayout.Tag is set. Otherwise the else branch closes the form without
                    // writing anything.
                    if ((weltedex.comm.Common.isChangedControl(this) || pbVideoLayout.Tag != null))
                    {
                        // Maps attribute name to CAttribute. Hashtable.Add throws on a duplicate
                        // key, so each name is added at most once before the Clear further down.
                        Hashtable htAttrs = new Hashtable();
                        string strTag = "";
                        string strConfAddressId = "";
                        weltedex.ui.search.OrganizationEntryCounter confAddrCounter = null;

                        // Add mode derives fresh identifiers. The conference tag comes from
                        // Ldap.getUid over cmatTag under PATH_CONFERENCE_ROOMS, and the address id
                        // is the counter's MaxId plus one. Modify mode reuses the stored m_sTag
                        // and m_sOldConfAddressId.
                        if (m_oContentType.Equals(ContentType.ctAdd))
                        {
                            strTag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_CONFERENCE_ROOMS, "(cmatTag=*)", "cmatTag");
                            confAddrCounter = new weltedex.ui.search.OrganizationEntryCounter(m_oServerNode, weltedex.ui.search.Function.fAddress,
                                weltedex.ui.search.OperationMode.omAdd, Common.PATH_ADDRESSES, true);
                            // With MaxId 41 this gives "42". The same value later names the
                            // address entry (cmatTag=42) and fills cmatConfAddressId.
                            strConfAddressId = (confAddrCounter.MaxId + 1).ToString();
                        }
                        else
                        {
                            strTag = m_sTag;
                            strConfAddressId = m_sOldConfAddressId;
                        }
                        
                        if (Common.isUpdateAttribute(m_oContentType, tbConferenceName))
                        {
                            htAttrs.Add("cn", new CAttribute("cn", tbConferenceName.Text, true));
                        }

                        if (Common.isUpdateAttribute(m_oContentType, tbDescription))
                        {
                            // Non-empty text is written. Empty text deletes the attribute in
                            // modify mode and adds nothing in add mode. The same three-way pattern
                            // is used for cmatProps, the participant, audience and party
                            // attributes, and the partition.
                            if (tbDescription.Text.Length > 0)
                            {
                                htAttrs.Add("description", new CAttribute("description", 
                                    tbDescription.Text, false));
                            }
                            else if (m_oContentType.Equals(ContentType.ctModify))
                            {
                                htAttrs.Add("description", new CAttribute("description", 
                                    LdapModificationType.amtDelete));
                            }
                        }

                        if( Common.isUpdateAttribute(m_oContentType, cbConferenceType) )
                        {
                            // The selected item's numeric id is stored as a string, not the
                            // display text.
                            htAttrs.Add("cmatConferenceT", new CAttribute("cmatConferenceT", 
                                ((ListObject)cbConferenceType.SelectedItem).GetId().ToString(), false));
                        }
                     
                        if (Common.isUpdateAttribute(m_oContentType, tbConferenceAddress))
                        {
                            // The id and the address string are written together, both gated on
                            // the address textbox.
                            htAttrs.Add("cmatConfAddressId", new CAttribute("cmatConfAddressId", strConfAddressId, false));
                            htAttrs.Add("cmatConfAddressString", new CAttribute("cmatConfAddressString", tbConferenceAddress.Text, false));
                        }

                        // A new conference always starts in the CMAT_CS_NOT_RUNNING state; modify
                        // mode never writes the state.
                        if (m_oContentType.Equals(ContentType.ctAdd))
                        {
                            htAttrs.Add("cmatConferenceState", new CAttribute("cmatConferenceState", 
                                (Common.CMAT_CS_NOT_RUNNING).ToString(), false));
                        }

                        if (Common.isUpdateAttribute(m_oContentType, nudPriority))
                        {
                            htAttrs.Add("cmatCallPriority", new CAttribute("cmatCallPriority", nudPriority.Value.ToString(), false));
                        }

                        ListObject mediaClass = (ListObject)cbMediaClass.SelectedItem;
                        // A null selection adds nothing, even when the gate passes.
                        if (Common.isUpdateAttribute(m_oContentType, cbMediaClass))
                        {
                            if (mediaClass != null)
                            {
                                htAttrs.Add("confatMediaClassId", new CAttribute("confatMediaClassId", 
                                    mediaClass.GetId().ToString(), false));
                            }
                        }

                        ListObject second = (ListObject)cbSecondMediaClass.SelectedItem;
                        ListObject third = (ListObject)cbThirdMediaClass.SelectedItem;
                        
                        // Null selections and ids of zero or less are left out, and '&' is only
                        // put between two present parts. Second 3 with third 5 gives
                        // "secondary.mclass.id=3&third.mclass.id=5"; only third 5 gives
                        // "third.mclass.id=5".
                        System.Text.StringBuilder SameMediaClass = new System.Text.StringBuilder();
                        if (second != null && second.GetId() > 0)
                        {
                            SameMediaClass.Append("secondary.mclass.id=").Append(second.GetId());
                        }
                        if (third != null && third.GetId() > 0)
                        {
                            if (SameMediaClass.Length > 0)
                            {
                                SameMediaClass.Append("&");
                            }
                           SameMediaClass.Append("third.mclass.id=").Append(third.GetId());
                        }

                        weltedex.share.control.IDataModel[] arrlstMediaClassModel = 
                            {cbSecondMediaClass, cbThirdMediaClass};
                        // The array overload is passed both combos, so the secondary and third
                        // combos share one gate for cmatProps.
                        if( Common.isUpdateAttribute(m_oContentType, arrlstMediaClassModel ))
                        {
                            if (SameMediaClass.Length > 0)
                            {
                                htAttrs.Add("cmatProps", new CAttribute("cmatProps", SameMediaClass.ToString(), false));
                            }
                            else if (m_oContentType.Equals(ContentType.ctModify))
                            {
                                htAttrs.Add("cmatProps", new CAttribute("cmatProps", LdapModificationType.amtDelete));
                            }
                        }
                                                
                        // create conference participant
                        System.Text.StringBuilder sb = null;
                        // Each participant row becomes one value of a multi-valued attribute. The
                        // list is built on every save, but it is only written when the
                        // participants gate passes.
                        ArrayList alParticipants = new ArrayList();
                        for (int i = 0; i < tParticipants.TableModel.Rows.Count; i++)
                        {
                            sb = new System.Text.StringBuilder();
                            // Columns used: 0 is the address number, 4 the user class text, 5 the
                            // media type text, 7 the display name and 8 the media class name.
                            PartyItem item = (PartyItem)tParticipants.TableModel.Rows[i];
                            sb.Append("addr.id=");
                            sb.Append(item.Id);
                            sb.Append("&addrNum=");
                            sb.Append(item.Cells[0].Text);
                            sb.Append("&class=");
                            sb.Append(Common.GetPartyUserClassIndex(item.Cells[4].Text));
                            sb.Append("&media.type=");
                            sb.Append(Common.GetPartyMediaTypeIndex(item.Cells[5].Text));
                            sb.Append("&seat.pos=");
                            // A seat position of -1 goes to a class that is exactly "Audience" or
                            // that contains "Invisible" anywhere; every other class gets
                            // item.Position. For example,
                            // "addr.id=7&addrNum=1001&class=..&media.type=..&seat.pos=-1&display.name=..&media.class=..".
                            if ( item.Cells[4].Text.CompareTo("Audience") == 0 ||
                                item.Cells[4].Text.IndexOf("Invisible") != -1)
                            {
                                sb.Append("-1");
                            }
                            else
                            {
                                sb.Append(item.Position);
                            }
                            sb.Append("&display.name=");
                            sb.Append(item.Cells[7].Text);
                            sb.Append("&media.class=");
                            // The row's media class name is looked up in m_oMediaClassHash. An
                            // unknown name falls back to the id of the main media class combo's
                            // selection.
                            if( m_oMediaClassHash.ContainsKey(item.Cells[8].Text) )
                            {
                                sb.Append(m_oMediaClassHash[item.Cells[8].Text]);
                            }
                            else
                            {
                                sb.Append(((ListObject)cbMediaClass.SelectedItem).GetId());
                            }
                            alParticipants.Add(sb.ToString());
                        } // end for
                        if (Common.isUpdateAttribute(m_oContentType, tParticipants))
                        {
                            if (alParticipants.Count > 0)
                            {
                                htAttrs.Add("confatParticipantInfo", new CAttribute("confatParticipantInfo", alParticipants, false));
                            }
                            else if (m_oContentType.Equals(ContentType.ctModify))
                            {
                                htAttrs.Add("confatParticipantInfo", new CAttribute("confatParticipantInfo", LdapModificationType.amtDelete));
                            }
                        }

                        // create audence
                        System.Text.StringBuilder sbAudience = null;
                        // Each audience row becomes one value. The list is always built and only
                        // written when the audience gate passes.
                        ArrayList alAudiences = new ArrayList();
                        for (int i = 0; i < tAudiences.TableModel.Rows.Count; i++)
                        {
                            sbAudience = new System.Text.StringBuilder();
                            PartyItem item = (PartyItem)tAudiences.TableModel.Rows[i];
                            // Every '=' in the entry's DN is replaced by "^$", so the value
                            // carries no '=' inside this key=value string. For example,
                            // "cn=a,ou=b" becomes "cn^$a,ou^$b".
                            sbAudience.Append("dev.ref=").Append(item.Entry.getDn().Replace("=", "^$"));
                            // Column 2 equal to exactly "Video" gives media type 2; any other text
                            // gives 1. Columns 3 and 4 are copied verbatim as the audio and video
                            // ports.
                            if (item.Cells[2].Text.CompareTo("Video") == 0)
                            {
                                sbAudience.Append("&media.type=").Append(2);                                
                            }
                            else
                            {
                                sbAudience.Append("&media.type=").Append(1);
                            }
                            sbAudience.Append("&audio.port=").Append(item.Cells[3].Text);
                            sbAudience.Append("&video.port=").Append(item.Cells[4].Text);
                            alAudiences.Add(sbAudience.ToString());
                        }
                        if (Common.isUpdateAttribute(m_oContentType, tAudiences))
                        {
                            if (alAudiences.Count > 0)
                            {
                                htAttrs.Add("confatVitualAudienceInfo", new CAttribute("confatVitualAudienceInfo", alAudiences, false));
                            }
                            else if (m_oContentType.Equals(ContentType.ctModify))
                            {
                                htAttrs.Add("confatVitualAudienceInfo", new CAttribute("confatVitualAudienceInfo", LdapModificationType.amtDelete));
                            }
                        }

                        // The session string is built and written on every save in both modes, so
                        // confatSessionInfo is replaced each time rather than gated like the other
                        // attributes.
                        System.Text.StringBuilder sbSessionInfo = new System.Text.StringBuilder();
                        System.Text.StringBuilder sbEndpointInfo = new System.Text.StringBuilder();
                        ListObject mediaType = (ListObject)cbMediaType.SelectedItem;
                        // Media type id 1 yields just "media.type=1". Any other id yields
                        // "media.type=2" plus all the video layout, color, name and floor keys.
                        // Every later key begins with '&', so the string stays well formed either
                        // way.
                        if (mediaType.GetId() == 1)
                        {
                            sbSessionInfo.Append("media.type=").Append(1);
                        }
                        else
                        {
                            sbSessionInfo.Append("media.type=").Append(2);
                            sbSessionInfo.Append("&layout.mode=");
                            sbSessionInfo.Append(((ListObject)cbLayoutMode.SelectedItem).GetId());
                            sbSessionInfo.Append("&layout.type=");
                            // With no layout item selected the key is still emitted with an empty
                            // value, as in "&layout.type=&layout.arrange=..".
                            if (m_oSelectedVideoLayoutItem != null)
                            {
                                sbSessionInfo.Append(m_oSelectedVideoLayoutItem.LayoutCode);
                            }
                            sbSessionInfo.Append("&layout.arrange=");
                            sbSessionInfo.Append(((ListObject)cbArrangeMode.SelectedItem).GetId());
                            //Symmetric
                            if (ckSymmetric.Checked)
                            {
                                // Each checkbox is written explicitly as TRUE or FALSE, so the key
                                // is always present for video media.
                                sbSessionInfo.Append("&floor.full.sym=TRUE");
                            }
                            else
                            {
                                sbSessionInfo.Append("&floor.full.sym=FALSE");
                            }
                            //Asymmetric
                            if (ckAsymmetric.Checked)
                            {
                                sbSessionInfo.Append("&floor.full.asym=TRUE");
                            }
                            else
                            {
                                sbSessionInfo.Append("&floor.full.asym=FALSE");
                            }
                            //Visible when Mic off
                            if (ckMicOff.Checked)
                            {
                                sbSessionInfo.Append("&invisible.mute=TRUE");
                            }
                            else
                            {
                                sbSessionInfo.Append("&invisible.mute=FALSE");
                            }
                            //Border line color
                            if (ckBorderLineColor.Checked)
                            {
                                sbSessionInfo.Append("&border.enable=TRUE");
                            }
                            else
                            {
                                sbSessionInfo.Append("&border.enable=FALSE");
                            }
                            //Floor line color
                            if (ckFloorLineColor.Checked)
                            {
                                sbSessionInfo.Append("&floor.enable=TRUE");
                            }
                            else
                            {
                                sbSessionInfo.Append("&floor.enable=FALSE");
                            }
                            //Empty line color
                            if (ckEmptyLineColor.Checked)
                            {
                                sbSessionInfo.Append("&bg.border.enable=TRUE");
                            }
                            else
                            {
                                sbSessionInfo.Append("&bg.border.enable=FALSE");
                            }
                            int y = 0;
                            int cr = 0;
                            int cb = 0;
                            //Border Color
                            weltedex.comm.Common.RgbToYCbCr(this.pnlBorderColor.BackColor.R,
                                this.pnlBorderColor.BackColor.G, this.pnlBorderColor.BackColor.B, ref y, ref cr, ref cb);
                            // Colors are not sent as RGB. Each panel's BackColor is converted by
                            // Common.RgbToYCbCr into y, cr and cb through the ref arguments (in
                            // that order) and emitted as three keys.
                            sbSessionInfo.Append("&border.color.y=").Append(y);
                            sbSessionInfo.Append("&border.color.cr=").Append(cr);
                            sbSessionInfo.Append("&border.color.cb=").Append(cb);
                            //Floor Color
                            y = 0;
                            // The outputs are reset before each conversion, so a value from the
                            // previous color cannot carry over.
                            cr = 0;
                            cb = 0;
                            weltedex.comm.Common.RgbToYCbCr(this.pnlFloorColor.BackColor.R,
                                this.pnlFloorColor.BackColor.G, this.pnlFloorColor.BackColor.B, ref y, ref cr, ref cb);
                            sbSessionInfo.Append("&floor.color.y=").Append(y);
                            sbSessionInfo.Append("&floor.color.cr=").Append(cr);
                            sbSessionInfo.Append("&floor.color.cb=").Append(cb);
                            //Empty Color
                            y = 0;
                            cr = 0;
                            cb = 0;
                            weltedex.comm.Common.RgbToYCbCr(this.pnlEmptyColor.BackColor.R, 
                                this.pnlEmptyColor.BackColor.G, this.pnlEmptyColor.BackColor.B, ref y, ref cr, ref cb);
                            sbSessionInfo.Append("&bg.border.color.y=").Append(y);
                            sbSessionInfo.Append("&bg.border.color.cr=").Append(cr);
                            sbSessionInfo.Append("&bg.border.color.cb=").Append(cb);
                            //Back Color
                            y = 0;
                            cr = 0;
                            cb = 0;
                            weltedex.comm.Common.RgbToYCbCr(this.pnlBackColor.BackColor.R,
                                this.pnlBackColor.BackColor.G, this.pnlBackColor.BackColor.B, ref y, ref cr, ref cb);
                            sbSessionInfo.Append("&bg.color.y=").Append(y);
                            sbSessionInfo.Append("&bg.color.cr=").Append(cr);
                            sbSessionInfo.Append("&bg.color.cb=").Append(cb);
                            //Display Party Name
                            if (ckDisplayPartyName.Checked)
                            {
                                sbSessionInfo.Append("&dis.name.enable=TRUE");
                            }
                            else
                            {
                                sbSessionInfo.Append("&dis.name.enable=FALSE");
                            }
                            sbSessionInfo.Append("&dis.name.pos=").Append(((ListObject)cbDisplayNameLayout.SelectedItem).GetId());
                            sbSessionInfo.Append("&dis.name.size=").Append(((ListObject)cbDisplayNameSize.SelectedItem).GetId());
                            //Floor assign
                            if (rbFloorRelease.Checked)
                            {
                                // The release radio button maps to floor.assign.mode 1; any other
                                // choice maps to 2.
                                sbSessionInfo.Append("&floor.assign.mode=").Append(1);
                            }
                            else
                            {
                                sbSessionInfo.Append("&floor.assign.mode=").Append(2);
                            }
                            //EndPoint Tab
                            if (this.m_ckEndPoint.Checked)
                            {
                                // Endpoint settings are collected only for non-audio media with
                                // m_ckEndPoint checked. The first key has no leading '&'. The
                                // dynamic control value uses GetKey while the others use GetId.
                                sbEndpointInfo.Append("video.e.target.rate=" + ((ListObject)this.cbEndTargetRate.SelectedItem).GetId());
                                sbEndpointInfo.Append("&video.e.picture.size=" + ((ListObject)this.cbEndPictureSize.SelectedItem).GetId());
                                sbEndpointInfo.Append("&video.e.frame.rate=" + ((ListObject)this.m_cbEndFrameRate.SelectedItem).GetId());
                                sbEndpointInfo.Append("&video.e.dyn.ctrl=" + ((ListObject)this.cbDynamicControl.SelectedItem).GetKey());
                            }
                        }
                        // Conference type id 4 always adds max.party. The secret room flag and
                        // password are added only when ckSecretRoom is checked; when it is
                        // unchecked, no secret.room key is written at all.
                        if (((ListObject)cbConferenceType.SelectedItem).GetId() == 4)
                        {
                            if (ckSecretRoom.Checked)
                            {
                                sbSessionInfo.Append("&secret.room=TRUE");
                                sbSessionInfo.Append("&secret.pass=");
                                sbSessionInfo.Append(tbRoomPassword.Text);
                            }
                            sbSessionInfo.Append("&max.party=");
                            sbSessionInfo.Append(udMaxParty.Value.ToString());
                        }
                        // The chair-out setting is written only while ckClose is enabled. When it
                        // is disabled the key is left out rather than set to FALSE.
                        if (ckClose.Enabled)
                        {
                            if (ckClose.Checked)
                                sbSessionInfo.Append("&chair.out.close=TRUE");
                            else
                                sbSessionInfo.Append("&chair.out.close=FALSE");
                        }

                        //Encryption
                        ListObject oMode = (ListObject)cbEncryptionMode.SelectedItem;
                        // Encryption and speak mode are appended for every media type, after any
                        // video keys.
                        sbSessionInfo.Append("&encrypt.mode=").Append(oMode.GetId());
                        if (ckAllowNoneSecCall.Checked)
                        {
                            sbSessionInfo.Append("&allow.none.sec.call=TRUE");
                        }
                        else
                        {
                            sbSessionInfo.Append("&allow.none.sec.call=FALSE");
                        }

                        //Speak Mode
                        ListObject oSpeakMode = (ListObject)cbSpeakMode.SelectedItem;
                        sbSessionInfo.Append("&speak.mode=").Append(oSpeakMode.GetId());
                        if (ckVoiceSwitching.Checked)
                        {
                            sbSessionInfo.Append("&voice.switching=TRUE");
                        }
                        else
                        {
                            sbSessionInfo.Append("&voice.switching=FALSE");
                        }
                        htAttrs.Add("confatSessionInfo", new CAttribute("confatSessionInfo", sbSessionInfo.ToString(), false));

                        // confatPartyInfo has its own gate over the four endpoint combos. An empty
                        // endpoint string, from an audio conference or an unchecked endpoint box,
                        // deletes the attribute in modify mode.
                        weltedex.share.control.IDataModel[] arrlstPartyModel = 
                            {cbEndPictureSize, cbEndTargetRate, m_cbEndFrameRate, cbDynamicControl};
                        if (Common.isUpdateAttribute(m_oContentType, arrlstPartyModel))
                        {
                            if (sbEndpointInfo.Length > 0)
                            {
                                htAttrs.Add("confatPartyInfo", new CAttribute("confatPartyInfo", sbEndpointInfo.ToString(), false));
                            }
                            else if (m_oContentType.Equals(ContentType.ctModify))
                            {
                                htAttrs.Add("confatPartyInfo", new CAttribute("confatPartyInfo", LdapModificationType.amtDelete));
                            }
                        }
                                                
                        // Add mode stores cmatTag as a one-element list holding the parsed
                        // integer. A tag that is not numeric makes int.Parse throw before
                        // createCommonEntry runs. The entry is created under PATH_CONFERENCE_ROOMS
                        // with the naming attribute cmatTag and object class cmocConference.
                        if (m_oContentType == ContentType.ctAdd)
                        {
                            ArrayList vlsTag = new ArrayList();
                            vlsTag.Add(int.Parse(strTag));
                            htAttrs.Add("cmatTag", new CAttribute("cmatTag", vlsTag, true));
                            
                            CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_CONFERENCE_ROOMS, 
                                "cmatTag", strTag, "cmocConference", htAttrs);

                            // When a list frame is attached, a new row with seven columns is
                            // appended. The first column is the current item count plus one, and
                            // the state column shows the not-running state that was just written.
                            if (m_frame != null) {
                            string[] Items = new string[7];
                            Items[0] = (m_frame.GetListControl().Items.Count + 1).ToString();
                            Items[1] = tbConferenceName.Text;
                            Items[2] = tbConferenceAddress.Text;
                            // Selected index 0 counts as no partition, so that column stays null.
                            if (cbPartition.SelectedIndex > 0) Items[3] = cbPartition.Text;
                            Items[4] = Common.GetConferenceTypeString(((ListObject)cbConferenceType.SelectedItem).GetId());
                            Items[5] = Common.GetConferenceStateString((Common.CMAT_CS_NOT_RUNNING));
                            Items[6] = tbDescription.Text;
                            MnmItem item = new MnmItem(Items, entry);
                            item.Type = ((ListObject)cbConferenceType.SelectedItem).GetId();
                            m_frame.GetListControl().Items.Add(item);
                            }
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, htAttrs);

                            // In modify mode htAttrs has already been written to m_sCurrentPath,
                            // and the first selected row of the frame's list is updated in place.
                            // The state column, index 5, is left untouched.
                            if (m_frame != null) {
                            MnmItem item = (MnmItem)m_frame.GetListControl().SelectedItems[0];
                                item.SubItems[1].Text = tbConferenceName.Text;
                                item.SubItems[2].Text = tbConferenceAddress.Text;
                                // With no partition chosen the old partition text is kept in the
                                // row.
                                if (cbPartition.SelectedIndex > 0) item.SubItems[3].Text = cbPartition.Text;
                                item.SubItems[4].Text = Common.GetConferenceTypeString(((ListObject)cbConferenceType.SelectedItem).GetId());
                                item.SubItems[6].Text = tbDescription.Text;
                            item.Type = ((ListObject)cbConferenceType.SelectedItem).GetId();
                            }
                        }
                        // Every conference type id except 2 also writes a conference-address
                        // entry. This matches ConferenceTypeChanged, which disables the address
                        // and partition controls for type 2. htAttrs is cleared and reused for
                        // that second entry.
                        if (!((ListObject)cbConferenceType.SelectedItem).GetId().Equals(2))
                        {
                            htAttrs.Clear();
                            if (m_oContentType == ContentType.ctAdd)
                            {
                                // cmatOwner holds the DN of the conference entry just created,
                                // "cmatTag=<tag>," followed by PATH_CONFERENCE_ROOMS, which links
                                // the address entry back to its conference.
                                htAttrs.Add("cmatOwner", new CAttribute("cmatOwner", "cmatTag=" + strTag.ToString() + "," +
                                    weltedex.comm.Common.PATH_CONFERENCE_ROOMS, true));
                                htAttrs.Add("cmatConferenceT", new CAttribute("cmatConferenceT", ((ListObject)cbConferenceType.SelectedItem).GetId().ToString(), true));
                            }
                            // The address string is written whenever it is non-empty, with no
                            // change gate. Empty text adds nothing and never deletes.
                            if (tbConferenceAddress.Text.Length != 0)
                            {
                                htAttrs.Add("cmatAddressString", new CAttribute("cmatAddressString", tbConferenceAddress.Text, true));
                            }
                            // Partition index 0 counts as no partition, so modify mode deletes
                            // cmatPartitionId and add mode omits it.
                            if (Common.isUpdateAttribute(m_oContentType, cbPartition))
                            {
                                if (cbPartition.SelectedIndex > 0)
                                {
                                    htAttrs.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), true));
                                }
                                else if (m_oContentType.Equals(ContentType.ctModify))
                                {
                                    htAttrs.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
                                }
                            }

                            if (m_oContentType == ContentType.ctAdd)
                            {
                                // The new address entry is named cmatTag=strConfAddressId, the
                                // MaxId plus one value. After it is created,
                                // confAddrCounter.UpdateCountInfo is called.
                                htAttrs.Add("cmatTag", new CAttribute("cmatTag", strConfAddressId, true));
                                ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_CONFERENCE_ADDRESS, "cmatTag", 
                                    strConfAddressId, "cmocConfAddress", htAttrs);
                                if (confAddrCounter != null)
                                {
                                    confAddrCounter.UpdateCountInfo();
                                }
                            }
                            else if (htAttrs.Count > 0)
                            {
                                // Modify mode targets the address entry by its old id and writes
                                // only when at least one attribute was collected.
                                string strDn = "cmatTag=" + m_sOldConfAddressId + "," + Common.PATH_CONFERENCE_ADDRESS;
                                ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(strDn, htAttrs);
                            }
                        }
                        // Runs after every completed save, including type 2 where no address entry
                        // was written, and before the form closes.
                        Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);                        
                        this.Close();
                    }
                    else
                    {
                        this.Close();
                    }
                }
            }
            catch (System.Exception exp)
            {
				// Errors from validation, casts or any LDAP call end up here. They are logged,
				// shown in a message box and passed with the server node to TimeoutRestart.
				Debug.println(exp.ToString());
				MessageBox.Show(exp.Message);
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
            }        
		}

		/// <summary>
		/// Closes without writing anything.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Media type id 1 disables the video group; any other id enables it.
        /// </summary>
        private void SetMediaTypeEnable(int nMediaType)
        {
            if (nMediaType == 1)
            {
                gbVideo.Enabled = false;
            }
            else
            {
                gbVideo.Enabled = true;
            }
        }
                
        /// <summary>
        /// Column 0 is compared numerically and all other columns as text. The direction toggles on
        /// every click. The comparer is shared across columns, so moving to a new column also flips
        /// the direction. Assigning the sorter and then calling Sort applies it at once.
        /// </summary>
        private void m_lvUsers_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            m_oComparer.Column = e.Column;
            switch (e.Column)
            {
                case 0: m_oComparer.bNumeric = true;
                    break;
                default: m_oComparer.bNumeric = false;
                    break;
            }
            if (m_oComparer.SortingType == System.Windows.Forms.SortOrder.Ascending)
            {
                m_oComparer.SortingType = System.Windows.Forms.SortOrder.Descending;
            }
            else
            {
                m_oComparer.SortingType = System.Windows.Forms.SortOrder.Ascending;
            }
            ((CListView)sender).ListViewItemSorter = m_oComparer;
            ((CListView)sender).Sort();
        }        

        private void cbConferenceType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ConferenceTypeChanged();
        }
        /// <summary>
        /// Reads the selected type id and sets three independent things. Id 4 enables the secret
        /// room and max party controls. Id 1 shows the participants and virtual tabs. Id 2 disables
        /// the address and partition controls. The Contains checks keep repeated calls from adding
        /// or removing a tab twice, and a re-added tab goes to the end of the tab strip.
        /// </summary>
        private void ConferenceTypeChanged()
        {
            int nConferenceTypes = ((ListObject)cbConferenceType.SelectedItem).GetId();
            if (nConferenceTypes == 4)
            {
                this.ckSecretRoom.Enabled = true;
                this.gbSecretRoom.Enabled = true;
                this.lbMaxParty.Enabled = true;
                this.udMaxParty.Enabled = true;
            }
            else
            {
                this.ckSecretRoom.Enabled = false;
                this.gbSecretRoom.Enabled = false;
                this.lbMaxParty.Enabled = false;
                this.udMaxParty.Enabled = false;
            }

            if (nConferenceTypes == 1)
            {
                if (!tcConference.TabPages.Contains(tpParticipants))
                {
                    tcConference.TabPages.Add(tpParticipants);
                }
                if (!tcConference.TabPages.Contains(tpVirtual))
                {
                    tcConference.TabPages.Add(tpVirtual);
                }
            }
            else
            {
                if (tcConference.TabPages.Contains(tpParticipants))
                {
                    tcConference.TabPages.Remove(tpParticipants);
                }
                if (tcConference.TabPages.Contains(tpVirtual))
                {
                    tcConference.TabPages.Remove(tpVirtual);
                }
            }

            if( nConferenceTypes == 2 )
            {
                this.lbConferenceNumber.Enabled = false;
                this.tbConferenceAddress.Enabled = false;
                this.lbPartition.Enabled = false;
                this.cbPartition.Enabled = false;                
            }
            else
            {
                this.lbConferenceNumber.Enabled = true;
                this.tbConferenceAddress.Enabled = true;
                this.lbPartition.Enabled = true;
                this.cbPartition.Enabled = true;                
            }
        }

        /// <summary>
        /// The endpoint group follows the checkbox. btnOk_Click reads the same checkbox to decide
        /// whether endpoint settings are saved.
        /// </summary>
        private void m_ckEndPoint_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_ckEndPoint.Checked)
            {
                groupEndPoint.Enabled = false;
            }
            else
            {
                groupEndPoint.Enabled = true;
            }
        }

        /// <summary>
        /// An empty phone address shows a warning and adds nothing; otherwise the text goes to
        /// AddParticipant.
        /// </summary>
        private void m_btnAdd_Click(object sender, System.EventArgs e)
        {
            if (m_tbUserPhoneAddress.Text.Length > 0)
            {
                AddParticipant(m_tbUserPhoneAddress.Text);
            }
            else
            {
                MessageBox.Show(this, "Please enter user's phone address.", 
                    "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ckSecretRoom_CheckedChanged(object sender, System.EventArgs e)
        {
            InitSecretRoom();
        }
        /// <summary>
        /// The password label and textbox follow the checkbox.
        /// </summary>
        private void InitSecretRoom()
        {
            this.lbRoomPassword.Enabled = this.ckSecretRoom.Checked;
            this.tbRoomPassword.Enabled = this.ckSecretRoom.Checked;
        }

        /// <summary>
        /// Ids -1 and 0 are treated as placeholder entries and open nothing. A real partition opens
        /// its properties dialog modally, given the entry's DN.
        /// </summary>
        private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ListObject selItem = (ListObject)cbPartition.SelectedItem;
            if (selItem != null && selItem.GetId() != -1 && selItem.GetId() != 0)
            {
                weltedex.ui.services.cm.dialplan.prop.PartitionPropertiesFrm dlgPartitionProperties = new weltedex.ui.services.cm.dialplan.prop.PartitionPropertiesFrm(
                    null, m_oServerNode, selItem.Entry.getDn());
                dlgPartitionProperties.ShowDialog(this);
            }
        }

        /// <summary>
        /// The link is enabled under the same test that llPartition_LinkClicked uses.
        /// </summary>
        private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListObject selItem = (ListObject)cbPartition.SelectedItem;
            if (selItem != null && selItem.GetId() != -1 && selItem.GetId() != 0)
            {
                llPartition.Enabled = true;
            }
            else
            {
                llPartition.Enabled = false;
            }
        }
        /// <summary>
        /// Works with null arguments because the partition handler reads neither sender nor e. It
        /// brings the link's enabled state in line with the current selection.
        /// </summary>
        private void changedAllCombo()
        {
            cbPartition_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// The source of the item depends on focus. When m_lvUsers has focus, its first selected
        /// item is used; otherwise the first selected participant row is used. An item without an
        /// LDAP entry opens no dialog.
        /// </summary>
        private void miProperties_Click(object sender, System.EventArgs e)
        {
            if (m_lvUsers.Focused)
            {
                MnmItem item = (MnmItem)m_lvUsers.SelectedItems[0];
                if (item != null && item.Entry != null)
                {
                    weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm dlgPhoneAddressProperties = new weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm(
                        null, m_oServerNode, item.Entry.getDn());
                    dlgPhoneAddressProperties.ShowDialog(this);
                }
            }
            else
            {
                PartyItem item = (PartyItem)tParticipants.SelectedItems[0];
                if (item != null && item.Entry != null)
                {
                    weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm dlgPhoneAddressProperties = new weltedex.ui.services.cm.dialplan.prop.PhoneAddressPropertiesFrm(
                        null, m_oServerNode, item.Entry.getDn());
                    dlgPhoneAddressProperties.ShowDialog(this);
                }
            }
        }

        private void m_lvUsers_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // miProperties is enabled only when the click lands on an item.
                MnmItem oTemp = (MnmItem)((CListView)sender).GetItemAt(e.X, e.Y);
                if (oTemp != null)
                {
                    miProperties.Enabled = true;
                }
                else
                {
                    miProperties.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void ckDisplayPartyName_CheckedChanged(object sender, System.EventArgs e)
        {
            // The name position and size controls follow the checkbox. Their values are saved only
            // for video media.
            gbDisplayPartyName.Enabled = ckDisplayPartyName.Checked;
        }
        
        
        /// <summary>
        /// Each color panel opens a new ColorDialog, and Cancel keeps the old color. btnOk_Click
        /// reads these BackColors and converts them to YCbCr.
        /// </summary>
        private void pnlBorderColor_Click(object sender, System.EventArgs e)
        {
            ColorDialog dlgColor = new ColorDialog();
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.pnlBorderColor.BackColor = dlgColor.Color;
            }            
        }

        /// <summary>
        /// The empty color is saved as the bg.border.color keys.
        /// </summary>
        private void pnlEmptyColor_Click(object sender, System.EventArgs e)
        {
            ColorDialog dlgColor = new ColorDialog();
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.pnlEmptyColor.BackColor = dlgColor.Color;
            }
        }

        /// <summary>
        /// The back color is saved as the bg.color keys.
        /// </summary>
        private void pnlBackColor_Click(object sender, System.EventArgs e)
        {
            ColorDialog dlgColor = new ColorDialog();
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.pnlBackColor.BackColor = dlgColor.Color;
            }
        }

        /// <summary>
        /// The floor color is saved as the floor.color keys.
        /// </summary>
        private void pnlFloorColor_Click(object sender, System.EventArgs e)
        {
            ColorDialog dlgColor = new ColorDialog();
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                this.pnlFloorColor.BackColor = dlgColor.Color;
            }
        }

    }
}
