namespace weltedex.ui.services.ivr.prop
{
	partial class IVRSchedulePropertiesFrm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbScheduleDesc = new weltedex.share.control.CTextBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.tbScheduleName = new weltedex.share.control.CTextBox();
			this.lbScheduleName = new System.Windows.Forms.Label();
			this.cbIVRSenario = new weltedex.share.control.CComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(149, 108);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(68, 108);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbScheduleDesc
			// 
			this.tbScheduleDesc.Location = new System.Drawing.Point(103, 39);
			this.tbScheduleDesc.Name = "tbScheduleDesc";
			this.tbScheduleDesc.Size = new System.Drawing.Size(164, 21);
			this.tbScheduleDesc.TabIndex = 9;
			// 
			// lbDescription
			// 
			this.lbDescription.AutoSize = true;
			this.lbDescription.Location = new System.Drawing.Point(21, 43);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(68, 12);
			this.lbDescription.TabIndex = 8;
			this.lbDescription.Text = "Description";
			// 
			// tbScheduleName
			// 
			this.tbScheduleName.Location = new System.Drawing.Point(103, 12);
			this.tbScheduleName.Name = "tbScheduleName";
			this.tbScheduleName.Size = new System.Drawing.Size(164, 21);
			this.tbScheduleName.TabIndex = 7;
			// 
			// lbScheduleName
			// 
			this.lbScheduleName.AutoSize = true;
			this.lbScheduleName.Location = new System.Drawing.Point(21, 16);
			this.lbScheduleName.Name = "lbScheduleName";
			this.lbScheduleName.Size = new System.Drawing.Size(39, 12);
			this.lbScheduleName.TabIndex = 6;
			this.lbScheduleName.Text = "Name";
			// 
			// cbIVRSenario
			// 
			this.cbIVRSenario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbIVRSenario.FormattingEnabled = true;
			this.cbIVRSenario.Location = new System.Drawing.Point(103, 66);
			this.cbIVRSenario.Name = "cbIVRSenario";
			this.cbIVRSenario.Size = new System.Drawing.Size(164, 20);
			this.cbIVRSenario.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(21, 69);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 12);
			this.label1.TabIndex = 13;
			this.label1.Text = "IVR Scenario";
			// 
			// IVRSchedulePropertiesFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(291, 151);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbIVRSenario);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbScheduleDesc);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.tbScheduleName);
			this.Controls.Add(this.lbScheduleName);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IVRSchedulePropertiesFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add IVR Schedule";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private weltedex.share.control.CTextBox tbScheduleDesc;
		private System.Windows.Forms.Label lbDescription;
		private weltedex.share.control.CTextBox tbScheduleName;
		private System.Windows.Forms.Label lbScheduleName;
        private weltedex.share.control.CComboBox cbIVRSenario;
        private System.Windows.Forms.Label label1;
	}
}
