// Stand-in: the console's tree opens this window, but no code of it survives beyond the DsForm slot; an empty titled content page.
using weltedex.share;

namespace weltedex.ui.media.service
{
	public class ServiceConfigurationFrm : weltedex.share.control.ContentControl
	{
		public ServiceConfigurationFrm(MenuNode oServerNode)
		{
			this.Name = "ServiceConfigurationFrm";
			this.Text = "RBT/MOH Service Configuration";
		}
	}
}
