/*
 * Implements a jog dial for stepping through video-on-demand playback, along with buttons that
 * step forward one frame, forward one I-frame and back one frame. Each action looks up the current
 * video handler through the channel and checks that the mode allows stepping. It then sets VoDMode
 * to a stepping mode and calls setDrawing(true). Pressing on the dial starts a background thread
 * that advances the shared section counter every 100 ms, while mouse moves advance it directly,
 * and Paint maps section to one of 32 dial images. Holding a step button starts a thread that
 * repeats the step after a 300 ms delay until the button's isMouseDown flag clears.
 */
namespace Player.UI {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;
	using System.ComponentModel;
	using System.Resources;
	using System.Diagnostics;

	using Player.Resources;
	using Player.Channel;
	using Player.Video;

	/// <summary>
	/// A Label that hosts the dial and step buttons; the videoHandler field is written by both the
	/// UI thread and the repeat threads, each of which overwrites it with a fresh lookup.
	/// </summary>
	public class VoDPlayerDetailSearch : System.Windows.Forms.Label {
		
		/// <summary>
		/// Source of the stream receiver and enabled flag; when null every handler lookup returns
		/// null, so every action returns early.
		/// </summary>
		private VoDPlayerChannel vodPlayerChannel = null;
		/// <summary>
		/// Last looked-up handler; each action refreshes it before use instead of relying on the
		/// value cached by the constructor.
		/// </summary>
		private VoDPlayerVideoHandler videoHandler = null;
		/// <summary>
		/// Used to stop playback before stepping and, in checkPlayMode, to ask whether advanced
		/// mode is on.
		/// </summary>
		private VoDPlayerModeToolPanel vodPlayerModeToolPanel = null;

		private ModeButton forwardIFrameButton;
		private ModeButton backwardIFrameButton;
		private ModeButton forwardFrameButton;
		private ModeButton backwardFrameButton;

		/// <summary>
		/// Sectors per quadrant; division*4 = 32 matches the Jog01..Jog32 cases in progressImage,
		/// so changing it needs matching images there.
		/// </summary>
		private int division = 8;

		/// <summary>
		/// Current dial frame, written by the run() thread and MouseMove and read by Paint; after
		/// the first wrap it cycles 1..31.
		/// </summary>
		int section = 0;

		/// <summary>
		/// Control centre, set in Resize; the origin for posX and posY.
		/// </summary>
		int refX;
		int refY;

		/// <summary>
		/// Pointer offset from the centre with Y flipped so up is positive, e.g. centre (140,80)
		/// and a press at (170,60) give posX 30, posY 20.
		/// </summary>
		int posX;
		int posY;

		/// <summary>
		/// Top-left corner where the dial is drawn and where dial presses are hit-tested.
		/// </summary>
		private int imageX = 85;
		private int imageY = 2;

		/// <summary>
		/// Last pointer position, used to ignore MouseMove events that report no change while
		/// pressed.
		/// </summary>
		int mouseX = 0;
		int mouseY = 0;

		/// <summary>
		/// isMouseDown keeps the run() thread looping, isMouseMove makes it exit, and isSpace makes
		/// LostFocus take focus back.
		/// </summary>
		bool isMouseDown = false;
		bool isMouseMove = false;
		bool isSpace = false;

		VoDPlayerMode preMode = VoDPlayerMode.Normal;

