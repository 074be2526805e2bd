/*
 * Edits one video codec class entry in a directory, and the ordered list of codec preferences that
 * entry holds. Both constructors fill the codec catalogue. The constructor that takes a path also
 * reads the entry and rebuilds one preference row per stored codec, each with picture-size,
 * frame-rate and target-rate combos embedded at columns 2 to 4. The add, delete, up and down
 * handlers change these rows. The embedded combos are found by row index, so these handlers
 * recreate and reselect combos whenever a row moves. btnOk_Click validates the input, joins the
 * rows into the confatPartyInfo value, then creates or updates the entry and mirrors the change
 * into the parent frame's list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace weltedex.ui.system.cclass.prop
{
	/// <summary>
	/// Dialog for creating (first constructor) or editing (second constructor) a video codec class
	/// entry. lstSelectedVideoCodec holds the ordered preferences, with picture size, frame rate
	/// and target rate as combos in columns 2 to 4.
	/// </summary>
	public class VideoCodecClassPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parent frame. On add, btnOk_Click appends a row to the list returned by GetLvControl. On
		/// modify, it rewrites that list's selected row.
		/// </summary>
		private VideoCodecClassFrm				m_oFrame;
		/// <summary>
		/// Its DS is cast to DServer to reach the Ldap object used for every read and write in this
		/// dialog. It is also passed to TimeoutRestart when a save fails.
		/// </summary>
		private weltedex.share.MenuNode				m_oServerNode;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CTextBox tbClassName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbRouteGroups;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		/// <summary>
		/// Left-hand catalogue of codecs filled by LoadVideoCodecList. MultiSelect is not turned
		/// off, so several codecs can be added at once. Double-clicking runs btnAdd_Click.
		/// </summary>
		private weltedex.share.control.CListView lstVideoCodec;
		/// <summary>
		/// Ordered preference list. Its row order is the order written to confatPartyInfo.
		/// MultiSelect is false, so the move handlers only deal with one selected row.
		/// Double-clicking runs btnDelete_Click.
		/// </summary>
		private weltedex.share.control.CListView lstSelectedVideoCodec;
		private RibbonStyle.RibbonMenuButton btnAdd;
		private RibbonStyle.RibbonMenuButton btnDelete;
		private RibbonStyle.RibbonMenuButton btnDown;
		private RibbonStyle.RibbonMenuButton btnUp;

		/// <summary>
		/// Starts as add; only the sPath constructor switches to modify.
		/// </summary>
		private weltedex.comm.ContentType			m_oContentType	= weltedex.comm.ContentType.ctAdd;
		/// <summary>
		/// m_sCurrentPath stays empty when adding and is the write target when modifying. m_sTag is
		/// filled only on add, from getUid. m_sOldName stays empty when adding. An empty name is
		/// rejected before the duplicate check, so when adding that check always runs.
		/// </summary>
		private string							m_sCurrentPath	= "", m_sTag	= "", m_sOldName = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Add mode. The path constructor chains to this one first, so every instance passes
		/// through these steps in this order.
		/// </summary>
		public VideoCodecClassPropertiesFrm(VideoCodecClassFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			m_oFrame			= oFrame;
			m_oServerNode		= oServerNode;

			// Must come before LoadVideoCodecList and the path constructor's body, because both
			// use the list views created here.
			InitializeComponent();

			// The available-codec list must be filled before the edit constructor runs, because
			// that constructor resolves stored codec ids against these items.
			LoadVideoCodecList();
			// addedItems is called here while the selected list is still empty. The path
			// constructor calls it again once the stored rows are in place.
			lstSelectedVideoCodec.addedItems();
		}

		/// <summary>
		/// Edit mode: loads the entry at sPath and fills the fields. m_sOldName is recorded so that
		/// validation skips the duplicate-name check when the name is unchanged.
		/// </summary>
		public VideoCodecClassPropertiesFrm(VideoCodecClassFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath):this(oFrame, oServerNode)
		{
			// Kept for btnOk_Click, which passes it to setPropertyMultiValue as the entry to
			// update.
			m_sCurrentPath		= sPath;
			m_oContentType		= weltedex.comm.ContentType.ctModify;
			
			try
			{
				// The Hashtable is keyed by attribute name, and each value is read below as a
				// CAttribute.
				Hashtable tCodec		    = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getProperty(sPath);
				// Assumes the entry always has a "cn" attribute; if it is absent the cast of null
				// leads to a NullReferenceException.
				this.tbClassName.Text	= ((weltedex.ldap.CAttribute)tCodec["cn"]).Value;
				m_sOldName			    = this.tbClassName.Text;

				// Description is optional. When it is absent, the text box stays empty.
				if(tCodec.ContainsKey("description"))
					this.tbDescription.Text	= ((weltedex.ldap.CAttribute)tCodec["description"]).Value;
				
				// Without this attribute no rows are built, and validation then refuses to save
				// until at least one codec is added.
				if(tCodec.ContainsKey("confatPartyInfo"))
				{
					string sPartyInfos	= ((weltedex.ldap.CAttribute)tCodec["confatPartyInfo"]).Value;

					// 비디오코덱/화면사이즈&프레임속도1024&대역폭/비디오코덱/화면사이즈&프레임속도&대역폭
					string[] sAryPartys	= sPartyInfos.Split('/');
					// These four values are reassigned for every segment, so nothing carries over
					// from the previous row.
					string sVideoCodec	= "";
					string sPictureSize = "";
					string sFrameRate	= "";
					string sTargetRate	= "";

					for(int i = 0; i < sAryPartys.Length; i++)
					{
						// Each '/'-separated segment holds '&'-separated key=value pairs. The keys
						// read here must match the ones btnOk_Click writes.
						weltedex.comm.CAttributeTokenizer st = new weltedex.comm.CAttributeTokenizer(sAryPartys[i], "&");
						sVideoCodec  = st.GetKeyByValue("video.codec", "=");
						sPictureSize = st.GetKeyByValue("video.picture.size", "=");
						sFrameRate   = st.GetKeyByValue("video.frame.rate", "=");
						sTargetRate	 = st.GetKeyByValue("video.target.rate", "=");

						// 기존에 설정한 refClass value 와 데이터베이스에 등록된 value 와 비교하다하여 이름을 찾아와서 보여준다.
						string[] strs = new string[2];
						// The stored codec id is looked up in the available-codec list to get the
						// display name. A segment whose id matches no entry is dropped, so saving
						// again removes it.
						for(int j = 0; j < this.lstVideoCodec.Items.Count; j++)
						{
							// Only items created by LoadVideoCodecList are here, so every node is
							// an MnmItem with a numeric Id.
							weltedex.share.MnmItem node = (weltedex.share.MnmItem)this.lstVideoCodec.Items[j];
							// An exact string match is needed. A stored "2" matches the H.263
							// entry, but "02" would match nothing and the segment would be
							// dropped.
							if(node.Id.CompareTo(sVideoCodec) == 0)
							{
								strs[1]	= node.Text;

								// Same row shape as btnAdd_Click: strs[0] is left null for the
								// hidden column and strs[1] holds the display name. The Id is
								// copied so that a save writes the same codec id back.
								weltedex.share.MnmItem video = new weltedex.share.MnmItem(strs, 0, null);
								video.Id = node.Id;
								// The item is added before its combos are embedded, because the
								// combos are placed at video.Index, and a ListViewItem has no
								// valid index until it is in a list.
								this.lstSelectedVideoCodec.Items.Add(video);

								// PictureSize
								this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreatePictureSizeCombo(int.Parse(sVideoCodec)), 2, video.Index, DockStyle.Fill);
								// Frame rate and target rate lists do not depend on the codec, so
								// every row gets identical fresh combos. Only the picture-size
								// combo above is chosen by codec id.
								this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateFrameRateCombo(), 3, video.Index, DockStyle.Fill);
								this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateTargetRateCombo(), 4, video.Index, DockStyle.Fill);

								// The combos must already be embedded in this row before
								// selecting, since SelectComboItem finds them through
								// GetEmbeddedControl. A value that matches no item id leaves the
								// combo's default selection.
								SelectComboItem(sPictureSize,	2, video.Index);
								SelectComboItem(sFrameRate,		3, video.Index);
								SelectComboItem(sTargetRate,	4, video.Index);

								// Catalogue ids are unique, so the first match ends the search for
								// this segment.
								break;
							}
						}
					}
				}

				lstSelectedVideoCodec.addedItems();
			}
			catch(Exception ex)
			{
				// `throw ex` resets the stack trace. A read failure makes construction of the
				// dialog fail.
				throw ex;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null and only
				// base.Dispose does any work here.
				if(components != null)
				{
					components.Dispose();
				}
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
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbClassName = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbRouteGroups = new System.Windows.Forms.GroupBox();
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.lstSelectedVideoCodec = new weltedex.share.control.CListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.lstVideoCodec = new weltedex.share.control.CListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.gbRouteGroups.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbDescription.Location = new System.Drawing.Point(160, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(328, 21);
			this.tbDescription.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 6;
			this.label2.Text = "Description";
			// 
			// tbClassName
			// 
			this.tbClassName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbClassName.Location = new System.Drawing.Point(160, 16);
			this.tbClassName.Name = "tbClassName";
			this.tbClassName.Size = new System.Drawing.Size(328, 21);
			this.tbClassName.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(117, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "Codec Class Name";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 26;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(184, 288);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 25;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbRouteGroups
			// 
			this.gbRouteGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbRouteGroups.Controls.Add(this.btnAdd);
			this.gbRouteGroups.Controls.Add(this.btnDelete);
			this.gbRouteGroups.Controls.Add(this.btnDown);
			this.gbRouteGroups.Controls.Add(this.btnUp);
			this.gbRouteGroups.Controls.Add(this.lstSelectedVideoCodec);
			this.gbRouteGroups.Controls.Add(this.lstVideoCodec);
			this.gbRouteGroups.Controls.Add(this.label3);
			this.gbRouteGroups.Controls.Add(this.label8);
			this.gbRouteGroups.Location = new System.Drawing.Point(24, 82);
			this.gbRouteGroups.Name = "gbRouteGroups";
			this.gbRouteGroups.Size = new System.Drawing.Size(467, 190);
			this.gbRouteGroups.TabIndex = 24;
			this.gbRouteGroups.TabStop = false;
			this.gbRouteGroups.Text = "Video Codec Preference";
			// 
			// btnAdd
			// 
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAdd.FadingSpeed = 20;
			this.btnAdd.FlatAppearance.BorderSize = 0;
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Alone;
			this.btnAdd.Image = global::Properties.Resources.forward;
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.ImageOnly;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(128, 91);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 45;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.FadingSpeed = 20;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Alone;
			this.btnDelete.Image = global::Properties.Resources.back;
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.ImageOnly;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(128, 114);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 44;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
			this.btnDown.BackColor = System.Drawing.Color.Transparent;
			this.btnDown.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnDown.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnDown.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDown.FadingSpeed = 20;
			this.btnDown.FlatAppearance.BorderSize = 0;
			this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Alone;
			this.btnDown.Image = global::Properties.Resources.down;
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.ImageOnly;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(429, 11);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 47;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Down;
			this.btnUp.BackColor = System.Drawing.Color.Transparent;
			this.btnUp.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnUp.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnUp.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUp.FadingSpeed = 20;
			this.btnUp.FlatAppearance.BorderSize = 0;
			this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Alone;
			this.btnUp.Image = global::Properties.Resources.go_up;
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.ImageOnly;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(405, 11);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 46;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// lstSelectedVideoCodec
			// 
			this.lstSelectedVideoCodec.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstSelectedVideoCodec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstSelectedVideoCodec.CheckBoxes = true;
			this.lstSelectedVideoCodec.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.columnHeader7,
																									 this.columnHeader3,
																									 this.columnHeader4,
																									 this.columnHeader5,
																									 this.columnHeader6});
			this.lstSelectedVideoCodec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstSelectedVideoCodec.FullRowSelect = true;
			this.lstSelectedVideoCodec.GridLines = true;
			this.lstSelectedVideoCodec.Location = new System.Drawing.Point(160, 51);
			this.lstSelectedVideoCodec.MultiSelect = false;
			this.lstSelectedVideoCodec.Name = "lstSelectedVideoCodec";
			this.lstSelectedVideoCodec.Size = new System.Drawing.Size(291, 123);
			this.lstSelectedVideoCodec.Sorting = System.Windows.Forms.SortOrder.None;
			this.lstSelectedVideoCodec.TabIndex = 17;
			this.lstSelectedVideoCodec.UseCompatibleStateImageBehavior = false;
			this.lstSelectedVideoCodec.View = System.Windows.Forms.View.Details;
			this.lstSelectedVideoCodec.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "";
			this.columnHeader7.Width = 0;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Video Codec";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Picture Size";
			this.columnHeader4.Width = 70;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Frame Rate";
			this.columnHeader5.Width = 70;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Target Rate";
			this.columnHeader6.Width = 70;
			// 
			// lstVideoCodec
			// 
			this.lstVideoCodec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lstVideoCodec.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chName});
			this.lstVideoCodec.FullRowSelect = true;
			this.lstVideoCodec.GridLines = true;
			this.lstVideoCodec.Location = new System.Drawing.Point(16, 52);
			this.lstVideoCodec.Name = "lstVideoCodec";
			this.lstVideoCodec.Size = new System.Drawing.Size(101, 122);
			this.lstVideoCodec.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lstVideoCodec.TabIndex = 10;
			this.lstVideoCodec.UseCompatibleStateImageBehavior = false;
			this.lstVideoCodec.View = System.Windows.Forms.View.Details;
			this.lstVideoCodec.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// chName
			// 
			this.chName.Text = "Video Codec";
			this.chName.Width = 100;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(160, 35);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(291, 16);
			this.label3.TabIndex = 9;
			this.label3.Text = "Selected Video Codec";
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(16, 36);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(101, 16);
			this.label8.TabIndex = 8;
			this.label8.Text = "Video Codec";
			// 
			// VideoCodecClassPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(515, 325);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.gbRouteGroups);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbClassName);
			this.Controls.Add(this.label1);
			this.Name = "VideoCodecClassPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Video Codec Class Properties";
			this.gbRouteGroups.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Fixed codec catalogue. The Id is the value written to and read from confatPartyInfo, and
		/// it also selects the picture-size choices in CreatePictureSizeCombo. The Ids are not in
		/// display order, and the list is sorted ascending by text.
		/// </summary>
		private void LoadVideoCodecList()
		{
			// Clearing first means a second call would not duplicate the four entries.
			this.lstVideoCodec.Items.Clear();

			// Text is what the user sees and what btnAdd_Click compares for duplicates. Id is the
			// number that the rest of the class passes to int.Parse and stores.
			weltedex.share.MnmItem node7231	= new weltedex.share.MnmItem("H.263", null);
			node7231.Id					= "2";

			weltedex.share.MnmItem node7231a	= new weltedex.share.MnmItem("H.263+", null);
			node7231a.Id				= "4";

			weltedex.share.MnmItem node7231c	= new weltedex.share.MnmItem("H.264", null);
			node7231c.Id				= "3";

			
			weltedex.share.MnmItem node729	= new weltedex.share.MnmItem("MPEG4", null);
			node729.Id					= "1";

			// Insertion order does not matter. Sorting is Ascending, so the list shows H.263,
			// H.263+, H.264, MPEG4 by text, with ids 2, 4, 3 and 1.
			this.lstVideoCodec.Items.Add(node7231);
			this.lstVideoCodec.Items.Add(node7231a);
			this.lstVideoCodec.Items.Add(node7231c);
			this.lstVideoCodec.Items.Add(node729);
		}

		/// <summary>
		/// ListObject ids are the bitrate in units of 64K, e.g. id 8 is "512K" and id 48 is
		/// "3072K". The default is index 4, which is 512K.
		/// </summary>
		private ComboBox CreateTargetRateCombo()
		{
			// Each call builds a new combo, because every row owns its own set of three combos.
			ComboBox combo = new ComboBox();
			combo.Items.Add(new weltedex.share.ListObject(1,	"64K"));
			combo.Items.Add(new weltedex.share.ListObject(2,	"128K"));
			combo.Items.Add(new weltedex.share.ListObject(4,	"256K"));
			combo.Items.Add(new weltedex.share.ListObject(6,	"384K"));
			combo.Items.Add(new weltedex.share.ListObject(8,	"512K"));
			combo.Items.Add(new weltedex.share.ListObject(12,	"768K"));
			combo.Items.Add(new weltedex.share.ListObject(16,	"1024K"));
			combo.Items.Add(new weltedex.share.ListObject(24,	"1536K"));
			combo.Items.Add(new weltedex.share.ListObject(32,	"2048K"));
			combo.Items.Add(new weltedex.share.ListObject(48,	"3072K"));
			combo.Items.Add(new weltedex.share.ListObject(64,	"4096K"));
			
			// DropDownList allows only listed items. SelectedItem is therefore always a
			// ListObject, which btnOk_Click casts without checking.
			combo.DropDownStyle	= ComboBoxStyle.DropDownList;
			combo.SelectedIndex = 4;
			// The handler is attached after the default is set, so that first assignment raises no
			// event. FrameRate follows the same order.
			combo.SelectedIndexChanged += new EventHandler(this.cbTargetRate_SelectedIndexChanged);

			return combo;
		}

		/// <summary>
		/// Adds 9 to 30 fps in steps of 3 (9, 12, ..., 30; 8 items), with the fps number as id. The
		/// last one, 30 fps, is the default.
		/// </summary>
		private ComboBox CreateFrameRateCombo()
		{
			ComboBox combo = new ComboBox();

			string sValue = "";

			for(int i = 9; i <= 30; i += 3)
			{
				sValue = i.ToString() + " fps";
				combo.Items.Add(new weltedex.share.ListObject(i, sValue));
			}
			
			combo.DropDownStyle	= ComboBoxStyle.DropDownList;
			// With 8 items this is index 7, the 30 fps entry whose id is 30.
			combo.SelectedIndex = combo.Items.Count - 1; // "30fps"
			combo.SelectedIndexChanged += new EventHandler(this.cbFrameRate_SelectedIndexChanged);

			return combo;
		}

		/// <summary>
		/// Codec id 1 and 3 each get their own size list; any other id gets QCIF/CIF/4CIF. The ids
		/// are not in list order, so stored values must be matched by id.
		/// </summary>
		private ComboBox CreatePictureSizeCombo(int nVideoCodec)
		{
			// Codec 1 is MPEG4 and codec 3 is H.264 in the catalogue. H.263 (2) and H.263+ (4)
			// fall through to the CIF list.
			ComboBox combo = new ComboBox();

			if(nVideoCodec == 1)
			{
				combo.Items.Add(new weltedex.share.ListObject(0,  "QVGA (320*240)"));
				combo.Items.Add(new weltedex.share.ListObject(2,   "VGA (640*480)"));
				combo.Items.Add(new weltedex.share.ListObject(4,   "VGA (720*480)"));
				combo.Items.Add(new weltedex.share.ListObject(8,   "720p (1280*720)"));

				combo.DropDownStyle	= ComboBoxStyle.DropDownList;
				// Index 1 is "VGA (640*480)", whose stored id is 2.
				combo.SelectedIndex = 1;
			}
			else if(nVideoCodec == 3)
			{
				combo.Items.Add(new weltedex.share.ListObject(0,  "QVGA (320*240)"));
				combo.Items.Add(new weltedex.share.ListObject(2,   "VGA (640*480)"));
				combo.Items.Add(new weltedex.share.ListObject(3,   "QSIF (160*128)"));
				combo.Items.Add(new weltedex.share.ListObject(6,   "SIF (352*240)"));
				combo.Items.Add(new weltedex.share.ListObject(4,   "VGA (720*480)"));
				combo.Items.Add(new weltedex.share.ListObject(8,   "720p (1280*720)"));

				combo.DropDownStyle	= ComboBoxStyle.DropDownList;
				// Index 0 is "QVGA (320*240)", whose stored id is 0.
				combo.SelectedIndex = 0;
			}
			else
			{
				combo.Items.Add(new weltedex.share.ListObject(0 , "QCIF"));
				combo.Items.Add(new weltedex.share.ListObject(1 , "CIF"));
				combo.Items.Add(new weltedex.share.ListObject(2 , "4CIF"));

				combo.DropDownStyle	= ComboBoxStyle.DropDownList;
				// Index 1 is "CIF", whose id is also 1. In this list the ids are the same as the
				// positions.
				combo.SelectedIndex = 1;
			}
			return combo;
		}
		
		/// <summary>
		/// Replaces the items of an existing picture-size combo to match a codec. It does nothing
		/// when no combo is embedded at that cell. For other ids the default here is index 0, while
		/// CreatePictureSizeCombo uses 1.
		/// </summary>
		private void InitVideoPictureSize(int nVideoCodec, int nCol, int nRow)
		{
			// The as-cast gives null both when the cell is empty and when it holds some other
			// control type. Either way the method returns without change.
			ComboBox pictureSize = this.lstSelectedVideoCodec.GetEmbeddedControl(nCol, nRow) as ComboBox;

			if(pictureSize != null)
			{
				// Cleared first so that entries from the previous codec's list do not remain.
				// SelectedIndex is set only after the refill, because the old index may not exist
				// in the new list.
				pictureSize.Items.Clear();

				if(nVideoCodec == 1)
				{	
					pictureSize.Items.Add(new weltedex.share.ListObject(0,  "QVGA (320*240)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(2,   "VGA (640*480)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(4,   "VGA (720*480)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(8,   "720p (1280*720)"));

					pictureSize.SelectedIndex = 1;
				}
				else if(nVideoCodec == 3)
				{
					pictureSize.Items.Add(new weltedex.share.ListObject(0,  "QVGA (320*240)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(2,   "VGA (640*480)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(3,   "QSIF (160*128)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(6,    "SIF (352*240)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(4,   "VGA (720*480)"));
					pictureSize.Items.Add(new weltedex.share.ListObject(8,   "720p (1280*720)"));

					pictureSize.SelectedIndex = 0;
				}
				else
				{
					pictureSize.Items.Add(new weltedex.share.ListObject(0 , "QCIF"));
					pictureSize.Items.Add(new weltedex.share.ListObject(1 , "CIF"));
					pictureSize.Items.Add(new weltedex.share.ListObject(2 , "4CIF"));

					pictureSize.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Selects the item whose id equals sValue. A value that is not a number is swallowed per
		/// item, so the combo keeps its current selection.
		/// </summary>
		private void SelectComboItem(string sValue, int nCol, int nRow)
		{
			try
			{
				// The combo must already be embedded at this cell. When nothing is found, the
				// method returns without selecting.
				ComboBox combo = this.lstSelectedVideoCodec.GetEmbeddedControl(nCol, nRow) as ComboBox;
				if(combo != null)
				{
					// Matches by id, not position. For example, sValue "6" on a codec 3 row
					// selects index 3, "SIF (352*240)". The same "6" on a codec 1 row matches
					// nothing, so index 1 stays selected.
					for(int i = 0; i < combo.Items.Count; i++)
					{
						weltedex.share.ListObject item  = (weltedex.share.ListObject)combo.Items[i];
					
						try
						{
							// sValue is parsed again for each item. An empty or non-numeric value
							// throws each time, and that exception is caught just below.
							if(item.GetId() == int.Parse(sValue))
							{
								combo.SelectedIndex = i;
								break;
							}
						}catch(Exception exx) { exx.ToString(); }
					} //end of for
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void cbTargetRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			
		}

		private void cbFrameRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Each selected catalogue codec is handled on its own. For example, selecting H.263 and
		/// H.264 when H.263 is already listed first warns about H.263 and then adds H.264.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			// With nothing selected, the user only gets a warning.
			if(this.lstVideoCodec.SelectedItems.Count > 0)
			{
			    // Rows are compared by codec display text (SubItems[1]), not Id, so a codec can be
			    // added at most once.
			    bool			bIsDuplicate	= false;
			    string			sVideoCodec = "";

				for(int i = 0; i < this.lstVideoCodec.SelectedItems.Count; i++)
				{
					weltedex.share.MnmItem itemCodec = (weltedex.share.MnmItem)this.lstVideoCodec.SelectedItems[i];
					sVideoCodec = itemCodec.Text;

					bIsDuplicate  = false;
					// The scan does not stop at the first hit. Finishing the loop gives the same
					// flag value.
					for(int j = 0; j < this.lstSelectedVideoCodec.Items.Count; j++)
					{
						if(sVideoCodec.CompareTo(((weltedex.share.MnmItem)this.lstSelectedVideoCodec.Items[j]).SubItems[1].Text)==0)
						{
							bIsDuplicate = true;
						}
					}

					if(!bIsDuplicate)
					{
						// Column 0 is a zero-width hidden column, so the display name goes in
						// column 1. Embedded combos take columns 2 to 4, and those indices are
						// used throughout this class.
						string[] strs = new string[2];
						strs[1]		  = itemCodec.Text;
						// Same row shape as the path constructor, so rows from either path save
						// the same way.
						weltedex.share.MnmItem itemVideo = new weltedex.share.MnmItem(strs, 0, null);
						itemVideo.Id = itemCodec.Id;

						// Added before embedding, because the combos are placed at
						// itemVideo.Index, which is only valid once the item is in the list.
						this.lstSelectedVideoCodec.Items.Add(itemVideo);
	
						// Catalogue ids are numeric strings, so int.Parse succeeds here.
						this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreatePictureSizeCombo(int.Parse(itemCodec.Id)), 2, itemVideo.Index, DockStyle.Fill);
						this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateFrameRateCombo(), 3, itemVideo.Index, DockStyle.Fill);
						this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateTargetRateCombo(), 4, itemVideo.Index, DockStyle.Fill);

						if(this.lstSelectedVideoCodec.Items.Count > 1)
						{
							this.cbFrameRate_SelectedIndexChanged(this.lstSelectedVideoCodec.GetEmbeddedControl(3, 0), e);
							this.cbTargetRate_SelectedIndexChanged(this.lstSelectedVideoCodec.GetEmbeddedControl(4, 0), e);
						}
					}
					else 
					{
						// Raised once for each duplicate, so several duplicates give several
						// warnings.
						MessageBox.Show(this, "Already added video codec", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				} //end of for
			}
			else 
			{
				MessageBox.Show(this, "Select video codec.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// Double-clicking with no selection ends here as well and shows this warning.
			if(this.lstSelectedVideoCodec.SelectedItems.Count > 0)
			{
				int combo1 = 0;
				int combo2 = 0;
				int combo3 = 0;
				int ndx    = 0;

				// Loops until nothing is selected. MultiSelect is false, so this normally runs
				// once.
				while(this.lstSelectedVideoCodec.SelectedItems.Count != 0)	
				{
					weltedex.share.MnmItem itemVideo = (weltedex.share.MnmItem)this.lstSelectedVideoCodec.SelectedItems[0];

					try
					{
						// The index is captured before removal, because the item has no valid
						// index once it is removed.
						ndx = itemVideo.Index;

						// The deleted row's three combos are removed before the item, while they
						// can still be found at ndx.
						this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(2, ndx));
						this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(3, ndx));
						this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(4, ndx));
						this.lstSelectedVideoCodec.Items.Remove(itemVideo);

						// After the removal, later rows move up one index. Their combos are still
						// keyed by the old row index i + 1, so each is moved to row i by
						// recreating it and copying the SelectedIndex. The index copies over
						// correctly because the picture-size list depends only on the codec Id,
						// which stays with the row.
						for(int i = ndx; i < this.lstSelectedVideoCodec.Items.Count; i++)
						{
							weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lstSelectedVideoCodec.Items[i];
							if(item != null)
							{
								#region Embedded
								// Example with rows A, B, C and A deleted (ndx 0). For i = 0, B's
								// combos move from row 1 to row 0. For i = 1, C's combos move from
								// row 2 to row 1. Row 2 is then left with no combos.
								if((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, i + 1)) != null)
								{
									// The selections are read before removal, because the combos
									// are discarded below and only their indices carry over.
									combo1 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, i + 1))).SelectedIndex;
									combo2 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, i + 1))).SelectedIndex;
									combo3 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, i + 1))).SelectedIndex;
									
									this.lstSelectedVideoCodec.RemoveEmbeddedControl((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, i + 1)));
									this.lstSelectedVideoCodec.RemoveEmbeddedControl((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, i + 1)));
									this.lstSelectedVideoCodec.RemoveEmbeddedControl((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, i + 1)));
								}
								
								// The combos for this row are recreated even when none were found
								// at i + 1. In that case combo1 to combo3 keep the values from the
								// previous pass, or 0.
								this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreatePictureSizeCombo(int.Parse(item.Id)), 2, i);
								this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateFrameRateCombo(), 3, i);
								this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateTargetRateCombo(), 4, i);
								
								((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, i))).SelectedIndex = combo1;
								((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, i))).SelectedIndex = combo2;
								((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, i))).SelectedIndex = combo3;
								#endregion
							}
						}
					}
					catch(Exception ex)
					{
						// Failures here are written to the debug log only. The user sees no
						// message.
						weltedex.debug.DebugView.Debug.println(ex.ToString());
					}
				} //end of while
			}
			else 
			{
				MessageBox.Show(this, "Select video codec.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		
		/// <summary>
		/// Swaps the selected row with the one above it. Embedded combos stay tied to row indices,
		/// so both rows' combos are recreated for the swapped codecs and their selections are
		/// exchanged. The early return makes the Count &gt; 0 test below always true.
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.lstSelectedVideoCodec.SelectedItems.Count == 0) return;
				// MultiSelect is false, so this is the only selected row.
				int nSelectIndex = this.lstSelectedVideoCodec.SelectedItems[0].Index;

				// Row 0 has nothing above it, so pressing up on it does nothing.
				if (this.lstSelectedVideoCodec.SelectedItems.Count > 0 && nSelectIndex != 0)
				{
					weltedex.share.MnmItem source = (weltedex.share.MnmItem)this.lstSelectedVideoCodec.Items[nSelectIndex];
					string[] strs = new string[5];
					strs[1]		= ((weltedex.share.MnmItem)source).SubItems[1].Text;
					weltedex.share.MnmItem newItem = new weltedex.share.MnmItem(strs, 0, null);
					// The replacement items carry their codec Id, so a later save writes each
					// codec's id with its own name.
					newItem.Id = source.Id;
						
					weltedex.share.MnmItem target = (weltedex.share.MnmItem)this.lstSelectedVideoCodec.Items[nSelectIndex - 1];
					strs[1]		= ((weltedex.share.MnmItem)target).SubItems[1].Text;
					weltedex.share.MnmItem oldItem = new weltedex.share.MnmItem(strs, 0, null);
					oldItem.Id = target.Id;

					// All six selections are read before any combo is removed. Example: row 0 is
					// H.263 at size index 2 ("4CIF") and row 1 is H.264 at size index 3 ("SIF").
					// Moving row 1 up leaves H.264 with SIF in row 0 and H.263 with 4CIF in row 1.
					int nSourceCombo1 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex))).SelectedIndex;
					int nTargetCombo1 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex - 1))).SelectedIndex;
					
					int nSourceCombo2 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex))).SelectedIndex;
					int nTargetCombo2 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex - 1))).SelectedIndex;
					
					int nSourceCombo3 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex))).SelectedIndex;
					int nTargetCombo3 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex - 1))).SelectedIndex;

					// The replacement rows are new items, so the ListView selection on the moved
					// row is not carried over.
					this.lstSelectedVideoCodec.Items[nSelectIndex] = oldItem;
					this.lstSelectedVideoCodec.Items[nSelectIndex - 1] = newItem;

					// Removal looks each combo up by its cell, so it has to happen before the new
					// combos are embedded at the same cells.
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex - 1));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex - 1));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex - 1));
					
					// Each new picture-size combo must be built from the codec now in that row
					// (oldItem goes down, newItem goes up). Otherwise the swapped SelectedIndex
					// would point into the wrong size list.
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreatePictureSizeCombo(int.Parse(oldItem.Id)), 2, nSelectIndex);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateFrameRateCombo(), 3, nSelectIndex);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateTargetRateCombo(), 4, nSelectIndex);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreatePictureSizeCombo(int.Parse(newItem.Id)), 2, nSelectIndex - 1);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateFrameRateCombo(), 3, nSelectIndex - 1);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateTargetRateCombo(), 4, nSelectIndex - 1);

					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex))).SelectedIndex		= nTargetCombo1;
					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex - 1))).SelectedIndex	= nSourceCombo1;

					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex))).SelectedIndex		= nTargetCombo2;
					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex - 1))).SelectedIndex	= nSourceCombo2;

					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex))).SelectedIndex		= nTargetCombo3;
					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex - 1))).SelectedIndex	= nSourceCombo3;
				}
			}
			catch(Exception ex)
			{
				// A failure in the middle of a swap is only logged, and the rows stay as far as
				// they got.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Mirror of btnUp_Click with the row below. The last row cannot move down.
		/// </summary>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.lstSelectedVideoCodec.SelectedItems.Count == 0) return;
				// MultiSelect is false, so this is the only selected row.
				int nSelectIndex = this.lstSelectedVideoCodec.SelectedItems[0].Index;

				// The row must have one below it. With 3 rows, index 2 fails because 2 > 2 is
				// false.
				if (this.lstSelectedVideoCodec.SelectedItems.Count > 0 && this.lstSelectedVideoCodec.Items.Count - 1 > nSelectIndex)
				{
					weltedex.share.MnmItem source = (weltedex.share.MnmItem)this.lstSelectedVideoCodec.Items[nSelectIndex];
					string[] strs = new string[5];
					strs[1]		= ((weltedex.share.MnmItem)source).SubItems[1].Text;
					weltedex.share.MnmItem newItem = new weltedex.share.MnmItem(strs, 0, null);
					// The Id travels with the display name, as in btnUp_Click.
					newItem.Id = source.Id;

					weltedex.share.MnmItem target = (weltedex.share.MnmItem)this.lstSelectedVideoCodec.Items[nSelectIndex + 1];
					// Array.Initialize does nothing for a string[]; strs[1] is simply overwritten.
					strs.Initialize();
					strs[1]		= ((weltedex.share.MnmItem)target).SubItems[1].Text;
					weltedex.share.MnmItem oldItem = new weltedex.share.MnmItem(strs, 0, null);
					oldItem.Id = target.Id;
					
					ComboBox sourceCombo1 = (ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex));
					ComboBox sourceCombo2 = (ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex));
					ComboBox sourceCombo3 = (ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex));

					ComboBox targetCombo1 = (ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex + 1));
					ComboBox targetCombo2 = (ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex + 1));
					ComboBox targetCombo3 = (ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex + 1));

					// Read before the removals below, which discard these combos.
					int nSourceCombo1 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex))).SelectedIndex;
					int nTargetCombo1 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex + 1))).SelectedIndex;
					
					int nSourceCombo2 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex))).SelectedIndex;
					int nTargetCombo2 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex + 1))).SelectedIndex;
					
					int nSourceCombo3 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex))).SelectedIndex;
					int nTargetCombo3 = ((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex + 1))).SelectedIndex;

					// The two rows are exchanged by replacing each item with a new one that
					// carries the other row's name and Id.
					this.lstSelectedVideoCodec.Items[nSelectIndex] = oldItem;
					this.lstSelectedVideoCodec.Items[nSelectIndex + 1] = newItem;

					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex + 1));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex + 1));
					this.lstSelectedVideoCodec.RemoveEmbeddedControl(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex + 1));
					
					// Each picture-size combo is rebuilt for the codec now in its row, so the
					// exchanged index falls in the right list.
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreatePictureSizeCombo(int.Parse(oldItem.Id)), 2, nSelectIndex);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateFrameRateCombo(), 3, nSelectIndex);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateTargetRateCombo(), 4, nSelectIndex);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreatePictureSizeCombo(int.Parse(newItem.Id)), 2, nSelectIndex + 1);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateFrameRateCombo(), 3, nSelectIndex + 1);
					this.lstSelectedVideoCodec.AddEmbeddedControl(this.CreateTargetRateCombo(), 4, nSelectIndex + 1);

					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex))).SelectedIndex		= nTargetCombo1;
					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, nSelectIndex + 1))).SelectedIndex	= nSourceCombo1;

					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex))).SelectedIndex		= nTargetCombo2;
					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, nSelectIndex + 1))).SelectedIndex	= nSourceCombo2;

					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex))).SelectedIndex		= nTargetCombo3;
					((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, nSelectIndex + 1))).SelectedIndex	= nSourceCombo3;
				}
			}
			catch(Exception ex)
			{
				// A failure in the middle of a swap is only logged, and the rows stay as far as
				// they got.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Requires a class name and at least one codec. The directory name check runs only when
		/// the name differs from the one loaded, so that saving unchanged does not find the entry
		/// itself.
		/// </summary>
		private bool IsValidateInputField()
		{
			// Only an empty name is rejected here, so a name of spaces passes this check.
			if(this.tbClassName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to codec class name.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbClassName.Focus();
				return false;
			}
			// At least one preference row is required, so confatPartyInfo is never saved empty.
			if(this.lstSelectedVideoCodec.Items.Count == 0)
			{
				MessageBox.Show(this, "Please select to video codec.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Example: editing entry "A" and saving it as "A" skips the lookup, while renaming it
			// to "B" checks "B". When adding, the old name is empty, so the check always runs.
			if(m_sOldName.CompareTo(this.tbClassName.Text) != 0)
			{
				// Searches PATH_VIDEO_CCLASS by the cn attribute for the entered name.
				if(weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.PATH_VIDEO_CCLASS, "cn", this.tbClassName.Text))
				{
					MessageBox.Show(this, "Already exist same name '" + this.tbClassName.Text + "'.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbClassName.Focus();
					return false;
				}
			}

			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A failed validation has already shown its warning and leaves the dialog open.
				if(IsValidateInputField())
				{
					// When no input control changed, the dialog closes without writing anything.
					if(!weltedex.comm.Common.isChangedControl(this))
					{ 
						this.Close();		// Ok버튼을 눌랐지만 입력 Control중 변경된 것이 없다면... 체크 중지... 
						return; 
					}

					// Maps attribute names to CAttribute values. The same table feeds
					// createCommonEntry on add and setPropertyMultiValue on modify.
					Hashtable	tAttrs		= new Hashtable();

					// 1. attribute cn 에 설정
					tAttrs.Add("cn", new weltedex.ldap.CAttribute("cn", this.tbClassName.Text, true));

					// 2. attribute description 에 설정
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.tbDescription))
					{
						// Whether description is written at all is decided by isUpdateAttribute,
						// from the mode and the text box.
						if(this.tbDescription.Text.Length > 0)
						{
							tAttrs.Add("description", new weltedex.ldap.CAttribute("description", this.tbDescription.Text, false));
						}
						else 
						{
							// An emptied description is deleted from the entry only when
							// modifying; when adding, the attribute is simply left out.
							if(m_oContentType == weltedex.comm.ContentType.ctModify)
							{
								tAttrs.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
							}
						}
					}

					// 3. 친화코덱정보를 attribute confatPartyInfo 에 설정
					StringBuilder	sbAttr = new StringBuilder();
					// Builds confatPartyInfo as one segment per selected row in list order, joined
					// by '/', each
					// "video.codec=<id>&video.picture.size=<id>&video.frame.rate=<id>&video.target.rate=<id>".
					// Two rows give e.g.
					// "video.codec=3&video.picture.size=0&video.frame.rate=30&video.target.rate=8/video.codec=2&...".
					// The row order is the stored preference order, and the constructor parses
					// this same format back.
					for(int i = 0; i < this.lstSelectedVideoCodec.Items.Count; i++)
					{
						// Rows are read in list order, so moving a row up or down changes the
						// stored preference order.
						weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.lstSelectedVideoCodec.Items[i];
						// The '/' goes only between segments, so there is no leading or trailing
						// separator.
						if(i > 0) { sbAttr.Append("/"); }

						sbAttr.Append("video.codec");
						sbAttr.Append("=");
						// The catalogue Id, for example 3 for H.264, which the path constructor
						// matches when it reads the entry back.
						sbAttr.Append(item.Id);
						sbAttr.Append("&");

						sbAttr.Append("video.picture.size");
						sbAttr.Append("=");
						// Stores the ListObject id, not the combo index or text. For picture size
						// the ids are not positional: with codec 3, "SIF (352*240)" is index 3 but
						// id 6.
						sbAttr.Append(((weltedex.share.ListObject)((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(2, i))).SelectedItem).GetId());
						sbAttr.Append("&");

						sbAttr.Append("video.frame.rate");
						sbAttr.Append("=");
						// The frame-rate id is the fps number itself, for example 30.
						sbAttr.Append(((weltedex.share.ListObject)((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(3, i))).SelectedItem).GetId());
						sbAttr.Append("&");

						sbAttr.Append("video.target.rate");
						sbAttr.Append("=");
						// The target-rate id is in units of 64K, for example 8 for 512K.
						sbAttr.Append(((weltedex.share.ListObject)((ComboBox)(this.lstSelectedVideoCodec.GetEmbeddedControl(4, i))).SelectedItem).GetId());
					}
					// confatPartyInfo is included on every save, whether adding or modifying, even
					// if only the name changed.
					tAttrs.Add("confatPartyInfo", new weltedex.ldap.CAttribute("confatPartyInfo", sbAttr.ToString(), false));

					// When adding, a new cmatTag value is taken from the directory and used as the
					// entry's key. A row is then appended to the parent list, numbered by its
					// current count plus one.
					if(this.m_oContentType == weltedex.comm.ContentType.ctAdd)
					{
						// The tag returned here becomes both the cmatTag attribute and the key
						// value passed to createCommonEntry.
						m_sTag = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.getUid(weltedex.comm.Common.PATH_VIDEO_CCLASS, "(objectClass=cmocCClass)", "cmatTag");
						tAttrs.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", m_sTag, true));

						// The returned entry object is attached to the new parent row.
						weltedex.ldap.CLdapEntry newObj = ((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(weltedex.comm.Common.PATH_VIDEO_CCLASS, "cmatTag", m_sTag, "cmocCClass", tAttrs);
						string[] strs = new string[3];
						// The number shown is the parent list's count plus one. For example, a
						// list with 4 rows gives "5".
						strs[0] = (this.m_oFrame.GetLvControl().Items.Count + 1).ToString();
						strs[1] = this.tbClassName.Text;
						strs[2] = this.tbDescription.Text;

						m_oFrame.GetLvControl().Items.Add(new weltedex.share.MnmItem(strs, newObj));
					}
					else 
					{
						((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sCurrentPath, tAttrs);

						// Assumes the edited entry is still the parent list's selected item. Its
						// visible columns are updated in place.
						weltedex.share.MnmItem item = (weltedex.share.MnmItem)this.m_oFrame.GetLvControl().SelectedItems[0];
						item.SubItems[1].Text = this.tbClassName.Text;
						item.SubItems[2].Text = this.tbDescription.Text;
					}
					// Runs after both add and modify, so the container's last-modified mark moves
					// with every save.
					weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)(m_oServerNode.DS)).Ldap, weltedex.comm.Common.PATH_VIDEO_CCLASS);

					// The dialog closes only after a successful save.
					this.Close();
				}
			}
			catch(Exception ex)
			{
				// On any failure the dialog stays open, the error is shown, and the console's
				// timeout handling is called with the message.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
		
		/// <summary>
		/// The Cancel button is also the form's CancelButton, so Escape ends here too and nothing
		/// is written.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
