/*
 * Loads the program icon from an embedded resource stream into a shared static field, then
 * initializes the player and button resources; Init must run before FormIcon is read.
 */
using System.Xml.XPath;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Imaging;
using System.Resources;

namespace Player.Resources
{
	public class FormResources
	{
		public FormResources()
		{
		}

		public static System.Drawing.Icon FormIcon;

		public static void Init()
		{
			Assembly assm = Assembly.GetExecutingAssembly();

			FormResources.FormIcon = new Icon(assm.GetManifestResourceStream("Player.Images.icon.program.ico"));

			PlayerResources.Init();
			PlayerButtonResources.Init();
		}
	}
}