		/// <summary>
		/// Holds the current dial image and size; it is not added to Controls here, so Paint draws
		/// its Image directly.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Caches the handler only when a receiver exists. InitializeComponent creates pictureBox1
		/// and hooks the mouse, resize and paint handlers, and initialize builds the step buttons.
		/// Double buffering with user painting keeps frequent Refresh calls from flickering.
		/// </summary>
		public VoDPlayerDetailSearch(VoDPlayerChannel channel, VoDPlayerModeToolPanel modeToolPanel) {
			
			vodPlayerChannel = channel;
			vodPlayerModeToolPanel = modeToolPanel;
			if (channel != null && channel.getVoDPlayerStreamReceiver() != null) {
				videoHandler = (VoDPlayerVideoHandler) channel.getVoDPlayerStreamReceiver().getVideoHandler();
			}
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			initialize();
			
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}
		
		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		void initialize() {
			// Buttons sit in a row at y 124 below the dial: backward I-frame at x 83, backward
			// frame at 113, forward frame at 143, forward I-frame at 173.
			forwardFrameButton = new ModeButton();
			backwardFrameButton = new ModeButton();
			forwardIFrameButton = new ModeButton();
			backwardIFrameButton = new ModeButton();
			
			forwardIFrameButton.Size = new System.Drawing.Size(30, 26);
			forwardIFrameButton.Location = new System.Drawing.Point(173, 124);
			// MouseUp performs one step; MouseDown starts the hold-repeat thread, and a second
			// MouseDown handler hides the tooltip.
			forwardIFrameButton.MouseUp += new MouseEventHandler(forwardIFrameButton_MouseUp);
			forwardIFrameButton.MouseDown += new MouseEventHandler(forwardIFrameButton_MouseDown);
			forwardIFrameButton.setNormalImage(PlayerButtonResources.IFrameNextNormal);
			forwardIFrameButton.setHoverImage(PlayerButtonResources.IFrameNextHover);
			forwardIFrameButton.setClickImage(PlayerButtonResources.IFrameNextClick);
			// onShowToolTip casts Tag to String, so every button wired to it needs a string Tag.
			forwardIFrameButton.Tag = "(>>) Next Frame";
			forwardIFrameButton.MouseEnter += new EventHandler(onShowToolTip);
			forwardIFrameButton.MouseLeave += new EventHandler(onHideToolTip);
			forwardIFrameButton.MouseDown += new MouseEventHandler(onHideToolTip);

			// Created disabled and given no mouse or tooltip handlers.
			backwardIFrameButton.Enabled = false;
			backwardIFrameButton.Size = new System.Drawing.Size(30, 26);
			backwardIFrameButton.Location = new System.Drawing.Point(83, 124);
			backwardIFrameButton.setNormalImage(PlayerButtonResources.IFrameReverseNormal);
			backwardIFrameButton.setHoverImage(PlayerButtonResources.IFrameReverseHover);
			backwardIFrameButton.setClickImage(PlayerButtonResources.IFrameReverseClick);

			forwardFrameButton.Size = new System.Drawing.Size(30, 26);
			forwardFrameButton.MouseUp += new MouseEventHandler(forwardFrameButton_MouseUp);
			forwardFrameButton.MouseDown += new MouseEventHandler(forwardFrameButton_MouseDown);
			forwardFrameButton.Location = new System.Drawing.Point(143, 124);
			forwardFrameButton.setNormalImage(PlayerButtonResources.PFrameNextNormal);
			forwardFrameButton.setHoverImage(PlayerButtonResources.PFrameNextHover);
			forwardFrameButton.setClickImage(PlayerButtonResources.PFrameNextClick);			
			forwardFrameButton.Tag = "(>) Next Frame";
			forwardFrameButton.MouseEnter += new EventHandler(onShowToolTip);
			forwardFrameButton.MouseLeave += new EventHandler(onHideToolTip);
			forwardFrameButton.MouseDown += new MouseEventHandler(onHideToolTip);

			backwardFrameButton.Size = new System.Drawing.Size(30, 26);
			backwardFrameButton.Location = new System.Drawing.Point(113, 124);
			backwardFrameButton.MouseUp += new MouseEventHandler(backwardFrameButton_MouseUp);
			backwardFrameButton.MouseDown += new MouseEventHandler(backwardFrameButton_MouseDown);
			backwardFrameButton.setNormalImage(PlayerButtonResources.PFrameReverseNormal);
			backwardFrameButton.setHoverImage(PlayerButtonResources.PFrameReverseHover);
			backwardFrameButton.setClickImage(PlayerButtonResources.PFrameReverseClick);
			backwardFrameButton.Tag = "(<) Past Frame";
			backwardFrameButton.MouseEnter += new EventHandler(onShowToolTip);
			backwardFrameButton.MouseLeave += new EventHandler(onHideToolTip);
			backwardFrameButton.MouseDown += new MouseEventHandler(onHideToolTip);

			Controls.Add(forwardIFrameButton);
			Controls.Add(forwardFrameButton);
			Controls.Add(backwardIFrameButton);
			Controls.Add(backwardFrameButton);
		}		

