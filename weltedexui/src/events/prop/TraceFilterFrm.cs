/*
 * Edits the trace monitor's filter list in a ListView. Each row keeps its ListObject in Tag and
 * shows the kind's name, looked up from the kind combo box. The constructor fills the rows from
 * the caller's list, and Add and Remove edit them. Ok collects the Tags in row order and passes
 * the new list to whichever monitor frame opened the dialog.
 */
namespace weltedex.ui.events.prop
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using weltedex.share;

	/// <summary>
	/// Filters of the trace monitor: a trace is shown when one filter matches it. Each filter is
	/// a ListObject whose id is its kind (1 party number, 2 IP address, 4 any text of the trace)
	/// and whose name is the value; Ok hands the list to TraceMonitoringFrm.SetFilterList.
	/// </summary>
	public class TraceFilterFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbKind;
		private System.Windows.Forms.ComboBox cbKind;
		private System.Windows.Forms.Label lbValue;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListView lvFilter;
		private System.Windows.Forms.ColumnHeader chKind;
		private System.Windows.Forms.ColumnHeader chValue;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Exactly one of these two frames is set, depending on which constructor ran. btnOk_Click
		/// sends the list to m_oFrame when it is set and otherwise to m_oToolsFrame.
		/// </summary>
		private weltedex.ui.events.TraceMonitoringFrm m_oFrame;
		private weltedex.ui.tools.TraceMonitoringFrm m_oToolsFrame;

		/// <summary>
		/// The null is cast so the call binds to the events overload; an uncast null would match
		/// both constructors.
		/// </summary>
		public TraceFilterFrm(weltedex.ui.tools.TraceMonitoringFrm oFrame, ArrayList oFilterList) : this((weltedex.ui.events.TraceMonitoringFrm)null, oFilterList)
		{
			m_oToolsFrame = oFrame;
		}

		public TraceFilterFrm(weltedex.ui.events.TraceMonitoringFrm oFrame, ArrayList oFilterList)
		{
			InitializeComponent();
			m_oFrame = oFrame;

			cbKind.Items.Add(new ListObject(1, "Party Number"));
			cbKind.Items.Add(new ListObject(2, "IP Address"));
			cbKind.Items.Add(new ListObject(4, "Text"));
			cbKind.SelectedIndex = 0;

			// A null list opens the dialog empty, and every element must be a ListObject or the
			// foreach cast throws.
			if (oFilterList != null)
			{
				foreach (ListObject oFilter in oFilterList)
				{
					addFilter(oFilter);
				}
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lbKind = new System.Windows.Forms.Label();
			this.cbKind = new System.Windows.Forms.ComboBox();
			this.lbValue = new System.Windows.Forms.Label();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lvFilter = new System.Windows.Forms.ListView();
			this.chKind = new System.Windows.Forms.ColumnHeader();
			this.chValue = new System.Windows.Forms.ColumnHeader();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbKind
			// 
			this.lbKind.Location = new System.Drawing.Point(12, 15);
			this.lbKind.Name = "lbKind";
			this.lbKind.Size = new System.Drawing.Size(60, 16);
			this.lbKind.Text = "Filter";
			// 
			// cbKind
			// 
			this.cbKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKind.Location = new System.Drawing.Point(76, 12);
			this.cbKind.Name = "cbKind";
			this.cbKind.Size = new System.Drawing.Size(120, 20);
			this.cbKind.TabIndex = 0;
			// 
			// lbValue
			// 
			this.lbValue.Location = new System.Drawing.Point(12, 43);
			this.lbValue.Name = "lbValue";
			this.lbValue.Size = new System.Drawing.Size(60, 16);
			this.lbValue.Text = "Value";
			// 
			// tbValue
			// 
			this.tbValue.Location = new System.Drawing.Point(76, 40);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(200, 21);
			this.tbValue.TabIndex = 1;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(284, 39);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.TabIndex = 2;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lvFilter
			// 
			this.lvFilter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.chKind,
																					   this.chValue});
			this.lvFilter.FullRowSelect = true;
			this.lvFilter.Location = new System.Drawing.Point(12, 72);
			this.lvFilter.Name = "lvFilter";
			this.lvFilter.Size = new System.Drawing.Size(347, 150);
			this.lvFilter.TabIndex = 3;
			this.lvFilter.View = System.Windows.Forms.View.Details;
			this.chKind.Text = "Filter";
			this.chKind.Width = 110;
			this.chValue.Text = "Value";
			this.chValue.Width = 210;
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(12, 232);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.TabIndex = 4;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(203, 232);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(284, 232);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// TraceFilterFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(371, 266);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lbKind, this.cbKind, this.lbValue, this.tbValue, this.btnAdd,
																		  this.lvFilter, this.btnRemove, this.btnOk, this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TraceFilterFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trace Filter";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Scans the kind items for the filter's id to get the kind column text; an id with no
		/// matching kind leaves that column empty.
		/// </summary>
		private void addFilter(ListObject oFilter)
		{
			string sKind = "";
			foreach (ListObject oKind in cbKind.Items)
			{
				if (oKind.GetId() == oFilter.GetId())
					sKind = oKind.ToString();
			}
			ListViewItem oItem = new ListViewItem(new string[] { sKind, oFilter.ToString() });
			oItem.Tag = oFilter;
			lvFilter.Items.Add(oItem);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string sValue = tbValue.Text.Trim();
			if (sValue.Length == 0)
				return;
			// Blank or whitespace-only values are ignored above, and an identical filter is added
			// again without any check.
			addFilter(new ListObject(((ListObject)cbKind.SelectedItem).GetId(), sValue));
			tbValue.Text = "";
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// Goes backwards because each Remove shrinks SelectedItems; a forward index would skip
			// every other selected row.
			for (int i = lvFilter.SelectedItems.Count - 1; i >= 0; i--)
			{
				lvFilter.SelectedItems[i].Remove();
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			ArrayList oFilterList = new ArrayList();
			foreach (ListViewItem oItem in lvFilter.Items)
			{
				oFilterList.Add(oItem.Tag);
			}
			if (m_oFrame != null) m_oFrame.SetFilterList(oFilterList); else m_oToolsFrame.SetFilterList(oFilterList);
			this.DialogResult = DialogResult.OK;
		}
	}
}
