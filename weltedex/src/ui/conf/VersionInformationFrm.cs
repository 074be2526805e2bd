/*
 * Wizard page where the user states which data version the directory holds now, before it is
 * upgraded to Common.CM_APOS_VERSION. Each edit of the combo text is parsed into m_dDataVersion.
 * The upgrade steps from upgrade.DataUpgrade.prvGetUpgradeStatus are then listed, and Next is
 * enabled only while the text parses. Next replaces the shared MForm.m_oRecoveryConfirmFrm with a
 * new ConfirmFrm built on this page. Back reshows the page that opened this one, and Cancel
 * records CANCEL in Common.RESULT_PROCESS.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.comm;

namespace weltedex.ui.conf
{
	/// <summary>
	/// 버전 관련 알림 화면을 띄우는 폼: the data version the directory holds now, and the upgrade steps
	/// that take it to Common.CM_APOS_VERSION (upgrade.DataUpgrade.prvGetUpgradeStatus).
	/// </summary>
	public class VersionInformationFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Form m_oBackFrm;
		private weltedex.ui.control.WizardBottom wizardBottom1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Label lbVersion;
		private System.Windows.Forms.ComboBox cbVersion;
		private System.Windows.Forms.Label lbSteps;
		/// <summary>
		/// Holds the last parsed combo value; when the text does not parse, TryParse leaves it at
		/// 0, so DataVersion reads 0 until a valid number is entered.
		/// </summary>
		private double m_dDataVersion = 0;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public VersionInformationFrm(System.Windows.Forms.Form oBackFrm)
		{
			InitializeComponent();

			m_oBackFrm = oBackFrm;
			this.Text += " " + Common.FULL_VERSION;
			wizardBottom1.OnClickNextButtonEvent += new weltedex.ui.control.NextButtonEventHandler(wizardBottom1_OnClickNextButtonEvent);
			wizardBottom1.OnClickBackButtonEvent += new weltedex.ui.control.BackButtonEventHandler(wizardBottom1_OnClickBackButtonEvent);
			wizardBottom1.OnClickCancelButtonEvent += new weltedex.ui.control.CancelButtonEventHandler(wizardBottom1_OnClickCancelButtonEvent);
			cbVersion.Items.AddRange(new object[] { "8.41", "8.43", "8.46" });
			// Setting the index after the items are added changes Text to "8.41" and raises
			// TextChanged, so lbSteps and the Next button are filled in before the page is first
			// shown.
			cbVersion.SelectedIndex = 0;
		}

		/// <summary>
		/// The data version picked on this page; the upgrade starts from it.
		/// </summary>
		public double DataVersion
		{
			get { return m_dDataVersion; }
		}

		private void cbVersion_TextChanged(object sender, System.EventArgs e)
		{
			// The combo text can be typed freely, so it is parsed with the invariant culture,
			// where "8.43" means 8.43 under any locale; Float style allows surrounding spaces, a
			// sign and an exponent, but no thousands separator.
			bool bValid = double.TryParse(cbVersion.Text, System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture, out m_dDataVersion);
			// The step list is converted with ToArray(typeof(string)), so every element it holds
			// must be a string; for text that does not parse, the label is cleared.
			lbSteps.Text = bValid ? "Upgrade steps : " + String.Join(", ",
				(string[])upgrade.DataUpgrade.prvGetUpgradeStatus(m_dDataVersion).ToArray(typeof(string))) : "";
			wizardBottom1.NextButton.Enabled = bValid;
		}

		private void wizardBottom1_OnClickNextButtonEvent()
		{
			// Disposes the confirm page from an earlier pass, so only one instance is held in
			// MForm.
			if (MForm.m_oRecoveryConfirmFrm != null)
				MForm.m_oRecoveryConfirmFrm.Dispose();
			MForm.m_oRecoveryConfirmFrm = new ConfirmFrm(this);
			MForm.m_oRecoveryConfirmFrm.Show();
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
			this.lbVersion = new System.Windows.Forms.Label();
			this.cbVersion = new System.Windows.Forms.ComboBox();
			this.lbSteps = new System.Windows.Forms.Label();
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
			this.panel2.Controls.Add(this.lbVersion);
			this.panel2.Controls.Add(this.cbVersion);
			this.panel2.Controls.Add(this.lbSteps);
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
			this.lbTitle.Text = "Version Information";
			// 
			// lbDescription
			// 
			this.lbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.lbDescription.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbDescription.Location = new System.Drawing.Point(18, 63);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(339, 56);
			this.lbDescription.TabIndex = 10;
			this.lbDescription.Text = "The directory data is upgraded to data version " + Common.CM_APOS_VERSION + ".\r\nSelect the data version the system holds now.";
			// 
			// lbVersion
			// 
			this.lbVersion.AutoSize = true;
			this.lbVersion.Location = new System.Drawing.Point(18, 143);
			this.lbVersion.Size = new System.Drawing.Size(96, 12);
			this.lbVersion.Text = "Data version";
			this.lbVersion.Name = "lbVersion";
			this.lbVersion.TabIndex = 0;
			// 
			// cbVersion
			// 
			this.cbVersion.Location = new System.Drawing.Point(120, 140);
			this.cbVersion.Size = new System.Drawing.Size(100, 20);
			this.cbVersion.TextChanged += new System.EventHandler(this.cbVersion_TextChanged);
			this.cbVersion.Name = "cbVersion";
			this.cbVersion.TabIndex = 1;
			// 
			// lbSteps
			// 
			this.lbSteps.Location = new System.Drawing.Point(18, 175);
			this.lbSteps.Size = new System.Drawing.Size(339, 36);
			this.lbSteps.Name = "lbSteps";
			this.lbSteps.TabIndex = 2;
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
			// VersionInformationFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(583, 391);
			this.ControlBox = false;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.wizardBottom1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "VersionInformationFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IPNext System Maintenance Tool";
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
