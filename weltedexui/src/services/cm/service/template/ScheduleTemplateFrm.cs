/*
 * Edits the schedules stored as values of the multi-valued apatSchedule attribute on one LDAP
 * template entry; each value is an '&'-joined record of key=value pairs keyed by sche_id.
 * LoadScheduleList reads the entry, parses every record and fills the table with RowItem rows that
 * carry all fields, and choosing a row copies those fields into the day, week, hour and
 * day-template controls. OK and Apply rebuild the chosen record from the controls with
 * MakeLdapString and write it back together with the other records, which are read fresh from the
 * server. Add and Delete instead rebuild the whole value list from the rows' LdapString. The name
 * set and the highest id seen are filled while loading and read by Add. The constructor loads only
 * the day-template names, so LoadScheduleList must be called before the table shows anything.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using weltedex.share;
using XPTable.Events;
using XPTable.Models;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.media.schedule;
using DebugView = weltedex.debug.DebugView;

namespace weltedex.ui.services.cm.service.template
{
    public class ScheduleTemplateFrm : System.Windows.Forms.Form, IUserLevel
    {
        /// <summary>
        /// The mode values are passed both to SchedulePropFrm and to MakeLdapString. In
        /// MakeLdapString, MODE_ADD writes only id, name and description, and MODE_MODIFY adds
        /// every control value.
        /// </summary>
        private const int MODE_ADD = 0;
        private const int MODE_MODIFY = 1;
        /// <summary>
        /// The server node supplies DS, which is cast to DServer for the Ldap connection and the
        /// user level. It also supplies Forms, which is notified when this dialog closes.
        /// </summary>
        private MenuNode m_oServerNode = null;
        private MenuNode m_oTemplateNode = null;
        private string m_sCurrentDn = "";
        /// <summary>
        /// Keys and values are both the schedule name. Loading and Add fill it, Delete removes from
        /// it, and Add reads it to refuse a name already in the table.
        /// </summary>
        private Hashtable m_oScheduleNameHash = new Hashtable();
        /// <summary>
        /// Holds the largest numeric sche_id seen by LoadScheduleList. miSchAdd_Click raises it by
        /// one for each new record.
        /// </summary>
        private int m_nScheduleMaxId = 0;

        /// <summary>
        /// tSchList rows are RowItem objects. Each Use check box enables or disables the pickers or
        /// boxes inside its own group box.
        /// </summary>
        private System.Windows.Forms.Panel pnlStart;
        private weltedex.share.control.CTable tSchList;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label7;
        private XPTable.Models.TableModel tModel;
        private XPTable.Models.ColumnModel cModel;
        private System.Windows.Forms.Panel pnlDate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbDay;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private weltedex.share.control.CDateTimePicker dtpEndDate;
        private weltedex.share.control.CDateTimePicker dtpStartDate;
        private weltedex.share.control.CCheckBox ckbDayUse;
        private System.Windows.Forms.GroupBox gbHour;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CDateTimePicker dtpEndTime;
        private weltedex.share.control.CDateTimePicker dtpStartTime;
        private weltedex.share.control.CCheckBox ckbHourUse;
        private System.Windows.Forms.GroupBox gbWeek;
        private weltedex.share.control.CCheckBox ckbSun;
        private weltedex.share.control.CCheckBox ckbSat;
        private weltedex.share.control.CCheckBox ckbFri;
        private weltedex.share.control.CCheckBox ckbThu;
        private weltedex.share.control.CCheckBox ckbWen;
        private weltedex.share.control.CCheckBox ckbTue;
        private weltedex.share.control.CCheckBox ckbMon;
        private weltedex.share.control.CCheckBox ckbWeekUse;
        private weltedex.share.control.CCheckBox ckbDayTemplate;
        private XPTable.Models.TextColumn textColumn1;
        private XPTable.Models.TextColumn textColumn2;
        private XPTable.Models.TextColumn textColumn3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ContextMenuStrip cmsSchedule;
        private System.Windows.Forms.ToolStripMenuItem miSchAdd;
        private System.Windows.Forms.ToolStripMenuItem miSchDelete;
        private weltedex.share.control.CComboBox cbDayTemplate;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.ToolStripMenuItem miProperties;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to run first, because LoadDayTemplateList fills cbDayTemplate
        /// and levelControl reads tSchList.
        /// </summary>
        public ScheduleTemplateFrm(MenuNode oServerNode, MenuNode oTemplateNode)
        {
            InitializeComponent();

            m_oServerNode = oServerNode;
            m_oTemplateNode = oTemplateNode;
            // All reads and writes target this template entry's DN.
            m_sCurrentDn = oTemplateNode.getLdapEntry().getDn();
            LoadDayTemplateList();
            levelControl();

            // Filling the combo sets SelectedIndex, which raises SelectedIndexChanged. That event
            // is wired to dtpStartDate_ValueChanged and enables Apply, so Apply is turned off
            // again only after loading.
            btnApply.Enabled = false;
        }

        public void levelControl()
        {
            // Monitor-level users get no context menu, so they cannot add, delete or edit
            // properties.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                this.tSchList.ContextMenu = null;
                this.tSchList.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Setting the DN changes where later reads and writes go. It does not reload the table or
        /// the combo.
        /// </summary>
        public string CurrentDn
        {
            get { return m_sCurrentDn; }
            set { m_sCurrentDn = value; }
        }

        /// <summary>
        /// 관리자에 설정되어 있는 day template list 설정
        /// </summary>
        private void LoadDayTemplateList()
        {
            try
            {
                // Every entry matching the person filter under the day-template path becomes one
                // combo item. Its cn is used as both the display text and the value.
                ArrayList oDayTemplateList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=person)", Common.PATH_DAY_TEMPLATE);
                string saDayTemplate = "";
                for (int i = 0; i < oDayTemplateList.Count; i++)
                {
                    saDayTemplate = "";
                    CLdapEntry oLdapEntry = (CLdapEntry)oDayTemplateList[i];

                    // An entry without a cn attribute still adds an item, with empty text.
                    if (oLdapEntry.Attributes.ContainsKey("cn"))
                    {
                        saDayTemplate = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;
                    }
                    
                    ListObject oDayTemplate = new ListObject(saDayTemplate, saDayTemplate);

                    this.cbDayTemplate.Items.Add(oDayTemplate);
                }
                // This throws ArgumentOutOfRange when no day template exists, and the exception is
                // only logged.
                cbDayTemplate.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// 관리자에 설정되어 있는 스케줄 리스트 설정
        /// </summary>
        public void LoadScheduleList()
        {
            try
            {
                // Both the name set and the rows are cleared first, so a reload, for example after
                // Delete, does not duplicate names or rows.
                m_oScheduleNameHash.Clear();

                this.tSchList.TableModel.Rows.Clear();

                // getProperty returns the entry's attributes keyed by attribute name. If
                // apatSchedule is absent, the table stays empty.
                Hashtable oProperty = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentDn);
                ArrayList SortScheduleList = new ArrayList();
                Hashtable ScheduleHash = new Hashtable();
                ArrayList saSchedule;
                string sLdapString;
                CAttributeTokenizer oAttr;
                string sId;

                if (oProperty.ContainsKey("apatSchedule"))
                {
                    saSchedule = ((CAttribute)oProperty["apatSchedule"]).getValues();
                    for (int i = 0; i < saSchedule.Count; i++)
                    {
                        sLdapString = saSchedule[i].ToString();
                        oAttr = new CAttributeTokenizer(sLdapString, "&");
                        sId = oAttr.GetKeyByValue("sche_id", "=");
                        // SortScheduleList holds only the ids, to fix the display order.
                        // ScheduleHash maps each id to its raw record string for the second pass.
                        SortScheduleList.Add(sId);
                        // Hashtable.Add throws on a duplicate sche_id. The catch below then leaves
                        // the table empty or partly filled.
                        ScheduleHash.Add(sId, sLdapString);

                        // The highest numeric sche_id seen becomes the base for new ids in
                        // miSchAdd_Click, which increments it before use. It is never reset, so
                        // reloading after a delete keeps the old maximum and ids are not reused. A
                        // non-numeric sche_id throws here and the rest of the list is not shown.
                        if (m_nScheduleMaxId < int.Parse(sId))
                        {
                            m_nScheduleMaxId = int.Parse(sId);
                        }
                    }
                }

                //List Table에 추가할 템플릿 리스트 Hash 만들기
                int nRow = 0;
                // This sorts ids as strings, not numbers, so "10" comes before "2". The No. column
                // follows this order, not the numeric id.
                SortScheduleList.Sort();
                // Each id is looked up again, and the record is tokenized a second time so that
                // each field can be pulled out for AddScheduleItem.
                for (int i = 0; i < SortScheduleList.Count; i++)
                {
                    sId = SortScheduleList[i].ToString();
                    if (ScheduleHash.ContainsKey(sId))
                    {
                        nRow++;
                        sLdapString = ScheduleHash[sId].ToString();
                        oAttr = new CAttributeTokenizer(sLdapString, "&");
                        string sScheduleName = "";
                        string sScheduleDesc = "";
                        string sUseDayTemplate = "";
                        string sDayTemplateString = "";
                        string sUseDay = "";
                        string sUseWeek = "";
                        string sUseTime = "";
                        string sStartDate = "";
                        string sEndDate = "";
                        string sStartTime = "";
                        string sEndTime = "";
                        string sWeekString = "";

                        sId = oAttr.GetKeyByValue("sche_id", "=");
                        sScheduleName = oAttr.GetKeyByValue("sche_name", "=");
                        sScheduleDesc = oAttr.GetKeyByValue("sche_desc", "=");
                        sUseDayTemplate = oAttr.GetKeyByValue("use_Dtpl", "=");
                        sDayTemplateString = oAttr.GetKeyByValue("Dtpl", "=");
                        sUseDay = oAttr.GetKeyByValue("date_en", "=");
                        sStartDate = oAttr.GetKeyByValue("startdate", "=");
                        sEndDate = oAttr.GetKeyByValue("enddate", "=");
                        sUseWeek = oAttr.GetKeyByValue("week_en", "=");
                        sWeekString = oAttr.GetKeyByValue("weekly", "=");
                        sUseTime = oAttr.GetKeyByValue("time_en", "=");
                        sStartTime = oAttr.GetKeyByValue("starttime", "=");
                        sEndTime = oAttr.GetKeyByValue("endtime", "=");
                        // nRow is the 1-based position in sorted order. It becomes the No. cell,
                        // while sId is kept separately on the row.
                        AddScheduleItem(nRow.ToString(), sId, sScheduleName, sScheduleDesc, sUseDayTemplate, sDayTemplateString, sUseDay, sStartDate, sEndDate, sUseWeek, sWeekString, sUseTime, sStartTime, sEndTime, sLdapString);
                    }
                }

            }
            catch (Exception e)
            {
                DebugView.Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// Only No., name and description are visible cells. The other fields go into RowItem
        /// properties, which the selection handler reads to fill the controls. LdapString keeps the
        /// raw record, which Add and Delete write back.
        /// </summary>
        private void AddScheduleItem(string sNum, string sId, string sName, string sDesc, string sUseDayTemplate, string sDayTemplateString, string sUseDay, string sStartDate, string sEndDate, string sUseWeek, string sWeeklyString, string sUseTime, string sStartTime, string sEndTime, string sLdapString)
        {
            Cell[] aCell = new Cell[3];
            aCell[0] = new Cell(sNum);
            aCell[1] = new Cell(sName);
            aCell[2] = new Cell(sDesc);
            // Names are tracked to reject duplicates in miSchAdd_Click, and each name is added
            // only once.
            if (!m_oScheduleNameHash.ContainsKey(sName))
            {
                m_oScheduleNameHash.Add(sName, sName);
            }

            RowItem oRowItem = new RowItem(aCell);
            oRowItem.Id = sId;
            oRowItem.UseDayTemplate = sUseDayTemplate;
            oRowItem.DayTemplateString = sDayTemplateString;
            oRowItem.UseDate = sUseDay;
            oRowItem.StartDate = sStartDate;
            oRowItem.EndDate = sEndDate;
            oRowItem.UseTime = sUseTime;
            oRowItem.StartTime = sStartTime;
            oRowItem.EndTime = sEndTime;
            oRowItem.UseWeek = sUseWeek;
            oRowItem.WeekString = sWeeklyString;
            oRowItem.LdapString = sLdapString;

            this.tSchList.TableModel.Rows.Add(oRowItem);
        }

        private void tSchList_MouseClick(object sender, MouseEventArgs e)
        {
            // pnlDate holds the edit groups and the OK, Apply and Cancel buttons. Clicking the
            // table with no row selected disables all of them together.
            if (this.tSchList.SelectedItems.Length > 0)
            {
                this.pnlDate.Enabled = true;
            }
            else
            {
                this.pnlDate.Enabled = false;
            }
        }

        /// <summary>
        /// 스케줄 Control Clear
        /// </summary>
        private void InitScheduleControl()
        {           
            // Unchecking a Use box that was checked raises its CheckedChanged handler, which
            // disables that group's controls.
            ckbWeekUse.Checked = false;
            ckbDayUse.Checked = false;
            ckbHourUse.Checked = false;
            ckbDayTemplate.Checked = false;

            ckbSun.Checked = false;
            ckbMon.Checked = false;
            ckbTue.Checked = false;
            ckbWen.Checked = false;
            ckbThu.Checked = false;
            ckbFri.Checked = false;
            ckbSat.Checked = false;
            dtpStartTime.Value = DateTime.Now;
            dtpEndTime.Value = DateTime.Now;

            dtpStartTime.Value = DateTime.Now;
            dtpEndTime.Value = DateTime.Now;

            // The guard keeps SelectedIndex from being set on an empty combo, which would throw.
            if (this.cbDayTemplate.Items.Count > 0)
            {
                this.cbDayTemplate.SelectedIndex = 0;
            }
        }

        private void tSchList_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // Controls are reset before each load, so a field that the selected record lacks shows
            // the reset state, not the previous row's value.
            InitScheduleControl();

            if (this.tSchList.SelectedItems.Length > 0)
            {
                RowItem oSelectItem = (RowItem)this.tSchList.SelectedItems[0];
                if (oSelectItem != null)
                {
                    #region 사용여부 체크
                    // Setting Checked to its current value does not raise CheckedChanged. The
                    // dependent controls are therefore disabled directly in the else branches.
                    if (oSelectItem.UseDate == "1")
                    {
                        ckbDayUse.Checked = true;
                    }
                    else
                    {
                        ckbDayUse.Checked = false;
                        this.dtpStartDate.Enabled = false;
                        this.dtpEndDate.Enabled = false;
                    }

                    if (oSelectItem.UseTime == "1")
                    {
                        ckbHourUse.Checked = true;
                    }
                    else
                    {
                        ckbHourUse.Checked = false;
                        this.dtpStartTime.Enabled = false;
                        this.dtpEndTime.Enabled = false;
                    }

                    if (oSelectItem.UseWeek == "1")
                    {
                        ckbWeekUse.Checked = true;
                    }
                    else
                    {
                        ckbWeekUse.Checked = false;
                        this.ckbSun.Enabled = false;
                        this.ckbMon.Enabled = false;
                        this.ckbTue.Enabled = false;
                        this.ckbWen.Enabled = false;
                        this.ckbThu.Enabled = false;
                        this.ckbFri.Enabled = false;
                        this.ckbSat.Enabled = false;
                    }
                    #endregion
                    #region DataSetting
                    // Both dates must be present, or neither picker is changed. A lone start or
                    // end date is ignored.
                    if (oSelectItem.StartDate != "" && oSelectItem.EndDate != "")
                    {
                        // Stored dates use the yyyyMMdd format and times use HH:mm:ss in 24-hour
                        // form. A value that does not match throws FormatException.
                        this.dtpStartDate.Value = DateTime.ParseExact(oSelectItem.StartDate, "yyyyMMdd", null);
                        this.dtpEndDate.Value = DateTime.ParseExact(oSelectItem.EndDate, "yyyyMMdd", null);
                    }

                    // Times are parsed with an invariant 24-hour pattern, so "18:00:00" loads as
                    // six in the evening whatever the display format is.
                    if (oSelectItem.StartTime != "" && oSelectItem.EndTime != "")
                    {
                        this.dtpStartTime.Value = DateTime.ParseExact(oSelectItem.StartTime, "HH:mm:ss", (new System.Globalization.DateTimeFormatInfo()));
                        this.dtpEndTime.Value = DateTime.ParseExact(oSelectItem.EndTime, "HH:mm:ss", (new System.Globalization.DateTimeFormatInfo()));
                    }

                    if (oSelectItem.WeekString != "")
                    {
                        char[] cArray = oSelectItem.WeekString.ToCharArray();
                        // WeekString is read by position, Sun through Sat, in the same order
                        // SaveSelectItem and MakeLdapString write it. A string shorter than 7
                        // chars throws IndexOutOfRange, which is not caught here.
                        this.ckbSun.Checked = GetIsCheck(cArray[0], null);
                        this.ckbMon.Checked = GetIsCheck(cArray[1], null);
                        this.ckbTue.Checked = GetIsCheck(cArray[2], null);
                        this.ckbWen.Checked = GetIsCheck(cArray[3], null);
                        this.ckbThu.Checked = GetIsCheck(cArray[4], null);
                        this.ckbFri.Checked = GetIsCheck(cArray[5], null);
                        this.ckbSat.Checked = GetIsCheck(cArray[6], null);
                    }

                    // When a template is used, checking the box raises
                    // ckbDayTemplate_CheckedChanged, which enables the combo. The else branch
                    // disables it directly, because the box is already unchecked after the reset.
                    if (oSelectItem.UseDayTemplate == "1")
                    {
                        this.ckbDayTemplate.Checked = true;
                    }
                    else
                    {
                        this.cbDayTemplate.Enabled = false;
                    }
                    #endregion

                    // Every item is compared. When two items have the same cn, the last match
                    // wins.
                    for (int i = 0; i < this.cbDayTemplate.Items.Count; i++)
                    {
                        ListObject oItem = (ListObject)this.cbDayTemplate.Items[i];
                        // This matches on the template's cn text. If the name is not found, the
                        // selection stays at index 0, as set by InitScheduleControl.
                        if (oItem.ToString().CompareTo(oSelectItem.DayTemplateString) == 0)
                        {
                            this.cbDayTemplate.SelectedItem = oItem;
                        }
                    }
                }
            }
            // Loading a row fires the ValueChanged and CheckedChanged handlers, which enable
            // Apply. Apply is disabled again here so that just selecting a row does not count as
            // an edit.
            this.btnApply.Enabled = false;
        }

        /// <summary>
        /// '0' gives false and any other char gives true. 'a' gives true only when sMode is
        /// non-null and not "0"; every caller here passes null, so 'a' gives false.
        /// </summary>
        private bool GetIsCheck(char cMode, String sMode)
        {
            // Only the chars '0' and '1' appear in strings built by this form. Any other char
            // falls to the default branch and counts as checked.
            switch (cMode)
            {
                case 'a':
                    if (sMode != null)
                    {
                        if (sMode == "0")
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    return false;
                case '0':
                    return false;
                default:
                    return true;

            }
        }

        /// <summary>
        /// Each Use handler turns its group's controls on or off to match the box and marks the
        /// form as edited through Apply.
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
        /// Disabling the day boxes keeps their checked state. MakeLdapString and SaveSelectItem
        /// still store that state in weekly while week_en is 0.
        /// </summary>
        private void ckbWeekUse_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbWeekUse.Checked)
            {
                this.ckbMon.Enabled = true;
                this.ckbTue.Enabled = true;
                this.ckbWen.Enabled = true;
                this.ckbThu.Enabled = true;
                this.ckbFri.Enabled = true;
                this.ckbSat.Enabled = true;
                this.ckbSun.Enabled = true;
            }
            else
            {
                this.ckbMon.Enabled = false;
                this.ckbTue.Enabled = false;
                this.ckbWen.Enabled = false;
                this.ckbThu.Enabled = false;
                this.ckbFri.Enabled = false;
                this.ckbSat.Enabled = false;
                this.ckbSun.Enabled = false;
            }
            this.btnApply.Enabled = true;
        }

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
        /// The combo follows the box. The selected template name is still written into Dtpl even
        /// while the combo is disabled.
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

        private void ScheduleTemplateFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This tells the owning form that this dialog is gone so it can be opened again.
            if (m_oServerNode != null)
            {
                ((DsForm)m_oServerNode.Forms).RemoveScheduleTemplateFrm();
            }
        }

        /// <summary>
        /// OK and Apply both run this handler. The save path takes the selected row, rebuilds its
        /// record from the controls, merges it with the server's current records and writes the
        /// full list.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tSchList.SelectedItems.Length > 0)
                {
                    // If no control has changed, OK or Apply just closes the dialog without
                    // writing anything.
                    if (!Common.isChangedControl(this))
                    {
                        this.Close();
                        return;
                    }

                    // A day template cannot be used when none are registered. The box is unchecked
                    // and saving stops, so the user must confirm again.
                    if (this.ckbDayTemplate.Checked && this.cbDayTemplate.Items.Count == 0)
                    {
                        this.ckbDayTemplate.Checked = false;
                        MessageBox.Show(this, "Not registered day template.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The other schedules are read fresh from the server, not from the rows. A
                    // duplicate sche_id on the server makes GetScheduleHash throw, and the handler
                    // then only logs the error.
                    Hashtable oSchedule = GetScheduleHash();
                    Hashtable oAttrs = new Hashtable();

                    string sLdapString = "";
                    StringBuilder oAddLdapString = new StringBuilder();

                    //선택된 로우 오브젝트 LdapMake String으로 변경
                    RowItem oSelectItem = (RowItem)this.tSchList.SelectedItems[0];
                    // The selected schedule is dropped from the fresh server copy and its rebuilt
                    // string is added in its place. The other entries are written back as they are
                    // now on the server, not as held in the table rows.
                    oSchedule.Remove(oSelectItem.Id);

                    // MODE_MODIFY makes MakeLdapString append every control value. The name and
                    // description come from the row cells, which miProperties_Click may have
                    // edited.
                    sLdapString = MakeLdapString(MODE_MODIFY, int.Parse(oSelectItem.Id), oSelectItem.Cells[1].Text, oSelectItem.Cells[2].Text);

                    // The row's LdapString is updated so that a later Add or Delete, which
                    // rebuilds the list from the rows, keeps this edit.
                    oSelectItem.LdapString = sLdapString;

                    // SaveSelectItem copies the control values into the row's fields. Selecting
                    // the row again therefore shows the saved values without a reload.
                    SaveSelectItem(oSelectItem, sLdapString);
                    if (oSchedule != null)
                    {
                        ArrayList oMixAttr = new ArrayList();

                        // Hashtable enumeration order is not the id order, so the values are
                        // written in no set order. LoadScheduleList sorts by id when it reads them
                        // back.
                        foreach (DictionaryEntry oDnEntry in oSchedule)
                        {
                            oMixAttr.Add(oDnEntry.Value.ToString());
                        }

                        if (sLdapString != "")
                        {
                            oMixAttr.Add(sLdapString);
                        }

                        // setPropertyMultiValue writes the whole apatSchedule value list, so the
                        // list passed must hold every schedule to keep.
                        oAttrs.Add("apatSchedule", new CAttribute("apatSchedule", oMixAttr, false));

                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentDn, oAttrs);
                    }

                    // This message is shown only after the write call returns. An exception from
                    // the write skips it and is only logged.
                    MessageBox.Show(this, "Save schedule configuration.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(this, "Select schedule item.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // OK and Apply share this handler. Only OK closes the dialog, and Apply leaves it
                // open after saving.
                if (sender == this.btnOk)
                {
                    this.Close();
                }
            }
            catch (Exception oException)
            {
                DebugView.Debug.println(oException.ToString());
            }
        }

        /// <summary>
        /// 스케줄 LdapString 해쉬
        /// </summary>
        /// <returns></returns>
        private Hashtable GetScheduleHash()
        {
            // Each stored record is keyed by its sche_id value, which is the same key the selected
            // row's Id uses for removal.
            Hashtable oScheduleHash = new Hashtable();

            Hashtable oProperty = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sCurrentDn);
            if (oProperty.ContainsKey("apatSchedule"))
            {
                ArrayList saSchedule = ((CAttribute)oProperty["apatSchedule"]).getValues();
                for (int i = 0; i < saSchedule.Count; i++)
                {
                    string sLdapString = (string)saSchedule[i];
                    CAttributeTokenizer oAttr = new CAttributeTokenizer(sLdapString, "&");
                    string sId = oAttr.GetKeyByValue("sche_id", "=");
                    oScheduleHash.Add(sId, sLdapString);
                }
            }
            return oScheduleHash;
        }

        private void miSchAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // In MODE_ADD, SchedulePropFrm gets no row. Only the name and description it
                // returns are used here.
                SchedulePropFrm oSchPropFrm = new SchedulePropFrm(m_oServerNode, null, MODE_ADD);
                if (oSchPropFrm.ShowDialog() == DialogResult.OK)
                {
                    // Hashtable string keys compare by exact text, so names that differ only in
                    // letter case are both accepted.
                    if (m_oScheduleNameHash.ContainsKey(oSchPropFrm.ScheduleName))
                    {
                        MessageBox.Show(this, "Already exist same schedule name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    Hashtable oTable = new Hashtable();
                    ArrayList oMixAttr = new ArrayList();

                    // The new value list is built from the table rows' LdapString, not from the
                    // server. Rows must therefore be loaded first, or existing schedules would be
                    // overwritten.
                    for (int i = 0; i < this.tSchList.TableModel.Rows.Count; i++)
                    {
                        RowItem oItem = (RowItem)this.tSchList.TableModel.Rows[i];
                        oMixAttr.Add(oItem.LdapString);
                    }

                    //추가(몇수)
                    m_nScheduleMaxId++;
                    // MODE_ADD stores only id, name and description. Date, week, time and template
                    // keys are added on the first OK or Apply for this row.
                    string sLdapString = MakeLdapString(MODE_ADD, m_nScheduleMaxId, oSchPropFrm.ScheduleName, oSchPropFrm.ScheduleDesc);
                    // Example: with loaded ids 1, 2 and 7, the counter was 7 and the new record is
                    // written with sche_id=8.
                    oMixAttr.Add(sLdapString);

                    oTable.Add("apatSchedule", new CAttribute("apatSchedule", oMixAttr, false));

                    ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentDn, oTable);

                    // The new row is appended locally, not reloaded. Only Id and LdapString are
                    // set besides the cells, and its other fields are filled on its first OK or
                    // Apply.
                    Cell[] cArray = new Cell[3];
                    // The display number continues from the current row count. For example, with
                    // three rows the new row shows "4", whatever its sche_id is.
                    int nRow = this.tSchList.TableModel.Rows.Count + 1;
                    cArray[0] = new Cell(nRow.ToString());
                    cArray[1] = new Cell(oSchPropFrm.ScheduleName);
                    cArray[2] = new Cell(oSchPropFrm.ScheduleDesc);

                    RowItem oRow = new RowItem(cArray);
                    oRow.Id = m_nScheduleMaxId.ToString();
                    oRow.LdapString = sLdapString;

                    this.tSchList.TableModel.Rows.Add(oRow);

                    // The name is recorded so that a second Add with the same name is refused
                    // before any reload.
                    if (!m_oScheduleNameHash.ContainsKey(oSchPropFrm.ScheduleName))
                    {
                        m_oScheduleNameHash.Add(oSchPropFrm.ScheduleName, oSchPropFrm.ScheduleName);
                    }
                }
            }
            catch (Exception oException)
            {
                DebugView.Debug.println(oException.ToString());
            }
        }

        private void miSchDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tSchList.SelectedItems.Length > 0)
                {
                    RowItem oSelectedItem = (RowItem)this.tSchList.SelectedItems[0];
                    // Removing the name lets a later Add reuse it.
                    if (m_oScheduleNameHash.ContainsKey(oSelectedItem.Cells[1].Text))
                    {
                        m_oScheduleNameHash.Remove(oSelectedItem.Cells[1].Text);
                    }
                    //List Control에서 삭제
                    this.tSchList.TableModel.Rows.Remove(oSelectedItem);

                    // The value list is rebuilt from the rows left after removal. If the deleted
                    // row was the only one, the list written is empty.
                    Hashtable oTable = new Hashtable();
                    ArrayList oMixAttr = new ArrayList();

                    for (int i = 0; i < tSchList.TableModel.Rows.Count; i++)
                    {
                        RowItem oItem = (RowItem)this.tSchList.TableModel.Rows[i];
                        oMixAttr.Add(oItem.LdapString);
                    }

                    oTable.Add("apatSchedule", new CAttribute("apatSchedule", oMixAttr, false));
                    ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentDn, oTable);

                    // Controls are reset, and the table is reloaded from the server, so the No.
                    // column is renumbered from 1.
                    InitScheduleControl();
                    LoadScheduleList();
                    Common.SortingXPTableList(tSchList);
                    MessageBox.Show(this, "Delete schedule.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception oException)
            {
                DebugView.Debug.println(oException.ToString());
            }
        }

        /// <summary>
        /// 선택된 아이템에 Control 값으로 set
        /// </summary>
        /// <param name="oSelectItem"></param>
        /// <returns></returns>
        public void SaveSelectItem(RowItem oSelectItem, string sLdapString)
        {
            // This mirrors MakeLdapString field for field, so a row's properties and its stored
            // record agree after a save.
            StringBuilder oSB = new StringBuilder();

            //DayDB
            if (ckbDayUse.Checked)
            {
                oSelectItem.UseDate = "1";
            }
            else
            {
                oSelectItem.UseDate = "0";
            }
            // Dates and times are copied even when their Use box is off, in the same formats used
            // when the row is loaded.
            oSelectItem.StartDate = dtpStartDate.Value.ToString("yyyyMMdd");
            oSelectItem.EndDate = dtpEndDate.Value.ToString("yyyyMMdd");

            //WeeklyDB
            if (ckbWeekUse.Checked)
            {
                oSelectItem.UseWeek = "1";
            }
            else
            {
                oSelectItem.UseWeek = "0";
            }

            // Days are appended Sun through Sat. For example, Mon to Fri checked gives "0111110".
            oSB.Append(GetIsCharForCheck(ckbSun.Checked));
            oSB.Append(GetIsCharForCheck(ckbMon.Checked));
            oSB.Append(GetIsCharForCheck(ckbTue.Checked));
            oSB.Append(GetIsCharForCheck(ckbWen.Checked));
            oSB.Append(GetIsCharForCheck(ckbThu.Checked));
            oSB.Append(GetIsCharForCheck(ckbFri.Checked));
            oSB.Append(GetIsCharForCheck(ckbSat.Checked));
            oSelectItem.WeekString = oSB.ToString();

            //HourDB
            if (ckbHourUse.Checked)
            {
                oSelectItem.UseTime = "1";
            }
            else
            {
                oSelectItem.UseTime = "0";
            }
            oSelectItem.StartTime = dtpStartTime.Value.ToString("HH:mm:ss");
            oSelectItem.EndTime = dtpEndTime.Value.ToString("HH:mm:ss");

            //DayTemplateDB
            if (this.ckbDayTemplate.Checked)
            {
                oSelectItem.UseDayTemplate = "1";
                // DayTemplateString changes only when the template is in use, so turning it off
                // keeps the last name.
                oSelectItem.DayTemplateString = this.cbDayTemplate.Text;
            }
            else
            {
                oSelectItem.UseDayTemplate = "0";
            }

            // The record string passed in is stored as the row's LdapString, in the same way
            // btnOk_Click sets it just before the call.
            oSelectItem.LdapString = sLdapString;
        }

        /// <summary>
        /// This builds a record of '&amp;'-joined key=value pairs. For example:
        /// "sche_id=3&amp;sche_name=A&amp;sche_desc=B&amp;use_Dtpl=0&amp;Dtpl=T&amp;date_en=1&amp;startdate=20240101&amp;enddate=20241231&amp;week_en=1&amp;weekly=0111110&amp;time_en=0&amp;starttime=09:00:00&amp;endtime=18:00:00".
        /// A '&amp;' or '=' inside the name or description is not escaped.
        /// </summary>
        public string MakeLdapString(int nMode, int nId, string sScheduleName, string sScheduleDesc)
        {
            StringBuilder oCur = new StringBuilder();

            oCur.Append("sche_id=" + nId.ToString());
            oCur.Append("&sche_name=" + sScheduleName);
            oCur.Append("&sche_desc=" + sScheduleDesc);

            // A record built in MODE_ADD has none of the keys below. A row loaded from it fills
            // its controls only from the reset state.
            if (nMode == MODE_MODIFY)
            {
                //DayTemplate
                if (this.ckbDayTemplate.Checked)
                {
                    oCur.Append("&use_Dtpl=1");
                    oCur.Append("&Dtpl=" + this.cbDayTemplate.Text);
                }
                else
                {
                    oCur.Append("&use_Dtpl=0");
                    // The combo text is written even when day templates are off, so Dtpl always
                    // holds a value.
                    oCur.Append("&Dtpl=" + this.cbDayTemplate.Text);
                }

                //(월별Use), (시작일 &flagkind_SD flaguse 정의), (종료일 &flagkind_ED flaguse 정의) 
                if (ckbDayUse.Checked)
                {
                    oCur.Append("&date_en=1");
                }
                else
                {
                    oCur.Append("&date_en=0");
                }

                // Dates and times are stored even when their use flag is 0. The *_en flags decide
                // whether they apply.
                oCur.Append("&startdate=" + dtpStartDate.Value.ToString("yyyyMMdd"));
                oCur.Append("&enddate=" + dtpEndDate.Value.ToString("yyyyMMdd"));

                //주간별Use , (Sun) ~ (Sat) (1) or (0) define
                if (ckbWeekUse.Checked)
                {
                    oCur.Append("&week_en=1");
                }
                else
                {
                    oCur.Append("&week_en=0");
                }
                // weekly always has seven chars, one per day box, so the selection handler can
                // read indexes 0 to 6.
                oCur.Append("&weekly=" + GetIsCharForCheck(ckbSun.Checked));
                oCur.Append(GetIsCharForCheck(ckbMon.Checked));
                oCur.Append(GetIsCharForCheck(ckbTue.Checked));
                oCur.Append(GetIsCharForCheck(ckbWen.Checked));
                oCur.Append(GetIsCharForCheck(ckbThu.Checked));
                oCur.Append(GetIsCharForCheck(ckbFri.Checked));
                oCur.Append(GetIsCharForCheck(ckbSat.Checked));

                //시간별Use , 시작시간     종료시간
                if (ckbHourUse.Checked)
                {
                    oCur.Append("&time_en=1");
                }
                else
                {
                    oCur.Append("&time_en=0");
                }

                oCur.Append("&starttime=" + dtpStartTime.Value.ToString("HH:mm:ss"));
                oCur.Append("&endtime=" + dtpEndTime.Value.ToString("HH:mm:ss"));
            }
            return oCur.ToString();
        }

        /// <summary>
        /// Produces the "1"/"0" flags that GetIsCheck reads back, where '0' means unchecked.
        /// </summary>
        private string GetIsCharForCheck(bool bIsCheck)
        {
            if (bIsCheck)
            {
                return "1";
            }
            return "0";
        }

        private void cmsSchedule_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Add is offered only when no row is selected, and Delete only when one is.
            if (this.tSchList.SelectedItems.Length > 0)
            {
                // miProperties is not changed here. Its handler checks for a selected row itself
                // and does nothing without one.
                this.miSchAdd.Enabled = false;
                this.miSchDelete.Enabled = true;
            }
            else
            {
                this.miSchAdd.Enabled = true;
                this.miSchDelete.Enabled = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which tells the owning forms object that the dialog is
            // gone.
            this.Close();
        }

        /// <summary>
        /// Opens SchedulePropFrm in MODE_MODIFY on the selected row. Only the description cell is
        /// updated from its result.
        /// </summary>
        private void miProperties_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tSchList.SelectedItems.Length > 0)
                {
                    RowItem oSelectedItem = (RowItem)this.tSchList.SelectedItems[0];
                    SchedulePropFrm oSchPropFrm = new SchedulePropFrm(m_oServerNode, oSelectedItem, MODE_MODIFY);
                    if (oSchPropFrm.ShowDialog() == DialogResult.OK)
                    {
                        // The edited description reaches the server only when OK or Apply is
                        // pressed, because btnOk_Click reads Cells[2] when it builds the record.
                        oSelectedItem.Cells[2].Text = oSchPropFrm.ScheduleDesc;
                    }
                }
            }
            catch (Exception oException)
            {
                // Unlike the other handlers, which only log, this one also shows the error message
                // to the user.
                MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DebugView.Debug.println(oException.ToString());
            }
        }

        /// <summary>
        /// This shared handler is wired to both date pickers, both time pickers, every day box and
        /// the template combo. Any change there enables Apply.
        /// </summary>
        private void dtpStartDate_ValueChanged(object sender, EventArgs e)
        {
            this.btnApply.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds cmsSchedule, which was created with this container, so the context
            // menu is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. pnlStart is docked at the top with the header and the schedule table,
        /// and pnlDate fills the rest with the four groups and the buttons. This is the only place
        /// the event handlers are attached; both OK and Apply call btnOk_Click, and OK is the
        /// AcceptButton, so pressing Enter runs the save path.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.pnlStart = new System.Windows.Forms.Panel();
            this.tSchList = new weltedex.share.control.CTable();
            this.cModel = new XPTable.Models.ColumnModel();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.textColumn2 = new XPTable.Models.TextColumn();
            this.textColumn3 = new XPTable.Models.TextColumn();
            this.cmsSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSchAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miSchDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tModel = new XPTable.Models.TableModel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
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
            this.ckbWen = new weltedex.share.control.CCheckBox();
            this.ckbTue = new weltedex.share.control.CCheckBox();
            this.ckbMon = new weltedex.share.control.CCheckBox();
            this.ckbWeekUse = new weltedex.share.control.CCheckBox();
            this.pnlStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tSchList)).BeginInit();
            this.cmsSchedule.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbDay.SuspendLayout();
            this.gbHour.SuspendLayout();
            this.gbWeek.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlStart
            // 
            this.pnlStart.Controls.Add(this.tSchList);
            this.pnlStart.Controls.Add(this.panel3);
            this.pnlStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlStart.Location = new System.Drawing.Point(0, 0);
            this.pnlStart.Name = "pnlStart";
            this.pnlStart.Size = new System.Drawing.Size(453, 137);
            this.pnlStart.TabIndex = 0;
            // 
            // tSchList
            // 
            this.tSchList.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.tSchList.BorderColor = System.Drawing.Color.Black;
            this.tSchList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tSchList.ColumnModel = this.cModel;
            this.tSchList.ContextMenuStrip = this.cmsSchedule;
            this.tSchList.DataMember = null;
            this.tSchList.DataSourceColumnBinder = dataSourceColumnBinder1;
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
            this.tSchList.Size = new System.Drawing.Size(453, 114);
            this.tSchList.TabIndex = 27;
            this.tSchList.TableModel = this.tModel;
            this.tSchList.UnfocusedBorderColor = System.Drawing.Color.Black;
            this.tSchList.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.tSchList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.tSchList_SelectionChanged);
            this.tSchList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tSchList_MouseClick);
            // 
            // cModel
            // 
            this.cModel.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn1,
            this.textColumn2,
            this.textColumn3});
            this.cModel.HeaderHeight = 18;
            // 
            // textColumn1
            // 
            this.textColumn1.Text = "No.";
            this.textColumn1.Width = 30;
            // 
            // textColumn2
            // 
            this.textColumn2.Text = "Schedule Name";
            this.textColumn2.Width = 180;
            // 
            // textColumn3
            // 
            this.textColumn3.Text = "Description";
            this.textColumn3.Width = 180;
            // 
            // cmsSchedule
            // 
            this.cmsSchedule.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.cmsSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSchAdd,
            this.miSchDelete,
            this.miProperties});
            this.cmsSchedule.Name = "cmsDirectory";
            this.cmsSchedule.Size = new System.Drawing.Size(134, 70);
            this.cmsSchedule.Opening += new System.ComponentModel.CancelEventHandler(this.cmsSchedule_Opening);
            // 
            // miSchAdd
            // 
            this.miSchAdd.Name = "miSchAdd";
            this.miSchAdd.Size = new System.Drawing.Size(133, 22);
            this.miSchAdd.Text = "Add";
            this.miSchAdd.Click += new System.EventHandler(this.miSchAdd_Click);
            // 
            // miSchDelete
            // 
            this.miSchDelete.Name = "miSchDelete";
            this.miSchDelete.Size = new System.Drawing.Size(133, 22);
            this.miSchDelete.Text = "Delete";
            this.miSchDelete.Click += new System.EventHandler(this.miSchDelete_Click);
            // 
            // miProperties
            // 
            this.miProperties.Name = "miProperties";
            this.miProperties.Size = new System.Drawing.Size(133, 22);
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // tModel
            // 
            this.tModel.RowHeight = 18;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.MidnightBlue;
            this.panel3.BackgroundImage = Properties.Resources.PanelBackgroundImage;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label7);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(453, 23);
            this.panel3.TabIndex = 26;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(6, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "Schedule List";
            // 
            // pnlDate
            // 
            this.pnlDate.Controls.Add(this.btnApply);
            this.pnlDate.Controls.Add(this.btnCancel);
            this.pnlDate.Controls.Add(this.btnOk);
            this.pnlDate.Controls.Add(this.groupBox1);
            this.pnlDate.Controls.Add(this.gbDay);
            this.pnlDate.Controls.Add(this.gbHour);
            this.pnlDate.Controls.Add(this.gbWeek);
            this.pnlDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDate.Location = new System.Drawing.Point(0, 137);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(453, 338);
            this.pnlDate.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(337, 298);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 29;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(256, 298);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(175, 298);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbDayTemplate);
            this.groupBox1.Controls.Add(this.ckbDayTemplate);
            this.groupBox1.Location = new System.Drawing.Point(12, 86);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(427, 50);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Day Template";
            // 
            // cbDayTemplate
            // 
            this.cbDayTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDayTemplate.FormattingEnabled = true;
            this.cbDayTemplate.Location = new System.Drawing.Point(83, 18);
            this.cbDayTemplate.Name = "cbDayTemplate";
            this.cbDayTemplate.Size = new System.Drawing.Size(159, 20);
            this.cbDayTemplate.TabIndex = 7;
            this.cbDayTemplate.SelectedIndexChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbDayTemplate
            // 
            this.ckbDayTemplate.AutoSize = true;
            this.ckbDayTemplate.Location = new System.Drawing.Point(22, 20);
            this.ckbDayTemplate.Name = "ckbDayTemplate";
            this.ckbDayTemplate.Size = new System.Drawing.Size(46, 16);
            this.ckbDayTemplate.TabIndex = 5;
            this.ckbDayTemplate.Text = "Use";
            this.ckbDayTemplate.UseVisualStyleBackColor = true;
            this.ckbDayTemplate.CheckedChanged += new System.EventHandler(this.ckbDayTemplate_CheckedChanged);
            // 
            // gbDay
            // 
            this.gbDay.Controls.Add(this.label2);
            this.gbDay.Controls.Add(this.label1);
            this.gbDay.Controls.Add(this.dtpEndDate);
            this.gbDay.Controls.Add(this.dtpStartDate);
            this.gbDay.Controls.Add(this.ckbDayUse);
            this.gbDay.Location = new System.Drawing.Point(12, 4);
            this.gbDay.Name = "gbDay";
            this.gbDay.Size = new System.Drawing.Size(425, 76);
            this.gbDay.TabIndex = 6;
            this.gbDay.TabStop = false;
            this.gbDay.Text = "Day";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(246, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "End Date";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(81, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Start Date";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Location = new System.Drawing.Point(248, 41);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(160, 21);
            this.dtpEndDate.TabIndex = 3;
            this.dtpEndDate.Value = new System.DateTime(2008, 5, 23, 9, 29, 47, 140);
            this.dtpEndDate.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(83, 41);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(159, 21);
            this.dtpStartDate.TabIndex = 2;
            this.dtpStartDate.Value = new System.DateTime(2008, 5, 23, 9, 29, 47, 171);
            this.dtpStartDate.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbDayUse
            // 
            this.ckbDayUse.AutoSize = true;
            this.ckbDayUse.Location = new System.Drawing.Point(22, 20);
            this.ckbDayUse.Name = "ckbDayUse";
            this.ckbDayUse.Size = new System.Drawing.Size(46, 16);
            this.ckbDayUse.TabIndex = 0;
            this.ckbDayUse.Text = "Use";
            this.ckbDayUse.UseVisualStyleBackColor = true;
            this.ckbDayUse.CheckedChanged += new System.EventHandler(this.ckbDayUse_CheckedChanged);
            // 
            // gbHour
            // 
            this.gbHour.Controls.Add(this.label8);
            this.gbHour.Controls.Add(this.label6);
            this.gbHour.Controls.Add(this.label3);
            this.gbHour.Controls.Add(this.label4);
            this.gbHour.Controls.Add(this.dtpEndTime);
            this.gbHour.Controls.Add(this.dtpStartTime);
            this.gbHour.Controls.Add(this.ckbHourUse);
            this.gbHour.Location = new System.Drawing.Point(12, 197);
            this.gbHour.Name = "gbHour";
            this.gbHour.Size = new System.Drawing.Size(425, 90);
            this.gbHour.TabIndex = 8;
            this.gbHour.TabStop = false;
            this.gbHour.Text = "Hour";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(246, 61);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(137, 12);
            this.label8.TabIndex = 8;
            this.label8.Text = "pm 12:00:00 => 12:00:00";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(81, 61);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "am 12:00:00 => 00:00:00";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(243, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "End Time";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(78, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "Start Time";
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpEndTime.Location = new System.Drawing.Point(244, 37);
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.ShowUpDown = true;
            this.dtpEndTime.Size = new System.Drawing.Size(160, 21);
            this.dtpEndTime.TabIndex = 3;
            this.dtpEndTime.Value = new System.DateTime(2008, 5, 23, 9, 29, 47, 171);
            this.dtpEndTime.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpStartTime.Location = new System.Drawing.Point(79, 37);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Size = new System.Drawing.Size(159, 21);
            this.dtpStartTime.TabIndex = 2;
            this.dtpStartTime.Value = new System.DateTime(2008, 5, 23, 9, 29, 47, 171);
            this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbHourUse
            // 
            this.ckbHourUse.AutoSize = true;
            this.ckbHourUse.Location = new System.Drawing.Point(22, 18);
            this.ckbHourUse.Name = "ckbHourUse";
            this.ckbHourUse.Size = new System.Drawing.Size(46, 16);
            this.ckbHourUse.TabIndex = 0;
            this.ckbHourUse.Text = "Use";
            this.ckbHourUse.UseVisualStyleBackColor = true;
            this.ckbHourUse.CheckedChanged += new System.EventHandler(this.ckbHourUse_CheckedChanged);
            // 
            // gbWeek
            // 
            this.gbWeek.Controls.Add(this.ckbSun);
            this.gbWeek.Controls.Add(this.ckbSat);
            this.gbWeek.Controls.Add(this.ckbFri);
            this.gbWeek.Controls.Add(this.ckbThu);
            this.gbWeek.Controls.Add(this.ckbWen);
            this.gbWeek.Controls.Add(this.ckbTue);
            this.gbWeek.Controls.Add(this.ckbMon);
            this.gbWeek.Controls.Add(this.ckbWeekUse);
            this.gbWeek.Location = new System.Drawing.Point(12, 142);
            this.gbWeek.Name = "gbWeek";
            this.gbWeek.Size = new System.Drawing.Size(425, 49);
            this.gbWeek.TabIndex = 7;
            this.gbWeek.TabStop = false;
            this.gbWeek.Text = "Week";
            // 
            // ckbSun
            // 
            this.ckbSun.AutoSize = true;
            this.ckbSun.Location = new System.Drawing.Point(355, 20);
            this.ckbSun.Name = "ckbSun";
            this.ckbSun.Size = new System.Drawing.Size(46, 16);
            this.ckbSun.TabIndex = 7;
            this.ckbSun.Text = "Sun";
            this.ckbSun.UseVisualStyleBackColor = true;
            this.ckbSun.CheckedChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbSat
            // 
            this.ckbSat.AutoSize = true;
            this.ckbSat.Location = new System.Drawing.Point(312, 20);
            this.ckbSat.Name = "ckbSat";
            this.ckbSat.Size = new System.Drawing.Size(42, 16);
            this.ckbSat.TabIndex = 6;
            this.ckbSat.Text = "Sat";
            this.ckbSat.UseVisualStyleBackColor = true;
            this.ckbSat.CheckedChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbFri
            // 
            this.ckbFri.AutoSize = true;
            this.ckbFri.Location = new System.Drawing.Point(273, 20);
            this.ckbFri.Name = "ckbFri";
            this.ckbFri.Size = new System.Drawing.Size(38, 16);
            this.ckbFri.TabIndex = 5;
            this.ckbFri.Text = "Fri";
            this.ckbFri.UseVisualStyleBackColor = true;
            this.ckbFri.CheckedChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbThu
            // 
            this.ckbThu.AutoSize = true;
            this.ckbThu.Location = new System.Drawing.Point(226, 20);
            this.ckbThu.Name = "ckbThu";
            this.ckbThu.Size = new System.Drawing.Size(46, 16);
            this.ckbThu.TabIndex = 4;
            this.ckbThu.Text = "Thu";
            this.ckbThu.UseVisualStyleBackColor = true;
            this.ckbThu.CheckedChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbWen
            // 
            this.ckbWen.AutoSize = true;
            this.ckbWen.Location = new System.Drawing.Point(177, 20);
            this.ckbWen.Name = "ckbWen";
            this.ckbWen.Size = new System.Drawing.Size(48, 16);
            this.ckbWen.TabIndex = 3;
            this.ckbWen.Text = "Wed";
            this.ckbWen.UseVisualStyleBackColor = true;
            this.ckbWen.CheckedChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbTue
            // 
            this.ckbTue.AutoSize = true;
            this.ckbTue.Location = new System.Drawing.Point(130, 20);
            this.ckbTue.Name = "ckbTue";
            this.ckbTue.Size = new System.Drawing.Size(46, 16);
            this.ckbTue.TabIndex = 2;
            this.ckbTue.Text = "Tue";
            this.ckbTue.UseVisualStyleBackColor = true;
            this.ckbTue.CheckedChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbMon
            // 
            this.ckbMon.AutoSize = true;
            this.ckbMon.Location = new System.Drawing.Point(80, 20);
            this.ckbMon.Name = "ckbMon";
            this.ckbMon.Size = new System.Drawing.Size(49, 16);
            this.ckbMon.TabIndex = 1;
            this.ckbMon.Text = "Mon";
            this.ckbMon.UseVisualStyleBackColor = true;
            this.ckbMon.CheckedChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // ckbWeekUse
            // 
            this.ckbWeekUse.AutoSize = true;
            this.ckbWeekUse.Location = new System.Drawing.Point(22, 20);
            this.ckbWeekUse.Name = "ckbWeekUse";
            this.ckbWeekUse.Size = new System.Drawing.Size(46, 16);
            this.ckbWeekUse.TabIndex = 0;
            this.ckbWeekUse.Text = "Use";
            this.ckbWeekUse.UseVisualStyleBackColor = true;
            this.ckbWeekUse.CheckedChanged += new System.EventHandler(this.ckbWeekUse_CheckedChanged);
            // 
            // ScheduleTemplateFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(453, 475);
            this.Controls.Add(this.pnlDate);
            this.Controls.Add(this.pnlStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleTemplateFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ScheduleTemplate Properties";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScheduleTemplateFrm_FormClosing);
            this.pnlStart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tSchList)).EndInit();
            this.cmsSchedule.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlDate.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbDay.ResumeLayout(false);
            this.gbDay.PerformLayout();
            this.gbHour.ResumeLayout(false);
            this.gbHour.PerformLayout();
            this.gbWeek.ResumeLayout(false);
            this.gbWeek.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
