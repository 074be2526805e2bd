/*
 * Edits the call-history filters of a CallHistoryFrm in a modal dialog. The constructor copies the
 * history view's date range and its eight filter lists into the pickers and the list view. It also
 * loads call-pattern names from the server's directory. Each Add, Delete or Clear changes the list
 * rows and the history view's m_AlPattern together. On Ok the history view's filters are reset and
 * rebuilt from the rows, a kind-coded string is kept for KindFilter, and the dialog closes with
 * DialogResult.OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.tools;
using weltedex.share.control;

namespace weltedex.ui.tools.prop
{
	/// <summary>
	/// Summary description for CallFilterFrm.
	/// </summary>
	public class CallFilterFrm : Form
	{
	    /// <summary>
	    /// These values match the ListObject ids given to the type combo in SetDisplayFilterData,
	    /// from 0 for Phone Number to 7 for Call Pattern. The kind numbers written in btnOk_Click
	    /// and setFilterKind are each one higher.
	    /// </summary>
	    public const int FILTER_PHONE = 0;
		public const int FILTER_IP    = 1;
		public const int FILTER_MAC   = 2;
		public const int FILTER_USER_NAME    = 3;
		public const int FILTER_CALL_ID    = 4;
		public const int FILTER_CALL_STATE = 5;
		public const int FILTER_DURATION = 6;
		public const int FILTER_CALL_PATTERN = 7;
		
		private System.Windows.Forms.Label m_lbEndDateTime;
		private weltedex.share.control.CDateTimePicker m_oEndDateTime;
		private System.Windows.Forms.Label m_lbStartDateTime;
		private weltedex.share.control.CDateTimePicker m_oStartDateTime;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;

		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CComboBox m_cbCallingSearchType;
		/// <summary>
		/// Stays empty until Ok passes validation. It then holds "kind:value" pairs joined by "|",
		/// for example "1:100$|7:30" for a calling-only phone row and a 30 duration row.
		/// </summary>
		private string m_skindFilterValue;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Button bar;
		private System.Windows.Forms.Button m_btnAdd;
		private System.Windows.Forms.Button m_btnDelete;
		private weltedex.share.control.CListView m_lvFilters;
		private System.Windows.Forms.Button m_btnClear;
		private System.Windows.Forms.Label lbCallState;
		private weltedex.share.control.CComboBox m_cbCallState;
		private System.Windows.Forms.Label lbDuration;
		private weltedex.share.control.CComboBox m_cbDuration;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CComboBox m_cbCallPatternType;
		private System.Windows.Forms.CheckedListBox checkboxList;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lbCalledVal;
		private System.Windows.Forms.Label lbCallingVal;
		private weltedex.share.control.CTextBox m_tbCalledSearchValue;
		private weltedex.share.control.CTextBox m_tbCallingSearchValue;

		/// <summary>
		/// The owning history view, read for the initial range and filter lists and written by Add,
		/// Delete, Clear and Ok. The constructor dereferences it, so it must not be null.
		/// </summary>
		CallHistoryFrm m_oframe = null;
		/// <summary>
		/// Its Text supplies the window-title suffix, and its DS is cast to DServer to reach the
		/// directory for call-pattern lookups.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both fields are set before SetDisplayFilterData runs, because that method reads m_oframe
		/// and searches the directory through m_oServerNode. The picker formats are set after
		/// InitializeComponent because the pickers are created there.
		/// </summary>
		public CallFilterFrm(CallHistoryFrm frame, weltedex.share.MenuNode oServerNode)
		{
			m_oframe = frame;	
			m_oServerNode = oServerNode;
			m_skindFilterValue = "";
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_oStartDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			m_oEndDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			SetDisplayFilterData();
			// The server node text must contain "("; LastIndexOf returns -1 otherwise and
			// Substring throws.
			this.Text = this.Text+ " - " +  this.m_oServerNode.Text.Substring(0,this.m_oServerNode.Text.LastIndexOf('('));
			if(m_oframe.isRemoteCm()){
				// Call State is not offered in the type list for a remote server, so its combo
				// stays disabled too.
				this.m_cbCallState.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose (disposing true). The
			// base call always runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Returns the kind-coded filter string built by the last successful Ok, or an empty string
		/// if Ok never succeeded.
		/// </summary>
		public string KindFilter
		{
			get 
			{
				return m_skindFilterValue;
			}
		}

		/// <summary>
		/// Builds and places the controls and wires the handlers for both combos, the four buttons
		/// and Load. The call-state and duration combos start disabled, and
		/// m_cbCallingSearchType_SelectedIndexChanged turns them on per type.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lbEndDateTime = new System.Windows.Forms.Label();
			this.m_oEndDateTime = new weltedex.share.control.CDateTimePicker();
			this.m_lbStartDateTime = new System.Windows.Forms.Label();
			this.m_oStartDateTime = new weltedex.share.control.CDateTimePicker();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.lbCalledVal = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_tbCalledSearchValue = new weltedex.share.control.CTextBox();
			this.m_cbCallingSearchType = new weltedex.share.control.CComboBox();
			this.m_lvFilters = new weltedex.share.control.CListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.bar = new System.Windows.Forms.Button();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.m_btnClear = new System.Windows.Forms.Button();
			this.lbCallState = new System.Windows.Forms.Label();
			this.m_cbCallState = new weltedex.share.control.CComboBox();
			this.lbDuration = new System.Windows.Forms.Label();
			this.m_cbDuration = new weltedex.share.control.CComboBox();
			this.m_cbCallPatternType = new weltedex.share.control.CComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkboxList = new System.Windows.Forms.CheckedListBox();
			this.label8 = new System.Windows.Forms.Label();
			this.m_tbCallingSearchValue = new weltedex.share.control.CTextBox();
			this.lbCallingVal = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_lbEndDateTime
			// 
			this.m_lbEndDateTime.Location = new System.Drawing.Point(20, 52);
			this.m_lbEndDateTime.Name = "m_lbEndDateTime";
			this.m_lbEndDateTime.Size = new System.Drawing.Size(72, 24);
			this.m_lbEndDateTime.TabIndex = 19;
			this.m_lbEndDateTime.Text = "End Time";
			// 
			// m_oEndDateTime
			// 
			this.m_oEndDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.m_oEndDateTime.Location = new System.Drawing.Point(108, 48);
			this.m_oEndDateTime.Name = "m_oEndDateTime";
			this.m_oEndDateTime.Size = new System.Drawing.Size(244, 21);
			this.m_oEndDateTime.TabIndex = 21;
			// 
			// m_lbStartDateTime
			// 
			this.m_lbStartDateTime.Location = new System.Drawing.Point(20, 20);
			this.m_lbStartDateTime.Name = "m_lbStartDateTime";
			this.m_lbStartDateTime.Size = new System.Drawing.Size(72, 24);
			this.m_lbStartDateTime.TabIndex = 18;
			this.m_lbStartDateTime.Text = "Start Time";
			// 
			// m_oStartDateTime
			// 
			this.m_oStartDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.m_oStartDateTime.Location = new System.Drawing.Point(108, 16);
			this.m_oStartDateTime.Name = "m_oStartDateTime";
			this.m_oStartDateTime.Size = new System.Drawing.Size(244, 21);
			this.m_oStartDateTime.TabIndex = 20;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(186, 503);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 23;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(106, 503);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 22;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lbCalledVal
			// 
			this.lbCalledVal.Location = new System.Drawing.Point(10, 343);
			this.lbCalledVal.Name = "lbCalledVal";
			this.lbCalledVal.Size = new System.Drawing.Size(80, 16);
			this.lbCalledVal.TabIndex = 25;
			this.lbCalledVal.Text = "Called Value";
			this.lbCalledVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(17, 286);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.TabIndex = 24;
			this.label1.Text = "Type";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_tbCalledSearchValue
			// 
			this.m_tbCalledSearchValue.Location = new System.Drawing.Point(98, 341);
			this.m_tbCalledSearchValue.Name = "m_tbCalledSearchValue";
			this.m_tbCalledSearchValue.Size = new System.Drawing.Size(112, 21);
			this.m_tbCalledSearchValue.TabIndex = 23;
			this.m_tbCalledSearchValue.Text = "";
			// 
			// m_cbCallingSearchType
			// 
			this.m_cbCallingSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbCallingSearchType.Location = new System.Drawing.Point(98, 286);
			this.m_cbCallingSearchType.Name = "m_cbCallingSearchType";
			this.m_cbCallingSearchType.Size = new System.Drawing.Size(112, 20);
			this.m_cbCallingSearchType.TabIndex = 22;
			this.m_cbCallingSearchType.SelectedIndexChanged += new System.EventHandler(this.m_cbCallingSearchType_SelectedIndexChanged);
			// 
			// m_lvFilters
			// 
			this.m_lvFilters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_lvFilters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader5,
																						  this.columnHeader6});
			this.m_lvFilters.FullRowSelect = true;
			this.m_lvFilters.GridLines = true;
			this.m_lvFilters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_lvFilters.Location = new System.Drawing.Point(16, 80);
			this.m_lvFilters.MultiSelect = false;
			this.m_lvFilters.Name = "m_lvFilters";
			this.m_lvFilters.Size = new System.Drawing.Size(336, 192);
			this.m_lvFilters.TabIndex = 26;
			this.m_lvFilters.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Type";
			this.columnHeader5.Width = 151;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Value";
			this.columnHeader6.Width = 159;
			// 
			// bar
			// 
			this.bar.Enabled = false;
			this.bar.Location = new System.Drawing.Point(16, 488);
			this.bar.Name = "bar";
			this.bar.Size = new System.Drawing.Size(336, 4);
			this.bar.TabIndex = 32;
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Location = new System.Drawing.Point(138, 456);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(75, 24);
			this.m_btnDelete.TabIndex = 33;
			this.m_btnDelete.Text = "Delete";
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// m_btnAdd
			// 
			this.m_btnAdd.Location = new System.Drawing.Point(58, 456);
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.TabIndex = 34;
			this.m_btnAdd.Text = "Add";
			this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
			// 
			// m_btnClear
			// 
			this.m_btnClear.Location = new System.Drawing.Point(218, 456);
			this.m_btnClear.Name = "m_btnClear";
			this.m_btnClear.TabIndex = 35;
			this.m_btnClear.Text = "Clear";
			this.m_btnClear.Click += new System.EventHandler(this.m_btnClear_Click);
			// 
			// lbCallState
			// 
			this.lbCallState.Location = new System.Drawing.Point(20, 371);
			this.lbCallState.Name = "lbCallState";
			this.lbCallState.Size = new System.Drawing.Size(60, 16);
			this.lbCallState.TabIndex = 36;
			this.lbCallState.Text = "Call State";
			this.lbCallState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_cbCallState
			// 
			this.m_cbCallState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbCallState.Enabled = false;
			this.m_cbCallState.Location = new System.Drawing.Point(98, 369);
			this.m_cbCallState.Name = "m_cbCallState";
			this.m_cbCallState.Size = new System.Drawing.Size(112, 20);
			this.m_cbCallState.TabIndex = 37;
			// 
			// lbDuration
			// 
			this.lbDuration.Location = new System.Drawing.Point(19, 398);
			this.lbDuration.Name = "lbDuration";
			this.lbDuration.Size = new System.Drawing.Size(60, 16);
			this.lbDuration.TabIndex = 38;
			this.lbDuration.Text = "Duration";
			this.lbDuration.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_cbDuration
			// 
			this.m_cbDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbDuration.Enabled = false;
			this.m_cbDuration.Location = new System.Drawing.Point(98, 396);
			this.m_cbDuration.Name = "m_cbDuration";
			this.m_cbDuration.Size = new System.Drawing.Size(112, 20);
			this.m_cbDuration.TabIndex = 39;
			// 
			// m_cbCallPatternType
			// 
			this.m_cbCallPatternType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cbCallPatternType.Location = new System.Drawing.Point(99, 423);
			this.m_cbCallPatternType.Name = "m_cbCallPatternType";
			this.m_cbCallPatternType.Size = new System.Drawing.Size(112, 20);
			this.m_cbCallPatternType.TabIndex = 41;
			this.m_cbCallPatternType.SelectedIndexChanged += new System.EventHandler(this.m_cbCallPatternType_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(9, 426);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 16);
			this.label2.TabIndex = 40;
			this.label2.Text = "Call Pattern";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// checkboxList
			// 
			this.checkboxList.CheckOnClick = true;
			this.checkboxList.Location = new System.Drawing.Point(224, 304);
			this.checkboxList.Name = "checkboxList";
			this.checkboxList.Size = new System.Drawing.Size(128, 132);
			this.checkboxList.TabIndex = 42;
			// 
			// label8
			// 
			this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(224, 288);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(128, 16);
			this.label8.TabIndex = 43;
			this.label8.Text = "Call Patterns";
			// 
			// m_tbCallingSearchValue
			// 
			this.m_tbCallingSearchValue.Location = new System.Drawing.Point(98, 313);
			this.m_tbCallingSearchValue.Name = "m_tbCallingSearchValue";
			this.m_tbCallingSearchValue.Size = new System.Drawing.Size(112, 21);
			this.m_tbCallingSearchValue.TabIndex = 44;
			this.m_tbCallingSearchValue.Text = "";
			// 
			// lbCallingVal
			// 
			this.lbCallingVal.Location = new System.Drawing.Point(9, 315);
			this.lbCallingVal.Name = "lbCallingVal";
			this.lbCallingVal.Size = new System.Drawing.Size(80, 16);
			this.lbCallingVal.TabIndex = 45;
			this.lbCallingVal.Text = "Calling Value";
			this.lbCallingVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CallFilterFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(370, 536);
			this.Controls.Add(this.m_tbCallingSearchValue);
			this.Controls.Add(this.lbCallingVal);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.checkboxList);
			this.Controls.Add(this.m_cbCallPatternType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_cbDuration);
			this.Controls.Add(this.lbDuration);
			this.Controls.Add(this.m_cbCallState);
			this.Controls.Add(this.lbCallState);
			this.Controls.Add(this.m_btnClear);
			this.Controls.Add(this.m_btnAdd);
			this.Controls.Add(this.m_btnDelete);
			this.Controls.Add(this.bar);
			this.Controls.Add(this.m_lvFilters);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.m_lbEndDateTime);
			this.Controls.Add(this.m_oEndDateTime);
			this.Controls.Add(this.m_lbStartDateTime);
			this.Controls.Add(this.m_oStartDateTime);
			this.Controls.Add(this.m_tbCalledSearchValue);
			this.Controls.Add(this.lbCalledVal);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_cbCallingSearchType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CallFilterFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Call History Filter ";
			this.Load += new System.EventHandler(this.CallFilterFrm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs once from the constructor. It fills the pickers, the three choice combos and the
		/// pattern-name combo, then lists the stored filters grouped by type in a fixed order. Each
		/// stored value is cast to string, so a non-string element throws here.
		/// </summary>
		private void SetDisplayFilterData()
		{       
			m_oStartDateTime.Value = m_oframe.StartTime;
			m_oEndDateTime.Value = m_oframe.EndTime;

			// Each item pairs a display text with a fixed id. The combo text becomes the list
			// row's type column, so it must equal the strings tested in btnOk_Click and
			// setFilterKind.
			m_cbCallingSearchType.Items.Add(new ListObject(0,"Phone Number"));
			m_cbCallingSearchType.Items.Add(new ListObject(1,"IP Address"));
			// Mac Address and Call State are left out for a remote server; ids keep their numbers,
			// so handlers test GetId(), not the combo index.
			if (!m_oframe.isRemoteCm()){
				m_cbCallingSearchType.Items.Add(new ListObject(2,"Mac Address"));
			}
			m_cbCallingSearchType.Items.Add(new ListObject(3,"User Name"));
			m_cbCallingSearchType.Items.Add(new ListObject(4,"Call Id"));
			if (!m_oframe.isRemoteCm()){
				m_cbCallingSearchType.Items.Add(new ListObject(5,"Call State"));
			}
			m_cbCallingSearchType.Items.Add(new ListObject(6,"Duration"));
			m_cbCallingSearchType.Items.Add(new ListObject(7,"Call Pattern"));

			m_cbCallState.Items.Add("Initiated");
			m_cbCallState.Items.Add("Proceed");
			m_cbCallState.Items.Add("Alerting");
			m_cbCallState.Items.Add("Established");
			m_cbCallState.Items.Add("Failed");
			m_cbCallState.Items.Add("Disconnected");
			m_cbCallState.Items.Add("Held");
			m_cbCallState.Items.Add("Parking");
			m_cbCallState.Items.Add("Waiting");

			// Durations are kept as text and go into the filter string exactly as shown here.
			m_cbDuration.Items.Add("10");
			m_cbDuration.Items.Add("20");
			m_cbDuration.Items.Add("30");
			m_cbDuration.Items.Add("60");
			m_cbDuration.Items.Add("120");

			// Fills m_cbCallPatternType, which getPatternValue later scans to split "name-pattern"
			// rows on Ok.
			getCnCPatternFilter();

			// The one array is reused for every row; this works because the ListViewItem
			// constructor reads the strings into its own subitems.
			string[] items = new string[2];
			//Initial Type Item
			ArrayList arrayList = m_oframe.PhoneAddressFilter;
			// Restored rows carry the stored text as-is (for example "calling-100"), so
			// btnOk_Click parses them the same way as rows made by Add.
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "Phone Number";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}

			arrayList = m_oframe.IPAddressFilter;
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "IP Address";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}
			
			arrayList = m_oframe.MacAddressFilter;
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "Mac Address";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}

			arrayList = m_oframe.UserNameFilter;
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "User Name";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}

			arrayList = m_oframe.CallIdFilter;
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "Call Id";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}

			arrayList = m_oframe.CallStateFilter;
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "Call State";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}

			arrayList = m_oframe.CallDurationFilter;
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "Duration";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}

			arrayList = m_oframe.CallPattenFilter;
			for (int i = 0; i < arrayList.Count; i++)
			{
				items[0] = "Call Pattern";
				items[1] = (string)arrayList[i];
				m_lvFilters.Items.Add(new ListViewItem(items));
			}

			// Setting the index raises SelectedIndexChanged, which sets the initial enable state
			// of the value boxes.
			m_cbCallingSearchType.SelectedIndex = 0;
		}

		/// <summary>
		/// Fills the pattern-name combo with the cn of each call-pattern directory entry; entries
		/// without cn are skipped. A directory error is logged and shown, and the combo stays
		/// empty.
		/// </summary>
		private void getCnCPatternFilter(){
			// Any failure in the search or in the casts ends the loop. Names added before the
			// failure stay in the combo.
			try{
				// Searches for entries of objectClass apocCPattern under Common.PATH_CALL_PATTERN.
				// The result is expected to hold CLdapEntry objects.
				ArrayList arrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
					"(objectClass=apocCPattern)",Common.PATH_CALL_PATTERN);

				for(int i=0;i<arrayList.Count;i++)
				{
					CLdapEntry entry = (CLdapEntry)arrayList[i];
				
					string value = "";
				
					if(entry.Attributes.ContainsKey("cn"))
					{
						value = ((CAttribute)entry.Attributes["cn"]).Value;
						m_cbCallPatternType.Items.Add(value);
					}
				}
			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.StackTrace);
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Lists every apatCPattern value of the entry whose cn matches, checked by default. An
		/// entry lacking cn or apatCPattern throws and is reported through the catch.
		/// </summary>
		private void getPatternCPatternFilter(object strCn){
			
			// Runs the same directory search again on every pattern-name selection and filters the
			// entries locally by cn.
			try{
				ArrayList arrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(
					"(objectClass=apocCPattern)", Common.PATH_CALL_PATTERN);
				for(int i=0;i<arrayList.Count;i++)
				{
					CLdapEntry entry = (CLdapEntry)arrayList[i];
				
					string value = "";
				
					// Compares each entry's cn with the selected name; several entries with the
					// same cn all add their values.
					if(((CAttribute)entry.Attributes["cn"]).Value.Equals(strCn))
					{
						// getValues returns every value of the multi-valued attribute, and each
						// value becomes one checkbox.
						ArrayList val = ((CAttribute)entry.Attributes["apatCPattern"]).getValues();
						for(int v=0;v<val.Count;v++)
						{
							value = val[v].ToString();  
							// Inserting at Count appends, so Count-1 is the index of the item just
							// added.
							checkboxList.Items.Insert(checkboxList.Items.Count, value);
							checkboxList.SetItemCheckState(checkboxList.Items.Count-1, CheckState.Checked);
						}
					}
				}
			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.StackTrace);
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Called by btnOk_Click before any state in the history view is changed, so a rejected
		/// range leaves the earlier filters untouched.
		/// </summary>
		private bool IsValidate()
		{
			// Only start after end is rejected; equal times pass.
			if(m_oStartDateTime.Value > m_oEndDateTime.Value)
			{
				MessageBox.Show(this,"Start Time is later than End Time","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			} 

			return true;
		}

		/// <summary>
		/// Rebuilds all filters from the list rows. For each row it derives a "$"-coded value, a
		/// kind number and the AddFilter argument, then stores the summary text, the kind string
		/// and the duration flag on the history view.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(IsValidate() == true)
			{
				// InitFilter runs first so the filters rebuilt below replace, rather than add to,
				// the ones from a previous confirm.
				m_oframe.InitFilter();
				m_oframe.SetDateTimeFilter(m_oStartDateTime.Value,m_oEndDateTime.Value);
				// isChanged tells the history view whether the user touched either picker,
				// separate from the range values just set.
				if(m_oStartDateTime.isChanged() || m_oEndDateTime.isChanged()){
					m_oframe.setDateTimeFilterChanged(true);
					weltedex.debug.DebugView.Debug.println("[debug] datetime changed..");
				} else {
					m_oframe.setDateTimeFilterChanged(false);
					weltedex.debug.DebugView.Debug.println("[debug] datetime no changed..");
				}
				string text = "";
				string val = "";
				int kind = 0;
        // Collects "kind:val" per row for KindFilter, joined by "|" with no leading separator.
        System.Text.StringBuilder strFilter = new System.Text.StringBuilder();
				System.Text.StringBuilder strFilterTmp = new System.Text.StringBuilder();

				// Human-readable summary for the history view, rows joined by " || " with no
				// separator after the last.
				m_oframe.m_Filters = new System.Text.StringBuilder();
				for(int i=0;i<m_lvFilters.Items.Count;i++)
				{	
					// The row's type text decides the kind below, and its value column is parsed
					// into val.
					text = m_lvFilters.Items[i].Text;
					// A value holding "&" is a calling+called pair from Add, e.g.
					// "calling-100&called-200".
					string[] callingVal = m_lvFilters.Items[i].SubItems[1].Text.Split('&');
					// Split on "-" catches single-side values ("calling-100") and call-pattern
					// values ("name-pattern"), which hold no "&".
					string[] callingVal1 = m_lvFilters.Items[i].SubItems[1].Text.Split(new char[]{'-'}, 2);

					if (i == m_lvFilters.Items.Count-1) 
					{
						m_oframe.m_Filters.Append(text+":"+m_lvFilters.Items[i].SubItems[1].Text);
					} 
					else 
					{
						m_oframe.m_Filters.Append(text+":"+m_lvFilters.Items[i].SubItems[1].Text +" || ");
					}

					System.Text.StringBuilder sb = new System.Text.StringBuilder();					
					// Pair rows are checked first. A Call Pattern value whose name or pattern
					// holds "&" would also be taken as a pair here.
					if(callingVal.Length > 1) 
					{
						string[] temp = callingVal[0].Split('-');
						string[] temp1 = callingVal[1].Split('-');
						
						// Pair form becomes "calling$called": "calling-100&called-200" gives
						// "100$200". Each half must contain "-" or temp[1] throws.
						val = temp[1] + "$" + temp1[1];
					} 
					else 
					{
						if(callingVal1.Length >1){
							if(callingVal1[0].Equals("calling")){
								// A trailing "$" marks a calling-only value, a leading "$" a
								// called-only one, so "calling-100" gives "100$" and "called-200"
								// gives "$200".
								val = callingVal1[1]+ "$" ;
							} else if(callingVal1[0].Equals("called")){
								val = "$"+callingVal1[1] ;
							} else {
								// Call-pattern rows land here as "name-pattern"; the listed pattern
								// name marks where the pattern begins. Call Id rows keep their
								// whole value.
								val = text.Equals("Call Pattern") ? getPatternValue(m_lvFilters.Items[i].SubItems[1].Text) : m_lvFilters.Items[i].SubItems[1].Text;
							}
						} else {
							// Rows with no "-", such as Call State or Duration values, are used
							// unchanged.
							val = m_lvFilters.Items[i].SubItems[1].Text;
						}
					}
				
					if (strFilterTmp.Length > 0)
						strFilterTmp.Append(" | ");		
					strFilterTmp.Append(text.ToString() + ":" + val);

					// Kind numbers here are the FILTER_ constants plus one and must match
					// setFilterKind; a text matching none keeps the kind of the previous row.
					if(text.CompareTo("Phone Number") == 0){
						kind = 1;
					}else if(text.CompareTo("IP Address") == 0){
						kind = 2;
					}else if(text.CompareTo("Mac Address") == 0){
						kind = 3;
					}else if(text.CompareTo("User Name") == 0){
						kind = 4;
					}else if(text.CompareTo("Call Id") == 0){
						kind = 5;
					}else if(text.CompareTo("Call State") == 0){
						kind = 6;
						// Call-state codes follow the item order added to m_cbCallState in
						// SetDisplayFilterData; reordering that list without this mapping sends
						// wrong codes.
						if(val.Equals("Initiated")){
							val = "0";
						} else if(val.Equals("Proceed")){
							val = "1";
						} else if(val.Equals("Alerting")){
							val = "2";
						} else if(val.Equals("Established")){
							val = "3";
						} else if(val.Equals("Failed")){
							val = "4";
						} else if(val.Equals("Disconnected")){
							val = "5";
						} else if(val.Equals("Held")){
							val = "6";
						} else if(val.Equals("Parking")){
							val ="7";
						} else if(val.Equals("Waiting")){
							val = "8";
						}
					}else if(text.CompareTo("Duration") == 0){
						kind = 7;
					}else if(text.CompareTo("Call Pattern") == 0){
						kind = 8;
					}

					// Two rows, a Phone Number pair "calling-100&called-200" and a Duration "30",
					// give "1:100$200|7:30".
					if(strFilter.Length > 0)
						strFilter.Append("|");
					strFilter.Append(kind.ToString()+":"+val);	
					// Pair and dashed rows pass the raw list text to AddFilter, not the "$" form;
					// only plain rows pass val, which for Call State is already the numeric code.
					if(callingVal.Length > 1) 
					{
							m_oframe.AddFilter(kind, m_lvFilters.Items[i].SubItems[1].Text);			
					} 
					else 
					{
						if(callingVal1.Length >1){
							m_oframe.AddFilter(kind, m_lvFilters.Items[i].SubItems[1].Text);		
						}else{
							m_oframe.AddFilter(kind, val);			
						}
					}
				}
				// Read by callers through KindFilter after the dialog returns OK.
				m_skindFilterValue = strFilter.ToString();
				
				// Holds "Duration" if any row is a duration filter, otherwise stays empty.
				m_oframe.m_searchTypeDuration = "";
				// Scans every row. Any number of Duration rows gives the same result as one.
				for(int k=0;k<m_lvFilters.Items.Count;k++)
				{
					string strkey = m_lvFilters.Items[k].Text;
					if(strkey.Equals("Duration")){
						m_oframe.m_searchTypeDuration = strkey;
					}
				}

				// The dialog closes with DialogResult.OK only on this path. A rejected range
				// returns before any state is changed and keeps the dialog open.
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{		
			// Cancel returns No here, although the button's designer DialogResult is Cancel.
			this.DialogResult = DialogResult.No;
			Close();
		}
		/// <summary>
		/// Uses the same text-to-kind mapping as btnOk_Click. A text matching no case leaves nKind
		/// as it was.
		/// </summary>
		private void setFilterKind(CFilterInfo oFilter, string strKindText)
		{
			if (strKindText.Equals("Phone Number")) {
				oFilter.nKind = 1;
			} else if (strKindText.Equals("IP Address")) {
				oFilter.nKind = 2;
			} else if (strKindText.Equals("Mac Address")) {
				oFilter.nKind = 3;
			} else if (strKindText.Equals("User Name")) {
				oFilter.nKind = 4;
			} else if (strKindText.Equals("Call Id")) {
				oFilter.nKind = 5;
			} else if (strKindText.Equals("Call State")) {
				oFilter.nKind = 6;
			} else if (strKindText.Equals("Duration")) {
				oFilter.nKind = 7;
			}  else if (strKindText.Equals("Call Pattern")) {
				oFilter.nKind = 8;
			}
		}

		/// <summary>
		/// Picks the longest listed pattern name that prefixes the text, so a name that itself
		/// contains "-" splits correctly. With names "a" and "a-b", the text "a-b-9" matches both
		/// "a-" and "a-b-", and the longer one gives "9".
		/// </summary>
		private string getPatternValue(string strText)
		{
			string strBest = null;
			foreach(object o in m_cbCallPatternType.Items){
				string strName = o.ToString()+"-";
				if(strText.StartsWith(strName) && (strBest == null || strName.Length > strBest.Length))
					strBest = strName;
			}
			// With no matching name, everything after the first "-" is returned. If the text has
			// no "-", IndexOf gives -1 and the whole text is returned.
			return strBest != null ? strText.Substring(strBest.Length) : strText.Substring(strText.IndexOf('-')+1);
		}

		/// <summary>
		/// The branches are tried in order, so typed text in either value box wins over the state,
		/// duration and pattern combos. Each added row also appends a CFilterInfo to m_AlPattern
		/// with sDesc equal to the row's value text.
		/// </summary>
		private void m_btnAdd_Click(object sender, System.EventArgs e)
		{
			CFilterInfo oFilter;
			string[] items;
			// Both values filled gives one combined row; for kinds other than Call Id, Call State,
			// Duration or Call Pattern the type combo enables both boxes.
			if(m_tbCallingSearchValue.Text.Length > 0 && m_tbCalledSearchValue.Text.Length > 0){
				oFilter = new CFilterInfo();
				items = new string[2];
				items[0] = m_cbCallingSearchType.Text;
				// For example, calling "100" and called "200" give the row value
				// "calling-100&called-200".
				items[1] = "calling-"+ m_tbCallingSearchValue.Text+"&called-"+m_tbCalledSearchValue.Text; 
				
				m_lvFilters.Items.Add(new ListViewItem(items));
				setFilterKind(oFilter,items[0]);
				oFilter.sCalling = m_tbCallingSearchValue.Text;
				oFilter.sCalled =  m_tbCalledSearchValue.Text; 
				oFilter.sDesc = items[1];
				// Every added row also goes into the history view's m_AlPattern, matched back by
				// sDesc on delete, so list text and sDesc must stay equal.
				m_oframe.m_AlPattern.Add(oFilter);
				// Both boxes are emptied after each Add so the next Add starts from blank input.
				m_tbCallingSearchValue.Text = "";
				m_tbCalledSearchValue.Text ="";
			} else if(m_tbCallingSearchValue.Text.Length > 0){
				oFilter = new CFilterInfo();
				items = new string[2];
				items[0] = m_cbCallingSearchType.Text;
				// Call Id (id 4) stores the bare value with no "calling-" prefix, so btnOk passes
				// it through unchanged.
				if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==4) {
					items[1] = m_tbCallingSearchValue.Text; 
				} else  {
					items[1] = "calling-"+ m_tbCallingSearchValue.Text; 
				}
				m_lvFilters.Items.Add(new ListViewItem(items));
				setFilterKind(oFilter,items[0]);
				oFilter.sCalling = m_tbCallingSearchValue.Text;
				oFilter.sCalled =  m_tbCalledSearchValue.Text; 
				oFilter.sDesc = items[1];
				m_oframe.m_AlPattern.Add(oFilter);
				m_tbCallingSearchValue.Text = "";
				m_tbCalledSearchValue.Text ="";
			}else if(m_tbCalledSearchValue.Text.Length > 0){
				oFilter = new CFilterInfo();
				items = new string[2];
				items[0] = m_cbCallingSearchType.Text;
				items[1] = "called-"+m_tbCalledSearchValue.Text; 
				m_lvFilters.Items.Add(new ListViewItem(items));
				setFilterKind(oFilter,items[0]);
				oFilter.sCalling = m_tbCallingSearchValue.Text;
				oFilter.sCalled =  m_tbCalledSearchValue.Text; 
				oFilter.sDesc = items[1];
				m_oframe.m_AlPattern.Add(oFilter);
				m_tbCallingSearchValue.Text = "";
				m_tbCalledSearchValue.Text ="";
			}else if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==5 && m_cbCallState.SelectedIndex >= 0 && m_cbCallState.SelectedIndex < m_cbCallState.Items.Count)
			{
				oFilter = new CFilterInfo();
				items = new string[2];
				items[0] = m_cbCallingSearchType.Text;
				items[1] = m_cbCallState.Text;
				m_lvFilters.Items.Add(new ListViewItem(items));
				setFilterKind(oFilter,items[0]);
				// State rows fill sValue instead of sCalling and sCalled. The numeric state code
				// is produced only later, in btnOk_Click.
				oFilter.sValue = m_cbCallState.Text;
				oFilter.sDesc =  items[1];
				m_oframe.m_AlPattern.Add(oFilter);
				m_cbCallState.Text = "";
			}
			else if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==6 
				&& m_cbDuration.SelectedIndex >=0 && m_cbDuration.SelectedIndex <= 5)
			{
				oFilter = new CFilterInfo();
				items = new string[2];
				items[0] = m_cbCallingSearchType.Text;
				items[1] = m_cbDuration.Text;
				m_lvFilters.Items.Add(new ListViewItem(items));
				setFilterKind(oFilter,items[0]);
				oFilter.sValue = m_cbDuration.Text;
				oFilter.sDesc =  items[1];
				m_oframe.m_AlPattern.Add(oFilter);
				m_cbDuration.Text = "";
			} else if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==7 && m_cbCallPatternType.SelectedItem!=null) {
					// One row and one CFilterInfo per checked pattern; with nothing checked,
					// nothing is added and no warning is shown.
					for(int i=0;i<this.checkboxList.CheckedItems.Count;i++){
						oFilter = new CFilterInfo();
						items = new string[2];
						items[0] = m_cbCallingSearchType.Text;
						string strCn = m_cbCallPatternType.Items[m_cbCallPatternType.SelectedIndex].ToString();
						// Row value is "name-pattern", which btnOk_Click later splits back with
						// getPatternValue.
						items[1] = strCn+"-"+this.checkboxList.CheckedItems[i];
						m_lvFilters.Items.Add(new ListViewItem(items));
						setFilterKind(oFilter,items[0]);
						// sValue keeps only the pattern, and sPatternName keeps the name
						// separately.
						oFilter.sValue = this.checkboxList.CheckedItems[i].ToString();
						oFilter.sPatternName = strCn;
						oFilter.sDesc =  items[1];
						m_oframe.m_AlPattern.Add(oFilter);
					}
					m_cbCallPatternType.Text = "";

			}

			else
			{
				MessageBox.Show(this,"Please enter filter value","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Requires a selected row, and the list allows at most one because MultiSelect is off.
		/// </summary>
		private void m_btnDelete_Click(object sender, System.EventArgs e)
		{		
			if(m_lvFilters.SelectedItems.Count > 0)
			{	
				// Removes every entry whose sDesc equals the selected row's value, across all
				// types. RemoveAt shifts later items down, so an adjacent duplicate is skipped.
				for(int i=0;i<m_oframe.m_AlPattern.Count;i++){
					CFilterInfo oFilter = (CFilterInfo)m_oframe.m_AlPattern[i];
					if(oFilter.sDesc.Equals(m_lvFilters.SelectedItems[0].SubItems[1].Text)){
						m_oframe.m_AlPattern.RemoveAt(i);
					}
				}
				// The row is removed after the store so its value text is still readable during
				// the loop.
				m_lvFilters.SelectedItems[0].Remove();
			}
			else
			{
				MessageBox.Show(this,"Please select filter","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		private void m_btnClear_Click(object sender, System.EventArgs e)
		{
			// Clears both stores together so the list and m_AlPattern stay in step.
			m_oframe.m_AlPattern.Clear();
			m_lvFilters.Items.Clear();
		}

		/// <summary>
		/// Sets labels and enables controls for the selected type's id. Call Id uses a single box
		/// labelled Value. Call Pattern keeps the checkbox list, which the pattern-name handler
		/// fills. The handler also runs once from SetDisplayFilterData when index 0 is set.
		/// </summary>
		private void m_cbCallingSearchType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
				if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==4) {
					this.lbCallingVal.Text = "Value";
					this.lbCalledVal.Text = "Value";
					m_tbCallingSearchValue.Enabled = true;
					m_tbCalledSearchValue.Enabled = false;
					m_cbCallState.Enabled = false;
					m_cbDuration.Enabled = false;
					m_cbCallPatternType.Enabled=false;
					// Types other than Call Pattern drop any listed patterns so a stale checked
					// list cannot feed a later Add.
					checkboxList.Items.Clear();
				} else if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==5) {
					this.lbCallingVal.Text = "Calling Value";
					this.lbCalledVal.Text = "Called Value";
					m_tbCallingSearchValue.Enabled = false;
					m_tbCalledSearchValue.Enabled = false;
					m_cbCallState.Enabled = true;
					m_cbDuration.Enabled = false;
					m_cbCallPatternType.Enabled=false;
					checkboxList.Items.Clear();
				} else if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==6) {
					this.lbCallingVal.Text = "Calling Value";
					this.lbCalledVal.Text = "Called Value";
					m_tbCallingSearchValue.Enabled = false;
					m_tbCalledSearchValue.Enabled = false;
					m_cbDuration.Enabled = true;
					m_cbCallState.Enabled = false;
					m_cbCallPatternType.Enabled=false;
					checkboxList.Items.Clear();
				} else if(((ListObject)m_cbCallingSearchType.SelectedItem).GetId()==7) {
					this.lbCallingVal.Text = "Calling Value";
					this.lbCalledVal.Text = "Called Value";
					m_tbCallingSearchValue.Enabled = false;
					m_tbCalledSearchValue.Enabled =false;
					m_cbCallPatternType.Enabled=true;
					m_cbDuration.Enabled = false;
					m_cbCallState.Enabled = false;
				} else {
					this.lbCallingVal.Text = "Calling Value";
					this.lbCalledVal.Text = "Called Value";
					m_tbCallingSearchValue.Enabled = true;
					m_tbCalledSearchValue.Enabled = true;
					m_cbCallState.Enabled = false;
					m_cbDuration.Enabled = false;
					m_cbCallPatternType.Enabled=false;
					checkboxList.Items.Clear();
				}
		}

		/// <summary>
		/// Each pattern-name change replaces the checkbox list with that name's patterns, all
		/// checked.
		/// </summary>
		private void m_cbCallPatternType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			checkboxList.Items.Clear();
			// Reads through SelectedIndex; a cleared selection (-1) leaves the list empty.
			if(m_cbCallPatternType.SelectedIndex < 0) return;
			// The cast holds because getCnCPatternFilter adds only strings to this combo.
			string value = (string)m_cbCallPatternType.Items[m_cbCallPatternType.SelectedIndex];
			if(value != ""){
				getPatternCPatternFilter(value);
			}
		}

		/// <summary>
		/// Nothing is done on Load, because all setup happens in the constructor.
		/// </summary>
		private void CallFilterFrm_Load(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Overwrites the pickers after construction, replacing the range copied from the history
		/// view.
		/// </summary>
		public void setSearchDate(DateTime oStartTime,DateTime oEndTime)
		{
			// Assigning Value to a picker throws if the date lies outside that picker's allowed
			// range.
			m_oStartDateTime.Value = oStartTime;
			m_oEndDateTime.Value = oEndTime;
		}

	}
}
