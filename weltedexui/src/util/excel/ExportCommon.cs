using System;
using System.Collections;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;

namespace weltedex.ui.util.excel
{
	/// <summary>
	/// Look-ups that the exporters share without a server node of their own.
	/// </summary>
	public class ExportCommon
	{
		/// <summary>
		/// Finds the CM terminal with the given tag on the server selected in the main window;
		/// true and the entry when it exists.
		/// </summary>
		public static bool GetPgsqlExists(string sTerminalTag, ref CLdapEntry oEntry)
		{
			MenuNode oServerNode = Common.Main.getSelectedServerNode();
			if (oServerNode == null || sTerminalTag == null || sTerminalTag == "")
				return false;
			ArrayList alEntries = ((DServer)oServerNode.DS).Ldap.searchDirectory("(cmatTag=" + sTerminalTag + ")", Common.GetSearchBaseDnText(Common.PATH_TERMINAL));
			if (alEntries == null || alEntries.Count == 0)
				return false;
			oEntry = (CLdapEntry)alEntries[0];
			return true;
		}
	}
}
