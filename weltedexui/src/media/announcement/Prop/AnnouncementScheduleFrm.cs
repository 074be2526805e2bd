/*
 * Edits the schedule list of one announcement row in memory and writes it back to the directory on
 * OK. Each ListView row keeps its full key=value schedule string in Tag, and ShowRow builds the
 * visible columns from that string. Selecting a row copies its string into the detail controls
 * under the m_bLoading guard. Any later edit of a detail control rebuilds the selected row's
 * string through MakeScheduleString, keeping its sche_id. OK checks that every row has a file,
 * replaces mdatSchedule with the row strings in list order (or deletes it when no rows remain),
 * updates the owner row and notifies the media server.
 */
namespace weltedex.ui.media.announcement.Prop
{
    using weltedex.comm;
    using weltedex.ldap;
    using weltedex.share;
    using weltedex.sscp.provider;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Schedules of one announcement (mdatSchedule of its mdocAnnouncement entry): each schedule
    /// plays one of the announcement's recordings (file_id = the entry id in mdatAnnouncement)
    /// within an optional date range, time range and set of weekdays, in the key=value form of
    /// the IVR schedules ("sche_id=1&amp;sche_name=..&amp;file_id=..&amp;date_en=1&amp;startdate=yyyyMMdd
    /// &amp;enddate=..&amp;time_en=..&amp;starttime=HH:mm:ss&amp;endtime=..&amp;week_en=..&amp;weekly=0111110").
    /// Saving rewrites the attribute and tells the media server the announcement changed.
    /// </summary>
    public class AnnouncementScheduleFrm : Form
    {
        private IContainer components = null;
        private MenuNode m_oServerNode;
        /// <summary>
        /// The owner's row. Its AnnouncementList supplies the file choices, and its
        /// AnnoScheduleList is read at start and replaced only after a successful save.
        /// </summary>
        private RowItem m_oItem;
        private SscpMediaProvider m_oProvider;
        /// <summary>
        /// True while lvSchedule_SelectedIndexChanged fills the detail controls, so the Changed
        /// events they raise do not rewrite the row from half-loaded values.
        /// </summary>
        private bool m_bLoading = false;

        private ListView lvSchedule;
        private ColumnHeader chName;
        private ColumnHeader chFile;
        private ColumnHeader chDate;
        private ColumnHeader chTime;
        private ColumnHeader chWeek;
        private Button btnAdd;
        private Button btnDelete;
        private GroupBox gbSchedule;
        private Label label1;
        private TextBox tbName;
        private Label label2;
        private ComboBox cbFile;
        private CheckBox ckbDayUse;
        private DateTimePicker dtpStartDate;
        private DateTimePicker dtpEndDate;
        private CheckBox ckbHourUse;
        private DateTimePicker dtpStartTime;
        private DateTimePicker dtpEndTime;
        private CheckBox ckbWeekUse;
        /// <summary>
        /// Seven day boxes, index 0 Sunday to 6 Saturday, in the same order as the characters of
        /// the weekly value.
        /// </summary>
        private CheckBox[] ckbWeek;
        private Button btnOk;
        private Button btnCancel;

        private static readonly string[] WEEK_NAMES = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };

