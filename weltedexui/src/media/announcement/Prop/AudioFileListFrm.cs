/*
 * Shows a modal list of audio files in a two-column table and lets the user check one of them. The
 * constructor fills the table from the passed ArrayList of AudioFile items, using each IsCheck
 * flag to set the check boxes. The check-changed handler keeps at most one row checked. Pressing
 * OK writes every row back into the given RowItem's CustomFileList, and closing records the
 * checked row's display name, which the caller reads through the AudioFile property.
 */
namespace weltedex.ui.media.announcement.Prop
{
    using weltedex.comm;
    using weltedex.share;
    using weltedex.share.control;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using XPTable.Editors;
    using XPTable.Events;
    using XPTable.Models;

    public class AudioFileListFrm : Form
    {
        private ColumnModel cModelFileList;
        private CheckBoxColumn checkBoxColumn1;
        private TextColumn textColumn1;
        private TableModel tModelFileList;
        private Panel panel1;
        private CTable tAudioList;
        private Panel panel5;
        private Label label7;
        private Panel panel2;
        private Button btnOk;
        private Button btnCancel;
        private IContainer components = null;
        /// <summary>
        /// Set to true in FormClosing when a checked row is found.
        /// </summary>
        private bool m_bChecked = false;
        private bool m_bIsRBTChange = false;
        private MenuNode m_oServerNode;
        private ArrayList m_oFileList;
        private string m_sCustomFile;
        /// <summary>
        /// Its CustomFileList is cleared and refilled from the table when OK is clicked.
        /// </summary>
        private RowItem m_oItem;

        /// <summary>
        /// InitializeComponent must run first, because LoadFileList adds rows through
        /// tAudioList.TableModel, which InitializeComponent creates and assigns.
        /// </summary>
        public AudioFileListFrm(MenuNode oServerNode, ArrayList oFileList, string sCustomFile, RowItem oItem)
        {
            this.InitializeComponent();
            this.m_oServerNode = oServerNode;
            this.m_oFileList = oFileList;
            this.m_sCustomFile = sCustomFile;
            this.m_oItem = oItem;
            this.LoadFileList();
        }

        private void AudioFileListFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, including Cancel, so m_sCustomFile takes the first checked
            // row's name even when the file list is not written back.
            for (int i = 0; i < this.tAudioList.TableModel.Rows.Count; i++)
            {
                // Every row is a RowItem because LoadFileList adds only RowItem objects, so the
                // cast holds for rows loaded here.
                RowItem item = (RowItem) this.tAudioList.TableModel.Rows[i];
                if (item.Cells[0].Checked)
                {
                    // Column 1 holds the display name, not the server file name, so the property
                    // returns the name the user saw.
                    this.m_sCustomFile = item.Cells[1].Text;
                    this.m_bChecked = true;
                    // Stop at the first checked row. If nothing is checked, the value passed to
                    // the constructor is kept.
                    return;
                }
            }
        }

