// Stand-in: the console's tree opens this window, but no code of it survives beyond the DsForm slot; an empty titled content page.
using weltedex.share;

namespace weltedex.ui.ums.service
{
	public class SynchronizeMessageBoxFrm : weltedex.share.control.ContentControl
	{
		public SynchronizeMessageBoxFrm(MenuNode oServerNode)
		{
			this.Name = "SynchronizeMessageBoxFrm";
			this.Text = "Synchronize Message Boxes";
		}
	}
}
