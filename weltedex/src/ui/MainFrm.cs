/*
 * Shows the wizard's opening page and hands control to the server settings page on Next, or to the
 * completion page on Cancel. Both handlers are wired to the WizardBottom control's events in the
 * constructor. Both hide this form instead of closing it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.comm;

namespace weltedex.ui
{
	/// <summary>
	/// The wizard's first page and the form Application.Run holds: the run ends when CompleteFrm
	/// has it disposed (MForm.DisposeMForm).
	/// </summary>
	public class MainFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private weltedex.ui.control.WizardBottom wizardBottom1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTitle;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public MainFrm()
		{
			InitializeComponent();

			// The full version from Common is appended to the title set by the designer.
			this.Text += " " + Common.FULL_VERSION;
			wizardBottom1.OnClickNextButtonEvent += new weltedex.ui.control.NextButtonEventHandler(wizardBottom1_OnClickNextButtonEvent);
			// Back is disabled because this is the first page.
			wizardBottom1.BackButton.Enabled = false;
			wizardBottom1.OnClickCancelButtonEvent += new weltedex.ui.control.CancelButtonEventHandler(wizardBottom1_OnClickCancelButtonEvent);
		}

		private void wizardBottom1_OnClickNextButtonEvent()
		{
			// A ServerPropsFrm left from an earlier Next is disposed, so only one exists. The new
			// one is created with this form as its argument.
			if (MForm.m_oServerPropsFrm != null)
				MForm.m_oServerPropsFrm.Dispose();
			MForm.m_oServerPropsFrm = new weltedex.ui.server.ServerPropsFrm(this);
			MForm.m_oServerPropsFrm.Show();
			this.Hide();
		}

		/// <summary>
		/// Cancel ends the run on CompleteFrm, which shows "Canceled" and disposes this page on closing.
		/// </summary>
		private void wizardBottom1_OnClickCancelButtonEvent()
		{
			// RESULT_PROCESS must be CANCEL before CompleteFrm is created.
			Common.RESULT_PROCESS = (int)ResultProcess.CANCEL;
			new CompleteFrm(this).Show();
			this.Hide();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new System.Windows.Forms.Panel();
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.wizardBottom1 = new weltedex.ui.control.WizardBottom();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Window;
			this.panel2.Controls.Add(this.lbTitle);
			this.panel2.Controls.Add(this.lbDescription);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(216, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(367, 337);
			this.panel2.TabIndex = 10;
			// 
			// lbTitle
			// 
			this.lbTitle.AutoSize = true;
			this.lbTitle.BackColor = System.Drawing.Color.Transparent;
			this.lbTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbTitle.ForeColor = System.Drawing.Color.Black;
			this.lbTitle.Location = new System.Drawing.Point(18, 39);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(67, 12);
			this.lbTitle.TabIndex = 11;
			this.lbTitle.Text = "System Maintenance";
			// 
			// lbDescription
			// 
			this.lbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.lbDescription.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbDescription.Location = new System.Drawing.Point(18, 63);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(339, 56);
			this.lbDescription.TabIndex = 10;
			this.lbDescription.Text = "This wizard connects to the system and runs a maintenance job on it.\r\nTo continue, click 'Next'.";
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(216, 337);
			this.panel1.TabIndex = 9;
			// 
			// wizardBottom1
			// 
			this.wizardBottom1.APOSVersion = "8.47";
			this.wizardBottom1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.wizardBottom1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.wizardBottom1.Location = new System.Drawing.Point(0, 337);
			this.wizardBottom1.Name = "wizardBottom1";
			this.wizardBottom1.Size = new System.Drawing.Size(583, 54);
			this.wizardBottom1.SMMVersion = "3.6";
			this.wizardBottom1.TabIndex = 8;
			// 
			// MainFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(583, 391);
			this.ControlBox = false;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.wizardBottom1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MainFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IPNext System Maintenance Tool";
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
