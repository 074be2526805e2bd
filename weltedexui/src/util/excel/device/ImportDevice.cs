/*
 * Keeps import state for one server menu node: the node passed to the constructor, a device flag,
 * and success and failure counts that start at zero.
 */
using weltedex.share;
using System.Windows.Forms;
using XPTable.Models;

namespace weltedex.ui.util.excel.device
{
	public partial class ImportDevice
	{
		#region 属性

		public const string NAME_GATE_KEEPER = "Gatekeeper";

		private MenuNode m_oServerNode = null;

		public bool bIsDevice = false;
		public int nSuccessDeviceCount = 0;
		public int nFailDeviceCount = 0;

		private ExcelExportImport m_oFrm = null;

		#endregion 属性

		#region 构造函数

		public ImportDevice(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		#endregion 构造函数
	}
}
