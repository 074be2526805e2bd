using weltedex.share;
using weltedex.sscp.manager;
using weltedex.ui.search;

namespace weltedex.ui.ums.service
{
	public class SynchronizeMessageBoxFrm : MessageBoxCreateFrm
	{
		/// <summary>
		/// The numbers holding a mail box; the request sets each box's configuration on its UMS server again.
		/// </summary>
		public SynchronizeMessageBoxFrm(MenuNode oServerNode)
			: base(oServerNode, FilterBox.SEARCH_UMS_SYNC_SEARCH, (int)MailBoxOperateType.MAILBOX_OPERATE_TYPE_SET_CONF, "Synchronize Message Boxes", "Synchronize Message Box")
		{
			this.Name = "SynchronizeMessageBoxFrm";
		}
	}
}
