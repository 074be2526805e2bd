/*
 * Lists the fields of one call history entry as name/value rows in a read-only dialog; the
 * constructor pairs each value with the name at the same index of FIELD_NAMES.
 */
namespace weltedex.ui.tools.prop
{
	using System;
	using System.Windows.Forms;
	using weltedex.syslog;

	/// <summary>
	/// All fields of one call of the call history: the content values of its call trace record,
	/// in the order the call manager sends them, with call type, state and cause as text.
	/// </summary>
	public class CallHistoryPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Index-aligned with asValues: position i of the record is labelled FIELD_NAMES[i].
		/// </summary>
		private static string[] FIELD_NAMES = {
			"Call ID", "Call Type", "Call State", "Call State Cause",
			"Calling Party Number", "Calling Address Type", "Calling Terminal Identifier", "Calling Terminal Type",
			"Calling IP Address", "Calling Party Username", "Original Called Party Number",
			"Called Party Number", "Called Address Type", "Called Terminal Identifier", "Called Terminal Type",
			"Called IP Address", "Called Party Username", "Call Duration" };

		private System.Windows.Forms.ListView lvProperties;
		private System.Windows.Forms.ColumnHeader chField;
		private System.Windows.Forms.ColumnHeader chValue;
		private System.Windows.Forms.Button btnClose;

		private CallHistoryFrm m_oParent;

		public CallHistoryPropertiesFrm(CallHistoryFrm oParent, string sTitle, string[] asValues)
		{
			InitializeComponent();
			m_oParent = oParent;
			this.Text = sTitle;

			// A null asValues gives an empty list instead of an exception.
			for (int i = 0; asValues != null && i < asValues.Length; i++)
			{
				string sValue = asValues[i];
				try
				{
					// Indices 1 to 3 hold numeric codes that are turned into text; if parsing or
					// the lookup throws, the raw value is shown instead.
					if (i == 1) sValue = CSyslog.GetCallTypeString(Int32.Parse(sValue));
					else if (i == 2) sValue = CSyslog.GetCallStateString(Int32.Parse(sValue));
					else if (i == 3) sValue = CSyslog.GetCallStateCauseString(Int32.Parse(sValue));
				}
				catch (Exception)
				{
					sValue = asValues[i];
				}
				// Values past the 18 names get a 1-based label, e.g. index 18 becomes "Field 19".
				string sField = i < FIELD_NAMES.Length ? FIELD_NAMES[i] : "Field " + (i + 1);
				lvProperties.Items.Add(new ListViewItem(new string[] { sField, sValue }));
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lvProperties = new System.Windows.Forms.ListView();
			this.chField = new System.Windows.Forms.ColumnHeader();
			this.chValue = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvProperties
			// 
			this.lvProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chField,
																						   this.chValue});
			this.lvProperties.FullRowSelect = true;
			this.lvProperties.GridLines = true;
			this.lvProperties.Location = new System.Drawing.Point(8, 8);
			this.lvProperties.Name = "lvProperties";
			this.lvProperties.Size = new System.Drawing.Size(392, 360);
			this.lvProperties.TabIndex = 0;
			this.lvProperties.View = System.Windows.Forms.View.Details;
			this.chField.Text = "Field";
			this.chField.Width = 180;
			this.chValue.Text = "Value";
			this.chValue.Width = 190;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(325, 376);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			// 
			// CallHistoryPropertiesFrm
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(408, 408);
			this.Controls.Add(this.lvProperties);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CallHistoryPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
