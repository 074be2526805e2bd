/*
 * Lists the day-template entries that a directory search finds under a given DN, showing a number,
 * name and description per row and keeping each entry's other attributes on a RowItem. The
 * constructor builds the controls, loads the rows and then strips the context menu from
 * monitor-level users. From that menu, add opens the single-day or repeat-rule editor under the
 * list DN, and Properties opens the editor that matches the selected row's stored type against
 * that entry's own DN. Delete removes the selected entries from the directory, drops the matching
 * rows and reloads the calendar form's day list. Refresh reruns the same load, and the editor
 * dialogs are handed this form so they can reach the table, the selected row and the calendar form
 * through its public members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.ui.media.holiday.Prop;
using weltedex.ldap;
using System.Diagnostics;
using XPTable.Editors;

namespace weltedex.ui.media.holiday
{
    /// <summary>
    /// Form listing the day templates found under one directory entry, each row carrying its parsed
    /// attributes and the source directory entry.
    /// </summary>
    public class HolidayListFrm : Form, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Values of the apatDtplType attribute; the Properties handler opens the single-day editor
        /// only for TYPE_HOLIDAY and the repeat-rule editor for any other value.
        /// </summary>
        public static int TYPE_HOLIDAY = 0;
        public static int TYPE_REPEAT_CONDITION = 1;


        #region Controls


        private XPTable.Models.TableModel tModelHoliday;
        private XPTable.Models.ColumnModel cModelHoliday;
        private XPTable.Models.TextColumn textColumn1;
        private XPTable.Models.TextColumn textColumn2;
        private XPTable.Models.TextColumn textColumn3;
        private ContextMenuStrip cmsHoliday;
        private ToolStripMenuItem miSetHoliday;
        private ToolStripMenuItem miRepeatCondition;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miRefresh;
        private weltedex.share.control.CTable tHoliday;

        #endregion



        private int m_nTag;
        /// <summary>
        /// Its DS, cast to DServer, supplies both the user level checked by levelControl and the
        /// directory connection used for search and delete. It is also handed to every editor
        /// dialog.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// Exposed through MaxId for callers; this form never changes it itself.
        /// </summary>
        private int m_nMaxId;
        /// <summary>
        /// Reloaded after a delete. If it is null, the reload throws after the directory entries
        /// are already gone, and the exception is only logged.
        /// </summary>
        private TemplateCalendarFrm m_oCalendarFrm;
        /// <summary>
        /// Search base for LoadHoliday and the parent DN given to the editors in add mode.
        /// </summary>
        private string m_sCurrentDn;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when called through Dispose(), not from the
			// finalizer path.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.cModelHoliday = new XPTable.Models.ColumnModel();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.textColumn2 = new XPTable.Models.TextColumn();
            this.textColumn3 = new XPTable.Models.TextColumn();
            this.cmsHoliday = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSetHoliday = new System.Windows.Forms.ToolStripMenuItem();
            this.miRepeatCondition = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tModelHoliday = new XPTable.Models.TableModel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tHoliday = new weltedex.share.control.CTable();
            this.cmsHoliday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tHoliday)).BeginInit();
            this.SuspendLayout();
            // 
            // cModelHoliday
            // 
            this.cModelHoliday.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn1,
            this.textColumn2,
            this.textColumn3});
            this.cModelHoliday.HeaderHeight = 18;
            // 
            // textColumn1
            // 
            this.textColumn1.Text = "No.";
            // 
            // textColumn2
            // 
            this.textColumn2.Text = "Name";
            this.textColumn2.Width = 120;
            // 
            // textColumn3
            // 
            this.textColumn3.Text = "Description";
            this.textColumn3.Width = 200;
            // 
            // cmsHoliday
            // 
            this.cmsHoliday.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.cmsHoliday.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSetHoliday,
            this.miRepeatCondition,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator1,
            this.propertiesToolStripMenuItem,
            this.miRefresh});
            this.cmsHoliday.Name = "cmsDirectory";
            this.cmsHoliday.Size = new System.Drawing.Size(199, 120);
            // 
            // miSetHoliday
            // 
            this.miSetHoliday.Name = "miSetHoliday";
            this.miSetHoliday.Size = new System.Drawing.Size(198, 22);
            this.miSetHoliday.Text = "Set Day Template";
            this.miSetHoliday.Click += new System.EventHandler(this.miSetHoliday_Click);
            // 
            // miRepeatCondition
            // 
            this.miRepeatCondition.Name = "miRepeatCondition";
            this.miRepeatCondition.Size = new System.Drawing.Size(198, 22);
            this.miRepeatCondition.Text = "Repeat Day Template";
            this.miRepeatCondition.Click += new System.EventHandler(this.miRepeatCondition_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // tModelHoliday
            // 
            this.tModelHoliday.RowHeight = 18;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(195, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(198, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tHoliday
            // 
            this.tHoliday.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.tHoliday.BorderColor = System.Drawing.Color.Black;
            this.tHoliday.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tHoliday.ColumnModel = this.cModelHoliday;
            this.tHoliday.ContextMenuStrip = this.cmsHoliday;
            this.tHoliday.CustomEditKey = System.Windows.Forms.Keys.D;
            this.tHoliday.DataMember = null;
            this.tHoliday.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tHoliday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tHoliday.EditStartAction = XPTable.Editors.EditStartAction.CustomKey;
            this.tHoliday.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tHoliday.FullRowSelect = true;
            this.tHoliday.GridLines = XPTable.Models.GridLines.Both;
            this.tHoliday.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tHoliday.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tHoliday.Location = new System.Drawing.Point(0, 0);
            this.tHoliday.MultiSelect = true;
            this.tHoliday.Name = "tHoliday";
            this.tHoliday.NoItemsText = "";
            this.tHoliday.SelectionBackColor = System.Drawing.Color.LightBlue;
            this.tHoliday.SelectionForeColor = System.Drawing.Color.Black;
            this.tHoliday.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.tHoliday.Size = new System.Drawing.Size(652, 326);
            this.tHoliday.TabIndex = 32;
            this.tHoliday.TableModel = this.tModelHoliday;
            this.tHoliday.UnfocusedBorderColor = System.Drawing.Color.Black;
            this.tHoliday.UnfocusedSelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            // 
            // HolidayListFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(652, 326);
            this.Controls.Add(this.tHoliday);
            this.Name = "HolidayListFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Day Template List";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HolidayListFrm_FormClosed);
            this.cmsHoliday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tHoliday)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        public HolidayListFrm(MenuNode oServerNode, TemplateCalendarFrm oCalendarFrm, String sCurrentDn)
		{
			// Must run before LoadHoliday, which clears and fills the table model created here.
			InitializeComponent();
            m_oServerNode = oServerNode;
            m_oCalendarFrm = oCalendarFrm;
            m_sCurrentDn = sCurrentDn;
            this.LoadHoliday();
            // Runs after the load, so monitor users still see the full list and lose only the
            // menu.
            levelControl();
		}

        /// <summary>
        /// Monitor-level users lose the whole context menu, so add, edit, delete and refresh are
        /// all unreachable for them.
        /// </summary>
        public void levelControl()
        {
            // The cast expects DS to be a DServer. Any other type throws InvalidCastException,
            // which nothing here catches, so construction fails.
            if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
            {
                tHoliday.ContextMenuStrip = null;
            }
        }
        /// <summary>
        /// The setter replaces the calendar form that deleteToolStripMenuItem_Click reloads, so a
        /// delete refreshes whichever form was set last.
        /// </summary>
        public TemplateCalendarFrm HolidayCalendar
        {
            get
            {
                return m_oCalendarFrm;
            }
            set
            {
                m_oCalendarFrm = value;
            }
        }

        public int MaxId
        {
            get
            {
                return m_nMaxId;
            }
            set
            {
                m_nMaxId = value;
            }
        }

        /// <summary>
        /// Throws if nothing is selected; callers must ensure at least one row is selected.
        /// </summary>
        public RowItem GetSelectItem()
        {
            // MultiSelect is on, so with several rows selected only the first item of the
            // selection collection is returned.
            return (RowItem)tHoliday.SelectedItems[0];
        }

        /// <summary>
        /// Hands out the table itself, so callers can read or add rows directly. Those rows are
        /// replaced on the next load.
        /// </summary>
        public weltedex.share.control.CTable GetControl()
        {
            return tHoliday;
        }

        /// <summary>
        /// Rebuilds the table from the directory search; rows are numbered 1, 2, 3 in search order
        /// and the numbers are not stored anywhere.
        /// </summary>
        private void LoadHoliday()
        {
            try
            {
                // The table is cleared before the search, so a failed search leaves an empty list
                // rather than the old rows.
                tHoliday.TableModel.Rows.Clear();
                int nRowCount = 0;
                // Finds every entry of the day-template object class at or below m_sCurrentDn.
                // Each result is cast to CLdapEntry below, so a result of another type throws
                // InvalidCastException and is reported by the generic handler.
                ArrayList arrDayList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=apocDayTemplate)", m_sCurrentDn);
                String sId = "";
                String sName = "";
                String sDescription = "";
                String sType = "";
                String sMonthly = "";
                String sWeekly = "";
                String sStartDate = "";
                String sEndDate = "";
                String sDuration = "";
                String sIsEndDate = "";
                String sIsSpecificDay = "";
                // Every attribute defaults to an empty string when absent, so a missing attribute
                // never carries over from the previous entry.
                for (int i = 0; i < arrDayList.Count; i++)
                {
                    nRowCount++;
                    sId = "";
                    sName = "";
                    sDescription = "";
                    sType = "";
                    sMonthly = "";
                    sWeekly = "";
                    sStartDate = "";
                    sEndDate = "";
                    sDuration="";
                    sIsEndDate = "";
                    sIsSpecificDay = "";
                    CLdapEntry oDayEntry = (CLdapEntry)arrDayList[i];
                    // Each attribute contributes its Value only when present. For example, an
                    // entry holding apatDtplName and apatDtplType "1" but no apatTag gives sId "",
                    // that name, and sType "1".
                    if (oDayEntry.Attributes.ContainsKey("apatTag"))
                    {
                        sId = ((CAttribute)oDayEntry.Attributes["apatTag"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplName"))
                    {
                        sName = ((CAttribute)oDayEntry.Attributes["apatDtplName"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("description"))
                    {
                        sDescription = ((CAttribute)oDayEntry.Attributes["description"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplType"))
                    {
                        sType = ((CAttribute)oDayEntry.Attributes["apatDtplType"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplMonthly"))
                    {
                        sMonthly = ((CAttribute)oDayEntry.Attributes["apatDtplMonthly"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplWeekly"))
                    {
                        sWeekly = ((CAttribute)oDayEntry.Attributes["apatDtplWeekly"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplSD"))
                    {
                        sStartDate = ((CAttribute)oDayEntry.Attributes["apatDtplSD"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplED"))
                    {
                        sEndDate = ((CAttribute)oDayEntry.Attributes["apatDtplED"]).Value;
                    }

                    if (oDayEntry.Attributes.ContainsKey("apatDtplIsED"))
                    {
                        sIsEndDate = ((CAttribute)oDayEntry.Attributes["apatDtplIsED"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplIsSpecific"))
                    {
                        sIsSpecificDay = ((CAttribute)oDayEntry.Attributes["apatDtplIsSpecific"]).Value;
                    }
                    if (oDayEntry.Attributes.ContainsKey("apatDtplDuration"))
                    {
                        sDuration = ((CAttribute)oDayEntry.Attributes["apatDtplDuration"]).Value;
                    }
                    // The entry itself travels with the row because modify and delete later need
                    // its DN.
                    ConfigHolidayItem(nRowCount, sId, sName, sDescription, sType, sMonthly, sWeekly, sStartDate, sEndDate, sDuration, sIsEndDate, sIsSpecificDay, oDayEntry);
                }
            }
            catch (NullReferenceException e)
            {
                // A null reference is only logged, with no message box, so the list may end up
                // partly filled without the user being told.
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            catch (Exception e)
            {
                // Rows added before the failure stay in the table, and the message shown is the
                // exception text.
                weltedex.debug.DebugView.Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Builds one row: the three visible cells are number, name and description; the rest lives
        /// only on the RowItem.
        /// </summary>
        public void ConfigHolidayItem(int nNum, String sId, String sName, String sDesc, String sType, String sMonthly, String sWeekly, String sStartDate, String sEndDate, String sDuration, String sIsEndDate, String sIsSpecificDay, CLdapEntry oDayEntry)
        {
            // Exactly three cells, one for each column of cModelHoliday: number, name and
            // description.
            XPTable.Models.Cell[] cellArray = new XPTable.Models.Cell[3];
            XPTable.Models.CellStyle myStyle = new XPTable.Models.CellStyle();
            myStyle.Padding = new XPTable.Models.CellPadding(10, 0, 0, 0);
            cellArray[0] = new XPTable.Models.Cell(nNum.ToString());
            cellArray[1] = new XPTable.Models.Cell(sName);
            cellArray[2] = new XPTable.Models.Cell(sDesc);

            // The RowItem is both the visible row and the holder of the hidden template data.
            RowItem rowMember = new RowItem(cellArray);
            // Taken from apatTag. Delete matches rows by this value, so rows whose tag was missing
            // all share the empty id.
            rowMember.Id = sId;
            // Empty numeric attributes leave the RowItem defaults in place; a non-numeric value
            // throws FormatException, which aborts the rest of the load and reaches the generic
            // handler.
            if (sType != "")
            {
                // For example, "1" parses to 1, which differs from TYPE_HOLIDAY, so Properties
                // opens the repeat-rule editor for that row.
                rowMember.HolidayType = int.Parse(sType);
            }
            rowMember.MonthlyString = sMonthly;
            rowMember.WeekString = sWeekly;
            rowMember.StartDate = sStartDate;
            rowMember.EndDate = sEndDate;
            if (sIsEndDate != "")
            {
                // The raw integer is stored as is, with no check on its range.
                rowMember.IsEndDate = int.Parse(sIsEndDate);
            }
            if (sIsSpecificDay != "")
            {
                rowMember.SpecifyDay = int.Parse(sIsSpecificDay);
            }
            rowMember.Duration = sDuration;
            // Properties and delete read the DN from this entry through getDn.
            rowMember.LdapEntry = oDayEntry;

            // Rows are appended, so the table order follows the order of the search results.
            this.tHoliday.TableModel.Rows.Add(rowMember);
        }
        private void miSetHoliday_Click(object sender, EventArgs e)
        {
            try
            {
                // Add mode gets no selected row and the list's own DN, so the new entry is created
                // under the listed directory entry.
                SetHolidayFrm uraEthod = new SetHolidayFrm(this, m_oServerNode, m_sCurrentDn, null, SetHolidayFrm.MODE_ADD);
                // ShowDialog blocks until the editor closes. This handler does not reload the list
                // afterwards, but the dialog receives this form.
                uraEthod.ShowDialog();
            }
            catch (NullReferenceException ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void miRepeatCondition_Click(object sender, EventArgs e)
        {
            try
            {
                // Works like the single-day add: it passes the list DN and no row, but opens the
                // repeat-rule editor.
                RepeatConditionFrm repeatConditionDlg = new RepeatConditionFrm(this, m_oServerNode, m_sCurrentDn, null, RepeatConditionFrm.MODE_ADD);
                repeatConditionDlg.ShowDialog();
            }
            catch (NullReferenceException ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected the handler does nothing and shows no message.
                if (tHoliday.TableModel.Table.SelectedItems.Length > 0)
                {
                    // When several rows are selected only the first is edited.
                    RowItem oSelectedItem = (RowItem)tHoliday.TableModel.Table.SelectedItems[0];
                    // Any type other than TYPE_HOLIDAY, including a row whose type attribute was
                    // missing, opens the repeat-rule editor.
                    if (oSelectedItem.HolidayType == TYPE_HOLIDAY)
                    {
                        // Modify mode passes the entry's own DN rather than the list DN so the
                        // editor works on that entry.
                        SetHolidayFrm uraEthod = new SetHolidayFrm(this, m_oServerNode, oSelectedItem.LdapEntry.getDn(), oSelectedItem,
                                                                   SetHolidayFrm.MODE_MODIFY);
                        uraEthod.ShowDialog();
                    }
                    else
                    {
                        // The row is handed to the editor along with the entry DN, so the editor
                        // sees the values parsed at load time rather than rereading them.
                        RepeatConditionFrm repeatConditionDlg = new RepeatConditionFrm(this, m_oServerNode, oSelectedItem.LdapEntry.getDn(), oSelectedItem,
                                                                                       RepeatConditionFrm.MODE_MODIFY);
                        repeatConditionDlg.ShowDialog();
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Directory deletes happen first and the ids are collected, then matching rows are
                // removed afterwards, so the selection is not changed while it is being walked.
                ArrayList arrTag = new ArrayList();
                if (tHoliday.TableModel.Table.SelectedItems.Length > 0)
                {
                    // Entries are deleted one at a time. If one delete throws, the earlier ones
                    // are already gone from the directory while no rows are removed and the
                    // calendar is not reloaded.
                    for (int i = 0; i < tHoliday.SelectedItems.Length; i++)
                    {
                        RowItem oSelectedItem = (RowItem)tHoliday.SelectedItems[i];
                        // The DN is traced before the delete call, so the last DN in the trace is
                        // the one that was attempted when a delete fails.
                        Trace.WriteLine("Holiday dn : " + oSelectedItem.LdapEntry.getDn());
                        ((DServer)m_oServerNode.DS).Ldap.deleteEntry(oSelectedItem.LdapEntry.getDn());
                        // Ids are collected only after their delete succeeded, so only rows for
                        // deleted entries are later taken off.
                        arrTag.Add(oSelectedItem.Id);


                    }
                    for (int i = 0; i < arrTag.Count; i++)
                    {
                        for (int j = 0; j < tHoliday.TableModel.Rows.Count; j++)
                        {
                            RowItem oItem = (RowItem)tHoliday.TableModel.Rows[j];
                            // Rows are matched by id, so every row sharing a deleted id is
                            // removed.
                            if (oItem.Id.CompareTo(arrTag[i].ToString()) == 0)
                            {
                                this.tHoliday.TableModel.Rows.Remove(oItem);
                            }
                        }
                    }
                    // The calendar form keeps its own day list and must be reloaded after deletion
                    // to drop the deleted templates.
                    m_oCalendarFrm.LoadDayList();
                    // One success message covers the whole batch, however many entries were
                    // deleted.
                    MessageBox.Show(this, "Delete holiday successed!", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (NullReferenceException ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException if two rows share the same id.
        /// </summary>
        private Hashtable GetHolidayHash()
        {
            Hashtable oHolidayHash = new Hashtable();
            for (int i = 0; i < this.tHoliday.TableModel.Rows.Count; i++)
            {
                RowItem oRowItem = (RowItem)this.tHoliday.TableModel.Rows[i];
                oHolidayHash.Add(oRowItem.Id, oRowItem.LdapString);
            }
            return oHolidayHash;
        }

        private void HolidayListFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Rebuilds everything from the directory, so the numbering restarts at 1 and any rows
            // callers added through GetControl are dropped.
            this.LoadHoliday();
        }
    }
}
