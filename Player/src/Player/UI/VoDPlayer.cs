/*
 * Runs a borderless, bitmap-skinned player window that opens .pma files through a VoDPlayerChannel
 * and hosts screen, mode tool, file info, detail search and play time controls that all share that
 * channel. Main builds the form, and the constructors register it as the static instance, build
 * the buttons, load the skin bitmaps, the context menu and the channel, then create the panels.
 * The file constructor also starts playback. With no border, the form's own mouse handlers move it
 * by the title strip and resize it by the edge bands, through a shadow form that a background
 * thread repositions from the shared formRect while isMouseDown stays true. Full screen moves the
 * video screen into a second, maximized form and back.
 */
using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using Player.Channel;
using Player.UI;
using Player.Resources;

namespace Player.UI
{
	/// <summary>
	/// VoDPlayer에 대한 요약 설명입니다.
	/// </summary>
	public class VoDPlayer : System.Windows.Forms.Form
	{
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created in initialize and handed to every panel built in generateScreenComponents; the
		/// menu, snapshot, visibility, Stop and Dispose paths test it for null before use.
		/// </summary>
		private VoDPlayerChannel channel = null;
		private VoDPlayerScreen vodPlayerScreen = null;
		private VoDPlayerModeToolPanel vodPlayerModeToolPanel = null;
		private VoDPlayerDetailSearch vodPlayerDetailSearch = null;
		private VoDPlayerFileInfoPanel vodPlayerFileInfoPanel = null;
		private PlayTimeLabel playTimeLabel = null;

		private ModeButton closeButton = null;
		private ModeButton closeButton2 = null;
		private ModeButton minimizeButton = null;
		private ModeButton maximizeButton = null;
		private ModeButton snapshotButton = null;
		private Label viewInfoRegion = null;

		// BackGround Image
		private int top = 29;
		/// <summary>
		/// region is the width in pixels of the edge bands that start a resize and the inset of the
		/// title strip, whose height is top; with region 10 and top 29 a press at y 5 resizes, and
		/// one at y 20 away from the side bands moves the window.
		/// </summary>
		private int region = 10;
		/// <summary>
		/// Width reserved for the right-hand info column; resizeComponents and getMinimizeSize add
		/// it only when hideInfo is false, and the resize, paint and region code use the same 286
		/// as a literal.
		/// </summary>
		private int rightSize = 286;
		/// <summary>
		/// Selects the layout: true collapses the right column to width 0, false gives it rightSize
		/// pixels.
		/// </summary>
		private bool hideInfo = true;
		private Bitmap leftTop = null;
		private Bitmap rightTop = null;
		private Bitmap midTop = null;
		private Bitmap midTopBg = null;
		private Bitmap leftMode = null;
		private Bitmap rightMode = null;
		private Bitmap midModeBg = null;
		private Bitmap leftBar = null;
		private Bitmap rightBar = null;
		private Bitmap infoBg = null;
		private Bitmap panelMid = null;
		private Bitmap searchBg = null;

		// resizing
		private Form1 shadowForm = null;
		/// <summary>
		/// Target bounds for the shadow outline; the UI thread writes it on mouse moves and the
		/// formResizing thread reads, clamps and applies it every 50 ms.
		/// </summary>
		private System.Drawing.Rectangle formRect;
		private bool resizing = false;
		private bool maximized = false;
		private bool hiding = false;
		/// <summary>
		/// Edge hit code set on hover by resizeMouseMove: 0 to 3 are the top-left, top-right,
		/// bottom-left and bottom-right corners, 4 top, 5 left, 6 right, 7 bottom, and -1 none. It
		/// stays fixed through a drag because hover classification stops while isMouseDown is true.
		/// </summary>
		private int type = -1;

		// static
		private static VoDPlayer vodPlayer = null;

		// FullScreen
		private Form1 form1 = null;
		/// <summary>
		/// True while vodPlayerScreen is hosted in form1; while it is true, moveMouseDown and
		/// resizeMouseDown do not arm a drag.
		/// </summary>
		public bool FullScreen = false;
		private ContextMenu menu;
		private MenuItem miFileOpen;
		private MenuItem miFileClose;
		private MenuItem miExit;
		private MenuItem miFullScreen;
		private MenuItem miWindowed;

		/// <summary>
		/// Static so that the static showToolTip and hideToolTip can reach it without an instance.
		/// </summary>
		public static HideForm tipForm = new HideForm();

		// BorderLess Moving Form
		private bool moving = false;
		private Size formSize;
		private Point formLocation;

		private Cursor currentCursor;
		private bool isMouseDown = false;
		/// <summary>
		/// mousePosX and mousePosY keep the press position, so a move or release at that same point
		/// counts as a click without a drag.
		/// </summary>
		private int mousePosX;
		private int mousePosY;
		/// <summary>
		/// posX and posY are the drag anchor in the coordinates of the control that got the press;
		/// moves compute offsets from it, and release writes -1 or 0.
		/// </summary>
		private int posX = 0;
		private int posY = 0;
		/// <summary>
		/// Becomes true once a move drag has started the shadow thread, so later moves only update
		/// formRect instead of starting another thread.
		/// </summary>
		private bool isStartThread = false;

		// Restore
		private int x = 0;
		/// <summary>
		/// x, y, width and height save vodPlayerScreen's windowed bounds when it goes full screen,
		/// so hideWindowSize can put it back in the same place.
		/// </summary>
		private int y = 0;
		private int width = 0;
		private int height = 0;

		public VoDPlayer()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			Control.CheckForIllegalCrossThreadCalls = false;
			// The static instance is set before initialize because initialize calls showToolTip,
			// which reads vodPlayer.ClientRectangle; disabling cross-thread checks lets the
			// formResizing thread set shadowForm's bounds directly.
			setInstance( this );
			InitializeComponent();

			// Initialize Player
			this.initialize();
		}

