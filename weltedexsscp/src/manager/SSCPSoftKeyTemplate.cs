/*
 * Pairs a device model with a soft key list for a soft key template.
 */
using System.Collections;

namespace weltedex.sscp.manager
{
	public class SSCPSoftKeyTemplate : SSCPResult
	{
		//-----------------------------------------------------------------------------
		private DeviceType m_enDeviceType = DeviceType.UNKNOWN;
		/// <summary>
		/// The list is created in the constructor and has no setter, so it is filled in place. The
		/// device model reads DeviceType.UNKNOWN until set.
		/// </summary>
		private ArrayList m_oSoftKeyList = null;

		//-----------------------------------------------------------------------------
		public SSCPSoftKeyTemplate(string sCmdName, uint nMsgId)
			: base(sCmdName , nMsgId)
		{
			m_oSoftKeyList = new ArrayList();			
		}		

		//-----------------------------------------------------------------------------
		public DeviceType DeviceModel
		{
			get
			{
				return m_enDeviceType;
			}
			set
			{
				m_enDeviceType = value;
			}
		}
		//-----------------------------------------------------------------------------
		public ArrayList SoftKeyList
		{
			get
			{
				return m_oSoftKeyList;
			}
		}
	}
	
}
