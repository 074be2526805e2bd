/*
 * Lets the user pick which event hosts, categories and severities the event view shows, using
 * three checkbox lists on three tabs. The constructor builds the controls and then fills them.
 * getFilters replaces the placeholder rows with the two fixed tables and ticks each row from the
 * model's CategoryFilter and SeverityFilter at the same index. getEventSourceFilters lists the
 * hosts found in the main form's event document and ticks them from SourceFilter by ip text. Ok
 * copies every tick back into those same three model collections before closing. Cancel and Esc
 * close the dialog without touching the model.
 */
namespace weltedex.ui.events.prop
{
	using System;
	using System.Resources;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Xml;
	using weltedex.syslog;
	using weltedex.share.control;

	/// <summary>
	/// Modal filter dialog for the event view. It reads the view's category, severity and source
	/// filters on open and writes them back only when Ok is clicked.
	/// </summary>
	public class FilterFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader chCategory;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Its rows come from sCategory, not from the designer. getFilters clears the designer
		/// rows, so a row's position always equals its index in sCategory.
		/// </summary>
		private weltedex.share.control.CListView lvCategory;
		private weltedex.share.control.CListView lvSeverity;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpEventHost;
		private System.Windows.Forms.TabPage tpCategory;
		private System.Windows.Forms.TabPage tpSeverity;
		private System.Windows.Forms.ToolTip m_oToolTip;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each row is {category code, description}. A row's position is its index in
		/// CategoryFilter, so inserting or reordering rows moves which stored flag each row shows
		/// and saves. The 19 rows map to indices 0..18.
		/// </summary>
		private string[,] sCategory = 
			{
				{"sscp","sscp portocol level set"},
				{"ldap","cm ldap client level set"},
				{"medi","media service level set"},
				{"xapp","pbx application level set"},
				{"apsr","user agent server level set"},
				{"cctl","callcontrol core level set"},
				{"comn","common lib level set"},
				{"prot","protocol level set"},
				{"sdpm","sdp message level set"},
				{"srvc","add-on service level set"},
				{"test","test application level set"},
				{"tefr","test framework level set"},
				{"user","user framework level set"},
				{"util","utility level set"},
				{"xmlp","xml parser level set"},
				{"xivr","ivr scenario level set"},
				{"clog","calltrace and protocol packet level set"},
				{"pres","presence level set"},
			{"xcdr","CDR level set"}};
		/// <summary>
		/// Each row is {level name, description}. A row's position is its index in SeverityFilter.
		/// The 9 rows map to indices 0..8.
		/// </summary>
		private string[,] sSeverity = 
			{
				{"Fatal", "The presence of a condition that has either caused the system to become unstable or has crashed the system."},
				{"Error", "Error events are warnings of conditions that will affect the performance of the MX."},
				{"Warning", "Warning events provide information that can assist the administrator in identifying line conditions, system errors, or faults."},
				{"Informational", "Information events provide general resource and user status data."},
				{"Debug", "Debug events are generally used for system diagnostics and are not usually set for Syslog captures by administrators."},
				{"Trace-Informational", "set call log level to Trace-Informational"},
				{"Trace-Debug", "set call log level to Trace-Debug"},
				{"Fine", "set log level to Fine"},
			{"Finest", "set log level to Finest"}};

		/// <summary>
		/// The event model whose CategoryFilter and SeverityFilter are read on open and written on
		/// Ok. SourceFilter is also read on open, and on Ok it is updated or extended.
		/// </summary>
		private EventModel m_oFrame;
		/// <summary>
		/// Used only to reach the event panel's XML document, which lists the hosts shown on the
		/// Event Source tab.
		/// </summary>
		private MainFrm m_oMainFrm;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		/// <summary>
		/// Holds one row per host. The first column is the ip text, which doubles as the
		/// SourceFilter key, and the second column is the level text from CSyslog.
		/// </summary>
		private weltedex.share.control.CListView lvEventSource;