		public VoDPlayer( string fileName ) 
		{
			Control.CheckForIllegalCrossThreadCalls = false;
			setInstance( this );
			InitializeComponent();
			this.initialize();
			vodPlayerModeToolPanel.pressStartButton();
			// The file-reading thread hands its updates to the window, so the window exists before it starts.
			this.CreateHandle();
			this.Start( fileName );
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The form is hidden and the channel finished before components and the base form are
			// disposed; OnExit reaches this path through Dispose().
			this.Hide();
			if ( channel != null )
			{
				channel.finishWork();
			}
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public static void setInstance( VoDPlayer player )
		{
			// A later construction replaces the instance, and showToolTip reads whichever instance
			// was set last.
			vodPlayer = player;
		}

		public static VoDPlayer getInstance()
		{
			return vodPlayer;
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.shadowForm = new Form1();
			this.snapshotButton = new ModeButton();
			this.closeButton = new ModeButton();
			this.closeButton2 = new ModeButton();
			this.minimizeButton = new ModeButton();
			this.maximizeButton = new ModeButton();
			this.viewInfoRegion = new Label();
			this.SuspendLayout();
			// 
			// shadowForm
			// 
			this.shadowForm.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.shadowForm.BackColor = System.Drawing.Color.Black;
			this.shadowForm.ClientSize = new System.Drawing.Size(300, 300);
			this.shadowForm.ControlBox = false;
			this.shadowForm.ForeColor = System.Drawing.Color.Red;
			this.shadowForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.shadowForm.Location = new System.Drawing.Point(13, 13);
			this.shadowForm.Name = "shadowForm";
			this.shadowForm.ShowInTaskbar = false;
			this.shadowForm.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.shadowForm.Text = "Form1";
			this.shadowForm.TopMost = true;
			this.shadowForm.TransparencyKey = System.Drawing.Color.Black;
			this.shadowForm.Visible = false;
			// 
			// snapshotButton
			// 
			this.snapshotButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.snapshotButton.Location = new System.Drawing.Point(0, 0);
			this.snapshotButton.Name = "snapshotButton";
			this.snapshotButton.Size = new System.Drawing.Size(18, 18);
			this.snapshotButton.TabIndex = 0;
			this.snapshotButton.Tag = "Snapshot";
			this.snapshotButton.Click += new System.EventHandler(this.snapshotButton_Click);
			this.snapshotButton.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
			this.snapshotButton.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
			// 
			// closeButton
			// 
			this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.closeButton.Location = new System.Drawing.Point(0, 0);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(18, 18);
			this.closeButton.TabIndex = 2;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			this.closeButton.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
			this.closeButton.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
			// 
			// closeButton2
			// 
			this.closeButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.closeButton2.Location = new System.Drawing.Point(0, 0);
			this.closeButton2.Name = "closeButton2";
			this.closeButton2.Size = new System.Drawing.Size(18, 18);
			this.closeButton2.TabIndex = 3;
			this.closeButton2.Click += new System.EventHandler(this.arrowButton_Click);
			this.closeButton2.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
			this.closeButton2.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
			// 
			// minimizeButton
			// 
			this.minimizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.minimizeButton.Location = new System.Drawing.Point(0, 0);
			this.minimizeButton.Name = "minimizeButton";
			this.minimizeButton.Size = new System.Drawing.Size(18, 18);
			this.minimizeButton.TabIndex = 5;
			this.minimizeButton.Click += new System.EventHandler(this.minimizeButton_Click);
			this.minimizeButton.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
			this.minimizeButton.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
			// 
			// maximizeButton
			// 
			this.maximizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.maximizeButton.Location = new System.Drawing.Point(0, 0);
			this.maximizeButton.Name = "maximizeButton";
			this.maximizeButton.Size = new System.Drawing.Size(18, 18);
			this.maximizeButton.TabIndex = 4;
			this.maximizeButton.Click += new System.EventHandler(this.maximizeButton_Click);
			this.maximizeButton.MouseEnter += new System.EventHandler(this.buttonMouseEnter);
			this.maximizeButton.MouseLeave += new System.EventHandler(this.buttonMouseLeave);
			// 
			// viewInfoRegion
			// 
			this.viewInfoRegion.Location = new System.Drawing.Point(0, 0);
			this.viewInfoRegion.Name = "viewInfoRegion";
			this.viewInfoRegion.Size = new System.Drawing.Size(6, 9);
			this.viewInfoRegion.TabIndex = 6;
			this.viewInfoRegion.Click += new System.EventHandler(this.arrowButton_Click);
			// 
			// VoDPlayer
			// 
			this.VisibleChanged += new System.EventHandler(this.VoDPlayer_VisibleChanged);
			this.Icon = FormResources.FormIcon;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(458, 452);
			this.Controls.Add(this.viewInfoRegion);
			this.Controls.Add(this.snapshotButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.closeButton2);
			this.Controls.Add(this.maximizeButton);
			this.Controls.Add(this.minimizeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "VoDPlayer";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Player";
			this.Resize += new System.EventHandler(this.VoDPlayer_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VoDPlayer_MouseDown);
			this.DoubleClick += new System.EventHandler(this.VoDPlayer_DoubleClick);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VoDPlayer_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.VoDPlayer_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.VoDPlayer_MouseMove);
			this.MouseLeave += new System.EventHandler(this.VoDPlayer_MouseLeave);
			this.ResumeLayout(false);

		}
		#endregion

		public void initialize()
		{
			// Runs the tooltip code once before the form is shown; both calls need vodPlayer to be
			// set already.
			showToolTip("");
			hideToolTip();

			// Host form for full screen; double-clicking it returns to windowed mode, and its
			// resize handler keeps the moved screen filling it.
			form1 = new Form1();
			form1.Hide();
			form1.BackColor = Color.Black;
			form1.DoubleClick += new System.EventHandler(this.form1_DoubleClick);
			form1.Resize += new System.EventHandler(this.form1_Resize);

			snapshotButton.setNormalImage( PlayerResources.SnapshotNormal );
			snapshotButton.setHoverImage( PlayerResources.SnapshotHover );
			snapshotButton.setClickImage( PlayerResources.SnapshotClick );

			closeButton.setNormalImage( PlayerResources.CloseNormal );
			closeButton.setHoverImage( PlayerResources.CloseHover );
			closeButton.setClickImage( PlayerResources.CloseClick );

			closeButton2.setNormalImage( PlayerResources.CloseNormal );
			closeButton2.setHoverImage( PlayerResources.CloseHover );
			closeButton2.setClickImage( PlayerResources.CloseClick );

			minimizeButton.setNormalImage( PlayerResources.MinNormal );
			minimizeButton.setHoverImage( PlayerResources.MinHover );
			minimizeButton.setClickImage( PlayerResources.MinClick );

			maximizeButton.setNormalImage( PlayerResources.MaxNormal );
			maximizeButton.setHoverImage( PlayerResources.MaxHover );
			maximizeButton.setClickImage( PlayerResources.MaxClick );

			viewInfoRegion.BackgroundImage = PlayerResources.ViewInfoBg;

			// Kept in fields because VoDPlayer_Paint draws them on every repaint and createRegion
			// samples leftTop for its key colour.
			this.leftTop = PlayerResources.LeftTop;
			this.rightTop = PlayerResources.RightTop;
			this.midTop = PlayerResources.MidTop;
			this.midTopBg = PlayerResources.MidTopBg;

			this.leftMode = PlayerResources.LeftMode;
			this.rightMode = PlayerResources.RightMode;
			this.midModeBg = PlayerResources.MidModeBg;

			this.leftBar = PlayerResources.LeftBar;
			this.rightBar = PlayerResources.RightBar;

			this.infoBg = PlayerResources.InfoBg;
			this.panelMid = PlayerResources.PanelMid;
			this.searchBg = PlayerResources.SearchBg;

			// FullScreen
			menu = new ContextMenu();
			// menu_Popup sets the items' enabled state from the channel each time the menu opens;
			// showWindowSize also assigns this menu to form1.
			menu.Popup += new System.EventHandler(this.menu_Popup);
			this.ContextMenu = menu;
			initMenu();
			
			// The channel must exist before generateScreenComponents, because every panel is
			// constructed with it.
			this.channel = new VoDPlayerChannel( this );
			this.channel.setType( ChannelType.TYPE_VOD );
			this.generateScreenComponents();
		}

		/// <summary>
		/// PMA 파일을 열어 재생을 시작한다.
		/// 재생 중인 스트림은 먼저 정지한다.
		/// </summary>
		/// <param name="fileName">process File</param>
		public void Start( string fileName )
		{
			// Check File 
		    if( !File.Exists( fileName ) )
			{
				// A missing file shows a message and leaves the current stream alone, since Stop
				// is reached only after this check.
				MessageBox.Show ("파일을 찾을 수 없습니다.");
				return;
			}

			try
			{
				// Stop first ends a running stream, then doWork opens the new file; an exception
				// from either call is written to the trace and not passed on, so callers see no
				// error.
				Stop();
				this.channel.doWork( fileName );
			}
			catch( Exception e )
			{
				Trace.WriteLine( e.ToString() );
			}
		}

		/// <summary>
		/// 정지 한경우
		/// channel 을 정지 시킨다.
		/// 
		/// </summary>
		public void Stop()
		{
			// Does nothing unless the channel exists and reports getEnabled true.
			if( channel != null && channel.getEnabled() )
			{
				channel.stopVoDStream();
			}
		}

		/// <summary>
		/// FullScreen 변경시 이용
		/// </summary>
		public void generateScreenComponents()
		{
			try
			{
				this.playTimeLabel = new PlayTimeLabel();
				this.vodPlayerScreen = new VoDPlayerScreen( channel, this );
				this.vodPlayerFileInfoPanel = new VoDPlayerFileInfoPanel( channel );
				this.vodPlayerModeToolPanel = new VoDPlayerModeToolPanel( channel, this );
				// Detail search receives the mode tool panel, so the tool panel has to be created
				// first.
				this.vodPlayerDetailSearch = new VoDPlayerDetailSearch( channel, this.vodPlayerModeToolPanel );
				
				this.vodPlayerScreen.SuspendLayout();
				this.vodPlayerModeToolPanel.SuspendLayout();
				this.vodPlayerDetailSearch.SuspendLayout();
				this.vodPlayerFileInfoPanel.SuspendLayout();
				this.SuspendLayout();

				//
				// BorderLess
				//
				this.vodPlayerScreen.MouseDown += new MouseEventHandler(this.moveMouseDown);
				// The screen's mouse events feed the move handlers, so dragging on the video moves
				// the window; their coordinates are relative to the screen, which works because
				// only differences from the press point are used.
				this.vodPlayerScreen.MouseMove += new MouseEventHandler(this.moveMouseMove);
				this.vodPlayerScreen.MouseUp += new MouseEventHandler(this.moveMouseUp);

				//
				// this
				//
				this.Controls.Add(this.playTimeLabel);
				// Controls added later sit behind earlier ones in WinForms z-order, so the screen,
				// added last, lies beneath the panels, the label and the buttons added in
				// InitializeComponent.
				this.Controls.Add(this.vodPlayerFileInfoPanel);
				this.Controls.Add(this.vodPlayerDetailSearch);
				this.Controls.Add(this.vodPlayerModeToolPanel);
				this.Controls.Add(this.vodPlayerScreen);

				this.vodPlayerScreen.ResumeLayout(false);
				this.vodPlayerModeToolPanel.ResumeLayout(false);
				this.vodPlayerDetailSearch.ResumeLayout(false);
				this.vodPlayerFileInfoPanel.ResumeLayout(false);
				this.ResumeLayout(false);
			}
			catch( Exception e )
			{
				Trace.WriteLine( e.ToString() );

			}
		}

		private void VoDPlayer_Resize(object sender, System.EventArgs e)
		{
			// Set while the region and layout are rebuilt; resetWindowState returns early when it
			// sees this flag, so a maximize toggle requested during this handler is ignored.
			resizing = true;
			int rightwidth = 0;
			if ( hideInfo == true ) {
				rightwidth = 0;
			} else {
				rightwidth = 286;
			}
			// Reset Region
			createRegion( rightwidth );

			// SetBounds
			this.resizeComponents();

			this.Invalidate();
			resizing = false;
		}

		private void VoDPlayer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int rightwidth = 0;
			if ( hideInfo == true ) {
				rightwidth = 0;
			} else {
				rightwidth = 286;
			}
			// Left
			e.Graphics.DrawImage( leftBar,  
				0, 20,
				leftBar.Width, this.Height );
			// rightwidth moves the right edge of the skinned frame left by the info column width;
			// the right bar and the right top and mode pieces are anchored at Width - rightwidth.
			e.Graphics.DrawImage( rightBar , this.Width - rightwidth - rightBar.Width, 0,
				rightBar.Width, this.Height );

			// Top
			e.Graphics.DrawImage( leftTop, 0, 0, leftTop.Width, leftTop.Height );
			// The middle top background is stretched to fill the space between the left piece and
			// the frame's right edge; midModeBg is stretched the same way along the bottom.
			e.Graphics.DrawImage( midTopBg, leftTop.Width, 0, this.Width - rightwidth - leftTop.Width, midTopBg.Height );
			e.Graphics.DrawImage( rightTop, this.Width - rightwidth - rightTop.Width, 0, rightTop.Width, rightTop.Height  );
			// midTop is centred over the frame: with Width 458, rightwidth 0 and a 100 pixel
			// midTop, x = 229 - 50 = 179.
			e.Graphics.DrawImage( midTop, ( this.Width - rightwidth ) / 2 - midTop.Width / 2, 0, midTop.Width, midTop.Height );

			e.Graphics.DrawImage( leftMode, 0, this.Height - leftMode.Height, leftMode.Width, leftMode.Height );
			e.Graphics.DrawImage( midModeBg, leftMode.Width, this.Height - midModeBg.Height, this.Width - rightwidth - leftMode.Width, midModeBg.Height  );
			e.Graphics.DrawImage( rightMode, this.Width - rightwidth - rightMode.Width, this.Height - rightMode.Height, rightMode.Width, rightMode.Height );

			// right Component
			e.Graphics.DrawImage( infoBg, this.Width - rightwidth, 0, infoBg.Width, infoBg.Height );
			e.Graphics.DrawImage( panelMid, this.Width - rightwidth, infoBg.Height, panelMid.Width, this.Height - searchBg.Height + 30 );
			e.Graphics.DrawImage( searchBg, this.Width - rightwidth, this.Height - searchBg.Height , searchBg.Width, searchBg.Height );
		}

