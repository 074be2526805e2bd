/*
 * Four-button confirmation dialog whose buttons close it with Yes, OK, No or Cancel; callers set
 * Message and read the result of ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.ui.services
{
	/// <summary>
	/// Asks whether an entry that is still referred to may be deleted while several are deleted at
	/// once: Yes (this one), Yes to All (OK: this one and every later one without asking), No (skip
	/// this one) or Cancel (stop).
	/// </summary>
	public class AddressRemoveFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pbIcon;
		private System.Windows.Forms.Label lbMessage;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnYesAll;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public AddressRemoveFrm()
		{
			InitializeComponent();
			// The question icon is set in code, after InitializeComponent has created the picture
			// box.
			this.pbIcon.Image = SystemIcons.Question.ToBitmap();
		}

		/// <summary>
		/// Reads and writes the label text directly, so it can be set before ShowDialog.
		/// </summary>
		public string Message
		{
			get { return this.lbMessage.Text; }
			set { this.lbMessage.Text = value; }
		}

		protected override void Dispose( bool disposing )
		{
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
		private void InitializeComponent()
		{
			this.pbIcon = new System.Windows.Forms.PictureBox();
			this.lbMessage = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnYesAll = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pbIcon
			// 
			this.pbIcon.Location = new System.Drawing.Point(16, 16);
			this.pbIcon.Name = "pbIcon";
			this.pbIcon.Size = new System.Drawing.Size(32, 32);
			this.pbIcon.TabIndex = 0;
			this.pbIcon.TabStop = false;
			// 
			// lbMessage
			// 
			this.lbMessage.Location = new System.Drawing.Point(64, 16);
			this.lbMessage.Name = "lbMessage";
			this.lbMessage.Size = new System.Drawing.Size(328, 56);
			this.lbMessage.TabIndex = 1;
			// 
			// btnYes
			// 
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.Location = new System.Drawing.Point(56, 88);
			this.btnYes.Name = "btnYes";
			this.btnYes.TabIndex = 2;
			this.btnYes.Text = "Yes";
			// 
			// btnYesAll
			// 
			this.btnYesAll.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnYesAll.Location = new System.Drawing.Point(136, 88);
			this.btnYesAll.Name = "btnYesAll";
			this.btnYesAll.TabIndex = 3;
			this.btnYesAll.Text = "Yes to All";
			// 
			// btnNo
			// 
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(216, 88);
			this.btnNo.Name = "btnNo";
			this.btnNo.TabIndex = 4;
			this.btnNo.Text = "No";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(296, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// AddressRemoveFrm
			// 
			this.AcceptButton = this.btnYes;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(408, 125);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYesAll);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lbMessage);
			this.Controls.Add(this.pbIcon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddressRemoveFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Confirm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
