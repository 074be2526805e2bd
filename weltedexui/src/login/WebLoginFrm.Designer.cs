using System;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.ui.login
{
	partial class WebLoginFrm
	{
		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		/// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebLoginFrm));
			this.tbId = new System.Windows.Forms.TextBox();
			this.tbPwd = new System.Windows.Forms.TextBox();
			this.pnlLogin = new System.Windows.Forms.Panel();
			this.btnSetting = new weltedex.share.CImgButton();
			this.btnOk = new weltedex.share.CImgButton();
			this.pnlLogin.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbId
			// 
			this.tbId.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbId.Location = new System.Drawing.Point(438, 310);
			this.tbId.Name = "tbId";
			this.tbId.Size = new System.Drawing.Size(137, 13);
			this.tbId.TabIndex = 0;
			this.tbId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbId_KeyDown);
			// 
			// tbPwd
			// 
			this.tbPwd.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbPwd.Location = new System.Drawing.Point(439, 347);
			this.tbPwd.Name = "tbPwd";
			this.tbPwd.PasswordChar = '*';
			this.tbPwd.Size = new System.Drawing.Size(136, 13);
			this.tbPwd.TabIndex = 1;
			this.tbPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbId_KeyDown);
			// 
			// pnlLogin
			// 
			this.pnlLogin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogin.BackgroundImage")));
			this.pnlLogin.Controls.Add(this.btnSetting);
			this.pnlLogin.Controls.Add(this.btnOk);
			this.pnlLogin.Controls.Add(this.tbPwd);
			this.pnlLogin.Controls.Add(this.tbId);
			this.pnlLogin.Location = new System.Drawing.Point(3, 3);
			this.pnlLogin.Name = "pnlLogin";
			this.pnlLogin.Size = new System.Drawing.Size(1012, 661);
			this.pnlLogin.TabIndex = 4;
			// 
			// btnSetting
			// 
			this.btnSetting.BackColor = System.Drawing.Color.White;
			this.btnSetting.ClickImage = null;
			this.btnSetting.HoverImage = null;
			this.btnSetting.Location = new System.Drawing.Point(502, 405);
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.NormalImage = null;
			this.btnSetting.Size = new System.Drawing.Size(150, 34);
			this.btnSetting.TabIndex = 5;
			this.btnSetting.ToolTipText = "";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// btnOk
			// 
			this.btnOk.BackColor = System.Drawing.Color.White;
			this.btnOk.ClickImage = null;
			this.btnOk.HoverImage = null;
			this.btnOk.Location = new System.Drawing.Point(337, 405);
			this.btnOk.Name = "btnOk";
			this.btnOk.NormalImage = null;
			this.btnOk.Size = new System.Drawing.Size(150, 34);
			this.btnOk.TabIndex = 4;
			this.btnOk.ToolTipText = "";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// WebLoginFrm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(199)))), ((int)(((byte)(203)))));
			this.Controls.Add(this.pnlLogin);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "WebLoginFrm";
			this.Size = new System.Drawing.Size(1050, 691);
			this.Resize += new System.EventHandler(this.WebLoginFrm_Resize);
			this.pnlLogin.ResumeLayout(false);
			this.pnlLogin.PerformLayout();
			this.ResumeLayout(false);

		}

		private void initImage()
		{
			pnlLogin.BackgroundImage = CGlobalResource.m_oLogin_bg;
			
			btnSetting.NormalImage = res.ImageResource.getImage("Setting_N");
			btnSetting.HoverImage = res.ImageResource.getImage("Setting_O");
			btnSetting.ClickImage = res.ImageResource.getImage("Setting_D");
			
			btnOk.NormalImage = res.ImageResource.getImage("Login_N");
			btnOk.HoverImage = res.ImageResource.getImage("Login_O");
			btnOk.ClickImage = res.ImageResource.getImage("Login_D");
		}

		#endregion

		private System.Windows.Forms.TextBox tbId;
		private System.Windows.Forms.TextBox tbPwd;
		private System.Windows.Forms.Panel pnlLogin;
		private weltedex.share.CImgButton btnSetting;
		private weltedex.share.CImgButton btnOk;
	}
	
}
