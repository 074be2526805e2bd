// Stand-in: the console's tree opens this window, but no code of it survives beyond the DsForm slot; an empty titled content page.
using weltedex.share;

namespace weltedex.ui.media.service_users
{
	public class ServiceAddressFrm : weltedex.share.control.ContentControl
	{
		public ServiceAddressFrm(MenuNode oServerNode)
		{
			this.Name = "ServiceAddressFrm";
			this.Text = "Service Address";
		}
	}
}
