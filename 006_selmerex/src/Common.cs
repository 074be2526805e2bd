using System;
using System.Collections;
using System.Net;
using System.Windows.Forms;
using weltedex.share.control;

namespace weltedex.comm
{
	/// <summary>
	/// The piece of weltedex.comm.Common that the web manager pages call. The console keeps the same
	/// members in its own pieces (011 Common.7.cs); this library does not link the console, so it
	/// holds them itself, the way 018 holds its own copy of the directory paths.
	/// </summary>
	public partial class Common
	{
		/// <summary>
		/// All controls under the parent, breadth first; the parent itself is not included.
		/// </summary>
		private static Control[] GetAllControls(Control parentControl)
		{
			ArrayList aControlList = new ArrayList();
			Queue controlQueue = new Queue();
			controlQueue.Enqueue(parentControl.Controls);
			while (controlQueue.Count > 0)
			{
				Control.ControlCollection controls = (Control.ControlCollection)controlQueue.Dequeue();
				foreach (Control control in controls)
				{
					aControlList.Add(control);
					controlQueue.Enqueue(control.Controls);
				}
			}
			return (Control[])aControlList.ToArray(typeof(Control));
		}

		/// <summary>
		/// True when any IDataModel control on the page differs from its baseline.
		/// </summary>
		public static bool isChangedControl(Control oForm)
		{
			Control[] oControls = GetAllControls(oForm);
			for (int i = 0; i < oControls.Length; i++)
			{
				if (oControls[i] is IDataModel && ((IDataModel)oControls[i]).isChanged())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Makes the current value of every IDataModel control its new baseline.
		/// </summary>
		public static void resetChangedControls(Control oControl)
		{
			Control[] allControls = GetAllControls(oControl);
			for (int i = 0; i < allControls.Length; i++)
			{
				if (allControls[i] is IDataModel)
				{
					((IDataModel)allControls[i]).resetChanged();
				}
			}
		}

		/// <summary>
		/// The network address of an IPv4 address and mask, e.g. 192.168.10.1/255.255.255.0 gives
		/// 192.168.10.0.
		/// </summary>
		public static string getNatIpAddr(string sIpAddr, string sNetMask)
		{
			long lIP = IPAddress.Parse(sIpAddr).Address;
			long lMask = IPAddress.Parse(sNetMask).Address;
			return new IPAddress(lIP & lMask).ToString();
		}
	}
}
