/*
 * Builds and drives the VoD player's transport strip: start, pause and stop buttons, a seek bar
 * counted in seconds, six jump buttons, a hidden speed bar, a file-open button and a position
 * label. Button clicks and bar releases go to the VoDPlayerChannel. The channel side calls back
 * through setDurationTime, setCurrentTime and the press* methods to move the bar and switch which
 * buttons are enabled. The seek bar's range comes from a duration in milliseconds divided by 1000,
 * and every seek request multiplies a bar value by 1000 again. isMousePress and pressValue are
 * shared between the mouse handlers, so an ongoing drag is not overwritten by position updates and
 * a release that changed nothing sends no seek.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Player.Channel;
using Player.Resources;
using Player.Video;

namespace Player.UI
{
    /// <summary>
    /// VoDPlayer의 Mode 버튼 패널
    /// </summary>
    public class VoDPlayerModeToolPanel : Panel
    {
        /// <summary>
        /// playTime 라벨
        /// </summary>
        private PlayTimeLabel playTimeLabel;

        /// <summary>
        /// Start 버튼
        /// </summary>
        private ModeButton startButton;

        /// <summary>
        /// Pause 버튼
        /// </summary>
        private ModeButton pauseButton;

        /// <summary>
        /// Stop 버튼
        /// </summary>
        private ModeButton stopButton;

        /// <summary>
        /// 플레이 속도바
        /// </summary>
        private UserTrackBar playSpeedBar;

        /// <summary>
        /// 랜덤엑세스 바
        /// </summary>
        private UserTrackBar randomAccessBar;

        /// <summary>
        /// 1분
        /// </summary>
        private ModeButton forwardRandomButton1;

        /// <summary>
        /// 5분
        /// </summary>
        private ModeButton forwardRandomButton2;

        /// <summary>
        /// 10분
        /// </summary>
        private ModeButton forwardRandomButton3;

        /// <summary>
        /// 10분
        /// </summary>
        private ModeButton backwardRandomButton1;

        /// <summary>
        /// 5분
        /// </summary>
        private ModeButton backwardRandomButton2;

        /// <summary>
        /// 1분
        /// </summary>
        private ModeButton backwardRandomButton3;

        /// <summary>
        /// 파일 열기 버튼
        /// </summary>
        private ModeButton fileOpenButton;

        /// <summary>
        /// 현재시간/ 종료시간
        /// </summary>
        private Label timeLabel;

        /// <summary>
        /// 재생시간
        /// </summary>
        private string durationTimeText = "";

        /// <summary>
        /// 재생시간
        /// </summary>
        private long durationTime = 0;

        /// <summary>
        /// 현재시간
        /// </summary>
        private long currentTime = 0;

        /// <summary>
        /// 바 리스너 등록 체크
        /// </summary>
        private bool isMousePress = false;

        /// <summary>
        /// MouseDonw이벤트 value 저장
        /// </summary>
        private int pressValue = 0;

        /// <summary>
        /// Stream metadata set through setPMAProperties. setCurrentTime does nothing while this is
        /// null, and setRandSearchTime adds its creation date and recording start to the seek
        /// tooltip when it is set.
        /// </summary>
        private PMAProperties pmaProperties;

        /// <summary>
        /// Channel that receives every start, pause, stop and seek request. checkChannelAlive
        /// treats a null or disabled channel as absent, and the handlers then do nothing.
        /// </summary>
        private VoDPlayerChannel vodPlayerChannel;
        /// <summary>
        /// Owning player. Only its openFile is called through this reference; tooltips go through
        /// VoDPlayer's static methods.
        /// </summary>
        private VoDPlayer vodPlayer;

        /// <summary>
        /// Bitmaps loaded at the end of initialize, inside the constructor.
        /// VoDPlayerModeToolPanel_Paint draws randombarMidBg and randomButtonsBg, so both are ready
        /// before any paint can happen.
        /// </summary>
        private Bitmap randombarActive;
        private Bitmap randombarActiveMid;
        private Bitmap randombarMidBg;
        private Bitmap randomButtonsBg;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="channel">vod채널</param>
        /// <param name="player">vod모드패널</param>
        public VoDPlayerModeToolPanel(VoDPlayerChannel channel, VoDPlayer player)
        {
            vodPlayerChannel = channel;
            vodPlayer = player;
            // The shared play-time label is taken from the player before initialize runs.
            // setCurrentTime forwards each accepted position to it when it is not null.
            playTimeLabel = player.getPlayTimeLabel();
            // Children are created and wired first, then the panel's own styles are set. Double
            // buffering with all painting in WM_PAINT and redraw on resize applies to the
            // background images this panel draws.
            this.initialize();

            //스타일 설정
            this.SetStyle(
                ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer
                | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// 초기화함수
        /// </summary>
        private void initialize()
        {
            // file open button
            this.fileOpenButton = new ModeButton();

            // start button
            this.startButton = new ModeButton();

            // Pause button
            this.pauseButton = new ModeButton();

            // stop button
            this.stopButton = new ModeButton();

            // timelabel
            this.timeLabel = new Label();

            // Play speed Bar
            this.playSpeedBar = new UserTrackBar();

            this.forwardRandomButton1 = new ModeButton();
            this.forwardRandomButton2 = new ModeButton();
            this.forwardRandomButton3 = new ModeButton();

            this.backwardRandomButton1 = new ModeButton();
            this.backwardRandomButton2 = new ModeButton();
            this.backwardRandomButton3 = new ModeButton();


            // random access bar
            this.randomAccessBar = new UserTrackBar();

            // Transport buttons and the seek bar start disabled. Only pressStartButton,
            // pressStopButton and pressPauseButton change the three buttons, and only
            // pressStartButton enables the seek bar.
            this.startButton.Enabled = false;
            this.pauseButton.Enabled = false;
            this.stopButton.Enabled = false;
            this.randomAccessBar.Enabled = false;

            // Layout is suspended while properties are set and children added. ResumeLayout(false)
            // at the end skips an immediate layout pass, and children get their positions from
            // VoDModeToolPanel_Resize instead.
            this.SuspendLayout();

            // Each mode button follows the same pattern: a click handler, normal, hover and click
            // images, a Tag holding the tooltip text, and three tooltip handlers. MouseEnter shows
            // the Tag, while MouseLeave and MouseDown hide it, so the tooltip is gone once the
            // button is pressed.
            this.fileOpenButton.Click += new EventHandler(fileOpenButton_Click);
            this.fileOpenButton.ForeColor = Color.Black;
            this.fileOpenButton.BackColor = System.Drawing.Color.Silver;
            this.fileOpenButton.Size = new System.Drawing.Size(36, 23);
            this.fileOpenButton.setNormalImage(PlayerButtonResources.FileOpenNormal);
            this.fileOpenButton.setHoverImage(PlayerButtonResources.FileOpenHover);
            this.fileOpenButton.setClickImage(PlayerButtonResources.FileOpenClick);
            this.fileOpenButton.Tag = "File Open";
            this.fileOpenButton.MouseEnter += new EventHandler(onShowToolTip);
            this.fileOpenButton.MouseLeave += new EventHandler(onHideToolTip);
            this.fileOpenButton.MouseDown += new MouseEventHandler(onHideToolTip);

            this.startButton.Click += new EventHandler(this.startButton_Click);
            this.startButton.ForeColor = Color.Black;
            this.startButton.BackColor = System.Drawing.Color.Silver;
            this.startButton.Size = new System.Drawing.Size(34, 34);
            this.startButton.setNormalImage(PlayerButtonResources.StartActive);
            this.startButton.setHoverImage(PlayerButtonResources.StartHover);
            this.startButton.setClickImage(PlayerButtonResources.StartClick);
            // The disabled image is what start, pause and stop show while they are disabled. The
            // six jump buttons and the file button are given none.
            this.startButton.setDisableImage(PlayerButtonResources.StartNormal);
            this.startButton.Tag = "Start";

            this.startButton.MouseEnter += new EventHandler(onShowToolTip);
            this.startButton.MouseLeave += new EventHandler(onHideToolTip);
            this.startButton.MouseDown += new MouseEventHandler(onHideToolTip);

            this.pauseButton.Click += new EventHandler(this.pauseButton_Click);
            this.pauseButton.ForeColor = Color.Black;
            this.pauseButton.BackColor = System.Drawing.Color.Silver;
            this.pauseButton.Size = new System.Drawing.Size(36, 34);
            this.pauseButton.setNormalImage(PlayerButtonResources.PauseActive);
            this.pauseButton.setHoverImage(PlayerButtonResources.PauseHover);
            this.pauseButton.setClickImage(PlayerButtonResources.PauseClick);
            this.pauseButton.setDisableImage(PlayerButtonResources.PauseNormal);
            this.pauseButton.Tag = "Pause";

            this.pauseButton.MouseEnter += new EventHandler(onShowToolTip);
            this.pauseButton.MouseLeave += new EventHandler(onHideToolTip);
            this.pauseButton.MouseDown += new MouseEventHandler(onHideToolTip);


            this.stopButton.Click += new EventHandler(this.stopButton_Click);
            this.stopButton.ForeColor = Color.Black;
            this.stopButton.BackColor = System.Drawing.Color.Silver;
            this.stopButton.Size = new System.Drawing.Size(35, 34); 
            this.stopButton.setNormalImage(PlayerButtonResources.StopActive);
            this.stopButton.setHoverImage(PlayerButtonResources.StopHover);
            this.stopButton.setClickImage(PlayerButtonResources.StopClick);
            this.stopButton.setDisableImage(PlayerButtonResources.StopNormal);
            this.stopButton.Tag = "Stop";

            this.stopButton.MouseEnter += new EventHandler(onShowToolTip);
            this.stopButton.MouseLeave += new EventHandler(onHideToolTip);
            this.stopButton.MouseDown += new MouseEventHandler(onHideToolTip);

            // 
            // randomAccessBar
            // 
            this.randomAccessBar.Value = 0;
            // The bar's value is a position in whole seconds. Maximum 16 only holds until
            // setDurationTime calls SetRange with the real duration.
            this.randomAccessBar.AutoSize = false;
            this.randomAccessBar.Location = new System.Drawing.Point(0, 0);
            this.randomAccessBar.Maximum = 16;
            this.randomAccessBar.Name = "randomAccessBar";
            this.randomAccessBar.Size = new System.Drawing.Size(140, 14);
            this.randomAccessBar.TabIndex = 1;
            this.randomAccessBar.MouseLeave += new EventHandler(onHideToolTip);
            // The bar is disabled from code after a seek request, on stop with end set, and on a
            // zero duration. randomAccessBar_EnabledChanged carries each change to the inner bar
            // and slider.
            this.randomAccessBar.EnabledChanged
                += new EventHandler(this.randomAccessBar_EnabledChanged);
            this.randomAccessBar.BackgroundImage = PlayerResources.RandomAccessBarBg;
            //randomBar

            this.randomAccessBar.getBar().BackColor = Color.Transparent;
            // The bar and its slider both route MouseDown and MouseUp to the same handlers, so a
            // press and release on either part counts as a drag. Their MouseMove handlers differ:
            // the bar previews the value under the pointer, and the slider shows the bar's current
            // value.
            this.randomAccessBar.getBar().MouseDown += new MouseEventHandler(randomAccessBar_MouseDown);
            this.randomAccessBar.getBar().MouseMove += new MouseEventHandler(randomAccessBar_MouseMove_1);
            this.randomAccessBar.getBar().MouseUp += new MouseEventHandler(this.randomAccessBar_MouseUp);
            this.randomAccessBar.getBar().MouseLeave += new EventHandler(onHideToolTip);

            this.randomAccessBar.getSlider().Size = new Size(18,11);
            this.randomAccessBar.getSlider().MouseDown += new MouseEventHandler(randomAccessBar_MouseDown);
            this.randomAccessBar.getSlider().MouseMove += new MouseEventHandler(randomAccessBar_MouseMove);
            this.randomAccessBar.getSlider().MouseUp
                += new MouseEventHandler(this.randomAccessBar_MouseUp);
            this.randomAccessBar.getSlider().BackgroundImage = PlayerResources.Slider;
            this.randomAccessBar.getSlider().MouseLeave += new EventHandler(onHideToolTip);

            this.timeLabel.Location = new System.Drawing.Point(0, 0);
            this.timeLabel.Size = new System.Drawing.Size(175, 16);
            this.timeLabel.Text = "";
            
            this.timeLabel.ForeColor = Color.FromArgb(0,0,156);
            this.timeLabel.TextAlign = ContentAlignment.BottomLeft;
            this.timeLabel.Font = new Font("돋움",10,FontStyle.Bold);
            this.timeLabel.BackgroundImage = PlayerResources.PlayTimeBg;

            this.playSpeedBar.AutoSize = false;
            this.playSpeedBar.Location = new System.Drawing.Point(0, 0);
            // Six speed steps, 0 to 5, are matched to VoDPlayerMode values by getCurrentSpeed and
            // setPlaySpeedBar. Step 2 is Normal and is set on the first resize.
            this.playSpeedBar.Maximum = 5;
            this.playSpeedBar.Name = "randomAccessBar";
            this.playSpeedBar.Size = new System.Drawing.Size(133, 21);
            this.playSpeedBar.TabIndex = 1;
            this.playSpeedBar.getBar().BackColor = Color.Transparent;
            this.playSpeedBar.getSlider().Size = new Size(18, 11);

            // Only a release applies a speed. MouseDown records the starting step, and
            // playSpeedBar_MouseUp pushes the selected mode to the video handler.
            this.playSpeedBar.getBar().MouseDown
              += new MouseEventHandler(this.playSpeedBar_MouseDown);

            this.playSpeedBar.getBar().MouseUp
        += new MouseEventHandler(this.playSpeedBar_MouseUp);

            this.playSpeedBar.getSlider().MouseDown
                += new MouseEventHandler(this.playSpeedBar_MouseDown);
            this.playSpeedBar.getSlider().MouseUp
                += new MouseEventHandler(this.playSpeedBar_MouseUp);
            
            this.playSpeedBar.BackgroundImage = PlayerResources.PlaySpeedBarBg;
            this.playSpeedBar.getSlider().BackgroundImage = PlayerResources.Slider;

            // Hovering the slider shows the current speed text from getCurrentSpeedText, and
            // pressing it hides the tooltip again.
            this.playSpeedBar.getSlider().MouseEnter += new EventHandler(playSpeedBar_MouseEnter);
            this.playSpeedBar.getSlider().MouseLeave += new EventHandler(onHideToolTip);
            this.playSpeedBar.getSlider().MouseDown += new MouseEventHandler(onHideToolTip);

            // The speed bar is created, wired and laid out but hidden. setPlaySpeedBar and
            // getCurrentSpeed still write and read its Value while it is hidden.
            this.playSpeedBar.Visible = false;

            //forward button           
            this.forwardRandomButton1.BackColor = System.Drawing.Color.Silver;
            this.forwardRandomButton1.ForeColor = Color.Black;
            // The forward buttons jump 1, 5 and 10 minutes ahead (60, 300 and 600 bar seconds).
            // The backward buttons numbered 1 to 3 jump 10, 5 and 1 minute back. After
            // VoDModeToolPanel_Resize the six sit left to right from -10 to +10 minutes.
            this.forwardRandomButton1.Click += new EventHandler(forwardRandomButton1_Click);
            this.forwardRandomButton1.Size = new System.Drawing.Size(26, 17);
            this.forwardRandomButton1.setNormalImage(PlayerButtonResources.Plus1Normal);
            this.forwardRandomButton1.setClickImage(PlayerButtonResources.Plus1Click);
            this.forwardRandomButton1.setHoverImage(PlayerButtonResources.Plus1Hover);
            this.forwardRandomButton1.Tag = "1분후  ";
            
            this.forwardRandomButton1.MouseEnter += new EventHandler(onShowToolTip);
            this.forwardRandomButton1.MouseLeave += new EventHandler(onHideToolTip);
            this.forwardRandomButton1.MouseDown += new MouseEventHandler(onHideToolTip);

            this.forwardRandomButton2.BackColor = System.Drawing.Color.Silver;
            this.forwardRandomButton2.ForeColor = Color.Black;
            this.forwardRandomButton2.Click += new EventHandler(forwardRandomButton2_Click);
            this.forwardRandomButton2.Size = new System.Drawing.Size(26, 17);
            this.forwardRandomButton2.setNormalImage(PlayerButtonResources.Plus5Normal);
            this.forwardRandomButton2.setClickImage(PlayerButtonResources.Plus5Click);
            this.forwardRandomButton2.setHoverImage(PlayerButtonResources.Plus5Hover);
            this.forwardRandomButton2.Tag = "5분후  ";
            this.forwardRandomButton2.MouseEnter += new EventHandler(onShowToolTip);
            this.forwardRandomButton2.MouseLeave += new EventHandler(onHideToolTip);
            this.forwardRandomButton2.MouseDown += new MouseEventHandler(onHideToolTip);

            this.forwardRandomButton3.BackColor = System.Drawing.Color.Silver;
            this.forwardRandomButton3.ForeColor = Color.Black;
            this.forwardRandomButton3.Click += new EventHandler(forwardRandomButton3_Click);
            this.forwardRandomButton3.Size = new System.Drawing.Size(26, 17);
            this.forwardRandomButton3.setNormalImage(PlayerButtonResources.Plus10Normal);
            this.forwardRandomButton3.setClickImage(PlayerButtonResources.Plus10Click);
            this.forwardRandomButton3.setHoverImage(PlayerButtonResources.Plus10Hover);
            this.forwardRandomButton3.MouseEnter += new EventHandler(onShowToolTip);
            this.forwardRandomButton3.MouseLeave += new EventHandler(onHideToolTip);
            this.forwardRandomButton3.MouseDown += new MouseEventHandler(onHideToolTip);
            // This Tag is set after the handlers, but still inside initialize, before the panel
            // can receive any mouse event. onShowToolTip therefore finds a string on the first
            // MouseEnter.
            this.forwardRandomButton3.Tag = "10분후  ";

            //backward button
            this.backwardRandomButton1.BackColor = System.Drawing.Color.Silver;
            this.backwardRandomButton1.ForeColor = Color.Black;
            this.backwardRandomButton1.Click += new EventHandler(backwardRandomButton1_Click);
            this.backwardRandomButton1.Size = new System.Drawing.Size(26, 17);
            this.backwardRandomButton1.setNormalImage(PlayerButtonResources.Minus10Normal);
            this.backwardRandomButton1.setClickImage(PlayerButtonResources.Minus10Click);
            this.backwardRandomButton1.setHoverImage(PlayerButtonResources.Minus10Hover);
            this.backwardRandomButton1.Tag = "10분전  ";
            this.backwardRandomButton1.MouseEnter += new EventHandler(onShowToolTip);
            this.backwardRandomButton1.MouseLeave += new EventHandler(onHideToolTip);
            this.backwardRandomButton1.MouseDown += new MouseEventHandler(onHideToolTip);

            this.backwardRandomButton2.BackColor = System.Drawing.Color.Silver;
            this.backwardRandomButton2.ForeColor = Color.Black;
            this.backwardRandomButton2.Click += new EventHandler(backwardRandomButton2_Click);
            this.backwardRandomButton2.Size = new System.Drawing.Size(26, 17);
            this.backwardRandomButton2.setNormalImage(PlayerButtonResources.Minus5Normal);
            this.backwardRandomButton2.setClickImage(PlayerButtonResources.Minus5Click);
            this.backwardRandomButton2.setHoverImage(PlayerButtonResources.Minus5Hover);
            this.backwardRandomButton2.Tag = "5분전  ";
            this.backwardRandomButton2.MouseEnter += new EventHandler(onShowToolTip);
            this.backwardRandomButton2.MouseLeave += new EventHandler(onHideToolTip);
            this.backwardRandomButton2.MouseDown += new MouseEventHandler(onHideToolTip);
            
            this.backwardRandomButton3.BackColor = System.Drawing.Color.Silver;
            this.backwardRandomButton3.ForeColor = Color.Black;
            this.backwardRandomButton3.Click += new EventHandler(backwardRandomButton3_Click);
            this.backwardRandomButton3.Size = new System.Drawing.Size(26, 17);
            this.backwardRandomButton3.setNormalImage(PlayerButtonResources.Minus1Normal);
            this.backwardRandomButton3.setClickImage(PlayerButtonResources.Minus1Click);
            this.backwardRandomButton3.setHoverImage(PlayerButtonResources.Minus1Hover);
            this.backwardRandomButton3.Tag = "1분전  ";
            this.backwardRandomButton3.MouseEnter += new EventHandler(onShowToolTip);
            this.backwardRandomButton3.MouseLeave += new EventHandler(onHideToolTip);
            this.backwardRandomButton3.MouseDown += new MouseEventHandler(onHideToolTip);
            // 
            // ToolPanel
            // 

            this.Controls.Add(this.fileOpenButton);
            // Controls added earlier sit higher in the z-order. The buttons and label are
            // therefore drawn over the seek and speed bars wherever they overlap.
            this.Controls.Add(this.backwardRandomButton3);
            this.Controls.Add(this.backwardRandomButton2);
            this.Controls.Add(this.backwardRandomButton1);
            this.Controls.Add(this.forwardRandomButton3);
            this.Controls.Add(this.forwardRandomButton2);
            this.Controls.Add(this.forwardRandomButton1);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.pauseButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.randomAccessBar);
            this.Controls.Add(this.playSpeedBar);
            

            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size(100, 100);
            
            this.Name = "ScreenToolPanel";
            this.BackgroundImage = PlayerResources.ModeBg;
            // Resize places every child relative to the panel's current width and height. Paint
            // draws the two backdrop images under the children.
            this.Resize +=new EventHandler(VoDModeToolPanel_Resize);
            this.Paint += new PaintEventHandler(VoDPlayerModeToolPanel_Paint);
            this.ResumeLayout(false);

            // The bitmaps are read from the resource class once and kept in fields for Paint.
            randombarMidBg = PlayerResources.RandomAccessMidBg;
            randombarActive = PlayerResources.RandomAccessActive;
            randombarActiveMid = PlayerResources.RandomAccessActiveMid;
            randomButtonsBg = PlayerResources.RandomButtonsBg;
        }

        ///<summary>
        /// Dispose override
        ///</summary>
        protected override void Dispose(bool disposing)
        {            
            // The panel is hidden before the base dispose releases it and its children.
            this.Hide();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves the speed bar to match a mode set elsewhere, using the inverse of
        /// getCurrentSpeed's table. Modes not in that table, such as NextFrame or PastIFrame, leave
        /// the bar where it is. Setting Value here does not run playSpeedBar_MouseUp, so the video
        /// handler's mode is not touched.
        /// </summary>
        public void setPlaySpeedBar(VoDPlayerMode mode)
        {
            // A mode that already matches the bar's step returns at once, for example Normal with
            // the bar at 2.
            if (getCurrentSpeed().Equals(mode))
            {
                return;
            }

            if (mode.Equals(VoDPlayerMode.SpeedSlow4))
            {
                playSpeedBar.Value = 0;
            }
            else if (mode.Equals(VoDPlayerMode.SpeedSlow2))
            {
                playSpeedBar.Value = 1;
            }
            else if (mode.Equals(VoDPlayerMode.Normal))
            {
                playSpeedBar.Value = 2;
            }
            else if (mode.Equals(VoDPlayerMode.SpeedFast2))
            {
                playSpeedBar.Value= 3;
            }
            else if (mode.Equals(VoDPlayerMode.SpeedFast4))
            {
                playSpeedBar.Value = 4;
            }
            else if (mode.Equals(VoDPlayerMode.SpeedFast8))
            {
                playSpeedBar.Value = 5;
            }
        }
        
        /// <summary>
        /// True only when a channel is attached and its getEnabled reports true. The click, seek
        /// and handler-lookup paths all check this before talking to the channel.
        /// </summary>
        private bool checkChannelAlive()
        {
            if (vodPlayerChannel == null)
            {
                return false;
            }
            if (!vodPlayerChannel.getEnabled())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PMAProperties 설정
        /// </summary>
        /// <param name="prop">프로퍼티</param>
        public void setPMAProperties(PMAProperties prop)
        {
            // The duration is passed in milliseconds to setDurationTime, which sizes the seek bar.
            // setCurrentTime starts updating only after this has been called.
            this.pmaProperties = prop;
            this.setDurationTime(this.pmaProperties.Duration);
        }

        /// <summary>
        /// Stores the duration in milliseconds, then works in whole seconds. For example, 5,400,000
        /// ms becomes 5400, giving a bar range of 0..5400 and the text "01:30:00". Does nothing
        /// when no channel is attached.
        /// </summary>
        public void setDurationTime(long duration)
        {
            VoDPlayerChannel tmp = this.vodPlayerChannel;
            if (tmp == null) return;

            durationTime = duration;
            //mili -> second으로 바꿔준다.
            duration = duration / 1000;
            //second -> 시분초로 바꾼다
            durationTimeText = durationTimeToString(duration);

            Trace.WriteLine(durationTimeText);
            // Each step of the bar is one second of media. setCurrentTime clamps incoming
            // positions into this range.
            this.randomAccessBar.SetRange(0, (int)duration);

            // A zero-second duration on a TYPE_VOD channel disables seeking: the bar and all six
            // jump buttons. Any duration under 1000 ms counts as zero after the division.
            if (duration == 0 && tmp.getType().Equals(ChannelType.TYPE_VOD))
            {
                this.randomAccessBar.Enabled = false;
                Trace.WriteLine("randomAccessBar.Enabled = false ---1");
                this.forwardRandomButton1.Enabled = false;
                this.forwardRandomButton2.Enabled = false;
                this.forwardRandomButton3.Enabled = false;

                this.backwardRandomButton1.Enabled = false;
                this.backwardRandomButton2.Enabled = false;
                this.backwardRandomButton3.Enabled = false;
            }

            // Refresh repaints at once, so the panel shows the new range without waiting for
            // another invalidation.
            this.Refresh();
        }

        /// <summary>
        /// 랜덤엑세스 바와 현재시간 갱신
        /// </summary>
        /// <param name="current">현재 파일 쓰기 위치</param>
        public void setCurrentTime(long current)
        {
            // Each guard below drops the update rather than queueing it. An update is dropped when
            // there are no properties yet, when the channel is missing, disabled or not active, or
            // while a seek runs (isRunRandom). During a seek the bar keeps the requested position.
            // Any exception is written to the trace and swallowed.
            try {
                // The video and audio threads report the position; the controls change on the window's thread.
                if (InvokeRequired) { BeginInvoke(new MethodInvoker(delegate { setCurrentTime(current); })); return; }

                if (this.pmaProperties == null) return;
                
                if (!checkChannelAlive()) return;

                if (!this.vodPlayerChannel.getIsActive()) return;
            
                VoDPlayerChannel tmp = this.vodPlayerChannel;
                if (tmp == null) return;

                if (tmp.isRunRandom()) return;

                if (!tmp.getEnabled()) return;

                if (playTimeLabel != null)
                {
                    // The play-time label receives the raw millisecond value. The panel keeps
                    // milliseconds in currentTime and seconds on the bar.
                    playTimeLabel.setCurrentTime(current);
                }
                
                this.currentTime = current;
                // Integer division truncates to whole seconds, so 90,500 ms becomes 90.
                current = current / 1000;

                //랜덤엑세스 바 값 업데이트
                //랜드엑세스 바의 값을 mili에서 second로 바꿔준다.                
                timeLabel.Text = getRandCurrentTime();
                // While the user holds the bar, the label is rebuilt from the bar's dragged value
                // and the bar value is left alone. Outside a drag the second count is clamped into
                // the bar range; for example, 5405 on a 0..5400 bar becomes 5400.
                if (!isMousePress)
                {
                    int val = (int)current;
                    if (val > randomAccessBar.Maximum)
                    {
                        val = randomAccessBar.Maximum;
                    }

                    if (val < randomAccessBar.Minimum)
                    {
                        val = randomAccessBar.Minimum;
                    }

                    randomAccessBar.Value = val;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Last position accepted by setCurrentTime, in milliseconds. It keeps its old value while
        /// updates are being dropped.
        /// </summary>
        public long getCurrentTime()
        {
            return this.currentTime;
        }

        /// <summary>
        /// Formats seconds as HH:MM:SS, padding each part to two digits. For 3725: 1 hour, 125
        /// seconds left, then 2 minutes and 5 seconds, giving "01:02:05". Hours are not capped, so
        /// 360000 gives "100:00:00". Negative input returns "00:00:00".
        /// </summary>
        public string durationTimeToString(long duration)
        {
            if (duration < 0)
            {
                return "00:00:00";
            }

            long second;
            long hour;
            hour = duration / 3600;
            second = duration % 3600;
            long min = second / 60;
            second = second % 60;

            string rtnTime;
            
            if (hour < 10)
            {                
                rtnTime = "0" + hour + ":";
            }
            else
            {
                rtnTime = hour + ":";
            }

            if (min < 10)
            {                
                rtnTime += "0" + min + ":";
            }
            else
            {                
                rtnTime += min + ":";
            }

            if (second < 10)
            {
                rtnTime += "0" + second;
            }
            else
            {
                rtnTime += second;
            }
            return rtnTime;
        }

        /// <summary>
        /// Duration as last given to setDurationTime, in milliseconds, or 0 before that.
        /// </summary>
        public long getDurationTime()
        {
            return this.durationTime;
        }

        /// <summary>
        /// Puts the buttons in the playing state: stop and pause on, start off. The seek bar is
        /// enabled only when a channel is attached. This is the only place that enables the bar
        /// again after a seek request or a stop disabled it.
        /// </summary>
        public void pressStartButton()
        {
            // A seek ends on the video or audio thread; the buttons change on the window's thread.
            if (InvokeRequired) { BeginInvoke(new MethodInvoker(pressStartButton)); return; }
            this.stopButton.Enabled = true;
            this.pauseButton.Enabled = true;
            this.startButton.Enabled = false;
            VoDPlayerChannel tmp = this.vodPlayerChannel;

            if (tmp == null) return;

            this.randomAccessBar.Enabled = true;
        }

        /// <summary>
        /// Puts the buttons in the stopped state. With end true, the seek bar is also disabled,
        /// moved back to 0, and the position label is cleared; with false, they keep their values.
        /// It makes no InvokeRequired check, so callers have to be on the window's thread already.
        /// </summary>
        public void pressStopButton(bool end)
        {
            this.stopButton.Enabled = false;
            this.pauseButton.Enabled = false;
            this.startButton.Enabled = true;

            if (end)
            {
                this.randomAccessBar.Enabled = false;
                Trace.WriteLine("randomAccessBar.Enabled = false ---2");

                this.randomAccessBar.Value = 0;
                timeLabel.Text = "";
            }
        }

        /// <summary>
        /// Paused state: start and stop stay available and pause is off. The seek bar is left as it
        /// is.
        /// </summary>
        public void pressPauseButton()
        {
            this.stopButton.Enabled = true;
            this.pauseButton.Enabled = false;
            this.startButton.Enabled = true;
        }

        /// <summary>
        /// True only in the exact state pressStartButton leaves: pause and stop enabled, start
        /// disabled. After pressPauseButton or pressStopButton it returns false.
        /// </summary>
        public bool enabledAdvancedMode()
        {
            if (!this.pauseButton.Enabled || !this.stopButton.Enabled || this.startButton.Enabled)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the channel is absent or disabled, when it has no stream receiver, or
        /// when its video handler is not a VoDPlayerVideoHandler, because of the as cast.
        /// </summary>
        private VoDPlayerVideoHandler getVoDPlayerVideoHandler()
        {
            if (!checkChannelAlive()) return null;

            if (this.vodPlayerChannel.getVoDPlayerStreamReceiver() != null)
            {
                return this.vodPlayerChannel.getVoDPlayerStreamReceiver().getVideoHandler()
                    as VoDPlayerVideoHandler;
            }
            return null;
        }

        /// <summary>
        /// Positions every child from the panel's size. The seek bar runs along the top from x 1 to
        /// the right edge. The transport row starts 71 px above the bottom, with each button at the
        /// right edge of the previous one; with widths 34, 36 and 35 they sit at x 0, 34 and 70.
        /// </summary>
        private void VoDModeToolPanel_Resize(object sender,EventArgs e)
        {
            randomAccessBar.SetBounds(1, 0, (this.Size.Width - 1), randomAccessBar.Height);
            this.randomAccessBar.getBar().SetBounds(0, 2, randomAccessBar.Width, randomAccessBar.Height);
            timeLabel.SetBounds(2, this.Height - 26, this.timeLabel.Width, timeLabel.Height);
            
            this.startButton.SetBounds(0, this.Height - 71, this.startButton.Width, this.startButton.Height);
            this.pauseButton.SetBounds(this.startButton.Bounds.X + this.startButton.Width, startButton.Bounds.Y, pauseButton.Width, pauseButton.Height);
            this.stopButton.SetBounds(this.pauseButton.Bounds.X + this.pauseButton.Width, startButton.Bounds.Y, stopButton.Width, stopButton.Height);

            // The speed bar is placed at Width - 142, 72 px above the bottom, even though it is
            // hidden.
            this.playSpeedBar.SetBounds(this.Width - 148 + 6, this.Height - 72, this.playSpeedBar.Width, this.playSpeedBar.Height);
            this.playSpeedBar.getBar().SetBounds(0, 0, this.playSpeedBar.Width, this.playSpeedBar.Height);
                      
            // The jump buttons run left to right from Width - 162, 26 px each. On a 600-wide panel
            // they start at 438, 464, 490, 516, 542 and 568 and end at 594. The file button sits
            // 40 px left of the row at Width - 202, 3 px higher.
            this.fileOpenButton.SetBounds(this.Width - 162 - 40, 46, this.fileOpenButton.Width, this.fileOpenButton.Height);

            this.backwardRandomButton1.SetBounds(Width - 162, 49, this.backwardRandomButton1.Width, this.backwardRandomButton1.Height);
            this.backwardRandomButton2.SetBounds(this.backwardRandomButton1.Bounds.X + this.backwardRandomButton1.Width, this.backwardRandomButton1.Bounds.Y, backwardRandomButton2.Width, backwardRandomButton2.Height);
            this.backwardRandomButton3.SetBounds(this.backwardRandomButton2.Bounds.X + this.backwardRandomButton2.Width, this.backwardRandomButton1.Bounds.Y, backwardRandomButton3.Width, backwardRandomButton3.Height);

            this.forwardRandomButton1.SetBounds(this.backwardRandomButton3.Bounds.X + this.backwardRandomButton3.Width, this.backwardRandomButton1.Bounds.Y, this.forwardRandomButton1.Width, this.forwardRandomButton1.Height);
            this.forwardRandomButton2.SetBounds(this.forwardRandomButton1.Bounds.X + this.forwardRandomButton1.Width, this.backwardRandomButton1.Bounds.Y, this.forwardRandomButton2.Width, this.forwardRandomButton2.Height);
            this.forwardRandomButton3.SetBounds(this.forwardRandomButton2.Bounds.X + this.forwardRandomButton2.Bounds.Width, this.backwardRandomButton1.Bounds.Y, this.forwardRandomButton3.Width, this.forwardRandomButton3.Height);

            
                       
            // Only the first resize resets the seek bar to 0 and the speed bar to step 2 (Normal).
            // Later resizes keep both values.
            if (first)
            {
                first = false;
                this.randomAccessBar.Value = 0;
                this.playSpeedBar.Value = 2;
            }
        }

        /// <summary>
        /// Set to false by the first VoDModeToolPanel_Resize.
        /// </summary>
        private bool first = true;

        /// <summary>
        /// 파일 열기 버튼 클릭
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void fileOpenButton_Click(object sender, EventArgs e)
        {
            // Opening a file is handed to the owning player, and nothing happens without one.
            if (vodPlayer != null)
            {
                vodPlayer.openFile();
            }
        }

        private void startReverseButton_Click(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// start 버튼 클릭
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void startButton_Click(object sender, EventArgs e)
        {
            // Start has two paths. If the video handler is in a frame-step mode
            // (checkPlayEachFrame), playback resumes locally: the buttons switch to playing and
            // the handler gets the speed shown on the speed bar. Otherwise the channel is asked to
            // start the stream, and the buttons are not changed here.
            VoDPlayerVideoHandler vHandler = null;

            if (!checkChannelAlive()) return;

            if (this.vodPlayerChannel.getVoDPlayerStreamReceiver() != null)
            {
                vHandler = (VoDPlayerVideoHandler)this.vodPlayerChannel.getVoDPlayerStreamReceiver().getVideoHandler();
            }
            if (vHandler != null && checkPlayEachFrame())
            {
                pressStartButton();
                
                vHandler.VoDMode = this.getCurrentSpeed();
            }
            else
            {
                this.vodPlayerChannel.startVoDStream();
            }
        }

        /// <summary>
        /// Maps speed bar steps 0..5 to SpeedSlow4, SpeedSlow2, Normal, SpeedFast2, SpeedFast4 and
        /// SpeedFast8, and any other value to Normal. setPlaySpeedBar and playSpeedBar_MouseUp use
        /// the same table.
        /// </summary>
        private VoDPlayerMode getCurrentSpeed()
        {
            if (this.playSpeedBar.Value == 0)
            {
                return VoDPlayerMode.SpeedSlow4;
            }
            else if (this.playSpeedBar.Value == 1)
            {
                return VoDPlayerMode.SpeedSlow2;
            }
            else if (this.playSpeedBar.Value == 2)
            {
                return VoDPlayerMode.Normal;
            }
            else if (this.playSpeedBar.Value == 3)
            {
                return VoDPlayerMode.SpeedFast2;
            }
            else if (this.playSpeedBar.Value == 4)
            {
                return VoDPlayerMode.SpeedFast4;
            }
            else if (this.playSpeedBar.Value == 5)
            {
                return VoDPlayerMode.SpeedFast8;
            }

            return VoDPlayerMode.Normal;
        }

        /// <summary>
        /// Tooltip text for the same six steps, from quarter speed to eight times. An unknown value
        /// gives an empty string.
        /// </summary>
        private string getCurrentSpeedText()
        {
            if (this.playSpeedBar.Value == 0)
            {
                return "1/4배속";
            }
            else if (this.playSpeedBar.Value == 1)
            {
                return "1/2배속";
            }
            else if (this.playSpeedBar.Value == 2)
            {
                return "1배속";
            }
            else if (this.playSpeedBar.Value == 3)
            {
                return "2배속";
            }
            else if (this.playSpeedBar.Value == 4)
            {
                return "4배속";
            }
            else if (this.playSpeedBar.Value == 5)
            {
                return "8배속";
            }

            return "";
        }

        /// <summary>
        /// pause 버튼 클릭
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void pauseButton_Click(object sender, EventArgs e)
        {
            // Pause only sends the request to the channel and does not change the button states
            // here.
            if(!checkChannelAlive()) return;

            this.vodPlayerChannel.pauseVoDStream();
        }

        /// <summary>
        /// stop 버튼 클릭
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void stopButton_Click(object sender, EventArgs e)
        {
            // Stop ends the stream through the channel. A disabled or missing channel makes the
            // click do nothing.
            if (!checkChannelAlive()) return;

            this.vodPlayerChannel.stopVoDStream();
        }

        /// <summary>
        /// 랜덤엑세스 바 마우스 업
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void randomAccessBar_MouseUp(object sender,MouseEventArgs e)
        {
            // The drag tooltip is hidden on every release. The rest runs only for a release that
            // follows a MouseDown on the bar or slider.
            VoDPlayer.hideToolTip();
            if (isMousePress)
            {
                isMousePress = false;
                // A release at the value recorded on MouseDown sends nothing, so pressing without
                // moving the slider causes no seek.
                if (pressValue == randomAccessBar.Value)
                {
                    return;
                }

                if (!checkChannelAlive()) return;                

                // The bar is disabled before the request goes out, so it cannot be dragged again
                // until pressStartButton enables it. This also happens on the path that stops the
                // stream instead of seeking.
                randomAccessBar.Enabled = false;
                // Dropping the slider on the last second stops the stream instead of seeking. On a
                // 0..5400 bar, a release at 5400 stops, while one at 5399 requests 5,399,000 ms.
                if (randomAccessBar.Value == randomAccessBar.Maximum)
                {
                    this.vodPlayerChannel.stopVoDStream();
                    return;
                }

                this.vodPlayerChannel.requestRandomAccess(randomAccessBar.Value * 1000);
            }
        }

        /// <summary>
        /// Translates a point in slider coordinates into panel coordinates by adding the seek
        /// bar's, inner bar's and slider's offsets. With the bar at x 1, the inner bar at 0 and the
        /// slider at 100, x 5 becomes 106.
        /// </summary>
        private Point getRandomSliderPoint(Point p)
        {
            p.X = p.X 
                + (this.randomAccessBar.Bounds.X 
                + this.randomAccessBar.getSlider().Bounds.X
                + this.randomAccessBar.getBar().Bounds.X);

            p.Y = p.Y
                + (this.randomAccessBar.Bounds.Y
                + this.randomAccessBar.getSlider().Bounds.Y
                + this.randomAccessBar.getBar().Bounds.Y);

            return p;
        }
        /// <summary>
        /// Same translation for a point on the inner bar, with a further 5 px added on both axes.
        /// </summary>
        private Point getRandomBarPoint(Point p)
        {
            p.X = p.X
                + (this.randomAccessBar.Bounds.X                
                + this.randomAccessBar.getBar().Bounds.X + 5);

            p.Y = p.Y
                + (this.randomAccessBar.Bounds.Y               
                + this.randomAccessBar.getBar().Bounds.Y + 5);

            return p;
        }

        /// <summary>
        /// Builds the seek tooltip for a bar value in seconds. With properties set, the first line
        /// is the creation date text plus RecordingStartTime + val formatted as HH:MM:SS, which
        /// treats RecordingStartTime as seconds. The second line is position/duration; 90 on a
        /// 1.5-hour file gives "00:01:30/01:30:00".
        /// </summary>
        private void setRandSearchTime(int val)
        {                 
            string value = "";
            if (pmaProperties != null)
            {
                value =  pmaProperties.CreationDateText +" "+
                    this.durationTimeToString(pmaProperties.RecordingStartTime + val) + "\n";
            }

            value = value + this.durationTimeToString(val) + "/" + durationTimeText;
            VoDPlayer.showToolTip(value);
        }

        /// <summary>
        /// Label text comes from the bar's value, not from currentTime, so during a drag it shows
        /// the dragged position.
        /// </summary>
        private String getRandCurrentTime()
        {
            String valStr = this.durationTimeToString(randomAccessBar.Value)
                + "/" + durationTimeText;
            
            return valStr;
        }

        /// <summary>
        /// randomAccessBar 마우스 다운
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void randomAccessBar_MouseDown(object sender, MouseEventArgs e)
        {
            // Marks a drag as started and records where it began. setCurrentTime stops moving the
            // bar until the matching MouseUp clears the flag.
            this.isMousePress = true;
            this.pressValue = randomAccessBar.Value;
        }

        /// <summary>
        /// randomAccessBar 마우스 무브
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void randomAccessBar_MouseMove(object sender, MouseEventArgs e)
        {
            // Slider movement shows the tooltip for the bar's value as it changes.
            setRandSearchTime(randomAccessBar.Value);
        }

        private void randomAccessBar_MouseMove_1(object sender, MouseEventArgs e)
        {
            // Movement over the inner bar shows the tooltip for the value under the pointer,
            // converted from the x coordinate, whether or not a button is held.
            setRandSearchTime(randomAccessBar.getValueAtPosX(e.X));
        }

        /// <summary>
        /// playSpeedBar 마우스 업
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void playSpeedBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Applies the step chosen on release to the video handler, using the same table as
            // getCurrentSpeed. Without a handler, the release only hides the tooltip.
            VoDPlayer.hideToolTip();
            VoDPlayerVideoHandler handler = getVoDPlayerVideoHandler();
            
            if (handler == null) return;

            if (playSpeedBar.Value == 0)
            {
                handler.VoDMode = VoDPlayerMode.SpeedSlow4;
            }
            else if (playSpeedBar.Value == 1)
            {
                handler.VoDMode = VoDPlayerMode.SpeedSlow2;
            }
            else if (playSpeedBar.Value == 2)
            {
                handler.VoDMode = VoDPlayerMode.Normal;
            }
            else if (playSpeedBar.Value == 3)
            {
                handler.VoDMode = VoDPlayerMode.SpeedFast2;
            }
            else if (playSpeedBar.Value == 4)
            {
                handler.VoDMode = VoDPlayerMode.SpeedFast4;
            }
            else if (playSpeedBar.Value == 5)
            {
                handler.VoDMode = VoDPlayerMode.SpeedFast8;
            }

            // If the handler then reports a frame-step mode, the buttons are switched to the
            // playing state.
            if (this.checkPlayEachFrame())
            {
                this.pressStartButton();
            }
        }

        /// <summary>
        /// playSpeedBar 마우스 다운
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void playSpeedBar_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the starting step. playSpeedBar_MouseUp applies whatever step the bar ends
            // on.
            pressValue = playSpeedBar.Value;
        }

        /// <summary>
        /// randomAccessBar의 활성화 값이 변하면 자식들의 활성화 값도 전부 변화시킨다.
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void randomAccessBar_EnabledChanged(object sender, EventArgs e)
        {
            // Keeps the inner bar's and slider's own Enabled flags in step with the outer bar,
            // both when it is disabled and when it is re-enabled.
            bool enabled = randomAccessBar.Enabled;
            randomAccessBar.getBar().Enabled = enabled;
            randomAccessBar.getSlider().Enabled = enabled;
        }

        /// <summary>
        /// 앞 버튼
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void forwardRandomButton1_Click(object sender, EventArgs e)
        {
            // Jumps one minute ahead, clamped to the end: at 5000 of 5400, +60 gives 5060; at 5380
            // it gives 5400. Unlike a drag release, reaching the maximum still sends a seek rather
            // than a stop.
            int value = randomAccessBar.Value + 60;

            if (value > randomAccessBar.Maximum)
            {
                value = randomAccessBar.Maximum;
            }
            requestRandomAccess(value);
        }

        private void forwardRandomButton2_Click(object sender, EventArgs e)
        {
            // Jumps five minutes ahead (300 s), clamped to the bar's maximum the same way.
            int value = randomAccessBar.Value + 300;

            if (value > randomAccessBar.Maximum)
            {
                value = randomAccessBar.Maximum;
            }
            requestRandomAccess(value);
        }

        private void forwardRandomButton3_Click(object sender, EventArgs e)
        {
            // Jumps ten minutes ahead (600 s); at 5000 of 5400 the request is for 5400.
            int value = randomAccessBar.Value + 600;

            if (value > randomAccessBar.Maximum)
            {
                value = randomAccessBar.Maximum;
            }
            requestRandomAccess(value);
        }

        /// <summary>
        /// 뒤 버튼
        /// </summary>
        /// <param name="sender">연결자</param>
        /// <param name="e">이벤트</param>
        private void backwardRandomButton1_Click(object sender, EventArgs e)
        {
            // Jumps ten minutes back, floored at 0: at 400, 400 - 600 gives -200, so the request
            // is for second 0.
            int value = randomAccessBar.Value - 600;

            if (value < 0)
            {
                value = 0;
            }
            requestRandomAccess(value);
        }

        private void backwardRandomButton2_Click(object sender, EventArgs e)
        {
            // Jumps five minutes back (300 s), floored at 0.
            int value = randomAccessBar.Value - 300;

            if (value < 0)
            {
                value = 0;
            }
            requestRandomAccess(value);
        }

        private void backwardRandomButton3_Click(object sender, EventArgs e)
        {
            // Jumps one minute back (60 s), floored at 0.
            int value = randomAccessBar.Value - 60;

            if (value < 0)
            {
                value = 0;
            }
            requestRandomAccess(value);
        }
        
        /// <summary>
        /// 랜덤엑세스 요청
        /// </summary>
        /// <param name="val">시간</param>
        private void requestRandomAccess(int val)
        {
            // Sends the seek in milliseconds (val * 1000, so 300 becomes 300,000), then disables
            // the bar until pressStartButton enables it again. When the channel is missing or
            // disabled, nothing is sent and the bar stays enabled.
            if (!checkChannelAlive()) return;

            this.vodPlayerChannel.requestRandomAccess(val * 1000);            

            randomAccessBar.Enabled = false;
            Trace.WriteLine("randomAccessBar.Enabled = false ---4");
        }


        /// <summary>
        /// Shows the sender's Tag as the tooltip. It is attached only to ModeButtons whose Tag
        /// holds a string, as both casts require.
        /// </summary>
        private void onShowToolTip(Object sender,EventArgs e)
        {
            ModeButton modeButton;
            modeButton = (ModeButton)sender;
            VoDPlayer.showToolTip((String)modeButton.Tag);
        }

        /// <summary>
        /// Two overloads let the same hiding be attached to both EventHandler and MouseEventHandler
        /// events.
        /// </summary>
        private void onHideToolTip(Object sender, EventArgs e)
        {
            VoDPlayer.hideToolTip();
        }
        
        private void onHideToolTip(Object sender,MouseEventArgs e)
        {
            VoDPlayer.hideToolTip();
        }

        /// <summary>
        /// Speed text plus two trailing spaces, matching the spacing of the jump buttons' Tag
        /// strings.
        /// </summary>
        private void playSpeedBar_MouseEnter(Object sender, EventArgs e)
        {           
            String value = getCurrentSpeedText() + "  ";
            
            VoDPlayer.showToolTip(value);
        }

        /// <summary>
        /// True when the video handler's mode is NextFrame, NextIFrame, PastFrame or PastIFrame;
        /// false when the channel is missing or disabled.
        /// </summary>
        private bool checkPlayEachFrame()
        {
            VoDPlayerVideoHandler vHandler = null;

            if (!checkChannelAlive()) return false;

            if (this.vodPlayerChannel.getVoDPlayerStreamReceiver() != null)
            {
                vHandler = (VoDPlayerVideoHandler)this.vodPlayerChannel.getVoDPlayerStreamReceiver().getVideoHandler();
            }

            if (vHandler.VoDMode.Equals(VoDPlayerMode.NextFrame) ||
                vHandler.VoDMode.Equals(VoDPlayerMode.NextIFrame) ||
                vHandler.VoDMode.Equals(VoDPlayerMode.PastFrame) ||
                vHandler.VoDMode.Equals(VoDPlayerMode.PastIFrame))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the jump buttons' backdrop at Width - 167, 5 px left of the first jump button.
        /// Then draws the middle image centered on the seek bar at the top: with a 599-wide bar and
        /// a 40-wide image it starts at 299 - 20 = 279.
        /// </summary>
        private void VoDPlayerModeToolPanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(randomButtonsBg,
                    this.Width - 167, 46,
                    randomButtonsBg.Width, randomButtonsBg.Height);

         e.Graphics.DrawImage(this.randombarMidBg,
                randomAccessBar.Width / 2 - randombarMidBg.Width / 2, 0,
                    this.randombarMidBg.Width, this.randombarMidBg.Height);
        }

    }
}
