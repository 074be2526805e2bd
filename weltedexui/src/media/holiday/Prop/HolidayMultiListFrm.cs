/*
 * Dialog that lists the given holiday dates in a three-column table (number, name, description)
 * and lets the user pick rows for a modify or delete action. The constructor builds the controls,
 * stores the dates and mode, and fills the table. OK closes with DialogResult.OK only when the
 * selection suits the mode; Cancel or Esc closes with Cancel. The caller reads the chosen rows
 * through MultiHolidayList afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pabo.Calendar;
using weltedex.comm;

namespace weltedex.ui.media.holiday.Prop
{
	public class HolidayMultiListFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Values for the nMode argument: MODE_MODIFY needs exactly one selected row, MODE_DELETE
        /// at least one. Any other value lets OK close without a check.
        /// </summary>
        public const int MODE_MODIFY = 0;
        public const int MODE_DELETE = 1;

        private System.ComponentModel.IContainer components = null;
        private int m_nMode = MODE_MODIFY;
        private weltedex.share.control.CTable tMultiHoliday;
        private XPTable.Models.ColumnModel cModelHoliday;
        private XPTable.Models.TextColumn textColumn1;
        private XPTable.Models.TextColumn textColumn2;
        private XPTable.Models.TableModel tModelHoliday;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private XPTable.Models.TextColumn textColumn3;

        /// <summary>
        /// Each entry must be a CalendarItem, because LoadHolidayItems casts it.
        /// </summary>
        private DateItem[] m_oDates;

		public HolidayMultiListFrm(DateItem[] oDates, int nMode)
		{
			InitializeComponent();

            m_oDates = oDates;
            m_nMode = nMode;

            // Must follow InitializeComponent, which creates the table the rows are added to.
            LoadHolidayItems();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder2 = new XPTable.Models.DataSourceColumnBinder();
            this.tMultiHoliday = new weltedex.share.control.CTable();
            this.cModelHoliday = new XPTable.Models.ColumnModel();
            this.textColumn3 = new XPTable.Models.TextColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.textColumn2 = new XPTable.Models.TextColumn();
            this.tModelHoliday = new XPTable.Models.TableModel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tMultiHoliday)).BeginInit();
            this.SuspendLayout();
            // 
            // tMultiHoliday
            // 
            this.tMultiHoliday.ColumnModel = this.cModelHoliday;
            this.tMultiHoliday.DataMember = null;
            this.tMultiHoliday.DataSourceColumnBinder = dataSourceColumnBinder2;
            this.tMultiHoliday.FullRowSelect = true;
            this.tMultiHoliday.Location = new System.Drawing.Point(23, 21);
            this.tMultiHoliday.MultiSelect = true;
            this.tMultiHoliday.Name = "tMultiHoliday";
            this.tMultiHoliday.Size = new System.Drawing.Size(345, 169);
            this.tMultiHoliday.TabIndex = 0;
            this.tMultiHoliday.TableModel = this.tModelHoliday;
            this.tMultiHoliday.Text = "cTable1";
            // 
            // cModelHoliday
            // 
            this.cModelHoliday.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn3,
            this.textColumn1,
            this.textColumn2});
            this.cModelHoliday.HeaderHeight = 18;
            // 
            // textColumn3
            // 
            this.textColumn3.Text = "No.";
            this.textColumn3.Width = 30;
            // 
            // textColumn1
            // 
            this.textColumn1.Text = "Name";
            this.textColumn1.Width = 150;
            // 
            // textColumn2
            // 
            this.textColumn2.Text = "Description";
            this.textColumn2.Width = 120;
            // 
            // tModelHoliday
            // 
            this.tModelHoliday.RowHeight = 18;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(114, 206);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(195, 206);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // HolidayMultiListFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(391, 241);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tMultiHoliday);
            this.Name = "HolidayMultiListFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Holiday";
            ((System.ComponentModel.ISupportInitialize)(this.tMultiHoliday)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Adds one row per date in array order; nCount equals i + 1, so numbering starts at 1. A
        /// DateItem that is not a CalendarItem throws InvalidCastException, and a null array throws
        /// before any row is added.
        /// </summary>
        private void LoadHolidayItems()
        {
            int nCount = 0;

            for (int i = 0; i < m_oDates.Length; i++)
            {
                ++nCount;

                CalendarItem oCalendar = (CalendarItem)m_oDates[i];

                XPTable.Models.Cell[] oCells = new XPTable.Models.Cell[3];

                XPTable.Models.CellStyle oStyle = new XPTable.Models.CellStyle();
                oStyle.Padding = new XPTable.Models.CellPadding(10, 0, 0, 0);

                oCells[0] = new XPTable.Models.Cell(nCount.ToString());

                // Dates whose Text equals Common.ANNIVERSARIE_HOLIDAY_STRING show their Alias as
                // the name instead.
                if (oCalendar.Text.CompareTo(Common.ANNIVERSARIE_HOLIDAY_STRING) == 0)
                {
                    //this text is annoversarie holiday
                    oCells[1] = new XPTable.Models.Cell(oCalendar.Alias);
                }
                else
                {
                    oCells[1] = new XPTable.Models.Cell(oCalendar.Text);
                }

                oCells[2] = new XPTable.Models.Cell(oCalendar.Description);

                RowItem oItem = new RowItem(oCells);
                // Each row keeps its CalendarItem so the caller can map selected rows back to
                // dates.
                oItem.HolidayCalendarItem = oCalendar;

                this.tMultiHoliday.TableModel.Rows.Add(oItem);
            }
        }

        /// <summary>
        /// Returns the table itself, not a copy, so the caller reads its SelectedItems directly.
        /// </summary>
        public XPTable.Models.Table MultiHolidayList
        {
            get { return tMultiHoliday; }
        }

        /// <summary>
        /// Keeps the dialog open with a message when the selection does not fit the mode; in modify
        /// mode, 0 and 2 selected rows show the same message.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (m_nMode == MODE_MODIFY)
            {
                if (this.tMultiHoliday.SelectedItems.Length == 0)
                {
                    MessageBox.Show(this, "Select one item for modification.",
                        "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else if(this.tMultiHoliday.SelectedItems.Length > 1)
                {
                    MessageBox.Show(this, "Select one item for modification.",
                        "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (m_nMode == MODE_DELETE)
            {
                if (this.tMultiHoliday.SelectedItems.Length == 0)
                {
                    MessageBox.Show(this, "Select items for delete.",
                        "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            // Reached only when the selection fits the mode, or when the mode matches neither
            // constant.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
