using System;
using System.Drawing;
using System.Windows.Forms;
using weltedex.ui.login;

namespace weltedex.ui
{
	/// <summary>
	/// The console's start: one window that hosts the web-mode login (WebLoginFrm), which builds
	/// MainFrm into the same window. The first argument is the directory host, this machine when
	/// none is given.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// DebugView.Debug is null until this runs, and every Debug.println needs it.
			weltedex.debug.DebugView.initDebug();

			Form oWindow = new Form();
			oWindow.Text = "Smart Multimedia Management";
			oWindow.ClientSize = new Size(1024, 700);
			oWindow.StartPosition = FormStartPosition.CenterScreen;

			WebLoginFrm oLogin = new WebLoginFrm(oWindow, args.Length > 0 ? args[0] : "127.0.0.1");
			oLogin.Dock = DockStyle.Fill;
			oLogin.Name = "webLogin";
			oWindow.Controls.Add(oLogin);

			Application.Run(oWindow);
		}
	}
}
