/*
 * Builds a tabbed monitoring view with one tab per presence server device found in the directory
 * of the given server node. The constructor stores the node, builds the designer controls, and
 * then queries LDAP for device entries. Each entry that has an address gets a tab holding an
 * ActiveSessionPanel, configured from that entry's connection properties. When no tab results, a
 * warning label is shown and centred. On close, the node's form owner is told to drop this form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ui.services.messenger.monitoring;
using weltedex.ldap;

namespace weltedex.ui.services.messenger
{
	public class PresenceSessionMonitoringFrm : weltedex.share.control.ContentControl
	{
		private System.Windows.Forms.TabControl tcPresence;
		private System.Windows.Forms.ImageList imgTab;
		private System.ComponentModel.IContainer components = null;

		MenuNode m_oServerNode;
		private System.Windows.Forms.Label lbWarning;

		#region [ UI 구성 ]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresenceSessionMonitoringFrm));
			this.tcPresence = new System.Windows.Forms.TabControl();
			this.lbWarning = new System.Windows.Forms.Label();
			this.imgTab = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// tcPresence
			// 
			this.tcPresence.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcPresence.ImageList = this.imgTab;
			this.tcPresence.Location = new System.Drawing.Point(0, 0);
			this.tcPresence.Name = "tcPresence";
			this.tcPresence.SelectedIndex = 0;
			this.tcPresence.Size = new System.Drawing.Size(725, 514);
			this.tcPresence.TabIndex = 12;
			// 
			// lbWarning
			// 
			this.lbWarning.AutoSize = true;
			this.lbWarning.Location = new System.Drawing.Point(262, 236);
			this.lbWarning.Name = "lbWarning";
			this.lbWarning.Size = new System.Drawing.Size(197, 12);
			this.lbWarning.TabIndex = 13;
			this.lbWarning.Text = "Presence server is not registered!";
			this.lbWarning.Visible = false;
			// 
			// imgTab
			// 
			this.imgTab.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTab.ImageStream")));
			this.imgTab.TransparentColor = System.Drawing.Color.Transparent;
			this.imgTab.Images.SetKeyName(0, "");
			this.imgTab.Images.SetKeyName(1, "");
			this.imgTab.Images.SetKeyName(2, "");
			// 
			// PresenceSessionMonitoringFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(725, 514);
			this.Controls.Add(this.lbWarning);
			this.Controls.Add(this.tcPresence);
			this.Controls.SetChildIndex(this.tcPresence, 0);
			this.Controls.SetChildIndex(this.lbWarning, 0);
			this.Name = "PresenceSessionMonitoringFrm";
			this.Text = "Presence Session Monitoring";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void initComponent()
		{
			this.Text = "Presence Session Monitoring";
		}
		#endregion


		public PresenceSessionMonitoringFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();
			initComponent();
			loadPresenceServerList();

			// A zero count covers both a failed search and the case where every entry was skipped
			// for lacking an address.
			if(tcPresence.Controls.Count == 0) {
				lbWarning.Visible = true;
				// Reuses the resize handler to centre the label; it ignores both arguments, so
				// passing null is harmless.
				PresenceSessionMonitoringFrm_ResizeEnd(this, null);
			}
		}


		private void loadPresenceServerList() {
			try {
				// Matches directory entries whose apatModelT equals 11 and whose objectClass is
				// apocDevice.
				string sFilter = "(&(apatModelT=" + 11 + ")(objectClass=apocDevice))";
				ArrayList oChildren = ((DServer)(m_oServerNode.DS)).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
				for(int i = 0; i < oChildren.Count; i++) {
					CLdapEntry oEntry = (CLdapEntry)oChildren[i];

					// These defaults stay in effect unless the apatProps token supplies the
					// matching key; each key overrides its own value independently.
					string sPresencePort = "80";
					string sPresenceId = "root";
					string sPresencePassword = "router";
					string sPresenceAuthentication = "TRUE";
					string sIpAddress = "";
					try {
						if(oEntry.Attributes.ContainsKey("apatProps")) {
							string sProps = ((CAttribute)oEntry.Attributes["apatProps"]).Value;
							CAttributeToken oToken = new CAttributeToken(sProps);
							if(oToken.Name.ContainsKey("http.port")) {
								sPresencePort = oToken.Name["http.port"].ToString();
							}
							if(oToken.Name.ContainsKey("http.id")) {
								sPresenceId = oToken.Name["http.id"].ToString();
							}
							if(oToken.Name.ContainsKey("http.pwd")) {
								sPresencePassword = oToken.Name["http.pwd"].ToString();
							}
							if(oToken.Name.ContainsKey("http.auth")) {
								sPresenceAuthentication = oToken.Name["http.auth"].ToString();
							}
						}
						// The IPv4 attribute wins; the IPv6 attribute is read only when
						// apatIpAddress is absent.
						if(oEntry.Attributes.ContainsKey("apatIpAddress")) {
							sIpAddress = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
						} else if(oEntry.Attributes.ContainsKey("apatIp6Address")) {
							sIpAddress = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
						}

						// 장비 주소가 Empty이면 생략한다.
						if(sIpAddress.CompareTo("") == 0) continue;
						
						TabPage tbPresence = new TabPage(sIpAddress);
						tbPresence.Location = new System.Drawing.Point(4, 21);
						// Names use the loop index, so skipped entries leave gaps, e.g.
						// tpPresence0 followed by tpPresence2.
						tbPresence.Name = "tpPresence" + i;
						tbPresence.TabIndex = i;
						tbPresence.ImageIndex = 0;

						ActiveSessionPanel oPanel = new ActiveSessionPanel(this, m_oServerNode, sIpAddress, sPresencePort, sPresenceId, sPresencePassword, sPresenceAuthentication);
						oPanel.Dock = System.Windows.Forms.DockStyle.Fill;
						oPanel.Location = new System.Drawing.Point(0, 0);
						oPanel.Name = "oPanel" + i;
						oPanel.Size = new System.Drawing.Size(848, 348);
						oPanel.TabIndex = i + 20;
						
						tbPresence.Controls.Add(oPanel);
						tcPresence.Controls.Add(tbPresence);
						
						tbPresence.ResumeLayout(false);
					}catch(Exception oSubException) {
						Debug.println(oSubException.ToString());
					}
				}
			} catch(Exception oException) {
				// This outer handler catches failures of the directory search itself and reports
				// them to the user.
				Debug.println(oException.ToString());
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void PresenceSessionMonitoringFrm_ResizeEnd(object sender, System.EventArgs e)
		{
			// For a width of 725, x = 362 - 100 = 262, placing the label roughly at the horizontal
			// centre.
			int x = this.Width / 2 - 100;
			int y = this.Height / 2;

			Point oPoint = new Point(x, y);
			lbWarning.Location = oPoint;
		}


		private void PresenceSessionMonitoringFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Both checks prevent a null dereference when the form closes without an owning node
			// or form set.
			if(m_oServerNode != null && m_oServerNode.Forms != null) {
				((DsForm)m_oServerNode.Forms).RemovePresenceSessionMonitoringFrm();
			}
		}
	}
}
