/*
 * Wizard page that picks how a system is recovered. The constructor fills the item list and sets
 * the radio buttons from the recovery values kept in Common, so a rebuilt page shows the last mode
 * and type. Next writes the mode, the type and every item's check back to Common, then opens the
 * model page for initialize or the confirmation page for restore, handing itself over as their
 * back page. Back shows the page that built this one, and Cancel records a cancel and shows
 * CompleteFrm. In every case this page only hides, so the pages stay alive while the wizard runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.comm;

namespace weltedex.ui.system
{
	/// <summary>
	/// 시스템 recovery form: initialize or restore (Common.RECOVERY_MODE), the whole system or the
	/// checked items (Common.RECOVERY_TYPE, RECOVERY_CUSTOM_*; list rows in Common.TYPE_* order).
	/// </summary>
	public class RecoveryConfFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The page that built this one; Back shows it again, which works because pages hide rather
		/// than close.
		/// </summary>
		private System.Windows.Forms.Form m_oBackFrm;
		private weltedex.ui.control.WizardBottom wizardBottom1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Panel pnlMode;
		private System.Windows.Forms.RadioButton rbInitialize;
		private System.Windows.Forms.RadioButton rbRestore;
		private System.Windows.Forms.Panel pnlType;
		private System.Windows.Forms.RadioButton rbFull;
		private System.Windows.Forms.RadioButton rbCustom;
		private System.Windows.Forms.CheckedListBox clbCustom;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public RecoveryConfFrm(System.Windows.Forms.Form oBackFrm)
		{
			InitializeComponent();

			m_oBackFrm = oBackFrm;
			// Appends the version to the title the designer set.
			this.Text += " " + Common.FULL_VERSION;
			wizardBottom1.OnClickNextButtonEvent += new weltedex.ui.control.NextButtonEventHandler(wizardBottom1_OnClickNextButtonEvent);
			wizardBottom1.OnClickBackButtonEvent += new weltedex.ui.control.BackButtonEventHandler(wizardBottom1_OnClickBackButtonEvent);
			wizardBottom1.OnClickCancelButtonEvent += new weltedex.ui.control.CancelButtonEventHandler(wizardBottom1_OnClickCancelButtonEvent);
			// Next reads each row by a Common.TYPE_ index, so a row added, removed or moved here
			// needs the matching index changed too, or a check lands on the wrong flag.
			clbCustom.Items.AddRange(new object[] { "Call manager resource", "Smart directory data", "SMM", "Ment files",
				"RBT files", "UMS files", "IVR files", "CDR", "Upgrade data" });
			// Any mode value other than initialize selects Restore, and any type other than full
			// selects Custom.
			rbInitialize.Checked = (Common.RECOVERY_MODE == (int)RecoveryMode.RECOVERY_MODE_INITIALIZE);
			rbRestore.Checked = !rbInitialize.Checked;
			rbFull.Checked = (Common.RECOVERY_TYPE == (int)RecoveryType.FULL_RECOVERY);
			// Setting Custom raises CheckedChanged, which enables the list the designer leaves
			// disabled; when Full is chosen nothing changes and the list stays disabled.
			rbCustom.Checked = !rbFull.Checked;
		}

		private void wizardBottom1_OnClickNextButtonEvent()
		{
			// All nine item flags are written even for a full recovery; a disabled list keeps its
			// checks, so the flags carry whatever was ticked before Full was chosen.
			Common.RECOVERY_MODE = (int)(rbInitialize.Checked ? RecoveryMode.RECOVERY_MODE_INITIALIZE : RecoveryMode.RECOVERY_MODE_RESTORE);
			Common.RECOVERY_TYPE = (int)(rbFull.Checked ? RecoveryType.FULL_RECOVERY : RecoveryType.CUSTOM_RECOVERY);
			Common.RECOVERY_CUSTOM_CALL_MANAGER_RESOURCE = clbCustom.GetItemChecked(Common.TYPE_CALL_MANAGER_RESOURCE);
			Common.RECOVERY_CUSTOM_SMART_DIRECTORY_DATA = clbCustom.GetItemChecked(Common.TYPE_SMART_DIRECTORY_DATA);
			Common.RECOVERY_CUSTOM_SMM = clbCustom.GetItemChecked(Common.TYPE_SMM);
			Common.RECOVERY_CUSTOM_MENT_FILES = clbCustom.GetItemChecked(Common.TYPE_MENT_FILES);
			Common.RECOVERY_CUSTOM_RBT_FILES = clbCustom.GetItemChecked(Common.TYPE_RBT_FILES);
			Common.RECOVERY_CUSTOM_UMS_FILES = clbCustom.GetItemChecked(Common.TYPE_UMS_FILES);
			Common.RECOVERY_CUSTOM_IVR_FILES = clbCustom.GetItemChecked(Common.TYPE_IVR_FILES);
			Common.RECOVERY_CUSTOM_CDR = clbCustom.GetItemChecked(Common.TYPE_CDR);
			Common.RECOVERY_CUSTOM_UPGRADE_DATA = clbCustom.GetItemChecked(Common.TYPE_UPGRADE_DATA);

			// Initializing imports the built-in data of a model, which the next page selects.
			if (Common.RECOVERY_MODE == (int)RecoveryMode.RECOVERY_MODE_INITIALIZE)
			{
				// A model page left from an earlier pass is disposed and built again, so it starts
				// from the values just stored and takes this page as its back page.
				if (MForm.m_oRemoteModelConfFrm != null)
					MForm.m_oRemoteModelConfFrm.Dispose();
				MForm.m_oRemoteModelConfFrm = new weltedex.ui.conf.RemoteModelConfFrm(this);
				MForm.m_oRemoteModelConfFrm.Show();
				this.Hide();
			}
			else
			{
				// The confirmation page is rebuilt the same way, after the values above are in
				// Common.
				if (MForm.m_oRecoveryConfirmFrm != null)
					MForm.m_oRecoveryConfirmFrm.Dispose();
				MForm.m_oRecoveryConfirmFrm = new weltedex.ui.conf.ConfirmFrm(this);
				MForm.m_oRecoveryConfirmFrm.Show();
				this.Hide();
			}
		}

		private void rbCustom_CheckedChanged(object sender, System.EventArgs e)
		{
			// The item list can be used only while Custom is chosen.
			clbCustom.Enabled = rbCustom.Checked;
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
			this.pnlMode = new System.Windows.Forms.Panel();
			this.rbInitialize = new System.Windows.Forms.RadioButton();
			this.rbRestore = new System.Windows.Forms.RadioButton();
			this.pnlType = new System.Windows.Forms.Panel();
			this.rbFull = new System.Windows.Forms.RadioButton();
			this.rbCustom = new System.Windows.Forms.RadioButton();
			this.clbCustom = new System.Windows.Forms.CheckedListBox();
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
			this.panel2.Controls.Add(this.pnlMode);
			this.panel2.Controls.Add(this.pnlType);
			this.panel2.Controls.Add(this.clbCustom);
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
			this.lbTitle.Text = "Recovery Configuration";
			// 
			// lbDescription
			// 
			this.lbDescription.BackColor = System.Drawing.SystemColors.Window;
			this.lbDescription.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lbDescription.Location = new System.Drawing.Point(18, 63);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(339, 56);
			this.lbDescription.TabIndex = 10;
			this.lbDescription.Text = "Select how the system is recovered.";
			// 
			// pnlMode
			// 
			this.pnlMode.Controls.Add(this.rbInitialize);
			this.pnlMode.Controls.Add(this.rbRestore);
			this.pnlMode.Location = new System.Drawing.Point(18, 120);
			this.pnlMode.Size = new System.Drawing.Size(339, 24);
			this.pnlMode.Name = "pnlMode";
			this.pnlMode.TabIndex = 0;
			// 
			// rbInitialize
			// 
			this.rbInitialize.Location = new System.Drawing.Point(0, 2);
			this.rbInitialize.Size = new System.Drawing.Size(150, 20);
			this.rbInitialize.Text = "Initialize";
			this.rbInitialize.Name = "rbInitialize";
			this.rbInitialize.TabIndex = 1;
			// 
			// rbRestore
			// 
			this.rbRestore.Location = new System.Drawing.Point(160, 2);
			this.rbRestore.Size = new System.Drawing.Size(150, 20);
			this.rbRestore.Text = "Restore";
			this.rbRestore.Name = "rbRestore";
			this.rbRestore.TabIndex = 2;
			// 
			// pnlType
			// 
			this.pnlType.Controls.Add(this.rbFull);
			this.pnlType.Controls.Add(this.rbCustom);
			this.pnlType.Location = new System.Drawing.Point(18, 146);
			this.pnlType.Size = new System.Drawing.Size(339, 24);
			this.pnlType.Name = "pnlType";
			this.pnlType.TabIndex = 3;
			// 
			// rbFull
			// 
			this.rbFull.Location = new System.Drawing.Point(0, 2);
			this.rbFull.Size = new System.Drawing.Size(150, 20);
			this.rbFull.Text = "Full";
			this.rbFull.Name = "rbFull";
			this.rbFull.TabIndex = 4;
			// 
			// rbCustom
			// 
			this.rbCustom.Location = new System.Drawing.Point(160, 2);
			this.rbCustom.Size = new System.Drawing.Size(150, 20);
			this.rbCustom.Text = "Custom";
			this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCustom_CheckedChanged);
			this.rbCustom.Name = "rbCustom";
			this.rbCustom.TabIndex = 5;
			// 
			// clbCustom
			// 
			this.clbCustom.CheckOnClick = true;
			this.clbCustom.Enabled = false;
			this.clbCustom.Location = new System.Drawing.Point(18, 176);
			this.clbCustom.Size = new System.Drawing.Size(339, 104);
			this.clbCustom.Name = "clbCustom";
			this.clbCustom.TabIndex = 6;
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
			// RecoveryConfFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(583, 391);
			this.ControlBox = false;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.wizardBottom1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RecoveryConfFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IPNext System Maintenance Tool";
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
