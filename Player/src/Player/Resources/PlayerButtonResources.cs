/*
 * Holds the player's button and jog images as static bitmaps, built from resources embedded in the
 * executing assembly. Nothing is loaded until Init runs, so the fields stay null before that and
 * Init has to come before any control reads them. Each button has a Normal, Hover and Click image,
 * Pause, Reverse, Start and Stop also have an Active field, and the Jog fields form a numbered
 * series of 32 images.
 */
using System.Drawing;
using System.Reflection;

namespace Player.Resources
{
	/// <summary>
	/// Summary description for PlayerButtonResources.
	/// </summary>
	public class PlayerButtonResources
	{
		#region button resources
		/// <summary>
		/// Numbered series Jog01 to Jog32, filled from the files 01.bmp to 32.bmp in the Jog
		/// resource folder, with the field number matching the file number.
		/// </summary>
		public static Bitmap Jog01;
	 	public static Bitmap Jog02;
	 	public static Bitmap Jog03;
	 	public static Bitmap Jog04;
	 	public static Bitmap Jog05;
	 	public static Bitmap Jog06;
	 	public static Bitmap Jog07;
	 	public static Bitmap Jog08;
	 	public static Bitmap Jog09;
	 	public static Bitmap Jog10;
	 	public static Bitmap Jog11;
	 	public static Bitmap Jog12;
	 	public static Bitmap Jog13;
	 	public static Bitmap Jog14;
	 	public static Bitmap Jog15;
	 	public static Bitmap Jog16;
	 	public static Bitmap Jog17;
	 	public static Bitmap Jog18;
	 	public static Bitmap Jog19;
	 	public static Bitmap Jog20;
	 	public static Bitmap Jog21;
	 	public static Bitmap Jog22;
	 	public static Bitmap Jog23;
	 	public static Bitmap Jog24;
	 	public static Bitmap Jog25;
	 	public static Bitmap Jog26;
	 	public static Bitmap Jog27;
	 	public static Bitmap Jog28;
	 	public static Bitmap Jog29;
	 	public static Bitmap Jog30;
	 	public static Bitmap Jog31;
	 	public static Bitmap Jog32;
	 	/// <summary>
	 	/// Mode-button images, one field per button and state, each named as the button followed by
	 	/// its state.
	 	/// </summary>
	 	public static Bitmap IFrameNextClick;
	 	public static Bitmap IFrameNextHover;
	 	public static Bitmap IFrameNextNormal;
	 	public static Bitmap IFrameReverseClick;
	 	public static Bitmap IFrameReverseHover;
	 	public static Bitmap IFrameReverseNormal;
	 	public static Bitmap Minus10Click;
	 	public static Bitmap Minus10Hover;
	 	public static Bitmap Minus10Normal;
	 	public static Bitmap Minus1Click;
	 	public static Bitmap Minus1Hover;
	 	public static Bitmap Minus1Normal;
	 	public static Bitmap Minus5Click;
	 	public static Bitmap Minus5Hover;
	 	public static Bitmap Minus5Normal;
	 	public static Bitmap PauseClick;
	 	public static Bitmap PauseHover;
	 	public static Bitmap PauseNormal;
	 	public static Bitmap PauseActive;
	 	public static Bitmap PFrameNextClick;
	 	public static Bitmap PFrameNextHover;
	 	public static Bitmap PFrameNextNormal;
	 	public static Bitmap PFrameReverseClick;
	 	public static Bitmap PFrameReverseHover;
	 	public static Bitmap PFrameReverseNormal;
	 	public static Bitmap Plus10Click;
	 	public static Bitmap Plus10Hover;
	 	public static Bitmap Plus10Normal;
	 	public static Bitmap Plus1Click;
	 	public static Bitmap Plus1Hover;
	 	public static Bitmap Plus1Normal;
	 	public static Bitmap Plus5Click;
	 	public static Bitmap Plus5Hover;
	 	public static Bitmap Plus5Normal;
	 	public static Bitmap ReverseClick;
	 	public static Bitmap ReverseHover;
	 	public static Bitmap ReverseNormal;
	 	public static Bitmap ReverseActive;
	 	public static Bitmap StartClick;
	 	public static Bitmap StartHover;
	 	public static Bitmap StartNormal;
	 	public static Bitmap StartActive;
	 	public static Bitmap StopClick;
	 	public static Bitmap StopHover;
	 	public static Bitmap StopNormal;
		public static Bitmap StopActive;

		/// <summary>
		/// Open-file button images, which have no Active state.
		/// </summary>
		public static Bitmap FileOpenNormal;
		public static Bitmap FileOpenHover;
		public static Bitmap FileOpenClick;

		#endregion

		/// <summary>
		/// All members are static, so an instance carries no state and the images are reached
		/// through the class itself.
		/// </summary>
		public PlayerButtonResources()
		{
		}

