/*
 * Edits the filter of a FaultHistoryFrm, which consists of a start time, an end time and a fault
 * level. The dialog reads the frame's current times when it is built. On OK it resets the frame's
 * filter, writes the chosen level and times back, and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using weltedex.share;

namespace weltedex.ui.tools.prop
{
	/// <summary>
	/// Summary description for FaultFilterFrm.
	/// </summary>
	public class FaultFilterFrm : System.Windows.Forms.Form
	{
		private FaultHistoryFrm m_oframe = null;
		private System.Windows.Forms.Label m_lbEndDateTime;
		private weltedex.share.control.CDateTimePicker m_oEndDateTime;
		private System.Windows.Forms.Label m_lbStartDateTime;
		private weltedex.share.control.CDateTimePicker m_oStartDateTime;
		private weltedex.share.control.CComboBox cbFaultLevel;
		private System.Windows.Forms.Label lbLevel;
		private System.Windows.Forms.GroupBox groupBox1;		
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;

		public FaultFilterFrm(FaultHistoryFrm m_oFaultHistoryFrm)
		{
			InitializeComponent();		
			// m_oframe must be set before SetDisplayFilterData, which reads its StartTime and
			// EndTime.
			this.m_oframe = m_oFaultHistoryFrm;
			m_oStartDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss" ; 
			m_oEndDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss" ; 
			SetDisplayFilterData();
			initCombo(); 
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lbEndDateTime = new System.Windows.Forms.Label();
			this.m_oEndDateTime = new weltedex.share.control.CDateTimePicker();
			this.m_lbStartDateTime = new System.Windows.Forms.Label();
			this.m_oStartDateTime = new weltedex.share.control.CDateTimePicker();
			this.cbFaultLevel = new weltedex.share.control.CComboBox();
			this.lbLevel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lbEndDateTime
			// 
			this.m_lbEndDateTime.Location = new System.Drawing.Point(18, 54);
			this.m_lbEndDateTime.Name = "m_lbEndDateTime";
			this.m_lbEndDateTime.Size = new System.Drawing.Size(72, 24);
			this.m_lbEndDateTime.TabIndex = 23;
			this.m_lbEndDateTime.Text = "End Time";
			// 
			// m_oEndDateTime
			// 
			this.m_oEndDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.m_oEndDateTime.Location = new System.Drawing.Point(96, 49);
			this.m_oEndDateTime.Name = "m_oEndDateTime";
			this.m_oEndDateTime.Size = new System.Drawing.Size(163, 21);
			this.m_oEndDateTime.TabIndex = 25;
			// 
			// m_lbStartDateTime
			// 
			this.m_lbStartDateTime.Location = new System.Drawing.Point(18, 28);
			this.m_lbStartDateTime.Name = "m_lbStartDateTime";
			this.m_lbStartDateTime.Size = new System.Drawing.Size(72, 24);
			this.m_lbStartDateTime.TabIndex = 22;
			this.m_lbStartDateTime.Text = "Start Time";
			// 
			// m_oStartDateTime
			// 
			this.m_oStartDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.m_oStartDateTime.Location = new System.Drawing.Point(96, 22);
			this.m_oStartDateTime.Name = "m_oStartDateTime";
			this.m_oStartDateTime.Size = new System.Drawing.Size(163, 21);
			this.m_oStartDateTime.TabIndex = 24;
			// 
			// cbFaultLevel
			// 
			this.cbFaultLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFaultLevel.Items.AddRange(new object[] {
															  "Emergency",
															  "Error",
															  "Warning"});
			this.cbFaultLevel.Location = new System.Drawing.Point(119, 120);
			this.cbFaultLevel.Name = "cbFaultLevel";
			this.cbFaultLevel.Size = new System.Drawing.Size(184, 20);
			this.cbFaultLevel.TabIndex = 26;
			// 
			// lbLevel
			// 
			this.lbLevel.Location = new System.Drawing.Point(21, 125);
			this.lbLevel.Name = "lbLevel";
			this.lbLevel.Size = new System.Drawing.Size(72, 24);
			this.lbLevel.TabIndex = 27;
			this.lbLevel.Text = "Fault Level";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.m_lbEndDateTime,
																					this.m_oEndDateTime,
																					this.m_lbStartDateTime,
																					this.m_oStartDateTime});
			this.groupBox1.Location = new System.Drawing.Point(23, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 88);
			this.groupBox1.TabIndex = 28;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "DateTime";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(170, 173);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 30;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(90, 173);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 29;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// FaultFilterFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(335, 208);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOk,
																		  this.groupBox1,
																		  this.lbLevel,																		  
																		  this.cbFaultLevel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FaultFilterFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fault History Filter";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region method

		private void initCombo()
		{			
			// Replaces the designer's plain strings with ListObject items so that btnOk_Click can
			// cast SelectedItem and read its id. Index 1, "Error", is the default selection.
			this.cbFaultLevel.Items.Clear();
			cbFaultLevel.Items.Add(new ListObject(128,"Emergency"));
			cbFaultLevel.Items.Add(new ListObject(131,"Error"));
			cbFaultLevel.Items.Add(new ListObject(132,"Warning"));
			this.cbFaultLevel.SelectedIndex = 1;			
		}
		
		private void SetDisplayFilterData()
		{		
			m_oStartDateTime.Value = m_oframe.StartTime;
			m_oEndDateTime.Value = m_oframe.EndTime;
		}

		private bool IsValidate()
		{
			// Equal start and end times pass; only a start later than the end is rejected.
			if(m_oStartDateTime.Value > m_oEndDateTime.Value)
			{
				MessageBox.Show(this,"Start Time is later than End Time", "Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}			
			return true;
		}
		#endregion method

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(IsValidate())
			{
				// InitFilter runs before the new values are assigned. For example, choosing
				// "Error" sets LevelFilter to "131".
				m_oframe.InitFilter();
				ListObject oSelectedItem = (ListObject)cbFaultLevel.SelectedItem;
                m_oframe.LevelFilter = oSelectedItem.GetId().ToString();
				m_oframe.StartTime = m_oStartDateTime.Value;
				m_oframe.EndTime = m_oEndDateTime.Value;
			}
			else
			{
				return;
			}	
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button's designer result is Cancel, but this handler sets No, and No is what the
			// caller sees once the form closes.
			this.DialogResult = DialogResult.No;
			this.Close();
		}
		
		/// <summary>
		/// Lets a caller replace the times that were copied from the frame during construction.
		/// </summary>
		public void setSearchDate(DateTime oStartTime , DateTime oEndTime)
		{
			m_oStartDateTime.Value = oStartTime;
			m_oEndDateTime.Value = oEndTime;
		}
	}
}
