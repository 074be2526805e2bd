/*
 * Loads an existing conference from the directory into the properties form so it can be edited.
 * The constructor first runs the two-argument constructor, then reads the entry at the given path
 * and copies each attribute it finds into the matching control. It parses several packed
 * attributes: cmatProps, confatSessionInfo, confatPartyInfo, confatParticipantInfo and
 * confatVitualAudienceInfo. It also makes further directory reads for the conference address and
 * for each participant's phone number entry. Dispose releases the designer's component container.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.services.conference;
using static weltedex.debug.DebugView;
using XPTable.Editors;
using XPTable.Models;

namespace weltedex.ui.services.conference.prop
{
	public partial class ConferencePropertiesFrm : Form
	{
		/// <summary>
		/// Switches the form into modify mode for the entry at sPath. The two-argument constructor
		/// runs before this body, and every loop below only selects among items already in the
		/// combo boxes when it returns. An attribute missing from the entry leaves its control at
		/// whatever state that constructor set.
		/// </summary>
		public ConferencePropertiesFrm(ConferenceFrm frame, MenuNode oServerNode, String sPath) :
				this(frame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			Debug.println("#1");
			try
			{
				// The result maps attribute names to CAttribute objects; every attribute below is
				// checked with ContainsKey before it is cast and read.
				Hashtable entrys = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentPath);
				if(entrys.ContainsKey("cmatTag"))
				{
					m_sTag = ((CAttribute)entrys["cmatTag"]).Value;
				}
				if(entrys.ContainsKey("cn"))
				{
					tbConferenceName.Text = ((CAttribute)entrys["cn"]).Value;
					// The loaded name is kept in m_sOldName alongside the text box, so the
					// original value is still on hand after the user edits the field.
					m_sOldName = tbConferenceName.Text;
				}
				if(entrys.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)entrys["description"]).Value;	
				}
				if(entrys.ContainsKey("cmatConferenceT"))
				{
					// A non-numeric value throws here and lands in the outer catch, which logs it
					// and rethrows, so the form is not built.
					int iTemp = int.Parse(((CAttribute)entrys["cmatConferenceT"]).Value);
					for(int i=0; i<this.cbConferenceType.Items.Count; i++)
					{
						ListObject item = (ListObject)cbConferenceType.Items[i];
						if(item.GetId() == iTemp)
						{
							cbConferenceType.SelectedIndex = i;
							break;
						}
					}
					// When the stored type id is not 2, the item with id 2 is removed from the
					// list. When it is 2, the list stays whole but the combo is disabled. For
					// example, a stored value of "1" selects id 1 and drops id 2 as a choice; a
					// stored "2" selects it and locks it.
					if(iTemp != 2)
					{
						for(int i=0; i<this.cbConferenceType.Items.Count; i++)
						{
							ListObject item = (ListObject)cbConferenceType.Items[i];
							if(item.GetId() == 2)
							{
								cbConferenceType.Items.Remove(item);
								break;
							}
						}
					}
					else
					{
						cbConferenceType.Enabled = false;
					}
				}
				if(entrys.ContainsKey("cmatConfAddressString"))
				{
					String sAddressString = ((CAttribute)entrys["cmatConfAddressString"]).Value;
					tbConferenceAddress.Text = sAddressString;
					m_sOldConfAddressString = sAddressString;
				}
				if(entrys.ContainsKey("cmatConfAddressId"))
				{
					// Only the first value of the multi-valued attribute is used. It is kept as
					// the old address id and turned into the DN of the address entry, which is
					// then read to preselect the partition.
					this.m_sOldConfAddressId = (String)((CAttribute)entrys["cmatConfAddressId"]).getValues()[0];
					String sDN = "cmatTag=" + m_sOldConfAddressId + "," + Common.PATH_CONFERENCE_ADDRESS;
					Hashtable addrHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDN);
					if(addrHash.ContainsKey("cmatPartitionId"))
					{
						// Only the partition combo is set from the address entry; if that entry
						// has no cmatPartitionId, the partition selection is left as it was.
						int iPartitionId = int.Parse((String)((CAttribute)addrHash["cmatPartitionId"]).getValues()[0]);
						for(int i=0; i<this.cbPartition.Items.Count; i++)
						{
							ListObject item = (ListObject)cbPartition.Items[i];
							if(item.GetId() == iPartitionId)
							{
								cbPartition.SelectedIndex = i;
								break;
							}
						}
					}
				}
				if(entrys.ContainsKey("confatMediaClassId"))
				{
					String value = ((CAttribute)entrys["confatMediaClassId"]).Value;
					for(int i=0; i<this.cbMediaClass.Items.Count; i++)
					{
						ListObject item = (ListObject)cbMediaClass.Items[i];
						// The stored value is parsed again on every loop pass. A non-numeric value
						// throws on the first pass and reaches the outer catch.
						if(item.GetId() == int.Parse(value))
						{
							cbMediaClass.SelectedIndex = i;
							break;
						}
					}
				}	
				// The media-class change handler is invoked directly with null arguments after the
				// primary class is chosen. Its effects therefore come before the secondary and
				// third class combos are matched below.
				cbMediaClass_SelectedIndexChanged(null, null);
				if(entrys.ContainsKey("cmatProps"))
				{
					String format = ((CAttribute)entrys["cmatProps"]).Value;
					// cmatProps is parsed into the tokenizer's Name table. Only
					// secondary.mclass.id and third.mclass.id are read from it, each matched
					// against item ids in its own combo.
					CAttributeToken tokenizer = new CAttributeToken(format);
					if(tokenizer.Name.ContainsKey("secondary.mclass.id"))
					{
						String classId = tokenizer.Name["secondary.mclass.id"].ToString();
						for(int i=0; i<this.cbSecondMediaClass.Items.Count; i++)
						{
							ListObject item = (ListObject)cbSecondMediaClass.Items[i];
							if(item.GetId() == int.Parse(classId))
							{
								cbSecondMediaClass.SelectedIndex = i;
								break;
							}
						}
					}
					if(tokenizer.Name.ContainsKey("third.mclass.id"))
					{
						String classId = tokenizer.Name["third.mclass.id"].ToString();
						for(int i=0; i<this.cbThirdMediaClass.Items.Count; i++)
						{
							ListObject item = (ListObject)cbThirdMediaClass.Items[i];
							if(item.GetId() == int.Parse(classId))
							{
								cbThirdMediaClass.SelectedIndex = i;
								break;
							}
						}
					}
				}
				if(entrys.ContainsKey("confatSessionInfo")) //for detail
				{
					String format = ((CAttribute)entrys["confatSessionInfo"]).Value;
					// The session info is a list of key=value pairs separated by "&". For example,
					// "media.type=2&secret.room=TRUE" gives mediaType "2" and secretRoom "TRUE".
					// Each GetKeyByValue result is later treated as absent when it is an empty
					// string.
					CAttributeTokenizer tokenizer = new CAttributeTokenizer(format, "&");
					String mediaType = tokenizer.GetKeyByValue("media.type", "=");
					String videoType = tokenizer.GetKeyByValue("video.type", "=");
					String chairClose = tokenizer.GetKeyByValue("chair.out.close", "=");
					String videoLayoutString = tokenizer.GetKeyByValue("video.conf.layout", "=");
					String secretRoom = tokenizer.GetKeyByValue("secret.room", "=");
					String secretPass = tokenizer.GetKeyByValue("secret.pass", "=");
					String maxParty = tokenizer.GetKeyByValue("max.party", "=");
					String sLayoutMode = tokenizer.GetKeyByValue("layout.mode", "=");
					String sLayoutType = tokenizer.GetKeyByValue("layout.type", "=");
					String sArrange = tokenizer.GetKeyByValue("layout.arrange", "=");
					String sFloorFullSymmetric = tokenizer.GetKeyByValue("floor.full.sym", "=");
					String sFloorFullAsymmetric = tokenizer.GetKeyByValue("floor.full.asym", "=");
					String sMicOff = tokenizer.GetKeyByValue("invisible.mute", "=");
					String sBorderLineColorEnable = tokenizer.GetKeyByValue("border.enable", "=");
					String sBorderLineColorY  = tokenizer.GetKeyByValue("border.color.y", "=");
					String sBorderLineColorCr = tokenizer.GetKeyByValue("border.color.cr", "=");
					String sBorderLineColorCb = tokenizer.GetKeyByValue("border.color.cb", "=");
					String sFloorLineColorEnable = tokenizer.GetKeyByValue("floor.enable", "=");
					String sFloorLineColorY = tokenizer.GetKeyByValue("floor.color.y", "=");
					String sFloorLineColorCr = tokenizer.GetKeyByValue("floor.color.cr", "=");
					String sFloorLineColorCb = tokenizer.GetKeyByValue("floor.color.cb", "=");
					String sEmptyLineColorEnable = tokenizer.GetKeyByValue("bg.border.enable", "=");
					String sEmptyLineColorY = tokenizer.GetKeyByValue("bg.border.color.y", "=");
					String sEmptyLineColorCr = tokenizer.GetKeyByValue("bg.border.color.cr", "=");
					String sEmptyLineColorCb = tokenizer.GetKeyByValue("bg.border.color.cb", "=");
					String sBackColorY = tokenizer.GetKeyByValue("bg.color.y", "=");
					String sBackColorCr = tokenizer.GetKeyByValue("bg.color.cr", "=");
					String sBackColorCb = tokenizer.GetKeyByValue("bg.color.cb", "=");
					String sDisplayPartyNameEnable= tokenizer.GetKeyByValue("dis.name.enable", "=");
					String sDisplayPartyNameLayout= tokenizer.GetKeyByValue("dis.name.pos", "=");
					String sDisplayPartyNameSize = tokenizer.GetKeyByValue("dis.name.size", "=");
					String sFloorAssignMode = tokenizer.GetKeyByValue("floor.assign.mode", "=");
					String sEncryption = tokenizer.GetKeyByValue("encrypt.mode", "=");
					String sAllowNoneSecCall = tokenizer.GetKeyByValue("allow.none.sec.call", "=");
					String sSpeakMode = tokenizer.GetKeyByValue("speak.mode", "=");

					String voiceSwittching = tokenizer.GetKeyByValue("voice.switching", "=");
					// This flag is upper-cased before the comparison, so "true" also matches. When
					// it does not match, the check box is left unchanged rather than cleared.
					if(voiceSwittching.ToUpper().CompareTo("TRUE") == 0)
					{
						ckVoiceSwitching.Checked = true;	
					}


					// The parse sits inside a per-item try, so a non-numeric speak mode throws on
					// every pass, each exception is swallowed, and the previous selection stays.
					if(sSpeakMode.CompareTo("") != 0)
					{
						for(int i=0; i<this.cbSpeakMode.Items.Count; i++)
						{
							ListObject item = (ListObject)cbSpeakMode.Items[i];
							try
							{
								if(item.GetId()==int.Parse(sSpeakMode))
								{
									cbSpeakMode.SelectedIndex = i;
									break;
								}
							}
							catch(Exception ex)
							{
							}
						}
					}

					if(sEncryption.CompareTo("") != 0)
					{
						for(int i=0; i<this.cbEncryptionMode.Items.Count; i++)
						{
							ListObject item = (ListObject)cbEncryptionMode.Items[i];
							try
							{
								if(item.GetId()==int.Parse(sEncryption))
								{
									cbEncryptionMode.SelectedIndex = i;
									break;
								}
							}
							catch(Exception ex)
							{
							}
						}
					}

					// Unlike the voice-switching flag, this comparison is case-sensitive: only
					// "TRUE" checks the box, and any other value, including "true" or empty,
					// clears it.
					if(sAllowNoneSecCall.CompareTo("TRUE") == 0)
					{
						this.ckAllowNoneSecCall.Checked = true;
					} 
					else
					{
						this.ckAllowNoneSecCall.Checked = false;
					}

					if(mediaType.CompareTo("") != 0)
					{
						for(int i=0; i<this.cbMediaType.Items.Count; i++)
						{
							ListObject item = (ListObject)cbMediaType.Items[i];
							// The id is compared as text, not as a number. A stored "02" would
							// therefore not match an item with id 2, and the selection would stay
							// unchanged.
							if(item.GetId().ToString().CompareTo(mediaType) == 0)
							{
								cbMediaType.SelectedIndex = i;
								break;
							}
						}
					}
					if(chairClose.ToUpper().CompareTo("TRUE".ToUpper()) == 0)
					{
						ckClose.Checked = true;
					}
					else
						ckClose.Checked = false;

					// Only sets the box; when the flag is anything but TRUE, the secret-room box
					// keeps its earlier state. The password text is copied whatever the flag is.
					if(secretRoom.ToUpper().CompareTo("TRUE") == 0)
					{
						ckSecretRoom.Checked = true;
					}
					tbRoomPassword.Text = secretPass;
					if(maxParty.Trim().CompareTo("") != 0)
					{
						// NumericUpDown.Value throws ArgumentOutOfRangeException for a number
						// outside its Minimum and Maximum. That exception, like a parse failure,
						// reaches the outer catch.
						udMaxParty.Value = int.Parse(maxParty);
					}
					
					if(sLayoutMode.CompareTo("") != 0)
					{
						for(int i=0; i<this.cbLayoutMode.Items.Count; i++)
						{
							ListObject item = (ListObject)cbLayoutMode.Items[i];
							try
							{
								if(item.GetId() == int.Parse(sLayoutMode))
								{
									cbLayoutMode.SelectedIndex = i;
									break;
								}
							}
							catch(Exception ex)
							{
							}
						}
					}
					// Runs after the layout mode is selected and before the party-number combo is
					// matched, so whatever it does to that combo happens before the selection
					// below.
					ChangedLayoutMode();
					if(sLayoutType.CompareTo("") != 0                          &&
					   Common.LayoutHash.ContainsKey(sLayoutType)        )
					{
						// The layout type string is a key into Common.LayoutHash. The item found
						// there drives three things: the party-number selection, which matches its
						// PartyNumber; the preview image; and m_oSelectedVideoLayoutItem. An
						// unknown key leaves all three untouched.
						VideoLayoutItem oItem = (VideoLayoutItem)Common.LayoutHash[sLayoutType];
						for(int i=0; i<this.cbPartyNum.Items.Count; i++)
						{
							ListObject item = (ListObject)cbPartyNum.Items[i];
							if(oItem.PartyNumber == item.GetId())
							{
								cbPartyNum.SelectedIndex = i;
								break;
							}
						}
						pbVideoLayout.Image = oItem.GetImage();
						m_oSelectedVideoLayoutItem = oItem;
					}
					if(sArrange.CompareTo("") != 0)
					{
						for(int i=0; i<this.cbArrangeMode.Items.Count; i++)
						{
							ListObject item = (ListObject)cbArrangeMode.Items[i];
							try
							{
								if(item.GetId() == int.Parse(sArrange))
								{
									cbArrangeMode.SelectedIndex = i;
									break;
								}
							}
							catch(Exception ex)
							{
							}
						}
					}
					
					// These enable flags use the same case-sensitive "TRUE" test, and each sets
					// its check box both ways.
					if(sFloorFullSymmetric.CompareTo("TRUE") == 0)
					{
						ckSymmetric.Checked = true;
					}
					else
					{
						ckSymmetric.Checked = false;
					}
					if(sFloorFullAsymmetric.CompareTo("TRUE") == 0)
					{
						ckAsymmetric.Checked = true;
					}
					else
					{
						ckAsymmetric.Checked = false;
					}
					if(sMicOff.CompareTo("TRUE") == 0)
					{
						ckMicOff.Checked = true;
					}
					else
					{
						ckMicOff.Checked = false;
					}
					if(sBorderLineColorEnable.CompareTo("TRUE") == 0)
					{
						ckBorderLineColor.Checked = true;
					}
					else
					{
						ckBorderLineColor.Checked = false;
					}
					if(sFloorLineColorEnable.CompareTo("TRUE") == 0)
					{
						ckFloorLineColor.Checked = true;
					}
					else
					{
						ckFloorLineColor.Checked = false;
					}
					if(sEmptyLineColorEnable.CompareTo("TRUE") == 0)
					{
						ckEmptyLineColor.Checked = true;
					}
					else
					{
						ckEmptyLineColor.Checked = false;
					}
					// Each of the four colors is read as Y, Cr and Cb components, converted with
					// Common.YCrCbToRgb, and painted on its panel. The panel changes only when all
					// three components are non-zero. For example, border.color.y=81 with no
					// border.color.cr leaves cr at 0, and the border panel keeps its color.
					int y=0;
					int cr=0;
					int cb=0;
					int r =0;
					int g =0;
					int b =0;
					
					if(sBorderLineColorY.CompareTo("") != 0)
					{
						y = int.Parse(sBorderLineColorY);
					}
					if(sBorderLineColorCr.CompareTo("") != 0)
					{
						cr = int.Parse(sBorderLineColorCr);
					}
					if(sBorderLineColorCb.CompareTo("") != 0)
					{
						cb = int.Parse(sBorderLineColorCb);
					}
					if(y!=0 && cr!=0 && cb!=0)
					{
						Common.YCrCbToRgb(y, cr, cb, ref r, ref g, ref b);
						this.pnlBorderColor.BackColor = Color.FromArgb(r,g,b);
					}
					// The working values are reset before each color, so a component missing from
					// one color cannot carry over from the one before it.
					y=0;
					cr=0;
					cb=0;
					r =0;
					g =0;
					b =0;
					if(sFloorLineColorY.CompareTo("") != 0)
					{
						y = int.Parse(sFloorLineColorY);
					}
					if(sFloorLineColorCr.CompareTo("") != 0)
					{
						cr = int.Parse(sFloorLineColorCr);
					}
					if(sFloorLineColorCb.CompareTo("") != 0)
					{
						cb = int.Parse(sFloorLineColorCb);
					}
					if(y!=0 && cr!=0 && cb!=0)
					{
						Common.YCrCbToRgb(y, cr, cb, ref r, ref g, ref b);
						this.pnlFloorColor.BackColor = Color.FromArgb(r,g,b);
					}
					y=0;
					cr=0;
					cb=0;
					r =0;
					g =0;
					b =0;
					
					if(sEmptyLineColorY.CompareTo("") != 0)
					{
						y = int.Parse(sEmptyLineColorY);
					}
					if(sEmptyLineColorCr.CompareTo("") != 0)
					{
						cr = int.Parse(sEmptyLineColorCr);
					}
					if(sEmptyLineColorCb.CompareTo("") != 0)
					{
						cb = int.Parse(sEmptyLineColorCb);
					}
					if(y!=0 && cr!=0 && cb!=0)
					{
						Common.YCrCbToRgb(y, cr, cb, ref r, ref g, ref b);
						this.pnlEmptyColor.BackColor = Color.FromArgb(r,g,b);
					}
					y=0;
					cr=0;
					cb=0;
					r =0;
					g =0;
					b =0;
					
					if(sBackColorY.CompareTo("") != 0)
					{
						y = int.Parse(sBackColorY);
					}
					if(sBackColorCr.CompareTo("") != 0)
					{
						cr = int.Parse(sBackColorCr);
					}
					if(sBackColorCb.CompareTo("") != 0)
					{
						cb = int.Parse(sBackColorCb);
					}
					if(y!=0 && cr!=0 && cb!=0)
					{
						Common.YCrCbToRgb(y, cr, cb, ref r, ref g, ref b);
						this.pnlBackColor.BackColor = Color.FromArgb(r,g,b);
					}

					if(sDisplayPartyNameEnable.CompareTo("TRUE") == 0)
					{
						ckDisplayPartyName.Checked = true;
					}
					else
					{
						ckDisplayPartyName.Checked = false;
					}
					if(sDisplayPartyNameLayout.CompareTo("") != 0)
					{
						for(int i=0; i<this.cbDisplayNameLayout.Items.Count; i++)
						{
							ListObject item = (ListObject)cbDisplayNameLayout.Items[i];
							// Unlike the speak-mode loop, this parse is not guarded per item, so a
							// non-numeric position goes to the outer catch.
							if(item.GetId() == int.Parse(sDisplayPartyNameLayout))
							{
								cbDisplayNameLayout.SelectedIndex = i;
								break;
							}
						}
					}
					if(sDisplayPartyNameSize.CompareTo("") != 0)
					{
						for(int i=0; i<this.cbDisplayNameSize.Items.Count; i++)
						{
							ListObject item = (ListObject)cbDisplayNameSize.Items[i];
							if(item.GetId() == int.Parse(sDisplayPartyNameSize))
							{
								cbDisplayNameSize.SelectedIndex = i;
								break;
							}
						}
					}

					if(sFloorAssignMode.CompareTo("") != 0)
					{
						int iTemp = int.Parse(sFloorAssignMode);
						// A floor-assign mode of 2 checks the request radio button; any other
						// number checks the release button. An empty value touches neither.
						if(iTemp == 2)
						{
							rbFloorRequest.Checked = true;
						}
						else
						{
							rbFloorRelease.Checked = true;
						}
					}
				}
				
				// Party info holds the endpoint video settings in the same "&"-separated key=value
				// form. A missing rate, size or frame value stays 0, and a missing dynamic-control
				// value stays "true". Each of these is then matched in its combo.
				if(entrys.ContainsKey("confatPartyInfo"))
				{
					String format = ((CAttribute)entrys["confatPartyInfo"]).Value;
					CAttributeTokenizer tokenizer = new CAttributeTokenizer(format, "&");
					int iRate = 0;
					int iSize = 0;
					int iFrame = 0;
					String sControl = "true";

					if(tokenizer.GetKeyByValue("video.e.target.rate", "=").CompareTo("") != 0)
					{
						iRate = int.Parse(tokenizer.GetKeyByValue("video.e.target.rate", "="));
						// The endpoint check box is turned on only by the presence of a target
						// rate; the other three keys do not affect it.
						this.m_ckEndPoint.Checked = true;
					}
					if(tokenizer.GetKeyByValue("video.e.picture.size", "=").CompareTo("") != 0)
					{
						iSize = int.Parse(tokenizer.GetKeyByValue("video.e.picture.size", "="));
					}
					if(tokenizer.GetKeyByValue("video.e.frame.rate", "=").CompareTo("") != 0)
					{
						iFrame = int.Parse(tokenizer.GetKeyByValue("video.e.frame.rate", "="));
					}
					if(tokenizer.GetKeyByValue("video.e.dyn.ctrl", "=").CompareTo("") != 0)
					{
						sControl = tokenizer.GetKeyByValue("video.e.dyn.ctrl", "=");
					}
					ListObject item = (ListObject)cbMediaType.SelectedItem;
					// When the selected media type has id 2 and the endpoint box is checked, the
					// picture-size list is rebuilt for the current media class before
					// cbEndPictureSize is matched below. The class number comes from the class
					// item's data string and falls back to 1 when that string is empty or no class
					// is selected.
					if(item.GetId() == 2)
					{
						if(this.m_ckEndPoint.Checked)
						{
							item = (ListObject)cbMediaClass.SelectedItem;
							int valueClass = 1;
							if(item != null && item.GetData().CompareTo("") != 0)
							{
								valueClass = int.Parse(item.GetData()); 
							}
							InitEndPointVideoPictureSize(valueClass);
						}
					}
					
					for(int i=0; i<this.cbEndTargetRate.Items.Count; i++)
					{
						item = (ListObject)cbEndTargetRate.Items[i];
						if(item.GetId() == iRate)
						{
							cbEndTargetRate.SelectedIndex = i;
							break;
						}
					}
					for(int i=0; i<this.cbEndPictureSize.Items.Count; i++)
					{
						item = (ListObject)cbEndPictureSize.Items[i];
						if(item.GetId() == iSize)
						{
							cbEndPictureSize.SelectedIndex = i;
							break;
						}
					}
					for(int i=0; i<this.m_cbEndFrameRate.Items.Count; i++)
					{
						item = (ListObject)m_cbEndFrameRate.Items[i];
						if(item.GetId() == iFrame)
						{
							m_cbEndFrameRate.SelectedIndex = i;
							break;
						}
					}
					for(int i=0; i<this.cbDynamicControl.Items.Count; i++)
					{
						item = (ListObject)cbDynamicControl.Items[i];
						// Dynamic control is matched on the item's key string, not on its numeric
						// id as the other three endpoint combos are.
						if(item.GetKey().CompareTo(sControl) == 0)
						{
							cbDynamicControl.SelectedIndex = i;
							break;
						}
					}
				}
				if(entrys.ContainsKey("confatParticipantInfo"))
				{
					// Existing participant rows are removed before reloading. Each value of the
					// multi-valued attribute becomes one row.
					tParticipants.TableModel.Rows.Clear();
					XPTable.Models.Cell[] cells = new XPTable.Models.Cell[9];
					String  sPhoneNumberId = "";
					String  sAddrNum = "";
					String  sStartAuth="";
					Boolean iStartAuth = false;
					// The current layout mode id, together with the participant count, is passed
					// to GetPosImage so each row's seat picture reflects the loaded layout.
					int iCurrentLayout = ((ListObject)cbLayoutMode.SelectedItem).GetId();
					ArrayList listValues = ((CAttribute)entrys["confatParticipantInfo"]).getValues();
					for(int i=0; i<listValues.Count; i++)
					{
						try
						{
							// Per-row values are reset at the start of every pass. When a
							// participant's token lacks a key, the row gets these defaults: class
							// 4, media type 1, seat position -1, and empty name and number
							// strings.
							sPhoneNumberId = "";
							sAddrNum = "";
							sStartAuth="";
							iStartAuth = false;
							String sDisplayPartyName="";
							String sMediaClass = "";
							int iClass = 4;
							int iMediaType = 1;
							int iPosition = -1;
							// Each participant value is parsed into the tokenizer's Name table. A
							// bad number in class, media.type, seat.pos or media.class throws,
							// which skips only this row through the per-row catch.
							CAttributeToken tokenizer = new CAttributeToken(listValues[i].ToString());
							if(tokenizer.Name.ContainsKey("addr.id"))
							{
								sPhoneNumberId = tokenizer.Name["addr.id"].ToString();
							}
							if(tokenizer.Name.ContainsKey("addrNum"))
							{
								sAddrNum = tokenizer.Name["addrNum"].ToString();
							}
							if(tokenizer.Name.ContainsKey("start.auth"))
							{
								sStartAuth = tokenizer.Name["start.auth"].ToString();
								if(sStartAuth.ToUpper().CompareTo("TRUE") == 0)
								{
									iStartAuth = true;
								}
								else
									iStartAuth = false;
							}
							if(tokenizer.Name.ContainsKey("class"))
							{
								iClass = int.Parse(tokenizer.Name["class"].ToString());
							}
							if(tokenizer.Name.ContainsKey("media.type"))
							{
								iMediaType = int.Parse(tokenizer.Name["media.type"].ToString());
							}
							if(tokenizer.Name.ContainsKey("display.name"))
							{
								sDisplayPartyName = tokenizer.Name["display.name"].ToString();
							}
							if(tokenizer.Name.ContainsKey("seat.pos"))
							{
								iPosition = int.Parse(tokenizer.Name["seat.pos"].ToString());
							}
							if(tokenizer.Name.ContainsKey("media.class"))
							{
								int iMediaClass = int.Parse(tokenizer.Name["media.class"].ToString());
								for(int k=0; k<this.cbMediaClass.Items.Count; k++)
								{
									ListObject item3 = (ListObject)cbMediaClass.Items[k];
									if((item3).GetId() == iMediaClass)
									{
										sMediaClass = item3.ToString();
										break;
									}
								}
							}
							// When media.class is absent, or matches no class item, the row shows
							// the text currently in the main media-class combo.
							if(sMediaClass.CompareTo("") == 0)
							{
								sMediaClass= cbMediaClass.Text;
							}
							PartyItem oItem = null;
							// A participant with an addr.id is a directory phone number. Its entry
							// is read so the partition and user columns can show names from
							// m_oPartitionHash and m_oUserList, and those columns stay blank when
							// no match is found. A participant without an addr.id becomes a
							// keyed-in row with no directory entry.
							if(sPhoneNumberId.CompareTo("") != 0)
							{
								String sDN = "cmatTag=" + sPhoneNumberId + "," + Common.PATH_PHONE_NUM;
								Hashtable addrHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(sDN);
							
								cells[0] = new Cell(sAddrNum);
								cells[1] = new Cell("");
								if(addrHash.ContainsKey("cmatPartitionId"))
								{
									String sPartitionId = ((CAttribute)addrHash["cmatPartitionId"]).Value;
									if(m_oPartitionHash.ContainsKey(sPartitionId))
									{
										cells[1] = new Cell(m_oPartitionHash[sPartitionId].ToString());
									}
								}
								cells[2] = new XPTable.Models.Cell("");
								if(addrHash.ContainsKey("cmatuid"))
								{
									String sUserId = ((CAttribute)addrHash["cmatuid"]).Value;
									if(m_oUserList.ContainsKey(sUserId))
									{
										cells[2] = new Cell(m_oUserList[sUserId].ToString());
									}
								}
								cells[3] = new XPTable.Models.Cell(ADD_TYPE_SELECT);
								cells[4] = new XPTable.Models.Cell(weltedex.comm.Common.GetPartyUserClassString(iClass));
								cells[5] = new XPTable.Models.Cell(weltedex.comm.Common.GetPartyMediaType(iMediaType));
								cells[6] = new XPTable.Models.Cell("", GetPosImage(iCurrentLayout, iPosition, listValues.Count));
								cells[7] = new XPTable.Models.Cell(sDisplayPartyName);
								cells[8] = new XPTable.Models.Cell(sMediaClass);
								// The first four columns, holding number, partition, user and add
								// type, are read-only. The class, media type, seat, display name
								// and media class columns keep their default editability.
								cells[0].Editable = false;
								cells[1].Editable = false;
								cells[2].Editable = false;
								cells[3].Editable = false;
								CLdapEntry oEntry = new CLdapEntry("dc=minetor,dc=com", "cmatTag=" + sPhoneNumberId, sDN, 3);
								oItem = new PartyItem(cells, oEntry);
								oItem.Id = sPhoneNumberId;
								oItem.Position = iPosition;

							}
							else
							{
								cells[0] = new Cell(sAddrNum);
								cells[1] = new Cell("");
								cells[2] = new Cell("");
								cells[3] = new XPTable.Models.Cell(ADD_TYPE_KEYIN);
								cells[4] = new XPTable.Models.Cell(weltedex.comm.Common.GetPartyUserClassString(iClass));
								cells[5] = new XPTable.Models.Cell(weltedex.comm.Common.GetPartyMediaType(iMediaType));
								cells[6] = new XPTable.Models.Cell("", GetPosImage(iCurrentLayout, iPosition, listValues.Count));
								cells[7] = new XPTable.Models.Cell(sDisplayPartyName);
								cells[8] = new XPTable.Models.Cell(sMediaClass);
								cells[0].Editable = false;
								cells[1].Editable = false;
								cells[2].Editable = false;
								cells[3].Editable = false;
								oItem = new PartyItem(cells, (CLdapEntry)null);
								oItem.Position = iPosition;
							}

							// The row is added only when every step above succeeded. A failure
							// logs the exception and moves on to the next participant, not
							// aborting the whole load.
							tParticipants.TableModel.Rows.Add(oItem);
						}
						catch(Exception e)
						{
							Debug.println(e.ToString());
						}
					}
					
				}
				
				if(entrys.ContainsKey("confatVitualAudienceInfo"))
				{
					ArrayList listValues = ((CAttribute)entrys["confatVitualAudienceInfo"]).getValues();
					String sDev = "";
					String sMediaType = "";
					String sAudioPort = "";
					String sVideoPort = "";

					for(int i=0; i<listValues.Count; i++)
					{
						 sDev = "";
						 sAudioPort = "";
						 sVideoPort = "";
						 sMediaType = "";
						XPTable.Models.Cell[] cells = new XPTable.Models.Cell[5];
						try
						{
							CAttributeTokenizer tokenizer = new CAttributeTokenizer((String)listValues[i], "&");
							// Occurrences of "^$" in the device reference are turned back into "="
							// before it is looked up in m_oBroadcastingHash. A media type left
							// empty is treated as "1".
							sDev = tokenizer.GetKeyByValue("dev.ref","=").Replace("^$", "=");
							sMediaType = tokenizer.GetKeyByValue("media.type","=");
							sAudioPort = tokenizer.GetKeyByValue("audio.port","=");
							sVideoPort = tokenizer.GetKeyByValue("video.port","=");
							if(sMediaType.CompareTo("") == 0)
							{
								sMediaType="1";
							}
							// Only devices still listed in m_oBroadcastingHash become audience
							// rows; other entries are dropped without a log line. A matched device
							// is moved: it is added to the audience table and removed from both
							// the hash and the broadcasting list view, so it appears in only one
							// place.
							if(m_oBroadcastingHash.ContainsKey(sDev))
							{
								MnmItem item2 = (MnmItem)m_oBroadcastingHash[sDev];
								cells[0] = new Cell(item2.SubItems[0].Text);
								cells[1] = new Cell(item2.SubItems[1].Text);
								cells[2] = new Cell(weltedex.comm.Common.GetConferenceMediaTypeString(int.Parse(sMediaType)));
								cells[3] = new Cell(sAudioPort);
								cells[4] = new Cell(sVideoPort);

								PartyItem oItem = new PartyItem(cells, item2.Entry);
								tAudiences.TableModel.Rows.Add(oItem);
								m_oBroadcastingHash.Remove(sDev);
								lvBroadcasting.Items.Remove(item2);
								
							}
						}
						catch(Exception e)
						{
							Debug.println(e.ToString());
						}
					}
				}
				
				if(entrys.ContainsKey("cmatCallPriority"))
				{
					String sRate = ((CAttribute)entrys["cmatCallPriority"]).Value;
					// NumericUpDown.Value throws when the parsed priority is outside the control's
					// range, and the outer catch then handles it.
					this.nudPriority.Value = int.Parse(sRate);
				}
				// Called once each, after both tables have been filled.
				tParticipants.addedItems();
				tAudiences.addedItems();
				
			}
			catch(Exception e)
			{
				// Any exception not swallowed above is logged and rethrown, so construction fails.
				// The three calls after this block run only when the whole load succeeded.
				Debug.println(e.ToString());
				throw e;
			}
			// These run after every control has been loaded, so they see the final selections and
			// check-box states.
			this.InitSecretRoom();
			ConferenceTypeChanged();
			this.changedAllCombo();
			
		}

		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose. The base class is always
			// called so the form's own handles are released.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