        public AnnouncementScheduleFrm(AnnouncementSettingFrm oFrame, MenuNode oServerNode, RowItem oItem, SscpMediaProvider oProvider)
        {
            this.InitializeComponent();
            this.m_oServerNode = oServerNode;
            this.m_oItem = oItem;
            this.m_oProvider = oProvider;
            this.Text = "Announcement Schedule [ID : " + oItem.Cells[0].Text + "]";

            // The file choices must exist before the rows are added, because ShowRow looks up each
            // row's file name among them.
            for (int i = 0; i < oItem.AnnouncementList.Count; i++)
            {
                AnnouncementData oData = (AnnouncementData) oItem.AnnouncementList[i];
                this.cbFile.Items.Add(new ListObject(oData.ID, oData.DisplayName));
            }
            for (int i = 0; i < oItem.AnnoScheduleList.Count; i++)
            {
                this.AddScheduleRow(oItem.AnnoScheduleList[i].ToString());
            }
            // Nothing is selected yet, so the details stay disabled until a row is chosen.
            this.gbSchedule.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvSchedule = new ListView();
            this.chName = new ColumnHeader();
            this.chFile = new ColumnHeader();
            this.chDate = new ColumnHeader();
            this.chTime = new ColumnHeader();
            this.chWeek = new ColumnHeader();
            this.btnAdd = new Button();
            this.btnDelete = new Button();
            this.gbSchedule = new GroupBox();
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.label2 = new Label();
            this.cbFile = new ComboBox();
            this.ckbDayUse = new CheckBox();
            this.dtpStartDate = new DateTimePicker();
            this.dtpEndDate = new DateTimePicker();
            this.ckbHourUse = new CheckBox();
            this.dtpStartTime = new DateTimePicker();
            this.dtpEndTime = new DateTimePicker();
            this.ckbWeekUse = new CheckBox();
            this.ckbWeek = new CheckBox[7];
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.gbSchedule.SuspendLayout();
            base.SuspendLayout();
            this.lvSchedule.Columns.AddRange(new ColumnHeader[] { this.chName, this.chFile, this.chDate, this.chTime, this.chWeek });
            this.lvSchedule.FullRowSelect = true;
            this.lvSchedule.GridLines = true;
            this.lvSchedule.HideSelection = false;
            this.lvSchedule.Location = new Point(8, 8);
            this.lvSchedule.MultiSelect = false;
            this.lvSchedule.Name = "lvSchedule";
            this.lvSchedule.Size = new Size(440, 120);
            this.lvSchedule.TabIndex = 0;
            this.lvSchedule.View = View.Details;
            this.lvSchedule.SelectedIndexChanged += new EventHandler(this.lvSchedule_SelectedIndexChanged);
            this.chName.Text = "Name";
            this.chName.Width = 90;
            this.chFile.Text = "File";
            this.chFile.Width = 90;
            this.chDate.Text = "Date";
            this.chDate.Width = 110;
            this.chTime.Text = "Time";
            this.chTime.Width = 90;
            this.chWeek.Text = "Week";
            this.chWeek.Width = 56;
            this.btnAdd.Location = new Point(456, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(64, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnDelete.Location = new Point(456, 36);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(64, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.gbSchedule.Controls.Add(this.label1);
            this.gbSchedule.Controls.Add(this.tbName);
            this.gbSchedule.Controls.Add(this.label2);
            this.gbSchedule.Controls.Add(this.cbFile);
            this.gbSchedule.Controls.Add(this.ckbDayUse);
            this.gbSchedule.Controls.Add(this.dtpStartDate);
            this.gbSchedule.Controls.Add(this.dtpEndDate);
            this.gbSchedule.Controls.Add(this.ckbHourUse);
            this.gbSchedule.Controls.Add(this.dtpStartTime);
            this.gbSchedule.Controls.Add(this.dtpEndTime);
            this.gbSchedule.Controls.Add(this.ckbWeekUse);
            this.gbSchedule.Location = new Point(8, 136);
            this.gbSchedule.Name = "gbSchedule";
            this.gbSchedule.Size = new Size(512, 136);
            this.gbSchedule.TabIndex = 3;
            this.gbSchedule.TabStop = false;
            this.gbSchedule.Text = "Schedule";
            this.label1.Location = new Point(12, 20);
            this.label1.Size = new Size(48, 16);
            this.label1.Text = "Name";
            this.tbName.Location = new Point(64, 16);
            this.tbName.Size = new Size(160, 21);
            this.tbName.TextChanged += new EventHandler(this.Schedule_Changed);
            this.label2.Location = new Point(240, 20);
            this.label2.Size = new Size(40, 16);
            this.label2.Text = "File";
            this.cbFile.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFile.Location = new Point(288, 16);
            this.cbFile.Size = new Size(208, 20);
            this.cbFile.SelectedIndexChanged += new EventHandler(this.Schedule_Changed);
            this.ckbDayUse.Location = new Point(12, 46);
            this.ckbDayUse.Size = new Size(64, 20);
            this.ckbDayUse.Text = "Date";
            this.ckbDayUse.CheckedChanged += new EventHandler(this.Schedule_Changed);
            this.dtpStartDate.Format = DateTimePickerFormat.Short;
            this.dtpStartDate.Location = new Point(88, 44);
            this.dtpStartDate.Size = new Size(120, 21);
            this.dtpStartDate.ValueChanged += new EventHandler(this.Schedule_Changed);
            this.dtpEndDate.Format = DateTimePickerFormat.Short;
            this.dtpEndDate.Location = new Point(216, 44);
            this.dtpEndDate.Size = new Size(120, 21);
            this.dtpEndDate.ValueChanged += new EventHandler(this.Schedule_Changed);
            this.ckbHourUse.Location = new Point(12, 74);
            this.ckbHourUse.Size = new Size(64, 20);
            this.ckbHourUse.Text = "Time";
            this.ckbHourUse.CheckedChanged += new EventHandler(this.Schedule_Changed);
            this.dtpStartTime.Format = DateTimePickerFormat.Time;
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Location = new Point(88, 72);
            this.dtpStartTime.Size = new Size(120, 21);
            this.dtpStartTime.ValueChanged += new EventHandler(this.Schedule_Changed);
            this.dtpEndTime.Format = DateTimePickerFormat.Time;
            this.dtpEndTime.ShowUpDown = true;
            this.dtpEndTime.Location = new Point(216, 72);
            this.dtpEndTime.Size = new Size(120, 21);
            this.dtpEndTime.ValueChanged += new EventHandler(this.Schedule_Changed);
            this.ckbWeekUse.Location = new Point(12, 102);
            this.ckbWeekUse.Size = new Size(64, 20);
            this.ckbWeekUse.Text = "Week";
            this.ckbWeekUse.CheckedChanged += new EventHandler(this.Schedule_Changed);
            for (int i = 0; i < 7; i++)
            {
                this.ckbWeek[i] = new CheckBox();
                this.ckbWeek[i].Location = new Point(88 + (i * 58), 102);
                this.ckbWeek[i].Size = new Size(56, 20);
                this.ckbWeek[i].Text = WEEK_NAMES[i];
                this.ckbWeek[i].CheckedChanged += new EventHandler(this.Schedule_Changed);
                this.gbSchedule.Controls.Add(this.ckbWeek[i]);
            }
            this.btnOk.Location = new Point(364, 284);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(445, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(528, 316);
            base.Controls.Add(this.lvSchedule);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.btnDelete);
            base.Controls.Add(this.gbSchedule);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AnnouncementScheduleFrm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Announcement Schedule";
            this.gbSchedule.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The row's Tag holds the schedule string; the columns show it.
        /// </summary>
        private void AddScheduleRow(string sSchedule)
        {
            // Five empty cells, so ShowRow can set SubItems 0 to 4 directly.
            ListViewItem oRow = new ListViewItem(new string[5]);
            oRow.Tag = sSchedule;
            this.lvSchedule.Items.Add(oRow);
            this.ShowRow(oRow);
        }

        private void ShowRow(ListViewItem oRow)
        {
            CAttributeTokenizer tk = new CAttributeTokenizer((string) oRow.Tag, "&");
            oRow.SubItems[0].Text = tk.GetKeyByValue("sche_name", "=");
            oRow.SubItems[1].Text = "";
            // The File column shows the display name of the combo entry whose key equals file_id.
            // With no match it stays blank, and the loop does not stop at the first match.
            for (int i = 0; i < this.cbFile.Items.Count; i++)
            {
                if (((ListObject) this.cbFile.Items[i]).GetKey() == tk.GetKeyByValue("file_id", "="))
                {
                    oRow.SubItems[1].Text = this.cbFile.Items[i].ToString();
                }
            }
            // The Date, Time and Week columns are filled only when their _en flag is exactly 1. A
            // row with date_en=1 shows its raw yyyyMMdd values as start~end.
            oRow.SubItems[2].Text = (tk.GetKeyByValue("date_en", "=") == "1") ? (tk.GetKeyByValue("startdate", "=") + "~" + tk.GetKeyByValue("enddate", "=")) : "";
            oRow.SubItems[3].Text = (tk.GetKeyByValue("time_en", "=") == "1") ? (tk.GetKeyByValue("starttime", "=") + "~" + tk.GetKeyByValue("endtime", "=")) : "";
            oRow.SubItems[4].Text = (tk.GetKeyByValue("week_en", "=") == "1") ? tk.GetKeyByValue("weekly", "=") : "";
        }

        private int GetNextScheduleId()
        {
            // Returns one more than the highest numeric sche_id; ids that do not parse are
            // skipped. With ids 1 and 3 it returns 4, and with no rows it returns 1, so gaps are
            // never filled.
            int nMax = 0;
            for (int i = 0; i < this.lvSchedule.Items.Count; i++)
            {
                int nId;
                if (int.TryParse(new CAttributeTokenizer((string) this.lvSchedule.Items[i].Tag, "&").GetKeyByValue("sche_id", "="), out nId) && nId > nMax)
                {
                    nMax = nId;
                }
            }
            return nMax + 1;
        }

        /// <summary>
        /// The schedule string of the detail controls, keeping the selected row's id.
        /// </summary>
        private string MakeScheduleString(string sId)
        {
            StringBuilder sb = new StringBuilder();
            // Every key is always written, even for disabled parts, so the pickers' current values
            // are stored alongside a 0 flag. A missing file gives an empty file_id, which
            // btnOk_Click rejects.
            sb.Append("sche_id=").Append(sId);
            sb.Append("&sche_name=").Append(this.tbName.Text);
            sb.Append("&file_id=").Append((this.cbFile.SelectedItem == null) ? "" : ((ListObject) this.cbFile.SelectedItem).GetKey());
            sb.Append("&date_en=").Append(this.ckbDayUse.Checked ? "1" : "0");
            sb.Append("&startdate=").Append(this.dtpStartDate.Value.ToString("yyyyMMdd"));
            sb.Append("&enddate=").Append(this.dtpEndDate.Value.ToString("yyyyMMdd"));
            sb.Append("&time_en=").Append(this.ckbHourUse.Checked ? "1" : "0");
            sb.Append("&starttime=").Append(this.dtpStartTime.Value.ToString("HH:mm:ss"));
            sb.Append("&endtime=").Append(this.dtpEndTime.Value.ToString("HH:mm:ss"));
            sb.Append("&week_en=").Append(this.ckbWeekUse.Checked ? "1" : "0");
            sb.Append("&weekly=");
            // The weekdays become a seven-character 0/1 string, Sunday first: checking Monday to
            // Friday gives 0111110.
            for (int i = 0; i < 7; i++)
            {
                sb.Append(this.ckbWeek[i].Checked ? "1" : "0");
            }
            return sb.ToString();
        }

        private void lvSchedule_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the detail box is disabled, and its controls keep showing the last
            // loaded row.
            this.gbSchedule.Enabled = this.lvSchedule.SelectedItems.Count > 0;
            if (this.lvSchedule.SelectedItems.Count == 0)
            {
                return;
            }

            this.m_bLoading = true;
            CAttributeTokenizer tk = new CAttributeTokenizer((string) this.lvSchedule.SelectedItems[0].Tag, "&");
            this.tbName.Text = tk.GetKeyByValue("sche_name", "=");
            // Cleared first, so a file_id that matches no entry leaves the combo empty rather than
            // showing the previous row's file.
            this.cbFile.SelectedIndex = -1;
            for (int i = 0; i < this.cbFile.Items.Count; i++)
            {
                if (((ListObject) this.cbFile.Items[i]).GetKey() == tk.GetKeyByValue("file_id", "="))
                {
                    this.cbFile.SelectedIndex = i;
                }
            }
            this.ckbDayUse.Checked = tk.GetKeyByValue("date_en", "=") == "1";
            // Only a full yyyyMMdd value is parsed. A new row has no dates, so the pickers keep
            // the values of the previously shown row.
            if (tk.GetKeyByValue("startdate", "=").Length == 8)
            {
                this.dtpStartDate.Value = DateTime.ParseExact(tk.GetKeyByValue("startdate", "="), "yyyyMMdd", null);
            }
            if (tk.GetKeyByValue("enddate", "=").Length == 8)
            {
                this.dtpEndDate.Value = DateTime.ParseExact(tk.GetKeyByValue("enddate", "="), "yyyyMMdd", null);
            }
            this.ckbHourUse.Checked = tk.GetKeyByValue("time_en", "=") == "1";
            // Times are stored as eight-character HH:mm:ss values and placed on today's date,
            // since only the time part of the picker is written back.
            if (tk.GetKeyByValue("starttime", "=").Length == 8)
            {
                this.dtpStartTime.Value = DateTime.Today.Add(TimeSpan.Parse(tk.GetKeyByValue("starttime", "=")));
            }
            if (tk.GetKeyByValue("endtime", "=").Length == 8)
            {
                this.dtpEndTime.Value = DateTime.Today.Add(TimeSpan.Parse(tk.GetKeyByValue("endtime", "=")));
            }
            this.ckbWeekUse.Checked = tk.GetKeyByValue("week_en", "=") == "1";
            string sWeekly = tk.GetKeyByValue("weekly", "=");
            for (int i = 0; i < 7; i++)
            {
                // A weekly string shorter than seven characters leaves the remaining days
                // unchecked.
                this.ckbWeek[i].Checked = (i < sWeekly.Length) && (sWeekly[i] == '1');
            }
            this.m_bLoading = false;
        }

        /// <summary>
        /// Every edit of the detail controls goes straight into the selected row.
        /// </summary>
        private void Schedule_Changed(object sender, EventArgs e)
        {
            if (this.m_bLoading || this.lvSchedule.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem oRow = this.lvSchedule.SelectedItems[0];
            // The id is read back from the old string, so editing never changes it. ShowRow then
            // refreshes the columns.
            oRow.Tag = this.MakeScheduleString(new CAttributeTokenizer((string) oRow.Tag, "&").GetKeyByValue("sche_id", "="));
            this.ShowRow(oRow);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The row is added before it is selected, so both calls return the same value, e.g.
            // sche_id=4 with the name Schedule4. The string holds only the id and name until a
            // detail control is edited, because loading runs with m_bLoading set.
            this.AddScheduleRow("sche_id=" + this.GetNextScheduleId() + "&sche_name=Schedule" + this.GetNextScheduleId());
            ListViewItem oRow = this.lvSchedule.Items[this.lvSchedule.Items.Count - 1];
            // Selecting the new row triggers lvSchedule_SelectedIndexChanged, which enables and
            // fills the detail box.
            oRow.Selected = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.lvSchedule.SelectedItems.Count > 0)
            {
                this.lvSchedule.Items.Remove(this.lvSchedule.SelectedItems[0]);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList arSchedule = new ArrayList();
                for (int i = 0; i < this.lvSchedule.Items.Count; i++)
                {
                    // Rows are checked in list order, and the first row without a file stops the
                    // save, leaving the dialog open and nothing written.
                    if (new CAttributeTokenizer((string) this.lvSchedule.Items[i].Tag, "&").GetKeyByValue("file_id", "=").Length == 0)
                    {
                        MessageBox.Show(this, "Select the file of schedule '" + this.lvSchedule.Items[i].Text + "'.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    arSchedule.Add(this.lvSchedule.Items[i].Tag);
                }

                Hashtable oAttributes = new Hashtable();
                // An empty list removes the attribute instead of writing no values.
                if (arSchedule.Count > 0)
                {
                    oAttributes.Add("mdatSchedule", new CAttribute("mdatSchedule", arSchedule, false));
                }
                else
                {
                    oAttributes.Add("mdatSchedule", new CAttribute("mdatSchedule", LdapModificationType.amtDelete));
                }
                ((DServer) this.m_oServerNode.DS).Ldap.setPropertyMultiValue(
                    Common.GetSearchBaseDnText("mdatTag=" + this.m_oItem.Id + "," + Common.PATH_MEDIA_ANNOUNCEMENT), oAttributes);
                // The owner row is updated only after the directory write succeeds; an exception
                // jumps to the catch and leaves the row unchanged.
                this.m_oItem.AnnoScheduleList = arSchedule;

                // Type 1 names the announcement (its id, column 0 of the owner's row).
                this.m_oProvider.SscpReqChangeMediaServiceNotify(1, this.m_oItem.Cells[0].Text, 0);

                // The dialog closes only when every step succeeded. On an exception the error is
                // shown, and the user can retry or cancel.
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
