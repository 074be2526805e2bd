/*
 * Edits the directory entry that holds the "dial" service's music and announcement settings. The
 * constructor fills the codec, frame-per-packet and dial-tone policy lists first. It then searches
 * LDAP under the dial service path for an address entry whose cmatIvrServiceName is "dial", and
 * sets the controls from that entry's cmatEnable and its &-separated key=value cmatProps. On Ok,
 * the form creates that entry if none was found, or updates only the attributes whose controls
 * changed. It then stamps the container's last-modified data and sends a call manager notify when
 * the dial-tone policy changed. Closing the form unregisters it from the server node's form
 * holder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Text;

using weltedex.share;
using weltedex.comm;
using weltedex.ldap;

using static weltedex.debug.DebugView;

namespace weltedex.ui.services.cm.service
{
	public class MusicAndAnnouncementServiceFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Server node supplying directory access through DS and the form holder through Forms; it
		/// is also handed to the notify call and to TimeoutRestart.
		/// </summary>
		private weltedex.share.MenuNode	m_oServerNode;

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbCodec;
		private weltedex.share.control.CComboBox cbCodec;
		private weltedex.share.control.CCheckBox ckMusicAndAnnouncement;
		private System.Windows.Forms.GroupBox gbBox;
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CComboBox cbDialtonePolicy;

		/// <summary>
		/// DN of the found "dial" entry. While it is empty, Ok creates a new entry and stores the
		/// new DN here.
		/// </summary>
		private string				m_sEntryPathDial = "";
		/// <summary>
		/// Dial-tone policy id as loaded or last saved; Ok sends the dial-tone notify only when the
		/// selection differs from it. It stays 0 if the stored policy matched no list item.
		/// </summary>
		private int					m_nOldDialtonePolicy = 0;
		/// <summary>
		/// Stays ctAdd until an existing "dial" entry is found, then becomes ctModify;
		/// Common.isUpdateAttribute receives it to decide which attributes to write.
		/// </summary>
		private ContentType			m_oContentType = ContentType.ctAdd;

		private System.Windows.Forms.Label lbFramePacket;
		private weltedex.share.control.CComboBox cbFramePacket;
		private weltedex.share.control.CCheckBox ckPlayAnnouncement;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Lists must be filled before LoadMusicAndAnnouncementData, because that method selects
		/// stored values by searching the combo items.
		/// </summary>
		public MusicAndAnnouncementServiceFrm(weltedex.share.MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			LoadCodecList();
			LoadDialtonePolicyCombo();
			LoadMusicAndAnnouncementData();
			// The checkbox starts unchecked, so CheckedChanged fires only if the stored entry
			// enables the service; this call also covers the unchecked case.
			SetServiceEnableField(ckMusicAndAnnouncement);	
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.ckMusicAndAnnouncement = new weltedex.share.control.CCheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbBox = new System.Windows.Forms.GroupBox();
			this.ckPlayAnnouncement = new weltedex.share.control.CCheckBox();
			this.lbFramePacket = new System.Windows.Forms.Label();
			this.cbFramePacket = new weltedex.share.control.CComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbDialtonePolicy = new weltedex.share.control.CComboBox();
			this.lbCodec = new System.Windows.Forms.Label();
			this.cbCodec = new weltedex.share.control.CComboBox();
			this.gbBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ckMusicAndAnnouncement
			// 
			this.ckMusicAndAnnouncement.Location = new System.Drawing.Point(24, 16);
			this.ckMusicAndAnnouncement.Name = "ckMusicAndAnnouncement";
			this.ckMusicAndAnnouncement.Size = new System.Drawing.Size(280, 24);
			this.ckMusicAndAnnouncement.TabIndex = 0;
			this.ckMusicAndAnnouncement.Text = "Enable Music && Announcement";
			this.ckMusicAndAnnouncement.CheckedChanged += new System.EventHandler(this.ckMusicAndAnnouncement_CheckedChanged);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(120, 212);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 212);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gbBox
			// 
			this.gbBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbBox.Controls.Add(this.ckPlayAnnouncement);
			this.gbBox.Controls.Add(this.lbFramePacket);
			this.gbBox.Controls.Add(this.cbFramePacket);
			this.gbBox.Controls.Add(this.label1);
			this.gbBox.Controls.Add(this.cbDialtonePolicy);
			this.gbBox.Controls.Add(this.lbCodec);
			this.gbBox.Controls.Add(this.cbCodec);
			this.gbBox.Location = new System.Drawing.Point(24, 40);
			this.gbBox.Name = "gbBox";
			this.gbBox.Size = new System.Drawing.Size(343, 156);
			this.gbBox.TabIndex = 1;
			this.gbBox.TabStop = false;
			// 
			// ckPlayAnnouncement
			// 
			this.ckPlayAnnouncement.Checked = true;
			this.ckPlayAnnouncement.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckPlayAnnouncement.Location = new System.Drawing.Point(24, 120);
			this.ckPlayAnnouncement.Name = "ckPlayAnnouncement";
			this.ckPlayAnnouncement.Size = new System.Drawing.Size(240, 24);
			this.ckPlayAnnouncement.TabIndex = 10;
			this.ckPlayAnnouncement.Text = "Play announcement when call fail";
			// 
			// lbFramePacket
			// 
			this.lbFramePacket.AutoSize = true;
			this.lbFramePacket.Location = new System.Drawing.Point(24, 54);
			this.lbFramePacket.Name = "lbFramePacket";
			this.lbFramePacket.Size = new System.Drawing.Size(105, 12);
			this.lbFramePacket.TabIndex = 9;
			this.lbFramePacket.Text = "Frame per Packet";
			// 
			// cbFramePacket
			// 
			this.cbFramePacket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFramePacket.Location = new System.Drawing.Point(144, 48);
			this.cbFramePacket.Name = "cbFramePacket";
			this.cbFramePacket.Size = new System.Drawing.Size(96, 20);
			this.cbFramePacket.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(95, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "Dial-tone Policy";
			// 
			// cbDialtonePolicy
			// 
			this.cbDialtonePolicy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbDialtonePolicy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDialtonePolicy.Location = new System.Drawing.Point(144, 88);
			this.cbDialtonePolicy.Name = "cbDialtonePolicy";
			this.cbDialtonePolicy.Size = new System.Drawing.Size(175, 20);
			this.cbDialtonePolicy.TabIndex = 5;
			// 
			// lbCodec
			// 
			this.lbCodec.Location = new System.Drawing.Point(24, 30);
			this.lbCodec.Name = "lbCodec";
			this.lbCodec.Size = new System.Drawing.Size(64, 23);
			this.lbCodec.TabIndex = 3;
			this.lbCodec.Text = "Codec";
			// 
			// cbCodec
			// 
			this.cbCodec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCodec.Location = new System.Drawing.Point(144, 26);
			this.cbCodec.Name = "cbCodec";
			this.cbCodec.Size = new System.Drawing.Size(175, 20);
			this.cbCodec.TabIndex = 0;
			this.cbCodec.SelectedIndexChanged += new System.EventHandler(this.cbCodec_SelectedIndexChanged);
			// 
			// MusicAndAnnouncementServiceFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(391, 249);
			this.Controls.Add(this.gbBox);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.ckMusicAndAnnouncement);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MusicAndAnnouncementServiceFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Music & Announcement";
			this.Closed += new System.EventHandler(this.MusicAndAnnouncementServiceFrm_Closed);
			this.gbBox.ResumeLayout(false);
			this.gbBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region LoadCodecList
		/// <summary>
		/// Fills the codec list in the order G.711 ulaw ("pcm"), G.711 alaw and G.729, with item
		/// keys as the values stored in cmatProps.
		/// </summary>
		private void LoadCodecList()
		{
			// Remove all item.
			cbCodec.Items.Clear();

			weltedex.share.ListObject oListObject1 = new weltedex.share.ListObject("pcm", "G.711 ulaw");
			weltedex.share.ListObject oListObject2 = new weltedex.share.ListObject("alaw", "G.711 alaw");
			weltedex.share.ListObject oListObject3 = new weltedex.share.ListObject("g723", "G.723");
			weltedex.share.ListObject oListObject4 = new weltedex.share.ListObject("g729", "G.729");

			cbCodec.Items.Add(oListObject1);
			cbCodec.Items.Add(oListObject2);
			//oListObject3 has been removed.
			cbCodec.Items.Add(oListObject4);

			// Set selected index item 0.
			cbCodec.SelectedIndex = 0;

			// Setting SelectedIndex to 0 above already fires cbCodec_SelectedIndexChanged for
			// "pcm"; this rebuilds the same five-item frame list.
			LoadFramePacketCombo(oListObject1.GetKey());
		}
		#endregion

		#region LoadFramePacketCombo
		/// <summary>
		/// Frame counts 1 to 5 for every codec, plus 6 to 8 for "g729". For example, "pcm" gives 5
		/// items and "g729" gives 8.
		/// </summary>
		private void LoadFramePacketCombo(string sCodec)
		{
			// Remove all item.
			cbFramePacket.Items.Clear();

			cbFramePacket.Items.Add		(new weltedex.share.ListObject( "1", "1" ));
			cbFramePacket.Items.Add		(new weltedex.share.ListObject( "2", "2" ));
			cbFramePacket.Items.Add		(new weltedex.share.ListObject( "3", "3" ));
			cbFramePacket.Items.Add		(new weltedex.share.ListObject( "4", "4" ));
			cbFramePacket.Items.Add		(new weltedex.share.ListObject( "5", "5" ));
			if (sCodec.CompareTo( "g729" ) == 0)
			{
				cbFramePacket.Items.Add	(new weltedex.share.ListObject( "6", "6" ));
				cbFramePacket.Items.Add	(new weltedex.share.ListObject( "7", "7" ));
				cbFramePacket.Items.Add	(new weltedex.share.ListObject( "8", "8" ));
			}

			// Always reselects "2", so changing the codec discards the frame count the user had
			// chosen.
			cbFramePacket.SelectedIndex = 1;
		}
		#endregion

		#region LoadDialtonePolicyCombo
        private void LoadDialtonePolicyCombo()
        {
            // Remove all item.
            cbDialtonePolicy.Items.Clear();

            // Items carry numeric ids; GetId on these is what gets matched against the stored
            // dialtone.policy and written back.
            weltedex.share.ListObject oListObject1 = new weltedex.share.ListObject(Common.DIALTONE_POLICY_LOCAL, "Local Dialtone");
            weltedex.share.ListObject oListObject2 = new weltedex.share.ListObject(Common.DIALTONE_POLICY_REMOTE, "Remote Dialtone");
            weltedex.share.ListObject oListObject3 = new weltedex.share.ListObject(Common.DIALTONE_POLICY_LOCAL_REMOTE, "Local+Remote Dialtone");

            cbDialtonePolicy.Items.Add(oListObject1);
            cbDialtonePolicy.Items.Add(oListObject2);
            cbDialtonePolicy.Items.Add(oListObject3);

            cbDialtonePolicy.SelectedIndex = 0;
        }
		#endregion

		#region SetServiceEnableField
		/// <summary>
		/// The whole settings group is usable only while the service checkbox is checked.
		/// </summary>
		private void SetServiceEnableField(System.Windows.Forms.CheckBox ckBox)
		{
			gbBox.Enabled = ckBox.Checked;
		}
		#endregion

		#region LoadMusicAndAnnouncementData
		private void LoadMusicAndAnnouncementData()
		{
			try 
			{
				// Builds a filter of the form (&(cmatAddressT=N)(objectClass=cmocAddress)), where
				// N is the integer value of AddressType.atService.
				string sSearchAttr = "(&(" + "cmatAddressT" + "="
					+ ((int)weltedex.comm.AddressType.atService).ToString() + ")" 
					+ "(objectClass=" + "cmocAddress" + "))";


				ArrayList oArrayList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(sSearchAttr, Common.PATH_DIAL_SERVICE);

				for(int i = 0; i < oArrayList.Count; i++)
				{
					weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)oArrayList[i];
                  	
					if (oLdapEntry.Attributes.ContainsKey( "cmatIvrServiceName" ))
					{
						string sIvrServiceName = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes[ "cmatIvrServiceName" ]).Value;
						// The first entry named "dial" wins; the break at the end of this block
						// stops the search.
						if (sIvrServiceName.CompareTo("dial") == 0)
						{
							// Set service path name.
							m_sEntryPathDial = oLdapEntry.getDn();
							m_oContentType = weltedex.comm.ContentType.ctModify;
							if (oLdapEntry.Attributes.ContainsKey( "cmatEnable" ))
							{
								// Only the exact uppercase value TRUE checks the box; any other
								// value or a missing attribute leaves it unchecked.
								if ( ((weltedex.ldap.CAttribute)oLdapEntry.Attributes[ "cmatEnable" ]).Value.CompareTo( "TRUE".ToUpper() ) == 0 )
								{
									ckMusicAndAnnouncement.Checked = true;
								}
							}
						

							if (oLdapEntry.Attributes.ContainsKey( "cmatProps" ))
							{
								// For example,
								// "default.codec=g729&dialtone.policy=1&frame.packet=6&cause.all=FALSE".
								// An empty lookup result below leaves that control at its default.
								string sCmatProps = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes[ "cmatProps" ]).Value;
								// <key>=<value>&<key>=<value>&<key>=<value>
								weltedex.comm.CAttributeTokenizer oCmatPropsTokenizer = new weltedex.comm.CAttributeTokenizer(sCmatProps, "&");

                                //[2010/9/14] 1. Default codec:
								string sDefaultCodec = oCmatPropsTokenizer.GetKeyByValue("default.codec", "=");
								// The codec must be applied before frame.packet, because selecting
								// it rebuilds the frame list; otherwise a stored value of 6 to 8
								// for G.729 would not be found.
								if (sDefaultCodec.CompareTo( "" ) != 0)
								{
									for (int index = 0; index < cbCodec.Items.Count; index++)
									{
										ListObject oListObject = (ListObject)cbCodec.Items[index];
										if ( oListObject.GetKey().CompareTo( sDefaultCodec ) == 0 )
										{
											cbCodec.SelectedIndex = index;
											break;
										}
									}
								}

								string sDialtonePolicy = oCmatPropsTokenizer.GetKeyByValue("dialtone.policy", "=");
								if (sDialtonePolicy.CompareTo("") != 0)
								{
									// A non-numeric value makes int.Parse throw; the catch below
									// logs it and rethrows, so the form's construction fails.
									int nId = int.Parse(sDialtonePolicy);
									for(int index = 0; index < cbDialtonePolicy.Items.Count; index++)
									{	
										weltedex.share.ListObject oListObject = (weltedex.share.ListObject)cbDialtonePolicy.Items[index];
										if (oListObject.GetId() == nId)
										{
											cbDialtonePolicy.SelectedIndex = index;
											m_nOldDialtonePolicy = nId;
											break;
										}
									}
								}

								string sFramePacket = oCmatPropsTokenizer.GetKeyByValue("frame.packet", "=");
								if (sFramePacket.CompareTo( "" ) != 0 )
								{
									// A stored count missing from the current list, such as 7 with
									// "pcm", leaves the default "2".
									for (int index = 0; index < cbFramePacket.Items.Count; index++)
									{
										ListObject oListObject = (ListObject)cbFramePacket.Items[index];
										if ( oListObject.GetKey().CompareTo(sFramePacket) == 0 )
										{
											cbFramePacket.SelectedIndex = index;
											break;
										}
									}
								}

                                //[2010/9/14] 4. play announcement default is checked.
								string sCauseAll = oCmatPropsTokenizer.GetKeyByValue("cause.all", "=");
								// Only the exact text FALSE unchecks; a missing key or any other
								// text keeps the box checked.
								if (sCauseAll.CompareTo( "FALSE" ) == 0)
								{
									ckPlayAnnouncement.Checked = false;
								}
								else
								{
									ckPlayAnnouncement.Checked = true;
								}

								
							}

							break;	// Break for-loop

						}	//	Enf if if (sIvrServiceName.CompareTo("dial") == 0)

					}	// end if (oLdapEntry.Attributes.ContainsKey( "cmatIvrServiceName" ))

				}	// end for()	

			}	// end try
			catch(Exception ex)
			{
				// Logs the stack trace and lets the exception leave the constructor.
				weltedex.debug.DebugView.Debug.println(ex.StackTrace.ToString());

				// Throw exception to caller
				throw ex;
			}	//	end catch(Exception ex)

		}	//	end void LoadMusicAndAnnouncementData()
		#endregion

		#region btnOk_Click
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
                // Nothing edited, so the form closes without touching the directory.
                if (!Common.isChangedControl(this))
                {
                    this.Close();
                    return;
                }
				Hashtable oHashTable = new Hashtable();
				oHashTable.Clear();

				if (ckMusicAndAnnouncement.Checked)
				{
					if ( Common.isUpdateAttribute(m_oContentType, ckMusicAndAnnouncement) )
						oHashTable.Add( "cmatEnable", new weltedex.ldap.CAttribute("cmatEnable", "TRUE", false) );
					
					

					StringBuilder oStringBuilder = new StringBuilder();
					ListObject oSelectedItemCodec = (ListObject)cbCodec.SelectedItem;
					string sSelectedCodec = "";
					if (oSelectedItemCodec != null)
					{
						sSelectedCodec = oSelectedItemCodec.GetKey();
					}
					// default.codec always comes first and is written with an empty value if no
					// codec is selected.
					oStringBuilder.Append( "default.codec" + "=" + sSelectedCodec );

					ListObject oSelectedDialtonePolicy = (ListObject)cbDialtonePolicy.SelectedItem;
					if (oSelectedDialtonePolicy != null)
					{
						// dialtone.policy is omitted when nothing is selected.
						oStringBuilder.Append( "&" + "dialtone.policy" + "=" + oSelectedDialtonePolicy.GetId() );
					}

					ListObject oFramePacket = (ListObject)cbFramePacket.SelectedItem;
					string sFramePacket = "";
					if (oFramePacket != null)
					{
						sFramePacket = oFramePacket.GetKey();
					}
					oStringBuilder.Append( "&frame.packet=" + sFramePacket );

					if (ckPlayAnnouncement.Checked)
					{
						oStringBuilder.Append( "&cause.all=TRUE" );
					}
					else
					{
						oStringBuilder.Append( "&cause.all=FALSE" );
					}

					
					// cmatProps is written whole if any of these four controls reports a change.
					// For example, G.729 with frame count 6 and the box unchecked gives
					// "default.codec=g729&dialtone.policy=<id>&frame.packet=6&cause.all=FALSE".
					weltedex.share.control.IDataModel[] oArrControl = {cbCodec,cbDialtonePolicy,cbFramePacket,ckPlayAnnouncement};
					if ( Common.isUpdateAttribute( m_oContentType, oArrControl ) )
						oHashTable.Add( "cmatProps", new weltedex.ldap.CAttribute( "cmatProps", oStringBuilder.ToString(), false ) );

				}
				else
				{
					if ( Common.isUpdateAttribute(m_oContentType, ckMusicAndAnnouncement) )
						oHashTable.Add( "cmatEnable", new weltedex.ldap.CAttribute("cmatEnable", "FALSE", false) );
				}

				
				if (m_sEntryPathDial.CompareTo("") == 0)
				{
					// A new entry is named by a tag obtained from getUid; its hashtable also
					// receives the address type and service name, so the constructor's search can
					// find it later.
					string sUid = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_DIAL_SERVICE, "(cmatTag=*)", "cmatTag");

					oHashTable.Add( "cmatTag", new weltedex.ldap.CAttribute("cmatTag", sUid, true) );
					oHashTable.Add( "cmatAddressT", new weltedex.ldap.CAttribute("cmatAddressT", 
						((int)weltedex.comm.AddressType.atService).ToString(), false) );

					oHashTable.Add( "cmatIvrServiceName", new CAttribute("cmatIvrServiceName", "dial", false) );

					// Create new entry for local objects.
					string sContainerContext = Common.PATH_DIAL_SERVICE;
					weltedex.ldap.CLdapEntry oLdapEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry( sContainerContext, "cmatTag", sUid, "cmocAddress", oHashTable );

					// Keeps the new DN so that a later save in this form updates the entry instead
					// of creating it again.
					m_sEntryPathDial = oLdapEntry.getDn();
				}
				else
				{
					// Update exist entry.
					((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( m_sEntryPathDial, oHashTable );
				}

				// Runs after either the create or the update path.
				Common.UpdateLastModAttr( ((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_DIAL_SERVICE );

				try
				{
					string oParameter = "";
					// Notify to change local & remote dialtone policy at once
					ListObject oSelectedDialtonePolicy = (ListObject)cbDialtonePolicy.SelectedItem;
					if (oSelectedDialtonePolicy != null)
					{
						// For example, switching to the remote policy sends
						// "/configure/call-manager/sscp/notify/dialtone/remote".
						if (m_nOldDialtonePolicy != oSelectedDialtonePolicy.GetId())
						{
							if( oSelectedDialtonePolicy.GetId() == Common.DIALTONE_POLICY_REMOTE )
                                oParameter = "remote";

                            else if (oSelectedDialtonePolicy.GetId() == Common.DIALTONE_POLICY_LOCAL_REMOTE)
								oParameter = "local-remote";

							else
								oParameter = "local";

							try
							{
								// A failed notify is only logged, since the directory write has
								// already succeeded.
								Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/sscp/" + "notify/dialtone" + "/" +  oParameter);
							}
							catch(Exception ex)
							{
								weltedex.debug.DebugView.Debug.println(ex.Message);
							}
						}

						m_nOldDialtonePolicy = oSelectedDialtonePolicy.GetId();
					}
				}
				catch(Exception ex)
				{
					// Errors here show a warning but still fall through to the success message and
					// close.
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}

				MessageBox.Show( this, "Service successfully changed!", "Service address", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

				this.Close();

			}	//	end try
			catch(Exception ex)
			{
				// Any failure before this point leaves the form open, shows the error, and passes
				// the message to TimeoutRestart.
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				Common.Main.TimeoutRestart( m_oServerNode, ex.Message );
			}	//	end cache(Exception ex)

		}	//	end btnOk_Click()
		#endregion

        #region ckMusicAndAnnouncement_CheckedChanged
		private void ckMusicAndAnnouncement_CheckedChanged(object sender, System.EventArgs e)
		{
			SetServiceEnableField(ckMusicAndAnnouncement);
		}
		#endregion

		#region btnCancel_Click
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		
		#region MusicAndAnnouncementServiceFrm_Closed
		private void MusicAndAnnouncementServiceFrm_Closed(object sender, System.EventArgs e)
		{
			// Tells the server node's form holder that this form is gone, unless no node was
			// given.
			if (m_oServerNode != null)
			{
				((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveMusicAndAnnouncementServiceFrm();
			}
		}
		#endregion

        #region cbCodec_SelectedIndexChanged
        private void cbCodec_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListObject oListObject = (ListObject)cbCodec.SelectedItem;
            if (oListObject != null)
            {
                // Each codec change rebuilds the frame list and resets it to "2".
                LoadFramePacketCombo(oListObject.GetKey());
            }
        }
        #endregion
    }
}
