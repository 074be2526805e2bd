/*
 * A titled, empty content page for RBT and MOH service configuration on a server node.
 */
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
