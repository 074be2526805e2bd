// Stand-in: the console's tree opens this window, but no code of it survives beyond the DsForm slot; an empty titled content page.
using weltedex.share;

namespace weltedex.ui.ums.service
{
	public class MessageBoxCreateFrm : weltedex.share.control.ContentControl
	{
		public MessageBoxCreateFrm(MenuNode oServerNode)
		{
			this.Name = "MessageBoxCreateFrm";
			this.Text = "Create Message Boxes";
		}
	}
}