		private void VoDPlayer_DoubleClick(object sender, System.EventArgs e)
		{
			// The title strip is built in screen coordinates to match Cursor.Position; with region
			// 10 and top 29 it begins 10 pixels in from each side and covers rows 10 to 38.
			Rectangle rect = new Rectangle( this.PointToScreen( new Point( region, region ) ),
				new Size( this.Width - region * 2, top ) );
			
			Point pt = Cursor.Position;

			if( rect.Contains( pt.X, Cursor.Position.Y ) )
			{
				this.resetWindowState();
			}

			// Cleared so that no drag state survives the double click.
			this.isMouseDown = false;	
		}

		private void VoDPlayer_MouseDown(object sender, MouseEventArgs e)
		{
			// While the form is maximized, the mouse cannot move or resize it.
			if( maximized == true )
			{
				return;
			}

			// The title strip and the four edge bands do not overlap, so a press either moves the
			// form, resizes it, or, in the interior below the strip, does nothing here.
			Rectangle titleRect = new Rectangle(region , region, this.Width - region * 2, top );
			Rectangle rectT = new Rectangle( 0, 0, this.Width, region );
			Rectangle rectL = new Rectangle( 0, 0, region, this.Height );
			Rectangle rectR = new Rectangle( this.Width - region, 0, region, this.Height );
			Rectangle rectB = new Rectangle( 0 , this.Height - region, this.Width , region );
		
			if( titleRect.Contains( e.X, e.Y ) )
			{
				moving = true;
				moveMouseDown( sender, e );

			}
			else if( rectT.Contains( e.X, e.Y ) || rectL.Contains( e.X, e.Y ) 
				|| rectR.Contains( e.X, e.Y ) || rectB.Contains( e.X, e.Y ) )
			{
				moving = false;
				resizeMouseDown( sender, e );
			}
		}

