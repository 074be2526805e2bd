/*
 * Builds one tab per transcoding device found in the directory, each tab holding a
 * TranscodingSessionPanel bound to that device's IP address. The constructor runs
 * loadTranscodingServer once after the controls exist. The status label covers the area and is
 * hidden as soon as any tab is added, so it remains visible only when no matching device has an
 * address.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ui;
using weltedex.share;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.transcoding.monitoring
{
	public class TranscodingSessionMonitoringFrm : weltedex.share.control.ContentControl
	{
		private MenuNode m_oServerNode;
		private System.Windows.Forms.TabControl tabControl;
        private Label lbStatus;
		private System.ComponentModel.IContainer components = null;
		public TranscodingSessionMonitoringFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();
			initComponent();
			loadTranscodingServer();

		}

		private void loadTranscodingServer()
		{
			tabControl.TabPages.Clear();

			// Matches device entries under PATH_DEVICES whose apatModelT equals 17, searching with
			// searchAllDirectory.
			string sFilter = "(&(objectClass=apocDevice)(apatModelT=" + 17 + "))";
			ArrayList alHas = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);
			
			for(int i = 0; i < alHas.Count; i++)
			{
				// Each device is handled in its own try, so an entry missing apatTag is logged and
				// skipped without stopping the other tabs.
				try
				{
					ldap.CLdapEntry newEntry = (ldap.CLdapEntry)alHas[i];

					string sTag = ((ldap.CAttribute)newEntry.Attributes["apatTag"]).Value;
					string sIpAddress = "";
					// The IPv4 attribute is preferred; IPv6 is used only when no IPv4 attribute
					// exists. A device with neither attribute gets no tab.
					if(newEntry.Attributes.ContainsKey("apatIpAddress"))
					{
						sIpAddress = ((ldap.CAttribute)newEntry.Attributes["apatIpAddress"]).Value;
					}
					else if(newEntry.Attributes.ContainsKey("apatIp6Address"))
					{
						sIpAddress = ((ldap.CAttribute)newEntry.Attributes["apatIp6Address"]).Value;
					}

					if(sIpAddress.CompareTo("") != 0)
					{
						System.Windows.Forms.TabPage oTabPageItem = new TabPage(sIpAddress);
						tabControl.TabPages.Add(oTabPageItem);
						TranscodingSessionPanel panel = new TranscodingSessionPanel(m_oServerNode, sIpAddress);
						panel.Dock = DockStyle.Fill;
						oTabPageItem.Controls.Add(panel);

                        lbStatus.Visible = false;
					}
				}
				catch (Exception e)
				{
					weltedex.debug.DebugView.Debug.println(e.ToString());
				}
			}
		}

		private void TranscodingSessionMonitoringFrm_Closed(object sender, System.EventArgs e)
		{
			if(m_oServerNode != null)
				((DsForm)m_oServerNode.Forms).RemoveTranscodingSessionMonitoringFrm();
		}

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

		/// <summary>
		/// The label is moved to child index 0 after the tab control, which puts it in front, where
		/// it hides the empty tab area until loadTranscodingServer hides the label.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl = new System.Windows.Forms.TabControl();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 28);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(621, 425);
            this.tabControl.TabIndex = 3;
            // 
            // lbStatus
            // 
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbStatus.Location = new System.Drawing.Point(0, 28);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(621, 425);
            this.lbStatus.TabIndex = 4;
            this.lbStatus.Text = "Transcoding server is not exist!";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TranscodingSessionMonitoringFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.tabControl);
            this.Name = "TranscodingSessionMonitoringFrm";
            this.Size = new System.Drawing.Size(621, 453);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.lbStatus, 0);
            this.ResumeLayout(false);
		}
		#region Form Initialize

		private void initComponent()
		{
			this.Text = "Transcoding Session Monitoring";
		}

		#endregion
	}
}
