using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using weltedex.comm;
using weltedex.share;
using weltedex.ui.login;

namespace weltedex.ui
{
	/// <summary>
	/// The console's start: one window that hosts the web-mode login (WebLoginFrm), which builds
	/// MainFrm into the same window. The first argument is the directory host, this machine when
	/// none is given; "-local" starts the local mode instead (LocalLoginFrm). "id password host port
	/// baseDn" (RemoteCmFrm's Connect SMM) logs in to that directory at once.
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

			if (args.Length > 0 && args[0].CompareTo("-local") == 0)
			{
				if (new LocalLoginFrm().ShowDialog() != DialogResult.OK)
					return;
				openLocal(oWindow);
			}
			else
			{
				WebLoginFrm oLogin = new WebLoginFrm(oWindow, args.Length > 2 ? args[2] : args.Length > 0 ? args[0] : "127.0.0.1");
				oLogin.Dock = DockStyle.Fill;
				oLogin.Name = "webLogin";
				oWindow.Controls.Add(oLogin);
				if (args.Length > 3)
					oWindow.Load += delegate { oLogin.login(args[0], args[1], args[3]); };
			}

			Application.Run(oWindow);
		}

		/// <summary>
		/// Local mode: the console's own password (smm.ini) was given, so every directory server of
		/// ldap-servers.xml is opened with the id and password kept there, each built as
		/// WebLoginFrm builds its one server node.
		/// </summary>
		private static void openLocal(Form oWindow)
		{
			MainFrm oMain = new MainFrm();
			oMain.Dock = DockStyle.Fill;
			oWindow.Controls.Add(oMain);

			XmlDocument oDoc = new XmlDocument();
			if (File.Exists(Common.LDAP_SERVERS_FILENAME))
				oDoc.Load(Common.LDAP_SERVERS_FILENAME);
			foreach (XmlNode oServer in oDoc.GetElementsByTagName("ldap-server"))
			{
				MenuNode oNode = new MenuNode();
				oNode.Id = oServer.Attributes["id"] != null ? oServer.Attributes["id"].Value : "";
				oNode.ImageIndex = oNode.SelectedImageIndex = 79;
				oNode.ForeColor = Color.Brown;
				oNode.SetNodeType(MenuNode.NT_LDAP_SERVER);
				oNode.DS = new DServer();
				oNode.Forms = new DsForm();
				DServer oDs = (DServer)oNode.DS;
				oDs.Host = oServer["ip"].InnerText;
				oDs.Port = int.Parse(oServer["port"].InnerText);
				oDs.UserId = oServer["username"].InnerText;
				oDs.Password = oServer["password"].InnerText;
				oDs.Timeout = oServer["timeout"] != null ? int.Parse(oServer["timeout"].InnerText) : 30;
				oNode.NodeText = oServer["name"].InnerText + " (" + oDs.Host + ":" + oDs.Port + ")";
				try
				{
					oMain.connectDS(oNode);
					oMain.setDsMenuNode(oNode);
				}
				catch (Exception e)
				{
					weltedex.debug.DebugView.Debug.println(e.ToString());
					MessageBox.Show(oWindow, oNode.NodeText + " : " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	}
}