		private void InitializeComponent() {
			pictureBox1 = new System.Windows.Forms.PictureBox();

			pictureBox1.Image = PlayerButtonResources.Jog01;
			pictureBox1.Location = new System.Drawing.Point(imageX, imageY);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(113, 120);
			pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBox1.TabIndex = 0;
			pictureBox1.TabStop = false;
			this.LostFocus += new EventHandler(VoDPlayerDetailSearch_LostFocus);
			this.Resize += new EventHandler(VoDPlayerDetailSearch_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VoDPlayerDetailSearch_MouseUp);
			this.MouseMove += new MouseEventHandler(this.VoDPlayerDetailSearch_MouseMove);
			this.MouseDown += new MouseEventHandler(this.VoDPlayerDetailSearch_MouseDown);
			this.Paint += new PaintEventHandler(VoDPlayerDetailSearch_Paint);
			this.BackgroundImage = PlayerResources.DetailSearchBg;
		}
		#endregion

		/// <summary>
		/// Recomputes the centre used for posX and posY, e.g. a 280 by 160 control gives refX 140
		/// and refY 80; the image keeps its fixed position.
		/// </summary>
		private void VoDPlayerDetailSearch_Resize(object sender, EventArgs e) { 
			refX = Width/2;
			refY = Height/2;
			pictureBox1.SetBounds(imageX, imageY, pictureBox1.Width, pictureBox1.Height); 
		}

		/// <summary>
		/// While isSpace is set, the control takes focus back whenever it loses it.
		/// </summary>
		private void VoDPlayerDetailSearch_LostFocus(object sender, EventArgs e) {
			if (isSpace) {
				Focus(); 
			}
		}

		/// <summary>
		/// Maps section 0..31 to Jog01..Jog32; any other value leaves the current image unchanged.
		/// </summary>
		void progressImage() {
			switch (section) {
				case 0:
					pictureBox1.Image = PlayerButtonResources.Jog01;
					break;
				case 1:
					pictureBox1.Image = PlayerButtonResources.Jog02;
					break;
				case 2:
					pictureBox1.Image = PlayerButtonResources.Jog03;
					break;
				case 3:
					pictureBox1.Image = PlayerButtonResources.Jog04;
					break;
				case 4:
					pictureBox1.Image = PlayerButtonResources.Jog05;
					break;
				case 5:
					pictureBox1.Image = PlayerButtonResources.Jog06;
					break;
				case 6:
					pictureBox1.Image = PlayerButtonResources.Jog07;
					break;
				case 7:
					pictureBox1.Image = PlayerButtonResources.Jog08;
					break;
				case 8:
					pictureBox1.Image = PlayerButtonResources.Jog09;
					break;
				case 9:
					pictureBox1.Image = PlayerButtonResources.Jog10;
					break;
				case 10:
					pictureBox1.Image = PlayerButtonResources.Jog11;
					break;
				case 11:
					pictureBox1.Image = PlayerButtonResources.Jog12;
					break;
				case 12:
					pictureBox1.Image = PlayerButtonResources.Jog13;
					break;
				case 13:
					pictureBox1.Image = PlayerButtonResources.Jog14;
					break;
				case 14:
					pictureBox1.Image = PlayerButtonResources.Jog15;
					break;
				case 15:
					pictureBox1.Image = PlayerButtonResources.Jog16;
					break;
				case 16:
					pictureBox1.Image = PlayerButtonResources.Jog17;
					break;
				case 17:
					pictureBox1.Image = PlayerButtonResources.Jog18;
					break;
				case 18:
					pictureBox1.Image = PlayerButtonResources.Jog19;
					break;
				case 19:
					pictureBox1.Image = PlayerButtonResources.Jog20;
					break;
				case 20:
					pictureBox1.Image = PlayerButtonResources.Jog21;
					break;
				case 21:
					pictureBox1.Image = PlayerButtonResources.Jog22;
					break;
				case 22:
					pictureBox1.Image = PlayerButtonResources.Jog23;
					break;
				case 23:
					pictureBox1.Image = PlayerButtonResources.Jog24;
					break;
				case 24:
					pictureBox1.Image = PlayerButtonResources.Jog25;
					break;
				case 25:
					pictureBox1.Image = PlayerButtonResources.Jog26;
					break;
				case 26:
					pictureBox1.Image = PlayerButtonResources.Jog27;
					break;
				case 27:
					pictureBox1.Image = PlayerButtonResources.Jog28;
					break;
				case 28:
					pictureBox1.Image = PlayerButtonResources.Jog29;
					break;
				case 29:
					pictureBox1.Image = PlayerButtonResources.Jog30;
					break;
				case 30:
					pictureBox1.Image = PlayerButtonResources.Jog31;
					break;
				case 31:
					pictureBox1.Image = PlayerButtonResources.Jog32;
					break;
			}
		}

