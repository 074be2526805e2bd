/*
 * Dialog that adds or edits an LDAP day template of holiday type, opened either from a holiday
 * list table or from a template calendar. A constructor records the server node, mode and parent
 * DN, then in modify mode copies the existing item into the controls through SettingConfiguration.
 * On OK, btnOk_Click validates the input, checks the name against the parent's DayTemplateHash and
 * builds a Hashtable of CAttribute values. It then either creates a new entry under m_sCurrentDn
 * or updates the existing entry's DN. Finally it mirrors the result locally, through AddItem or
 * SaveSelectItem for the list, or CalculateHoliday and LoadDayList for the calendar.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using Pabo.Calendar;
using XPTable.Models;

namespace weltedex.ui.media.holiday.Prop
{
    public class SetHolidayFrm : Form
    {
        /// <summary>
        /// Mode values compared against m_nMode; MODE_ADD creates a new LDAP entry and MODE_MODIFY
        /// rewrites the entry of the item passed in.
        /// </summary>
        public static int MODE_ADD = 0;
        public static int MODE_MODIFY = 1;
        private weltedex.share.control.CTextBox tbName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private weltedex.share.control.CTextBox tbDescription;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CCheckBox ckbSpecificDay;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private weltedex.share.control.CDateTimePicker dtpStartDate;
        private weltedex.share.control.CTextBox tbDays;
        private weltedex.share.control.CCheckBox ckbEndDate;
        private weltedex.share.control.CDateTimePicker dtpEndDate;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Its DS is cast to DServer to reach the Ldap helper for every read and write in this
        /// dialog.
        /// </summary>
        private MenuNode m_oServerNode = null;
        /// <summary>
        /// Set only by the list constructor; every branch tests this for null, so null means the
        /// dialog came from the calendar.
        /// </summary>
        private HolidayListFrm m_oHolidayListFrm = null;
        private TemplateCalendarFrm m_oCalendarFrm = null;
        private RowItem m_oItem = null;
        private CalendarItem m_oCalendarItem = null;

        /// <summary>
        /// Parent DN under which new day templates are created and tagged in add mode.
        /// </summary>
        private string m_sCurrentDn = "";

        private weltedex.share.control.CTable m_oControl = null;

        private Pabo.Calendar.MonthCalendar m_oHolidayCalendar = null;

        private int m_nMode = 0;
        private ArrayList m_oPSProviderList = null;
        /// <summary>
        /// Name shown when editing began; SaveSelectItem uses it to find and replace the old key in
        /// DayTemplateHash after a rename.
        /// </summary>
        private string m_sOldName = "";

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbName = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dtpEndDate = new weltedex.share.control.CDateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.ckbEndDate = new weltedex.share.control.CCheckBox();
            this.tbDays = new weltedex.share.control.CTextBox();
            this.dtpStartDate = new weltedex.share.control.CDateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ckbSpecificDay = new weltedex.share.control.CCheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(126, 10);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(181, 21);
            this.tbName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Description";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(126, 37);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(181, 21);
            this.tbDescription.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(16, 77);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(366, 148);
            this.tabControl1.TabIndex = 4;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dtpEndDate);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.ckbEndDate);
            this.tabPage1.Controls.Add(this.tbDays);
            this.tabPage1.Controls.Add(this.dtpStartDate);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.ckbSpecificDay);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(358, 123);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Date Configuration";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Enabled = false;
            this.dtpEndDate.Location = new System.Drawing.Point(93, 69);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(159, 21);
            this.dtpEndDate.TabIndex = 13;
            this.dtpEndDate.Value = new System.DateTime(2008, 8, 21, 17, 10, 10, 875);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "End Date";
            // 
            // ckbEndDate
            // 
            this.ckbEndDate.AutoSize = true;
            this.ckbEndDate.Location = new System.Drawing.Point(131, 17);
            this.ckbEndDate.Name = "ckbEndDate";
            this.ckbEndDate.Size = new System.Drawing.Size(75, 16);
            this.ckbEndDate.TabIndex = 11;
            this.ckbEndDate.Text = "End Date";
            this.ckbEndDate.UseVisualStyleBackColor = true;
            this.ckbEndDate.CheckedChanged += new System.EventHandler(this.ckbEndDate_CheckedChanged);
            // 
            // tbDays
            // 
            this.tbDays.Location = new System.Drawing.Point(267, 43);
            this.tbDays.Name = "tbDays";
            this.tbDays.Size = new System.Drawing.Size(46, 21);
            this.tbDays.TabIndex = 10;
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(93, 42);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(159, 21);
            this.dtpStartDate.TabIndex = 9;
            this.dtpStartDate.Value = new System.DateTime(2008, 8, 21, 17, 10, 10, 875);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(318, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "Days";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "Start Date";
            // 
            // ckbSpecificDay
            // 
            this.ckbSpecificDay.AutoSize = true;
            this.ckbSpecificDay.Location = new System.Drawing.Point(20, 17);
            this.ckbSpecificDay.Name = "ckbSpecificDay";
            this.ckbSpecificDay.Size = new System.Drawing.Size(95, 16);
            this.ckbSpecificDay.TabIndex = 0;
            this.ckbSpecificDay.Text = "Specific Day";
            this.ckbSpecificDay.UseVisualStyleBackColor = true;
            this.ckbSpecificDay.CheckedChanged += new System.EventHandler(this.ckbSpecificDay_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(126, 240);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(206, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SetHolidayFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 283);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetHolidayFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Day Template";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Shared setup for both public constructors; it leaves both parent references null, so
        /// callers are expected to go through one of the overloads below.
        /// </summary>
        public SetHolidayFrm(MenuNode oServerNode, int nMode, string sCurrentDn)
        {
            InitializeComponent();

            m_oServerNode = oServerNode;
            m_nMode = nMode;
            m_sCurrentDn = sCurrentDn;
        }

        /// <summary>
        /// List-table variant: the table control is fetched before SettingConfiguration, and
        /// AddItem later appends rows to it. A null item in modify mode leaves the controls at
        /// their designer defaults.
        /// </summary>
        public SetHolidayFrm(HolidayListFrm oFrame, MenuNode oServerNode, string sCurrentDn, object oItem, int nMode) : this(oServerNode, nMode, sCurrentDn)
        {
            m_oHolidayListFrm = oFrame;
            m_oControl = m_oHolidayListFrm.GetControl();
            if (nMode == MODE_MODIFY)
            {
                m_oItem = (RowItem)oItem;
                if (m_oItem != null)
                {
                    SettingConfiguration();
                }
            }
        }

        /// <summary>
        /// Calendar variant: preselects the start date from the calendar's current selection, then
        /// in modify mode overwrites the controls from the CalendarItem.
        /// </summary>
        public SetHolidayFrm(TemplateCalendarFrm oFrame, MenuNode oServerNode, string sCurrentDn, object oItem, int nMode) : this(oServerNode, nMode, sCurrentDn)
        {
            m_oCalendarFrm = oFrame;
            m_oHolidayCalendar = oFrame.HolidayCalendar;
            SelectedDatesCollection col = oFrame.GetSelectedItems();
            if (col.Count > 0)
            {
                // Only index 0 is assigned, so with three dates selected the start date becomes
                // col[0] and the others are ignored.
                for (int i = 0; i < col.Count; i++)
                {
                    DateTime date = col[i];
                    if (i == 0)
                    {
                        dtpStartDate.Value = date;
                    }
                }

                // Setting Checked raises ckbSpecificDay_CheckedChanged, which disables tbDays.
                ckbSpecificDay.Checked = true;
            }

            // This runs after the selection step, so in modify mode the stored item's values
            // replace the preselected start date and check state.
            if (nMode == MODE_MODIFY)
            {
                m_oCalendarItem = (CalendarItem)oItem;
                if (m_oCalendarFrm != null)
                {
                    SettingConfiguration();
                }
            }
        }

        /// <summary>
        /// Copies the item being edited into the controls, reading the RowItem when a list parent
        /// exists and the CalendarItem otherwise. Both branches follow the same steps.
        /// </summary>
        private void SettingConfiguration()
        {
            if (m_oHolidayListFrm != null)
            {
                tbName.Text = m_oItem.Cells[1].Text;
                tbDescription.Text = m_oItem.Cells[2].Text;
                m_sOldName = tbName.Text;
                // Dates are stored as "yyyyMMdd", so "20240315" becomes March 15, 2024. A value in
                // any other format makes ParseExact throw.
                dtpStartDate.Value = DateTime.ParseExact(m_oItem.StartDate, "yyyyMMdd", null);
                // An empty end date leaves the picker at its designer default. It is disabled
                // below unless IsEndDate is 1.
                if (m_oItem.EndDate != "")
                {
                    dtpEndDate.Value = DateTime.ParseExact(m_oItem.EndDate, "yyyyMMdd", null);
                }
                if (m_oItem.Duration != "")
                {
                    tbDays.Text = m_oItem.Duration;
                    tbDays.Enabled = true;
                }
                else
                {
                    tbDays.Text = "";
                    tbDays.Enabled = false;
                }

                if (m_oItem.IsEndDate == 1)
                {
                    ckbEndDate.Checked = true;    
                    dtpEndDate.Enabled = true;
                }
                else
                {
                    ckbEndDate.Checked = false;
                    dtpEndDate.Enabled = false;
                }

                // Checked here fires ckbSpecificDay_CheckedChanged too, and the explicit Enabled
                // value that follows overrides the Duration-based setting above.
                if (m_oItem.SpecifyDay == 1)
                {
                    ckbSpecificDay.Checked = true;
                    tbDays.Enabled = false;
                }
                else
                {
                    ckbSpecificDay.Checked = false;
                    tbDays.Enabled = true;
                }
            }
            else
            {
                // A calendar cell whose text is "..." shows no full name, so the name comes from
                // Alias instead.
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
                dtpStartDate.Value = DateTime.ParseExact(m_oCalendarItem.StartDate, "yyyyMMdd", null);
                if (m_oCalendarItem.EndDate != "")
                {
                    dtpEndDate.Value = DateTime.ParseExact(m_oCalendarItem.EndDate, "yyyyMMdd", null);
                }
                if (m_oCalendarItem.Duration != "")
                {
                    tbDays.Text = m_oCalendarItem.Duration;
                    tbDays.Enabled = true;
                }
                else
                {
                    tbDays.Text = "";
                    tbDays.Enabled = false;
                }

                if (m_oCalendarItem.IsEndDate == 1)
                {
                    ckbEndDate.Checked = true;
                    dtpEndDate.Enabled = true;
                }
                else
                {
                    ckbEndDate.Checked = false;
                    dtpEndDate.Enabled = false;
                }

                if (m_oCalendarItem.SpecifyDay == 1)
                {
                    ckbSpecificDay.Checked = true;
                    tbDays.Enabled = false;
                }
                else
                {
                    ckbSpecificDay.Checked = false;
                    tbDays.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Requires a name. It requires a day count only when Specific Day is unchecked; the count
        /// is not checked for being numeric.
        /// </summary>
        private bool IsValidate()
        {
            string sMessage;
            if (tbName.Text.Length == 0)
            {
                sMessage = "Please enter Holiday Name";
                MessageBox.Show(this, sMessage, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            
            if (!ckbSpecificDay.Checked && tbDays.Text == "")
            {
                sMessage = "Please enter Holiday Days";
                MessageBox.Show(this, sMessage, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {            
            if (!IsValidate())
            {
                return;
            }
            // If no control reports a change, the dialog closes without writing to LDAP.
            if (!Common.isChangedControl(this))
            {
                this.Close();
                return;
            }
            // Duplicate-name check only when the name was edited, so keeping the current name in
            // modify mode does not collide with its own key.
            if (tbName.isChanged())
            {
                if (m_oHolidayListFrm != null)
                {
                    if (m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.ContainsKey(tbName.Text))
                    {
                        MessageBox.Show(this, "Already exist same day template name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    if (m_oCalendarFrm.DayTemplateHash.ContainsKey(tbName.Text))
                    {
                        MessageBox.Show(this, "Already exist same day template name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
                
            // Both dates are formatted as "yyyyMMdd", the same format SettingConfiguration parses.
            string sSD = dtpStartDate.Value.ToString("yyyyMMdd");
            string sED = dtpEndDate.Value.ToString("yyyyMMdd");

            // sDay is what the local row or calendar receives: it is empty for a specific day, and
            // sED is empty without an end date.
            string sDay = tbDays.Text;
            if (ckbSpecificDay.Checked)
            {
                sDay = "";
            }
            if (!ckbEndDate.Checked)
            {
                sED = "";
            }
            // Flags are "1" or "0", so the Length checks on them below always pass.
            string sIsED = GetIsCharForCheck(ckbEndDate.Checked);            
            string sSD_ = GetIsCharForCheck(ckbSpecificDay.Checked);

            // Keys are LDAP attribute names. Empty optional values are left out of the hash rather
            // than stored as empty strings.
            Hashtable hash = new Hashtable();
            if (tbName.Text.Length != 0)
            {
                // Always true after IsValidate, so apatDtplName is always written.
                hash.Add("apatDtplName", new CAttribute("apatDtplName", tbName.Text, true));
            }
            if (tbDescription.Text.Length != 0)
            {
                hash.Add("description", new CAttribute("description", tbDescription.Text, false));
            }

            hash.Add("apatDtplType", new CAttribute("apatDtplType", HolidayListFrm.TYPE_HOLIDAY.ToString(), false));

            if (sSD.Length != 0)
            {
                hash.Add("apatDtplSD", new CAttribute("apatDtplSD", sSD, false));
            }
            if (sED.Length != 0)
            {
                hash.Add("apatDtplED", new CAttribute("apatDtplED",sED, false));
            }
            // apatDtplIsED is always written, so a cleared end date stores the "0" flag.
            if (sIsED.Length != 0)
            {
                hash.Add("apatDtplIsED", new CAttribute("apatDtplIsED", sIsED, false));
            }
            // Like the end-date flag, apatDtplIsSpecific is always written.
            if (sSD_.Length != 0)
            {
                hash.Add("apatDtplIsSpecific", new CAttribute("apatDtplIsSpecific", sSD_, false));
            }
            // Duration is taken from tbDays.Text rather than sDay, so it is written whenever the
            // box has text, even when Specific Day is checked.
            if(tbDays.Text.Length != 0)
            {
                hash.Add("apatDtplDuration", new CAttribute("apatDtplDuration", tbDays.Text, false));
            }
            if (m_nMode == MODE_ADD)
            {
                // getUid returns the apatTag value for the new entry under m_sCurrentDn. That tag
                // then serves as the entry's naming attribute and as the row or calendar Id.
                string sTag = ((DServer)m_oServerNode.DS).Ldap.getUid(m_sCurrentDn, "(objectClass=apocDayTemplate)", "apatTag"); 
                hash.Add("apatTag", new CAttribute("apatTag", sTag, true));
                CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(m_sCurrentDn, "apatTag", sTag, "apocDayTemplate", hash);
                if(m_oHolidayListFrm != null)
                {
                    AddItem(sTag, sSD, sED, sDay, sIsED, sSD_, oEntry);
                }
                else 
                {
                    // The calendar parent is refreshed by recalculating from the saved values and
                    // reloading its list. The two empty arguments fill parameters of
                    // CalculateHoliday that this dialog does not supply.
                    m_oCalendarFrm.CalculateHoliday(sTag, tbName.Text, tbDescription.Text, HolidayListFrm.TYPE_HOLIDAY.ToString(), "", "", sSD, sED, sIsED, sSD_, sDay, oEntry);
                    m_oCalendarFrm.LoadDayList();                                   
                }
            }
            else
            {
                // Modify mode writes the same hash onto the existing entry's DN and then updates
                // the local copy with the unchanged entry object.
                if (m_oHolidayListFrm != null)
                {
                    ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_oItem.LdapEntry.getDn(), hash);
                    SaveSelectItem(sSD, sED, sDay, sIsED, sSD_, m_oItem.LdapEntry);
                }
                else
                {
                    ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_oCalendarItem.LdapEntry.getDn(), hash);
                    m_oCalendarFrm.CalculateHoliday(m_oCalendarItem.Id.ToString(), tbName.Text, tbDescription.Text, HolidayListFrm.TYPE_HOLIDAY.ToString(), "", "", sSD, sED, sIsED, sSD_, sDay, m_oCalendarItem.LdapEntry);
                    m_oCalendarFrm.LoadDayList();
                }
            }
            this.Close();
        }

        /// <summary>
        /// Builds a map of holiday ids to their stored strings. In list mode it reads them from the
        /// table rows; otherwise it reads them from LDAP mdocHoliday entries under the media
        /// holiday base DN.
        /// </summary>
        private Hashtable GetHolidayHash()
        {
            Hashtable hash = new Hashtable();
            if (m_oHolidayListFrm != null) // 개별 일 경우
            {
                for (int i = 0; i < m_oControl.TableModel.Rows.Count; i++)
                {
                    RowItem oItem = (RowItem)m_oControl.TableModel.Rows[i];
                    // Hashtable.Add throws ArgumentException if two rows share an Id.
                    hash.Add(oItem.Id, oItem.LdapString);
                }
            }
            else
            {
                ArrayList arrGrade = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=mdocHoliday)", Common.GetSearchBaseDnText(Common.PATH_MEDIA_HOLIDAY));
                for (int k = 0; k < arrGrade.Count; k++)
                {
                    CLdapEntry oEntry = (CLdapEntry)arrGrade[k];
                    // Only entries whose mdatTag parses to 1 are read. int.Parse throws if the tag
                    // is not numeric.
                    int nType = int.Parse(((CAttribute)oEntry.Attributes["mdatTag"]).Value);
                    if (nType == 1)
                    {
                        if (oEntry.Attributes.ContainsKey("mdatHoliday"))
                        {
                            ArrayList arr = ((CAttribute)oEntry.Attributes["mdatHoliday"]).getValues();
                            for (int i = 0; i < arr.Count; i++)
                            {
                                string sValue = (string)arr[i];                                
                                // Each mdatHoliday value is an "&"-separated option string, and
                                // the key is what the tokenizer returns for "id" with "=" as
                                // separator.
                                CAttributeTokenizer options = new CAttributeTokenizer(sValue, "&");
                                string sKey = options.GetKeyByValue("id", "=");                                
                                hash.Add(sKey, sValue);
                            }
                        }
                    }
                }
            }

            return hash;       
        }

        /// <summary>
        /// Appends a row for a newly created entry and keeps the row's hidden fields in the same
        /// form SettingConfiguration reads back.
        /// </summary>
        private void AddItem(string sTag, string sStartDate, string sEndDate, string sDay, string sIsEndDate, string sIsSpecificDay, CLdapEntry oEntry)
        {
            Cell[] cells = new Cell[3];
            CellStyle style = new CellStyle();
            style.Padding = new CellPadding(10, 0, 0, 0);
            // The first cell is a 1-based row number, so a table with 4 rows gets "5".
            int n = m_oControl.TableModel.Rows.Count + 1;
            cells[0] = new Cell(n.ToString());
            cells[1] = new Cell(tbName.Text);
            cells[2] = new Cell(tbDescription.Text);
            RowItem row = new RowItem(cells);
            row.Id = sTag;
            row.StartDate = sStartDate;
            row.EndDate = sEndDate;
            row.Duration = sDay;
            // The "1"/"0" strings from GetIsCharForCheck parse back to the 1/0 values that
            // SettingConfiguration compares against.
            row.IsEndDate = int.Parse(sIsEndDate);
            row.SpecifyDay = int.Parse(sIsSpecificDay);
            row.LdapEntry = oEntry;

            m_oControl.TableModel.Rows.Add(row);

            // Registers the name so that later duplicate checks in btnOk_Click see it.
            if (!m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.ContainsKey(tbName.Text))
            {
                m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.Add(tbName.Text, tbName.Text);
            }
        }

        /// <summary>
        /// Updates the edited RowItem in place instead of adding a row, so the table position and
        /// row number stay the same.
        /// </summary>
        private void SaveSelectItem(string sStartDate, string sEndDate, string sDay, string sIsEndDate, string sIsSpecificDay, CLdapEntry oEntry)
        {
            Cell[] cells = new Cell[3];
            CellStyle style = new CellStyle();
            style.Padding = new CellPadding(10, 0, 0, 0);
            
            m_oItem.Cells[1].Text = tbName.Text;
            m_oItem.Cells[2].Text = tbDescription.Text;
            m_oItem.StartDate = sStartDate;
            m_oItem.EndDate = sEndDate;
            m_oItem.IsEndDate = int.Parse(sIsEndDate);
            m_oItem.SpecifyDay = int.Parse(sIsSpecificDay);
            m_oItem.Duration = sDay;
            m_oItem.LdapEntry = oEntry;


            // A rename swaps the old key for the new one. If the old name was not registered, the
            // new name is not added here.
            if (m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.ContainsKey(m_sOldName))
            {
                m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.Remove(m_sOldName);
                m_oHolidayListFrm.HolidayCalendar.DayTemplateHash.Add(tbName.Text, tbName.Text);
            }
        }

        /// <summary>
        /// Converts a check state to the "1"/"0" text stored in LDAP and parsed by AddItem and
        /// SaveSelectItem.
        /// </summary>
        private string GetIsCharForCheck(Boolean bIsCheck)
        {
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
        /// A day count only applies to a non-specific template, so the box is disabled while
        /// Specific Day is checked.
        /// </summary>
        private void ckbSpecificDay_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbSpecificDay.Checked)
            {
                tbDays.Enabled = false;
            }
            else
            {
                tbDays.Enabled = true;
            }
        }

        /// <summary>
        /// Keeps the end-date picker editable only while End Date is checked. btnOk_Click discards
        /// the picker value when it is unchecked.
        /// </summary>
        private void ckbEndDate_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbEndDate.Checked)
            {
                dtpEndDate.Enabled = true;
            }
            else
            {
                dtpEndDate.Enabled = false;
            }
        }
    }
}
