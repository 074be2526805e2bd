using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace weltedex.ui.ums.service
{
	/// <summary>
	/// Modeless "please wait" window shown while a request to the media or UMS servers runs. The
	/// bar keeps moving until stopProcessThread() is called; the owner closes the window.
	/// </summary>
	public class UMSProcessFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbProgress;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.Timer tmProgress;
		private System.ComponentModel.IContainer components = null;

		public UMSProcessFrm(string sProgressText)
		{
			InitializeComponent();

			this.lbProgress.Text = sProgressText;
			this.tmProgress.Start();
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
			this.components = new System.ComponentModel.Container();
			this.lbProgress = new System.Windows.Forms.Label();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.tmProgress = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lbProgress
			// 
			this.lbProgress.Location = new System.Drawing.Point(16, 16);
			this.lbProgress.Name = "lbProgress";
			this.lbProgress.Size = new System.Drawing.Size(320, 32);
			this.lbProgress.TabIndex = 0;
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(16, 56);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(320, 20);
			this.pbProgress.TabIndex = 1;
			// 
			// tmProgress
			// 
			this.tmProgress.Interval = 200;
			this.tmProgress.Tick += new System.EventHandler(this.tmProgress_Tick);
			// 
			// UMSProcessFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(352, 92);
			this.ControlBox = false;
			this.Controls.Add(this.lbProgress);
			this.Controls.Add(this.pbProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UMSProcessFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Processing";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stops the moving bar and shows it full.
		/// </summary>
		public void stopProcessThread()
		{
			this.tmProgress.Stop();
			this.pbProgress.Value = this.pbProgress.Maximum;
		}

		private void tmProgress_Tick(object sender, System.EventArgs e)
		{
			this.pbProgress.Value = (this.pbProgress.Value + 5) % (this.pbProgress.Maximum + 1);
		}
	}
}