        /// <summary>
        /// The click handler runs before the form closes on DialogResult.OK, so CustomFileList is
        /// rebuilt before FormClosing reads the table.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.SetFileList();
        }

        /// <summary>
        /// Disposes the designer components container, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is docked to the top and holds the title panel5 above the table, and panel2 fills
        /// the rest with the two buttons. AcceptButton and CancelButton let Enter and Escape act as
        /// OK and Cancel, and Enter also raises btnOk_Click.
        /// </summary>
        private void InitializeComponent()
        {
            DataSourceColumnBinder binder = new DataSourceColumnBinder();
            this.cModelFileList = new ColumnModel();
            this.checkBoxColumn1 = new CheckBoxColumn();
            this.textColumn1 = new TextColumn();
            this.tModelFileList = new TableModel();
            this.panel1 = new Panel();
            this.tAudioList = new CTable();
            this.panel5 = new Panel();
            this.label7 = new Label();
            this.panel2 = new Panel();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.panel1.SuspendLayout();
            this.tAudioList.BeginInit();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.cModelFileList.Columns.AddRange(new Column[] { this.checkBoxColumn1, this.textColumn1 });
            this.cModelFileList.HeaderHeight = 0x12;
            this.checkBoxColumn1.Width = 30;
            this.textColumn1.Text = "File Name";
            this.textColumn1.Width = 200;
            this.tModelFileList.RowHeight = 0x12;
            this.panel1.Controls.Add(this.tAudioList);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0xf7, 0xa5);
            this.panel1.TabIndex = 0;
            this.tAudioList.AlternatingRowColor = Color.WhiteSmoke;
            this.tAudioList.BorderStyle = BorderStyle.None;
            this.tAudioList.ColumnModel = this.cModelFileList;
            this.tAudioList.CustomEditKey = Keys.D;
            this.tAudioList.DataMember = null;
            this.tAudioList.DataSourceColumnBinder = binder;
            this.tAudioList.Dock = DockStyle.Fill;
            this.tAudioList.Font = new Font("굴림", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x81);
            this.tAudioList.FullRowSelect = true;
            this.tAudioList.GridLines = GridLines.Both;
            this.tAudioList.GridLineStyle = GridLineStyle.Dot;
            this.tAudioList.HeaderFont = new Font("굴림", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x81);
            this.tAudioList.Location = new Point(0, 0x17);
            this.tAudioList.Name = "tAudioList";
            this.tAudioList.NoItemsText = "";
            this.tAudioList.SelectionBackColor = Color.LightBlue;
            this.tAudioList.SelectionForeColor = Color.Black;
            this.tAudioList.SelectionStyle = SelectionStyle.Grid;
            this.tAudioList.Size = new Size(0xf7, 0x8e);
            this.tAudioList.TabIndex = 0x23;
            this.tAudioList.TableModel = this.tModelFileList;
            this.tAudioList.UnfocusedSelectionBackColor = Color.FromArgb(0xea, 0xea, 0xea);
            this.tAudioList.CellCheckChanged += new CellCheckBoxEventHandler(this.tAudioList_CellCheckChanged);
            this.tAudioList.CellMouseDown += new CellMouseEventHandler(this.tAudioList_CellMouseDown);
            this.panel5.BackColor = Color.DarkSlateBlue;
            this.panel5.BackgroundImage = Properties.Resources.PanelBackgroundImage;
            this.panel5.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel5.BorderStyle = BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.label7);
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Location = new Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(0xf7, 0x17);
            this.panel5.TabIndex = 0x22;
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("굴림", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x81);
            this.label7.ForeColor = Color.White;
            this.label7.Location = new Point(6, 4);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0xba, 0x11);
            this.label7.TabIndex = 0;
            this.label7.Text = "File List";
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0xa5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0xf7, 0x36);
            this.panel2.TabIndex = 1;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(130, 0x13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(0x31, 0x13);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            base.AcceptButton = this.btnOk;
            base.AutoScaleDimensions = new SizeF(7f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0xf7, 0xdb);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AudioFileListFrm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "File List";
            base.FormClosing += new FormClosingEventHandler(this.AudioFileListFrm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.tAudioList.EndInit();
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void LoadFileList()
        {
            // A null or empty list leaves the table with no rows.
            if ((this.m_oFileList != null) && (this.m_oFileList.Count > 0))
            {
                for (int i = 0; i < this.m_oFileList.Count; i++)
                {
                    AudioFile file = (AudioFile) this.m_oFileList[i];
                    // The first cell text is empty because column 0 is the check-box column, and
                    // the display name goes in column 1 to match the column model.
                    RowItem row = new RowItem(new string[] { "", file.DisplayName });
                    // The server file name is kept on the row, outside the cells, so SetFileList
                    // can write it back to FileName unchanged.
                    row.ServerFileName = file.FileName;
                    // Only the exact string "1" marks a file as checked. Any other value loads
                    // unchecked.
                    if (file.IsCheck.CompareTo("1") == 0)
                    {
                        row.Cells[0].Checked = true;
                    }
                    else
                    {
                        row.Cells[0].Checked = false;
                    }
                    this.tAudioList.TableModel.Rows.Add(row);
                }
            }
        }

        private void SetFileList()
        {
            // The item's list is replaced, not merged, so its order and contents match the table
            // rows exactly.
            this.m_oItem.CustomFileList.Clear();
            for (int i = 0; i < this.tAudioList.TableModel.Rows.Count; i++)
            {
                RowItem item = (RowItem) this.tAudioList.TableModel.Rows[i];
                AudioFile file = new AudioFile();
                file.FileName = item.ServerFileName;
                file.DisplayName = item.Cells[1].Text;
                if (item.Cells[0].Checked)
                {
                    file.IsCheck = "1";
                    // If several rows are checked, the last one wins here, but FormClosing then
                    // overwrites the value with the first checked row.
                    this.m_sCustomFile = file.DisplayName;
                }
                else
                {
                    file.IsCheck = "0";
                }
                this.m_oItem.CustomFileList.Add(file);
            }
        }

        private void tAudioList_CellCheckChanged(object sender, CellCheckBoxEventArgs e)
        {
            // Setting Checked below raises this event again, so the flag stops the nested calls
            // from redoing the work. It must be reset at the end, or later clicks are ignored.
            if (!this.m_bIsRBTChange)
            {
                this.m_bIsRBTChange = true;
                RowItem item = (RowItem) this.tAudioList.TableModel.Rows[e.Row];
                bool bChecked = false;
                // The clicked row's current state is read here, before the loop below clears every
                // row.
                if (item.Cells[0].Checked)
                {
                    bChecked = true;
                }
                else
                {
                    bChecked = false;
                }
                // Uncheck every row first, then recheck only the clicked row, so at most one row
                // stays checked.
                for (int i = 0; i < this.tAudioList.TableModel.Rows.Count; i++)
                {
                    RowItem item2 = (RowItem) this.tAudioList.TableModel.Rows[i];
                    item2.Cells[0].Checked = false;
                }
                // With more than one row, the clicked row always ends up checked, so the list acts
                // like a radio group. Only a single row can be left with nothing checked.
                if (this.tAudioList.TableModel.Rows.Count > 1)
                {
                    bChecked = true;
                }
                // Example with three rows: clicking row 2 clears all three rows, Count is 3 so
                // bChecked becomes true, and only row 2 ends up checked, even if the click had
                // just unchecked it. With one row, unchecking it leaves bChecked false.
                item.Cells[0].Checked = bChecked;
                this.m_bIsRBTChange = false;
            }
        }

        private void tAudioList_CellMouseDown(object sender, CellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Gives the display name of the chosen file, or the constructor's sCustomFile when no row
        /// was checked at close.
        /// </summary>
        public string AudioFile
        {
            get
            {
                return this.m_sCustomFile;
            }
        }
    }
}
