using System;
using System.Windows.Forms;

using static weltedex.debug.DebugView;

namespace selmerex {
	/// <summary>
	/// The IP-PBX manager window: the console's view of this PBX. The console (011, weltedexui) is
	/// a program of its own that this library does not link, so its web-mode entry, the
	/// WebLoginFrm(parent, host) that a web page hands a PBX address to, is created by name and
	/// put in this window, with the directory port the device reported (WebMainPage.LdapPort).
	/// </summary>
	public class IpPbxFrm : Form {

		private const string MANAGER_TYPE = "weltedex.ui.login.WebLoginFrm, weltedexui";

		private WebMainPage m_oMain = null;

		private System.Windows.Forms.Label lbMessage;
		private System.ComponentModel.IContainer components = null;

		public IpPbxFrm(WebMainPage oMain) {
			InitializeComponent();

			m_oMain = oMain;
			this.Text = "IP-PBX Manager - " + m_oMain.getHost();
			loadManager();
		}

		private void loadManager() {
			try {
				Type oType = Type.GetType(MANAGER_TYPE, true);
				Control oManager = (Control)Activator.CreateInstance(oType, new object[] { this, m_oMain.getHost() });
				oType.GetProperty("LdapPort").SetValue(oManager, m_oMain.LdapPort, null);
				oManager.Dock = DockStyle.Fill;
				this.Controls.Remove(lbMessage);
				this.Controls.Add(oManager);
			}
			catch ( Exception ex ) {
				// Without the console beside this program the window says so instead.
				Debug.println(ex.ToString());
				lbMessage.Text = "The IP-PBX manager (weltedexui) could not be started.\r\n\r\n" + ex.Message;
			}
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.lbMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// lbMessage
			//
			this.lbMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbMessage.Location = new System.Drawing.Point(0, 0);
			this.lbMessage.Name = "lbMessage";
			this.lbMessage.Padding = new System.Windows.Forms.Padding(20);
			this.lbMessage.Size = new System.Drawing.Size(1050, 691);
			this.lbMessage.TabIndex = 0;
			//
			// IpPbxFrm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1050, 691);
			this.Controls.Add(this.lbMessage);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "IpPbxFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