		private void VoDPlayer_MouseMove(object sender, MouseEventArgs e)
		{
			if( maximized == true )
			{
				return;
			}

			// moving is set only by a press in the title strip, so every other move over the form
			// goes to resizeMouseMove, which also updates the hover cursor and type.
			if( moving )
			{
				moveMouseMove( sender, e );
			}
			else
			{
				resizeMouseMove( sender, e );
			}
		}

		private void VoDPlayer_MouseUp(object sender, MouseEventArgs e)
		{
			if( maximized == true )
			{
				return;
			}

			if( moving )
			{
				moveMouseUp( sender, e );
			}
			else
			{
				resizeMouseUp( sender, e ); 
			}

			// Once either handler has run, the cursor and all drag state are reset, and the -1
			// anchors mark that no drag is active.
			this.Cursor = Cursors.Default;
			
			this.type = -1;
			this.posX = -1;
			this.posY = -1;
			this.isMouseDown = false;
			this.moving = false;
		}

		private void VoDPlayer_MouseLeave(object sender, EventArgs e)
		{
			// Leaving the form clears the hover type and the drag flag; clearing isMouseDown also
			// ends a running formResizing loop.
			this.Cursor = Cursors.Default;
			
			this.type = -1;
			this.posX = -1;
			this.posY = -1;
			this.isMouseDown = false;
		}

