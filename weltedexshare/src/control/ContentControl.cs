/*
 * User control with a bold title label docked across its top. Its Text property reads and writes
 * that label instead of the control's own caption.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// ContentControl에 대한 요약 설명입니다.
	/// </summary>
	public class ContentControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lbTitle;

		public ContentControl()
		{
			// 이 호출은 Windows.Forms 폼 디자이너에 필요합니다.
			InitializeComponent();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components can be null here, so it is disposed only when it exists.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Window Form Designer generated code
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbTitle
			// 
			this.lbTitle.BackColor = System.Drawing.Color.SteelBlue;
			this.lbTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbTitle.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle.ForeColor = System.Drawing.Color.White;
			this.lbTitle.Location = new System.Drawing.Point(0, 0);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(658, 26);
			this.lbTitle.TabIndex = 1;
			this.lbTitle.Text = "Smart Multimedia Management";
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ContentControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.lbTitle);
			this.Name = "ContentControl";
			this.Size = new System.Drawing.Size(658, 467);
			this.ResumeLayout(false);

		}
		#endregion

		public override string Text
		{
			get
			{
				return lbTitle.Text;
			}
			set
			{
				base.Text = value;
				// A space is put in front of the value, and the getter returns the label text, so
				// setting "Users" reads back as " Users".
				lbTitle.Text = " " + value;
			}
		}
	}
}
