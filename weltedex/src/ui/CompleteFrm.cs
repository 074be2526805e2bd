/*
 * Shows the last wizard page, reporting whether system maintenance succeeded, failed or was
 * canceled. The constructor keeps the form passed in and locks the wizard bar so only its Next
 * button, relabeled Exit, stays usable. It then fills the labels from the shared result code.
 * Clicking Exit closes the form, and its FormClosing handler then disposes the kept form and every
 * form held in MForm's static fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.comm;

namespace weltedex.ui
{
	/// <summary>
	/// CompleteFrm에 대한 요약 설명입니다.
	/// </summary>
	public class CompleteFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Form handed in by the caller; it may be null and is disposed only when this form closes.
		/// </summary>
		private System.Windows.Forms.Form m_oBackFrm;
		private weltedex.ui.control.WizardBottom wizardBottom1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTitle;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CompleteFrm(System.Windows.Forms.Form oBackFrm)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			m_oBackFrm = oBackFrm;
			// Both setup calls need the controls that InitializeComponent creates, so they must
			// come after it.
			SetWizardTitle();
			SetResultProcess();
			// Appends the version to the title that InitializeComponent already set.
			this.Text += " " + Common.FULL_VERSION + "";
		}
		/// <summary>
		/// 설치 결과에 따른 완료 화면을 설정한다.
		/// </summary>
		private void SetResultProcess()
		{
			if( Common.RESULT_PROCESS == (int)weltedex.ui.comm.ResultProcess.SUCCESS )
			{
				lbTitle.Text        = "Completed";
				lbDescription.Text  = "System maintenance has completed.\r\nIf you exit this program, click the ‘Exit’button.";
			}
			else if( Common.RESULT_PROCESS == (int)weltedex.ui.comm.ResultProcess.FAIL )
			{
				lbTitle.Text        = "Failed";
				lbDescription.Text  = "System maintenance has failed.\r\nIf you process system maintenance, excute this program newly again.";
			}
			else
			{
				// Reached for CANCEL and for any result code other than SUCCESS (0) and FAIL (1).
				lbTitle.Text        = "Canceled";
				lbDescription.Text  = "System maintenance has canceled.\r\nIf you process system maintenance, excute this program newly again.";
			}
		}
		/// <summary>
		/// 위자드 제목을 설정한다.
		/// </summary>
		private void SetWizardTitle()
		{
			wizardBottom1.BackButton.Enabled	= false;
			wizardBottom1.NextButton.Text       = "Exit";
			wizardBottom1.CancelButton.Enabled  = false;
			wizardBottom1.OnClickNextButtonEvent += new weltedex.ui.control.NextButtonEventHandler(wizardBottom1_OnClickNextButtonEvent);
		}

		private void wizardBottom1_OnClickNextButtonEvent()
		{
			Close();
		}
		/// <summary>
		/// 메인폼이 닫혔을때 이벤트를 처리한다.
		/// </summary>
		/// <param name="sender">이벤트 발생 도구</param>
		/// <param name="e">이벤트 인수</param>
		private void MainFrm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing this page tears down the whole wizard, so forms disposed here must not be
			// used afterward.
			if( m_oBackFrm != null )
			{
				m_oBackFrm.Dispose();
			}
			// 전역변수들을  Dispose 처리
			MForm.DisposeMForm();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompleteFrm));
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
			this.lbTitle.Text = "Complete";
			// 
			// lbDescription
			// 
			this.lbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.lbDescription.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbDescription.Location = new System.Drawing.Point(18, 63);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(339, 56);
			this.lbDescription.TabIndex = 10;
			this.lbDescription.Text = "System maintenance has finishied. If you exit this program, please click  ‘Exit ’" +
				"   button.";
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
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
			this.wizardBottom1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wizardBottom1.BackgroundImage")));
			this.wizardBottom1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.wizardBottom1.Location = new System.Drawing.Point(0, 337);
			this.wizardBottom1.Name = "wizardBottom1";
			this.wizardBottom1.Size = new System.Drawing.Size(583, 54);
			this.wizardBottom1.SMMVersion = "3.6";
			this.wizardBottom1.TabIndex = 8;
			// 
			// CompleteFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(583, 391);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.wizardBottom1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompleteFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IPNext System Maintenance Tool";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrm_FormClosing);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
