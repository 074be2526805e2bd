/*
 * Shows a wizard's Back, Next and Cancel buttons with a version label, and turns each button click
 * into a parameterless event that a page can subscribe to. The buttons are exposed as read-only
 * properties, and the label text is rebuilt whenever either version property is set.
 */
using System.Windows.Forms;

namespace weltedex.ui.control
{
	/// <summary>
	/// 다음 버튼 클릭 이벤트 delegate
	/// </summary>
	public delegate void NextButtonEventHandler();

	/// <summary>
	/// 뒤로 버튼 클릭 이벤트 delegate
	/// </summary>
	public delegate void BackButtonEventHandler();
	/// <summary>
	/// 취소 버튼 클릭 이벤트 delegate
	/// </summary>
	public delegate void CancelButtonEventHandler();

	/// <summary>
	/// The Back / Next / Cancel bar at the foot of every wizard page. A page takes the clicks
	/// through the three OnClick...ButtonEvent events.
	/// </summary>
	public class WizardBottom : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbVersion;
		/// <summary>
		/// Both start empty, and the label has no text until one of the version setters runs.
		/// </summary>
		private string m_sAPOSVersion = "";
		private string m_sSMMVersion = "";

		public event NextButtonEventHandler OnClickNextButtonEvent;
		public event BackButtonEventHandler OnClickBackButtonEvent;
		public event CancelButtonEventHandler OnClickCancelButtonEvent;

		public WizardBottom()
		{
			InitializeComponent();
		}

		public Button BackButton
		{
			get { return btnBack; }
		}

		public Button NextButton
		{
			get { return btnNext; }
		}

		public Button CancelButton
		{
			get { return btnCancel; }
		}

		public string APOSVersion
		{
			get { return m_sAPOSVersion; }
			// Either setter rebuilds the whole label from both fields, so APOSVersion "1.2" with
			// SMMVersion unset gives "APOS Ver. 1.2   SMM Ver. ".
			set { m_sAPOSVersion = value; prvSetVersionText(); }
		}

		public string SMMVersion
		{
			get { return m_sSMMVersion; }
			set { m_sSMMVersion = value; prvSetVersionText(); }
		}

		private void prvSetVersionText()
		{
			lbVersion.Text = "APOS Ver. " + m_sAPOSVersion + "   SMM Ver. " + m_sSMMVersion;
		}

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			// With no subscriber the click does nothing, and the null check prevents a
			// NullReferenceException.
			if (OnClickBackButtonEvent != null)
				OnClickBackButtonEvent();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if (OnClickNextButtonEvent != null)
				OnClickNextButtonEvent();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (OnClickCancelButtonEvent != null)
				OnClickCancelButtonEvent();
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// The tab order runs Back, Next, Cancel, and the label is added last in tab order.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbVersion
			// 
			this.lbVersion.AutoSize = true;
			this.lbVersion.BackColor = System.Drawing.Color.Transparent;
			this.lbVersion.Location = new System.Drawing.Point(12, 21);
			this.lbVersion.Name = "lbVersion";
			this.lbVersion.Size = new System.Drawing.Size(100, 12);
			this.lbVersion.TabIndex = 3;
			// 
			// btnBack
			// 
			this.btnBack.Location = new System.Drawing.Point(319, 15);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(80, 24);
			this.btnBack.TabIndex = 0;
			this.btnBack.Text = "< Back";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(401, 15);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(80, 24);
			this.btnNext.TabIndex = 1;
			this.btnNext.Text = "Next >";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(491, 15);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// WizardBottom
			// 
			this.Controls.Add(this.lbVersion);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnCancel);
			this.Name = "WizardBottom";
			this.Size = new System.Drawing.Size(583, 54);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
