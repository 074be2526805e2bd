/*
 * Edits one repeating day template: its name, description, the weeks of the month and weekdays it
 * repeats on, a start date and an optional end date. It is opened either from the holiday list or
 * from the template calendar. The constructor used sets one owner field, and every later branch
 * tests m_oHolidayListFrm to pick where values are loaded from and which view is refreshed. On OK
 * the form validates the input and checks for a duplicate name in the owner's template hash. It
 * then turns the controls into a hashtable of directory attributes and creates a new entry (add
 * mode) or updates the existing entry by its DN (modify mode), before updating the owner's row or
 * calendar. In modify mode, m_sOldName carries the loaded name from SettingConfiguration to
 * SaveSelectItem.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.media.holiday.Prop
{
    /// <summary>
    /// Only the two constructors that take an owner form set an owner field. Code that does not
    /// find m_oHolidayListFrm set treats the owner as the calendar form.
    /// </summary>
    public class RepeatConditionFrm : Form
    {

        /// <summary>
        /// Pass MODE_ADD or MODE_MODIFY as nMode. Only MODE_MODIFY loads an existing item into the
        /// controls.
        /// </summary>
        public static int MODE_ADD = 0;
        public static int MODE_MODIFY = 1;

        /// <summary>
        /// Its DS, cast to DServer, supplies the Ldap object used here for uid lookup, entry
        /// creation and attribute updates.
        /// </summary>
        private MenuNode m_oServerNode;
        private HolidayListFrm m_oHolidayListFrm;
        private TemplateCalendarFrm m_oCalendarFrm;
        /// <summary>
        /// Row being edited when opened from the list in modify mode. It stays null in add mode and
        /// for the calendar owner.
        /// </summary>
        private RowItem m_oItem;
        /// <summary>
        /// Calendar entry being edited when opened from the calendar in modify mode. It stays null
        /// otherwise.
        /// </summary>
        private CalendarItem m_oCalendarItem;
        private string m_sCurrentDn;
        /// <summary>
        /// The list owner's table. AddItem counts its rows for the number column and appends the
        /// new row to it.
        /// </summary>
        private CTable m_oControl;
        private Pabo.Calendar.MonthCalendar m_oHolidayCalendar;
        private int m_nMode;
        private string m_sHolidayPath;
        /// <summary>
        /// Name as it was loaded in modify mode. SaveSelectItem uses it to find the template hash
        /// key to replace after a rename.
        /// </summary>
        private string m_sOldName;

        private GroupBox groupBox1;
        private CCheckBox ckbSun;
        private CCheckBox ckbSat;
        private CCheckBox ckbFri;
        private CCheckBox ckbThu;
        private CCheckBox ckbWed;
        private CCheckBox ckbTue;
        private CCheckBox ckbMon;
        private CCheckBox ckbFifthWeek;
        private CCheckBox ckbFourthWeek;
        private CCheckBox ckbThirdWeek;
        private CCheckBox ckbSecondWeek;
        private CCheckBox ckbFirstWeek;
        private GroupBox groupBox2;
        private Label label1;
        private Label label3;
        private CCheckBox ckbEndDate;
        private Button btnCancel;
        private Button btnOk;
        private Label label2;
        private CTextBox tbDescription;
        private Label label4;
        private CTextBox tbName;
        private CCheckBox ckbSixth;
        private CDateTimePicker dtpEndDate;
        private CDateTimePicker dtpStartDate;
        private IContainer components = null;

        /// <summary>
        /// Shared setup for both owners. m_sCurrentDn is the parent DN that new templates are
        /// created under.
        /// </summary>
        public RepeatConditionFrm(MenuNode oServerNode, int nMode, string sCurrentDn)
        {
            // InitializeComponent runs here, before either owner constructor body runs, so the
            // controls exist when SettingConfiguration writes to them.
            InitializeComponent();
            m_oServerNode = oServerNode;
            m_nMode = nMode;
            m_sCurrentDn = sCurrentDn;
        }

        //sync
        public RepeatConditionFrm(HolidayListFrm oFrame, MenuNode oServerNode, string sCurrentDn, Object oItem, int nMode)
            : this(oServerNode, nMode, sCurrentDn)
        {
            m_oHolidayListFrm = oFrame;
            m_oControl = m_oHolidayListFrm.GetControl();
            if (nMode == MODE_MODIFY)
            {
                // A non-null object that is not a RowItem throws InvalidCastException here. A null
                // leaves every control at its designer value.
                m_oItem = (RowItem)oItem;
                if (m_oItem != null)
                {
                    SettingConfiguration();
                }
            }
        }

        //async
        public RepeatConditionFrm(TemplateCalendarFrm oFrame, MenuNode oServerNode, string sCurrentDn, Object oItem, int nMode)
            : this(oServerNode, nMode, sCurrentDn)
        {
            m_oCalendarFrm = oFrame;
            m_oHolidayCalendar = oFrame.HolidayCalendar;
            if (nMode == MODE_MODIFY)
            {
                // Same rule as the list constructor: the cast throws on a wrong type, and null
                // skips loading.
                m_oCalendarItem = (CalendarItem)oItem; ;
                if (m_oCalendarItem != null)
                {
                    SettingConfiguration();
                }
            }
        }

        /// <summary>
        /// Fills the controls from the item being edited, taken from the list row when opened from
        /// the list and from the calendar item otherwise. The monthly string needs at least 6
        /// characters and the weekly string at least 7, or the indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void SettingConfiguration()
        {

            if (m_oHolidayListFrm != null)
            {
                // Cell 1 holds the name and cell 2 the description, the layout AddItem builds.
                // Cell 0 is only the row number.
                tbName.Text = m_oItem.Cells[1].Text;
                tbDescription.Text = m_oItem.Cells[2].Text;
                // Recorded after the name is chosen, so a later rename can remove this exact key
                // from the template hash.
                m_sOldName = tbName.Text;

                // Position n of this string is week n+1 of the month, matching MakeMonthlyString.
                string sMonthly = m_oItem.MonthlyString;
                char[] cMonthly = sMonthly.ToCharArray();

                ckbFirstWeek.Checked = GetIsCheck(cMonthly[0], null);
                ckbSecondWeek.Checked = GetIsCheck(cMonthly[1], null);
                ckbThirdWeek.Checked = GetIsCheck(cMonthly[2], null);
                ckbFourthWeek.Checked = GetIsCheck(cMonthly[3], null);
                ckbFifthWeek.Checked = GetIsCheck(cMonthly[4], null);
                ckbSixth.Checked = GetIsCheck(cMonthly[5], null);

                string sWeekly = m_oItem.WeekString;
                char[] cWeekly = sWeekly.ToCharArray();

                // Position 0 is Sunday through position 6 Saturday, the order MakeWeeklyString
                // writes. For example, "0100010" checks Mon and Fri.
                ckbSun.Checked = GetIsCheck(cWeekly[0], null);
                ckbMon.Checked = GetIsCheck(cWeekly[1], null);
                ckbTue.Checked = GetIsCheck(cWeekly[2], null);
                ckbWed.Checked = GetIsCheck(cWeekly[3], null);
                ckbThu.Checked = GetIsCheck(cWeekly[4], null);
                ckbFri.Checked = GetIsCheck(cWeekly[5], null);
                ckbSat.Checked = GetIsCheck(cWeekly[6], null);

                if (m_oItem.IsEndDate == 1)
                {
                    ckbEndDate.Checked = true;
                    // Enabled is set directly because assigning Checked raises CheckedChanged only
                    // when the value actually changes.
                    dtpEndDate.Enabled = true;
                    // Stored dates must be exactly yyyyMMdd, for example "20240315". Any other
                    // form makes ParseExact throw FormatException.
                    dtpEndDate.Value = DateTime.ParseExact(m_oItem.EndDate, "yyyyMMdd", null);
                }
                else
                {
                    ckbEndDate.Checked = false;
                    dtpEndDate.Enabled = false;
                }

                // The start date is parsed in both branches, so it must always be stored as
                // yyyyMMdd.
                dtpStartDate.Value = DateTime.ParseExact(m_oItem.StartDate, "yyyyMMdd", null);
            }
            else
            {
                // A calendar item whose text is "..." shows its Alias as the name instead.
                if (m_oCalendarItem.Text.CompareTo("...") == 0)
                {
                    tbName.Text = m_oCalendarItem.Alias;
                }
                else
                {
                    tbName.Text = m_oCalendarItem.Text;
                }
                m_sOldName = tbName.Text;
                
                tbDescription.Text = m_oCalendarItem.Description;

                // The same length rules apply here: six monthly characters and seven weekly ones,
                // or the indexing throws.
                string sMonthly = m_oCalendarItem.MonthlyString;
                char[] cMonthly = sMonthly.ToCharArray();

                ckbFirstWeek.Checked = GetIsCheck(cMonthly[0], null);
                ckbSecondWeek.Checked = GetIsCheck(cMonthly[1], null);
                ckbThirdWeek.Checked = GetIsCheck(cMonthly[2], null);
                ckbFourthWeek.Checked = GetIsCheck(cMonthly[3], null);
                ckbFifthWeek.Checked = GetIsCheck(cMonthly[4], null);
                ckbSixth.Checked = GetIsCheck(cMonthly[5], null);

                string sWeekly = m_oCalendarItem.WeekString;
                char[] cWeekly = sWeekly.ToCharArray();

                ckbSun.Checked = GetIsCheck(cWeekly[0], null);
                ckbMon.Checked = GetIsCheck(cWeekly[1], null);
                ckbTue.Checked = GetIsCheck(cWeekly[2], null);
                ckbWed.Checked = GetIsCheck(cWeekly[3], null);
                ckbThu.Checked = GetIsCheck(cWeekly[4], null);
                ckbFri.Checked = GetIsCheck(cWeekly[5], null);
                ckbSat.Checked = GetIsCheck(cWeekly[6], null);

                if (m_oCalendarItem.IsEndDate == 1)
                {
                    ckbEndDate.Checked = true;
                    dtpEndDate.Enabled = true;
                    // The calendar item's end date follows the same yyyyMMdd rule as the list
                    // row's.
                    dtpEndDate.Value = DateTime.ParseExact(m_oCalendarItem.EndDate, "yyyyMMdd", null);
                }
                else
                {
                    ckbEndDate.Checked = false;
                    dtpEndDate.Enabled = false;
                }

                dtpStartDate.Value = DateTime.ParseExact(m_oCalendarItem.StartDate, "yyyyMMdd", null);
            }
        }

        /// <summary>
        /// Checks the rules in order and stops at the first failure, showing a message and
        /// returning false. The rules are: a name is required, at least one week of the month is
        /// required, and at least one weekday is required.
        /// </summary>
        private bool IsValidate()
        {
            string sValidateMsg;
            // Only an empty name fails. A name made of spaces has a nonzero Length and passes.
            if (tbName.Text.Length == 0)
            {
                sValidateMsg = "Please enter Holiday Name";
                MessageBox.Show(this, sValidateMsg, "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            else if (!ckbFirstWeek.Checked
                && !ckbSecondWeek.Checked
                && !ckbThirdWeek.Checked
                && !ckbFourthWeek.Checked
                && !ckbFifthWeek.Checked
                && !ckbSixth.Checked)
            {
                sValidateMsg = "Please check month configuration";
                MessageBox.Show(this, sValidateMsg, "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            else if (!ckbMon.Checked
                && !ckbTue.Checked
                && !ckbWed.Checked
                && !ckbThu.Checked
                && !ckbFri.Checked
                && !ckbSat.Checked
                && !ckbSun.Checked)
            {
                sValidateMsg = "Please check month configuration";
                MessageBox.Show(this, sValidateMsg, "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            return true;

        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            // On failure the handler does nothing more, so the dialog stays open with the user's
            // values kept.
            if (!IsValidate())
            {

            }
            else
            {
                // If no control changed, the dialog closes without writing anything to the
                // directory.
                if (!Common.isChangedControl(this))
                {
                    this.Close();
                    return;
                }

                // Duplicate names are checked only when the name was edited, so saving an item
                // under its own unchanged name is not rejected as a clash with itself.
                if (tbName.isChanged())
                {
                    if (m_oHolidayListFrm != null)
                    {
                        // The list owner keeps the template hash on its HolidayCalendar, and the
                        // calendar owner keeps it on itself. ContainsKey compares the exact
                        // string, so names differing only in case are not treated as clashes.
                        if (m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.ContainsKey(tbName.Text))
                        {
                            MessageBox.Show(this, "Already exist same day template name.", "Error"
                                , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        if (m_oCalendarFrm.DayTemplateHash.ContainsKey(tbName.Text))
                        {
                            MessageBox.Show(this, "Already exist same day template name.", "Error"
                                , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                // Dates are saved as yyyyMMdd, the same form SettingConfiguration parses, so the
                // time of day from the pickers is dropped.
                string sStartDate = dtpStartDate.Value.ToString("yyyyMMdd");
                // The end date is formatted even when the picker is disabled. The next check
                // clears it in that case.
                string sEndDate = dtpEndDate.Value.ToString("yyyyMMdd");

                // The picker's enabled state, not the checkbox, decides whether an end date is
                // saved. When it is disabled the end date becomes empty, so apatDtplED is not
                // added below.
                if (!dtpEndDate.Enabled)
                {
                    sEndDate = "";
                }

                // Taken from the checkbox while the end date itself follows the picker's enabled
                // state. The two are kept in step by ckbEndDate_CheckedChanged and
                // SettingConfiguration.
                string sIsEndDate = GetIsCharForCheck(ckbEndDate.Checked);
                // Six characters, one per week of the month.
                string sMonthly = MakeMonthlyString();
                // Seven characters, one per weekday, starting with Sunday.
                string sWeekly = MakeWeeklyString();

                // Attributes with empty values are left out of the hashtable, so they are not
                // written. Only apatDtplType is always added.
                Hashtable oApatObject = new Hashtable();

                // IsValidate has already required a non-empty name, so this guard always passes
                // once OK gets this far.
                if (tbName.Text.Length != 0)
                {
                    oApatObject.Add("apatDtplName", new CAttribute("apatDtplName", tbName.Text, true));
                }
                if (tbDescription.Text.Length != 0)
                {
                    oApatObject.Add("description", new CAttribute("description", tbDescription.Text, false));
                }
                // The type value marks the entry as a repeat-condition template. The same value is
                // stored on the row in AddItem and passed to CalculateHoliday.
                oApatObject.Add("apatDtplType", new CAttribute("apatDtplType", HolidayListFrm.TYPE_REPEAT_CONDITION.ToString(), false));
                // The formatted start date is always eight characters, so it is always added.
                if (sStartDate.Length != 0)
                {
                    oApatObject.Add("apatDtplSD", new CAttribute("apatDtplSD", sStartDate, false));
                }
                if (sEndDate.Length != 0)
                {
                    oApatObject.Add("apatDtplED", new CAttribute("apatDtplED", sEndDate, false));
                }
                // GetIsCharForCheck always returns one character, so this flag is always added.
                if (sIsEndDate.Length != 0)
                {
                    oApatObject.Add("apatDtplIsED", new CAttribute("apatDtplIsED", sIsEndDate, false));
                }
                // MakeMonthlyString always returns six characters and MakeWeeklyString seven, so
                // both of these guards always pass.
                if (sMonthly.Length != 0)
                {
                    oApatObject.Add("apatDtplMonthly", new CAttribute("apatDtplMonthly", sMonthly, false));
                }
                if (sWeekly.Length != 0)
                {
                    oApatObject.Add("apatDtplWeekly", new CAttribute("apatDtplWeekly", sWeekly, false));
                }


                // In add mode a fresh uid is fetched under the current DN. It is stored as
                // apatTag, used to create the entry, and becomes the Id of the new row or calendar
                // entry.
                if (m_nMode == MODE_ADD)
                {
                    //get uid
                    string sUid = ((DServer)m_oServerNode.DS).Ldap.getUid(m_sCurrentDn, "(objectClass=apocDayTemplate)", "apatTag");
                    // Added before createCommonEntry so the uid is written as an attribute as well
                    // as used in the new entry's DN.
                    oApatObject.Add("apatTag", new CAttribute("apatTag", sUid, true));

                    // The returned entry is kept on the new row or calendar item. A later modify
                    // of that item reads its DN from it.
                    CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(m_sCurrentDn, "apatTag", sUid, "apocDayTemplate", oApatObject);

                    // When opened from the list, the new template is added as a table row.
                    // Otherwise the calendar recalculates and reloads its day list.
                    if (m_oHolidayListFrm != null)  //sync
                    {
                        // The list owner receives the same strings that were written, so the new
                        // row matches the directory without a reload.
                        AddItem(sUid, sMonthly, sWeekly, sStartDate, sEndDate, sIsEndDate, oEntry);
                    }
                    else    //async
                    {
                        m_oCalendarFrm.CalculateHoliday(sUid, tbName.Text, tbDescription.Text, HolidayListFrm.TYPE_REPEAT_CONDITION.ToString(), sMonthly, sWeekly, sStartDate, sEndDate, sIsEndDate, "", "", oEntry);
                        // LoadDayList runs after CalculateHoliday so the refreshed list includes
                        // the new template.
                        m_oCalendarFrm.LoadDayList();
                    }
                }
                else
                {
                    // The directory is updated first. The local row or calendar is refreshed only
                    // after setPropertyMultiValue returns, so an exception there leaves the view
                    // unchanged.
                    if (m_oHolidayListFrm != null)
                    {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_oItem.LdapEntry.getDn(), oApatObject);
                        // The row's existing LdapEntry is passed back unchanged, so the row keeps
                        // pointing at the same DN.
                        SaveSelectItem(sMonthly,sWeekly, sStartDate, sEndDate, sIsEndDate, m_oItem.LdapEntry);
                    }
                    else
                    {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_oCalendarItem.LdapEntry.getDn(), oApatObject);
                        // The calendar item's existing Id is reused, so the recalculated holiday
                        // replaces the edited one rather than adding a second entry.
                        m_oCalendarFrm.CalculateHoliday(m_oCalendarItem.Id.ToString(), tbName.Text, tbDescription.Text, HolidayListFrm.TYPE_REPEAT_CONDITION.ToString(), sMonthly, sWeekly, sStartDate, sEndDate, sIsEndDate, "", "", m_oCalendarItem.LdapEntry);
                        m_oCalendarFrm.LoadDayList();

                    }

                    
                }
                // Reached only when every directory call above returned. An exception leaves the
                // dialog open.
                this.Close();
            }
        }

        //sync
        private void AddItem(string sTag, string sMonthly, string sWeekly, string sStartDate, string sEndDate, string sIsEndDate, CLdapEntry oEntry)
        {
            // Three cells hold the number, the name and the description, the indexes that
            // SettingConfiguration and SaveSelectItem read and write.
            Cell[] cells = new Cell[3];
            CellStyle style = new CellStyle();
            style.Padding = new CellPadding(10, 0, 0, 0);

            // The number column shows the row's 1-based position after adding. With 4 existing
            // rows, the new row shows "5".
            int nLastNumber = m_oControl.TableModel.Rows.Count + 1;
            cells[0] = new Cell(nLastNumber.ToString());
            cells[1] = new Cell(tbName.Text);
            cells[2] = new Cell(tbDescription.Text);

            RowItem row = new RowItem(cells);
            // The row's Id is the uid created for the directory entry, the same value stored as
            // apatTag.
            row.Id = sTag;
            row.HolidayType = HolidayListFrm.TYPE_REPEAT_CONDITION;
            row.MonthlyString = sMonthly;
            row.WeekString = sWeekly;
            row.StartDate = sStartDate;
            row.EndDate = sEndDate;
            // sIsEndDate comes from GetIsCharForCheck, so it is always "0" or "1" and parses
            // without error.
            row.IsEndDate = Int32.Parse(sIsEndDate);
            row.LdapEntry = oEntry;
            m_oControl.TableModel.Rows.Add(row);

            // The name is added to the template hash so later adds and renames see it as taken.
            if (!m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.ContainsKey(tbName.Text))
            {
                m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.Add(tbName.Text, tbName.Text);
            }
        }

        /// <summary>
        /// Copies the saved values back into the selected list row so the table shows them without
        /// reloading.
        /// </summary>
        private void SaveSelectItem(string sMonthly,string sWeekly, string sStartDate, string sEndDate, string sIsEndDate, CLdapEntry oEntry)
        {
            Cell[] cells = new Cell[3];
            CellStyle style = new CellStyle();
            style.Padding = new CellPadding(10, 0, 0, 0);

            // Only cells 1 and 2 are rewritten. The number in cell 0 stays as it was.
            m_oItem.Cells[1].Text = tbName.Text;
            m_oItem.Cells[2].Text = tbDescription.Text;
            m_oItem.MonthlyString = sMonthly;
            m_oItem.WeekString = sWeekly;
            m_oItem.StartDate = sStartDate;
            m_oItem.EndDate = sEndDate;
            m_oItem.IsEndDate = Int32.Parse(sIsEndDate);
            // The entry passed in is the row's own LdapEntry, so this reassignment keeps the same
            // DN.
            m_oItem.LdapEntry = oEntry;

            // On rename the old key is replaced by the new name. When the old name is not in the
            // hash, nothing is added.
            if (m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.ContainsKey(m_sOldName))
            {
                // Remove runs before Add, so an unchanged name is removed and re-added without a
                // duplicate-key error. For example, renaming "A" to "B" removes "A" and adds "B".
                // btnOk_Click rejects an edited name that is already in the hash before this
                // method runs.
                m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.Remove(m_sOldName);
                m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.Add(tbName.Text, tbName.Text);
            }
        }

        /// <summary>
        /// Builds one '0'/'1' per week of the month, in the order First, Second, Third, Fourth,
        /// Fifth, Sixth. This order must match the indexes read in SettingConfiguration. For
        /// example, First and Third checked gives "101000".
        /// </summary>
        private string MakeMonthlyString()
        {
            StringBuilder sMonthlyString = new StringBuilder();

            sMonthlyString.Append(GetIsCharForCheck(ckbFirstWeek.Checked));
            sMonthlyString.Append(GetIsCharForCheck(ckbSecondWeek.Checked));
            sMonthlyString.Append(GetIsCharForCheck(ckbThirdWeek.Checked));
            sMonthlyString.Append(GetIsCharForCheck(ckbFourthWeek.Checked));
            sMonthlyString.Append(GetIsCharForCheck(ckbFifthWeek.Checked));
            sMonthlyString.Append(GetIsCharForCheck(ckbSixth.Checked));

            return sMonthlyString.ToString();

        }

        /// <summary>
        /// Builds one '0'/'1' per weekday, starting with Sunday, in the order SettingConfiguration
        /// reads them. For example, Mon and Fri checked gives "0100010".
        /// </summary>
        private string MakeWeeklyString()
        {
            StringBuilder sWeeklyString = new StringBuilder();

            sWeeklyString.Append(GetIsCharForCheck(ckbSun.Checked));
            sWeeklyString.Append(GetIsCharForCheck(ckbMon.Checked));
            sWeeklyString.Append(GetIsCharForCheck(ckbTue.Checked));
            sWeeklyString.Append(GetIsCharForCheck(ckbWed.Checked));
            sWeeklyString.Append(GetIsCharForCheck(ckbThu.Checked));
            sWeeklyString.Append(GetIsCharForCheck(ckbFri.Checked));
            sWeeklyString.Append(GetIsCharForCheck(ckbSat.Checked));

            return sWeeklyString.ToString();
        }

        /// <summary>
        /// MakeMonthlyString and MakeWeeklyString append one result per checkbox. AddItem and
        /// SaveSelectItem parse the result for ckbEndDate with Int32.Parse.
        /// </summary>
        private string GetIsCharForCheck(bool bIsCheck)
        {
            //checked : 1
            //unchecked : 0

            if (bIsCheck)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Only '0' reads as unchecked; any other character reads as checked. 'a' is the exception
        /// and defers to sMode: null or "0" gives false, anything else gives true. Every caller
        /// here passes null, so 'a' reads as unchecked.
        /// </summary>
        private bool GetIsCheck(char cMode, string sMode)
        {
            if (cMode == 'a')
            {
                if (sMode == null)
                {
                    return false;
                }
                else if (sMode == "0")
                {
                    return false;
                }
                else
                    return true;
            }
            else if (cMode == '0')
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Enabling the picker is what makes OK save an end date.
        /// </summary>
        private void ckbEndDate_CheckedChanged(object sender, EventArgs e)
        {

            // This handler is wired in InitializeComponent. It also fires when
            // SettingConfiguration sets Checked to true, which keeps the picker state in step with
            // the checkbox.
            if (ckbEndDate.Checked)
            {
                dtpEndDate.Enabled = true;
            }
            else
            {
                dtpEndDate.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // does any work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. dtpEndDate starts disabled, matching the unchecked
        /// ckbEndDate. In add mode nothing overwrites the pickers' Value set here. btnCancel has
        /// DialogResult Cancel and is the form's CancelButton, so Cancel or Escape closes the
        /// dialog without running btnOk_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbSixth = new weltedex.share.control.CCheckBox();
            this.ckbSun = new weltedex.share.control.CCheckBox();
            this.ckbSat = new weltedex.share.control.CCheckBox();
            this.ckbFri = new weltedex.share.control.CCheckBox();
            this.ckbThu = new weltedex.share.control.CCheckBox();
            this.ckbWed = new weltedex.share.control.CCheckBox();
            this.ckbTue = new weltedex.share.control.CCheckBox();
            this.ckbMon = new weltedex.share.control.CCheckBox();
            this.ckbFifthWeek = new weltedex.share.control.CCheckBox();
            this.ckbFourthWeek = new weltedex.share.control.CCheckBox();
            this.ckbThirdWeek = new weltedex.share.control.CCheckBox();
            this.ckbSecondWeek = new weltedex.share.control.CCheckBox();
            this.ckbFirstWeek = new weltedex.share.control.CCheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dtpEndDate = new weltedex.share.control.CDateTimePicker();
            this.dtpStartDate = new weltedex.share.control.CDateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ckbEndDate = new weltedex.share.control.CCheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbName = new weltedex.share.control.CTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckbSixth);
            this.groupBox1.Controls.Add(this.ckbSun);
            this.groupBox1.Controls.Add(this.ckbSat);
            this.groupBox1.Controls.Add(this.ckbFri);
            this.groupBox1.Controls.Add(this.ckbThu);
            this.groupBox1.Controls.Add(this.ckbWed);
            this.groupBox1.Controls.Add(this.ckbTue);
            this.groupBox1.Controls.Add(this.ckbMon);
            this.groupBox1.Controls.Add(this.ckbFifthWeek);
            this.groupBox1.Controls.Add(this.ckbFourthWeek);
            this.groupBox1.Controls.Add(this.ckbThirdWeek);
            this.groupBox1.Controls.Add(this.ckbSecondWeek);
            this.groupBox1.Controls.Add(this.ckbFirstWeek);
            this.groupBox1.Location = new System.Drawing.Point(14, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 83);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Month Configuration";
            // 
            // ckbSixth
            // 
            this.ckbSixth.AutoSize = true;
            this.ckbSixth.Location = new System.Drawing.Point(313, 20);
            this.ckbSixth.Name = "ckbSixth";
            this.ckbSixth.Size = new System.Drawing.Size(52, 16);
            this.ckbSixth.TabIndex = 13;
            this.ckbSixth.Text = "Sixth";
            this.ckbSixth.UseVisualStyleBackColor = true;
            // 
            // ckbSun
            // 
            this.ckbSun.AutoSize = true;
            this.ckbSun.Location = new System.Drawing.Point(9, 51);
            this.ckbSun.Name = "ckbSun";
            this.ckbSun.Size = new System.Drawing.Size(46, 16);
            this.ckbSun.TabIndex = 12;
            this.ckbSun.Text = "Sun";
            this.ckbSun.UseVisualStyleBackColor = true;
            // 
            // ckbSat
            // 
            this.ckbSat.AutoSize = true;
            this.ckbSat.Location = new System.Drawing.Point(318, 51);
            this.ckbSat.Name = "ckbSat";
            this.ckbSat.Size = new System.Drawing.Size(42, 16);
            this.ckbSat.TabIndex = 11;
            this.ckbSat.Text = "Sat";
            this.ckbSat.UseVisualStyleBackColor = true;
            // 
            // ckbFri
            // 
            this.ckbFri.AutoSize = true;
            this.ckbFri.Location = new System.Drawing.Point(274, 51);
            this.ckbFri.Name = "ckbFri";
            this.ckbFri.Size = new System.Drawing.Size(38, 16);
            this.ckbFri.TabIndex = 10;
            this.ckbFri.Text = "Fri";
            this.ckbFri.UseVisualStyleBackColor = true;
            // 
            // ckbThu
            // 
            this.ckbThu.AutoSize = true;
            this.ckbThu.Location = new System.Drawing.Point(222, 51);
            this.ckbThu.Name = "ckbThu";
            this.ckbThu.Size = new System.Drawing.Size(46, 16);
            this.ckbThu.TabIndex = 9;
            this.ckbThu.Text = "Thu";
            this.ckbThu.UseVisualStyleBackColor = true;
            // 
            // ckbWed
            // 
            this.ckbWed.AutoSize = true;
            this.ckbWed.Location = new System.Drawing.Point(168, 51);
            this.ckbWed.Name = "ckbWed";
            this.ckbWed.Size = new System.Drawing.Size(48, 16);
            this.ckbWed.TabIndex = 8;
            this.ckbWed.Text = "Wed";
            this.ckbWed.UseVisualStyleBackColor = true;
            // 
            // ckbTue
            // 
            this.ckbTue.AutoSize = true;
            this.ckbTue.Location = new System.Drawing.Point(116, 51);
            this.ckbTue.Name = "ckbTue";
            this.ckbTue.Size = new System.Drawing.Size(46, 16);
            this.ckbTue.TabIndex = 7;
            this.ckbTue.Text = "Tue";
            this.ckbTue.UseVisualStyleBackColor = true;
            // 
            // ckbMon
            // 
            this.ckbMon.AutoSize = true;
            this.ckbMon.Location = new System.Drawing.Point(61, 51);
            this.ckbMon.Name = "ckbMon";
            this.ckbMon.Size = new System.Drawing.Size(49, 16);
            this.ckbMon.TabIndex = 6;
            this.ckbMon.Text = "Mon";
            this.ckbMon.UseVisualStyleBackColor = true;
            // 
            // ckbFifthWeek
            // 
            this.ckbFifthWeek.AutoSize = true;
            this.ckbFifthWeek.Location = new System.Drawing.Point(260, 20);
            this.ckbFifthWeek.Name = "ckbFifthWeek";
            this.ckbFifthWeek.Size = new System.Drawing.Size(47, 16);
            this.ckbFifthWeek.TabIndex = 5;
            this.ckbFifthWeek.Text = "Fifth";
            this.ckbFifthWeek.UseVisualStyleBackColor = true;
            // 
            // ckbFourthWeek
            // 
            this.ckbFourthWeek.AutoSize = true;
            this.ckbFourthWeek.Location = new System.Drawing.Point(195, 20);
            this.ckbFourthWeek.Name = "ckbFourthWeek";
            this.ckbFourthWeek.Size = new System.Drawing.Size(59, 16);
            this.ckbFourthWeek.TabIndex = 4;
            this.ckbFourthWeek.Text = "Fourth";
            this.ckbFourthWeek.UseVisualStyleBackColor = true;
            // 
            // ckbThirdWeek
            // 
            this.ckbThirdWeek.AutoSize = true;
            this.ckbThirdWeek.Location = new System.Drawing.Point(136, 20);
            this.ckbThirdWeek.Name = "ckbThirdWeek";
            this.ckbThirdWeek.Size = new System.Drawing.Size(53, 16);
            this.ckbThirdWeek.TabIndex = 3;
            this.ckbThirdWeek.Text = "Third";
            this.ckbThirdWeek.UseVisualStyleBackColor = true;
            // 
            // ckbSecondWeek
            // 
            this.ckbSecondWeek.AutoSize = true;
            this.ckbSecondWeek.Location = new System.Drawing.Point(63, 20);
            this.ckbSecondWeek.Name = "ckbSecondWeek";
            this.ckbSecondWeek.Size = new System.Drawing.Size(67, 16);
            this.ckbSecondWeek.TabIndex = 2;
            this.ckbSecondWeek.Text = "Second";
            this.ckbSecondWeek.UseVisualStyleBackColor = true;
            // 
            // ckbFirstWeek
            // 
            this.ckbFirstWeek.AutoSize = true;
            this.ckbFirstWeek.Location = new System.Drawing.Point(9, 20);
            this.ckbFirstWeek.Name = "ckbFirstWeek";
            this.ckbFirstWeek.Size = new System.Drawing.Size(48, 16);
            this.ckbFirstWeek.TabIndex = 1;
            this.ckbFirstWeek.Text = "First";
            this.ckbFirstWeek.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dtpEndDate);
            this.groupBox2.Controls.Add(this.dtpStartDate);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.ckbEndDate);
            this.groupBox2.Location = new System.Drawing.Point(14, 161);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(374, 108);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Date Configuration";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Enabled = false;
            this.dtpEndDate.Location = new System.Drawing.Point(92, 72);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(159, 21);
            this.dtpEndDate.TabIndex = 12;
            this.dtpEndDate.Value = new System.DateTime(2008, 8, 21, 17, 11, 36, 562);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(92, 46);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(159, 21);
            this.dtpStartDate.TabIndex = 11;
            this.dtpStartDate.Value = new System.DateTime(2008, 8, 21, 17, 11, 36, 578);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "End Date";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "Start Date";
            // 
            // ckbEndDate
            // 
            this.ckbEndDate.AutoSize = true;
            this.ckbEndDate.Location = new System.Drawing.Point(24, 21);
            this.ckbEndDate.Name = "ckbEndDate";
            this.ckbEndDate.Size = new System.Drawing.Size(75, 16);
            this.ckbEndDate.TabIndex = 7;
            this.ckbEndDate.Text = "End Date";
            this.ckbEndDate.UseVisualStyleBackColor = true;
            this.ckbEndDate.CheckedChanged += new System.EventHandler(this.ckbEndDate_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(206, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(126, 286);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 19;
            this.label2.Text = "Description";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(124, 37);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(181, 21);
            this.tbDescription.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "Name";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(124, 10);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(181, 21);
            this.tbName.TabIndex = 16;
            // 
            // RepeatConditionFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(403, 327);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RepeatConditionFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Repeat Day Template";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