		private void createRegion( int size )
		{
			// A form of 100 pixels or less in either direction keeps its previous region; the
			// stamps below reach up to 13 pixels in from each edge.
			if( this.Width <= 100 || this.Height <= 100 )
			{
				return;
			}

			// Only the pixels stamped below get colour c, the colour later passed to
			// BitmapToRegion.Convert with ColorKeyTransparent; every other pixel keeps the
			// transparent default of a new Bitmap.
			Bitmap regionImage = new Bitmap( this.Width, this.Height );

			// Sampled from leftTop at (1, 1), so the key colour comes from the skin image and not
			// from a fixed value.
			Color c = leftTop.GetPixel( 1, 1 );

			// Top-left corner: row 0 gets 12 pixels, row 1 gets 10, and so on down to single
			// pixels in rows 10 to 12, a staircase about 12 pixels across.
			for( int j = 0; j < 12 ; j++ )
				regionImage.SetPixel( j, 0, c ); 
			for( int j = 0; j < 10 ; j++ )
				regionImage.SetPixel( j, 1, c ); 
			for( int j = 0; j < 8 ; j++ )
				regionImage.SetPixel( j, 2, c ); 
			for( int j = 0; j < 6 ; j++ )
				regionImage.SetPixel( j, 3, c ); 
			for( int j = 0; j < 5 ; j++ )
				regionImage.SetPixel( j, 4, c ); 
			for( int j = 0; j < 4 ; j++ )
				regionImage.SetPixel( j, 5, c ); 
			for( int j = 0; j < 3 ; j++ )
				regionImage.SetPixel( j, 6, c ); 
			for( int j = 0; j < 3 ; j++ )
				regionImage.SetPixel( j, 7, c ); 
			for( int j = 0; j < 2 ; j++ )
				regionImage.SetPixel( j, 8, c ); 
			for( int j = 0; j < 2 ; j++ )
				regionImage.SetPixel( j, 9, c ); 

			regionImage.SetPixel( 0, 10, c );
			regionImage.SetPixel( 0, 11, c );
			regionImage.SetPixel( 0, 12, c );

			// The bottom-left corner mirrors the top-left staircase upward from the last row.
			regionImage.SetPixel( 0, this.Height - 13, c );
			regionImage.SetPixel( 0, this.Height - 12, c );
			regionImage.SetPixel( 0, this.Height - 11, c );

			for( int j = 0; j < 2 ; j++ )
				regionImage.SetPixel( j, this.Height - 10, c ); 
			for( int j = 0; j < 2 ; j++ )
				regionImage.SetPixel( j, this.Height - 9, c ); 
			for( int j = 0; j < 3 ; j++ )
				regionImage.SetPixel( j, this.Height - 8, c ); 
			for( int j = 0; j < 3 ; j++ )
				regionImage.SetPixel( j, this.Height - 7, c ); 
			for( int j = 0; j < 4 ; j++ )
				regionImage.SetPixel( j, this.Height - 6, c ); 
			for( int j = 0; j < 5 ; j++ )
				regionImage.SetPixel( j, this.Height - 5, c ); 
			for( int j = 0; j < 6 ; j++ )
				regionImage.SetPixel( j, this.Height - 4, c ); 
			for( int j = 0; j < 8 ; j++ )
				regionImage.SetPixel( j, this.Height - 3, c ); 
			for( int j = 0; j < 10 ; j++ )
				regionImage.SetPixel( j, this.Height - 2, c ); 
			for( int j = 0; j < 12 ; j++ )
				regionImage.SetPixel( j, this.Height - 1, c ); 

			// The right corners use the same steps measured back from Width; row 0 starts at Width
			// - 13, so it covers 13 pixels.
			for( int i = this.Width - 13; i < this.Width; i++ )
				regionImage.SetPixel( i, 0, c );
			for( int i = this.Width - 10; i < this.Width; i++ )
				regionImage.SetPixel( i, 1, c ); 
			for( int i = this.Width - 8; i < this.Width; i++ )
				regionImage.SetPixel( i, 2, c ); 
			for( int i = this.Width - 6; i < this.Width; i++ )
				regionImage.SetPixel( i, 3, c ); 
			for( int i = this.Width - 5; i < this.Width; i++ )
				regionImage.SetPixel( i, 4, c ); 
			for( int i = this.Width - 4; i < this.Width; i++ )
				regionImage.SetPixel( i, 5, c ); 
			for( int i = this.Width - 3; i < this.Width; i++ )
				regionImage.SetPixel( i, 6, c ); 
			for( int i = this.Width - 2; i < this.Width; i++ )
				regionImage.SetPixel( i, 7, c ); 
			for( int i = this.Width - 2; i < this.Width; i++ )
				regionImage.SetPixel( i, 8, c ); 

			regionImage.SetPixel( this.Width - 1 , 9, c );
			regionImage.SetPixel( this.Width - 1, 10, c );
			regionImage.SetPixel( this.Width - 1, 11, c );
			regionImage.SetPixel( this.Width - 1, 12, c );

			regionImage.SetPixel( this.Width - 1 , this.Height - 13, c );
			regionImage.SetPixel( this.Width - 1, this.Height - 12, c );
			regionImage.SetPixel( this.Width - 1, this.Height - 11, c );
			regionImage.SetPixel( this.Width - 1 , this.Height - 10, c );

			for( int i = this.Width - 2; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 9, c );
			for( int i = this.Width - 2; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 8, c ); 
			for( int i = this.Width - 3; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 7, c ); 
			for( int i = this.Width - 4; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 6, c ); 
			for( int i = this.Width - 5; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 5, c ); 
			for( int i = this.Width - 6; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 4, c ); 
			for( int i = this.Width - 8; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 3, c ); 
			for( int i = this.Width - 10; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 2, c ); 
			for( int i = this.Width - 13; i < this.Width; i++ )
				regionImage.SetPixel( i, this.Height - 1, c ); 

			// With the info column shown, notches are stamped on the top and bottom edges at the
			// seam x = Width - size; for Width 744 and size 286 the seam is at 458, and row 0 gets
			// pixels 445 to 468.
			if( size != 0 ) {
				int start = this.Width - size;
				for( int i = start - 13; i < start + 11 ; i++ )
					regionImage.SetPixel( i, 0, c );
				for( int i = start - 10; i < start + 9 ; i++ )
					regionImage.SetPixel( i, 1, c ); 
				for( int i = start - 8; i < start + 7 ; i++ )
					regionImage.SetPixel( i, 2, c ); 
				for( int i = start - 6; i < start + 5 ; i++ )
					regionImage.SetPixel( i, 3, c ); 
				for( int i = start - 5; i < start + 4 ; i++ )
					regionImage.SetPixel( i, 4, c ); 
				for( int i = start - 4; i < start + 3 ; i++ )
					regionImage.SetPixel( i, 5, c ); 
				for( int i = start - 3; i < start + 2 ; i++ )
					regionImage.SetPixel( i, 6, c ); 
				for( int i = start - 2 ; i < start + 2; i++ )
					regionImage.SetPixel( i, 7, c ); 
				for( int i = start - 2; i < start + 2; i++ )
					regionImage.SetPixel( i, 8, c ); 

				regionImage.SetPixel( start - 1  , 9, c );
				regionImage.SetPixel( start , 9, c );
				regionImage.SetPixel( start - 1, 10, c );
				regionImage.SetPixel( start - 1, 11, c );
				regionImage.SetPixel( start - 1, 12, c );

				for( int i = start - 13; i < start + 11 ; i++ )
					regionImage.SetPixel( i, this.Height - 1 , c );
				for( int i = start - 10; i < start + 9 ; i++ )
					regionImage.SetPixel( i, this.Height - 2 , c ); 
				for( int i = start - 8; i < start + 7 ; i++ )
					regionImage.SetPixel( i, this.Height - 3, c ); 
				for( int i = start - 6; i < start + 5 ; i++ )
					regionImage.SetPixel( i, this.Height - 4 , c ); 
				for( int i = start - 5; i < start + 4 ; i++ )
					regionImage.SetPixel( i, this.Height - 5, c ); 
				for( int i = start - 4; i < start + 3 ; i++ )
					regionImage.SetPixel( i, this.Height - 6, c ); 
				for( int i = start - 3; i < start + 2 ; i++ )
					regionImage.SetPixel( i, this.Height - 7, c ); 
				for( int i = start - 2 ; i < start + 2; i++ )
					regionImage.SetPixel( i, this.Height - 8, c ); 
				for( int i = start - 2; i < start + 1; i++ )
					regionImage.SetPixel( i, this.Height - 9, c ); 
				for( int i = start - 1; i < start + 1; i++ )
					regionImage.SetPixel( i, this.Height - 10, c ); 

				regionImage.SetPixel(  start -1 , this.Height - 11, c );
				regionImage.SetPixel( start - 1, this.Height - 12, c );
				regionImage.SetPixel( start - 1, this.Height - 13, c );
			}

			// The result replaces the form's Region on each resize larger than 100 by 100, so the
			// outline follows the current size.
			this.Region = BitmapToRegion.Convert( regionImage, c, TransparencyMode.ColorKeyTransparent );
		}

		public VoDPlayerChannel getVoDPlayerChannel()
		{
			return this.channel;
		}

		public void openFile()
		{
			// The dialog starts in the application folder with the .pma filter selected; only an
			// OK result reaches Start.
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.InitialDirectory = Application.StartupPath;
			dialog.Filter = "PMA Files(*.pma)|*.pma|All Files(*.*)|*.*";
			dialog.FilterIndex = 1;
			dialog.RestoreDirectory = true;
			dialog.ShowHelp = false;
			if(dialog.ShowDialog(this)==DialogResult.OK)
			{
				Trace.WriteLine( "[OpenFile Path] " + dialog.FileName );
				this.Start( dialog.FileName );
			}
		}

		/// <summary>
		/// 제목 표시
		/// </summary>
		/// <param name="title">제목</param>
		public void setTitle( string title )
		{
			this.Text = title;
		}

		/// <summary>
		/// 이전 현재 재생 시간
		/// </summary>
		public void setVoDPlayerLiveDuration( long time )
		{
			// Without a channel the time is dropped.
			if ( this.channel == null ) {
				return;
			}
			this.channel.setCurrentLiveTime( time );
		}

