using System;
using System.Windows.Forms;

using weltedex.ui.comm;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace weltedex.ui
{
	/// <summary>
	/// The maintenance wizard's start: MainFrm is the first page, and the run ends when CompleteFrm closes
	/// and MForm.DisposeMForm disposes it.
	/// </summary>
	internal class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			// The HTTP CLI client logs through DebugView, which must exist before the first query.
			weltedex.debug.DebugView.initDebug(Common.DEBUG_FOLDER);
			Common.VERSION = Common.MAINTENANCE_VERSION;
			Common.FULL_VERSION = "Ver " + Common.VERSION;

			MForm.m_oMainFrm = new MainFrm();
			Application.Run(MForm.m_oMainFrm);
		}
	}
}
