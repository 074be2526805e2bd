/*
 * Builds one table row per announcement entry of the owner's row, with every entry marked active
 * already checked. Loading and the check handler share the m_bIsChange flag, so checks set by code
 * are not handled as user clicks. OK closes the dialog only once some row is checked; the caller
 * then reads the table through GetAudioTable.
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
    using XPTable.Events;
    using XPTable.Models;

    /// <summary>
    /// Lets the user pick which recording of one announcement plays: a package version or a custom
    /// file, from the entries the announcement holds (mdatAnnouncement). Exactly one row can be
    /// checked; the active entry starts checked. The owner reads the table back after OK: cell 0
    /// checked, cell 2 "package" or "custom", cell 4 the version as the owner's column headers
    /// write it, cell 5 the display name.
    /// </summary>
    public class AudioFilePropertiesFrm : Form
    {
        private IContainer components = null;
        /// <summary>
        /// True while rows are loaded or checks are being reset, so tAudioList_CellCheckChanged
        /// ignores those changes.
        /// </summary>
        private bool m_bIsChange = false;
        /// <summary>
        /// The owner's row; only its AnnouncementList and its ID cell are read here.
        /// </summary>
        private RowItem m_oItem;
        private ColumnModel cModelAudio;
        private CheckBoxColumn checkBoxColumn1;
        private TextColumn textColumn1;
        private TextColumn textColumn2;
        private TextColumn textColumn3;
        private TextColumn textColumn4;
        private TextColumn textColumn5;
        private TableModel tModelAudio;
        private CTable tAudioList;
        private Button btnOk;
        private Button btnCancel;

        public AudioFilePropertiesFrm(AnnouncementSettingFrm oFrame, MenuNode oServerNode, RowItem oItem, string sLanguage, ArrayList arServer)
        {
            this.InitializeComponent();
            this.m_oItem = oItem;
            this.Text = "Announcement File [ID : " + oItem.Cells[0].Text + "]";
            this.LoadAudioList();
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
            this.cModelAudio = new ColumnModel();
            this.checkBoxColumn1 = new CheckBoxColumn();
            this.textColumn1 = new TextColumn();
            this.textColumn2 = new TextColumn();
            this.textColumn3 = new TextColumn();
            this.textColumn4 = new TextColumn();
            this.textColumn5 = new TextColumn();
            this.tModelAudio = new TableModel();
            this.tAudioList = new CTable();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.tAudioList.BeginInit();
            base.SuspendLayout();
            this.cModelAudio.Columns.AddRange(new Column[] { this.checkBoxColumn1, this.textColumn1, this.textColumn2, this.textColumn3, this.textColumn4, this.textColumn5 });
            this.cModelAudio.HeaderHeight = 0x12;
            this.checkBoxColumn1.Width = 30;
            this.textColumn1.Text = "ID";
            this.textColumn1.Width = 40;
            this.textColumn2.Text = "Type";
            this.textColumn2.Width = 60;
            this.textColumn3.Text = "File Name";
            this.textColumn3.Width = 150;
            this.textColumn4.Text = "Version";
            this.textColumn4.Width = 60;
            this.textColumn5.Text = "Display Name";
            this.textColumn5.Width = 120;
            this.tModelAudio.RowHeight = 0x12;
            this.tAudioList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tAudioList.ColumnModel = this.cModelAudio;
            this.tAudioList.FullRowSelect = true;
            this.tAudioList.GridLines = GridLines.Both;
            this.tAudioList.Location = new Point(8, 8);
            this.tAudioList.Name = "tAudioList";
            this.tAudioList.NoItemsText = "";
            this.tAudioList.Size = new Size(480, 200);
            this.tAudioList.TabIndex = 0;
            this.tAudioList.TableModel = this.tModelAudio;
            this.tAudioList.CellCheckChanged += new CellCheckBoxEventHandler(this.tAudioList_CellCheckChanged);
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(332, 216);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(413, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            base.AcceptButton = this.btnOk;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(496, 248);
            base.Controls.Add(this.tAudioList);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.btnCancel);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "AudioFilePropertiesFrm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Announcement File";
            this.tAudioList.EndInit();
            base.ResumeLayout(false);
        }

        public Table GetAudioTable()
        {
            return this.tAudioList;
        }

        /// <summary>
        /// One row per entry; original=1 is a package recording, anything else a custom file.
        /// </summary>
        private void LoadAudioList()
        {
            // Set so the initial checks taken from Active stay as loaded, instead of being reduced
            // to one by the check handler.
            this.m_bIsChange = true;
            for (int i = 0; i < this.m_oItem.AnnouncementList.Count; i++)
            {
                AnnouncementData oData = (AnnouncementData) this.m_oItem.AnnouncementList[i];
                // Only an Original of exactly "1" counts as a package, and the same exact match on
                // "1" marks an Active entry as checked.
                bool bPackage = oData.Original.CompareTo("1") == 0;
                RowItem row = new RowItem(new string[] { "", oData.ID, bPackage ? "package" : "custom", oData.FileName, FormatVersion(oData.Version), oData.DisplayName });
                row.Cells[0].Checked = oData.Active.CompareTo("1") == 0;
                this.tAudioList.TableModel.Rows.Add(row);
            }
            this.m_bIsChange = false;
        }

        /// <summary>
        /// The owner's version headers are the parsed number ("1.000" shows as "1").
        /// </summary>
        private static string FormatVersion(string sVersion)
        {
            double dVersion;
            if (double.TryParse(sVersion, out dVersion))
            {
                return dVersion.ToString();
            }
            // A version that does not parse as a number is shown as stored.
            return sVersion;
        }

        private void tAudioList_CellCheckChanged(object sender, CellCheckBoxEventArgs e)
        {
            // Setting Checked below raises this event again; the flag stops the nested calls.
            if (!this.m_bIsChange)
            {
                this.m_bIsChange = true;
                for (int i = 0; i < this.tAudioList.TableModel.Rows.Count; i++)
                {
                    // Only the row whose check changed stays checked. Unchecking the checked row
                    // also arrives here and checks it again, so once a row is chosen one always
                    // stays chosen.
                    this.tAudioList.TableModel.Rows[i].Cells[0].Checked = (i == e.Row);
                }
                this.m_bIsChange = false;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Any checked row is enough. With an empty table or no check, the message appears and
            // the dialog stays open.
            for (int i = 0; i < this.tAudioList.TableModel.Rows.Count; i++)
            {
                if (this.tAudioList.TableModel.Rows[i].Cells[0].Checked)
                {
                    base.DialogResult = DialogResult.OK;
                    base.Close();
                    return;
                }
            }
            MessageBox.Show(this, "Select the audio file.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