		/// <summary>
		/// Form 의 리사이즈 시 사용.
		/// </summary>
		protected void resizeComponents()
		{
			// Layout is computed from the frame's right edge at Width - size; for Width 458 with
			// the info column hidden, close lands at x 425, maximize at 406, minimize at 387 and
			// snapshot at 368, each one 18 pixel button plus 1 pixel left of the one before.
			int size = this.rightSize;
			int addHeight = 110;
			if ( hideInfo == true ) {
				 size = 0;
			}

			this.viewInfoRegion.SetBounds( this.Width - size - viewInfoRegion.Width - 6, top, viewInfoRegion.Width, this.Height - addHeight - top );

			this.closeButton.SetBounds( this.Width - size - 33, 7, this.closeButton.Width, this.closeButton.Height );

			this.maximizeButton.SetBounds( this.closeButton.Bounds.X - this.maximizeButton.Width - 1, this.closeButton.Bounds.Y,
				this.maximizeButton.Width, this.maximizeButton.Height );

			this.minimizeButton.SetBounds( this.maximizeButton.Bounds.X - this.minimizeButton.Width - 1, this.closeButton.Bounds.Y,
				this.minimizeButton.Width, this.minimizeButton.Height );

			this.snapshotButton.SetBounds( this.minimizeButton.Bounds.X - this.snapshotButton.Width - 1, this.closeButton.Bounds.Y,
				this.snapshotButton.Width, this.snapshotButton.Height );

			if( this.vodPlayerScreen != null )
			{
				// The screen fills the frame between 17 pixels on the left, 16 on the right, top
				// above and the 110 pixel bottom area; for a 458 by 452 form it is 425 by 313 at
				// (17, 29).
				this.vodPlayerScreen.SetBounds( 17, 29, this.Width - size - 16 - 17, this.Height - addHeight - top );
			}
			
			if( this.vodPlayerModeToolPanel != null )
			{
				// Placed 9 pixels under the screen using vodPlayerScreen.Bounds, so the screen has
				// to be laid out first; for the 458 by 452 case this gives (16, 351) and a size of
				// 427 by 90.
				this.vodPlayerModeToolPanel.SetBounds( this.region + 6, this.vodPlayerScreen.Bounds.Y + this.vodPlayerScreen.Height 
					+ 9 ,this.Width - size - region - region - 11, 109 - region - 9 );
			}

			if( this.vodPlayerDetailSearch != null )
			{
				// Detail search takes the bottom 166 pixels of the right column, less region on
				// its right and bottom.
				this.vodPlayerDetailSearch.SetBounds( this.Width - size, this.Height - 166 , size - region, 166 - region );
			}

			if( this.vodPlayerFileInfoPanel != null )
			{
				// Below a height of 430 the file info panel shrinks to Height - 54 - 166 so it
				// ends above detail search; from 430 up it stays 218 pixels tall.
				if( this.Height < 430 )
				{
					this.vodPlayerFileInfoPanel.SetBounds( this.Width - size + 18 + 105, 54, 140, this.Height - 54 - 166 );
				}
				else
				{
					this.vodPlayerFileInfoPanel.SetBounds( this.Width - size + 18 + 105, 54, 140, 218 );
				}
			}

			// closeButton2 and the play time label are placed relative to the right column's left
			// edge, Width - size.
			this.closeButton2.SetBounds( this.Width - size + 151 + 101, 6, this.closeButton2.Width, this.closeButton2.Height );

			if( this.playTimeLabel != null )
			{
				this.playTimeLabel.SetBounds( this.Width - size + 59, 34, 170 ,17);
			}
		}


		public VoDPlayerModeToolPanel getVoDPlayerModeToolPanel()
		{
			// Returns null when the tool panel is missing or hidden, so callers must check the
			// result.
			if( vodPlayerModeToolPanel == null )
			{
				return null;
			}

			if( vodPlayerModeToolPanel.Visible == false )
			{
				return null;
			}
			
			return vodPlayerModeToolPanel;
		}

		public VoDPlayerFileInfoPanel getVoDPlayerFileInfoPanel()
		{
			// Same rule as getVoDPlayerModeToolPanel: null when the panel is missing or hidden.
			if( vodPlayerFileInfoPanel == null )
			{
				return null;
			}

			if( vodPlayerFileInfoPanel.Visible == false )
			{
				return null;
			}
			
			return vodPlayerFileInfoPanel;
		}

		public PlayTimeLabel getPlayTimeLabel()
		{
			return playTimeLabel;
		}

		public VoDPlayerScreen getScreen()
		{
			return vodPlayerScreen;
		}

		private void closeButton_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void minimizeButton_Click(System.Object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}

		private void maximizeButton_Click(System.Object sender, System.EventArgs e)
		{
			this.resetWindowState();
		}

		private void resetWindowState()
		{
			// The toggle is ignored while ResizeRedraw is set or while a Resize handler is
			// running.
			if( this.ResizeRedraw == true )
			{
				return;
			}

			if( resizing == true )
			{
				return;
			}

			if( maximized == false )
			{
				// The current size and location are saved for the restore branch before the window
				// grows.
				this.formSize = this.Size;
				this.formLocation = this.Location;
				this.maximized = true;
				// Each pass overwrites the size, so the window ends at (0, 0) with the
				// working-area size of the last entry in Screen.AllScreens.
				foreach(System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens){
					this.Location = new Point( 0, 0 );
					this.Width = s.WorkingArea.Width;
					this.Height = s.WorkingArea.Height;
				}
			}
			else
			{
				// On restore the saved size is raised to the minimum: a saved 300 by 200 with
				// hideInfo true comes back as 370 by 350.
				Rectangle rect = this.getMinimizeSize();

				if( this.formSize.Width < rect.Width )
				{
					this.formSize.Width = rect.Width;
				}

				if( this.formSize.Height < rect.Height )
				{
					this.formSize.Height = rect.Height;
				}

				this.maximized = false;
				this.SetBounds( this.formLocation.X, this.formLocation.Y, this.formSize.Width, this.formSize.Height );
			}

			// Cleared so that a title double click that caused the toggle leaves no drag running.
			isMouseDown = false;
		}

		private void buttonMouseEnter( object sender, System.EventArgs e )
		{
			// Only the snapshot button shows a tooltip, whose text is its Tag; every button
			// switches to the hand cursor and saves the previous cursor for buttonMouseLeave.
			if( sender.Equals( snapshotButton ) )
			{
				showToolTip( (string) snapshotButton.Tag );
			}
			this.currentCursor = this.Cursor;
			this.Cursor = Cursors.Hand;
		}

		private void buttonMouseLeave( object sender, System.EventArgs e )
		{
			hideToolTip();

			this.Cursor = currentCursor;
		}

		private void arrowButton_Click(object sender, EventArgs e)
		{
		}

		private void moveMouseDown( object sender, MouseEventArgs e)
		{
			// A right-button press records nothing and arms no drag.
			if( e.Button.Equals( MouseButtons.Right ) )
			{
				return;
			}

			// The press point is always recorded, but the drag arms only in the normal window
			// state outside full screen; formRect then starts at the current bounds.
			this.mousePosX = e.X;
			this.mousePosY = e.Y;

			if( this.WindowState == FormWindowState.Normal
				&& FullScreen == false )
			{
				isMouseDown = true;
				posX = e.X;
				posY = e.Y;
				formRect = new Rectangle(this.Bounds.X, this.Bounds.Y, this.Width, this.Height);
			}
		}

		private void moveMouseMove( object sender , MouseEventArgs e )
		{
			if( isMouseDown == false )
			{
				return;
			}

			// A move event at the press point is ignored, so a plain click does not start the
			// shadow thread.
			if( mousePosX == e.X && mousePosY == e.Y )
			{
				return;
			}

			int xDiff = e.X - posX;
			int yDiff = e.Y - posY;

			// The first real move only sizes and shows the shadow and starts the thread; the
			// pointer offset is applied from the next move on.
			if( isStartThread == false )
			{
				isStartThread = true;
				formRect= new Rectangle(this.Bounds.X , this.Bounds.Y, this.Width, this.Height);
				formStartThread();
				return;
			}

			// The form stays still during the drag, so the pointer's offset from the anchor is the
			// whole drag distance: anchor (50, 15), pointer (80, 25) and bounds at (200, 100) give
			// formRect at (230, 110).
			formRect = new Rectangle(this.Bounds.X + xDiff, this.Bounds.Y + yDiff, this.Width, this.Height);

			shadowForm.Show();
		}

