/*
 * Loads the player's skin images from bitmaps embedded in this assembly into public static fields
 * that other code reads directly. Init must run before any of these fields is used, because until
 * then every field is null. Each image is decoded from its manifest resource stream once, so
 * drawing code afterwards only works with the in-memory Bitmap objects.
 */
using System.Drawing;
using System.Reflection;

namespace Player.Resources
{
	public class PlayerResources
	{
		/// <summary>
		/// Background, bar and panel pieces; one line of Init sets each field from its own .bmp
		/// resource.
		/// </summary>
		public static Bitmap InfoBg;
		public static Bitmap InfoBg1;
		public static Bitmap InfoLabelBg;
		public static Bitmap LeftBar;
		public static Bitmap LeftMode;
		public static Bitmap LeftTop;
		public static Bitmap MidModeBg;
		public static Bitmap MidTop;
		public static Bitmap MidTopBg;
		public static Bitmap PanelMid;
		public static Bitmap RightBar;
		public static Bitmap RightMode;
		public static Bitmap RightTop;
		public static Bitmap Screen;
		public static Bitmap SearchBg;
		public static Bitmap ViewInfoBg;
		public static Bitmap DetailSearchBg;
		public static Bitmap RandomAccessBarBg;
		public static Bitmap RandomAccessMidBg;
		public static Bitmap RandomAccessActive;
		public static Bitmap RandomAccessActiveMid;
		public static Bitmap PlaySpeedBarBg;
		public static Bitmap Slider;
		public static Bitmap PlayTimeBg;
		public static Bitmap PlayTimeBg1;
		public static Bitmap ModeBg;
		public static Bitmap RandomButtonsBg;

		/// <summary>
		/// Button images come as Click, Hover and Normal triples, one per mouse state; the Arrow
		/// set appears twice, and the second set, with the 1 suffix, is loaded from files whose
		/// names end in 1.
		/// </summary>
		public static Bitmap CloseClick;
		public static Bitmap CloseHover;
		public static Bitmap CloseNormal;
		public static Bitmap MaxClick;
		public static Bitmap MaxHover;
		public static Bitmap MaxNormal;
		public static Bitmap MinClick;
		public static Bitmap MinHover;
		public static Bitmap MinNormal;
		public static Bitmap ArrowClick;
		public static Bitmap ArrowHover;
		public static Bitmap ArrowNormal;
		public static Bitmap ArrowClick1;
		public static Bitmap ArrowHover1;
		public static Bitmap ArrowNormal1;
		public static Bitmap SnapshotClick;
		public static Bitmap SnapshotHover;
		public static Bitmap SnapshotNormal;
		
		/// <summary>
		/// Assigns the fields in declaration order. If a resource name is not found,
		/// GetManifestResourceStream returns null and the Bitmap constructor throws, so one renamed
		/// or unembedded image stops Init and leaves every field after it unassigned. Calling Init
		/// again replaces each field with a new Bitmap.
		/// </summary>
		public static void Init()
		{
			// The images are embedded in the same assembly as this class, so that assembly is the
			// one searched for resources.
			Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

			// Each name is the namespace followed by the folder path and the file name, joined by
			// dots, so this one refers to Images/New/Player/InfoBg.bmp. The stream is not closed
			// here, because a Bitmap built from a stream needs that stream for the bitmap's whole
			// lifetime.
			InfoBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.InfoBg.bmp"));
			InfoBg1 = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.InfoBg1.bmp"));
			InfoLabelBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.InfoLabelBg.bmp"));
			LeftBar = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.LeftBar.bmp"));
			LeftMode = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.LeftMode.bmp"));
			LeftTop = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.LeftTop.bmp"));
			MidModeBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.MidModeBg.bmp"));
			MidTop = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.MidTop.bmp"));
			MidTopBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.MidTopBg.bmp"));
			PanelMid = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.PanelMid.bmp"));
			RightBar = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.RightBar.bmp"));
			RightMode = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.RightMode.bmp"));
			RightTop = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.RightTop.bmp"));
			Screen = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Screen.bmp"));
			SearchBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.SearchBg.bmp"));
			// Manifest resource lookup is case-sensitive, so lowercase names such as viewInfoBg
			// must match the embedded file name exactly, even though the field is named
			// ViewInfoBg.
			ViewInfoBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.viewInfoBg.bmp"));
			DetailSearchBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.detailSearchBg.bmp"));
			RandomAccessBarBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.randomaccessBarBg.bmp"));
			RandomAccessMidBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.randomaccessMidBg.bmp"));
			RandomAccessActive = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.randomaccessActive.bmp"));
			RandomAccessActiveMid = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.randomaccessActiveMid.bmp"));
			PlaySpeedBarBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.playSpeedBarBg.bmp"));
			Slider = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.slider.bmp"));
			PlayTimeBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.playTimeBg.bmp"));
			PlayTimeBg1 = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.playTimeBg1.bmp"));
			ModeBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.modeBg.bmp"));
			RandomButtonsBg = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.randomButtonsBg.bmp"));


			// Button images sit one folder deeper, under Buttons, which adds a segment to each
			// name.
			CloseClick = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.closeClick.bmp"));
			CloseHover = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.closeHover.bmp"));
			CloseNormal = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.closeNormal.bmp"));
			MaxClick = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.maxClick.bmp"));
			MaxHover = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.maxHover.bmp"));
			MaxNormal = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.maxNormal.bmp"));
			MinClick = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.minClick.bmp"));
			MinHover = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.minHover.bmp"));
			MinNormal = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.minNormal.bmp"));
			ArrowClick = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.arrowClick.bmp"));
			ArrowHover = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.arrowHover.bmp"));
			ArrowNormal = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.arrowNormal.bmp"));
			ArrowClick1 = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.arrowClick1.bmp"));
			ArrowHover1 = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.arrowHover1.bmp"));
			ArrowNormal1 = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.arrowNormal1.bmp"));
			SnapshotClick = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.snapshotClick.bmp"));
			SnapshotHover = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.snapshotHover.bmp"));
			SnapshotNormal = new Bitmap(executingAssembly.GetManifestResourceStream("Player.Images.New.Player.Buttons.snapshotNormal.bmp"));
		}
	}
}
