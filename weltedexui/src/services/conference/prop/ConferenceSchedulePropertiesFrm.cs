/*
 * Edits one conference schedule entry in the directory through a Windows Forms dialog, either
 * creating a new entry or changing an existing one. The add constructor fills the room list from
 * the directory and sets default dates. The modify constructor chains to it, then copies the
 * entry's attributes into the controls, including the ampersand-separated recurrence string. On
 * Ok, the input is validated and only the attributes that need writing are collected into a table.
 * That table becomes a new entry or a change to the path given to the constructor, and then the
 * parent list row, the last-modified marker and an optional update notification follow in that
 * order. Check and radio handlers keep the recurrence group boxes enabled and visible in step with
 * the chosen pattern.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui;
using weltedex.ldap;
using weltedex.debug;

using weltedex.comm;

namespace weltedex.ui.services.conference.prop
{
    /// <summary>
    /// A modal properties dialog for a single schedule. Which of the two constructors runs decides
    /// whether Ok creates a new entry or modifies an existing one.
    /// </summary>
    public class ConferenceSchedulePropertiesFrm : Form
    {
		private System.ComponentModel.IContainer components = null; //Common Code

        /// <summary>
        /// The owning list form. Its list view gets a new row after an add, or has its selected row
        /// rewritten after a modify.
        /// </summary>
        private ConferenceScheduleFrm	m_oParent = null;

        /// <summary>
        /// Server node whose DS is cast to DServer to reach the Ldap client used for every
        /// directory read and write in this class.
        /// </summary>
        private MenuNode m_oServerNode = null;

        /// <summary>
        /// Starts as add, and only the modify constructor switches it to ctModify. It is passed to
        /// every Common.isUpdateAttribute call and decides whether an emptied field becomes a
        /// delete operation.
        /// </summary>
        private ContentType m_oContentType = ContentType.ctAdd;
        /// <summary>
        /// Directory path of the entry being edited. It stays empty in add mode and is the target
        /// of setPropertyMultiValue in modify mode.
        /// </summary>
        private string m_sCurrentPath = "";
        /// <summary>
        /// The entry's cmatTag, appended to the notify path after a save. It is read from the
        /// directory on modify and assigned from getUid on add.
        /// </summary>
        private string m_sId = "";

        #region Form Design

        private GroupBox gbRecurrence;
        private CRadioButton rbMonthly;
        private CRadioButton rbWeekly;
        private CRadioButton rbDaily;
        private CTextBox tbDescription;
        private Label label2;
        private CTextBox tbName;
        private Label label1;
        private CComboBox cbConferenceRoom;
        private CDateTimePicker dtpStartDate;
        private CDateTimePicker dtpStartTime;
        private CTextBox tbDuration;
        private Label label4;
        private Label label5;
        private Label label6;
        private CCheckBox ckScheduleRecurrence;
        private GroupBox gbBox;
        private GroupBox groupBox2;
        private Label label7;
        private GroupBox gbDaily;
        private GroupBox gbWeekly;
        private CCheckBox ck5Week;
        private CCheckBox ck4Week;
        private CCheckBox ck3Week;
        private CCheckBox ck2Week;
        private CCheckBox ckSun;
        private CCheckBox ckSat;
        private CCheckBox ckFri;
        private CCheckBox ckThu;
        private CCheckBox ckWed;
        private CCheckBox ckTue;
        private CCheckBox ckMon;
        private CCheckBox ck1Week;
        private Label label10;
        private GroupBox gbMonthly;
        private CNumericUpDown nudDay;
        private Label label3;
        private Label label14;
        private Label label9;
        private Label label8;
        private CDateTimePicker dtpEndDate;
        private CCheckBox ckEnableSchedule;
        private Button btnOk;
        private Button btnCancel;


        #endregion

        /// <summary>
        /// Constructor for Add
        /// </summary>
        public ConferenceSchedulePropertiesFrm(ConferenceScheduleFrm oParent, MenuNode oServerNode)
        {
            // This has to run first, because every later step in both constructors uses controls
            // it creates.
            InitializeComponent();

            //MenuNode set
            this.m_oParent = oParent;
            // The server node must be stored before loadConferenceRooms runs, since that method
            // reaches the directory through it.
            this.m_oServerNode = oServerNode;

            // The room combo is filled here, before the modify constructor tries to match a stored
            // room id against its items.
            loadConferenceRooms();
            // The designer leaves the box unchecked, so CheckedChanged never fires on its own.
            // Calling the handler here puts gbBox in a disabled state that matches the checkbox
            // before the user sees the form.
            ckScheduleRecurrence_CheckedChanged(this, null);

            // All three pickers start at the current local date and time. The modify constructor
            // always replaces the start, but replaces the end date only when the stored recurrence
            // info carries one.
            this.dtpStartDate.Value = DateTime.Now;
            this.dtpStartTime.Value = DateTime.Now;
            this.dtpEndDate.Value = DateTime.Now;

            // In modify mode the chained constructor body runs after this one and replaces the
            // title.
            this.Text = "Add a New Conference Schedule";
        }

        /// <summary>
        /// Constructor for Modify
        /// </summary>
        public ConferenceSchedulePropertiesFrm(ConferenceScheduleFrm oParent, MenuNode oServerNode, String sPath)
            : this(oParent, oServerNode)
        {
            // The add constructor has finished by this point, so rooms are loaded and defaults are
            // set before stored values overwrite them.
            this.m_sCurrentPath = sPath;
            this.m_oContentType =  ContentType.ctModify;

            this.Text = "Conference Schedule Properties";

            try
            {
                // getProperty returns the entry's attributes by name, each one a CAttribute. cn,
                // cmatTag, confatConfRoomId and confatStartDatetime are read without a ContainsKey
                // check, so if one is missing, control ends in the catch below.
                Hashtable hashTable = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
                tbName.Text = ((CAttribute)hashTable["cn"]).Value;
                m_sId = ((CAttribute)hashTable["cmatTag"]).Value;

                // The description is optional. When it is absent, the box keeps its empty designer
                // text.
                if (hashTable.ContainsKey("description"))
                {
                    tbDescription.Text = ((CAttribute)hashTable["description"]).Value;
                }

                // Int32.Parse throws on a non-numeric id. If no room matches, the combo keeps the
                // index 0 that loadConferenceRooms chose.
                string sConferenceRoomId = ((CAttribute)hashTable["confatConfRoomId"]).Value;                
                // Each item's id is compared with the stored id. For example, a stored value of
                // "7" selects the item built from the room whose cmatTag is 7.
                for (int i = 0; i < this.cbConferenceRoom.Items.Count; i++)
                {
                    ListObject oListObject = (ListObject)this.cbConferenceRoom.Items[i];
                    if (oListObject.GetId() == Int32.Parse(sConferenceRoomId))
                    {
                        this.cbConferenceRoom.SelectedIndex = i;
                        break;
                    }
                }

                string sDatetime = ((CAttribute)hashTable["confatStartDatetime"]).Value;
                // The gap is a whole number of hours. The same gap is added back in btnOk_Click,
                // so a value that is loaded and saved unchanged is written out as it was read.
                TimeSpan timeGap = new TimeSpan(Common.GetUtcToCurrentTimeGap(), 0, 0);
                // The stored start is parsed with a literal trailing Z, and then the gap from
                // Common.GetUtcToCurrentTimeGap() is subtracted. With a gap of 9, a stored 1030
                // shows as 0130. Both pickers get the same value: one displays the date part and
                // the other the time part.
                this.dtpStartDate.Value = DateTime.ParseExact(sDatetime, "yyyyMMddHHmmZ", null).Subtract(timeGap);
                this.dtpStartTime.Value = DateTime.ParseExact(sDatetime, "yyyyMMddHHmmZ", null).Subtract(timeGap);

                // The duration is optional. When it is absent, the box stays empty, and an empty
                // box is later treated as a removal.
                if (hashTable.ContainsKey("confatDuration"))
                {
                    tbDuration.Text = ((CAttribute)hashTable["confatDuration"]).Value;
                }

                // Reused below for the cmatEnable flag.
                string sAttribute;
                if (hashTable.ContainsKey("confatRecurrenceEnable"))
                {
                    sAttribute = ((CAttribute)hashTable["confatRecurrenceEnable"]).Value;

                    // The value is compared case-insensitively, so "true" and "TRUE" both count.
                    // Setting Checked raises CheckedChanged, which enables or disables gbBox. If
                    // the attribute is absent, the checkbox keeps its unchecked default.
                    if (sAttribute.ToUpper().CompareTo("TRUE") == 0)
                    {
                        this.ckScheduleRecurrence.Checked = true;
                    }
                    else
                    {
                        this.ckScheduleRecurrence.Checked = false;
                    }
                }

                // When this attribute is absent, the radio buttons, weekly flags, day and end date
                // all keep their designer or constructor defaults.
                if (hashTable.ContainsKey("confatRecurrenceInfo"))
                {
                    string sConfatRecurrenceInfo = ((CAttribute)hashTable["confatRecurrenceInfo"]).Value;
                    // The recurrence info is the ampersand-separated key=value string built in
                    // btnOk_Click.
                    CAttributeToken oAToken = new CAttributeToken(sConfatRecurrenceInfo);
                    // If rec.type is missing, no radio button is changed, so Daily stays checked
                    // from the designer, and only the end date below may still be applied.
                    if (oAToken.Name.ContainsKey("rec.type"))
                    {
                        // The codes mirror the writer: 1 is weekly, 2 is monthly, and 0 or any
                        // other number falls back to daily.
                        switch (Int32.Parse(oAToken.Name["rec.type"].ToString()))
                        {
                            // Checking rbWeekly raises its CheckedChanged event. Because the radio
                            // buttons share a container, rbDaily is unchecked at the same time.
                            case 1:
                                this.rbWeekly.Checked = true;
                                // A flag counts only when its key is present and its text is TRUE
                                // in any case. Missing keys leave the designer's unchecked state.
                                if (oAToken.Name.ContainsKey("weekly.first") && oAToken.Name["weekly.first"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ck1Week.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.second") && oAToken.Name["weekly.second"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ck2Week.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.third") && oAToken.Name["weekly.third"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ck3Week.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.fourth") && oAToken.Name["weekly.fourth"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ck4Week.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.fifth") && oAToken.Name["weekly.fifth"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ck5Week.Checked = true;
                                }

                                if (oAToken.Name.ContainsKey("weekly.mon") && oAToken.Name["weekly.mon"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ckMon.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.tue") && oAToken.Name["weekly.tue"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ckTue.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.wed") && oAToken.Name["weekly.wed"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ckWed.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.thu") && oAToken.Name["weekly.thu"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ckThu.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.fri") && oAToken.Name["weekly.fri"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ckFri.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.sat") && oAToken.Name["weekly.sat"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ckSat.Checked = true;
                                }
                                if (oAToken.Name.ContainsKey("weekly.sun") && oAToken.Name["weekly.sun"].ToString().ToUpper().CompareTo("TRUE") == 0)
                                {
                                    ckSun.Checked = true;
                                }
                                break;
                            // A monthly pattern stores only a day number. The month interval shown
                            // in the label is not part of the data.
                            case 2:
                                this.rbMonthly.Checked = true;
                                // Without monthly.day, nudDay keeps its designer value of 1.
                                if (oAToken.Name.ContainsKey("monthly.day"))
                                {
                                    // nudDay only accepts 1 to 31. A stored day outside that range
                                    // throws, and the catch below rethrows it.
                                    this.nudDay.Value = Int32.Parse(oAToken.Name["monthly.day"].ToString());
                                }
                                break;
                            default:
                                this.rbDaily.Checked = true;
                                break;
                        }
                        // Called directly because checking rbDaily when it is already checked
                        // raises no CheckedChanged. Without this call, the visible pattern box
                        // could stay out of step with the radio buttons.
                        recurrenceTypeChanged();
                    }
                    // This key is read even when rec.type is missing, because the writer appends
                    // it for every pattern type.
                    if (oAToken.Name.ContainsKey("range.end.date"))
                    {
                        // The end date is stored as a plain yyyyMMdd date, with no time-gap
                        // adjustment, unlike the start.
                        dtpEndDate.Value = DateTime.ParseExact(oAToken.Name["range.end.date"].ToString(), "yyyyMMdd", null);
                    }
                }

                // If cmatEnable is absent, the designer default of checked is kept.
                if (hashTable.ContainsKey("cmatEnable"))
                {
                    // The test is the same case-insensitive TRUE check used for recurrence, so any
                    // other text unchecks the box.
                    sAttribute = ((CAttribute)hashTable["cmatEnable"]).Value;

                    if (sAttribute.ToUpper().CompareTo("TRUE") == 0)
                    {
                        this.ckEnableSchedule.Checked = true;
                    }
                    else
                    {
                        this.ckEnableSchedule.Checked = false;
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and then rethrown, so the caller's new expression fails and
                // no dialog is shown.
                DebugView.Debug.println(e.ToString());
				throw e;
            }
        }        

        /// <summary>
        /// Rebuilds the room combo from a directory search under Common.PATH_CONFERENCE_ROOMS. Each
        /// entry becomes a ListObject that holds its numeric tag as the id and its cn as the
        /// display text.
        /// </summary>
        private void loadConferenceRooms()
        {
            try
            {
                // Clearing first means a repeated call does not list the same rooms twice.
                this.cbConferenceRoom.Items.Clear();

                // Only entries with cmatConferenceT equal to 1 and the cmocConference class are
                // listed as rooms.
                string filter = "(&(cmatConferenceT=" + 1 + ")(objectClass=cmocConference))";

                // searchDirectory returns the matching entries as CLdapEntry objects in an
                // ArrayList.
                ArrayList aList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(filter, Common.PATH_CONFERENCE_ROOMS);
                for (int i = 0; i < aList.Count; i++)
                {
                    CLdapEntry entry = (CLdapEntry)aList[i];
                    // A room with no cmatTag or cn, or with a non-numeric tag, throws and stops
                    // the loop. Rooms added before it stay listed, and the sorting and default
                    // selection below are then skipped.
                    string sTag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
                    string sName = ((CAttribute)entry.Attributes["cn"]).Value;

                    // The item id is the room's cmatTag, which is the value matched against
                    // confatConfRoomId and saved back.
                    this.cbConferenceRoom.Items.Add(new ListObject(Int32.Parse(sTag), sName));
                }

                // Index 0 is chosen after sorting is turned on, so the default room is the first
                // in sorted order, not in directory order.
                this.cbConferenceRoom.Sorted = true;
                // An empty result leaves nothing selected, and isValidate stops the save in that
                // case.
                if (this.cbConferenceRoom.Items.Count > 0)
                {
                    this.cbConferenceRoom.SelectedIndex = 0;
                }
            }
            catch (Exception e)
            {
                // Load failures are only logged. The combo may then be empty, and isValidate
                // refuses to save without a selected room.
                DebugView.Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// The add constructor also calls this directly with a null EventArgs. That works because
        /// neither argument is read.
        /// </summary>
        private void ckScheduleRecurrence_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling gbBox greys out every recurrence input, including the end date, while
            // recurrence is off.
            this.gbBox.Enabled = this.ckScheduleRecurrence.Checked;
        }

        /// <summary>
        /// All three radio handlers share one routine. Each click raises CheckedChanged on both the
        /// button being checked and the one being cleared, so the routine may run twice with the
        /// same result.
        /// </summary>
        private void rbDaily_CheckedChanged(object sender, EventArgs e)
        {
            recurrenceTypeChanged();
        }

        private void rbWeekly_CheckedChanged(object sender, EventArgs e)
        {
            recurrenceTypeChanged();
        }

        private void rbMonthly_CheckedChanged(object sender, EventArgs e)
        {
            recurrenceTypeChanged();
        }

        /// <summary>
        /// The Daily, Weekly and Monthly boxes sit at the same location. Only the box for the
        /// checked radio button is shown, so the others never overlap it.
        /// </summary>
        private void recurrenceTypeChanged()
        {
            // Each box's visibility follows its own radio button, so the three assignments do not
            // depend on which event triggered the call.
            this.gbDaily.Visible = this.rbDaily.Checked;
            this.gbMonthly.Visible = this.rbMonthly.Checked;
            this.gbWeekly.Visible = this.rbWeekly.Checked;
        }

        /// <summary>
        /// Checks run in form order and stop at the first failure, focusing that field. An empty
        /// duration is accepted and handled as removal when saving.
        /// </summary>
        private bool isValidate()
        {
            // The empty-name test comes before the special-character test, so an empty name always
            // gets the empty-name warning.
            if (tbName.Text.Length == 0)
            {
                tbName.Focus();
                MessageBox.Show(this, "Please enter to schedule name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (Common.IsSpecificChar(tbName.Text))
            {
                tbName.Focus();
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a schedule name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (cbConferenceRoom.SelectedItem == null)
            {
                // Because the combo is a DropDownList and loadConferenceRooms selects index 0
                // whenever it has items, this is reached only when no rooms were loaded.
                cbConferenceRoom.Focus();
                MessageBox.Show(this, "Please select to conference room.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            else if (tbDuration.Text.Length > 0 && !Common.IsNumeric(tbDuration.Text))
            {
                // Common.IsNumeric decides what counts as numeric. The label next to the box shows
                // the unit as seconds.
                tbDuration.Focus();
                MessageBox.Show(this, "Only a numeric value permitted in a duration!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the input, builds a table holding only the attributes to write, then creates
        /// or modifies the entry, updates the parent list, refreshes the last-modified marker and
        /// offers a notification. Each step runs only if the steps before it did not throw.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {

            // A failed check has already shown its warning and focused the field, so the dialog
            // simply stays open.
            if (!isValidate())
            {
                 return;
            }

            // When no control changed, the dialog closes without touching the directory or asking
            // to notify.
            if (!Common.isChangedControl(this))
            {
                this.Close();
                return;
            }

            try
            {

                // The table maps each attribute name to a CAttribute. Hashtable.Add throws on a
                // duplicate key, so along any path each name may be added only once.
                Hashtable modifyAttributes = new Hashtable();

                // Common.isUpdateAttribute receives the mode and one or more controls and gates
                // each attribute. A field it rejects is neither written nor deleted.
                if (Common.isUpdateAttribute(m_oContentType, tbName) == true)
                {
                    modifyAttributes.Add("cn", new CAttribute("cn", tbName.Text, true));
                }

                if (Common.isUpdateAttribute(m_oContentType, tbDescription) == true)
                {
                    // An emptied description is deleted from an existing entry. In add mode the
                    // attribute is simply left out.
                    if (tbDescription.Text.Length > 0)
                    {
                        modifyAttributes.Add("description", new CAttribute("description", tbDescription.Text, false));
                    }
                    else if (m_oContentType == ContentType.ctModify)
                    {
                        modifyAttributes.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
                    }
                } 
            
                // The saved value is the room's numeric tag as text, not its display name.
                if (Common.isUpdateAttribute(m_oContentType, cbConferenceRoom) == true)
                {
                    modifyAttributes.Add("confatConfRoomId", new CAttribute("confatConfRoomId", ((ListObject)this.cbConferenceRoom.SelectedItem).GetId().ToString(), true));
                }

                // Both pickers are passed, so a change to either one rewrites the whole start
                // value.
                if (Common.isUpdateAttribute(m_oContentType, dtpStartDate, dtpStartTime) == true)
                {
                    // The date comes from one picker and the time from the other. The result has
                    // the same yyyyMMddHHmm plus Z shape that the modify constructor parses.
                    DateTime dtStart = dtpStartDate.Value.Date.Add(dtpStartTime.Value.TimeOfDay).Add(new TimeSpan(Common.GetUtcToCurrentTimeGap(), 0, 0));
                    // Z is not a .NET date format specifier, so it is copied as a literal
                    // character after the twelve digits.
                    string datetime = dtStart.ToString("yyyyMMddHHmmZ");
                    modifyAttributes.Add("confatStartDatetime", new CAttribute("confatStartDatetime", datetime, true));
                }

                if (Common.isUpdateAttribute(m_oContentType, tbDuration) == true)
                {
                    // Non-empty text is stored exactly as typed, after isValidate has passed it.
                    if (tbDuration.Text.Length > 0)
                    {
                        modifyAttributes.Add("confatDuration", new CAttribute("confatDuration", tbDuration.Text, false));
                    }
                    else if (m_oContentType == ContentType.ctModify)
                    {
                        // As with the description, an emptied duration removes the attribute on
                        // modify.
                        modifyAttributes.Add("confatDuration", new CAttribute("confatDuration", LdapModificationType.amtDelete));
                    }
                }                

                if (this.ckScheduleRecurrence.Checked)
                {
                    // The enable flag is written only when the checkbox itself counts as changed.
                    // The pattern string below has its own separate gate.
                    if (Common.isUpdateAttribute(m_oContentType, this.ckScheduleRecurrence) == true)
                    {
                        modifyAttributes.Add("confatRecurrenceEnable", new CAttribute("confatRecurrenceEnable", "TRUE", false));
                    }

                    // The result looks like rec.type=2&monthly.day=15&range.end.date=yyyyMMdd. The
                    // keys must match the ones the modify constructor reads.
                    StringBuilder sbConfatRecurrenceInfo = new StringBuilder();
                    // The radio buttons share a container, so checking one clears the others, and
                    // this chain writes the code for whichever one is on.
                    if (this.rbDaily.Checked)
                    {
                        sbConfatRecurrenceInfo.Append("rec.type=0");
                    }
                    else if (this.rbWeekly.Checked)
                    {
                        sbConfatRecurrenceInfo.Append("rec.type=1");
                        // All twelve weekly flags are always written as TRUE or FALSE, so
                        // unchecked boxes overwrite earlier TRUE values.
                        sbConfatRecurrenceInfo.Append("&weekly.first=").Append(getBoolText(ck1Week));
                        sbConfatRecurrenceInfo.Append("&weekly.second=").Append(getBoolText(ck2Week));
                        sbConfatRecurrenceInfo.Append("&weekly.third=").Append(getBoolText(ck3Week));
                        sbConfatRecurrenceInfo.Append("&weekly.fourth=").Append(getBoolText(ck4Week));
                        sbConfatRecurrenceInfo.Append("&weekly.fifth=").Append(getBoolText(ck5Week));
                        sbConfatRecurrenceInfo.Append("&weekly.mon=").Append(getBoolText(ckMon));
                        sbConfatRecurrenceInfo.Append("&weekly.tue=").Append(getBoolText(ckTue));
                        sbConfatRecurrenceInfo.Append("&weekly.wed=").Append(getBoolText(ckWed));
                        sbConfatRecurrenceInfo.Append("&weekly.thu=").Append(getBoolText(ckThu));
                        sbConfatRecurrenceInfo.Append("&weekly.fri=").Append(getBoolText(ckFri));
                        sbConfatRecurrenceInfo.Append("&weekly.sat=").Append(getBoolText(ckSat));
                        sbConfatRecurrenceInfo.Append("&weekly.sun=").Append(getBoolText(ckSun));
                    }
                    else if (this.rbMonthly.Checked)
                    {
                        sbConfatRecurrenceInfo.Append("rec.type=2");
                        // The reader parses this value with Int32.Parse, so it must append as a
                        // whole day number.
                        sbConfatRecurrenceInfo.Append("&monthly.day=").Append(this.nudDay.Value);
                    }

                    // The end date is appended for every pattern type.
                    sbConfatRecurrenceInfo.Append("&range.end.date=").Append(dtpEndDate.Value.ToString("yyyyMMdd"));

                    // Every control that feeds the string is listed, so a change to any one of
                    // them rewrites the whole string rather than just the changed part.
                    if (Common.isUpdateAttribute(m_oContentType, this.rbDaily, this.rbWeekly, this.rbMonthly, this.nudDay, this.dtpEndDate,
                        this.ck1Week, this.ck2Week, this.ck3Week, this.ck4Week, this.ck5Week, 
                        this.ckMon, this.ckTue, this.ckWed, this.ckThu, this.ckFri, this.ckSat, this.ckSun) == true)
                    {
                        if (sbConfatRecurrenceInfo.Length > 0)
                        {
                            modifyAttributes.Add("confatRecurrenceInfo", new CAttribute("confatRecurrenceInfo", sbConfatRecurrenceInfo.ToString(), false));
                        }
                        else if (m_oContentType == ContentType.ctModify)
                        {
                            modifyAttributes.Add("confatRecurrenceInfo", new CAttribute("confatRecurrenceInfo", LdapModificationType.amtDelete));
                        }
                    }
                }
                else
                {
                    // Turning recurrence off only writes FALSE. Any existing confatRecurrenceInfo
                    // is left in place and is shown again if recurrence is re-enabled.
                    if (Common.isUpdateAttribute(m_oContentType, this.ckScheduleRecurrence) == true)
                    {
                        modifyAttributes.Add("confatRecurrenceEnable", new CAttribute("confatRecurrenceEnable", "FALSE", false));
                    }
                }

                // The flag is written as uppercase TRUE or FALSE, matching the case-insensitive
                // test in the modify constructor.
                if (Common.isUpdateAttribute(m_oContentType, this.ckEnableSchedule) == true)
                {
                    modifyAttributes.Add("cmatEnable", new CAttribute("cmatEnable", getBoolText(ckEnableSchedule), true));
                }


                if (m_oContentType == ContentType.ctAdd)
                {
                    // The new entry's key is taken from getUid over the existing cmatTag values
                    // under PATH_SCHEDULE. The same tag is stored as an attribute and passed as
                    // the naming attribute.
                    string tag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_SCHEDULE, "(cmatTag=*)", "cmatTag");

                    modifyAttributes.Add("cmatTag", new CAttribute("cmatTag", tag, true));
                    // createCommonEntry receives the parent path, the naming attribute and its
                    // value, the object class confocSchedule and the collected attributes. The
                    // entry it returns is attached to the new list row.
                    CLdapEntry newEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_SCHEDULE, "cmatTag", tag, "confocSchedule", modifyAttributes);

                    // Column order here must match the SubItems indexes used in the modify branch.
                    // The first column is a running row number, one past the current row count.
                    MnmItem item = new MnmItem(
                                   new string[] {
                                   (m_oParent.GetLvControl().Items.Count + 1).ToString(),
                                   tbName.Text,
                                   cbConferenceRoom.Text,
                                   dtpStartDate.Value.ToString("yyyy-MM-dd") + " "+ dtpStartTime.Value.ToString("HH:mm:ss"),
                                   tbDuration.Text,
                                   getBoolChar(ckScheduleRecurrence.Checked),
                                   getBoolChar(ckEnableSchedule.Checked),
                                   tbDescription.Text
                                   }, newEntry);

                    // The row is added only after the directory entry has been created, so a
                    // failed create leaves the list unchanged.
                    m_oParent.GetLvControl().Items.Add(item);

                    // m_sId is set so the notify path below carries the new tag. In modify mode it
                    // already holds the tag read in the constructor.
                    m_sId = tag;
                }
                else
                {
                    ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, modifyAttributes);

                    // The modify branch updates the row currently selected in the parent list,
                    // which is assumed to be the one this dialog was opened for.
                    MnmItem item = (MnmItem)m_oParent.GetLvControl().SelectedItems[0];
                    // The cells are refreshed from the controls, not from the written attributes,
                    // so fields that were not rewritten still show their current values.
                    if (item != null)
                    {
                        // SubItems[0] holds the running row number and is left unchanged.
                        item.SubItems[1].Text = tbName.Text;
                        item.SubItems[2].Text = cbConferenceRoom.Text;
                        item.SubItems[3].Text = dtpStartDate.Value.ToString("yyyy-MM-dd") + " " + dtpStartTime.Value.ToString("HH:mm:ss");
                        item.SubItems[4].Text = tbDuration.Text;
                        item.SubItems[5].Text = getBoolChar(ckScheduleRecurrence.Checked);
                        item.SubItems[6].Text = getBoolChar(ckEnableSchedule.Checked);
                        item.SubItems[7].Text = tbDescription.Text;
                    }                  
                }

                // This runs after either an add or a modify has been written.
                Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_SCHEDULE);

                // Answering No still closes the dialog, and the directory already holds the
                // change.
                if (MessageBox.Show(this, "Do you want to update schedule to apply the changes?", "Update",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // A failed notify only warns. The directory change is already saved and
                        // the dialog still closes.
                        Common.SendCallManagerNotify(m_oServerNode, "/configure/call-manager/conference/schedule/update/" + m_sId);
                    }
                    catch (Exception exce)
                    {
                        // Only the message of the notify failure is shown. The outer catch does
                        // not see it.
                        MessageBox.Show(this, exce.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // The dialog closes only on success. When the outer catch runs, it stays open so
                // the user can correct the input and retry.
                this.Close();
            }
            catch (Exception exception)
            {
                // A failure while building attributes, writing to the directory, updating the list
                // or updating the last-modified marker ends here. Anything written to the
                // directory before the failure stays written.
                DebugView.Debug.println(exception.ToString());
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Produces the uppercase TRUE or FALSE text used both in the recurrence string and in the
        /// cmatEnable attribute.
        /// </summary>
        private string getBoolText(CheckBox oCheckBoxRef)
        {
            if (oCheckBoxRef.Checked)
            {
                return "TRUE";
            }

            return "FALSE";
        }

        /// <summary>
        /// Used only for list view cells and never for directory values.
        /// </summary>
        private string getBoolChar(bool bEnable)
        {
            if (bEnable)
            {
                // A filled circle marks true in list columns, and false leaves the cell blank.
                return "●";
            }

            return "";
        }


        /// <summary>
        /// 사용하는 모든 리소스에 대한 정리를 수행합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면
        /// true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose. The base Form cleanup runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
           this.gbRecurrence = new System.Windows.Forms.GroupBox();
            this.rbMonthly = new weltedex.share.control.CRadioButton();
            this.rbWeekly = new weltedex.share.control.CRadioButton();
            this.rbDaily = new weltedex.share.control.CRadioButton();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbName = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbConferenceRoom = new weltedex.share.control.CComboBox();
            this.dtpStartDate = new weltedex.share.control.CDateTimePicker();
            this.dtpStartTime = new weltedex.share.control.CDateTimePicker();
            this.tbDuration = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ckScheduleRecurrence = new weltedex.share.control.CCheckBox();
            this.gbBox = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.dtpEndDate = new weltedex.share.control.CDateTimePicker();
            this.gbDaily = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.gbWeekly = new System.Windows.Forms.GroupBox();
            this.ck5Week = new weltedex.share.control.CCheckBox();
            this.ck4Week = new weltedex.share.control.CCheckBox();
            this.ck3Week = new weltedex.share.control.CCheckBox();
            this.ck2Week = new weltedex.share.control.CCheckBox();
            this.ckSun = new weltedex.share.control.CCheckBox();
            this.ckSat = new weltedex.share.control.CCheckBox();
            this.ckFri = new weltedex.share.control.CCheckBox();
            this.ckThu = new weltedex.share.control.CCheckBox();
            this.ckWed = new weltedex.share.control.CCheckBox();
            this.ckTue = new weltedex.share.control.CCheckBox();
            this.ckMon = new weltedex.share.control.CCheckBox();
            this.ck1Week = new weltedex.share.control.CCheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.gbMonthly = new System.Windows.Forms.GroupBox();
            this.nudDay = new weltedex.share.control.CNumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ckEnableSchedule = new weltedex.share.control.CCheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbRecurrence.SuspendLayout();
            this.gbBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbDaily.SuspendLayout();
            this.gbWeekly.SuspendLayout();
            this.gbMonthly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDay)).BeginInit();
            this.SuspendLayout();
            // 
            // gbRecurrence
            // 
            this.gbRecurrence.Controls.Add(this.rbMonthly);
            this.gbRecurrence.Controls.Add(this.rbWeekly);
            this.gbRecurrence.Controls.Add(this.rbDaily);
            this.gbRecurrence.Location = new System.Drawing.Point(16, 20);
            this.gbRecurrence.Name = "gbRecurrence";
            this.gbRecurrence.Size = new System.Drawing.Size(101, 92);
            this.gbRecurrence.TabIndex = 9;
            this.gbRecurrence.TabStop = false;
            this.gbRecurrence.Text = "Recurrence";
            // 
            // rbMonthly
            // 
            this.rbMonthly.AutoSize = true;
            this.rbMonthly.Location = new System.Drawing.Point(16, 64);
            this.rbMonthly.Name = "rbMonthly";
            this.rbMonthly.Size = new System.Drawing.Size(68, 16);
            this.rbMonthly.TabIndex = 15;
            this.rbMonthly.Text = "Monthly";
            this.rbMonthly.UseVisualStyleBackColor = true;
            this.rbMonthly.CheckedChanged += new System.EventHandler(this.rbMonthly_CheckedChanged);
            // 
            // rbWeekly
            // 
            this.rbWeekly.AutoSize = true;
            this.rbWeekly.Location = new System.Drawing.Point(16, 42);
            this.rbWeekly.Name = "rbWeekly";
            this.rbWeekly.Size = new System.Drawing.Size(63, 16);
            this.rbWeekly.TabIndex = 14;
            this.rbWeekly.Text = "Weekly";
            this.rbWeekly.UseVisualStyleBackColor = true;
            this.rbWeekly.CheckedChanged += new System.EventHandler(this.rbWeekly_CheckedChanged);
            // 
            // rbDaily
            // 
            this.rbDaily.AutoSize = true;
            this.rbDaily.Checked = true;
            this.rbDaily.Location = new System.Drawing.Point(16, 20);
            this.rbDaily.Name = "rbDaily";
            this.rbDaily.Size = new System.Drawing.Size(51, 16);
            this.rbDaily.TabIndex = 13;
            this.rbDaily.TabStop = true;
            this.rbDaily.Text = "Daily";
            this.rbDaily.UseVisualStyleBackColor = true;
            this.rbDaily.CheckedChanged += new System.EventHandler(this.rbDaily_CheckedChanged);
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(145, 48);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(335, 21);
            this.tbDescription.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "Description";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(145, 21);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(335, 21);
            this.tbName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Schedule Name";
            // 
            // cbConferenceRoom
            // 
            this.cbConferenceRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConferenceRoom.FormattingEnabled = true;
            this.cbConferenceRoom.Location = new System.Drawing.Point(145, 87);
            this.cbConferenceRoom.Name = "cbConferenceRoom";
            this.cbConferenceRoom.Size = new System.Drawing.Size(335, 20);
            this.cbConferenceRoom.TabIndex = 2;
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartDate.Location = new System.Drawing.Point(145, 113);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(102, 21);
            this.dtpStartDate.TabIndex = 3;
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpStartTime.Location = new System.Drawing.Point(253, 113);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Size = new System.Drawing.Size(103, 21);
            this.dtpStartTime.TabIndex = 4;
            // 
            // tbDuration
            // 
            this.tbDuration.Location = new System.Drawing.Point(145, 140);
            this.tbDuration.Name = "tbDuration";
            this.tbDuration.Size = new System.Drawing.Size(102, 21);
            this.tbDuration.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(107, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "Conference Room";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "Start Datetime";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(26, 146);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "Duration";
            // 
            // ckScheduleRecurrence
            // 
            this.ckScheduleRecurrence.AutoSize = true;
            this.ckScheduleRecurrence.Location = new System.Drawing.Point(28, 189);
            this.ckScheduleRecurrence.Name = "ckScheduleRecurrence";
            this.ckScheduleRecurrence.Size = new System.Drawing.Size(146, 16);
            this.ckScheduleRecurrence.TabIndex = 6;
            this.ckScheduleRecurrence.Text = "Schedule Recurrence";
            this.ckScheduleRecurrence.UseVisualStyleBackColor = true;
            this.ckScheduleRecurrence.CheckedChanged += new System.EventHandler(this.ckScheduleRecurrence_CheckedChanged);
            // 
            // gbBox
            // 
            this.gbBox.Controls.Add(this.groupBox2);
            this.gbBox.Controls.Add(this.gbDaily);
            this.gbBox.Controls.Add(this.gbRecurrence);
            this.gbBox.Controls.Add(this.gbWeekly);
            this.gbBox.Controls.Add(this.gbMonthly);
            this.gbBox.Location = new System.Drawing.Point(28, 203);
            this.gbBox.Name = "gbBox";
            this.gbBox.Size = new System.Drawing.Size(452, 202);
            this.gbBox.TabIndex = 7;
            this.gbBox.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.dtpEndDate);
            this.groupBox2.Location = new System.Drawing.Point(16, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(418, 65);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Range Of Recurrence";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(32, 31);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "End By : ";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEndDate.Location = new System.Drawing.Point(96, 27);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(102, 21);
            this.dtpEndDate.TabIndex = 10;
            // 
            // gbDaily
            // 
            this.gbDaily.Controls.Add(this.label9);
            this.gbDaily.Location = new System.Drawing.Point(133, 20);
            this.gbDaily.Name = "gbDaily";
            this.gbDaily.Size = new System.Drawing.Size(301, 92);
            this.gbDaily.TabIndex = 9;
            this.gbDaily.TabStop = false;
            this.gbDaily.Text = "Daily";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(114, 42);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 12);
            this.label9.TabIndex = 7;
            this.label9.Text = "Every day..";
            // 
            // gbWeekly
            // 
            this.gbWeekly.Controls.Add(this.ck5Week);
            this.gbWeekly.Controls.Add(this.ck4Week);
            this.gbWeekly.Controls.Add(this.ck3Week);
            this.gbWeekly.Controls.Add(this.ck2Week);
            this.gbWeekly.Controls.Add(this.ckSun);
            this.gbWeekly.Controls.Add(this.ckSat);
            this.gbWeekly.Controls.Add(this.ckFri);
            this.gbWeekly.Controls.Add(this.ckThu);
            this.gbWeekly.Controls.Add(this.ckWed);
            this.gbWeekly.Controls.Add(this.ckTue);
            this.gbWeekly.Controls.Add(this.ckMon);
            this.gbWeekly.Controls.Add(this.ck1Week);
            this.gbWeekly.Controls.Add(this.label10);
            this.gbWeekly.Location = new System.Drawing.Point(133, 20);
            this.gbWeekly.Name = "gbWeekly";
            this.gbWeekly.Size = new System.Drawing.Size(301, 92);
            this.gbWeekly.TabIndex = 9;
            this.gbWeekly.TabStop = false;
            this.gbWeekly.Text = "Weekly";
            // 
            // ck5Week
            // 
            this.ck5Week.AutoSize = true;
            this.ck5Week.Location = new System.Drawing.Point(226, 23);
            this.ck5Week.Name = "ck5Week";
            this.ck5Week.Size = new System.Drawing.Size(64, 16);
            this.ck5Week.TabIndex = 16;
            this.ck5Week.Text = "5 week";
            this.ck5Week.UseVisualStyleBackColor = true;
            // 
            // ck4Week
            // 
            this.ck4Week.AutoSize = true;
            this.ck4Week.Location = new System.Drawing.Point(193, 23);
            this.ck4Week.Name = "ck4Week";
            this.ck4Week.Size = new System.Drawing.Size(30, 16);
            this.ck4Week.TabIndex = 15;
            this.ck4Week.Text = "4";
            this.ck4Week.UseVisualStyleBackColor = true;
            // 
            // ck3Week
            // 
            this.ck3Week.AutoSize = true;
            this.ck3Week.Location = new System.Drawing.Point(159, 23);
            this.ck3Week.Name = "ck3Week";
            this.ck3Week.Size = new System.Drawing.Size(30, 16);
            this.ck3Week.TabIndex = 14;
            this.ck3Week.Text = "3";
            this.ck3Week.UseVisualStyleBackColor = true;
            // 
            // ck2Week
            // 
            this.ck2Week.AutoSize = true;
            this.ck2Week.Location = new System.Drawing.Point(125, 23);
            this.ck2Week.Name = "ck2Week";
            this.ck2Week.Size = new System.Drawing.Size(30, 16);
            this.ck2Week.TabIndex = 13;
            this.ck2Week.Text = "2";
            this.ck2Week.UseVisualStyleBackColor = true;
            // 
            // ckSun
            // 
            this.ckSun.AutoSize = true;
            this.ckSun.Location = new System.Drawing.Point(171, 64);
            this.ckSun.Name = "ckSun";
            this.ckSun.Size = new System.Drawing.Size(46, 16);
            this.ckSun.TabIndex = 12;
            this.ckSun.Text = "Sun";
            this.ckSun.UseVisualStyleBackColor = true;
            // 
            // ckSat
            // 
            this.ckSat.AutoSize = true;
            this.ckSat.Location = new System.Drawing.Point(116, 64);
            this.ckSat.Name = "ckSat";
            this.ckSat.Size = new System.Drawing.Size(42, 16);
            this.ckSat.TabIndex = 12;
            this.ckSat.Text = "Sat";
            this.ckSat.UseVisualStyleBackColor = true;
            // 
            // ckFri
            // 
            this.ckFri.AutoSize = true;
            this.ckFri.Location = new System.Drawing.Point(61, 64);
            this.ckFri.Name = "ckFri";
            this.ckFri.Size = new System.Drawing.Size(38, 16);
            this.ckFri.TabIndex = 12;
            this.ckFri.Text = "Fri";
            this.ckFri.UseVisualStyleBackColor = true;
            // 
            // ckThu
            // 
            this.ckThu.AutoSize = true;
            this.ckThu.Location = new System.Drawing.Point(226, 47);
            this.ckThu.Name = "ckThu";
            this.ckThu.Size = new System.Drawing.Size(46, 16);
            this.ckThu.TabIndex = 12;
            this.ckThu.Text = "Thu";
            this.ckThu.UseVisualStyleBackColor = true;
            // 
            // ckWed
            // 
            this.ckWed.AutoSize = true;
            this.ckWed.Location = new System.Drawing.Point(171, 47);
            this.ckWed.Name = "ckWed";
            this.ckWed.Size = new System.Drawing.Size(48, 16);
            this.ckWed.TabIndex = 12;
            this.ckWed.Text = "Wed";
            this.ckWed.UseVisualStyleBackColor = true;
            // 
            // ckTue
            // 
            this.ckTue.AutoSize = true;
            this.ckTue.Location = new System.Drawing.Point(116, 47);
            this.ckTue.Name = "ckTue";
            this.ckTue.Size = new System.Drawing.Size(46, 16);
            this.ckTue.TabIndex = 12;
            this.ckTue.Text = "Tue";
            this.ckTue.UseVisualStyleBackColor = true;
            // 
            // ckMon
            // 
            this.ckMon.AutoSize = true;
            this.ckMon.Location = new System.Drawing.Point(61, 47);
            this.ckMon.Name = "ckMon";
            this.ckMon.Size = new System.Drawing.Size(49, 16);
            this.ckMon.TabIndex = 12;
            this.ckMon.Text = "Mon";
            this.ckMon.UseVisualStyleBackColor = true;
            // 
            // ck1Week
            // 
            this.ck1Week.AutoSize = true;
            this.ck1Week.Location = new System.Drawing.Point(93, 23);
            this.ck1Week.Name = "ck1Week";
            this.ck1Week.Size = new System.Drawing.Size(30, 16);
            this.ck1Week.TabIndex = 12;
            this.ck1Week.Text = "1";
            this.ck1Week.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(73, 12);
            this.label10.TabIndex = 7;
            this.label10.Text = "Recur every";
            // 
            // gbMonthly
            // 
            this.gbMonthly.Controls.Add(this.nudDay);
            this.gbMonthly.Controls.Add(this.label3);
            this.gbMonthly.Controls.Add(this.label14);
            this.gbMonthly.Location = new System.Drawing.Point(133, 20);
            this.gbMonthly.Name = "gbMonthly";
            this.gbMonthly.Size = new System.Drawing.Size(301, 92);
            this.gbMonthly.TabIndex = 9;
            this.gbMonthly.TabStop = false;
            this.gbMonthly.Text = "Monthly";
            // 
            // nudDay
            // 
            this.nudDay.Location = new System.Drawing.Point(61, 37);
            this.nudDay.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.nudDay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDay.Name = "nudDay";
            this.nudDay.Size = new System.Drawing.Size(47, 21);
            this.nudDay.TabIndex = 8;
            this.nudDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "Day";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(114, 42);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(99, 12);
            this.label14.TabIndex = 7;
            this.label14.Text = "of every 1 month";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(253, 146);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(26, 12);
            this.label8.TabIndex = 7;
            this.label8.Text = "sec";
            // 
            // ckEnableSchedule
            // 
            this.ckEnableSchedule.AutoSize = true;
            this.ckEnableSchedule.Checked = true;
            this.ckEnableSchedule.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckEnableSchedule.Location = new System.Drawing.Point(28, 420);
            this.ckEnableSchedule.Name = "ckEnableSchedule";
            this.ckEnableSchedule.Size = new System.Drawing.Size(120, 16);
            this.ckEnableSchedule.TabIndex = 12;
            this.ckEnableSchedule.Text = "Enable Schedule";
            this.ckEnableSchedule.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(174, 447);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 447);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ConferenceSchedulePropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(506, 483);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckEnableSchedule);
            this.Controls.Add(this.ckScheduleRecurrence);
            this.Controls.Add(this.dtpStartTime);
            this.Controls.Add(this.dtpStartDate);
            this.Controls.Add(this.cbConferenceRoom);
            this.Controls.Add(this.gbBox);
            this.Controls.Add(this.tbDuration);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ConferenceSchedulePropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conference Schedule Properties";
            this.gbRecurrence.ResumeLayout(false);
            this.gbRecurrence.PerformLayout();
            this.gbBox.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbDaily.ResumeLayout(false);
            this.gbDaily.PerformLayout();
            this.gbWeekly.ResumeLayout(false);
            this.gbWeekly.PerformLayout();
            this.gbMonthly.ResumeLayout(false);
            this.gbMonthly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
