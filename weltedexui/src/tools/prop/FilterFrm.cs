/*
 * Lets the user choose which event hosts, categories and severities pass the filter held by an
 * EventModel. Construction stores the main form and the model, builds the designer controls, then
 * fills three checkbox lists. getFilters fills the category and severity lists from the two tables
 * and ticks them from CategoryFilter and SeverityFilter. getEventSourceFilters lists hosts from
 * the main form's event document and ticks them from SourceFilter. The model's three collections
 * are the shared state: they are read when the lists load and written back only by btnOk_Click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

using weltedex.syslog;
using weltedex.share.control;

namespace weltedex.ui.tools.prop
{
    /// <summary>
    /// Summary description for FilterFrm.
    /// </summary>
    public class FilterFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Row order is the filter index: row i is shown and saved as CategoryFilter[i], so
        /// reordering or inserting rows shifts which stored flag each category reads. Adding a row
        /// also needs matching index lines in getFilters and btnOk_Click.
        /// </summary>
        private string[,] sCategory =
        {
            { "sscp", "sscp portocol level set" },
            { "ldap", "cm ldap client level set" },
            { "medi", "media service level set" },
            { "xapp", "pbx application level set" },
            { "apsr", "user agent server level set" },
            { "cctl", "callcontrol core level set" },
            { "comn", "common lib level set" },
            { "prot", "protocol level set" },
            { "sdpm", "sdp message level set" },
            { "srvc", "add-on service level set" },
            { "test", "test application level set" },
            { "tefr", "test framework level set" },
            { "user", "user framework level set" },
            { "util", "utility level set" },
            { "xmlp", "xml parser level set" },
            { "xivr", "ivr scenario level set" }, 
            { "clog", "calltrace and protocol packet level set" },
            { "pres", "presence level set" },
            {"xcdr","CDR level set"}
        };

        /// <summary>
        /// Row i maps to SeverityFilter[i] in getFilters and btnOk_Click, so these 9 rows must stay
        /// in this order and must match the index lines there.
        /// </summary>
        private string[,] sSeverity =
         {
             { "Fatal", "The presence of a condition that has either caused the system to become unstable or has crashed the system." },
             { "Error", "Error events are warnings of conditions that will affect the performance of the MX." },
             { "Warning", "Warning events provide information that can assist the administrator in identifying line conditions, system errors, or faults." },
             { "Informational", "Information events provide general resource and user status data." },
             { "Debug", "Debug events are generally used for system diagnostics and are not usually set for Syslog captures by administrators." },
             { "Trace-Informational", "set call log level to Trace-Informational" },
             { "Trace-Debug", "set call log level to Trace-Debug" },
             { "Fine", "set log level to Fine" },
             { "Finest", "set log level to Finest" },

         };

        /// <summary>
        /// Supplies CategoryFilter and SeverityFilter, which are indexed by table row, and
        /// SourceFilter, which is keyed by host ip text. All three are read by the two loaders and
        /// written by btnOk_Click.
        /// </summary>
        private EventModel m_oFrame;
        /// <summary>
        /// Used only to reach the event panel's XML document, from which getEventSourceFilters
        /// builds the host rows.
        /// </summary>
        private MainFrm m_oMainFrm;
        private System.Windows.Forms.ToolTip m_oToolTip;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        
        /// <summary>
        /// Neither argument is checked. Both loaders dereference them during construction, so a
        /// null argument throws before the dialog can be shown.
        /// </summary>
        public FilterFrm(MainFrm oMainFrm, EventModel oFrame)
        {
            m_oFrame = null;
            m_oMainFrm = null;
            m_oToolTip = new System.Windows.Forms.ToolTip();
            
            m_oMainFrm = oMainFrm;
            m_oFrame = oFrame;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // These calls fill the list views that InitializeComponent creates, so they must run
            // after it. m_oFrame and m_oMainFrm are set above because both loaders read them.
            getFilters();
            getEventSourceFilters();
        }

      

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released when disposing. The base class handles the
            // window handle either way.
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("CCTL");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("TEST");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("XAPP");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("PROT");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("MSVC");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("SMSG");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("APSR");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("LDAP");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("ACCP");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("CONF");
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("CCTL");
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("TEST");
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("XAPP");
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("PROT");
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("MSVC");
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("SMSG");
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("APSR");
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("LDAP");
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("ACCP");
            System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem("CONF");
            System.Windows.Forms.ListViewItem listViewItem21 = new System.Windows.Forms.ListViewItem("CCTL");
            System.Windows.Forms.ListViewItem listViewItem22 = new System.Windows.Forms.ListViewItem("TEST");
            System.Windows.Forms.ListViewItem listViewItem23 = new System.Windows.Forms.ListViewItem("XAPP");
            System.Windows.Forms.ListViewItem listViewItem24 = new System.Windows.Forms.ListViewItem("PROT");
            System.Windows.Forms.ListViewItem listViewItem25 = new System.Windows.Forms.ListViewItem("MSVC");
            System.Windows.Forms.ListViewItem listViewItem26 = new System.Windows.Forms.ListViewItem("SMSG");
            System.Windows.Forms.ListViewItem listViewItem27 = new System.Windows.Forms.ListViewItem("APSR");
            System.Windows.Forms.ListViewItem listViewItem28 = new System.Windows.Forms.ListViewItem("LDAP");
            System.Windows.Forms.ListViewItem listViewItem29 = new System.Windows.Forms.ListViewItem("ACCP");
            System.Windows.Forms.ListViewItem listViewItem30 = new System.Windows.Forms.ListViewItem("CONF");
            this.chCategory = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lvCategory = new weltedex.share.control.CListView();
            this.lvSeverity = new weltedex.share.control.CListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpEventHost = new System.Windows.Forms.TabPage();
            this.kryptonHeader1 = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            this.lvEventSource = new weltedex.share.control.CListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.tpCategory = new System.Windows.Forms.TabPage();
            this.tpSeverity = new System.Windows.Forms.TabPage();
            this.kryptonHeader2 = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            this.kryptonHeader3 = new ComponentFactory.Krypton.Toolkit.KryptonHeader();
            this.tabControl1.SuspendLayout();
            this.tpEventHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader1)).BeginInit();
            this.tpCategory.SuspendLayout();
            this.tpSeverity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader3)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(318, 407);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(398, 407);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lvCategory
            // 
            this.lvCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvCategory.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvCategory.CheckBoxes = true;
            this.lvCategory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this.chCategory,
                                                                                         this.columnHeader3});
            this.lvCategory.GridLines = true;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            listViewItem9.StateImageIndex = 0;
            listViewItem10.StateImageIndex = 0;
            this.lvCategory.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                                                                                       listViewItem1,
                                                                                       listViewItem2,
                                                                                       listViewItem3,
                                                                                       listViewItem4,
                                                                                       listViewItem5,
                                                                                       listViewItem6,
                                                                                       listViewItem7,
                                                                                       listViewItem8,
                                                                                       listViewItem9,
                                                                                       listViewItem10});
            this.lvCategory.Location = new System.Drawing.Point(6, 29);
            this.lvCategory.MultiSelect = false;
            this.lvCategory.Name = "lvCategory";
            this.lvCategory.Size = new System.Drawing.Size(440, 325);
            this.lvCategory.TabIndex = 13;
            this.lvCategory.UseCompatibleStateImageBehavior = false;
            this.lvCategory.View = System.Windows.Forms.View.Details;
            // 
            // chCategory
            // 
            this.chCategory.Text = "Category";
            this.chCategory.Width = 151;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Description";
            this.columnHeader3.Width = 264;
            // 
            // lvSeverity
            // 
            this.lvSeverity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSeverity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvSeverity.CheckBoxes = true;
            this.lvSeverity.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this.columnHeader2,
                                                                                         this.columnHeader4});
            this.lvSeverity.GridLines = true;
            listViewItem11.StateImageIndex = 0;
            listViewItem12.StateImageIndex = 0;
            listViewItem13.StateImageIndex = 0;
            listViewItem14.StateImageIndex = 0;
            listViewItem15.StateImageIndex = 0;
            listViewItem16.StateImageIndex = 0;
            listViewItem17.StateImageIndex = 0;
            listViewItem18.StateImageIndex = 0;
            listViewItem19.StateImageIndex = 0;
            listViewItem20.StateImageIndex = 0;
            this.lvSeverity.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                                                                                       listViewItem11,
                                                                                       listViewItem12,
                                                                                       listViewItem13,
                                                                                       listViewItem14,
                                                                                       listViewItem15,
                                                                                       listViewItem16,
                                                                                       listViewItem17,
                                                                                       listViewItem18,
                                                                                       listViewItem19,
                                                                                       listViewItem20});
            this.lvSeverity.Location = new System.Drawing.Point(6, 29);
            this.lvSeverity.MultiSelect = false;
            this.lvSeverity.Name = "lvSeverity";
            this.lvSeverity.Size = new System.Drawing.Size(440, 326);
            this.lvSeverity.TabIndex = 14;
            this.lvSeverity.UseCompatibleStateImageBehavior = false;
            this.lvSeverity.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Severity";
            this.columnHeader2.Width = 151;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Description";
            this.columnHeader4.Width = 264;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpEventHost);
            this.tabControl1.Controls.Add(this.tpCategory);
            this.tabControl1.Controls.Add(this.tpSeverity);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(460, 386);
            this.tabControl1.TabIndex = 15;
            // 
            // tpEventHost
            // 
            this.tpEventHost.Controls.Add(this.kryptonHeader1);
            this.tpEventHost.Controls.Add(this.lvEventSource);
            this.tpEventHost.Location = new System.Drawing.Point(4, 21);
            this.tpEventHost.Name = "tpEventHost";
            this.tpEventHost.Padding = new System.Windows.Forms.Padding(3);
            this.tpEventHost.Size = new System.Drawing.Size(452, 361);
            this.tpEventHost.TabIndex = 0;
            this.tpEventHost.Text = "Event Source";
            this.tpEventHost.UseVisualStyleBackColor = true;
            // 
            // kryptonHeader1
            // 
            this.kryptonHeader1.AutoSize = false;
            this.kryptonHeader1.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeader1.Location = new System.Drawing.Point(6, 6);
            this.kryptonHeader1.Name = "kryptonHeader1";
            this.kryptonHeader1.Size = new System.Drawing.Size(440, 24);
            this.kryptonHeader1.TabIndex = 15;
            this.kryptonHeader1.Values.Description = "";
            this.kryptonHeader1.Values.Heading = "Event Source";
            // 
            // lvEventSource
            // 
            this.lvEventSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvEventSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvEventSource.CheckBoxes = true;
            this.lvEventSource.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                            this.columnHeader1,
                                                                                            this.columnHeader5});
            this.lvEventSource.GridLines = true;
            listViewItem21.StateImageIndex = 0;
            listViewItem22.StateImageIndex = 0;
            listViewItem23.StateImageIndex = 0;
            listViewItem24.StateImageIndex = 0;
            listViewItem25.StateImageIndex = 0;
            listViewItem26.StateImageIndex = 0;
            listViewItem27.StateImageIndex = 0;
            listViewItem28.StateImageIndex = 0;
            listViewItem29.StateImageIndex = 0;
            listViewItem30.StateImageIndex = 0;
            this.lvEventSource.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                                                                                          listViewItem21,
                                                                                          listViewItem22,
                                                                                          listViewItem23,
                                                                                          listViewItem24,
                                                                                          listViewItem25,
                                                                                          listViewItem26,
                                                                                          listViewItem27,
                                                                                          listViewItem28,
                                                                                          listViewItem29,
                                                                                          listViewItem30});
            this.lvEventSource.Location = new System.Drawing.Point(6, 29);
            this.lvEventSource.MultiSelect = false;
            this.lvEventSource.Name = "lvEventSource";
            this.lvEventSource.Size = new System.Drawing.Size(440, 325);
            this.lvEventSource.TabIndex = 14;
            this.lvEventSource.UseCompatibleStateImageBehavior = false;
            this.lvEventSource.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Host";
            this.columnHeader1.Width = 151;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Event Level";
            this.columnHeader5.Width = 264;
            // 
            // tpCategory
            // 
            this.tpCategory.Controls.Add(this.kryptonHeader2);
            this.tpCategory.Controls.Add(this.lvCategory);
            this.tpCategory.Location = new System.Drawing.Point(4, 21);
            this.tpCategory.Name = "tpCategory";
            this.tpCategory.Padding = new System.Windows.Forms.Padding(3);
            this.tpCategory.Size = new System.Drawing.Size(452, 361);
            this.tpCategory.TabIndex = 1;
            this.tpCategory.Text = "Category";
            this.tpCategory.UseVisualStyleBackColor = true;
            // 
            // tpSeverity
            // 
            this.tpSeverity.Controls.Add(this.kryptonHeader3);
            this.tpSeverity.Controls.Add(this.lvSeverity);
            this.tpSeverity.Location = new System.Drawing.Point(4, 21);
            this.tpSeverity.Name = "tpSeverity";
            this.tpSeverity.Padding = new System.Windows.Forms.Padding(3);
            this.tpSeverity.Size = new System.Drawing.Size(452, 361);
            this.tpSeverity.TabIndex = 2;
            this.tpSeverity.Text = "Severity";
            this.tpSeverity.UseVisualStyleBackColor = true;
            // 
            // kryptonHeader2
            // 
            this.kryptonHeader2.AutoSize = false;
            this.kryptonHeader2.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeader2.Location = new System.Drawing.Point(6, 6);
            this.kryptonHeader2.Name = "kryptonHeader2";
            this.kryptonHeader2.Size = new System.Drawing.Size(440, 24);
            this.kryptonHeader2.TabIndex = 16;
            this.kryptonHeader2.Values.Description = "";
            this.kryptonHeader2.Values.Heading = "Event Category";
            // 
            // kryptonHeader3
            // 
            this.kryptonHeader3.AutoSize = false;
            this.kryptonHeader3.HeaderStyle = ComponentFactory.Krypton.Toolkit.HeaderStyle.Secondary;
            this.kryptonHeader3.Location = new System.Drawing.Point(6, 6);
            this.kryptonHeader3.Name = "kryptonHeader3";
            this.kryptonHeader3.Size = new System.Drawing.Size(440, 24);
            this.kryptonHeader3.TabIndex = 16;
            this.kryptonHeader3.Values.Description = "";
            this.kryptonHeader3.Values.Heading = "Event Severity";
            // 
            // FilterFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(485, 438);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FilterFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Event Filter";
            this.tabControl1.ResumeLayout(false);
            this.tpEventHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader1)).EndInit();
            this.tpCategory.ResumeLayout(false);
            this.tpSeverity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeader3)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

       
        /// <summary>
        /// Rebuilds both static lists and then applies the stored ticks. Any ticks already in the
        /// lists are discarded, so running it again resets the user's unsaved edits to the values
        /// held in m_oFrame.
        /// </summary>
        private void getFilters ()
        {
            int i;
            
            // Clearing drops the placeholder rows added in InitializeComponent, so the list holds
            // exactly one item per sCategory row and item indexes match filter indexes.
            lvCategory.Items.Clear();

            // Length counts every cell of the two-column table, so halving it gives the row count,
            // e.g. 19 rows * 2 = 38, and 38 / 2 = 19.
            for (i = 0 ; i < sCategory.Length / 2 ; i++)
            {
                // The first string becomes the item's Text, shown under "Category", and the second
                // becomes a subitem, shown under "Description". For example, row 0 gives an item
                // with Text "sscp".
                String[] items = { sCategory[i, 0], sCategory[i, 1]};
                ListViewItem oItem = new ListViewItem(items);
                lvCategory.Items.Add(oItem);
            }

            lvSeverity.Items.Clear();
            
            // The same halving is applied to the severity table: 9 rows * 2 = 18 cells, and 18 / 2
            // = 9 items.
            for (i = 0 ; i < sSeverity.Length / 2 ; i++)
            {
                String[] items = { sSeverity[i, 0], sSeverity[i, 1]};
                ListViewItem oItem = new ListViewItem(items);
                lvSeverity.Items.Add(oItem);
            }


           // Indexes 0 to 18 assume lvCategory holds exactly 19 items and CategoryFilter has at
           // least 19 entries. Any other count throws here.
           lvCategory.Items[0].Checked = m_oFrame.CategoryFilter[0];
            lvCategory.Items[1].Checked = m_oFrame.CategoryFilter[1];
            lvCategory.Items[2].Checked = m_oFrame.CategoryFilter[2];
            lvCategory.Items[3].Checked = m_oFrame.CategoryFilter[3];
            lvCategory.Items[4].Checked = m_oFrame.CategoryFilter[4];
            lvCategory.Items[5].Checked = m_oFrame.CategoryFilter[5];
            lvCategory.Items[6].Checked = m_oFrame.CategoryFilter[6];
            lvCategory.Items[7].Checked = m_oFrame.CategoryFilter[7];
            lvCategory.Items[8].Checked = m_oFrame.CategoryFilter[8];
            lvCategory.Items[9].Checked = m_oFrame.CategoryFilter[9];
            lvCategory.Items[10].Checked = m_oFrame.CategoryFilter[10];
            lvCategory.Items[11].Checked = m_oFrame.CategoryFilter[11];
            lvCategory.Items[12].Checked = m_oFrame.CategoryFilter[12];
            lvCategory.Items[13].Checked = m_oFrame.CategoryFilter[13];
            lvCategory.Items[14].Checked = m_oFrame.CategoryFilter[14];
            lvCategory.Items[15].Checked = m_oFrame.CategoryFilter[15];
            lvCategory.Items[16].Checked = m_oFrame.CategoryFilter[16];
            lvCategory.Items[17].Checked = m_oFrame.CategoryFilter[17];
            lvCategory.Items[18].Checked = m_oFrame.CategoryFilter[18];

            // Indexes 0 to 8 assume the 9 rows of sSeverity and at least 9 entries in
            // SeverityFilter.
            lvSeverity.Items[0].Checked = m_oFrame.SeverityFilter[0];
            lvSeverity.Items[1].Checked = m_oFrame.SeverityFilter[1];
            lvSeverity.Items[2].Checked = m_oFrame.SeverityFilter[2];
            lvSeverity.Items[3].Checked = m_oFrame.SeverityFilter[3];
            lvSeverity.Items[4].Checked = m_oFrame.SeverityFilter[4];
            lvSeverity.Items[5].Checked = m_oFrame.SeverityFilter[5];
            lvSeverity.Items[6].Checked = m_oFrame.SeverityFilter[6];
            lvSeverity.Items[7].Checked = m_oFrame.SeverityFilter[7];
            lvSeverity.Items[8].Checked = m_oFrame.SeverityFilter[8];

        }

        /// <summary>
        /// Lists one row per child of the document's first node, taking the host address from its
        /// "ip" attribute and its level from the first "eventloglevel" child.
        /// </summary>
        private void getEventSourceFilters()
        {
            // Removes the ten placeholder rows from InitializeComponent, so only hosts read from
            // the document appear. Each remaining row is one host node.
            lvEventSource.Items.Clear();
            XmlDocument oEventInfoXMLDoc = m_oMainFrm.getEventPanel().GetEventDocument();

            // An empty document leaves the host list empty. The saved source filters then stay as
            // they were when Ok is pressed.
            if (oEventInfoXMLDoc.HasChildNodes)
            {
                // Only the document's first child is walked, so the host nodes must be direct
                // children of that single top node. Deeper nesting is not searched.
                XmlNode chassisset = oEventInfoXMLDoc.FirstChild;
                for (int i = 0; i < chassisset.ChildNodes.Count; i++)
                {
                    // Every child of the top node is treated as a host, whatever its element name.
                    // Nothing filters children by name here.
                    XmlNode eventhost = chassisset.ChildNodes.Item(i);
                    // A host node without an "ip" attribute gives null here, and ipaddr.Value
                    // below then throws.
                    XmlAttribute ipaddr = (XmlAttribute)eventhost.Attributes.GetNamedItem("ip");

                    // A host with no "eventloglevel" child is shown with level 0.
                    int nLevel = 0;
                    if (eventhost.HasChildNodes)
                    {
                        
                        
                        for (int j = 0; j < eventhost.ChildNodes.Count; j++)
                        {
                            XmlNode xmlnode = eventhost.ChildNodes[j];
                           
                            // The comparison is case-sensitive, so a child named "EventLogLevel"
                            // does not match and the host keeps level 0.
                            if (xmlnode.Name.CompareTo("eventloglevel") == 0)
                            {
                                // Only the first "eventloglevel" child is used. Text that is not
                                // an integer makes int.Parse throw and stops the dialog from
                                // loading.
                                nLevel = int.Parse(xmlnode.InnerText);
                                break;
                            }
                        }
                    }
                    
                    // The ip value becomes the row's Text, which btnOk_Click uses as the
                    // SourceFilter key. The level column shows only the text
                    // CSyslog.GetEventLogLevelString returns; the number itself is not kept on the
                    // row.
                    String[] items = { ipaddr.Value, CSyslog.GetEventLogLevelString(nLevel)};
                    ListViewItem oEventHostItem = new ListViewItem(items);
                    lvEventSource.Items.Add(oEventHostItem);

                    // A host not yet in SourceFilter is shown ticked, so a newly listed host
                    // passes the filter until it is unticked and saved.
                    if (m_oFrame.SourceFilter.ContainsKey(ipaddr.Value))
                    {
                        // The stored entry is cast to bool. btnOk_Click only ever stores the bool
                        // Checked state, so entries written by this dialog cast cleanly.
                        oEventHostItem.Checked = (bool)m_oFrame.SourceFilter[ipaddr.Value];
                    }
                    else
                    {
                        oEventHostItem.Checked = true;
                    }

                }
            }
        }
        
        /// <summary>
        /// Filters are written back only here. Cancel closes without touching m_oFrame, so unsaved
        /// ticks are lost.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // If the document lists the same ip twice, the first row adds the key and the second
            // row finds it and overwrites it. The later row's tick is therefore the one saved,
            // e.g. ticked then unticked saves false.
            for (int i = 0; i < lvEventSource.Items.Count; i++)
            {
                ListViewItem oEventHostItem = lvEventSource.Items[i];
                // The key is the item's first column, the "ip" value, so it matches the key read
                // in getEventSourceFilters. Hosts that are no longer listed keep their old
                // entries.
                if (m_oFrame.SourceFilter.ContainsKey(oEventHostItem.Text))
                {
                    m_oFrame.SourceFilter[oEventHostItem.Text] = oEventHostItem.Checked;
                }
                else
                {
                    // This adds a host seen for the first time, so it keeps its ticked state the
                    // next time the dialog opens.
                    m_oFrame.SourceFilter.Add(oEventHostItem.Text, oEventHostItem.Checked);
                }
            }

            // This writes back by the same fixed indexes used in getFilters. The two blocks must
            // change together with sCategory.
            m_oFrame.CategoryFilter[0] = lvCategory.Items[0].Checked;
            m_oFrame.CategoryFilter[1] = lvCategory.Items[1].Checked;
            m_oFrame.CategoryFilter[2] = lvCategory.Items[2].Checked;
            m_oFrame.CategoryFilter[3] = lvCategory.Items[3].Checked;
            m_oFrame.CategoryFilter[4] = lvCategory.Items[4].Checked;
            m_oFrame.CategoryFilter[5] = lvCategory.Items[5].Checked;
            m_oFrame.CategoryFilter[6] = lvCategory.Items[6].Checked;
            m_oFrame.CategoryFilter[7] = lvCategory.Items[7].Checked;
            m_oFrame.CategoryFilter[8] = lvCategory.Items[8].Checked;
            m_oFrame.CategoryFilter[9] = lvCategory.Items[9].Checked;
            m_oFrame.CategoryFilter[10] = lvCategory.Items[10].Checked;
            m_oFrame.CategoryFilter[11] = lvCategory.Items[11].Checked;
            m_oFrame.CategoryFilter[12] = lvCategory.Items[12].Checked;
            m_oFrame.CategoryFilter[13] = lvCategory.Items[13].Checked;
            m_oFrame.CategoryFilter[14] = lvCategory.Items[14].Checked;
            m_oFrame.CategoryFilter[15] = lvCategory.Items[15].Checked;
            m_oFrame.CategoryFilter[16] = lvCategory.Items[16].Checked;
            m_oFrame.CategoryFilter[17] = lvCategory.Items[17].Checked;
            m_oFrame.CategoryFilter[18] = lvCategory.Items[18].Checked;

            // Mirrors the severity read in getFilters. Index i is row i of sSeverity.
            m_oFrame.SeverityFilter[0] = lvSeverity.Items[0].Checked;
            m_oFrame.SeverityFilter[1] = lvSeverity.Items[1].Checked;
            m_oFrame.SeverityFilter[2] = lvSeverity.Items[2].Checked;
            m_oFrame.SeverityFilter[3] = lvSeverity.Items[3].Checked;
            m_oFrame.SeverityFilter[4] = lvSeverity.Items[4].Checked;
            m_oFrame.SeverityFilter[5] = lvSeverity.Items[5].Checked;
            m_oFrame.SeverityFilter[6] = lvSeverity.Items[6].Checked;
            m_oFrame.SeverityFilter[7] = lvSeverity.Items[7].Checked;
            m_oFrame.SeverityFilter[8] = lvSeverity.Items[8].Checked;

            // The form is closed directly, and no DialogResult is set on the Ok button.
            Close();
        }

        /// <summary>
        /// Because the form's CancelButton is this button, pressing Escape also runs this handler.
        /// Because AcceptButton is btnOk, pressing Enter runs btnOk_Click instead.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private System.Windows.Forms.ColumnHeader chCategory;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// After getFilters, item i of lvCategory pairs with CategoryFilter[i]. Item i of
        /// lvSeverity pairs with SeverityFilter[i].
        /// </summary>
        private weltedex.share.control.CListView lvCategory;
        private weltedex.share.control.CListView lvSeverity;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpEventHost;
        private System.Windows.Forms.TabPage tpCategory;
        private System.Windows.Forms.TabPage tpSeverity;
        private ComponentFactory.Krypton.Toolkit.KryptonHeader kryptonHeader1;
        /// <summary>
        /// Each row's Text is a host ip taken from the event document. The checked state of that
        /// row is what btnOk_Click saves under that ip in SourceFilter.
        /// </summary>
        private weltedex.share.control.CListView lvEventSource;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private ComponentFactory.Krypton.Toolkit.KryptonHeader kryptonHeader2;
        private ComponentFactory.Krypton.Toolkit.KryptonHeader kryptonHeader3;
        private System.Windows.Forms.Button btnCancel;
    }
}