		/// <summary>
		/// True only when a channel exists and reports itself enabled.
		/// </summary>
		private Boolean checkChannelAlive() {
			
			if (vodPlayerChannel == null) {
				return false;
			}

			if (!vodPlayerChannel.getEnabled()) { 
				return false;
			}
			
			return true;
		} 

		/// <summary>
		/// A disabled channel or a missing receiver or handler yields null; the as cast also yields
		/// null for a handler of another type.
		/// </summary>
		VoDPlayerVideoHandler getVoDPlayerVideoHandler() {
			
			if (!checkChannelAlive()) {
				return null;
			}

			if (vodPlayerChannel.getVoDPlayerStreamReceiver() != null && vodPlayerChannel.getVoDPlayerStreamReceiver().getVideoHandler() != null) {
				return (vodPlayerChannel.getVoDPlayerStreamReceiver().getVideoHandler() as VoDPlayerVideoHandler);
			}

			return null;
		}

		/// <summary>
		/// Single step on release: stops playback through the tool panel, switches to NextIFrame
		/// and asks the handler to draw.
		/// </summary>
		private void forwardIFrameButton_MouseUp(object sender, MouseEventArgs e) {
			
			videoHandler = getVoDPlayerVideoHandler();

			if (videoHandler == null) {
				return;
			}
			
			if (!checkPlayMode()) {
				return;
			}
			if (vodPlayerModeToolPanel != null) {
				vodPlayerModeToolPanel.pressStopButton(false);
			}

			videoHandler.VoDMode = VoDPlayerMode.NextIFrame;
			videoHandler.setDrawing(true);
		}

		private void forwardIFrameButton_MouseDown(object sender, MouseEventArgs e) {
			// Runs on a new thread so the UI thread keeps handling events while the button is
			// held.
			Thread thread = new Thread(new ThreadStart(this.forwardIFrameButtonRun));
			thread.Start();
		}
		
		/// <summary>
		/// Waits 300 ms, then repeats NextIFrame every 200 ms while the button's isMouseDown flag
		/// stays set; it ends early when checkPlayMode fails or no handler is found.
		/// </summary>
		private void forwardIFrameButtonRun() {
			Thread.Sleep(300);
			while (forwardIFrameButton.isMouseDown) {
				Thread.Sleep(200);
				if (!checkPlayMode()) {
					return;
				}
				videoHandler = getVoDPlayerVideoHandler();
				
				if (videoHandler == null) {
					return;
				}
				videoHandler.VoDMode = VoDPlayerMode.NextIFrame;
				videoHandler.setDrawing(true);
			}
		}