		private void moveMouseUp( object sender, MouseEventArgs e)
		{
			if( isMouseDown == false )
			{
				return;
			}

			// Clearing this first makes the formResizing loop end on its next check.
			isMouseDown = false;

			// A release at the press point hides the shadow and resets state without moving the
			// form.
			if( mousePosX == e.X && mousePosY == e.Y )
			{
				shadowForm.Hide();
				isStartThread = false;
				posX = 0;
				posY = 0;
				return;
			}

			int xDiff = e.X - posX;
			int yDiff = e.Y - posY;

			shadowForm.Hide();
			// The form moves by the offset of the release point from the anchor.
			this.SetBounds(this.Bounds.X + xDiff, this.Bounds.Y + yDiff, this.Width, this.Height );

			isStartThread = false;
			posX = 0;
			posY = 0;
		}

		private void resizeMouseDown( object sender, MouseEventArgs e)
		{
			// Only presses that are not right-button presses and happen outside full screen start
			// a resize; the edge type comes from the hover classification made before the press.
			if( e.Button.Equals( MouseButtons.Right ) || this.FullScreen == true )
			{
				return;
			}

			isMouseDown = true;
			mousePosX = e.X;
			mousePosY = e.Y;
			posX = e.X;
			posY = e.Y;
			// Unlike a move drag, the thread starts at once; the shadow stays hidden until
			// resizeMouseMove shows it.
			startThread();
		}

		private void resizeMouseMove( object sender, MouseEventArgs e)
		{
			if( this.maximized == true )
			{
				return;
			}

			if( isMouseDown == false )
			{
				// Corners are tested before single edges, so a point inside both a top and a side
				// band counts as a corner; with Width 458 and region 10, (452, 3) gives type 1 and
				// the NE-SW cursor.
				if( e.X < region && e.Y < region )
				{
					this.Cursor = Cursors.SizeNWSE;
					this.type = 0;
				}
				else if( e.X > Width - region && e.Y < region )
				{
					this.Cursor = Cursors.SizeNESW;
					this.type = 1;
				}
				else if( e.X < region && e.Y > Height - region )
				{
					this.Cursor = Cursors.SizeNESW;
					this.type = 2;
				}
				else if( e.X > Width - region && e.Y > Height - region )
				{
					this.Cursor = Cursors.SizeNWSE;
					this.type = 3;
				}
				else if( e.Y < region )
				{
					this.Cursor = Cursors.SizeNS;
					this.type = 4;
				}
				else if( e.X < region )
				{
					this.Cursor = Cursors.SizeWE;
					this.type = 5;
				}
				else if( e.X > Width - region )
				{
					this.Cursor = Cursors.SizeWE;
					this.type = 6;
				}
				else if( e.Y > Height - region )
				{
					this.Cursor = Cursors.SizeNS;
					this.type = 7;
				}
				else
				{
					// Outside the bands the cursor resets, but type keeps its last value until a
					// release or MouseLeave sets it to -1.
					this.Cursor = Cursors.Default;
				}

				return;
			}

			if( this.type == 0 )
			{
				// Each branch keeps the opposite edge fixed: dragging the top-left corner 20
				// pixels left and 10 up gives xDiff 20 and yDiff 10, so the rectangle moves by
				// (-20, -10) and grows by 20 by 10.
				int xDiff = posX - e.X;
				int yDiff = posY - e.Y;
				formRect = new Rectangle( new Point( this.Bounds.X - xDiff, this.Bounds.Y - yDiff ),
					new Size( this.Width + xDiff, this.Height + yDiff ) );
			}
			else if ( this.type == 1)
			{
				int xDiff = e.X - posX;
				int yDiff = posY - e.Y;
				formRect = new Rectangle( new Point( this.Bounds.X, this.Bounds.Y - yDiff ),
					new Size( this.Width + xDiff, this.Height + yDiff ) );
			}
			else if( this.type == 2 )
			{
				int xDiff = posX - e.X;
				int yDiff = e.Y - posY;
				formRect = new Rectangle( new Point( this.Bounds.X - xDiff, this.Bounds.Y ),
					new Size( this.Width + xDiff, this.Height + yDiff ) );
			}
			else if( this.type == 3 )
			{
				// For the bottom-right corner, the pointer position relative to the form is
				// already the new width and height.
				formRect = new Rectangle( new Point( this.Bounds.X , this.Bounds.Y ),
					new Size( e.X, e.Y ) );
			}
			else if( this.type == 4 )
			{
				int yDiff = posY - e.Y;
				formRect = new Rectangle( new Point( this.Bounds.X, this.Bounds.Y - yDiff ),
					new Size( this.Width, this.Height + yDiff ) );
			}
			else if( this.type == 5 )
			{
				int xDiff = posX - e.X;
				formRect = new Rectangle( new Point( this.Bounds.X - xDiff, this.Bounds.Y ),
					new Size( this.Width + xDiff, this.Height ) );
			}
			else if( this.type == 6 )
			{
				int xDiff = e.X - posX;
				formRect = new Rectangle( new Point( this.Bounds.X, this.Bounds.Y ),
					new Size( this.Width + xDiff, this.Height ) );
			}
			else if( this.type == 7 )
			{
				int yDiff = e.Y - posY;
				formRect = new Rectangle( new Point( this.Bounds.X, this.Bounds.Y ),
					new Size( this.Width, this.Height + yDiff ) );
			}

			// The shadow appears only for a recognised edge; formResizing applies the minimum size
			// before moving it.
			if( this.type >= 0 )
			{
				shadowForm.Show();
			}
		}

		private void resizeMouseUp( object sender, MouseEventArgs e)
		{
			// Visibility is read before hiding, because only a drag that showed the shadow resizes
			// the form.
			bool visible = shadowForm.Visible;

			shadowForm.Hide();

			isStartThread = false;
			this.type = -1;
			this.posX = -1;
			this.posY = -1;
			this.isMouseDown = false;

			this.Cursor = Cursors.Default;

			if( mousePosX == e.X && mousePosY == e.Y )
			{
				return;
			}

			if( visible )
			{
				// The form takes the shadow's bounds, which the thread has already clamped to
				// getMinimizeSize.
				this.SetBounds(shadowForm.Bounds.X, shadowForm.Bounds.Y, shadowForm.Width, shadowForm.Height );
			}
		}
		
		public void formStartThread()
		{
			// The shadow starts at the form's current size, so its first frame matches the window.
			formRect.Width = this.Width;
			formRect.Height = this.Height;
			shadowForm.Width = this.Width;
			shadowForm.Height = this.Height;
			shadowForm.Show();


			startThread();
		}

