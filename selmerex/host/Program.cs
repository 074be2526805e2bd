using System;
using System.Windows.Forms;

namespace selmerexhost
{
	/// <summary>
	/// Example host of the web manager (the part a web page's container plays): a window that
	/// puts the first WebLoginPage into itself. Usage: selmerexhost.exe [IP-PBX address]
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			string sHost = (args.Length > 0) ? args[0] : "127.0.0.1";

			weltedex.debug.DebugView.initDebug();
			Application.EnableVisualStyles();

			Form oForm = new Form();
			oForm.Text = "Web Manager - " + sHost;
			oForm.ClientSize = new System.Drawing.Size(1024, 720);

			selmerex.WebLoginPage oPage = new selmerex.WebLoginPage(oForm, sHost);
			oPage.Dock = DockStyle.Fill;
			oForm.Controls.Add(oPage);

			Application.Run(oForm);
		}
	}
}
