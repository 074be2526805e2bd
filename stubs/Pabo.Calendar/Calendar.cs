// Stand-in for the Pabo.Calendar month calendar, written from its callers in this repo: the Windows Forms calendar with date items and the selected dates.
using System;
using System.Drawing;

namespace Pabo.Calendar
{
	/// <summary>A date marked on the calendar with a text.</summary>
	public class DateItem
	{
		public DateTime Date;
		public string Text = "";
	}

	/// <summary>The dates selected on a calendar, first to last.</summary>
	public class SelectedDatesCollection
	{
		private DateTime m_oFirst;
		private int m_nCount;
		internal SelectedDatesCollection(DateTime oFirst, DateTime oLast) { m_oFirst = oFirst.Date; m_nCount = (int)(oLast.Date - m_oFirst).TotalDays + 1; }
		public int Count { get { return m_nCount; } }
		public DateTime this[int nIndex] { get { return m_oFirst.AddDays(nIndex); } }
	}

	/// <summary>Month calendar; marked dates are shown bold by the base control.</summary>
	public class MonthCalendar : System.Windows.Forms.MonthCalendar
	{
		// Mono leaves the day numbers out when a line of the font is taller than its day cell (DejaVu Sans,
		// the default here); Liberation Sans fits
		public MonthCalendar() { Font = new Font("Liberation Sans", 8.25F); }
		public SelectedDatesCollection SelectedDates { get { return new SelectedDatesCollection(SelectionStart, SelectionEnd); } }
	}
}