		public void startThread()
		{
			// Each drag starts a new thread running formResizing, which returns once isMouseDown
			// turns false.
			Thread thread = new Thread( new ThreadStart( formResizing ) );
			thread.Priority = ThreadPriority.Highest;
			thread.Name = "Player FormResizing";
			thread.Start();
		}


		public Rectangle getMinimizeSize()
		{
			Rectangle rect;
			if( this.hideInfo )
			{
				// The minimum is 370 by 350, or 656 by 350 when the info column is shown.
				rect = new Rectangle( 0, 0, 370, 350 );
			}
			else
			{
				rect = new Rectangle( 0, 0, 370 + rightSize, 350 );
			}

			return rect;
		}

		public void formResizing()
		{
			// The minimum is read once per drag, and the loop clamps formRect in place and applies
			// it to the shadow about 20 times a second. Only width and height are clamped, so a
			// left or top edge dragged past the minimum keeps its moved X or Y.
			Rectangle minSize = this.getMinimizeSize();
			while( isMouseDown )
			{
				if( formRect.Width < minSize.Width )
				{
					formRect.Width = minSize.Width;
				}

				if( formRect.Height < minSize.Height )
				{
					formRect.Height = minSize.Height;
				}

				shadowForm.SetBounds( formRect.X, formRect.Y, formRect.Width, formRect.Height );
				Thread.Sleep(50);
			}
		}

		public static void showToolTip( string tip )
		{
			tipForm.setToolTip( tip );
			// The tip is placed 10 pixels to the right of and below the pointer.
			tipForm.Location = new Point( Cursor.Position.X + 10, Cursor.Position.Y + 10 );

			// Both client rectangles start at (0, 0), so this compares sizes only: the tip is
			// shown when its client area fits inside the player's.
			if( vodPlayer.ClientRectangle.Contains( tipForm.ClientRectangle ) == false )
			{
				return;
			}

			tipForm.Show();
		}

		public static void hideToolTip()
		{
			tipForm.Hide();
		}

		private void snapshotButton_Click(object sender, System.EventArgs e)
		{
			if( this.channel == null )
			{
				return;
			}

			// Snapshots are left to the channel; without a channel nothing happens.
			this.channel.createSnapShot();
		}

		public void showWindowSize()
		{
			if( this.channel == null )
			{
				return;
			}

			// Full screen needs an active channel; otherwise the call does nothing.
			if( this.channel.getIsActive() == false )
			{
				return;
			}

			FullScreen = true;
		
			// The screen's windowed bounds are saved so that hideWindowSize can restore them.
			x = vodPlayerScreen.Bounds.X;
			y = vodPlayerScreen.Bounds.Y;
			width = vodPlayerScreen.Width;
			height = vodPlayerScreen.Height;

			// Adding the screen to form1's controls takes it out of this form, since a WinForms
			// control has only one parent; form1_Resize uses the same 3 extra pixels of width.
			vodPlayerScreen.SetBounds( 0, 0, form1.Width + 3, form1.Height );
			form1.ContextMenu = menu;
			form1.Controls.Add( vodPlayerScreen );
			form1.WindowState = FormWindowState.Maximized;
			form1.Show();
		}

		private void form1_DoubleClick(object sender, EventArgs e)
		{
			this.hideWindowSize();
		}

		private void form1_Resize(object sender, EventArgs e)
		{
			// Keeps form1's first child, the moved screen, filling the form after each resize.
			if ( this.form1.Controls.Count > 0 ) {
				this.form1.Controls[0].SetBounds(0, 0, form1.Width + 3, form1.Height);
			}
		}

		public void hideWindowSize()
		{
			// Adding the screen back to this form takes it out of form1, and the saved bounds
			// return it to its windowed place.
			FullScreen = false;
			form1.Hide();
			form1.WindowState = FormWindowState.Normal;
			this.Controls.Add( vodPlayerScreen );
			vodPlayerScreen.SetBounds( x, y, width, height );
		}

		private void initMenu()
		{
			miFileOpen = new MenuItem( "File Open", new System.EventHandler( OnFileOpen ) );
			miFileClose = new MenuItem( "File Close", new System.EventHandler( OnFileClose ) );

			miExit = new MenuItem( "Exit", new System.EventHandler( OnExit ) );
			miFullScreen = new MenuItem( "Full Screen", new System.EventHandler( OnFullScreen ) );
			miWindowed = new MenuItem( "Windowed", new System.EventHandler( OnWindowed ) );

			MenuItem menuItem1 = new MenuItem("-");
			MenuItem menuItem2 = new MenuItem("-");

			// The two "-" items are separators between the file, view and exit groups.
			menu.MenuItems.AddRange(new MenuItem[] { miFileOpen, miFileClose, menuItem1, miFullScreen, miWindowed, menuItem2, miExit });
		}

		private void OnFileOpen(Object sender, EventArgs e)
		{
			this.openFile();
		}

		private void OnFileClose(Object sender, EventArgs e)
		{
			this.Stop();
		}

		private void OnExit( Object sender, EventArgs e )
		{
			// Exit disposes the form directly, which runs Dispose(bool) and finishes the channel.
			this.Dispose();
		}

		private void OnFullScreen(Object sender, EventArgs e)
		{
			this.showWindowSize();
		}

		private void OnWindowed(Object sender, EventArgs e)
		{
			this.hideWindowSize();
		}

		private void menu_Popup(object sender, EventArgs e)
		{
			// Without an active channel both view items are disabled, and the file and exit items
			// keep whatever state they had.
			if( this.channel == null )
			{
				this.miFullScreen.Enabled = false;
				this.miWindowed.Enabled = false;
				return;
			}

			if( this.channel.getIsActive() == false )
			{
				this.miFullScreen.Enabled = false;
				this.miWindowed.Enabled = false;
				return;
			}

			// In full screen only Windowed is enabled; in windowed mode every item except Windowed
			// is enabled.
			if( FullScreen == true )
			{
				miFileOpen.Enabled = false;
				miFileClose.Enabled = false;
				miExit.Enabled = false;

				miFullScreen.Enabled = false;
				miWindowed.Enabled = true;
			}
			else
			{
				miFileOpen.Enabled = true;
				miFileClose.Enabled = true;
				miExit.Enabled = true;

				miFullScreen.Enabled = true;
				miWindowed.Enabled = false;
			}
		}

		#region Main 진입점
		/// <summary>
		/// 해당 응용 프로그램의 주 진입점입니다.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// Resources are set up before any form is built, because InitializeComponent reads
			// FormResources.FormIcon.
			FormResources.Init();


			// The first argument, if there is one, is opened at startup, and any further arguments
			// are ignored.
			if ( args.Length > 0 ) {
				Application.Run( new VoDPlayer(args[0]) );
			} else {
				Application.Run( new VoDPlayer() );
			}
		}

		private void VoDPlayer_VisibleChanged(object sender, System.EventArgs e)
		{
			// setPMAProperties is called again each time the form becomes visible while a channel
			// exists.
			if( this.Visible == true && this.channel != null )
			{
				this.channel.setPMAProperties();
			}

		}
		#endregion
	}
}
