// Stand-in: the console's tree opens this window, but no code of it survives beyond the DsForm slot; an empty titled content page.
using weltedex.share;

namespace weltedex.ui.media.service
{
	public class RBTSynchronizeFrm : weltedex.share.control.ContentControl
	{
		public RBTSynchronizeFrm(MenuNode oServerNode)
		{
			this.Name = "RBTSynchronizeFrm";
			this.Text = "RBT Synchronize";
		}
	}
}
