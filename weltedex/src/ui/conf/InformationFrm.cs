/*
 * Runs the directory data upgrade on a background thread and polls it from the UI thread with a
 * 500 ms timer. The worker writes only m_sError. The timer reads the step and progress text that
 * upgrade.DataUpgrade exposes, so the labels change without the worker touching any control. Once
 * the thread has ended, the timer stops, sets Common.RESULT_PROCESS from m_sError and hands over
 * to CompleteFrm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.comm;

namespace weltedex.ui.conf
{
	/// <summary>
	/// 알림 화면을 띄우는 폼: runs the upgrade (upgrade.DataUpgrade.prvUpgrade) on a worker thread,
	/// shows its step and last entry while it runs, then opens CompleteFrm with the result.
	/// </summary>
	public class InformationFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Form m_oBackFrm;
		private weltedex.ui.control.WizardBottom wizardBottom1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Label lbStep;
		private System.Windows.Forms.Label lbProgress;
		private System.Windows.Forms.Timer tmProgress;
		private System.Threading.Thread m_oThread = null;
		/// <summary>
		/// Null until the worker catches an exception; the timer reads it only after the thread has
		/// ended.
		/// </summary>
		private string m_sError = null;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public InformationFrm(System.Windows.Forms.Form oBackFrm)
		{
			InitializeComponent();

			m_oBackFrm = oBackFrm;
			this.Text += " " + Common.FULL_VERSION;
			wizardBottom1.OnClickBackButtonEvent += new weltedex.ui.control.BackButtonEventHandler(wizardBottom1_OnClickBackButtonEvent);
			wizardBottom1.OnClickCancelButtonEvent += new weltedex.ui.control.CancelButtonEventHandler(wizardBottom1_OnClickCancelButtonEvent);
			// All three buttons stay disabled, so the user can neither leave nor cancel while the
			// upgrade runs; Next has no handler at all.
			wizardBottom1.BackButton.Enabled = false;
			wizardBottom1.NextButton.Enabled = false;
			wizardBottom1.CancelButton.Enabled = false;
			m_oThread = new System.Threading.Thread(new System.Threading.ThreadStart(prvUpgrade));
			// A background thread does not keep the process alive if the application exits
			// mid-upgrade.
			m_oThread.IsBackground = true;
			m_oThread.Start();
			tmProgress.Start();
		}

		/// <summary>
		/// Binds as ConnectLdapServer did: the system's LDAP DN when it is under the base DN, else the fixed
		/// manager account.
		/// </summary>
		private void prvUpgrade()
		{
			try
			{
				string sUserDn = Common.LDAP_DN;
				string sPwd = Common.LDAP_PASSWORD;
				// A DN that does not contain the fixed base text is swapped for the fixed manager
				// account and its password.
				if (sUserDn.Contains("dc=minetor,dc=com") == false)
				{
					sUserDn = "cn=Manager,dc=minetor,dc=com";
					sPwd = "secret";
				}
				upgrade.DataUpgrade.prvUpgrade(Common.SERVER_HOST, Common.LDAP_PORT.ToString(), Common.DN_BASE,
					sUserDn, sPwd, Common.LDAP_TIMEOUT, MForm.m_oVersionInformationFrm.DataVersion);
			}
			catch (Exception ex)
			{
				// Only the message is kept, and its presence alone marks the run as failed; the
				// full exception text goes to Trace.
				m_sError = ex.Message;
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		private void tmProgress_Tick(object sender, System.EventArgs e)
		{
			// The labels are refreshed before the IsAlive check, so the last tick still writes the
			// final step and entry.
			lbStep.Text = "Step : " + upgrade.DataUpgrade.prvGetUpgradVersion();
			lbProgress.Text = upgrade.DataUpgrade.prvGetUpgradeProgressString();
			if (m_oThread.IsAlive)
				return;

			// Stopping first keeps a later tick from opening a second CompleteFrm.
			tmProgress.Stop();
			// A null m_sError gives SUCCESS and any message gives FAIL; CompleteFrm reads this
			// value.
			Common.RESULT_PROCESS = (int)(m_sError == null ? ResultProcess.SUCCESS : ResultProcess.FAIL);
			new CompleteFrm(this).Show();
			this.Hide();
		}

		private void wizardBottom1_OnClickBackButtonEvent()
		{
			m_oBackFrm.Show();
			this.Hide();
		}

		/// <summary>
		/// Cancel ends the run on CompleteFrm, which shows "Canceled" and disposes this page on closing.
		/// </summary>
		private void wizardBottom1_OnClickCancelButtonEvent()
		{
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
			this.lbStep = new System.Windows.Forms.Label();
			this.lbProgress = new System.Windows.Forms.Label();
			this.components = new System.ComponentModel.Container();
			this.tmProgress = new System.Windows.Forms.Timer(this.components);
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
			this.panel2.Controls.Add(this.lbStep);
			this.panel2.Controls.Add(this.lbProgress);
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
			this.lbTitle.Text = "Upgrading";
			// 
			// lbDescription
			// 
			this.lbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.lbDescription.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbDescription.Location = new System.Drawing.Point(18, 63);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(339, 56);
			this.lbDescription.TabIndex = 10;
			this.lbDescription.Text = "The directory data of the system is being upgraded.\r\nPlease wait until it has completed.";
			// 
			// lbStep
			// 
			this.lbStep.Location = new System.Drawing.Point(18, 143);
			this.lbStep.Size = new System.Drawing.Size(339, 16);
			this.lbStep.Name = "lbStep";
			this.lbStep.TabIndex = 0;
			// 
			// lbProgress
			// 
			this.lbProgress.Location = new System.Drawing.Point(18, 165);
			this.lbProgress.Size = new System.Drawing.Size(339, 60);
			this.lbProgress.Name = "lbProgress";
			this.lbProgress.TabIndex = 1;
			// 
			// tmProgress
			// 
			this.tmProgress.Interval = 500;
			this.tmProgress.Tick += new System.EventHandler(this.tmProgress_Tick);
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
			// InformationFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(583, 391);
			this.ControlBox = false;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.wizardBottom1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InformationFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IPNext System Maintenance Tool";
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
