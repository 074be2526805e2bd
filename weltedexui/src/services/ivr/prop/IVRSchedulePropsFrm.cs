/*
 * Edits the IVR schedules kept in two directory attributes of the entry at m_sCurrentPath:
 * cmatIvrSchedule holds one '&'-joined key=value string per schedule, and cmatScheIvrPriority
 * holds the schedule ids joined by '&' in display order. The constructor first asks the IVR
 * servers of the entry's preferred cluster for their scenarios. It then builds the table rows in
 * priority order and fills the two template combos from the directory. Selecting a row copies that
 * row's stored fields into the detail controls; OK or Apply rebuilds the selected row's string
 * from those controls and rewrites both attributes, while Add and Delete in the context menu write
 * at once. m_oScheduleNameHash, m_nScheduleMaxId and m_oIvrScenarioList are filled while loading
 * and are then read by the add path, the display path and the single-schedule dialog.
 */
namespace weltedex.ui.services.ivr.prop
{
    using weltedex.comm;
    using DebugView = weltedex.debug.DebugView;
    using weltedex.ldap;
    using weltedex.share;
    using weltedex.share.control;
    using weltedex.sscp.manager;
    using weltedex.sscp.provider;
    using weltedex.ui.media.schedule;
    using weltedex.ui.services;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using XPTable.Events;
    using XPTable.Models;

    public class IVRSchedulePropsFrm : Form
    {
        private IContainer components = null;
        private Button btnApply;
        private Button btnCancel;
        private Button btnOK;
        private CCheckBox ckbDayTemplate;
        private CCheckBox ckbDayUse;
        private CCheckBox ckbFri;
        private CCheckBox ckbHourUse;
        private CCheckBox ckbMon;
        private CCheckBox ckbSat;
        private CCheckBox ckbScheduleTemplate;
        private CCheckBox ckbSun;
        private CCheckBox ckbThu;
        private CCheckBox ckbTue;
        private CCheckBox ckbWed;
        private CCheckBox ckbWeekUse;
        private CComboBox cbDayTemplate;
        private CComboBox cbIVRSenario;
        private CComboBox cbScheduleTemplate;
        private ColumnModel cModel;
        private ContextMenuStrip cmsSchedule;
        private CDateTimePicker dtpEndDate;
        private CDateTimePicker dtpEndTime;
        private CDateTimePicker dtpStartDate;
        private CDateTimePicker dtpStartTime;
        private IvrServiceFrm m_oParent;
        private MenuNode m_oServerNode;
        /// <summary>
        /// Directory path of the entry whose attributes every load and save in this dialog reads
        /// and writes; it is set once in the constructor and never changed.
        /// </summary>
        private string m_sCurrentPath;
        private GroupBox groupBox2;
        private GroupBox gbDayTemplate;
        private GroupBox gbDay;
        private GroupBox gbHour;
        private GroupBox gbWeek;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        /// <summary>
        /// Highest numeric sche_id seen so far, starting at 0. SettingConfiguration raises it while
        /// reading, and miSchAdd increments it before assigning a new id, so with stored ids 2, 7
        /// and 4 the next added schedule gets id 8.
        /// </summary>
        private int m_nScheduleMaxId;
        private Panel panel3;
        private Panel pnlDate;
        private Panel pnlEnd;
        private Panel pnlScheduleTemplate;
        private Panel pnlSchList;
        private Panel pnlSenario;
        private TextColumn textColumn1;
        private TextColumn textColumn2;
        private TextColumn textColumn3;
        private TextColumn textColumn4;
        private TableModel tModel;
        private CTable tSchList;
        private ToolStripMenuItem miSchAdd;
        private ToolStripMenuItem miSchDelete;
        private ToolStripMenuItem miProperties;
        /// <summary>
        /// Scenarios gathered by InitScenario and cleared at the start of each InitScenario call.
        /// AddScheduleItem looks up row display names in it, and IVRSchedulePropertiesFrm receives
        /// it through GetIvrScenario.
        /// </summary>
        private ArrayList m_oIvrScenarioList = new ArrayList();
        /// <summary>
        /// Names of the schedules currently in the table, each stored as both key and value.
        /// miSchAdd rejects a name already present, and miSchDelete removes the deleted row's name
        /// so that it can be used again.
        /// </summary>
        private Hashtable m_oScheduleNameHash = new Hashtable();
        private RibbonStyle.RibbonMenuButton btnDown;
        private RibbonStyle.RibbonMenuButton btnUp;
        private bool m_bIsRBTChange = false;
        private const int MODE_ADD = 0;
        private const int MODE_MODIFY = 1;

