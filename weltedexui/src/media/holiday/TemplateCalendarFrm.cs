/*
 * Keeps an in-memory map from each calendar day to the day templates that fall on it, and drives
 * the calendar and the day list from that map. LoadDayList clears everything, reads all template
 * entries from the directory and expands each one into per-day CalendarItems through
 * CalculateHoliday. ShowDayItems then bolds every mapped day and lists the items of the
 * selection's first day. CalculateHoliday is public and first removes a template's days by id, so
 * one template can be recalculated without a full reload. The add and edit dialogs are followed
 * only by ShowDayItems, while delete and the template list reload everything.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.media.holiday.Prop;
using Pabo.Calendar;

namespace weltedex.ui.media.holiday
{
	/// <summary>
	/// Calendar of the day templates (apocDayTemplate under PATH_DAY_TEMPLATE): every day a
	/// template covers is shown bold, and the templates of the selected day are listed beside
	/// the calendar. Holidays (a start day, a number of days or an end day) and repeat conditions
	/// (weekdays of chosen weeks of the month, from a start day up to an optional end day) are
	/// added, edited and deleted here or in the template list (HolidayListFrm).
	/// </summary>
	public class TemplateCalendarFrm : weltedex.share.control.ContentControl, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Days an open-ended template is shown for, counted from today.
		/// </summary>
		private const int OPEN_END_DAYS = 731;

		private MenuNode m_oServerNode;
		/// <summary>
		/// Names are only added, by CalculateHoliday, and emptied by LoadDayList, so a changed or
		/// removed name stays here until the next LoadDayList.
		/// </summary>
		private Hashtable m_oDayTemplateHash = new Hashtable();
		/// <summary>
		/// yyyyMMdd -> ArrayList of the CalendarItems of that day.
		/// </summary>
		private Hashtable m_oDayItems = new Hashtable();

		private Pabo.Calendar.MonthCalendar calHoliday;
		private System.Windows.Forms.ListView lvDayItems;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenuStrip cmsCalendar;
		private System.Windows.Forms.ToolStripMenuItem miSetHoliday;
		private System.Windows.Forms.ToolStripMenuItem miRepeatCondition;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.Windows.Forms.ToolStripMenuItem miDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miDayTemplateList;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.ComponentModel.IContainer components = null;

		public TemplateCalendarFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();

			// InitializeComponent must run first, because LoadDayList fills the calendar and list
			// it creates; levelControl then drops the menus for monitor users.
			LoadDayList();
			levelControl();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.calHoliday = new Pabo.Calendar.MonthCalendar();
			this.lvDayItems = new System.Windows.Forms.ListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmsCalendar = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miSetHoliday = new System.Windows.Forms.ToolStripMenuItem();
			this.miRepeatCondition = new System.Windows.Forms.ToolStripMenuItem();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miDayTemplateList = new System.Windows.Forms.ToolStripMenuItem();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsCalendar.SuspendLayout();
			this.SuspendLayout();
			// 
			// calHoliday
			// 
			this.calHoliday.CalendarDimensions = new System.Drawing.Size(3, 2);
			this.calHoliday.ContextMenuStrip = this.cmsCalendar;
			this.calHoliday.Location = new System.Drawing.Point(8, 34);
			this.calHoliday.MaxSelectionCount = 31;
			this.calHoliday.Name = "calHoliday";
			this.calHoliday.TabIndex = 0;
			this.calHoliday.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.calHoliday_DateSelected);
			// 
			// lvDayItems
			// 
			this.lvDayItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvDayItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chName,
			this.chType,
			this.chDescription});
			this.lvDayItems.ContextMenuStrip = this.cmsCalendar;
			this.lvDayItems.FullRowSelect = true;
			this.lvDayItems.GridLines = true;
			this.lvDayItems.HideSelection = false;
			this.lvDayItems.Location = new System.Drawing.Point(8, 340);
			this.lvDayItems.Name = "lvDayItems";
			this.lvDayItems.Size = new System.Drawing.Size(640, 118);
			this.lvDayItems.TabIndex = 1;
			this.lvDayItems.View = System.Windows.Forms.View.Details;
			this.lvDayItems.DoubleClick += new System.EventHandler(this.miProperties_Click);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 160;
			// 
			// chType
			// 
			this.chType.Text = "Type";
			this.chType.Width = 120;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 300;
			// 
			// cmsCalendar
			// 
			this.cmsCalendar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miSetHoliday,
			this.miRepeatCondition,
			this.miProperties,
			this.miDelete,
			this.toolStripSeparator1,
			this.miDayTemplateList,
			this.miRefresh});
			this.cmsCalendar.Name = "cmsCalendar";
			// 
			// miSetHoliday
			// 
			this.miSetHoliday.Name = "miSetHoliday";
			this.miSetHoliday.Text = "Set Holiday";
			this.miSetHoliday.Click += new System.EventHandler(this.miSetHoliday_Click);
			// 
			// miRepeatCondition
			// 
			this.miRepeatCondition.Name = "miRepeatCondition";
			this.miRepeatCondition.Text = "Repeat Condition";
			this.miRepeatCondition.Click += new System.EventHandler(this.miRepeatCondition_Click);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// miDelete
			// 
			this.miDelete.Name = "miDelete";
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miDayTemplateList
			// 
			this.miDayTemplateList.Name = "miDayTemplateList";
			this.miDayTemplateList.Text = "Day Template List";
			this.miDayTemplateList.Click += new System.EventHandler(this.miDayTemplateList_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// TemplateCalendarFrm
			// 
			this.Controls.Add(this.calHoliday);
			this.Controls.Add(this.lvDayItems);
			this.Name = "TemplateCalendarFrm";
			this.Size = new System.Drawing.Size(658, 467);
			this.Text = "Holiday";
			this.cmsCalendar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Monitor-level users may only look.
		/// </summary>
		public void levelControl()
		{
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				calHoliday.ContextMenuStrip = null;
				lvDayItems.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Names of all day templates, so the dialogs can refuse a duplicate name.
		/// </summary>
		public Hashtable DayTemplateHash
		{
			get { return m_oDayTemplateHash; }
		}

		public Pabo.Calendar.MonthCalendar HolidayCalendar
		{
			get { return calHoliday; }
		}

		public SelectedDatesCollection GetSelectedItems()
		{
			return calHoliday.SelectedDates;
		}

		/// <summary>
		/// Reads every day template again and redraws the calendar.
		/// </summary>
		public void LoadDayList()
		{
			try
			{
				// Both tables are cleared first, so templates deleted elsewhere disappear and
				// every entry is recalculated from scratch.
				m_oDayTemplateHash.Clear();
				m_oDayItems.Clear();

				ArrayList arrDayList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=apocDayTemplate)", Common.GetSearchBaseDnText(Common.PATH_DAY_TEMPLATE));
				// An entry that fails to parse, such as an apatTag that is not a number, throws
				// out of the loop, so the entries after it are not shown.
				for (int i = 0; i < arrDayList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrDayList[i];
					CalculateHoliday(GetValue(oEntry, "apatTag"), GetValue(oEntry, "apatDtplName"), GetValue(oEntry, "description"),
						GetValue(oEntry, "apatDtplType"), GetValue(oEntry, "apatDtplMonthly"), GetValue(oEntry, "apatDtplWeekly"),
						GetValue(oEntry, "apatDtplSD"), GetValue(oEntry, "apatDtplED"), GetValue(oEntry, "apatDtplIsED"),
						GetValue(oEntry, "apatDtplIsSpecific"), GetValue(oEntry, "apatDtplDuration"), oEntry);
				}
			}
			catch (Exception e)
			{
				// On any failure the error is shown and TimeoutRestart is called. The days loaded
				// before the failure are still drawn by ShowDayItems below.
				weltedex.debug.DebugView.Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, e.Message);
			}
			ShowDayItems();
		}

		private static string GetValue(CLdapEntry oEntry, string sName)
		{
			// A missing attribute reads as an empty string, which CalculateHoliday treats as not
			// set: no start day, the default type, no end day.
			return oEntry.Attributes.ContainsKey(sName) ? ((CAttribute)oEntry.Attributes[sName]).Value : "";
		}

		/// <summary>
		/// Puts one day template on the calendar, replacing the days it had before. A holiday
		/// (type 0) covers its start day, then up to its end day when it has one, else its number of
		/// days. A repeat condition (type 1) covers, from its start day, the weekdays set in
		/// sWeekly (Sunday first) of the weeks of the month set in sMonthly; days are computed up to
		/// its end day, or two years from today when it has none.
		/// </summary>
		public void CalculateHoliday(string sId, string sName, string sDescription, string sType, string sMonthly, string sWeekly,
			string sStartDate, string sEndDate, string sIsEndDate, string sIsSpecificDay, string sDuration, CLdapEntry oEntry)
		{
			int nId = int.Parse(sId);
			// Removing by id first means recalculating an edited template replaces its days
			// instead of adding a second copy.
			RemoveDayItems(nId);
			if (sName.Length > 0 && !m_oDayTemplateHash.ContainsKey(sName))
				m_oDayTemplateHash.Add(sName, sName);
			// Without a start day, the template keeps its name in the hash but covers no days.
			if (sStartDate.Length == 0)
				return;

			DateTime oStart = DateTime.ParseExact(sStartDate, "yyyyMMdd", null);
			// Without an end day (IsED not 1, or ED empty), the range ends OPEN_END_DAYS after
			// today. A start after that point gives no days.
			DateTime oEnd = DateTime.Today.AddDays(OPEN_END_DAYS);
			if (sIsEndDate == "1" && sEndDate.Length > 0)
				oEnd = DateTime.ParseExact(sEndDate, "yyyyMMdd", null);

			// An empty type counts as a holiday.
			int nType = (sType.Length > 0) ? int.Parse(sType) : HolidayListFrm.TYPE_HOLIDAY;
			if (nType == HolidayListFrm.TYPE_HOLIDAY && !(sIsEndDate == "1" && sEndDate.Length > 0))
			{
				// A specific-day holiday, or one whose duration is missing, non-numeric or not
				// above zero, covers one day. A duration of 3 ends at start + (3 - 1), covering
				// the start day and the two after it.
				int nDays = 1;
				if (sIsSpecificDay != "1" && Common.IsNumeric(sDuration) && int.Parse(sDuration) > 0)
					nDays = int.Parse(sDuration);
				oEnd = oStart.AddDays(nDays - 1);
			}

			// The range includes both ends. Holidays keep every day in it; repeat conditions keep
			// only the days that pass both the week and the weekday filter.
			for (DateTime oDay = oStart; oDay <= oEnd; oDay = oDay.AddDays(1))
			{
				if (nType != HolidayListFrm.TYPE_HOLIDAY)
				{
					// The week of the month, 0-based, counting Sunday-first weeks from the 1st. In
					// a month whose 1st is a Wednesday (DayOfWeek 3), day 4 gives (4 + 3 - 1) / 7
					// = 0 and day 5 gives 7 / 7 = 1. The highest value is 5, reached on day 31 of
					// a month starting on a Saturday.
					int nWeek = (oDay.Day + (int)new DateTime(oDay.Year, oDay.Month, 1).DayOfWeek - 1) / 7;
					if (!IsSet(sWeekly, (int)oDay.DayOfWeek) || !IsSet(sMonthly, nWeek))
						continue;
				}

				// Each covered day gets its own item carrying every field of the template and its
				// entry, so any of its days can open or delete the whole template.
				CalendarItem oItem = new CalendarItem();
				oItem.Date = oDay;
				oItem.Text = sName;
				oItem.Alias = sName;
				oItem.Id = nId;
				oItem.Description = sDescription;
				oItem.HolidayType = nType;
				oItem.MonthlyString = sMonthly;
				oItem.WeekString = sWeekly;
				oItem.StartDate = sStartDate;
				oItem.EndDate = sEndDate;
				oItem.IsEndDate = (sIsEndDate == "1") ? 1 : 0;
				oItem.SpecifyDay = (sIsSpecificDay == "1") ? 1 : 0;
				oItem.Duration = sDuration;
				oItem.LdapEntry = oEntry;

				string sKey = oDay.ToString("yyyyMMdd");
				if (!m_oDayItems.ContainsKey(sKey))
					m_oDayItems.Add(sKey, new ArrayList());
				((ArrayList)m_oDayItems[sKey]).Add(oItem);
			}
		}

		private static bool IsSet(string sFlags, int nIndex)
		{
			// A null or short flag string counts as not set; for example, a five-character
			// sMonthly never matches week 5.
			return sFlags != null && nIndex < sFlags.Length && sFlags[nIndex] == '1';
		}

		private void RemoveDayItems(int nId)
		{
			// Empty days are collected and removed after the loop, because a Hashtable cannot be
			// changed while foreach walks it. Items are removed backwards so the indexes still to
			// be visited stay valid.
			ArrayList oEmpty = new ArrayList();
			foreach (DictionaryEntry oDay in m_oDayItems)
			{
				ArrayList oItems = (ArrayList)oDay.Value;
				for (int i = oItems.Count - 1; i >= 0; i--)
				{
					if (((CalendarItem)oItems[i]).Id == nId)
						oItems.RemoveAt(i);
				}
				if (oItems.Count == 0)
					oEmpty.Add(oDay.Key);
			}
			for (int i = 0; i < oEmpty.Count; i++)
				m_oDayItems.Remove(oEmpty[i]);
		}

		/// <summary>
		/// Bolds the covered days and lists the templates of the selected day.
		/// </summary>
		private void ShowDayItems()
		{
			ArrayList oDates = new ArrayList();
			foreach (string sKey in m_oDayItems.Keys)
				oDates.Add(DateTime.ParseExact(sKey, "yyyyMMdd", null));
			// Every day with at least one item is bolded, and RemoveDayItems drops days whose
			// lists become empty.
			calHoliday.BoldedDates = (DateTime[])oDates.ToArray(typeof(DateTime));

			lvDayItems.Items.Clear();
			// Only the first day of the selection (SelectionStart) is listed, even when several
			// days are selected.
			ArrayList oItems = (ArrayList)m_oDayItems[calHoliday.SelectionStart.ToString("yyyyMMdd")];
			for (int i = 0; oItems != null && i < oItems.Count; i++)
			{
				CalendarItem oItem = (CalendarItem)oItems[i];
				ListViewItem oRow = new ListViewItem(new string[] { oItem.Alias,
					(oItem.HolidayType == HolidayListFrm.TYPE_HOLIDAY) ? "Holiday" : "Repeat Condition", oItem.Description });
				oRow.Tag = oItem;
				lvDayItems.Items.Add(oRow);
			}
		}

		/// <summary>
		/// The template to work on: the row chosen in the day list, the only template of the day,
		/// or the one picked in HolidayMultiListFrm when the day has several.
		/// </summary>
		private CalendarItem GetSelectedItem(int nMode)
		{
			// A row chosen in the list takes priority over the calendar selection.
			if (lvDayItems.SelectedItems.Count > 0)
				return (CalendarItem)lvDayItems.SelectedItems[0].Tag;

			ArrayList oItems = (ArrayList)m_oDayItems[calHoliday.SelectionStart.ToString("yyyyMMdd")];
			if (oItems == null || oItems.Count == 0)
				return null;
			if (oItems.Count == 1)
				return (CalendarItem)oItems[0];

			HolidayMultiListFrm oDlg = new HolidayMultiListFrm((DateItem[])oItems.ToArray(typeof(DateItem)), nMode);
			// Cancelling, or closing the picker with no row selected, returns null, and the
			// callers then do nothing.
			if (oDlg.ShowDialog(this) != DialogResult.OK || oDlg.MultiHolidayList.SelectedItems.Length == 0)
				return null;
			return (CalendarItem)((RowItem)oDlg.MultiHolidayList.SelectedItems[0]).HolidayCalendarItem;
		}

		private void calHoliday_DateSelected(object sender, DateRangeEventArgs e)
		{
			ShowDayItems();
		}

		private void miSetHoliday_Click(object sender, EventArgs e)
		{
			SetHolidayFrm oDlg = new SetHolidayFrm(this, m_oServerNode, Common.GetSearchBaseDnText(Common.PATH_DAY_TEMPLATE), null, SetHolidayFrm.MODE_ADD);
			oDlg.ShowDialog(this);
			// Only ShowDayItems follows, not LoadDayList, so the calendar is redrawn from the day
			// map as it stands once the dialog closes.
			ShowDayItems();
		}

		private void miRepeatCondition_Click(object sender, EventArgs e)
		{
			RepeatConditionFrm oDlg = new RepeatConditionFrm(this, m_oServerNode, Common.GetSearchBaseDnText(Common.PATH_DAY_TEMPLATE), null, RepeatConditionFrm.MODE_ADD);
			oDlg.ShowDialog(this);
			ShowDayItems();
		}

		private void miProperties_Click(object sender, EventArgs e)
		{
			try
			{
				CalendarItem oItem = GetSelectedItem(HolidayMultiListFrm.MODE_MODIFY);
				if (oItem == null)
					return;

				// The stored type picks the dialog, and the entry's DN tells it which template to
				// modify.
				if (oItem.HolidayType == HolidayListFrm.TYPE_HOLIDAY)
					new SetHolidayFrm(this, m_oServerNode, oItem.LdapEntry.getDn(), oItem, SetHolidayFrm.MODE_MODIFY).ShowDialog(this);
				else
					new RepeatConditionFrm(this, m_oServerNode, oItem.LdapEntry.getDn(), oItem, RepeatConditionFrm.MODE_MODIFY).ShowDialog(this);
				ShowDayItems();
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miDelete_Click(object sender, EventArgs e)
		{
			try
			{
				CalendarItem oItem = GetSelectedItem(HolidayMultiListFrm.MODE_DELETE);
				if (oItem == null)
					return;
				if (MessageBox.Show(this, "Do you want to delete day template '" + oItem.Alias + "'?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;

				((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.LdapEntry.getDn());
				// A full reload drops the deleted template's days from every date and removes its
				// name from DayTemplateHash.
				LoadDayList();
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miDayTemplateList_Click(object sender, EventArgs e)
		{
			HolidayListFrm oFrm = new HolidayListFrm(m_oServerNode, this, Common.GetSearchBaseDnText(Common.PATH_DAY_TEMPLATE));
			oFrm.ShowDialog(this);
			// The list dialog can change any template, so everything is read again afterwards.
			LoadDayList();
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			LoadDayList();
		}
	}
}
