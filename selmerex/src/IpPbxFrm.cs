/*
 * Shows a PBX management window: the constructor lays out a message label that fills the window,
 * then loadManager builds a web login control from the host and directory port of the given
 * WebMainPage and swaps it in for the label; if that throws, the label stays and shows the error.
 */
using System;
using System.Windows.Forms;

using static weltedex.debug.DebugView;

namespace selmerex {
	/// <summary>
	/// The IP-PBX manager window: the console's view of this PBX. The console's web-mode entry, the
	/// WebLoginFrm(parent, host) that a web page hands a PBX address to, is put in this window,
	/// with the directory port the device reported (WebMainPage.LdapPort).
	/// </summary>
	public class IpPbxFrm : Form {

		private WebMainPage m_oMain = null;

		private System.Windows.Forms.Label lbMessage;
		private System.ComponentModel.IContainer components = null;

		public IpPbxFrm(WebMainPage oMain) {
			InitializeComponent();

			m_oMain = oMain;
			this.Text = "IP-PBX Manager - " + m_oMain.getHost();
			// This call must follow InitializeComponent and the m_oMain assignment, because
			// loadManager reads m_oMain and uses lbMessage on both success and failure.
			loadManager();
		}

		private void loadManager() {
			try {
				weltedex.ui.login.WebLoginFrm oManager = new weltedex.ui.login.WebLoginFrm(this, m_oMain.getHost());
				oManager.LdapPort = m_oMain.LdapPort;
				oManager.Dock = DockStyle.Fill;
				// The label is removed only on success; on failure it stays, filling the window
				// with the error text.
				this.Controls.Remove(lbMessage);
				this.Controls.Add(oManager);
			}
			catch ( Exception ex ) {
				Debug.println(ex.ToString());
				lbMessage.Text = "The IP-PBX manager could not be started.\r\n\r\n" + ex.Message;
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