        /// <summary>
        /// InitScenario must run before SettingConfiguration, because AddScheduleItem looks up each
        /// row's scenario display name in the scenario list that InitScenario fills.
        /// </summary>
        public IVRSchedulePropsFrm(MenuNode oServerNode, string sPath, string sScenarioName)
        {
            // Any exception from the loading steps, including the one SettingConfiguration passes
            // on, lands in the catch below. The remaining steps are then skipped but the dialog
            // object is still created, so it can open with a partly filled table and empty
            // template lists.
            try
            {
                this.InitializeComponent();
                this.m_oServerNode = oServerNode;
                this.m_sCurrentPath = sPath;
                this.InitScenario();
                this.SettingConfiguration(sScenarioName);
                this.tSchList.addedItems();
                // The template lists are read after the rows are built; a row's template names are
                // matched against these lists only later, when that row is selected.
                this.LoadDayTemplateList();
                this.LoadScheduleTemplateList();
                // Loading the rows and lists changes controls whose handlers enable Apply, so
                // Apply is turned off again once the dialog has loaded.
                this.btnApply.Enabled = false;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DebugView.Debug.println(exception.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds one loaded schedule as a row. The scenario cell stays null when no loaded scenario
        /// key matches sSenarioName.
        /// </summary>
        private void AddScheduleItem(string sNum, string sId, string sName, string sDesc, string sUseScheduleTemplate, string sScheduleTemplateString, string sUseDayTemplate, string sDayTemplateString, string sUseDay, string sStartDate, string sEndDate, string sUseWeek, string sWeeklyString, string sUseTime, string sStartTime, string sEndTime, string sSenarioName, string sLdapString)
        {
            // The fourth cell starts null and is filled by each loaded scenario whose key equals
            // sSenarioName. If several scenarios share that key, the display text of the last one
            // is used.
            Cell[] cellArray = new Cell[] { new Cell(sNum), new Cell(sName), new Cell(sDesc), null };
            for (int i = 0; i < this.m_oIvrScenarioList.Count; i++)
            {
                ListObject oScenario = (ListObject)this.m_oIvrScenarioList[i];
                if (oScenario.GetKey().CompareTo(sSenarioName) == 0)
                {
                    cellArray[3] = new Cell(oScenario.ToString());
                }
            }
            // The name is recorded so that miSchAdd can reject a duplicate name.
            if (!this.m_oScheduleNameHash.ContainsKey(sName))
            {
                this.m_oScheduleNameHash.Add(sName, sName);
            }
            // Besides its four visible cells, the row carries every stored field, so a selection
            // can show them without reading the directory again. LdapString keeps the full stored
            // string exactly as it was read.
            RowItem item = new RowItem(cellArray);
            item.Id = sId;
            item.UseScheduleTemplate = sUseScheduleTemplate;
            item.ScheduleTemplateString = sScheduleTemplateString;
            item.UseDayTemplate = sUseDayTemplate;
            item.DayTemplateString = sDayTemplateString;
            item.UseDate = sUseDay;
            item.StartDate = sStartDate;
            item.EndDate = sEndDate;
            item.UseTime = sUseTime;
            item.StartTime = sStartTime;
            item.EndTime = sEndTime;
            item.UseWeek = sUseWeek;
            item.WeekString = sWeeklyString;
            // An empty scenario name leaves the row's SenarioFolder unset.
            if (sSenarioName != "")
            {
                item.SenarioFolder = sSenarioName;
            }
            item.LdapString = sLdapString;
            this.tSchList.TableModel.Rows.Add(item);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without writing anything. Schedules added or deleted through the
            // context menu have already been saved, while row moves and detail edits that were not
            // applied are dropped with the dialog.
            base.Close();
        }

        /// <summary>
        /// Moves the selected row down one place. The new order is saved only when Apply or OK
        /// runs.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            // The move is allowed only when the selected row is not the last one. With several
            // rows selected, only the first selected row moves.
            if ((this.tSchList.SelectedItems.Length > 0) && (this.tSchList.SelectedItems[0].Index < (this.tSchList.TableModel.Rows.Count - 1)))
            {
                int index = this.tSchList.SelectedItems[0].Index;
                if (this.tSchList.SelectedIndicies[0] < (this.tSchList.TableModel.Rows.Count - 1))
                {
                    RowItem item = (RowItem)this.tSchList.SelectedItems[0];
                    // Removing the row and inserting it again at index + 1 swaps it with the row
                    // after it. For rows A, B, C with A selected at 0, A is removed, leaving B, C,
                    // and is reinserted at 1, giving B, A, C.
                    this.tSchList.TableModel.Rows.Remove(item);
                    this.tSchList.TableModel.Rows.Insert(index + 1, item);
                    // The moved row is selected again at its new index, in column 1, so repeated
                    // clicks keep moving the same row. Nothing here renumbers the No. cells, so
                    // they keep their old numbers.
                    this.tSchList.TableModel.Selections.SelectCell(index + 1, 1);
                }
                this.btnApply.Enabled = true;
            }
        }

        /// <summary>
        /// Both the OK and the Apply buttons are wired to this handler, so Apply saves in exactly
        /// the same way. Only the selected row is rebuilt from the detail controls; every other
        /// schedule keeps the string already stored in the directory.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Saving needs a selected row, because the detail controls show that row and
                // MakeLdapString reads its values from them.
                if (this.tSchList.SelectedItems.Length > 0)
                {
                    // When Common.isChangedControl reports that nothing changed, the dialog closes
                    // without writing anything.
                    if (!Common.isChangedControl(this))
                    {
                        base.Close();
                    }
                    else
                    {

                        // A checked template box with an empty list would save an empty template
                        // name. The box is unchecked and the save stops so the user can fix it.
                        if (this.ckbDayTemplate.Checked && (this.cbDayTemplate.Items.Count == 0))
                        {
                            this.ckbDayTemplate.Checked = false;
                            MessageBox.Show(this, "Not registered day template.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (this.ckbScheduleTemplate.Checked && (this.cbScheduleTemplate.Items.Count == 0))
                        {
                            this.ckbScheduleTemplate.Checked = false;
                            MessageBox.Show(this, "Not registered schedule template.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        // The other schedules are re-read from the directory rather than taken
                        // from the rows, so their stored strings are kept as they are. Removing
                        // the selected id first keeps it from appearing twice once its new string
                        // is added.
                        Hashtable scheduleHash = this.GetScheduleHash();
                        Hashtable attrs = new Hashtable();
                        string sLdapString = "";
                        StringBuilder builder = new StringBuilder();
                        RowItem item = (RowItem)this.tSchList.SelectedItems[0];
                        scheduleHash.Remove(item.Id);
                        // Mode 1 appends all the date, week, time and template fields read from
                        // the controls. The row's id is parsed as an int, so a non-numeric id
                        // throws here.
                        sLdapString = this.MakeLdapString(1, int.Parse(item.Id), item.Cells[1].Text, item.Cells[2].Text, item.SenarioFolder);
                        item.LdapString = sLdapString;
                        // The row itself is updated as well, so selecting it again shows the
                        // values just saved rather than the ones loaded at start.
                        this.SaveSelectItem(item);
                        // The priority value lists the ids joined by '&' in display order. For
                        // example, rows with ids 3, 1 and 5 give "3&1&5". On load this order sets
                        // the order of the rows.
                        for (int i = 0; i < this.tSchList.TableModel.Rows.Count; i++)
                        {
                            RowItem item2 = (RowItem)this.tSchList.TableModel.Rows[i];
                            if (builder.Length == 0)
                            {
                                builder.Append(item2.Id);
                            }
                            else
                            {
                                builder.Append("&" + item2.Id);
                            }
                        }
                        if (scheduleHash != null)
                        {
                            ArrayList oSchedules = new ArrayList();
                            foreach (DictionaryEntry entry in scheduleHash)
                            {
                                oSchedules.Add(entry.Value.ToString());
                            }
                            if (sLdapString != "")
                            {
                                oSchedules.Add(sLdapString);
                            }
                            // The values come from a Hashtable, whose enumeration order is not
                            // fixed, so the order of values in cmatIvrSchedule carries no meaning.
                            // The display order lives only in cmatScheIvrPriority.
                            attrs.Add("cmatIvrSchedule", new CAttribute("cmatIvrSchedule", oSchedules, false));
                        }
                        attrs.Add("cmatScheIvrPriority", new CAttribute("cmatScheIvrPriority", builder.ToString(), false));
                        ((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, attrs);
                        MessageBox.Show(this, "Save schedule configuration.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(this, "Select schedule item.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                // This also reports a row id that int.Parse cannot read and a duplicate sche_id,
                // which makes GetScheduleHash throw.
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DebugView.Debug.println(exception.ToString());
            }
        }

        /// <summary>
        /// Moves the selected row up one place. The first row does not move.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            // With no selected row nothing happens, and Apply keeps its current state.
            if (this.tSchList.SelectedItems.Length > 0)
            {
                int index = this.tSchList.SelectedItems[0].Index;
                if (index == 0)
                {
                    return;
                }
                if (index > 0)
                {
                    RowItem item = (RowItem)this.tSchList.SelectedItems[0];
                    this.tSchList.TableModel.Rows.Remove(item);
                    // For rows A, B, C with C selected at 2, C is removed and reinserted at 1,
                    // giving A, C, B. As with the down button, the No. cells are not renumbered.
                    this.tSchList.TableModel.Rows.Insert(index - 1, item);
                    this.tSchList.TableModel.Selections.SelectCell(index - 1, 1);
                }
                // Apply is enabled so that the new order can be written by btnOK_Click.
                this.btnApply.Enabled = true;
            }
        }

        /// <summary>
        /// The day-template combo can be used only while its Use box is checked. Either way, Apply
        /// is enabled.
        /// </summary>
        private void ckbDayTemplate_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbDayTemplate.Checked)
            {
                this.cbDayTemplate.Enabled = true;
            }
            else
            {
                this.cbDayTemplate.Enabled = false;
            }
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Checking Use enables both date pickers. Unchecking disables them but keeps their values,
        /// which MakeLdapString and SaveSelectItem still write.
        /// </summary>
        private void ckbDayUse_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbDayUse.Checked)
            {
                this.dtpStartDate.Enabled = true;
                this.dtpEndDate.Enabled = true;
            }
            else
            {
                this.dtpStartDate.Enabled = false;
                this.dtpEndDate.Enabled = false;
            }
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// This follows the same pattern for the two time pickers; their values are still written
        /// when the box is unchecked.
        /// </summary>
        private void ckbHourUse_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbHourUse.Checked)
            {
                this.dtpStartTime.Enabled = true;
                this.dtpEndTime.Enabled = true;
            }
            else
            {
                this.dtpStartTime.Enabled = false;
                this.dtpEndTime.Enabled = false;
            }
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// A schedule template overrides the separate day, week, day-template and hour settings, so
        /// those groups are disabled while the box is checked.
        /// </summary>
        private void ckbScheduleTemplate_CheckedChanged(object sender, EventArgs e)
        {
            // Besides its own check box, this handler is attached to the day-template combo, the
            // four date and time pickers and the seven weekday boxes. Any change in those controls
            // therefore re-applies the enabled state from ckbScheduleTemplate.Checked and turns
            // Apply on.
            if (this.ckbScheduleTemplate.Checked)
            {
                this.cbScheduleTemplate.Enabled = true;
                this.pnlDate.Enabled = false;
                this.gbDay.Enabled = false;
                this.gbWeek.Enabled = false;
                this.gbDayTemplate.Enabled = false;
                this.gbHour.Enabled = false;
            }
            else
            {
                this.cbScheduleTemplate.Enabled = false;
                this.pnlDate.Enabled = true;
                this.gbDay.Enabled = true;
                this.gbWeek.Enabled = true;
                this.gbDayTemplate.Enabled = true;
                this.gbHour.Enabled = true;
            }
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// The seven weekday boxes follow the Use box. Their checked states are kept, and are still
        /// written, while they are disabled.
        /// </summary>
        private void ckbWeekUse_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbWeekUse.Checked)
            {
                this.ckbMon.Enabled = true;
                this.ckbTue.Enabled = true;
                this.ckbWed.Enabled = true;
                this.ckbThu.Enabled = true;
                this.ckbFri.Enabled = true;
                this.ckbSat.Enabled = true;
                this.ckbSun.Enabled = true;
            }
            else
            {
                this.ckbMon.Enabled = false;
                this.ckbTue.Enabled = false;
                this.ckbWed.Enabled = false;
                this.ckbThu.Enabled = false;
                this.ckbFri.Enabled = false;
                this.ckbSat.Enabled = false;
                this.ckbSun.Enabled = false;
            }
            this.btnApply.Enabled = true;
        }

        private void cbScheduleTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a different schedule template enables Apply even when its Use box is
            // unchecked.
            this.btnApply.Enabled = true;
        }

        /// <summary>
        /// Builds one value of the cmatIvrSchedule attribute as '&amp;'-joined key=value pairs.
        /// Mode 0 writes only the id, name, description and scenario, for example
        /// "sche_id=4&amp;sche_name=A&amp;sche_desc=B&amp;scenario=X". Any other mode also writes
        /// every schedule field from the current controls.
        /// </summary>
        public string MakeLdapString(int nMode, int nId, string sScheduleName, string sScheduleDesc, string sScenarioItemString)
        {
            // Keys and values are appended as given, and SetScheduleData reads these same keys
            // back when the dialog loads.
            StringBuilder builder = new StringBuilder();
            builder.Append("sche_id=" + nId.ToString());
            builder.Append("&sche_name=" + sScheduleName);
            builder.Append("&sche_desc=" + sScheduleDesc);
            builder.Append("&scenario=" + sScenarioItemString);
            // In mode 1 the template names are written even when their Use box is unchecked, so
            // the last choice stays in the stored string.
            if (nMode == 1)
            {
                if (this.ckbScheduleTemplate.Checked)
                {
                    builder.Append("&use_Stpl=1");
                    builder.Append("&Stpl=" + this.cbScheduleTemplate.Text);
                }
                else
                {
                    builder.Append("&use_Stpl=0");
                    builder.Append("&Stpl=" + this.cbScheduleTemplate.Text);
                }
                if (this.ckbDayTemplate.Checked)
                {
                    builder.Append("&use_Dtpl=1");
                    builder.Append("&Dtpl=" + this.cbDayTemplate.Text);
                }
                else
                {
                    builder.Append("&use_Dtpl=0");
                    builder.Append("&Dtpl=" + this.cbDayTemplate.Text);
                }
                // date_en records only the Use box; startdate and enddate follow in both cases.
                if (this.ckbDayUse.Checked)
                {
                    builder.Append("&date_en=1");
                }
                else
                {
                    builder.Append("&date_en=0");
                }
                // Dates are written as eight digits, four for the year and then two each for the
                // month and the day. tSchList_SelectionChanged parses them back with the same
                // pattern.
                builder.Append("&startdate=" + this.dtpStartDate.Value.ToString("yyyyMMdd"));
                builder.Append("&enddate=" + this.dtpEndDate.Value.ToString("yyyyMMdd"));
                if (this.ckbWeekUse.Checked)
                {
                    builder.Append("&week_en=1");
                }
                else
                {
                    builder.Append("&week_en=0");
                }
                // The weekly field holds seven '0'/'1' characters in the order Sun to Sat. For
                // example, Sunday and Saturday checked gives "1000001". This must match the index
                // order that tSchList_SelectionChanged reads.
                builder.Append("&weekly=" + this.GetIsCharForCheck(this.ckbSun.Checked));
                builder.Append(this.GetIsCharForCheck(this.ckbMon.Checked));
                builder.Append(this.GetIsCharForCheck(this.ckbTue.Checked));
                builder.Append(this.GetIsCharForCheck(this.ckbWed.Checked));
                builder.Append(this.GetIsCharForCheck(this.ckbThu.Checked));
                builder.Append(this.GetIsCharForCheck(this.ckbFri.Checked));
                builder.Append(this.GetIsCharForCheck(this.ckbSat.Checked));
                if (this.ckbHourUse.Checked)
                {
                    builder.Append("&time_en=1");
                }
                else
                {
                    builder.Append("&time_en=0");
                }
                // HH is the 24-hour clock, so 12 am is stored as 00:00:00 and 12 pm as 12:00:00,
                // as the labels on the form say.
                builder.Append("&starttime=" + this.dtpStartTime.Value.ToString("HH:mm:ss"));
                // A mode-1 string ends with endtime, while a mode-0 string ends with scenario.
                builder.Append("&endtime=" + this.dtpEndTime.Value.ToString("HH:mm:ss"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Opens the single-schedule dialog in modify mode for the selected row. The name box is
        /// disabled there, so only the description and the scenario come back.
        /// </summary>
        private void miProperties_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tSchList.SelectedItems.Length > 0)
                {
                    RowItem rowItem = (RowItem)this.tSchList.SelectedItems[0];
                    IVRSchedulePropertiesFrm frm = new IVRSchedulePropertiesFrm(this, this.m_oServerNode, rowItem, 1);
                    // The new values change only the row in memory. They reach the directory only
                    // when OK or Apply later saves this row while it is selected.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        rowItem.Cells[2].Text = frm.ScheduleDesc;
                        // If the scenario list was empty, ScenarioItem is null and this line
                        // throws. The catch below reports it, and the description set just above
                        // stays in the row.
                        rowItem.Cells[3].Text = frm.ScenarioItem.ToString();
                        // The row stores the scenario's key, which MakeLdapString writes as the
                        // scenario value, while the cell shows the scenario's display text.
                        rowItem.SenarioFolder = frm.ScenarioItem.GetKey();
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DebugView.Debug.println(exception.ToString());
            }
        }

        /// <summary>
        /// Adds a schedule and writes it to the directory right away. Its id is one more than the
        /// highest id seen so far.
        /// </summary>
        private void miSchAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // A null row and mode 0 open the single-schedule dialog empty, in add mode.
                IVRSchedulePropertiesFrm frm = new IVRSchedulePropertiesFrm(this, this.m_oServerNode, null, 0);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Names are checked only against the names loaded into this dialog or added in
                    // it, not against the directory.
                    if (this.m_oScheduleNameHash.ContainsKey(frm.ScheduleName))
                    {
                        MessageBox.Show(this, "Already exist same schedule name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        Hashtable attrs = new Hashtable();
                        ArrayList list = new ArrayList();
                        StringBuilder builder = new StringBuilder();
                        // The stored schedules are read fresh from the directory and written back
                        // unchanged beside the new one.
                        Hashtable scheduleHash = this.GetScheduleHash();
                        foreach (DictionaryEntry entry in scheduleHash)
                        {
                            list.Add(entry.Value.ToString());
                        }
                        // The id counter goes up before the string is built, so a failed write
                        // still uses up that id for this session.
                        this.m_nScheduleMaxId++;
                        // The new schedule is stored in mode 0, without date, week or time fields,
                        // until it is selected and applied.
                        string item = this.MakeLdapString(0, this.m_nScheduleMaxId, frm.ScheduleName, frm.ScheduleDesc, frm.ScenarioItem.GetKey());
                        list.Add(item);
                        // The number column shows the next position, which is the row count before
                        // this row is added, plus one.
                        Cell[] cellArray = new Cell[] { new Cell((this.tSchList.TableModel.Rows.Count + 1).ToString()), new Cell(frm.ScheduleName), new Cell(frm.ScheduleDesc), new Cell(frm.ScenarioItem.ToString()) };
                        RowItem item2 = new RowItem(cellArray);
                        item2.Id = this.m_nScheduleMaxId.ToString();
                        item2.SenarioFolder = frm.ScenarioItem.GetKey();
                        item2.LdapString = item;
                        this.tSchList.TableModel.Rows.Add(item2);
                        // The priority string is rebuilt from the table after the new row has been
                        // appended, so the new id comes last. With rows 3 and 1 and a highest
                        // stored id of 5, the new id is 6 and the string becomes "3&1&6".
                        for (int i = 0; i < this.tSchList.TableModel.Rows.Count; i++)
                        {
                            RowItem item3 = (RowItem)this.tSchList.TableModel.Rows[i];
                            if (builder.Length == 0)
                            {
                                builder.Append(item3.Id);
                            }
                            else
                            {
                                builder.Append("&" + item3.Id);
                            }
                        }
                        attrs.Add("cmatScheIvrPriority", new CAttribute("cmatScheIvrPriority", builder.ToString(), false));
                        attrs.Add("cmatIvrSchedule", new CAttribute("cmatIvrSchedule", list, false));
                        ((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, attrs);
                        // The name is recorded only after the write succeeded, so a failed write
                        // leaves the name free to be tried again.
                        if (!this.m_oScheduleNameHash.ContainsKey(frm.ScheduleName))
                        {
                            this.m_oScheduleNameHash.Add(frm.ScheduleName, frm.ScheduleName);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A null ScenarioItem from an empty scenario list and any directory failure both
                // end here.
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DebugView.Debug.println(exception.ToString());
            }
        }

        /// <summary>
        /// Removes the selected schedule from the directory and rewrites the priority order without
        /// it.
        /// </summary>
        private void miSchDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tSchList.SelectedItems.Length > 0)
                {
                    // As in miSchAdd, the stored schedules are read fresh from the directory
                    // instead of being taken from the rows.
                    Hashtable scheduleHash = this.GetScheduleHash();
                    Hashtable attrs = new Hashtable();
                    ArrayList list = new ArrayList();
                    StringBuilder builder = new StringBuilder();
                    RowItem item = (RowItem)this.tSchList.SelectedItems[0];
                    // Removing the name lets a later Add use it again.
                    if (this.m_oScheduleNameHash.ContainsKey(item.Cells[1].Text))
                    {
                        this.m_oScheduleNameHash.Remove(item.Cells[1].Text);
                    }
                    // The id is dropped from the fresh copy, so every other stored string is
                    // written back exactly as it was.
                    scheduleHash.Remove(item.Id);
                    // The row leaves the table before the priority string is built, so its id is
                    // not in that string. For rows 3, 1 and 5 with 1 deleted, the string becomes
                    // "3&5".
                    this.tSchList.TableModel.Rows.Remove(item);
                    for (int i = 0; i < this.tSchList.TableModel.Rows.Count; i++)
                    {
                        RowItem item2 = (RowItem)this.tSchList.TableModel.Rows[i];
                        if (builder.Length == 0)
                        {
                            builder.Append(item2.Id);
                        }
                        else
                        {
                            builder.Append("&" + item2.Id);
                        }
                    }
                    foreach (DictionaryEntry entry in scheduleHash)
                    {
                        list.Add(entry.Value.ToString());
                    }
                    // An empty priority string is left out rather than written as an empty value.
                    if (builder.Length > 0)
                    {
                        attrs.Add("cmatScheIvrPriority", new CAttribute("cmatScheIvrPriority", builder.ToString(), false));
                    }
                    // When no schedules remain, both attributes are removed instead of being
                    // written with empty values.
                    if (list.Count > 0)
                    {
                        attrs.Add("cmatIvrSchedule", new CAttribute("cmatIvrSchedule", list, false));
                        ((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, attrs);
                    }
                    else
                    {
                        ArrayList alSchedule = new ArrayList();
                        alSchedule.Add("cmatIvrSchedule");
                        alSchedule.Add("cmatScheIvrPriority");
                        ((DServer)this.m_oServerNode.DS).Ldap.removeProperties(this.m_sCurrentPath, alSchedule);
                    }
                    // Puts the number column back in sequence after a row has been removed.
                    Common.SortingXPTableList(this.tSchList);
                    MessageBox.Show(this, "Delete schedule.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DebugView.Debug.println(exception.ToString());
            }
        }
        /// <summary>
        /// Loads the rows in the order given by cmatScheIvrPriority. A schedule whose id is not in
        /// that list is not shown. An id in the list with no stored schedule is skipped.
        /// </summary>
        private void SettingConfiguration(string sScenarioName)
        {
            try
            {
                // Both collections are cleared so that the method rebuilds the table from the
                // directory alone.
                this.m_oScheduleNameHash.Clear();
                this.tSchList.TableModel.Rows.Clear();
                // nNum counts only the rows actually shown, so skipped ids leave no gaps in the
                // No. column.
                int nNum = 0;
                string sType = "";
                string sId = "";
                string sSchedule = "";
                ArrayList list = new ArrayList();
                Hashtable hashtable = new Hashtable();
                Hashtable property = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(this.m_sCurrentPath);
                if (property.ContainsKey("cmatScheIvrPriority"))
                {
                    string sPriority = ((CAttribute)property["cmatScheIvrPriority"]).Value;
                    char[] separator = new char[] { '&' };
                    // For "3&1&5" this yields "3", "1" and "5". An empty attribute value yields a
                    // single empty id, which matches no schedule.
                    string[] arrIds = sPriority.Split(separator);
                    for (int j = 0; j < arrIds.Length; j++)
                    {
                        list.Add(arrIds[j].ToString());
                    }
                }
                if (property.ContainsKey("cmatIvrSchedule"))
                {
                    // Each value of the multi-valued attribute is one complete schedule string.
                    ArrayList arrList = ((CAttribute)property["cmatIvrSchedule"]).getValues();
                    for (int j = 0; j < arrList.Count; j++)
                    {
                        sType = "";
                        sId = "";
                        sSchedule = (string)arrList[j];
                        CAttributeTokenizer tokenizer = new CAttributeTokenizer(sSchedule, "&");
                        // Only sche_id is needed here; the other fields are unpacked later, by
                        // SetScheduleData, for the rows that are shown.
                        sId = tokenizer.GetKeyByValue("sche_id", "=");
                        sType = tokenizer.GetKeyByValue("sche_type", "=");
                        // m_nScheduleMaxId becomes the highest id stored, which sets the id
                        // miSchAdd gives next. An id that is not a number makes int.Parse throw,
                        // and the exception goes to the constructor.
                        if (this.m_nScheduleMaxId < int.Parse(sId))
                        {
                            this.m_nScheduleMaxId = int.Parse(sId);
                        }
                        // If two stored values share an id, only the first one is kept.
                        if (!hashtable.ContainsKey(sId))
                        {
                            hashtable.Add(sId, sSchedule);
                        }
                    }
                    // Rows follow the priority list, not the order of the stored values. If the
                    // priority attribute is missing, the list is empty and no row is shown.
                    for (int j = 0; j < list.Count; j++)
                    {
                        string sOrderId = list[j].ToString();
                        if (hashtable.ContainsKey(sOrderId))
                        {
                            ScheduleData data = this.SetScheduleData(hashtable[sOrderId].ToString());
                            nNum++;
                            this.AddScheduleItem(nNum.ToString(), data.ScheduleID, data.ScheduleName, data.ScheduleDesc, data.UseScheduleTemplate, data.ScheduleTemplateString, data.UseDayTemplate, data.DayTemplateString, data.UseDate, data.StartDate, data.EndDate, data.UseWeek, data.Weekly, data.UseTime, data.StartTime, data.EndTime, data.SenarioFolder, data.ScheduleText);
                        }
                    }
                }
                // An empty scenario name means the default is read from the scen.name token of
                // cmatProps. Any other value is shown as given.
                if (sScenarioName.CompareTo("") == 0)
                {
                    // cmatProps is parsed by CAttributeToken, and only its scen.name entry is
                    // used.
                    if (property.ContainsKey("cmatProps"))
                    {
                        string attrib = ((CAttribute)property["cmatProps"]).Value;
                        CAttributeToken token = new CAttributeToken(attrib);
                        if (token.Name.ContainsKey("scen.name"))
                        {
                            // The scenario combo uses the Simple style, so setting Text shows the
                            // name even when no item in the combo has that text.
                            this.cbIVRSenario.Text = token.Name["scen.name"].ToString();
                        }
                    }
                }
                else
                {
                    this.cbIVRSenario.Text = sScenarioName;
                }
            }
            catch (Exception exception)
            {
                // The exception is passed on to the constructor, whose catch reports it.
                throw exception;
            }
        }

        /// <summary>
        /// Copies the detail controls into the row. Template names are replaced only when their box
        /// is checked; otherwise the row keeps its previous name.
        /// </summary>
        public void SaveSelectItem(RowItem oSelectItem)
        {
            StringBuilder builder = new StringBuilder();
            if (this.ckbDayUse.Checked)
            {
                oSelectItem.UseDate = "1";
            }
            else
            {
                oSelectItem.UseDate = "0";
            }
            // Dates and times are copied even when their Use boxes are unchecked, which matches
            // what MakeLdapString writes.
            oSelectItem.StartDate = this.dtpStartDate.Value.ToString("yyyyMMdd");
            oSelectItem.EndDate = this.dtpEndDate.Value.ToString("yyyyMMdd");
            if (this.ckbWeekUse.Checked)
            {
                oSelectItem.UseWeek = "1";
            }
            else
            {
                oSelectItem.UseWeek = "0";
            }
            // This uses the same Sun-to-Sat order as the weekly field in MakeLdapString. With
            // Monday and Friday checked, WeekString becomes "0100010".
            builder.Append(this.GetIsCharForCheck(this.ckbSun.Checked));
            builder.Append(this.GetIsCharForCheck(this.ckbMon.Checked));
            builder.Append(this.GetIsCharForCheck(this.ckbTue.Checked));
            builder.Append(this.GetIsCharForCheck(this.ckbWed.Checked));
            builder.Append(this.GetIsCharForCheck(this.ckbThu.Checked));
            builder.Append(this.GetIsCharForCheck(this.ckbFri.Checked));
            builder.Append(this.GetIsCharForCheck(this.ckbSat.Checked));
            oSelectItem.WeekString = builder.ToString();
            if (this.ckbHourUse.Checked)
            {
                oSelectItem.UseTime = "1";
            }
            else
            {
                oSelectItem.UseTime = "0";
            }
            oSelectItem.StartTime = this.dtpStartTime.Value.ToString("HH:mm:ss");
            oSelectItem.EndTime = this.dtpEndTime.Value.ToString("HH:mm:ss");
            if (this.ckbDayTemplate.Checked)
            {
                oSelectItem.UseDayTemplate = "1";
                oSelectItem.DayTemplateString = this.cbDayTemplate.Text;
            }
            else
            {
                oSelectItem.UseDayTemplate = "0";
            }
            if (this.ckbScheduleTemplate.Checked)
            {
                oSelectItem.UseScheduleTemplate = "1";
                oSelectItem.ScheduleTemplateString = this.cbScheduleTemplate.Text;
            }
            else
            {
                oSelectItem.UseScheduleTemplate = "0";
            }
        }

        /// <summary>
        /// Resets every detail control before a row's values are loaded, so nothing from the
        /// previously selected row is left behind.
        /// </summary>
        private void InitScheduleControl()
        {
            // Unchecking a box that was checked runs its handler, which disables the related
            // controls and enables Apply. tSchList_SelectionChanged turns Apply off again at its
            // end.
            this.ckbWeekUse.Checked = false;
            this.ckbDayUse.Checked = false;
            this.ckbHourUse.Checked = false;
            this.ckbDayTemplate.Checked = false;
            this.ckbScheduleTemplate.Checked = false;
            this.ckbSun.Checked = false;
            this.ckbMon.Checked = false;
            this.ckbTue.Checked = false;
            this.ckbWed.Checked = false;
            this.ckbThu.Checked = false;
            this.ckbFri.Checked = false;
            this.ckbSat.Checked = false;
            // Both time pickers are set to the current time. The date pickers are not reset here,
            // so a row without both dates keeps showing the dates of the previously shown row.
            this.dtpStartTime.Value = DateTime.Now;
            this.dtpEndTime.Value = DateTime.Now;
            this.dtpStartTime.Value = DateTime.Now;
            this.dtpEndTime.Value = DateTime.Now;
            // The template combos go back to their first entry. The row's own template is then
            // picked by name in tSchList_SelectionChanged.
            if (this.cbDayTemplate.Items.Count > 0)
            {
                this.cbDayTemplate.SelectedIndex = 0;
            }
            if (this.cbScheduleTemplate.Items.Count > 0)
            {
                this.cbScheduleTemplate.SelectedIndex = 0;
            }
            this.m_bIsRBTChange = false;
        }

        /// <summary>
        /// Called at the end of tSchList_SelectionChanged, after the four pickers have been filled
        /// from the row.
        /// </summary>
        public void InitDiableFlag()
        {
            this.dtpStartDate.disableFlag();
            this.dtpEndDate.disableFlag();
            this.dtpStartTime.disableFlag();
            this.dtpEndTime.disableFlag();
        }

        /// <summary>
        /// Besides layout, this wires the dialog's behavior. Apply shares btnOK_Click, and the
        /// day-template combo, the date and time pickers and the weekday boxes share
        /// ckbScheduleTemplate_CheckedChanged. The template and date panels start disabled until a
        /// row is clicked, and the default-scenario panel is created disabled; nothing in this
        /// class enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XPTable.Models.DataSourceColumnBinder binder8 = new XPTable.Models.DataSourceColumnBinder();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IVRSchedulePropsFrm));
            this.pnlSchList = new System.Windows.Forms.Panel();
            this.tSchList = new weltedex.share.control.CTable();
            this.cModel = new XPTable.Models.ColumnModel();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.textColumn2 = new XPTable.Models.TextColumn();
            this.textColumn3 = new XPTable.Models.TextColumn();
            this.textColumn4 = new XPTable.Models.TextColumn();
            this.cmsSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSchAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miSchDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tModel = new XPTable.Models.TableModel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnDown = new RibbonStyle.RibbonMenuButton();
            this.btnUp = new RibbonStyle.RibbonMenuButton();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlScheduleTemplate = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbScheduleTemplate = new weltedex.share.control.CComboBox();
            this.ckbScheduleTemplate = new weltedex.share.control.CCheckBox();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.gbDayTemplate = new System.Windows.Forms.GroupBox();
            this.cbDayTemplate = new weltedex.share.control.CComboBox();
            this.ckbDayTemplate = new weltedex.share.control.CCheckBox();
            this.gbDay = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpEndDate = new weltedex.share.control.CDateTimePicker();
            this.dtpStartDate = new weltedex.share.control.CDateTimePicker();
            this.ckbDayUse = new weltedex.share.control.CCheckBox();
            this.gbHour = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dtpEndTime = new weltedex.share.control.CDateTimePicker();
            this.dtpStartTime = new weltedex.share.control.CDateTimePicker();
            this.ckbHourUse = new weltedex.share.control.CCheckBox();
            this.gbWeek = new System.Windows.Forms.GroupBox();
            this.ckbSun = new weltedex.share.control.CCheckBox();
            this.ckbSat = new weltedex.share.control.CCheckBox();
            this.ckbFri = new weltedex.share.control.CCheckBox();
            this.ckbThu = new weltedex.share.control.CCheckBox();
            this.ckbWed = new weltedex.share.control.CCheckBox();
            this.ckbTue = new weltedex.share.control.CCheckBox();
            this.ckbMon = new weltedex.share.control.CCheckBox();
            this.ckbWeekUse = new weltedex.share.control.CCheckBox();
            this.pnlSenario = new System.Windows.Forms.Panel();
            this.cbIVRSenario = new weltedex.share.control.CComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlEnd = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlSchList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tSchList)).BeginInit();
            this.cmsSchedule.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlScheduleTemplate.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.gbDayTemplate.SuspendLayout();
            this.gbDay.SuspendLayout();
            this.gbHour.SuspendLayout();
            this.gbWeek.SuspendLayout();
            this.pnlSenario.SuspendLayout();
            this.pnlEnd.SuspendLayout();
            this.SuspendLayout();
            this.pnlSchList.Controls.Add(this.tSchList);
            this.pnlSchList.Controls.Add(this.panel3);
            this.pnlSchList.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSchList.Location = new System.Drawing.Point(0, 0);
            this.pnlSchList.Name = "pnlSchList";
            this.pnlSchList.Size = new System.Drawing.Size(448, 127);
            this.pnlSchList.TabIndex = 3;
            this.tSchList.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.tSchList.BorderColor = System.Drawing.Color.Black;
            this.tSchList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tSchList.ColumnModel = this.cModel;
            this.tSchList.ContextMenuStrip = this.cmsSchedule;
            this.tSchList.DataMember = null;
            this.tSchList.DataSourceColumnBinder = binder8;
            this.tSchList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tSchList.EditStartAction = XPTable.Editors.EditStartAction.CustomKey;
            this.tSchList.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tSchList.FullRowSelect = true;
            this.tSchList.GridLines = XPTable.Models.GridLines.Both;
            this.tSchList.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tSchList.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tSchList.Location = new System.Drawing.Point(0, 23);
            this.tSchList.Name = "tSchList";
            this.tSchList.NoItemsText = "";
            this.tSchList.SelectionBackColor = System.Drawing.Color.LightBlue;
            this.tSchList.SelectionForeColor = System.Drawing.Color.Black;
            this.tSchList.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.tSchList.Size = new System.Drawing.Size(448, 104);
            this.tSchList.TabIndex = 25;
            this.tSchList.TableModel = this.tModel;
            this.tSchList.UnfocusedBorderColor = System.Drawing.Color.Black;
            this.tSchList.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.tSchList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.tSchList_SelectionChanged);
            this.tSchList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tSchList_MouseClick);
            this.cModel.Columns.AddRange(new XPTable.Models.Column[] { this.textColumn1, this.textColumn2, this.textColumn3, this.textColumn4 });
            this.cModel.HeaderHeight = 18;
            this.textColumn1.Text = "No.";
            this.textColumn1.Width = 35;
            this.textColumn2.Text = "Schedule Name";
            this.textColumn2.Width = 150;
            this.textColumn3.Text = "Description";
            this.textColumn3.Width = 150;
            this.textColumn4.Text = "Scenario";
            this.textColumn4.Width = 110;
            this.cmsSchedule.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.cmsSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miSchAdd, this.miSchDelete, this.miProperties });
            this.cmsSchedule.Name = "cmsDirectory";
            this.cmsSchedule.Size = new System.Drawing.Size(134, 70);
            this.miSchAdd.Name = "miSchAdd";
            this.miSchAdd.Size = new System.Drawing.Size(133, 22);
            this.miSchAdd.Text = "Add";
            this.miSchAdd.Click += new System.EventHandler(this.miSchAdd_Click);
            this.miSchDelete.Name = "miSchDelete";
            this.miSchDelete.Size = new System.Drawing.Size(133, 22);
            this.miSchDelete.Text = "Delete";
            this.miSchDelete.Click += new System.EventHandler(this.miSchDelete_Click);
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(133, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            this.tModel.RowHeight = 18;
            this.panel3.BackColor = System.Drawing.Color.MidnightBlue;
            this.panel3.BackgroundImage = (System.Drawing.Image)resources.GetObject("panel3.BackgroundImage");
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.btnDown);
            this.panel3.Controls.Add(this.btnUp);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(448, 23);
            this.panel3.TabIndex = 22;
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.down;
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.btnDown.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.btnDown.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDown.FadingSpeed = 20;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.alone;
            this.btnDown.Image = global::Properties.Resources.down;
            this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.centered;
            this.btnDown.ImageOffset = 2;
            this.btnDown.IsPressed = false;
            this.btnDown.KeepPress = false;
            this.btnDown.Location = new System.Drawing.Point(416, 0);
            this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
            this.btnDown.Name = "btnDown";
            this.btnDown.Radius = 8;
            this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Auto;
            this.btnDown.Size = new System.Drawing.Size(22, 22);
            this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
            this.btnDown.SplitDistance = 0;
            this.btnDown.TabIndex = 41;
            this.btnDown.Title = "";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.down;
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.btnUp.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.btnUp.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUp.FadingSpeed = 20;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.alone;
            this.btnUp.Image = global::Properties.Resources.go_up;
            this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.centered;
            this.btnUp.ImageOffset = 2;
            this.btnUp.IsPressed = false;
            this.btnUp.KeepPress = false;
            this.btnUp.Location = new System.Drawing.Point(392, 0);
            this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Radius = 8;
            this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Auto;
            this.btnUp.Size = new System.Drawing.Size(22, 22);
            this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
            this.btnUp.SplitDistance = 0;
            this.btnUp.TabIndex = 40;
            this.btnUp.Title = "";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(6, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "Schedule List";
            this.pnlScheduleTemplate.Controls.Add(this.groupBox2);
            this.pnlScheduleTemplate.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlScheduleTemplate.Enabled = false;
            this.pnlScheduleTemplate.Location = new System.Drawing.Point(0, 0x7f);
            this.pnlScheduleTemplate.Name = "pnlScheduleTemplate";
            this.pnlScheduleTemplate.Size = new System.Drawing.Size(0x1c0, 0x40);
            this.pnlScheduleTemplate.TabIndex = 0x20;
            this.groupBox2.Controls.Add(this.cbScheduleTemplate);
            this.groupBox2.Controls.Add(this.ckbScheduleTemplate);
            this.groupBox2.Location = new System.Drawing.Point(10, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(0x1a8, 50);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Schedule Template";
            this.cbScheduleTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScheduleTemplate.FormattingEnabled = true;
            this.cbScheduleTemplate.Location = new System.Drawing.Point(0x5b, 0x12);
            this.cbScheduleTemplate.Name = "cbScheduleTemplate";
            this.cbScheduleTemplate.Size = new System.Drawing.Size(0x9c, 0x14);
            this.cbScheduleTemplate.TabIndex = 1;
            this.cbScheduleTemplate.SelectedIndexChanged += new System.EventHandler(this.cbScheduleTemplate_SelectedIndexChanged);
            this.ckbScheduleTemplate.AutoSize = true;
            this.ckbScheduleTemplate.Location = new System.Drawing.Point(0x16, 20);
            this.ckbScheduleTemplate.Name = "ckbScheduleTemplate";
            this.ckbScheduleTemplate.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbScheduleTemplate.TabIndex = 5;
            this.ckbScheduleTemplate.Text = "Use";
            this.ckbScheduleTemplate.UseVisualStyleBackColor = true;
            this.ckbScheduleTemplate.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.pnlDate.Controls.Add(this.gbDayTemplate);
            this.pnlDate.Controls.Add(this.gbDay);
            this.pnlDate.Controls.Add(this.gbHour);
            this.pnlDate.Controls.Add(this.gbWeek);
            this.pnlDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDate.Enabled = false;
            this.pnlDate.Location = new System.Drawing.Point(0, 0xbf);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(0x1c0, 0x11b);
            this.pnlDate.TabIndex = 0x21;
            this.gbDayTemplate.Controls.Add(this.cbDayTemplate);
            this.gbDayTemplate.Controls.Add(this.ckbDayTemplate);
            this.gbDayTemplate.Location = new System.Drawing.Point(9, 0x54);
            this.gbDayTemplate.Name = "gbDayTemplate";
            this.gbDayTemplate.Size = new System.Drawing.Size(0x1ab, 50);
            this.gbDayTemplate.TabIndex = 10;
            this.gbDayTemplate.TabStop = false;
            this.gbDayTemplate.Text = "Day Template";
            this.cbDayTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDayTemplate.FormattingEnabled = true;
            this.cbDayTemplate.Location = new System.Drawing.Point(0x5c, 0x12);
            this.cbDayTemplate.Name = "cbDayTemplate";
            this.cbDayTemplate.Size = new System.Drawing.Size(0x9f, 0x14);
            this.cbDayTemplate.TabIndex = 7;
            this.cbDayTemplate.SelectedIndexChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbDayTemplate.AutoSize = true;
            this.ckbDayTemplate.Location = new System.Drawing.Point(0x16, 20);
            this.ckbDayTemplate.Name = "ckbDayTemplate";
            this.ckbDayTemplate.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbDayTemplate.TabIndex = 5;
            this.ckbDayTemplate.Text = "Use";
            this.ckbDayTemplate.UseVisualStyleBackColor = true;
            this.ckbDayTemplate.CheckedChanged += new System.EventHandler(this.ckbDayTemplate_CheckedChanged);
            this.gbDay.Controls.Add(this.label2);
            this.gbDay.Controls.Add(this.label1);
            this.gbDay.Controls.Add(this.dtpEndDate);
            this.gbDay.Controls.Add(this.dtpStartDate);
            this.gbDay.Controls.Add(this.ckbDayUse);
            this.gbDay.Location = new System.Drawing.Point(9, 2);
            this.gbDay.Name = "gbDay";
            this.gbDay.Size = new System.Drawing.Size(0x1a9, 0x4c);
            this.gbDay.TabIndex = 1;
            this.gbDay.TabStop = false;
            this.gbDay.Text = "Day";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0x101, 0x18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x38, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "End Date";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0x5c, 0x18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x3b, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Start Date";
            this.dtpEndDate.Location = new System.Drawing.Point(0x103, 0x2c);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(160, 0x15);
            this.dtpEndDate.TabIndex = 3;
            this.dtpEndDate.Value = new DateTime(0x7d8, 5, 0x17, 11, 0x24, 0x34, 0x3a9);
            this.dtpEndDate.ValueChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.dtpStartDate.Location = new System.Drawing.Point(0x5c, 0x2c);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(0x9f, 0x15);
            this.dtpStartDate.TabIndex = 2;
            this.dtpStartDate.Value = new DateTime(0x7d8, 5, 0x17, 11, 0x24, 0x34, 0x3a9);
            this.dtpStartDate.ValueChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbDayUse.AutoSize = true;
            this.ckbDayUse.Location = new System.Drawing.Point(0x16, 20);
            this.ckbDayUse.Name = "ckbDayUse";
            this.ckbDayUse.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbDayUse.TabIndex = 0;
            this.ckbDayUse.Text = "Use";
            this.ckbDayUse.UseVisualStyleBackColor = true;
            this.ckbDayUse.CheckedChanged += new System.EventHandler(this.ckbDayUse_CheckedChanged);
            this.gbHour.Controls.Add(this.label8);
            this.gbHour.Controls.Add(this.label6);
            this.gbHour.Controls.Add(this.label3);
            this.gbHour.Controls.Add(this.label4);
            this.gbHour.Controls.Add(this.dtpEndTime);
            this.gbHour.Controls.Add(this.dtpStartTime);
            this.gbHour.Controls.Add(this.ckbHourUse);
            this.gbHour.Location = new System.Drawing.Point(9, 0xc1);
            this.gbHour.Name = "gbHour";
            this.gbHour.Size = new System.Drawing.Size(0x1a9, 0x54);
            this.gbHour.TabIndex = 5;
            this.gbHour.TabStop = false;
            this.gbHour.Text = "Hour";
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(0x101, 60);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0x89, 12);
            this.label8.TabIndex = 6;
            this.label8.Text = "pm 12:00:00 => 12:00:00";
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(0x5c, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0x89, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "am 12:00:00 => 00:00:00";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0x101, 0x10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "End Time";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0x5c, 0x10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0x3f, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "Start Time";
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpEndTime.Location = new System.Drawing.Point(0x103, 0x24);
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.ShowUpDown = true;
            this.dtpEndTime.Size = new System.Drawing.Size(160, 0x15);
            this.dtpEndTime.TabIndex = 3;
            this.dtpEndTime.Value = new DateTime(0x7d8, 5, 0x17, 11, 0x24, 0x34, 0x3a9);
            this.dtpEndTime.ValueChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpStartTime.Location = new System.Drawing.Point(0x5c, 0x24);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Size = new System.Drawing.Size(0x9f, 0x15);
            this.dtpStartTime.TabIndex = 2;
            this.dtpStartTime.Value = new DateTime(0x7d8, 5, 0x17, 11, 0x24, 0x34, 0x3a9);
            this.dtpStartTime.ValueChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbHourUse.AutoSize = true;
            this.ckbHourUse.Location = new System.Drawing.Point(0x16, 0x11);
            this.ckbHourUse.Name = "ckbHourUse";
            this.ckbHourUse.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbHourUse.TabIndex = 0;
            this.ckbHourUse.Text = "Use";
            this.ckbHourUse.UseVisualStyleBackColor = true;
            this.ckbHourUse.CheckedChanged += new System.EventHandler(this.ckbHourUse_CheckedChanged);
            this.gbWeek.Controls.Add(this.ckbSun);
            this.gbWeek.Controls.Add(this.ckbSat);
            this.gbWeek.Controls.Add(this.ckbFri);
            this.gbWeek.Controls.Add(this.ckbThu);
            this.gbWeek.Controls.Add(this.ckbWed);
            this.gbWeek.Controls.Add(this.ckbTue);
            this.gbWeek.Controls.Add(this.ckbMon);
            this.gbWeek.Controls.Add(this.ckbWeekUse);
            this.gbWeek.Location = new System.Drawing.Point(9, 0x8a);
            this.gbWeek.Name = "gbWeek";
            this.gbWeek.Size = new System.Drawing.Size(0x1a9, 0x31);
            this.gbWeek.TabIndex = 5;
            this.gbWeek.TabStop = false;
            this.gbWeek.Text = "Week";
            this.ckbSun.AutoSize = true;
            this.ckbSun.Location = new System.Drawing.Point(0x171, 20);
            this.ckbSun.Name = "ckbSun";
            this.ckbSun.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbSun.TabIndex = 7;
            this.ckbSun.Text = "Sun";
            this.ckbSun.UseVisualStyleBackColor = true;
            this.ckbSun.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbSat.AutoSize = true;
            this.ckbSat.Location = new System.Drawing.Point(0x146, 20);
            this.ckbSat.Name = "ckbSat";
            this.ckbSat.Size = new System.Drawing.Size(0x2a, 0x10);
            this.ckbSat.TabIndex = 6;
            this.ckbSat.Text = "Sat";
            this.ckbSat.UseVisualStyleBackColor = true;
            this.ckbSat.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbFri.AutoSize = true;
            this.ckbFri.Location = new System.Drawing.Point(0x11f, 20);
            this.ckbFri.Name = "ckbFri";
            this.ckbFri.Size = new System.Drawing.Size(0x26, 0x10);
            this.ckbFri.TabIndex = 5;
            this.ckbFri.Text = "Fri";
            this.ckbFri.UseVisualStyleBackColor = true;
            this.ckbFri.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbThu.AutoSize = true;
            this.ckbThu.Location = new System.Drawing.Point(240, 20);
            this.ckbThu.Name = "ckbThu";
            this.ckbThu.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbThu.TabIndex = 4;
            this.ckbThu.Text = "Thu";
            this.ckbThu.UseVisualStyleBackColor = true;
            this.ckbThu.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbWed.AutoSize = true;
            this.ckbWed.Location = new System.Drawing.Point(0xbf, 20);
            this.ckbWed.Name = "ckbWen";
            this.ckbWed.Size = new System.Drawing.Size(0x30, 0x10);
            this.ckbWed.TabIndex = 3;
            this.ckbWed.Text = "Wed";
            this.ckbWed.UseVisualStyleBackColor = true;
            this.ckbWed.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbTue.AutoSize = true;
            this.ckbTue.Location = new System.Drawing.Point(0x90, 20);
            this.ckbTue.Name = "ckbTue";
            this.ckbTue.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbTue.TabIndex = 2;
            this.ckbTue.Text = "Tue";
            this.ckbTue.UseVisualStyleBackColor = true;
            this.ckbTue.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbMon.AutoSize = true;
            this.ckbMon.Location = new System.Drawing.Point(0x5e, 20);
            this.ckbMon.Name = "ckbMon";
            this.ckbMon.Size = new System.Drawing.Size(0x31, 0x10);
            this.ckbMon.TabIndex = 1;
            this.ckbMon.Text = "Mon";
            this.ckbMon.UseVisualStyleBackColor = true;
            this.ckbMon.CheckedChanged += new System.EventHandler(this.ckbScheduleTemplate_CheckedChanged);
            this.ckbWeekUse.AutoSize = true;
            this.ckbWeekUse.Location = new System.Drawing.Point(0x16, 20);
            this.ckbWeekUse.Name = "ckbWeekUse";
            this.ckbWeekUse.Size = new System.Drawing.Size(0x2e, 0x10);
            this.ckbWeekUse.TabIndex = 0;
            this.ckbWeekUse.Text = "Use";
            this.ckbWeekUse.UseVisualStyleBackColor = true;
            this.ckbWeekUse.CheckedChanged += new System.EventHandler(this.ckbWeekUse_CheckedChanged);
            this.pnlSenario.Controls.Add(this.cbIVRSenario);
            this.pnlSenario.Controls.Add(this.label5);
            this.pnlSenario.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSenario.Enabled = false;
            this.pnlSenario.Location = new System.Drawing.Point(0, 0x1da);
            this.pnlSenario.Name = "pnlSenario";
            this.pnlSenario.Size = new System.Drawing.Size(0x1c0, 50);
            this.pnlSenario.TabIndex = 0x22;
            this.cbIVRSenario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cbIVRSenario.FormattingEnabled = true;
            this.cbIVRSenario.Location = new System.Drawing.Point(0x99, 0x10);
            this.cbIVRSenario.Name = "cbIVRSenario";
            this.cbIVRSenario.Size = new System.Drawing.Size(0x9f, 0x14);
            this.cbIVRSenario.TabIndex = 0x25;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 0x13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 12);
            this.label5.TabIndex = 0x24;
            this.label5.Text = "Default IVR Scenario";
            this.pnlEnd.Controls.Add(this.btnApply);
            this.pnlEnd.Controls.Add(this.btnCancel);
            this.pnlEnd.Controls.Add(this.btnOK);
            this.pnlEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEnd.Location = new System.Drawing.Point(0, 0x20c);
            this.pnlEnd.Name = "pnlEnd";
            this.pnlEnd.Size = new System.Drawing.Size(0x1c0, 0x3a);
            this.pnlEnd.TabIndex = 0x23;
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(0x15f, 0x12);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnApply.TabIndex = 28;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(270, 0x12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 0x1b;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(0xbd, 0x12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnOK.TabIndex = 0x1a;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            base.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(0x1c0, 0x246);
            base.Controls.Add(this.pnlEnd);
            base.Controls.Add(this.pnlSenario);
            base.Controls.Add(this.pnlDate);
            base.Controls.Add(this.pnlScheduleTemplate);
            base.Controls.Add(this.pnlSchList);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "IVRSchedulePropsFrm";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IVR Schedule Properties";
            this.pnlSchList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tSchList)).EndInit();
            this.cmsSchedule.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlScheduleTemplate.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlDate.ResumeLayout(false);
            this.gbDayTemplate.ResumeLayout(false);
            this.gbDayTemplate.PerformLayout();
            this.gbDay.ResumeLayout(false);
            this.gbDay.PerformLayout();
            this.gbHour.ResumeLayout(false);
            this.gbHour.PerformLayout();
            this.gbWeek.ResumeLayout(false);
            this.gbWeek.PerformLayout();
            this.pnlSenario.ResumeLayout(false);
            this.pnlSenario.PerformLayout();
            this.pnlEnd.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the list field itself, and IVRSchedulePropertiesFrm reads its scenario choices
        /// from it.
        /// </summary>
        public ArrayList GetIvrScenario()
        {
            return this.m_oIvrScenarioList;
        }

        /// <summary>
        /// Maps a check state to the "1" or "0" used by the stored Use flags and the weekly field.
        /// </summary>
        private string GetIsCharForCheck(bool bIsCheck)
        {
            if (bIsCheck)
            {
                return "1";
            }
            return "0";
        }

        /// <summary>
        /// Maps each stored schedule's sche_id to its full string. Hashtable.Add throws if two
        /// stored values share an id.
        /// </summary>
        private Hashtable GetScheduleHash()
        {
            Hashtable hashtable = new Hashtable();
            // The attribute is read from the directory on each call, so the result reflects the
            // stored values, not the rows in the table.
            Hashtable property = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(this.m_sCurrentPath);
            if (property.ContainsKey("cmatIvrSchedule"))
            {
                ArrayList arrList = ((CAttribute)property["cmatIvrSchedule"]).getValues();
                for (int i = 0; i < arrList.Count; i++)
                {
                    string sSchedule = (string)arrList[i];
                    CAttributeTokenizer tokenizer = new CAttributeTokenizer(sSchedule, "&");
                    string sId = tokenizer.GetKeyByValue("sche_id", "=");
                    hashtable.Add(sId, sSchedule);
                }
            }
            // With no cmatIvrSchedule attribute, the table returned is empty.
            return hashtable;
        }

        /// <summary>
        /// Asks each IVR address in the preferred cluster for its scenario list. A failed or
        /// unreachable address is logged and the next one is tried.
        /// </summary>
        private void InitScenario()
        {
            this.cbIVRSenario.Items.Clear();
            this.m_oIvrScenarioList.Clear();
            try
            {
                Hashtable property = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(this.m_sCurrentPath);
                // Without cmatPrefProfileId the scenario list stays empty. Rows then show no
                // scenario text, and the single-schedule dialog offers no scenario.
                if (property.ContainsKey("cmatPrefProfileId"))
                {
                    string sClusterId = ((CAttribute)property["cmatPrefProfileId"]).Value;
                    DebugView.Debug.println("#1 cluster-id -> " + sClusterId);
                    // The cluster entry is addressed as apatTag=<id> under
                    // Common.PATH_IVR_CLUSTER.
                    Hashtable oCluster = ((DServer)this.m_oServerNode.DS).Ldap.getProperty("apatTag=" + sClusterId + "," + Common.PATH_IVR_CLUSTER);
                    // A cluster entry without apatList makes this line throw; the outer catch logs
                    // it, and no server is asked.
                    string sList = ((CAttribute)oCluster["apatList"]).Value;
                    char[] separator = new char[] { '&' };
                    string[] arrList = sList.Split(separator);
                    // The '&'-separated members are handed to DeviceFactory.getIvrIpAddr, and each
                    // element it returns is used below as a connection address.
                    string[] arrIpAddr = DeviceFactory.getIvrIpAddr(this.m_oServerNode, arrList);
                    DebugView.Debug.println("#2 cluster ip_addr -> " + arrIpAddr.Length);
                    for (int i = 0; i < arrIpAddr.Length; i++)
                    {
                        try
                        {
                            SscpIvrProvider provider = ((DServer)this.m_oServerNode.DS).SscpConnector.getIvrSscpConnection(arrIpAddr[i]);
                            if (provider == null)
                            {
                                DebugView.Debug.println("provider null -> " + arrIpAddr[i]);
                                continue;
                            }
                            DebugView.Debug.println("provider ok -> " + arrIpAddr[i]);
                            // A non-zero ResultId is treated as a failure: its ResultName is
                            // shown, and the next address is tried.
                            SscpCliResult result = (SscpCliResult)provider.sendCli("show ivr scenario http");
                            if (result.ResultId != 0)
                            {
                                MessageBox.Show(this, result.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                continue;
                            }

                            // The combo is emptied for every server that answers, so it ends with
                            // the last answering server's scenarios, while m_oIvrScenarioList
                            // keeps adding across servers. Because isRegScenario checks only the
                            // combo, a path offered by two servers is added to the list twice.
                            this.cbIVRSenario.Items.Clear();
                            XmlDocument document = new XmlDocument();
                            // ResultText must be XML whose scenario elements carry name and path
                            // attributes. Bad XML or a missing attribute throws, the inner catch
                            // logs it, and any entries already added from that answer stay.
                            document.LoadXml(result.ResultText);
                            XmlNodeList elementsByTagName = document.GetElementsByTagName("scenario");
                            for (int j = 0; j < elementsByTagName.Count; j++)
                            {
                                XmlNode node = elementsByTagName[j];
                                XmlAttribute oName = (XmlAttribute)node.Attributes.GetNamedItem("name");
                                XmlAttribute oPath = (XmlAttribute)node.Attributes.GetNamedItem("path");
                                // A path already in the combo box is skipped, so each path is
                                // listed only once.
                                if (this.isRegScenario(oPath.Value))
                                {
                                    continue;
                                }
                                ListObject oScenario = new ListObject(oPath.Value, oName.Value);
                                this.cbIVRSenario.Items.Add(oScenario);
                                this.m_oIvrScenarioList.Add(oScenario);
                            }
                            continue;
                        }
                        catch (Exception exception)
                        {
                            DebugView.Debug.println(exception.ToString());
                            continue;
                        }
                    }
                }
            }
            catch (Exception exception2)
            {
                DebugView.Debug.println(exception2.ToString());
            }
            DebugView.Debug.println("scenario count : " + this.m_oIvrScenarioList.Count);
        }

        private bool isRegScenario(string sPath)
        {
            // A linear scan compares each item's key with sPath, using exact, case-sensitive
            // comparison.
            for (int i = 0; i < this.cbIVRSenario.Items.Count; i++)
            {
                ListObject oScenario = (ListObject)this.cbIVRSenario.Items[i];
                if (oScenario.GetKey().CompareTo(sPath) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void LoadDayTemplateList()
        {
            try
            {
                // Every entry matching objectClass=person under Common.PATH_DAY_TEMPLATE becomes
                // one template. An entry without cn becomes an item with empty text.
                ArrayList list = ((DServer)this.m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=person)", Common.PATH_DAY_TEMPLATE);
                string item = "";
                for (int i = 0; i < list.Count; i++)
                {
                    item = "";
                    CLdapEntry entry = (CLdapEntry)list[i];
                    if (entry.Attributes.ContainsKey("cn"))
                    {
                        item = ((CAttribute)entry.Attributes["cn"]).Value;
                    }
                    // Key and display text are both the cn, so the combo's Text, which
                    // SaveSelectItem and MakeLdapString store, equals the template's cn.
                    ListObject oTemplate = new ListObject(item, item);
                    this.cbDayTemplate.Items.Add(oTemplate);
                }
                // Setting index 0 throws when the list is empty; the exception is caught and
                // logged here.
                this.cbDayTemplate.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
            }
        }

        private void LoadScheduleTemplateList()
        {
            try
            {
                // Reads the same way as LoadDayTemplateList, but under
                // Common.PATH_SCHEDULE_TEMPLATE.
                ArrayList list = ((DServer)this.m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=person)", Common.PATH_SCHEDULE_TEMPLATE);
                string item = "";
                for (int i = 0; i < list.Count; i++)
                {
                    item = "";
                    CLdapEntry entry = (CLdapEntry)list[i];
                    if (entry.Attributes.ContainsKey("cn"))
                    {
                        item = ((CAttribute)entry.Attributes["cn"]).Value;
                    }
                    ListObject oTemplate = new ListObject(item, item);
                    this.cbScheduleTemplate.Items.Add(oTemplate);
                }
                // As with the day list, an empty result makes this line throw, and the catch below
                // only logs it.
                this.cbScheduleTemplate.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
            }
        }

        /// <summary>
        /// Unpacks a stored schedule string into its fields by key. ScheduleText keeps the whole
        /// string so the row can write it back unchanged.
        /// </summary>
        private ScheduleData SetScheduleData(string sScheduleText)
        {
            CAttributeTokenizer tokenizer = new CAttributeTokenizer(sScheduleText, "&");
            ScheduleData data = new ScheduleData();
            data.ScheduleID = tokenizer.GetKeyByValue("sche_id", "=");
            data.SenarioFolder = tokenizer.GetKeyByValue("scenario", "=");
            data.ScheduleName = tokenizer.GetKeyByValue("sche_name", "=");
            data.ScheduleDesc = tokenizer.GetKeyByValue("sche_desc", "=");
            // The keys read here are the ones MakeLdapString writes, in pairs such as use_Dtpl
            // with Dtpl and date_en with startdate and enddate. A mode-0 string carries only
            // sche_id, sche_name, sche_desc and scenario.
            data.UseDayTemplate = tokenizer.GetKeyByValue("use_Dtpl", "=");
            data.DayTemplateString = tokenizer.GetKeyByValue("Dtpl", "=");
            data.UseScheduleTemplate = tokenizer.GetKeyByValue("use_Stpl", "=");
            data.ScheduleTemplateString = tokenizer.GetKeyByValue("Stpl", "=");
            data.UseDate = tokenizer.GetKeyByValue("date_en", "=");
            data.StartDate = tokenizer.GetKeyByValue("startdate", "=");
            data.EndDate = tokenizer.GetKeyByValue("enddate", "=");
            data.UseTime = tokenizer.GetKeyByValue("time_en", "=");
            data.StartTime = tokenizer.GetKeyByValue("starttime", "=");
            data.EndTime = tokenizer.GetKeyByValue("endtime", "=");
            data.UseWeek = tokenizer.GetKeyByValue("week_en", "=");
            data.Weekly = tokenizer.GetKeyByValue("weekly", "=");
            data.ScheduleText = sScheduleText;
            return data;
        }

        /// <summary>
        /// The detail panels can be used only while a row is selected.
        /// </summary>
        private void tSchList_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.tSchList.SelectedItems.Length > 0)
            {
                // Enabling pnlDate does not enable its inner groups while ckbScheduleTemplate is
                // checked, because that box's handler disables them separately.
                this.pnlScheduleTemplate.Enabled = true;
                this.pnlDate.Enabled = true;
            }
            else
            {
                this.pnlScheduleTemplate.Enabled = false;
                this.pnlDate.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the selected row's stored values in the detail controls.
        /// </summary>
        private void tSchList_SelectionChanged(object sender, SelectionEventArgs e)
        {
            this.InitScheduleControl();
            // When the selection becomes empty, only the reset runs, and Apply is turned off
            // below.
            if (this.tSchList.SelectedItems.Length > 0)
            {
                char[] chArray;
                RowItem item = (RowItem)this.tSchList.SelectedItems[0];
                if (item != null)
                {
                    // Checking a Use box fires its handler, which enables the related controls;
                    // the else branches disable them directly.
                    if (item.UseDate == "1")
                    {
                        this.ckbDayUse.Checked = true;
                    }
                    else
                    {
                        this.ckbDayUse.Checked = false;
                        this.dtpStartDate.Enabled = false;
                        this.dtpEndDate.Enabled = false;
                    }
                    if (item.UseTime == "1")
                    {
                        this.ckbHourUse.Checked = true;
                    }
                    else
                    {
                        this.ckbHourUse.Checked = false;
                        this.dtpStartTime.Enabled = false;
                        this.dtpEndTime.Enabled = false;
                    }
                    if (item.UseWeek == "1")
                    {
                        this.ckbWeekUse.Checked = true;
                    }
                    else
                    {
                        this.ckbWeekUse.Checked = false;
                        this.ckbSun.Enabled = false;
                        this.ckbMon.Enabled = false;
                        this.ckbTue.Enabled = false;
                        this.ckbWed.Enabled = false;
                        this.ckbThu.Enabled = false;
                        this.ckbFri.Enabled = false;
                        this.ckbSat.Enabled = false;
                    }
                    if ((item.StartDate != "") && (item.EndDate != ""))
                    {
                        // Both stored dates must be eight digits in yyyyMMdd form. ParseExact
                        // throws on anything else, and nothing in this handler catches it.
                        this.dtpStartDate.Value = DateTime.ParseExact(item.StartDate, "yyyyMMdd", null);
                        this.dtpEndDate.Value = DateTime.ParseExact(item.EndDate, "yyyyMMdd", null);
                    }
                    if ((item.StartTime != "") && (item.EndTime != ""))
                    {
                        IFormatProvider provider = new DateTimeFormatInfo();
                        // Times use the 24-hour pattern that MakeLdapString writes, and the parsed
                        // value takes the current date. For example, "13:05:00" shows as five past
                        // one in the afternoon.
                        this.dtpStartTime.Value = DateTime.ParseExact(item.StartTime, "HH:mm:ss", provider);
                        this.dtpEndTime.Value = DateTime.ParseExact(item.EndTime, "HH:mm:ss", provider);
                    }
                    if (item.WeekString != "")
                    {
                        // WeekString needs at least seven characters, in the order Sun to Sat, or
                        // indexing past its end throws.
                        chArray = item.WeekString.ToCharArray();
                        // GetIsCheck is given null, so '0' and 'a' clear a box and any other
                        // character checks it. For "1000001", only Sun and Sat are checked.
                        this.ckbSun.Checked = this.GetIsCheck(chArray[0], null);
                        this.ckbMon.Checked = this.GetIsCheck(chArray[1], null);
                        this.ckbTue.Checked = this.GetIsCheck(chArray[2], null);
                        this.ckbWed.Checked = this.GetIsCheck(chArray[3], null);
                        this.ckbThu.Checked = this.GetIsCheck(chArray[4], null);
                        this.ckbFri.Checked = this.GetIsCheck(chArray[5], null);
                        this.ckbSat.Checked = this.GetIsCheck(chArray[6], null);
                    }
                    if (item.UseDayTemplate == "1")
                    {
                        // Checking the box runs ckbDayTemplate_CheckedChanged, which enables the
                        // combo. The unchecked branch disables the combo directly, because
                        // InitScheduleControl already cleared the box and no handler fires.
                        this.ckbDayTemplate.Checked = true;
                    }
                    else
                    {
                        this.cbDayTemplate.Enabled = false;
                    }
                    for (int i = 0; i < this.cbDayTemplate.Items.Count; i++)
                    {
                        ListObject oTemplate = (ListObject)this.cbDayTemplate.Items[i];
                        // The template is picked by exact display text. When none matches, the
                        // first entry chosen by InitScheduleControl stays selected, and a later
                        // save stores that entry's name.
                        if (oTemplate.ToString().CompareTo(item.DayTemplateString) == 0)
                        {
                            this.cbDayTemplate.SelectedItem = oTemplate;
                        }
                    }
                    if (item.UseScheduleTemplate == "1")
                    {
                        // Checking this box also runs its handler, which disables the day, week,
                        // day-template and hour groups while the schedule template is in use.
                        this.ckbScheduleTemplate.Checked = true;
                    }
                    else
                    {
                        this.cbScheduleTemplate.Enabled = false;
                    }
                    for (int i = 0; i < this.cbScheduleTemplate.Items.Count; i++)
                    {
                        ListObject oTemplate = (ListObject)this.cbScheduleTemplate.Items[i];
                        if (oTemplate.ToString().CompareTo(item.ScheduleTemplateString) == 0)
                        {
                            this.cbScheduleTemplate.SelectedItem = oTemplate;
                        }
                    }
                }
                // Apply is turned off because filling the controls fires change handlers that
                // would otherwise enable it.
                this.InitDiableFlag();
            }
            this.btnApply.Enabled = false;
        }
        /// <summary>
        /// Any character other than '0' or 'a' counts as checked. 'a' is checked only when sMode is
        /// given and is not "0".
        /// </summary>
        private bool GetIsCheck(char cMode, string sMode)
        {
            switch (cMode)
            {
                case '0':
                    return false;

                case 'a':
                    if (sMode != null)
                    {
                        if (sMode == "0")
                        {
                            return false;
                        }
                        return true;
                    }
                    return false;
            }
            // Any character not handled above, such as '1', returns true.
            return true;
        }

    }
}
