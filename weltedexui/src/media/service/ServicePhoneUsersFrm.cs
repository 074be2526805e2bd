/*
 * An empty content page titled for service phone users on a server node.
 */
using weltedex.share;

namespace weltedex.ui.media.service
{
	public class ServicePhoneUsersFrm : weltedex.share.control.ContentControl
	{
		public ServicePhoneUsersFrm(MenuNode oServerNode)
		{
			this.Name = "ServicePhoneUsersFrm";
			this.Text = "Service Phone Users";
		}
	}
}