		/// <summary>
		/// Same as the I-frame release handler but steps with NextFrame.
		/// </summary>
		private void forwardFrameButton_MouseUp(object sender, MouseEventArgs e) {
			
			videoHandler = getVoDPlayerVideoHandler();

			if (videoHandler == null) {
				return;
			}

			if (!checkPlayMode()) {
				return;
			}
			if (vodPlayerModeToolPanel != null) {
				vodPlayerModeToolPanel.pressStopButton(false);
			}

			videoHandler.VoDMode = VoDPlayerMode.NextFrame;
			videoHandler.setDrawing(true);
		}

		private void forwardFrameButton_MouseDown(object sender, MouseEventArgs e) {
			Thread thread = new Thread(new ThreadStart(this.forwardFrameButtonRun));
			thread.Start();
		}
		
		/// <summary>
		/// Same repeat pattern as forwardIFrameButtonRun with a 30 ms period, so holding steps
		/// single frames much faster.
		/// </summary>
		private void forwardFrameButtonRun() {
			Thread.Sleep(300);
			while (forwardFrameButton.isMouseDown) {
				Thread.Sleep(30);
				if (!checkPlayMode()) {
					return;
				}
				videoHandler = getVoDPlayerVideoHandler();
				
				if (videoHandler == null) {
					return;
				}
				videoHandler.VoDMode = VoDPlayerMode.NextFrame;
				videoHandler.setDrawing(true);
			}
		}

		/// <summary>
		/// Only presses inside the dial image count; with imageX 85 and width 113, an X of 200 is
		/// ignored.
		/// </summary>
		private void VoDPlayerDetailSearch_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				Rectangle imageBounds = new Rectangle(imageX, imageY, pictureBox1.Width, pictureBox1.Height);
				if (!imageBounds.Contains(e.X, e.Y)) {
					return;
				}

				videoHandler = getVoDPlayerVideoHandler();
				if (videoHandler == null) {
					return;
				}
				
				if (!checkPlayMode()) {
					return;
				}

				// The press position seeds the unchanged-position check in MouseMove and the
				// centre-relative posX and posY.
				isMouseDown = true;
				mouseX = e.X;
				mouseY = e.Y;
				posX = e.X - refX;
				posY = refY - e.Y;
				if (vodPlayerModeToolPanel != null) {
					vodPlayerModeToolPanel.pressStopButton(false);
				}

				// The mode is switched to NextFrame before the thread starts, so run()'s
				// setDrawing calls happen in that mode.
				preMode = videoHandler.VoDMode;	
				videoHandler.VoDMode = VoDPlayerMode.NextFrame;
				Thread thread = new Thread(new ThreadStart(this.run));
				
