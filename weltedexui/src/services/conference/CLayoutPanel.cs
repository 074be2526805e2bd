/*
 * Shows one conference participant as a small tile and sends that participant's control commands
 * to the conference server. The constructor stores the parent form, the participant row, the call
 * ID, the server node and the conference type. Update copies the row's name, address, user class,
 * mute flags, floor flag and status into the labels, icons, background and text colour, or blanks
 * the tile through EmptyPanel when no row is set. Menu and icon handlers ask for confirmation,
 * send an HTTP CLI path built from the call ID and the row's address cell, and change the matching
 * icon or colour locally unless the result code is 2.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace weltedex.ui.services.conference
{
	/// <summary>
	/// Tile control sized 139x172 by the designer; the parent form creates one per layout slot and
	/// fills it through PartyItem and Update.
	/// </summary>
	public class CLayoutPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Form that owns this tile; here it is only used to hand the tile over after a floor
		/// assignment succeeds.
		/// </summary>
		private LayoutViewFrm m_oParent = null;
		/// <summary>
		/// Participant row shown by the tile, or null for an empty tile. Cells[0] holds the name
		/// and Cells[1] the address, and the address is the party key at the end of every CLI path
		/// below.
		/// </summary>
		private weltedex.comm.RowItem m_oPartyItem = null;
		/// <summary>
		/// Server tree node; its DS is cast to weltedex.comm.DServer and the CM connection settings
		/// are read from it again on each command.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		
		/// <summary>
		/// Slot index given by the parent; this class only stores it and exposes it through
		/// LayoutPosition.
		/// </summary>
		private int m_nLayoutPosition;
		/// <summary>
		/// Call ID placed just before the party address in every CLI path.
		/// </summary>
		private string m_sCallID;
		/// <summary>
		/// Conference type; only the value 1 lets the layout menu offer Add Participant for parties
		/// whose status is 2 or 3.
		/// </summary>
		private int m_nPartyConferenceType;
		private System.Windows.Forms.Label m_lbPartyAddress;
		private System.Windows.Forms.PictureBox pbUserClass;
		private System.Windows.Forms.PictureBox pbAudioMute;
		private System.Windows.Forms.PictureBox pbVideoMute;
		private System.Windows.Forms.ContextMenu cmLayout;
		private System.Windows.Forms.MenuItem miAssignFloor;
		private System.Windows.Forms.MenuItem miReleaseFloor;
		/// <summary>
		/// WinForms draws a MenuItem whose text is "-" as a separator line between the floor items
		/// and the party items.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem miAddParty;
		private System.Windows.Forms.MenuItem miRemoveParty;
		private System.Windows.Forms.ContextMenu cmUserClass;
		private System.Windows.Forms.MenuItem miChair;
		private System.Windows.Forms.MenuItem miOperator;
		private System.Windows.Forms.MenuItem miOperatorInv;
		private System.Windows.Forms.MenuItem miParty;
		private System.Windows.Forms.MenuItem miAudience;
		private System.Windows.Forms.Label m_lbPartyName;
		
		private bool m_bUpdated = false;
		
		public CLayoutPanel(LayoutViewFrm oParent, int nLayoutPosition, weltedex.comm.RowItem oPartyItem, string sCallID, weltedex.share.MenuNode oServerNode, int nPartyConferenceType ) 
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent( );

			m_oParent = oParent;
		
			m_nLayoutPosition = nLayoutPosition;
			m_oPartyItem = oPartyItem;
			m_sCallID = sCallID;
			m_oServerNode = oServerNode;
			m_nPartyConferenceType = nPartyConferenceType;
			
			// InitializeComponent fills both labels with designer placeholder text, so they are
			// blanked here and stay empty until Update or the PhoneNumber and ParticipantName
			// setters fill them. This must come after InitializeComponent, which creates the
			// labels.
			m_lbPartyAddress.Text = "";
			m_lbPartyName.Text = "";
		}
		
		/// <summary>
		/// Places three 16x16 icons across the top at x 2, 20 and 38, leaving 2 pixels between
		/// them, and anchors the address and name labels to the bottom left at y 138 and 155. The
		/// user-class items use RadioCheck so the checked class shows as a dot.
		/// </summary>
		private void InitializeComponent() 
		{
			this.pbUserClass = new System.Windows.Forms.PictureBox();
			this.cmUserClass = new System.Windows.Forms.ContextMenu();
			this.miChair = new System.Windows.Forms.MenuItem();
			this.miOperator = new System.Windows.Forms.MenuItem();
			this.miOperatorInv = new System.Windows.Forms.MenuItem();
			this.miParty = new System.Windows.Forms.MenuItem();
			this.miAudience = new System.Windows.Forms.MenuItem();
			this.pbAudioMute = new System.Windows.Forms.PictureBox();
			this.pbVideoMute = new System.Windows.Forms.PictureBox();
			this.cmLayout = new System.Windows.Forms.ContextMenu();
			this.miAssignFloor = new System.Windows.Forms.MenuItem();
			this.miReleaseFloor = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.miAddParty = new System.Windows.Forms.MenuItem();
			this.miRemoveParty = new System.Windows.Forms.MenuItem();
			this.m_lbPartyAddress = new System.Windows.Forms.Label();
			this.m_lbPartyName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pbUserClass)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAudioMute)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbVideoMute)).BeginInit();
			this.SuspendLayout();
			// 
			// pbUserClass
			// 
			this.pbUserClass.BackColor = System.Drawing.Color.Transparent;
			this.pbUserClass.Location = new System.Drawing.Point(2, 2);
			this.pbUserClass.Name = "pbUserClass";
			this.pbUserClass.Size = new System.Drawing.Size(16, 16);
			this.pbUserClass.TabIndex = 0;
			this.pbUserClass.TabStop = false;
			this.pbUserClass.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbUserClass_MouseDown);
			// 
			// cmUserClass
			// 
			this.cmUserClass.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.miChair,
																						this.miOperator,
																						this.miOperatorInv,
																						this.miParty,
																						this.miAudience});
			this.cmUserClass.Popup += new System.EventHandler(this.cmUserClass_Popup);
			// 
			// miChair
			// 
			this.miChair.Index = 0;
			this.miChair.RadioCheck = true;
			this.miChair.Text = "Chair";
			this.miChair.Click += new System.EventHandler(this.miChair_Click);
			// 
			// miOperator
			// 
			this.miOperator.Index = 1;
			this.miOperator.RadioCheck = true;
			this.miOperator.Text = "Operator(Visible)";
			this.miOperator.Click += new System.EventHandler(this.miOperator_Click);
			// 
			// miOperatorInv
			// 
			this.miOperatorInv.Index = 2;
			this.miOperatorInv.RadioCheck = true;
			this.miOperatorInv.Text = "Operator(Invisible)";
			this.miOperatorInv.Click += new System.EventHandler(this.miOperatorInv_Click);
			// 
			// miParty
			// 
			this.miParty.Index = 3;
			this.miParty.RadioCheck = true;
			this.miParty.Text = "Participant";
			this.miParty.Click += new System.EventHandler(this.miParty_Click);
			// 
			// miAudience
			// 
			this.miAudience.Index = 4;
			this.miAudience.RadioCheck = true;
			this.miAudience.Text = "Audience";
			this.miAudience.Click += new System.EventHandler(this.miAudience_Click);
			// 
			// pbAudioMute
			// 
			this.pbAudioMute.BackColor = System.Drawing.Color.Transparent;
			this.pbAudioMute.Location = new System.Drawing.Point(20, 2);
			this.pbAudioMute.Name = "pbAudioMute";
			this.pbAudioMute.Size = new System.Drawing.Size(16, 16);
			this.pbAudioMute.TabIndex = 1;
			this.pbAudioMute.TabStop = false;
			this.pbAudioMute.Click += new System.EventHandler(this.pbAudioMute_Click);
			// 
			// pbVideoMute
			// 
			this.pbVideoMute.BackColor = System.Drawing.Color.Transparent;
			this.pbVideoMute.Location = new System.Drawing.Point(38, 2);
			this.pbVideoMute.Name = "pbVideoMute";
			this.pbVideoMute.Size = new System.Drawing.Size(16, 16);
			this.pbVideoMute.TabIndex = 2;
			this.pbVideoMute.TabStop = false;
			this.pbVideoMute.Click += new System.EventHandler(this.pbVideoMute_Click);
			// 
			// cmLayout
			// 
			this.cmLayout.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miAssignFloor,
																					 this.miReleaseFloor,
																					 this.menuItem5,
																					 this.miAddParty,
																					 this.miRemoveParty});
			this.cmLayout.Popup += new System.EventHandler(this.cmLayout_Popup);
			// 
			// miAssignFloor
			// 
			this.miAssignFloor.Index = 0;
			this.miAssignFloor.Text = "Assign Floor";
			this.miAssignFloor.Click += new System.EventHandler(this.miAssignFloor_Click);
			// 
			// miReleaseFloor
			// 
			this.miReleaseFloor.Index = 1;
			this.miReleaseFloor.Text = "Release Floor";
			this.miReleaseFloor.Click += new System.EventHandler(this.miReleaseFloor_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// miAddParty
			// 
			this.miAddParty.Index = 3;
			this.miAddParty.Text = "Add Participant";
			this.miAddParty.Click += new System.EventHandler(this.miAddParticipant_Click);
			// 
			// miRemoveParty
			// 
			this.miRemoveParty.Index = 4;
			this.miRemoveParty.Text = "Remove Participant";
			this.miRemoveParty.Click += new System.EventHandler(this.miRemoveParticipant_Click);
			// 
			// m_lbPartyAddress
			// 
			this.m_lbPartyAddress.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.m_lbPartyAddress.AutoSize = true;
			this.m_lbPartyAddress.BackColor = System.Drawing.Color.Transparent;
			this.m_lbPartyAddress.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.m_lbPartyAddress.ForeColor = System.Drawing.Color.Yellow;
			this.m_lbPartyAddress.Location = new System.Drawing.Point(3, 138);
			this.m_lbPartyAddress.Name = "m_lbPartyAddress";
			this.m_lbPartyAddress.Size = new System.Drawing.Size(94, 11);
			this.m_lbPartyAddress.TabIndex = 0;
			this.m_lbPartyAddress.Text = "참가자 전화번호";
			// 
			// m_lbPartyName
			// 
			this.m_lbPartyName.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.m_lbPartyName.AutoSize = true;
			this.m_lbPartyName.BackColor = System.Drawing.Color.Transparent;
			this.m_lbPartyName.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.m_lbPartyName.ForeColor = System.Drawing.Color.White;
			this.m_lbPartyName.Location = new System.Drawing.Point(3, 155);
			this.m_lbPartyName.Name = "m_lbPartyName";
			this.m_lbPartyName.Size = new System.Drawing.Size(69, 12);
			this.m_lbPartyName.TabIndex = 1;
			this.m_lbPartyName.Text = "참가자 이름";
			// 
			// CLayoutPanel
			// 
			this.BackgroundImage = Properties.Resources.LayoutBack;
			this.ContextMenu = this.cmLayout;
			this.Controls.Add(this.m_lbPartyAddress);
			this.Controls.Add(this.m_lbPartyName);
			this.Controls.Add(this.pbVideoMute);
			this.Controls.Add(this.pbAudioMute);
			this.Controls.Add(this.pbUserClass);
			this.Name = "CLayoutPanel";
			this.Size = new System.Drawing.Size(139, 172);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CLayoutPanel_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.pbUserClass)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbAudioMute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbVideoMute)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		public bool Updated
		{
			get
			{
				return m_bUpdated;
			}
			set
			{
				m_bUpdated = value;
			}
		}
		
		/// <summary>
		/// Drops the row and clears both labels, all three icons and the floor background. Label
		/// colours, call ID and position are left as they were, so the tile can be refilled by
		/// setting PartyItem and calling Update.
		/// </summary>
		public void EmptyPanel( )
		{
			m_oPartyItem = null;
			m_lbPartyAddress.Text = "";
			m_lbPartyName.Text = "";
			pbAudioMute.Image = null;
			pbUserClass.Image = null;
			pbVideoMute.Image = null;
			
			this.BackgroundImage = Properties.Resources.LayoutBack;
		}
		
		public int LayoutPosition
		{
			get
			{
				return m_nLayoutPosition;
			}
			set
			{
				m_nLayoutPosition = value;
			}
		}
		
		public weltedex.comm.RowItem PartyItem
		{
			get
			{
				return m_oPartyItem;
			}
			set
			{
				m_oPartyItem = value;
			}
		}
		
		/// <summary>
		/// Reads and writes the address label directly without touching PartyItem; the next Update
		/// with a row overwrites it from Cells[1].
		/// </summary>
		public string PhoneNumber
		{
			get
			{
				return m_lbPartyAddress.Text;
			}
			set
			{
				m_lbPartyAddress.Text = value;
			}
		}
		
		/// <summary>
		/// Reads and writes the name label directly; the next Update with a row overwrites it from
		/// Cells[0].
		/// </summary>
		public string ParticipantName
		{
			get
			{
				return m_lbPartyName.Text;
			}
			set
			{
				m_lbPartyName.Text = value;
			}
		}
		
		/// <summary>
		/// Swaps the 9-point designer name font for an 8-point one of the same face and charset;
		/// nothing in this class sets the larger size back.
		/// </summary>
		public void setSmallSizeName() 
		{
			this.m_lbPartyName.Font = new System.Drawing.Font("굴림", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,	((System.Byte)(129)));
		}

		/// <summary>
		/// Hides Control.Update, so calling Update through a CLayoutPanel reference refreshes the
		/// tile from the row instead of only repainting. A value outside the checked codes leaves
		/// the matching icon or colour as it was: for example UserClass 0 keeps the previous class
		/// icon and Status 4 keeps the previous text colour.
		/// </summary>
		public void Update( )
		{
			try
			{
				if( m_oPartyItem != null )
				{
					m_lbPartyAddress.Text = m_oPartyItem.Cells[1].Text; 
					m_lbPartyName.Text = m_oPartyItem.Cells[0].Text;
					
					// Codes 1 to 5 map to chair, visible operator, invisible operator, participant
					// and audience, the same order as the cmUserClass items and the cases in
					// cmUserClass_Popup.
					if( m_oPartyItem.UserClass == 1 )
					{ // 의장
						pbUserClass.Image = Properties.Resources.Chair;
					}
					else if( m_oPartyItem.UserClass == 2 )
					{ // 운영자 
						pbUserClass.Image = Properties.Resources.Operator_Visible;
					}
					else if( m_oPartyItem.UserClass == 3 )
					{ // 은닉운영자 
						pbUserClass.Image = Properties.Resources.Operator_Invisible;
					}
					else if( m_oPartyItem.UserClass == 4 )
					{ // 참가자 
						pbUserClass.Image = Properties.Resources.Participant;
					}
					else if( m_oPartyItem.UserClass == 5 )
					{ // 게스트
						pbUserClass.Image = Properties.Resources.Audience;
					}

					// Mute flags use 1 for muted and 0 for unmuted; the click handlers below read
					// the same fields to decide which command to send.
					if( m_oPartyItem.AudioMute == 1 )
					{ // 음성 Mute
						pbAudioMute.Image = Properties.Resources.Audio_Mute;
					}
					else if( m_oPartyItem.AudioMute == 0 )
					{ // 음성 UnMute
						pbAudioMute.Image = Properties.Resources.Audio;
					}

					if( m_oPartyItem.VideoMute == 1 )
					{ // 영상 Mute
						pbVideoMute.Image = Properties.Resources.Video_Mute;
					}
					else if( m_oPartyItem.VideoMute == 0 )
					{ // 영상 UnMute
						pbVideoMute.Image = Properties.Resources.Video;
					}

					// Any nonzero FloorToFullScreen counts as holding the floor, matching the test
					// in cmLayout_Popup.
					if( m_oPartyItem.FloorToFullScreen == 0  )
					{ // normal panel
						this.BackgroundImage = Properties.Resources.LayoutBack;
					}
					else
					{ // floor panel
						this.BackgroundImage = Properties.Resources.LayoutFloor;
					}

					// Status 1 shows yellow text and 2 or 3 grey; cmLayout_Popup uses the same
					// split to offer Remove for 1 and Add for 2 or 3.
					if( m_oPartyItem.Status == 1 )
					{
						m_lbPartyAddress.ForeColor = Color.Yellow;
						m_lbPartyName.ForeColor = Color.Yellow;
					}
					else if( m_oPartyItem.Status == 2 || m_oPartyItem.Status == 3 )
					{
						m_lbPartyAddress.ForeColor = Color.Gray;
						m_lbPartyName.ForeColor = Color.Gray;
					}
				}
				else
				{
					EmptyPanel( );
				}
			}
			catch( Exception oException )
			{
				// Any exception, such as a missing cell in the row, goes on to the caller of
				// Update.
				throw oException;
			}
		}
		
		/// <summary>
		/// Opens the user-class menu only for a left click on a filled tile, at the click point
		/// relative to the icon; cmUserClass_Popup marks the current class before it shows.
		/// </summary>
		private void pbUserClass_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				if( m_oPartyItem != null )
				{
					cmUserClass.Show( pbUserClass, new Point( e.X, e.Y ) );
				}
			}
		}
		
		/// <summary>
		/// Right click opens the layout menu even on an empty tile; cmLayout_Popup then leaves
		/// every item disabled.
		/// </summary>
		private void CLayoutPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == System.Windows.Forms.MouseButtons.Right )
			{
				cmLayout.Show( this, new Point( e.X, e.Y ) );
			}
		}
		
		/// <summary>
		/// Public, and a null sender skips the confirmation, so code holding the tile can assign
		/// the floor without a dialog; a menu click passes the menu item as sender and always asks
		/// first.
		/// </summary>
		public void miAssignFloor_Click(object sender, System.EventArgs e)
		{
			if( sender != null && MessageBox.Show( this, "Do you want to set assign floor?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
			{
				return;
			}
			
			try
			{
				// A new CSocketMgr is built for every command from the server's CM host, port,
				// auth setting, ID and password; each handler below repeats this step.
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				// With call ID "C7" and address "2001" the path is
				// /configure/call-manager/conference/party/assign-floor/C7/2001.
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/assign-floor/"+m_sCallID+"/"+m_oPartyItem.Cells[1].Text );
				// Only result code 2 counts as failure, and its ReasonString is shown; every other
				// code is handled as success.
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Set assign floor failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					// The parent is told that this tile now holds the floor; this method itself
					// does not change the tile's background.
					m_oParent.setFloorPanel( this );
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miReleaseFloor_Click(object sender, System.EventArgs e)
		{
			// Unlike assign floor, this confirmation cannot be skipped, since the handler is
			// private and always asks.
			if( MessageBox.Show( this, "Do you want to set release floor?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/release-floor/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Set release floor failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					// Only the background is restored; the parent is not called and the row's
					// FloorToFullScreen is unchanged, so the next Update goes back to the row's
					// value.
					this.BackgroundImage = Properties.Resources.LayoutBack;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miAddParticipant_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to add this party?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				// The add path puts the media type and user class strings from the Common helpers
				// ahead of the call ID and address, for example
				// /configure/call-manager/conference/addparty/<media>/<class>/C7/2001.
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/addparty/" + weltedex.comm.Common.GetMediaTypeString(m_oPartyItem.MediaType) + "/"
				                                             + weltedex.comm.Common.GetUserClassString(m_oPartyItem.UserClass) + "/"
				                                             + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Add participant failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					// Yellow is the colour Update gives Status 1; the row's Status itself is not
					// changed, so the menu still offers Add until the row is refreshed.
					m_lbPartyAddress.ForeColor = Color.Yellow;
					m_lbPartyName.ForeColor = Color.Yellow;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miRemoveParticipant_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to remove this party?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/removeparty/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Remove participant failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					// Grey is the colour Update gives Status 2 or 3; the row's Status stays as it
					// was.
					m_lbPartyAddress.ForeColor = Color.Gray;
					m_lbPartyName.ForeColor = Color.Gray;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miChair_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to set chair user-class?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				// Each user-class handler sends
				// /configure/call-manager/conference/party/userclass/<class>/<call ID>/<address>
				// and on success only swaps the icon. The row's UserClass is not changed, so
				// cmUserClass_Popup keeps checking the old class until the row is updated.
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/userclass/chair/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Set chair user-class failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					pbUserClass.Image = Properties.Resources.Chair;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miOperator_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to set operator user-class?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/userclass/operator/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Set operator user-class failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					pbUserClass.Image = Properties.Resources.Operator_Visible;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miOperatorInv_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to set invisible operator user-class?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				// The invisible operator class uses the path segment inv-operator.
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/userclass/inv-operator/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Set invisible operator user-class failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					pbUserClass.Image = Properties.Resources.Operator_Invisible;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miParty_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to set participant user-class?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/userclass/participant/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Set participant user-class failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					pbUserClass.Image = Properties.Resources.Participant;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void miAudience_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to set audience user-class?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
			{
				return;
			}
			
			try
			{
				http.CSocketMgr oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                               ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
				// Audience matches UserClass 5, the last item in cmUserClass.
				http.CliResult oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/userclass/audience/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
				if( oCliResult.ResultCode == 2 )
				{
					MessageBox.Show( this, "Set audience user-class failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				else
				{
					pbUserClass.Image = Properties.Resources.Audience;
				}
			}
			catch( Exception oException )
			{
				MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		
		private void pbAudioMute_Click(object sender, System.EventArgs e)
		{
			// Empty tile: nothing to mute, so the click is ignored before any dialog opens.
			if( m_oPartyItem == null )
				return;
			
			http.CSocketMgr oManager;
			http.CliResult oCliResult;
			
			// The direction comes from the row: AudioMute 1 sends unmute, and any other value, not
			// only 0, sends mute. On success only the icon changes, so a second click asks the
			// same question until the row's flag is updated.
			if( m_oPartyItem.AudioMute == 1 )
			{
				if( MessageBox.Show( this, "Do you want to set audio un-mute?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					try
					{
						oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
						// With call ID "C7" and address "2001" this sends
						// /configure/call-manager/conference/party/unmute/audio/C7/2001.
						oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/unmute/audio/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
						if( oCliResult.ResultCode == 2 )
						{
							MessageBox.Show( this, "Set audio un-mute failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						else
						{
							pbAudioMute.Image = Properties.Resources.Audio;
						}
					}
					catch( Exception oException )
					{
						MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}
			else
			{
				if( MessageBox.Show( this, "Do you want to set audio mute?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					try
					{
						oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
						oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/mute/audio/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
						if( oCliResult.ResultCode == 2 )
						{
							MessageBox.Show( this, "Set audio mute failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						else
						{
							pbAudioMute.Image = Properties.Resources.Audio_Mute;
						}
					}
					catch( Exception oException )
					{
						MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}
		}
		
		private void pbVideoMute_Click(object sender, System.EventArgs e)
		{
			// Empty tile: the click is ignored before any dialog opens.
			if( m_oPartyItem == null )
				return;
			
			http.CSocketMgr oManager;
			http.CliResult oCliResult;
			
			// Same rule as audio: VideoMute 1 sends unmute, any other value sends mute, and the
			// row's flag is not changed here.
			if( m_oPartyItem.VideoMute == 1 )
			{
				if( MessageBox.Show( this, "Do you want to set video un-mute?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					try
					{
						oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
						oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/unmute/video/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
						if( oCliResult.ResultCode == 2 )
						{
							MessageBox.Show( this, "Set video un-mute failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						else
						{
							pbVideoMute.Image = Properties.Resources.Video;
						}
					}
					catch( Exception oException )
					{
						MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}
			else
			{
				if( MessageBox.Show( this, "Do you want to set video mute?", "Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					try
					{
						oManager = new http.CSocketMgr( ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPort,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpAuth,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpId,
				                                       ((weltedex.comm.DServer)m_oServerNode.DS).CM.HttpPassword );
				                                               
						oCliResult = oManager.SendCli( "/configure/call-manager/conference/party/mute/video/" + m_sCallID + "/" + m_oPartyItem.Cells[1].Text );
						if( oCliResult.ResultCode == 2 )
						{
							MessageBox.Show( this, "Set video mute failed! : " + oCliResult.ReasonString, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						else
						{
							pbVideoMute.Image = Properties.Resources.Video_Mute;
						}
					}
					catch( Exception oException )
					{
						MessageBox.Show( this, oException.Message, "Conference", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
			}
		}
		
		/// <summary>
		/// Runs just before the layout menu appears. All items, the separator included, are
		/// disabled first, so an empty tile or one with a blank address shows a fully disabled
		/// menu.
		/// </summary>
		private void cmLayout_Popup(object sender, System.EventArgs e)
		{
			for( int i = 0; i < cmLayout.MenuItems.Count; i++ )
			{
				cmLayout.MenuItems[i].Enabled = false;
			}
			
			// CompareTo("") != 0 means the address cell is not empty; every CLI path needs it as
			// its last segment.
			if( m_oPartyItem != null && m_oPartyItem.Cells[1].Text.CompareTo( "" ) != 0 )
			{
				// Conference type 1 allows both directions: Status 1 enables only Remove, Status 2
				// or 3 enables only Add, and any other status leaves both disabled.
				if( m_nPartyConferenceType == 1 )
				{
					if( m_oPartyItem.Status == 1 )
					{ // normal state
						miAddParty.Enabled = false;
						miRemoveParty.Enabled = true;
					}
					else if( m_oPartyItem.Status == 2 ||
					         m_oPartyItem.Status == 3 )
					{
						miAddParty.Enabled = true;
						miRemoveParty.Enabled = false;
					}
				}
				else
				{
					// For any other conference type Add Participant stays disabled in every
					// status, and only Status 1 enables Remove.
					if( m_oPartyItem.Status == 1 )
					{ // normal state
						miAddParty.Enabled = false;
						miRemoveParty.Enabled = true;
					}
				}
				
				// Exactly one floor item is enabled, chosen by the same zero or nonzero test
				// Update uses for the background.
				if( m_oPartyItem.FloorToFullScreen == 0 )
				{
					miAssignFloor.Enabled = true;
					miReleaseFloor.Enabled = false;
				}
				else
				{
					miAssignFloor.Enabled = false;
					miReleaseFloor.Enabled = true;
				}
			}
		}
		
		/// <summary>
		/// All five checks are cleared before one is set, so at most one class shows as current.
		/// </summary>
		private void cmUserClass_Popup(object sender, System.EventArgs e)
		{
			miChair.Checked = false;
			miOperator.Checked = false;
			miOperatorInv.Checked = false;
			miParty.Checked = false;
			miAudience.Checked = false;
			
			// On an empty tile nothing is checked, although pbUserClass_MouseDown does not open
			// this menu without a row.
			if( m_oPartyItem != null )
			{
				switch( m_oPartyItem.UserClass )
				{
					case 1: // chair
						miChair.Checked = true;
						break;
					case 2: // operator
						miOperator.Checked = true;
						break;
					case 3: // inv-operator
						miOperatorInv.Checked = true;
						break;
					case 4: // participant
						miParty.Checked = true;
						break;
					case 5: // audience
						miAudience.Checked = true;
						break;
					// An unknown class code is shown as participant, while Update leaves the icon
					// unchanged for such a code.
					default:
						miParty.Checked = true;
						break;
				}
			}
		}
	}
}
