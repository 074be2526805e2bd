// Stand-in for the RibbonStyle.RibbonMenuButton button, written from its callers in this repo (the enums hold every spelling the callers use).
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
	/// <summary>
	/// A plain Button carrying the ribbon properties the designers set; the hover and press
	/// colours are shown through the flat-style appearance.
	/// </summary>
	public class RibbonMenuButton : Button
	{
		public enum e_arrow { None, none = None, ARROW_NONE = None, NO = None, Null = None, IsNone = None, Invisible = None, NoARROW = None, Down, DOWN = Down, down = Down, left }
		public enum e_groupPos { None, none = None, POS_NONE = None, NonGrouping = None, NOUSE = None, Clear = None, Alone = None, alone = None, Left, RIGHT, TILE }
		public enum e_imagelocation { Top, top = Top, up = Top, Left, LEFT = Left, Near = Left, Center, CENTER = Center, centered = Center, middle = Center, Middle = Center, ImageOnly = Center, IL_NONE, NOUSE = IL_NONE }
		public enum e_showbase { Yes, Always = Yes, ALWAYS = Yes, always = Yes, All = Yes, standard = Yes, NONE, NEVER = NONE, NoBASE = NONE, Auto, Move = Auto, OnCheck = Auto, Show_on = Auto }
		public enum e_splitbutton { No, None = No, none = No, NONE = No, SPLIT_NONE = No, NotSplit = No, NOUSE = No, button = No }

		private Color m_oColorOn, m_oColorPress;

		public e_arrow Arrow { get; set; }
		public e_groupPos GroupPos { get; set; }
		public e_imagelocation ImageLocation { get; set; }
		public e_showbase ShowBase { get; set; }
		public e_splitbutton SplitButton { get; set; }
		public Color ColorBase { get; set; }
		public Color ColorBaseStroke { get; set; }
		public Color ColorOnStroke { get; set; }
		public Color ColorPressStroke { get; set; }
		public int FadingSpeed { get; set; }
		public int ImageOffset { get; set; }
		public int Radius { get; set; }
		public int SplitDistance { get; set; }
		public bool IsPressed { get; set; }
		public bool KeepPress { get; set; }
		public Point MaxImageSize { get; set; }
		public Point MenuPos { get; set; }
		public string Title { get; set; }

		public Color ColorOn
		{
			get { return m_oColorOn; }
			set { m_oColorOn = value; FlatAppearance.MouseOverBackColor = value; }
		}

		public Color ColorPress
		{
			get { return m_oColorPress; }
			set { m_oColorPress = value; FlatAppearance.MouseDownBackColor = value; }
		}
	}
}