		/// <summary>
		/// Neither argument is checked. A null oFrame or oMainFrm makes getFilters or
		/// getEventSourceFilters throw while the dialog is being constructed.
		/// </summary>
		public FilterFrm(MainFrm oMainFrm, EventModel oFrame)
		{
			m_oFrame = null;
			m_oMainFrm = null;
			m_oToolTip = new ToolTip();
			m_oMainFrm = oMainFrm;
			m_oFrame = oFrame;
			// The list views must exist before they are filled, and m_oFrame and m_oMainFrm must
			// already be set because both loaders read from them.
			InitializeComponent();
			// The lists are loaded once, here, so later changes to the model or the event document
			// are not picked up while the dialog stays open.
			getFilters();
			getEventSourceFilters();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call. Finalizer cleanup skips the
			// managed components.
			if( disposing )
			{
				// InitializeComponent as shown never assigns components, so it stays null and this
				// check is what keeps the call from throwing.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs in both cases, so the base form always releases its own window resources.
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
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lvCategory = new weltedex.share.control.CListView();
			this.chCategory = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.lvSeverity = new weltedex.share.control.CListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpEventHost = new System.Windows.Forms.TabPage();
			this.lvEventSource = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.tpCategory = new System.Windows.Forms.TabPage();
			this.tpSeverity = new System.Windows.Forms.TabPage();
			this.tabControl1.SuspendLayout();
			this.tpEventHost.SuspendLayout();
			this.tpCategory.SuspendLayout();
			this.tpSeverity.SuspendLayout();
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
			this.lvCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.lvCategory.Location = new System.Drawing.Point(6, 6);
			this.lvCategory.MultiSelect = false;
			this.lvCategory.Name = "lvCategory";
			this.lvCategory.Size = new System.Drawing.Size(440, 347);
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
			this.lvSeverity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.lvSeverity.Location = new System.Drawing.Point(6, 6);
			this.lvSeverity.MultiSelect = false;
			this.lvSeverity.Name = "lvSeverity";
			this.lvSeverity.Size = new System.Drawing.Size(440, 348);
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
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.tpEventHost.Controls.Add(this.lvEventSource);
			this.tpEventHost.Location = new System.Drawing.Point(4, 22);
			this.tpEventHost.Name = "tpEventHost";
			this.tpEventHost.Padding = new System.Windows.Forms.Padding(3);
			this.tpEventHost.Size = new System.Drawing.Size(452, 360);
			this.tpEventHost.TabIndex = 0;
			this.tpEventHost.Text = "Event Source";
			this.tpEventHost.UseVisualStyleBackColor = true;
			// 
			// lvEventSource
			// 
			this.lvEventSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.lvEventSource.Location = new System.Drawing.Point(6, 6);
			this.lvEventSource.MultiSelect = false;
			this.lvEventSource.Name = "lvEventSource";
			this.lvEventSource.Size = new System.Drawing.Size(440, 347);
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
			this.tpCategory.Controls.Add(this.lvCategory);
			this.tpCategory.Location = new System.Drawing.Point(4, 22);
			this.tpCategory.Name = "tpCategory";
			this.tpCategory.Padding = new System.Windows.Forms.Padding(3);
			this.tpCategory.Size = new System.Drawing.Size(452, 360);
			this.tpCategory.TabIndex = 1;
			this.tpCategory.Text = "Category";
			this.tpCategory.UseVisualStyleBackColor = true;
			// 
			// tpSeverity
			// 
			this.tpSeverity.Controls.Add(this.lvSeverity);
			this.tpSeverity.Location = new System.Drawing.Point(4, 22);
			this.tpSeverity.Name = "tpSeverity";
			this.tpSeverity.Padding = new System.Windows.Forms.Padding(3);
			this.tpSeverity.Size = new System.Drawing.Size(452, 360);
			this.tpSeverity.TabIndex = 2;
			this.tpSeverity.Text = "Severity";
			this.tpSeverity.UseVisualStyleBackColor = true;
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
			this.tpCategory.ResumeLayout(false);
			this.tpSeverity.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Replaces the designer placeholder rows with the rows from sCategory and sSeverity, then
		/// ticks each row from the stored flag at the same index.
		/// </summary>
		private void getFilters()
		{
			int i;
			// A single array is reused for every row. ListViewItem takes the strings out of it
			// when it is constructed, so refilling it for the next row leaves earlier rows
			// unchanged.
			string[] sItem = new string[2];
			ListViewItem li;
			// Removes the ten designer placeholder rows. Without this, the category rows would
			// start at position 10 and the index-based ticking below would hit the wrong rows.
			this.lvCategory.Items.Clear();
			// Length of a 2-D array counts every cell, so Length/2 is the row count. For example,
			// 19 rows times 2 columns is 38, and 38/2 is 19.
			for(i=0;i<this.sCategory.Length/2;i++)
			{
				// Column 0 becomes the item text under "Category", and column 1 becomes the
				// subitem under "Description".
				sItem[0] = sCategory[i,0];
				sItem[1] = sCategory[i,1];
				li = new ListViewItem(sItem);
				this.lvCategory.Items.Add(li);
			}

			// Same pattern as above. sSeverity has 9 rows, so 18 cells divided by 2 gives 9
			// iterations, and the rows sit at positions 0..8.
			this.lvSeverity.Items.Clear();
			for(i=0;i<this.sSeverity.Length/2;i++)
			{
				sItem[0] = sSeverity[i,0];
				sItem[1] = sSeverity[i,1];
				li = new ListViewItem(sItem);
				this.lvSeverity.Items.Add(li);
			}

			// These fixed indices assume the list has exactly as many rows as sCategory. Adding a
			// row to the array needs a matching line here and in btnOk_Click.
			this.lvCategory.Items[0].Checked = this.m_oFrame.CategoryFilter[0];
			this.lvCategory.Items[1].Checked = this.m_oFrame.CategoryFilter[1];
			this.lvCategory.Items[2].Checked = this.m_oFrame.CategoryFilter[2];
			this.lvCategory.Items[3].Checked = this.m_oFrame.CategoryFilter[3];
			this.lvCategory.Items[4].Checked = this.m_oFrame.CategoryFilter[4];
			this.lvCategory.Items[5].Checked = this.m_oFrame.CategoryFilter[5];
			this.lvCategory.Items[6].Checked = this.m_oFrame.CategoryFilter[6];
			this.lvCategory.Items[7].Checked = this.m_oFrame.CategoryFilter[7];
			this.lvCategory.Items[8].Checked = this.m_oFrame.CategoryFilter[8];
			this.lvCategory.Items[9].Checked = this.m_oFrame.CategoryFilter[9];
			this.lvCategory.Items[10].Checked = this.m_oFrame.CategoryFilter[10];
			this.lvCategory.Items[11].Checked = this.m_oFrame.CategoryFilter[11];
			this.lvCategory.Items[12].Checked = this.m_oFrame.CategoryFilter[12];
			this.lvCategory.Items[13].Checked = this.m_oFrame.CategoryFilter[13];
			this.lvCategory.Items[14].Checked = this.m_oFrame.CategoryFilter[14];
			this.lvCategory.Items[15].Checked = this.m_oFrame.CategoryFilter[15];
			this.lvCategory.Items[16].Checked = this.m_oFrame.CategoryFilter[16];
			this.lvCategory.Items[17].Checked = this.m_oFrame.CategoryFilter[17];
			// Index 18 is the last one, so CategoryFilter must hold at least 19 entries or this
			// line throws before the dialog is shown.
			this.lvCategory.Items[18].Checked = this.m_oFrame.CategoryFilter[18];

			// SeverityFilter must hold at least 9 entries, matching the 9 rows built from
			// sSeverity.
			this.lvSeverity.Items[0].Checked = this.m_oFrame.SeverityFilter[0];
			this.lvSeverity.Items[1].Checked = this.m_oFrame.SeverityFilter[1];
			this.lvSeverity.Items[2].Checked = this.m_oFrame.SeverityFilter[2];
			this.lvSeverity.Items[3].Checked = this.m_oFrame.SeverityFilter[3];
			this.lvSeverity.Items[4].Checked = this.m_oFrame.SeverityFilter[4];
			this.lvSeverity.Items[5].Checked = this.m_oFrame.SeverityFilter[5];
			this.lvSeverity.Items[6].Checked = this.m_oFrame.SeverityFilter[6];
			this.lvSeverity.Items[7].Checked = this.m_oFrame.SeverityFilter[7];
			this.lvSeverity.Items[8].Checked = this.m_oFrame.SeverityFilter[8];
		}
		/// <summary>
		/// Lists one row per host from the event document. The document's first child holds one
		/// child per host, and each host carries an "ip" attribute.
		/// </summary>
		private void getEventSourceFilters()
		{
			// Clears the designer placeholder rows, so only hosts from the document are listed. An
			// empty document leaves this tab with no rows.
			this.lvEventSource.Items.Clear();
			// The document is fetched at the moment the dialog is built. It is read only, and
			// nothing in this form modifies it.
			XmlDocument doc = this.m_oMainFrm.getEventPanel().GetEventDocument();
			if(doc.HasChildNodes)
			{
				XmlNode node = doc.FirstChild;
				for(int i=0; i<node.ChildNodes.Count; i++)
				{
					XmlNode subNode = node.ChildNodes.Item(i);
					// Every host node needs an ip attribute. GetNamedItem returns null when the
					// attribute is absent, and reading Value below would then throw.
					XmlAttribute attribute = (XmlAttribute)subNode.Attributes.GetNamedItem("ip");
					// A host without an eventloglevel child is shown with level 0.
					int eventlogLevel = 0;
					if(subNode.HasChildNodes)
					{
						for(int j=0;j<subNode.ChildNodes.Count;j++)
						{
							XmlNode itemNode = subNode.ChildNodes[j];
							// Only the first eventloglevel child is used. Its text must be an
							// integer, because int.Parse throws otherwise.
							if(itemNode.Name.CompareTo("eventloglevel")==0)
							{
								eventlogLevel = int.Parse(itemNode.InnerText);
								break;
							}
						}
					}

					// A fresh array is made per row, unlike the shared one in getFilters. Either
					// approach works because ListViewItem takes the strings out of the array.
					string[] sItem = new string[2];
					sItem[0] = attribute.Value;
					// The number is turned into text only for display. For a host with no
					// eventloglevel child, the text is whatever GetEventLogLevelString returns for
					// 0.
					sItem[1] = CSyslog.GetEventLogLevelString(eventlogLevel);
					ListViewItem li = new ListViewItem(sItem);
					this.lvEventSource.Items.Add(li);
					// SourceFilter is keyed by the ip text, which is the same text btnOk_Click
					// uses as the key when saving.
					if(this.m_oFrame.SourceFilter.ContainsKey(attribute.Value))
					{
						// The cast assumes the stored value is a bool. That holds for every entry
						// written by btnOk_Click, which stores Checked.
						li.Checked = (bool)this.m_oFrame.SourceFilter[attribute.Value];
					}
					else
					{
						// A host with no stored choice is shown ticked, so new hosts are visible
						// by default.
						li.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// Writes every tick back to the event view. Host entries are updated or added, never
		/// removed, so hosts missing from the current document keep their old setting.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Every listed host row is written back. If two rows share the same ip, both are read
			// on open with the same tick, but on save the later row's tick wins.
			for(int i=0;i<this.lvEventSource.Items.Count;i++)
			{
				ListViewItem litem = this.lvEventSource.Items[i];
				// The key is the row's first column, which holds the ip value.
				if(this.m_oFrame.SourceFilter.ContainsKey(litem.Text))
				{
					this.m_oFrame.SourceFilter[litem.Text] = litem.Checked;
				}
				else
				{
					// Add runs only after ContainsKey returns false, so it never meets an existing
					// key, even when two rows share an ip.
					this.m_oFrame.SourceFilter.Add(litem.Text,litem.Checked);
				}
			}

			// Index i here must match row i in sCategory, mirroring getFilters.
			this.m_oFrame.CategoryFilter[0] = this.lvCategory.Items[0].Checked;
			this.m_oFrame.CategoryFilter[1] = this.lvCategory.Items[1].Checked;
			this.m_oFrame.CategoryFilter[2] = this.lvCategory.Items[2].Checked;
			this.m_oFrame.CategoryFilter[3] = this.lvCategory.Items[3].Checked;
			this.m_oFrame.CategoryFilter[4] = this.lvCategory.Items[4].Checked;
			this.m_oFrame.CategoryFilter[5] = this.lvCategory.Items[5].Checked;
			this.m_oFrame.CategoryFilter[6] = this.lvCategory.Items[6].Checked;
			this.m_oFrame.CategoryFilter[7] = this.lvCategory.Items[7].Checked;
			this.m_oFrame.CategoryFilter[8] = this.lvCategory.Items[8].Checked;
			this.m_oFrame.CategoryFilter[9] = this.lvCategory.Items[9].Checked;
			this.m_oFrame.CategoryFilter[10] = this.lvCategory.Items[10].Checked;
			this.m_oFrame.CategoryFilter[11] = this.lvCategory.Items[11].Checked;
			this.m_oFrame.CategoryFilter[12] = this.lvCategory.Items[12].Checked;
			this.m_oFrame.CategoryFilter[13] = this.lvCategory.Items[13].Checked;
			this.m_oFrame.CategoryFilter[14] = this.lvCategory.Items[14].Checked;
			this.m_oFrame.CategoryFilter[15] = this.lvCategory.Items[15].Checked;
			this.m_oFrame.CategoryFilter[16] = this.lvCategory.Items[16].Checked;
			this.m_oFrame.CategoryFilter[17] = this.lvCategory.Items[17].Checked;
			this.m_oFrame.CategoryFilter[18] = this.lvCategory.Items[18].Checked;

			// Severity flags are saved by row position 0..8, the same mapping getFilters used to
			// load them.
			this.m_oFrame.SeverityFilter[0] = this.lvSeverity.Items[0].Checked;
			this.m_oFrame.SeverityFilter[1] = this.lvSeverity.Items[1].Checked;
			this.m_oFrame.SeverityFilter[2] = this.lvSeverity.Items[2].Checked;
			this.m_oFrame.SeverityFilter[3] = this.lvSeverity.Items[3].Checked;
			this.m_oFrame.SeverityFilter[4] = this.lvSeverity.Items[4].Checked;
			this.m_oFrame.SeverityFilter[5] = this.lvSeverity.Items[5].Checked;
			this.m_oFrame.SeverityFilter[6] = this.lvSeverity.Items[6].Checked;
			this.m_oFrame.SeverityFilter[7] = this.lvSeverity.Items[7].Checked;
			this.m_oFrame.SeverityFilter[8] = this.lvSeverity.Items[8].Checked;
			// By the time the dialog closes, the changes are already in the model. btnOk has no
			// DialogResult of its own, so the result is set only by this Close call.
			this.Close();
		}

		/// <summary>
		/// Closes without writing anything, so the stored filters stay as they were. The button's
		/// DialogResult is Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The form's CancelButton points at this button, so pressing Esc also lands here.
			// Because btnCancel's DialogResult is Cancel, a modal dialog closes on this click even
			// without the Close call.
			this.Close();
		}

	}
}
