/*
 * Represents one alarm as a six-cell table row: the first three cells show id, notify name and
 * description, and the id and notify name stay readable as properties.
 */
using XPTable.Models;

namespace weltedex.ui.alarm
{
	public class AlarmItem : Row
	{
		private string m_sId = "";
		private string m_sNotifyName = "";

		public AlarmItem(string sId, string sNotifyName, string sDesc)
			: base(new string[6])
		{
			m_sId = sId;
			m_sNotifyName = sNotifyName;

			Cells[0].Text = sId;
			Cells[1].Text = sNotifyName;
			Cells[2].Text = sDesc;
		}

		public string Id
		{
			get
			{
				return m_sId;
			}
		}

		public string NotifyName 
		{
			get
			{
				return m_sNotifyName;
			}
		}
	}
}