		/// <summary>
		/// Calling Init again builds new Bitmap objects and replaces the references held in the
		/// fields.
		/// </summary>
		public static void Init()
		{
			// Resources are looked up in the assembly that contains this code, so the images have
			// to be embedded in that assembly.
			Assembly assembly = Assembly.GetExecutingAssembly();

			// Jog Button add
			Jog01 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.01.bmp"));
			// A manifest resource name is the root namespace, then the folder path joined by dots,
			// then the file name; moving or renaming an image file changes that name. For an
			// unknown name GetManifestResourceStream returns null and the Bitmap constructor then
			// throws, so Init stops at that line and every field after it stays null.
			Jog02 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.02.bmp"));
			Jog03 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.03.bmp"));
			Jog04 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.04.bmp"));
			Jog05 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.05.bmp"));
			Jog06 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.06.bmp"));
			Jog07 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.07.bmp"));
			Jog08 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.08.bmp"));
			Jog09 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.09.bmp"));
			Jog10 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.10.bmp"));
			Jog11 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.11.bmp"));
			Jog12 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.12.bmp"));
			Jog13 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.13.bmp"));
			Jog14 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.14.bmp"));
			Jog15 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.15.bmp"));
			Jog16 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.16.bmp"));
			Jog17 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.17.bmp"));
			Jog18 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.18.bmp"));
			Jog19 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.19.bmp"));
			Jog20 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.20.bmp"));
			Jog21 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.21.bmp"));
			Jog22 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.22.bmp"));
			Jog23 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.23.bmp"));
			Jog24 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.24.bmp"));
			Jog25 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.25.bmp"));
			Jog26 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.26.bmp"));
			Jog27 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.27.bmp"));
			Jog28 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.28.bmp"));
			Jog29 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.29.bmp"));
			Jog30 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.30.bmp"));
			Jog31 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.31.bmp"));
			// The streams are never closed here; GDI+ needs the source stream to stay open for as
			// long as a bitmap built from it is in use.
			Jog32 = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.Jog.32.bmp"));

			// Mode Button add
			IFrameNextClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.iFrameNextClick.bmp"));
			IFrameNextHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.iFrameNextHover.bmp"));
			IFrameNextNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.iFrameNextNormal.bmp"));
			IFrameReverseClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.iFrameReverseClick.bmp"));
			IFrameReverseHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.iFrameReverseHover.bmp"));
			IFrameReverseNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.iFrameReverseNormal.bmp"));
			Minus10Click = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus10Click.bmp"));
			Minus10Hover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus10Hover.bmp"));
			Minus10Normal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus10Normal.bmp"));
			Minus1Click = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus1Click.bmp"));
			Minus1Hover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus1Hover.bmp"));
			Minus1Normal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus1Normal.bmp"));
			Minus5Click = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus5Click.bmp"));
			Minus5Hover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus5Hover.bmp"));
			Minus5Normal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.minus5Normal.bmp"));
			PauseClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pauseClick.bmp"));
			PauseHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pauseHover.bmp"));
			PauseNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pauseNormal.bmp"));
			// Active images are loaded here for Pause and further down for Start and Stop.
			PauseActive = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pauseActive.bmp"));
			PFrameNextClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pFrameNextClick.bmp"));
			PFrameNextHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pFrameNextHover.bmp"));
			PFrameNextNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pFrameNextNormal.bmp"));
			PFrameReverseClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pFrameReverseClick.bmp"));
			PFrameReverseHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pFrameReverseHover.bmp"));
			PFrameReverseNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.pFrameReverseNormal.bmp"));
			Plus10Click = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus10Click.bmp"));
			Plus10Hover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus10Hover.bmp"));
			Plus10Normal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus10Normal.bmp"));
			Plus1Click = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus1Click.bmp"));
			Plus1Hover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus1Hover.bmp"));
			Plus1Normal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus1Normal.bmp"));
			Plus5Click = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus5Click.bmp"));
			Plus5Hover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus5Hover.bmp"));
			Plus5Normal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.plus5Normal.bmp"));
			ReverseClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.reverseClick.bmp"));
			ReverseHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.reverseHover.bmp"));
			ReverseNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.reverseNormal.bmp"));
			StartClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.startClick.bmp"));
			StartHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.startHover.bmp"));
			StartNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.startNormal.bmp"));
			StartActive = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.startActive.bmp"));
			StopClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.stopClick.bmp"));
			StopHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.stopHover.bmp"));
			StopNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.stopNormal.bmp"));
			StopActive = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.stopActive.bmp"));

			// The open-file images come from the same ModeButtons resource folder as the mode
			// buttons.
			FileOpenNormal = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.fileOpenNormal.bmp"));
			FileOpenHover = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.fileOpenHover.bmp"));
			FileOpenClick = new Bitmap(assembly.GetManifestResourceStream("Player.Images.New.Player.ModeButtons.fileOpenClick.bmp"));
		}
	}
}