				thread.Start();
			} catch (Exception ex) {
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Advances the dial every 100 ms while pressed and asks the handler to draw; it exits once
		/// it sees isMouseMove, leaving further motion to MouseMove. Refresh is posted with
		/// BeginInvoke because this runs off the UI thread.
		/// </summary>
		private void run() {
			
			while (isMouseDown) {
				if (isMouseMove) {
					return;
				}
				Thread.Sleep(100);
				if (isMouseMove) {
					return;
				}
				section += 1;
				// Wraps at division*4: 31 plus 1 gives 32, which resets to 1 rather than 0.
				if (section >= (division*4)) {
					section = 1;
				}
				videoHandler = getVoDPlayerVideoHandler();
				if (videoHandler != null) {
					videoHandler.setDrawing(true);
				}
				BeginInvoke(new MethodInvoker(Refresh));
			} 
		}

		private void VoDPlayerDetailSearch_MouseMove(object sender, MouseEventArgs e) {
			
			// Skips events with an unchanged position while pressed, so the dial advances only on
			// real motion.
			if (isMouseDown && mouseX == e.X && mouseY == e.Y) {
				return;
			}

			mouseX = e.X;
			mouseY = e.Y;
			// isMouseMove is true only while this handler runs; a run() thread that checks it in
			// that window returns.
			isMouseMove = true;
			posX = e.X - refX;
			posY = refY - e.Y;
			// Each move while pressed advances one sector and repaints at once, since this already
			// runs on the UI thread.
			if (isMouseDown) {
				
				section += 1;

				if (section >= (division*4)) {
					section = 1;
				}
				videoHandler = getVoDPlayerVideoHandler();
				if (videoHandler != null) {
					videoHandler.setDrawing(true);
				}

				Refresh(); 
			}
			isMouseMove = false;
		}

		/// <summary>
		/// Clearing isMouseDown ends the run() loop at its next check; setDrawing(false) is skipped
		/// when no handler is found.
		/// </summary>
		private void VoDPlayerDetailSearch_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			isMouseDown = false;
			videoHandler = getVoDPlayerVideoHandler();
			if (videoHandler == null) {
				return;
			}

			videoHandler.setDrawing(false);
		}

		/// <summary>
		/// Maps posX and posY to sector numbers running clockwise from straight up, 1 to
		/// division*4.
		/// </summary>
		int getSection() {
			int seq = 0;
			 
			// Axis cases: X 0 gives 1 above the centre and 17 below, Y 0 gives 8 to the right and
			// 24 to the left; the centre itself gives 1.
			if (posX == 0) {
				seq = 1;
			} else if (posY == 0) {
				seq = division;
			} else if (posX > 0 && posY > 0) {
				int a = 1;
				int aa = division/2;
				
				int i = 1;
				for (; i<division; i++) {
					if (i<aa) {
						double t = ((double) aa/ (double) a) * posX;
						if (posY > t) {
							break;
						}
						a+=1;
					} 
					else if (i == aa) {
						if (posY > posX) {
							break;
						}
						a-=1;
					}
					else {
						double t = ((double) a / (double) aa) * posX;
						
						if (posY > t) {
							break;
						}
						a-=1;
					}
				}
				seq = i;
			} else if (posX > 0 && posY < 0) {
				int b = 1;
				int bb = division/2;
				
				int i = 1;
				for (; i<division; i++) {
					if (i<bb) {
						double t = ((double) b/ (double) bb) * posX * -1;

						if (posY > t) {
							break;
						}

						b+=1;
					} else if (i == bb) {
						if (Math.Abs(posY) < Math.Abs(posX)) {
							break;
						}
						b-=1;
					}
					else {
						double t = ((double) bb / (double) b) * posX * -1;

						if (posY > t) {
							break;
						}
						b-=1;
					}
				}
				seq = i;
			} else if (posX < 0 && posY < 0) {
				int c = 1;
				int cc = division/2;
				
				int i = 1;
				for (; i<division; i++) {
					if (i<cc) {
						double t = ((double) cc / (double) c) * posX;
						
						if (posY < t) {
							break;
						}
						c+=1;
					} else if (i == cc) {
						if (posY < posX) {
							break;
						}
						c-=1;
					}
					else {
						double t = ((double) c / (double) cc) * posX;
						if (posY < t) {
							break;
						}
						c-=1;
					}
				}
				seq = i;
			} else if (posX < 0 && posY > 0) {
				int d = 1;
				int dd = division/2;
				
				int i = 1;
				for (; i<division; i++) {
					if (i<dd) {
						double t = ((double) d / (double) dd) * posX * -1;
						if (posY < t) {
							break;
						}
						d+=1;
					} else if (i == dd) {
						if (Math.Abs(posY) < Math.Abs(posX)) {
							break;
						}
						d-=1;
					}
					else {
						double t = ((double) dd / (double) d) * posX * -1;
						if (posY < t) {
							break;
						}
						d-=1;
					}
				}
				seq = i;
			}
			
			// Adds division per quadrant clockwise: 0 upper right, 8 lower right, 16 lower left,
			// 24 upper left; points on an axis take the first matching offset.
			if (posX < 0 || posY < 0) {
				if (posX > 0 && posY < 0) {
					seq = division + seq;
				} else if (posX <= 0 && posY <= 0) {
					seq = (division*2) + seq;
				} else if (posX <= 0 && posY >= 0) {
					seq = (division*3) + seq;
				}
			}
			return seq;
		}

