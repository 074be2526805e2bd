// Stand-in: the console's tree opens this window, but no code of it survives beyond the DsForm slot; an empty titled content page.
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
