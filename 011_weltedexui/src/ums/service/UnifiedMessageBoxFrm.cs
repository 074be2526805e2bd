// Stand-in: the console's tree opens this window, but no code of it survives beyond the DsForm slot; an empty titled content page.
using weltedex.share;

namespace weltedex.ui.ums.service
{
	public class UnifiedMessageBoxFrm : weltedex.share.control.ContentControl
	{
		public UnifiedMessageBoxFrm(MenuNode oServerNode)
		{
			this.Name = "UnifiedMessageBoxFrm";
			this.Text = "Unified Message Boxes";
		}
	}
}