		/// <summary>
		/// The cast assumes the sender is a ModeButton whose Tag is a string.
		/// </summary>
		void onShowToolTip(object sender, EventArgs e) {
			ModeButton modeButton = (ModeButton) sender;
			VoDPlayer.showToolTip((String) modeButton.Tag);
		}

		void onHideToolTip(object sender, EventArgs e) {
			VoDPlayer.hideToolTip();
		}

		/// <summary>
		/// Overload with the MouseEventHandler signature so the same action can hook MouseDown.
		/// </summary>
		void onHideToolTip(object sender, MouseEventArgs e) {
			VoDPlayer.hideToolTip();
		}

		/// <summary>
		/// Picks the image for the current section, then draws it at its own pixel size at imageX,
		/// imageY, not at pictureBox1's stretched size.
		/// </summary>
		private void VoDPlayerDetailSearch_Paint(object sender, PaintEventArgs e) {
			progressImage();
			e.Graphics.DrawImage(pictureBox1.Image, imageX, imageY, pictureBox1.Image.Width, pictureBox1.Image.Height);
		}

		/// <summary>
		/// Stepping is allowed when the tool panel is in advanced mode, or otherwise only when the
		/// handler is already in one of the four frame-stepping modes; with no handler it returns
		/// false.
		/// </summary>
		bool checkPlayMode() {
			videoHandler = getVoDPlayerVideoHandler();
			if (videoHandler == null) {
				return false;
			}
			if (!vodPlayerModeToolPanel.enabledAdvancedMode()) {
				if (!videoHandler.VoDMode.Equals(VoDPlayerMode.NextFrame) &&
					!videoHandler.VoDMode.Equals(VoDPlayerMode.NextIFrame) &&
					!videoHandler.VoDMode.Equals(VoDPlayerMode.PastFrame) &&
					!videoHandler.VoDMode.Equals(VoDPlayerMode.PastIFrame)
					) {
					return false;
				}
			}
			
			return true;
		}

		/// <summary>
		/// Steps back one frame on release, mirroring the forward handlers with PastFrame.
		/// </summary>
		private void backwardFrameButton_MouseUp(object sender, MouseEventArgs e) {
			
			videoHandler = getVoDPlayerVideoHandler();

			if (videoHandler == null) {
				return;
			}
			
			if (!checkPlayMode()) {
				return;
			}
			if (vodPlayerModeToolPanel != null) {
				vodPlayerModeToolPanel.pressStopButton(false);
			}

			videoHandler.VoDMode = VoDPlayerMode.PastFrame;
			videoHandler.setDrawing(true);
		}

		private void backwardFrameButton_MouseDown(object sender, MouseEventArgs e) {
			Thread thread = new Thread(new ThreadStart(this.backwardFrameButtonRun));
			thread.Start();
		}
		
		/// <summary>
		/// Repeats PastFrame every 30 ms after a 300 ms delay while the button's isMouseDown flag
		/// stays set.
		/// </summary>
		private void backwardFrameButtonRun() {
			Thread.Sleep(300);
			while (backwardFrameButton.isMouseDown) {
				Thread.Sleep(30);
				if (!checkPlayMode()) {
					return;
				}
				videoHandler = getVoDPlayerVideoHandler();

				if (videoHandler == null) {
					return;
				}
				videoHandler.VoDMode = VoDPlayerMode.PastFrame;
				videoHandler.setDrawing(true);
			}
		}
	}
}
